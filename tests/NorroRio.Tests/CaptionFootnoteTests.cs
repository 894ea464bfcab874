using System.Linq;
using Microsoft.Office.Interop.Word;
using NorroRio.Constants;
using NorroRio.TaskPanes.CrossReference;
using Xunit;
using static NorroRio.DedicatedFunctions;

namespace NorroRio.Tests
{
    public class CaptionFootnoteTests : AddInTest
    {
        private static Selection Sel(Document doc) => doc.ActiveWindow.Selection;
        private static string Option(VariableOptionIDs id) => id.ToString();
        /// <summary>
        /// The cast holds only for panes whose control is a CrossReferenceTaskPane, as in the tests
        /// below.
        /// </summary>
        private static CrossReferenceControl Refs(Microsoft.Office.Tools.CustomTaskPane pane) => ((CrossReferenceTaskPane)pane.Control).crossReferenceControl;

        [Fact]
        public void CaptionsAreNumberedPlacedAndListedInTheOpenReferencePane()
        {
            var doc = NewDocument("متن");
            var pane = AddTaskPane(new CrossReferenceTaskPane(doc), doc, "ارجاع دادن");
            // The pane is made visible so that its list fills; the next test leaves its pane
            // hidden and expects the list to stay empty.
            pane.Visible = true;

            insertCaption(doc, Sel(doc), "شکل");
            Sel(doc).TypeParagraph();
            insertCaption(doc, Sel(doc), "معادله");
            doc.Range(0, 0).Select();
            insertCaption(doc, Sel(doc), "جدول");

            // The expected text puts the table caption above the paragraph holding the selection
            // and the figure caption below it. The equation caption takes the "(label n)" form
            // with two tabs. Each label is numbered from 1 on its own.
            Assert.Equal("جدول 1– \rمتن\rشکل 1– \r(معادله 1)\t\t\r", doc.Content.Text);
            Assert.Equal("Caption", ((Style)doc.Content.Paragraphs[3].Range.Style).NameLocal);
            // The equation caption adds one math zone, starting just after the two tabs, at the
            // document's last paragraph mark.
            Assert.Equal(doc.Content.End - 1, doc.Content.OMaths.Cast<OMath>().Single().Range.Start);
            // The list follows the label order that getCaptionLabels returns (شکل, جدول, معادله),
            // not the captions' order in the document or the order they were inserted.
            Assert.Equal(new[] { "شکل 1– ", "جدول 1– ", "(معادله 1)\t\t" }, Refs(pane).listBoxReferences.Items.Cast<string>());
        }

        [Fact]
        public void CaptionInAHeaderShowsItsBoxAndAHiddenPaneKeepsItsList()
        {
            var doc = NewDocument("متن");
            var pane = AddTaskPane(new CrossReferenceTaskPane(doc), doc, "ارجاع دادن");
            var header = doc.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;
            header.Select();
            using (var boxes = new Boxes())
            {
                insertCaption(doc, Sel(doc), "شکل");
                Assert.Equal(new[] { "عنوان نمیتواند در سر صفحه یا پاصفحه قرار بگیرد" }, boxes.Texts);
            }
            // The refused caption leaves the header empty, and the body caption below is still
            // numbered 1.
            Assert.Equal("\r", header.Text);

            doc.Range(0, 0).Select();
            insertCaption(doc, Sel(doc), "شکل");
            Assert.Equal("متن\rشکل 1– \r", doc.Content.Text);
            Assert.Empty(Refs(pane).listBoxReferences.Items);
        }

        [Fact]
        public void CaptionLabelsFollowAccessAndTheTablesTheTemplateHolds()
        {
            var doc = NewDocument();
            Assert.Equal(new[] { "شکل", "جدول", "معادله" }, getCaptionLabels(doc, false));
            // With true, only معادله is returned until the university, template and document-type
            // variables are stored; after that, نقشه appears before it.
            Assert.Equal(new[] { "معادله" }, getCaptionLabels(doc, true));

            setORAddStaticVariableValue(doc, VariableIdentifierIDs._variable_id_University.ToString(), ((int)Universities.AzadUniversityYazd).ToString());
            setORAddStaticVariableValue(doc, VariableTypeIDs._variable_type_Template.ToString(), ((int)TemplateTypes.UniversityTemplate).ToString());
            setORAddStaticVariableValue(doc, VariableTypeIDs._variable_type_Document.ToString(), ((int)DocumentTypes.Thesis).ToString());
            Assert.Equal(new[] { "شکل", "جدول", "نقشه", "معادله" }, getCaptionLabels(doc, true));

            // A repeated call gives back the same label, and Word keeps a single label of that
            // name.
            Assert.Same(setCaptionLabel(doc, "نقشه"), setCaptionLabel(doc, "نقشه"));
            Assert.Single(Word.CaptionLabels.Cast<CaptionLabel>(), l => l.Name == "نقشه");
        }

