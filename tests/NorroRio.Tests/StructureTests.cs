/*
 * Exercises the add-in's document-structure functions on Word documents. It covers section breaks
 * and the hidden, locked controls that guard them, deleting sections under one undo record,
 * counting chapters and finding the nearest present page in template order, and copying chapter
 * titles into hidden twin controls and the section header. It also covers content-control text,
 * fonts and locks, bookmarks, refreshing tables of contents and figures, and the bibliography. The
 * helpers build a .docx that holds one custom property and read it back through
 * GetCustomProperties, add tagged controls, and mark pages as present through variables.
 */
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.VariantTypes;
using Microsoft.Office.Interop.Word;
using NorroRio.Constants;
using Xunit;
using static NorroRio.DedicatedFunctions;
using Ox = DocumentFormat.OpenXml;

namespace NorroRio.Tests
{
    public class StructureTests : AddInTest
    {
        const WdHeaderFooterIndex Primary = WdHeaderFooterIndex.wdHeaderFooterPrimary;
        /// <summary>
        /// These are content-control tags. Hidden is the twin control that gets a copy of the first
        /// chapter's title.
        /// </summary>
        const string Title = "_field_Title_Fa", Author = "_field_Author_Fa", Hidden = "_field_Hidden_Chapter1_Title";

        /// <summary>The custom properties of a .docx holding one property of that name, as the add-in reads them.</summary>
        static Ox.CustomProperties.Properties BreakProperties(string name)
        {
            // The format id below is the one used for user-defined custom properties, whose
            // property ids start at 2.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".docx");
            using (var package = WordprocessingDocument.Create(path, Ox.WordprocessingDocumentType.Document))
            {
                package.AddMainDocumentPart().Document = new Ox.Wordprocessing.Document(new Ox.Wordprocessing.Body());
                package.AddCustomFilePropertiesPart().Properties = new Ox.CustomProperties.Properties(
                    new CustomDocumentProperty(new VTBool("true")) { FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}", PropertyId = 2, Name = name });
            }
            // The result is read before finally deletes the temp file, so GetCustomProperties has
            // to finish with the file first.
            try { return GetCustomProperties(path); }
            finally { File.Delete(path); }
        }

        static ContentControl Control(Document doc, int start, int end, string tag, WdContentControlType type = WdContentControlType.wdContentControlRichText)
        {
            var cc = doc.ContentControls.Add(type, doc.Range(start, end));
            cc.Tag = tag;
            return cc;
        }

        /// <summary>
        /// The tuple is (control lock, contents lock), the order the assertions compare.
        /// </summary>
        static (bool, bool) Locks(ContentControl cc) => (cc.LockContentControl, cc.LockContents);

        static void AddPages(Document doc, params string[] pages)
        {
            // A page counts as present once a variable with its id exists, here set to "1".
            foreach (var page in pages) addVariable(doc, page, "1");
        }

        /// <summary>
        /// Thesis and UniversityTemplate are fixed; only the university can vary, with Yazd as the
        /// default.
        /// </summary>
        static PageIDs Nearest(Document doc, PageIDs page, WhichIndex which, Universities university = Universities.YazdUniversity) =>
            getLastSectionPageID(doc, university, TemplateTypes.UniversityTemplate, DocumentTypes.Thesis, page, which);

        [Fact]
        public void SectionBreakGoesAfterTheLineAndIsLockedInAHiddenControl()
        {
            var doc = NewDocument("Intro");
            // The break style must exist before insertSectionBreak and protectSectionBreak apply
            // it.
            doc.Styles.Add(StyleNames.CustomSectionBreakStyle);
            // The caret sits at 5, the end of "Intro". The break goes into a new paragraph after
            // the line, which gives "Intro\r\r\f\r".
            doc.Range(5, 5).Select();
            insertSectionBreak(doc, BreakProperties(CustomProperties.Section_Break_OddPage.ToString()));
            Assert.Equal(("Intro\r\r\f\r", WdBreakType.wdSectionBreakOddPage), (doc.Content.Text, doc.Sections[1].BreakType));

            string id = protectSectionBreak(doc, "_page_Chapter1");
            var cc = doc.SelectContentControlsByTag("_page_Chapter1").Item(1);
            // The returned id is the control's ID. The control holds only the \f, is hidden and
            // has both locks on.
            Assert.Equal((id, "\f", WdContentControlAppearance.wdContentControlHidden, (true, true)), (cc.ID, cc.Range.Text, cc.Appearance, Locks(cc)));
            Assert.Equal(StyleNames.CustomSectionBreakStyle, cc.Range.Style.ToString());
        }

        [Fact]
        public void BreakKindComesFromThePropertiesAndASelectedControlIsLeftWhole()
        {
            Assert.Equal(WdBreakType.wdSectionBreakEvenPage, getBreakTypeFromCustomDocumentProperties(BreakProperties("Section_Break_EvenPage")));
            // A property that names no break gives a next-page break, as does a null argument.
            Assert.Equal(WdBreakType.wdSectionBreakNextPage, getBreakTypeFromCustomDocumentProperties(BreakProperties("Custom_PageSetup")));

            var doc = NewDocument("Title");
            var cc = Control(doc, 0, 5, Title);
            cc.LockContents = true;
            cc.Range.Select();
            insertSectionBreak(doc, null);
            // With a locked control selected, the break goes after its line, and the control keeps
            // exactly "Title".
            Assert.Equal(("Title", "Title\r\r\f\r", WdBreakType.wdSectionBreakNextPage), (cc.Range.Text, doc.Content.Text, doc.Sections[1].BreakType));

            var empty = NewDocument();
            insertSectionBreak(empty, null);
            Assert.Equal("\r\f\r", empty.Content.Text);
        }

        [Fact]
        public void DeleteSectionRemovesMiddleAndLastSectionsEachInOneUndoRecord()
        {
            var doc = NewDocument("ab\rcd\ref");
            // InsertBreak replaces the \r after "ab", which makes "ab\fcd\ref". Range(5, 6) is
            // then the \r after "cd", so the sections are ab | cd | ef.
            doc.Range(2, 3).InsertBreak(WdBreakType.wdSectionBreakNextPage);
            doc.Range(5, 6).InsertBreak(WdBreakType.wdSectionBreakNextPage);
            var cc = Control(doc, 3, 5, Title);
            cc.LockContentControl = cc.LockContents = true;
            // The third section gets its own header, so deleting it can show that its header text
            // goes too.
            doc.Sections[3].Headers[Primary].LinkToPrevious = false;
            doc.Sections[3].Headers[Primary].Range.Text = "Appendix";

            deleteSection(doc, doc.Sections[2]);
            // Section 2 is removed together with the locked control, and the \f before "ef" now
            // ends section 1.
            Assert.Equal(("ab\fef\r", 2, 0), (doc.Content.Text, doc.Sections.Count, doc.ContentControls.Count));
            deleteSection(doc, doc.Sections[2]);
            // Deleting the last section leaves one section whose header is empty, not "Appendix".
            Assert.Equal(("ab\r", 1, "\r"), (doc.Content.Text, doc.Sections.Count, doc.Sections[1].Headers[Primary].Range.Text));
            Assert.Equal(new[] { "حذف بخش 2", "حذف بخش 2" }, Word.UndoRecord.Records);
            // Each delete opened and closed its own undo record, both with the same name.
            Assert.False(Word.UndoRecord.IsRecordingCustomRecord);
        }

        [Fact]
        public void ChaptersAreCountedAndTheNearestPageIsFoundInTemplateOrder()
        {
            var doc = NewDocument("ab\fcd");
            AddPages(doc, "_page_InTheNameOfAllah", "_page_Dedication", "_page_TableOfContents", "_page_Chapter1", "_page_Chapter3");
            // Two chapter page variables (1 and 3) give 2, so the count is of present chapters,
            // not the highest number.
            Assert.Equal(2, getCurrentChaptersCount(doc));
            Assert.Equal(PageIDs._page_TableOfContents, Nearest(doc, PageIDs._page_Acknowledgment, WhichIndex.Next));
            // Acknowledgment is not present. Next gives TableOfContents and Previous gives
            // Dedication, so in template order it lies between the two.
            Assert.Equal(PageIDs._page_Dedication, Nearest(doc, PageIDs._page_Acknowledgment, WhichIndex.Previous));

            scrollToPage(doc.ActiveWindow, doc.ActiveWindow.Selection, 2);
            // Page 2 of "ab\fcd" starts after a, b and \f, at 3.
            Assert.Equal((3, 3), (doc.ActiveWindow.Selection.Start, doc.ActiveWindow.ScrolledTo.Start));
        }

        [Fact]
        public void NearestPageKeepsTheInputAtTheEdgesAndWithoutCandidates()
        {
            var doc = NewDocument();
            AddPages(doc, "_page_InTheNameOfAllah", "_page_Dedication", "_page_TableOfContents");
            // Universities.Nothing has no template order, so the input comes back unchanged.
            Assert.Equal(PageIDs._page_Acknowledgment, Nearest(doc, PageIDs._page_Acknowledgment, WhichIndex.Next, Universities.Nothing));
            // No present page comes before PersianIdentity, so Previous returns it as it is.
            Assert.Equal(PageIDs._page_PersianIdentity, Nearest(doc, PageIDs._page_PersianIdentity, WhichIndex.Previous));
            Assert.Equal(PageIDs._page_TableOfContents, Nearest(doc, PageIDs._page_TableOfFigures, WhichIndex.Next));
            // For TableOfFigures both directions give TableOfContents.
            Assert.Equal(PageIDs._page_TableOfContents, Nearest(doc, PageIDs._page_TableOfFigures, WhichIndex.Previous));
        }

        [Fact]
        public void ChapterTitleGoesToItsHiddenTwinAndTheHeaderShowsTheChapter()
        {
            // Offsets: Intro 0–5, \v at 5, Study 6–11, \r at 11, x at 12, \r at 13. The break
            // replaces that last \r, so "x" ends section 1.
            var doc = NewDocument("Intro\vStudy\rx\rText");
            doc.Range(13, 14).InsertBreak(WdBreakType.wdSectionBreakNextPage);
            Control(doc, 0, 11, "_field_Chapter1_Title");
            var twin = Control(doc, 12, 13, Hidden);
            twin.LockContents = true;
            updateChapters(doc);
            // The \v line break turns into a space in the twin, and the twin's contents lock is
            // kept.
            Assert.Equal(("Intro Study", true), (twin.Range.Text, twin.LockContents));

            doc.Sections[1].Headers[Primary].Range.Text = "Thesis";
            doc.Sections[2].Range.Select();
            var selection = doc.ActiveWindow.Selection;
            clearHeaderChapter(selection);
            setHeaderChapter(selection, doc, "Chapter 1: ", "Intro");
            var header = doc.Sections[2].Headers[Primary].Range;
            // The header starts with a line break, is right-aligned at 14 pt with a thin-thick
            // bottom border, and turns on a different first page, where -1 is Word's true.
            Assert.Equal(("\nChapter 1: Intro\r", WdParagraphAlignment.wdAlignParagraphRight, 14f), (header.Text, header.ParagraphFormat.Alignment, header.Font.Size));
            Assert.Equal((WdLineStyle.wdLineStyleThinThickLargeGap, -1), (header.Borders[WdBorderType.wdBorderBottom].LineStyle, doc.Sections[2].PageSetup.DifferentFirstPageHeaderFooter));

            clearHeaderChapter(selection);
            // Clearing removes the text, the borders and the different first page, but leaves the
            // first-page header unlinked.
            Assert.Equal(("\r", 0, 0), (header.Text, header.Borders.Enable, doc.Sections[2].PageSetup.DifferentFirstPageHeaderFooter));
            Assert.False(doc.Sections[2].Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].LinkToPrevious);
            // Section 1's header is untouched, so the chapter header never reached the previous
            // section.
            Assert.Equal("Thesis\r", doc.Sections[1].Headers[Primary].Range.Text);
        }

