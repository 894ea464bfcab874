/*
 * Tests the add-in's text helpers against live Word documents made by NewDocument. The areas
 * covered are rule-based search and replace with its correction count, digit and decimal-number
 * conversion, typed insertion with fonts, and paragraph, break, half-space and table insertion.
 * They also cover find-and-replace, page-size queries, and style, font, direction, indent and
 * embedding changes. Each test builds its own document, calls the static DedicatedFunctions
 * methods and checks the resulting text, formatting or LoadingForm message. Tests that change the
 * shared Settings.Default capture the old values first and put them back in finally, so later
 * tests see the original settings.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using NorroRio.Constants;
using NorroRio.Forms;
using NorroRio.Models;
using NorroRio.Properties;
using Xunit;

namespace NorroRio.Tests
{
    public class TextTests : AddInTest
    {
        /// <summary>
        /// Zero-width non-joiner, the half-space the correction rules insert between a word and a
        /// following "ها".
        /// </summary>
        private const string Zwnj = "\u200C";

        /// <summary>
        /// Builds one replacement rule; Wildcard and CounterUp are strings, and the defaults make a
        /// literal rule whose replacements are counted.
        /// </summary>
        private static SearchReplaceModel Model(string search, string replace, string wildcard = "0", string counterUp = "1")
            => new SearchReplaceModel { Search = search, Replace = replace, Wildcard = wildcard, CounterUp = counterUp };

        /// <summary>
        /// Packs a range's text, font name, Latin/complex-script sizes and Latin then
        /// complex-script bold/italic flags into one string, so a single assertion checks all of
        /// them.
        /// </summary>
        private static string Fonts(Range r) =>
            $"{r.Text}|{r.Font.Name}|{r.Font.Size}/{r.Font.SizeBi}|{r.Font.Bold}{r.Font.Italic}/{r.Font.BoldBi}{r.Font.ItalicBi}";

        [Fact]
        public void StringCorrectionOnRangeCorrectsItAndCounts()
        {
            var doc = NewDocument("کتاب ها و دفتر ها 5%\rقلم ها");
            // The three rules are a literal half-space fix, a rule with an empty search, and a
            // wildcard rule turning "5%" into "5٪" with CounterUp "0".
            var models = new List<SearchReplaceModel> { Model(" ها", Zwnj + "ها"), Model("", "x"), Model("([0-9])%", @"\1٪", "1", "0") };
            using (var form = new LoadingForm())
            {
                // Only paragraph 1 is passed, so "قلم ها" in paragraph 2 stays untouched.
                DedicatedFunctions.StringCorrection(form, doc.Content.Paragraphs[1].Range, models);
                // The message counts 2: the two half-space fixes count, the uncounted percent rule
                // does not, and the empty-search rule adds no "x".
                Assert.Equal($"کتاب{Zwnj}ها و دفتر{Zwnj}ها 5٪\rقلم ها\r", doc.Content.Text);
                Assert.Equal("2 مورد اصلاح شد", form.MessageText);
            }
            // The call leaves two entries in the caller's list, which started with three, so it
            // changes the list it is given.
            Assert.Equal(2, models.Count);

            // each rule starts afresh: one whose first match ends where the last rule's did goes on
            var again = NewDocument("ab Cb");
            using (var form = new LoadingForm())
            {
                // Trace: "ab Cb" becomes "Ab Cb" (1 change), then the wildcard [AC] turns both A
                // and C into D (2 more), giving 3.
                DedicatedFunctions.StringCorrection(form, again.Content, new List<SearchReplaceModel> { Model("a", "A"), Model("[AC]", "D", "1") });
                Assert.Equal("Db Db\r", again.Content.Text);
                Assert.Equal("3 مورد اصلاح شد", form.MessageText);
            }
        }

        [Fact]
        public void StringCorrectionOnDocumentTakesOtherStoriesOnlyWhenSettingsSaySo()
        {
            var s = Settings.Default;
            // The three story settings are saved as a tuple and restored together in finally.
            var old = (s.VirastarSettings_IncludeHalfSpaceCorrectionFootnote, s.VirastarSettings_IncludeHalfSpaceCorrectionHeadersFooters, s.VirastarSettings_IncludeHalfSpaceCorrectionSpecialFields);
            try
            {
                foreach (bool on in new[] { false, true })
                {
                    // The first pass turns all three settings off and the second turns them all
                    // on, so both branches run on fresh documents.
                    s.VirastarSettings_IncludeHalfSpaceCorrectionFootnote = s.VirastarSettings_IncludeHalfSpaceCorrectionHeadersFooters = s.VirastarSettings_IncludeHalfSpaceCorrectionSpecialFields = on;
                    var doc = NewDocument("متن ها");
                    // The footnote is anchored at offset 6, the end of "متن ها", which is why the
                    // main text later shows the reference mark \x02 before the final \r.
                    doc.Footnotes.Add(doc.Range(6, 6), Text: "پانویس ها");
                    var header = doc.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary];
                    header.Range.Text = "سرصفحه ها";
                    var box = doc.Shapes.AddTextbox(MsoTextOrientation.msoTextOrientationHorizontal, 0, 0, 100, 50);
                    box.TextFrame.TextRange.Text = "کادر ها";
                    var form = new LoadingForm();

                    // The document overload is used here; the range overload in the first test
                    // only touches the range it is given.
                    DedicatedFunctions.StringCorrection(form, doc, new List<SearchReplaceModel> { Model(" ها", Zwnj + "ها") });

                    string other = on ? Zwnj : " ";
                    // The main story is corrected in both passes; only the footnote, header and
                    // text box depend on the settings.
                    Assert.Equal($"متن{Zwnj}ها\x02\r", doc.Content.Text);
                    Assert.Equal($"پانویس{other}ها", doc.Footnotes[1].Range.Text);
                    // Header text keeps its trailing paragraph mark, while the footnote and
                    // text-box ranges here have none.
                    Assert.Equal($"سرصفحه{other}ها\r", header.Range.Text);
                    Assert.Equal($"کادر{other}ها", box.TextFrame.TextRange.Text);
                    // Off: 1 change in the main text; on: 1 plus one each in the footnote, header
                    // and text box, giving 4.
                    Assert.Equal((on ? 4 : 1) + " مورد اصلاح شد", form.MessageText);
                }
            }
            finally
            {
                (s.VirastarSettings_IncludeHalfSpaceCorrectionFootnote, s.VirastarSettings_IncludeHalfSpaceCorrectionHeadersFooters, s.VirastarSettings_IncludeHalfSpaceCorrectionSpecialFields) = old;
            }
        }

        [Fact]
        public void DigitsAndDoubleNumbersConvertBothWays()
        {
            var doc = NewDocument("سال 1402 و 3.14");
            // With the flag true, "3.14" becomes "۱۴/۳" (the parts swap around a slash) and the
            // digits become Persian.
            DedicatedFunctions.changeDoubleNumbers(doc.Content, true);
            DedicatedFunctions.changeToStandardDigit(doc.Content, true);
            Assert.Equal("سال ۱۴۰۲ و ۱۴/۳\r", doc.Content.Text);
            // The inverse calls run in the opposite order and bring back the original "1402" and
            // "3.14".
            DedicatedFunctions.changeToStandardDigit(doc.Content, false);
            DedicatedFunctions.changeDoubleNumbers(doc.Content, false);
            Assert.Equal("سال 1402 و 3.14\r", doc.Content.Text);
        }

        [Fact]
        public void DigitsGoLatinWhenTheSettingIsOffAndTheDotIsLiteral()
        {
            var doc = NewDocument("۱۲ 3a14 3.14");
            bool old = Settings.Default.VirastarSettings_IncludeChangeDigitCharacters;
            try
            {
                Settings.Default.VirastarSettings_IncludeChangeDigitCharacters = false;
                // With the digit setting off, the true direction gives Latin digits, so "۱۲"
                // becomes "12".
                DedicatedFunctions.changeToStandardDigit(doc.Content, true);
            }
            finally
            {
                Settings.Default.VirastarSettings_IncludeChangeDigitCharacters = old;
            }
            // "3a14" is left alone, showing the dot is matched literally, while "3.14" becomes
            // "14/3" in Latin digits.
            DedicatedFunctions.changeDoubleNumbers(doc.Content, true);
            Assert.Equal("12 3a14 14/3\r", doc.Content.Text);
        }

        [Fact]
        public void InsertTextReturnsTheTypedTextWithTheFontItSet()
        {
            var doc = NewDocument("abc");
            var sel = doc.ActiveWindow.Selection;
            // Every insertion goes at offset 3, the end of "abc" before its paragraph mark, and
            // each later insertion continues from the selection.
            doc.Range(3, 3).Select();
            var plain = DedicatedFunctions.insertText(doc, sel, " def");
            var named = DedicatedFunctions.insertText(doc, sel, "متن", "B Nazanin", false);
            var rtl = DedicatedFunctions.insertText(doc, sel, "پررنگ", "B Zar", true, TextTypes.RTL, 14, true);
            var ltr = DedicatedFunctions.insertText(doc, sel, "Latin", "Times", false, TextTypes.LTR, 11, false, true);
            var both = DedicatedFunctions.insertText(doc, sel, "Both", "Arial", true, TextTypes.BOTH, 16, true, true);

            Assert.Equal("abc def\rمتنپررنگ\rLatinBoth\r", doc.Content.Text);
            Assert.Equal(" def", plain.Text);
            // Without a text type only the name is set, so sizes stay 12/12 and no bold or italic
            // is applied.
            Assert.Equal("متن|B Nazanin|12/12|00/00", Fonts(named));
            // RTL puts size 14 and bold on the complex-script attributes only, leaving the Latin
            // size at 12.
            Assert.Equal("پررنگ|B Zar|12/14|00/10", Fonts(rtl));
            // LTR sets the Latin size 11 and italic, while the complex-script size 14 and bold
            // carry over from the previous RTL insertion.
            Assert.Equal("Latin|Times|11/14|01/10", Fonts(ltr));
            Assert.Equal("Both|Arial|16/16|11/11", Fonts(both));
        }

        [Fact]
        public void ParagraphsBreaksHalfSpaceAndTableGoWhereAsked()
        {
            var doc = NewDocument("abc");
            var sel = doc.ActiveWindow.Selection;
            doc.Range(3, 3).Select();
            DedicatedFunctions.insertParagraph(sel, 0);
            DedicatedFunctions.insertParagraph(sel, "def");
            // The alignment list below shows the last two paragraphs centered and the first two
            // left at 0.
            DedicatedFunctions.insertParagraph(sel, 2, WdParagraphAlignment.wdAlignParagraphCenter);
            Assert.Equal("abc\rdef\r\r\r", doc.Content.Text);
            Assert.Equal(new[] { 0, 0, 1, 1 }, doc.Content.Paragraphs.Cast<Paragraph>().Select(p => (int)p.Range.ParagraphFormat.Alignment));

            // The page break goes at offset 3, so "abc" is followed by \f, and offset 4 is right
            // after the break.
            DedicatedFunctions.insertPageBreak(doc, doc.Range(3, 3));
            doc.Range(4, 4).Select();
            DedicatedFunctions.insertHalfSpace(sel);
            // A null selection changes nothing; the text holds one half-space, not two.
            DedicatedFunctions.insertHalfSpace(null);
            Assert.Equal($"abc\f{Zwnj}\rdef\r\r\r", doc.Content.Text);
            // Inserting the half-space also leaves the selection's paragraph right-to-left.
            Assert.Equal(WdReadingOrder.wdReadingOrderRtl, sel.ParagraphFormat.ReadingOrder);

            // A 2-by-3 table placed at offset 0 with auto-fit to the window.
            DedicatedFunctions.insertNormalTable(sel, doc.Range(0, 0), 2, 3, true);
            var table = doc.Tables[1];
            Assert.Equal((2, 3, WdAutoFitBehavior.wdAutoFitWindow), (table.Rows.Count, table.Columns.Count, table.AutoFit));
            Assert.Equal($"\aabc\f{Zwnj}\r\r\rdef\r\r\r", doc.Content.Text);
        }

        [Fact]
        public void ReplaceTextAsksNothingAndSizesFollowTheSection()
        {
            var doc = NewDocument("a\rb\rc");
            // With wdFindAsk the replacement leaves the text unchanged.
            DedicatedFunctions.replaceText(doc.Range(0, 5), "^p", "^l", wrapType: WdFindWrap.wdFindAsk);
            Assert.Equal("a\rb\rc\r", doc.Content.Text);
            DedicatedFunctions.clearFormmattingFind(doc.Content);
            // Range(0,5) covers "a\rb\rc" but not the last paragraph mark, so only two ^p become
            // ^l (\v).
            DedicatedFunctions.replaceText(doc.Range(0, 5), "^p", "^l");
            Assert.Equal("a\vb\vc\r", doc.Content.Text);

            // The break at offset 1 starts section 2, which holds offset 3, so only that section's
            // setup is changed.
            doc.Range(1, 1).InsertBreak(WdBreakType.wdSectionBreakNextPage);
            var page = doc.Sections[2].PageSetup;
            page.PageWidth = 600;
            page.LeftMargin = page.RightMargin = 50;
            page.TopMargin = page.BottomMargin = 100;
            // Active area: width 600 − 50 − 50 = 500, height 841.9 − 100 − 100 = 641.9.
            Assert.Equal(new SizeF(500, 641.9f), DedicatedFunctions.getActiveAreaDocumentSize(doc.Range(3, 3)));
            Assert.Equal(new SizeF(600, 841.9f), DedicatedFunctions.getPageDocumentSize(doc.Range(3, 3)));
            // The document overloads do not reflect section 2's changes: 595.3 − 451.3 = 144 and
            // 841.9 − 697.9 = 144.
            Assert.Equal(new SizeF(451.3f, 697.9f), DedicatedFunctions.getActiveAreaDocumentSize(doc));
            Assert.Equal(new SizeF(595.3f, 841.9f), DedicatedFunctions.getPageDocumentSize(doc));
        }

        [Fact]
        public void StylesFontsAndDirectionApplyToTheSelection()
        {
            var doc = NewDocument("سلام\rworld");
            var sel = doc.ActiveWindow.Selection;
            // Applied at the start of the document, the heading style lands on paragraph 1, makes
            // it right-to-left and switches the keyboard to Persian.
            DedicatedFunctions.textFormating(sel, WdBuiltinStyle.wdStyleHeading1);
            var first = doc.Content.Paragraphs[1].Range;
            Assert.Equal("Heading 1", ((Style)first.Style).NameLocal);
            Assert.Equal(WdReadingOrder.wdReadingOrderRtl, first.ParagraphFormat.ReadingOrder);
            Assert.Equal((int)KeyboardLanguage.Persian, Word.Keyboard());

            // Offsets 5 to 10 are "world", the whole second paragraph.
            doc.Range(5, 10).Select();
            Assert.True(DedicatedFunctions.changeStyleInSelection(sel, "Quote"));
            Assert.True(DedicatedFunctions.changeTextDirection(sel, TextDirection.LTR));
            DedicatedFunctions.changeParagraphAlignment(sel, WdParagraphAlignment.wdAlignParagraphJustify);
            DedicatedFunctions.changeVerticalAlignment(sel, WdVerticalAlignment.wdAlignVerticalCenter);
            DedicatedFunctions.changeFontOptions(sel.Range, "Times", 11, TextTypes.LTR, true);
            // The RTL size 9 goes only to the complex-script size, so the Latin size 11 and bold
            // from the line before stay.
            DedicatedFunctions.changeFontSize(sel.Range, TextTypes.RTL, 9);

            var second = doc.Content.Paragraphs[2].Range;
            Assert.Equal("Quote", ((Style)second.Style).NameLocal);
            Assert.Equal((WdReadingOrder.wdReadingOrderLtr, WdParagraphAlignment.wdAlignParagraphJustify), (second.ParagraphFormat.ReadingOrder, second.ParagraphFormat.Alignment));
            // The vertical alignment is checked on section 1's page setup.
            Assert.Equal(WdVerticalAlignment.wdAlignVerticalCenter, doc.Sections[1].PageSetup.VerticalAlignment);
            Assert.Equal("world|Times|11/9|10/00", Fonts(doc.Range(5, 10)));
        }

        [Fact]
        public void EmptyFontNamesUnknownStylesAndMinusOneIndentsChangeNothing()
        {
            var doc = NewDocument("متن");
            var sel = doc.ActiveWindow.Selection;
            // The later calls omit one or both names, and every style still ends up with Times and
            // B Nazanin, so an omitted name leaves the earlier value in place.
            DedicatedFunctions.changeDefaultFont(doc, "B Nazanin", "Arial");
            DedicatedFunctions.changeDefaultFont(doc, englishFont: "Times");
            DedicatedFunctions.changeDefaultFont(doc);
            Assert.All(doc.Styles.Cast<Style>(), s => Assert.Equal(("Times", "B Nazanin"), (s.Font.Name, s.Font.NameBi)));
            // The two fonts are also kept as two document variables, read back by their
            // VariableDocumentIDs names.
            Assert.Equal(2, doc.Variables.Count);
            Assert.Equal("B Nazanin", DedicatedFunctions.getStaticVariableValue(doc, VariableDocumentIDs._variable_document_DefaultPersianFont.ToString()));
            Assert.Equal("Times", DedicatedFunctions.getStaticVariableValue(doc, VariableDocumentIDs._variable_document_DefaultEnglishFont.ToString()));

            // An unknown style name returns false and leaves the paragraph on Normal.
            Assert.False(DedicatedFunctions.changeStyleInSelection(sel, "No Such Style"));
            Assert.Equal("Normal", ((Style)sel.Paragraphs[1].Range.Style).NameLocal);

            DedicatedFunctions.changeParagraphIndent(sel, 20, 20, 20);
            // Here -1 leaves the left indent at 20, while 0 and 5 are applied.
            DedicatedFunctions.changeParagraphIndent(sel, 0, -1, 5);
            var format = sel.ParagraphFormat;
            Assert.Equal((0f, 20f, 5f), (format.FirstLineIndent, format.LeftIndent, format.RightIndent));

            DedicatedFunctions.setEmbedFonts(doc, false);
            // Turning embedding off also clears subset saving and sets the flag that skips system
            // fonts.
            Assert.Equal((false, false, true), (doc.EmbedTrueTypeFonts, doc.SaveSubsetFonts, doc.DoNotEmbedSystemFonts));
        }
    }
}