        [Fact]
        public void CrossReferenceDialogGetsTheTypeAndOnlyANewEquationReferenceIsClosed()
        {
            var doc = NewDocument();
            var dialog = Word.Dialogs[WdWordDialog.wdDialogInsertCrossReference];
            dialog.Answer = d =>
            {
                int at = Sel(doc).Start;
                Sel(doc).TypeText(d.ReferenceType + " 1");
                doc.Fields_.Add(new Field(WdFieldType.wdFieldRef, doc.Range(at, Sel(doc).Start)));
            };

            // Under Xvfb SendKeys.Send finds no active window and drops the keys, so the call goes on to Show.
            displayCrossReference(doc, Sel(doc), "معادله");
            Assert.Equal("معادله", dialog.ReferenceType);
            Assert.Equal(true, dialog.InsertAsHyperlink);
            displayCrossReference(doc, Sel(doc), "شکل");
            // Only the equation reference gained a ")" after it; the figure reference is left as
            // it was typed.
            Assert.Equal("معادله 1)شکل 1\r", doc.Content.Text);

            dialog.Answer = null;
            displayCrossReference(doc, Sel(doc), "معادله");
            // The dialog is shown a third time, but with no Answer nothing is inserted, so no ")"
            // is added and the text stays the same.
            Assert.Equal(3, dialog.ShowCount);
            Assert.Equal("معادله 1)شکل 1\r", doc.Content.Text);
        }

        [Fact]
        public void FootnoteIsAddedAtTheSelectionWithItsOptionsKeyboardAndDirection()
        {
            var doc = NewDocument("واژه متن");
            // Position 4 is just after the first word, the place the footnote mark must take.
            doc.Range(4, 4).Select();

            var range = insertFootnote(doc, Sel(doc), AccessType.AccessDenied_NoHasAccessing, KeyboardLanguage.Persian);
            // The typed text lands in the footnote, because the call leaves the selection in the
            // footnote story.
            Sel(doc).TypeText("توضیح");

            var footnote = doc.Footnotes[1];
            Assert.Equal("واژه\x02 متن\r", doc.Content.Text);
            Assert.Equal(4, footnote.Reference.Start);
            Assert.Equal("توضیح", range.Text);
            Assert.Equal(WdStoryType.wdFootnotesStory, range.StoryType);
            Assert.Equal(WdReadingOrder.wdReadingOrderRtl, footnote.Range.ParagraphFormat.ReadingOrder);
            Assert.Equal(WdReadingOrder.wdReadingOrderLtr, doc.Content.ParagraphFormat.ReadingOrder);
            Assert.Equal(1065, Word.Keyboard(0));
            Assert.Equal(WdNumberingRule.wdRestartPage, doc.FootnoteOptions.NumberingRule);
            Assert.Equal(WdEndnoteLocation.wdEndOfSection, doc.EndnoteOptions.Location);
            // Screen updating must be back on once the call returns.
            Assert.True(Word.ScreenUpdating);
        }

        [Fact]
        public void GrantedFootnoteTakesTheStoredNumberStyleAndABadPositionShowsItsBox()
        {
            var doc = NewDocument("متن");
            doc.Range(3, 3).Select();
            // Stores the number style "1"; with AccessGranted, the new footnote then starts with
            // "- " after its mark.
            setORAddStaticVariableValue(doc, Option(VariableOptionIDs._variable_option_FootnoteNumberStyle), "1", false);
            insertFootnote(doc, Sel(doc), AccessType.AccessGranted, KeyboardLanguage.English);
            Assert.Equal("\x02- \r", doc.StoryRanges[WdStoryType.wdFootnotesStory].Text);

            doc.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Select();
            using (var boxes = new Boxes())
            {
                // From a header the call returns null and shows its box, no footnote is added, and
                // screen updating is still restored.
                Assert.Null(insertFootnote(doc, Sel(doc), AccessType.AccessDenied_NoHasAccessing, KeyboardLanguage.Persian));
                Assert.Equal(new[] { "موقعیت نشانگر مناسب نیست. نشانگر را بعد از کلمه ای که میخواهید پانویس شود قرار دهید." }, boxes.Texts);
            }
            Assert.Equal(1, doc.Footnotes.Count);
            Assert.True(Word.ScreenUpdating);
        }