        [Fact]
        public void SharedDocumentKeepsTwinsAndParagraphMarksAreDropped()
        {
            var doc = NewDocument("abc\rd\rx");
            // The title control spans "abc\rd" (0–5), and the twin covers "x" at 6.
            Control(doc, 0, 5, "_field_Chapter1_Title");
            var twin = Control(doc, 6, 7, Hidden);
            string shared = VariableDocumentIDs._variable_document_SharedDocument.ToString();
            setORAddStaticVariableValue(doc, shared, "1");
            updateChapters(doc);
            // In a shared document updateChapters leaves the twin as it is.
            Assert.Equal("x", twin.Range.Text);
            setORAddStaticVariableValue(doc, shared, "0");
            updateChapters(doc);
            // A paragraph mark is dropped, not turned into a space, unlike the \v earlier.
            Assert.Equal("abcd", twin.Range.Text);
        }

        [Fact]
        public void ContentControlTextIsChangedAndItsLockRestored()
        {
            var doc = NewDocument("Title");
            var cc = Control(doc, 0, 5, Title, WdContentControlType.wdContentControlText);
            cc.LockContents = true;
            // With the flag, "\r\n" becomes a \v line break, and the contents lock is set again
            // afterwards.
            Assert.True(changeContentControlContents(doc, Title, "line 1\r\nline 2", true));
            Assert.Equal(("line 1\vline 2", true), (cc.Range.Text, cc.LockContents));
            Assert.True(changeContentControlContents(doc, Title, "a\r\nb"));
            // Without the flag, "\r\n" becomes a tab.
            Assert.Equal("a\tb", cc.Range.Text);
            Assert.True(changeContentControlContents(doc, Title, "[-1]"));
            // The [-1] marker clears the text and keeps the lock.
            Assert.Equal(("", true), (cc.Range.Text, cc.LockContents));
        }