        [Fact]
        public void NumberStyleSwitchesEveryFootnoteBetweenItsFormsAndMinusOneStoresZero()
        {
            var doc = NewDocument("یک دو");
            // After the first mark is inserted at 2, the text is one character longer, so 6 is the
            // end of the second word.
            foreach (var (at, text) in new[] { (2, "الف"), (6, "ب") })
            {
                doc.Range(at, at).Select();
                insertFootnote(doc, Sel(doc), AccessType.AccessDenied_NoHasAccessing, KeyboardLanguage.Persian);
                Sel(doc).TypeText(text);
            }
            var notes = doc.StoryRanges[WdStoryType.wdFootnotesStory];
            var firstMark = doc.Footnotes[1].Range.Paragraphs[1].Range;

            setAllNumberFootnoteStyle(doc, Sel(doc), 1);
            // Applying style 1 twice still yields a single "- " per footnote.
            setAllNumberFootnoteStyle(doc, Sel(doc), 1);
            Assert.Equal("\x02- الف\r\x02- ب\r", notes.Text);
            Assert.Equal(0, firstMark.Font.Superscript);

            // Style -1 removes the "- " and makes the first footnote's paragraph superscript
            // again, yet the value it stores is "0".
            setAllNumberFootnoteStyle(doc, Sel(doc), -1);
            Assert.Equal("\x02 الف\r\x02 ب\r", notes.Text);
            Assert.Equal(-1, firstMark.Font.Superscript);
            Assert.Equal("0", getStaticVariableValue(doc, Option(VariableOptionIDs._variable_option_FootnoteNumberStyle)));
            // A style of 2 is not accepted, and the call returns false.
            Assert.False(setNumberFootnoteStyle(doc, Sel(doc), doc.Footnotes[1], 2));
        }

        [Fact]
        public void FootnoteColumnsAndSeparatorFollowTheirIndexAndUnsetStoresZero()
        {
            var doc = NewDocument("متن");
            // Index "1" gives two footnote columns.
            selectFootnoteStyle(doc, Sel(doc), "1");
            Assert.Equal(2, doc.FootnoteOptions.LayoutColumns);
            setORAddStaticVariableValue(doc, Option(VariableOptionIDs._variable_option_FootnoteNumberStyle), "1", false);
            // "[-1]" sets one column back and stores the footnote style as "0", leaving the stored
            // number style unchanged.
            selectFootnoteStyle(doc, Sel(doc), "[-1]");
            Assert.Equal(1, doc.FootnoteOptions.LayoutColumns);
            Assert.Equal("0", getStaticVariableValue(doc, Option(VariableOptionIDs._variable_option_FootnoteStyle)));
            Assert.Equal("1", getStaticVariableValue(doc, Option(VariableOptionIDs._variable_option_FootnoteNumberStyle)));

            var separatorType = Option(VariableOptionIDs._variable_option_FootnoteSeparatorType);
            // With no separator variable stored, clearing the separator stores nothing.
            selectFootnoteSeparator(doc, "");
            Assert.False(isStaticVariableExist(doc, separatorType));

            doc.Range(3, 3).Select();
            insertFootnote(doc, Sel(doc), AccessType.AccessDenied_NoHasAccessing, KeyboardLanguage.Persian);
            // Separator "3" gives a single top border, indented 72 points on both sides.
            selectFootnoteSeparator(doc, "3");
            var separator = doc.Footnotes.Separator;
            Assert.Equal(WdLineStyle.wdLineStyleSingle, separator.Borders[WdBorderType.wdBorderTop].LineStyle);
            Assert.Equal(72f, separator.ParagraphFormat.LeftIndent);
            Assert.Equal(72f, separator.ParagraphFormat.RightIndent);

            selectFootnoteSeparator(doc, "");
            // Once the variable exists, clearing stores "0" and puts back the plain separator mark
            // with no border.
            Assert.Equal("0", getStaticVariableValue(doc, separatorType));
            Assert.Equal("\x03\r", doc.Footnotes.Separator.Text);
            Assert.Equal(WdLineStyle.wdLineStyleNone, doc.Footnotes.Separator.Borders[WdBorderType.wdBorderTop].LineStyle);
        }
    }
}