        [Fact]
        public void ControlsAreFoundAndUnprotectedByTagAndSectionAndBookmarksAddedOnce()
        {
            var doc = NewDocument("abc d");
            // The space at 3 is replaced by the break, so section 1 holds "abc" and section 2
            // holds "d".
            doc.Range(3, 4).InsertBreak(WdBreakType.wdSectionBreakNextPage);
            var author = Control(doc, 0, 3, Author);
            var hidden = Control(doc, 4, 5, Hidden, WdContentControlType.wdContentControlText);

            Assert.True(changeContentControlFontName(doc, Author, "B Nazanin"));
            // The font change sets both Name and NameBi, and leaves both locks on although the
            // control had none. A missing tag returns false.
            Assert.Equal(("B Nazanin", "B Nazanin", (true, true)), (author.Range.Font.Name, author.Range.Font.NameBi, Locks(author)));
            Assert.False(changeContentControlFontName(doc, Title, "B Nazanin"));

            Assert.Equal(new[] { author }, getContentControls(doc, Author));
            Assert.Equal(new[] { hidden }, getContentControls(doc.Sections[2], Hidden));
            // A search scoped to a section gives null, not an empty array, when no control has the
            // tag.
            Assert.Null(getContentControls(doc.Sections[1], Hidden));

            ProtectImportantText(hidden, "ch\r\n1", "Chapter", "", true, true, true, false);
            // "\r\n" becomes \v here too, and the title and hidden appearance are applied.
            Assert.Equal(("ch\v1", "Chapter", WdContentControlAppearance.wdContentControlHidden), (hidden.Range.Text, hidden.Title, hidden.Appearance));
            ProtectImportantText(hidden, "", "Chapter", "", false, true, false, false);
            // An empty text leaves the contents as they were, while the flags set the locks to
            // (false, true).
            Assert.Equal(("ch\v1", (false, true)), (hidden.Range.Text, Locks(hidden)));

            Assert.True(unProtectingContentControlsSection(doc.Sections[2]));
            // Only controls inside section 2 are unlocked, so the author control in section 1
            // keeps its locks.
            Assert.Equal(((true, true), (false, false)), (Locks(author), Locks(hidden)));
            Assert.True(unProtectContentControlEditing(doc, Author));
            Assert.Equal((true, false), Locks(author));
            Assert.True(unProtectImportantText(doc, Author, false, true));
            Assert.Equal((false, true), Locks(author));
            Assert.False(unProtectImportantText(doc, Title, false, false));

            hidden.LockContentControl = true;
            Assert.True(unProtectingImportants(doc, false));
            // With false every control is unlocked but kept. With true the controls are removed
            // and their text stays in the document.
            Assert.Equal(((false, false), (false, false), 2), (Locks(author), Locks(hidden), doc.ContentControls.Count));
            hidden.LockContentControl = true;
            Assert.True(unProtectingImportants(doc, true));
            Assert.Equal((0, "abc\fch\v1\r"), (doc.ContentControls.Count, doc.Content.Text));

            Assert.True(addBookmark(doc, "b1", doc.Range(0, 3)));
            // A bookmark name already in use and a null range both return false, and add nothing.
            Assert.False(addBookmark(doc, "b1", doc.Range(4, 5)));
            Assert.False(addBookmark(doc, "b2", null));
            Assert.Equal((1, "abc"), (doc.Bookmarks.Count, doc.Bookmarks["b1"].Range.Text));
        }

        [Fact]
        public void UpdateTablesRefreshesChapterTitlesFieldsContentsAndFigures()
        {
            // Offsets: x 0, y 2, z 4, Intro 6–11, Title 12–17, space at 17, 9 at 18.
            var doc = NewDocument("x\ry\rz\rIntro\rTitle 9");
            doc.Content.Font.Size = 14;
            var twin = Control(doc, 4, 5, Hidden);
            twin.LockContents = true;
            Control(doc, 12, 17, "_field_Chapter1_Title");
            var heading = doc.Range(6, 11);
            // The sequence field replaces the "9", and should read 1 after the update.
            var seq = doc.Fields.Add(doc.Range(18, 19), WdFieldType.wdFieldSequence, "Figure");
            var tofAt = doc.Range(2, 3);
            var caret = doc.Range(8, 8);
            caret.Select();
            // Ranges held above move with the edits that the TOC and figure table make, so they
            // still name the same text.
            var toc = doc.TablesOfContents.Add(doc.Range(0, 1));
            var tof = doc.TablesOfFigures.Add(tofAt, "شکل");
            heading.Style = WdBuiltinStyle.wdStyleHeading1;

            updateTables(doc, doc.ActiveWindow.Selection, AccessType.AccessGranted);
            // The TOC shows the Heading 1 text at 12 pt while the heading stays at 14 pt. The twin
            // gets the chapter title, and the field is numbered.
            Assert.Equal(("Intro", 12f, 14f, "Title", "1"), (toc.Range.Text, toc.Range.Font.Size, heading.Font.Size, twin.Range.Text, seq.Result.Text));
            // With no figure captions, the figure table shows this notice instead of entries.
            Assert.Equal("هیچ آیتمی از شکل وجود ندارد، برای نمایش فهرست، عنوانی را اضافه نمایید.", tof.Range.Text);
            // The caret goes back where it was, and screen updating is on again afterwards.
            Assert.Equal((caret.Start, true), (doc.ActiveWindow.Selection.Start, Word.ScreenUpdating));
            Assert.Equal(new[] { "بروزرسانی فهرست و جداول" }, Word.UndoRecord.Records);
        }

        [Fact]
        public void BibliographyMarksAuthorsOnceTurnsIeeeTablesOnlyWithAccessAndTocStylesIndent()
        {
            var doc = NewDocument("Notes\r");
            var sel = doc.ActiveWindow.Selection;
            var table = doc.Tables.Add(doc.Range(6, 6), 1, 2);
            doc.Fields.Add(table.Range, WdFieldType.wdFieldBibliography);
            doc.Bibliography.Sources.Add("<Source><Author></Author></Source>");
            doc.Bibliography.Sources.Add("<Source><Author>رضایی</Author></Source>");
            doc.Bibliography.Sources.Add("<Source><Author>Smith</Author></Source>");
            setORAddStaticVariableValue(doc, VariableOptionIDs._variable_option_BibliographyStyle.ToString(), "IEEE", false);

            // Without access the bibliography table stays left-to-right.
            updateBibliography(doc, sel, AccessType.AccessDenied_NoHasAccessing);
            Assert.Equal(WdTableDirection.wdTableDirectionLtr, table.TableDirection);
            updateBibliography(doc, sel, AccessType.AccessGranted);
            var s = doc.Bibliography.Sources.Cast<Source>().ToList();
            // The empty author is left as it is. The Persian author gets a zero-width space prefix
            // and LCID 1065, and Smith gets 1033; these are the Windows locale ids for Persian and
            // US English.
            Assert.Equal(("", "\u200Bرضایی", "1065", "Smith", "1033"), (s[0]["Author"], s[1]["Author"], s[1]["LCID"], s[2]["Author"], s[2]["LCID"]));
            Assert.Equal((WdTableDirection.wdTableDirectionRtl, WdParagraphAlignment.wdAlignParagraphRight), (table.TableDirection, table.Cell(1, 2).Range.ParagraphFormat.Alignment));

            var toc3 = doc.Styles[WdBuiltinStyle.wdStyleTOC3].ParagraphFormat;
            selectTableOfContentsStyle(doc, sel, 1);
            // Style 1 gives TOC 3 a right indent of 1 cm, and style 0 sets it back to 0.
            Assert.Equal(Word.CentimetersToPoints(1f), toc3.RightIndent);
            selectTableOfContentsStyle(doc, sel, 0);
            Assert.Equal(0f, toc3.RightIndent);
        }
    }
}
