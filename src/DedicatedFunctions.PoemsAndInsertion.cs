/*
 * Helpers for a Word add-in that work on the active window's Selection and on Ranges, so most of
 * them move the cursor or the selected span that the next call sees. The poem methods take the
 * selected lines and lay them out in one of three ways: as a right-to-left two-column section, as
 * a one-cell borderless table, or as a three-column table with a spacer between the hemistichs.
 * For this they call the shared helpers below: replaceText, insertPageBreak,
 * getActiveAreaDocumentSize and ShowErrorMessage. The other helpers wrap Word find/replace, digit
 * and decimal conversion, typing paragraphs, text, breaks, pictures, tables, the zero-width
 * non-joiner and styles. The insertText overloads use insertParagraph, and each returns the Range
 * of what it typed.
 */
using System;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using NorroRio.Properties;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using System.Drawing;
using System.Collections.Generic;
using Microsoft.Office.Tools;

namespace NorroRio
{
    /// <summary>
    /// Dedicated Functions
    /// </summary>
    internal partial class DedicatedFunctions
    {
        #region Poem

        /// <summary>
        /// Reorders the selected lines, isolates them between two continuous section breaks and
        /// turns that section into two evenly spaced right-to-left text columns. Paragraph marks
        /// become manual line breaks, so the lines flow as one block across both columns.
        /// </summary>
        public static void poemTwoColumnUsingTextColumns(Document doc)
        {

            // The selection itself is edited and moved in the steps below, so each later step acts
            // on the span left by the one before.
            var ws = doc.ActiveWindow.Selection;
            var window = doc.ActiveWindow;
            // A single selected paragraph is rejected with an error message before anything in the
            // document changes.
            if (ws.Paragraphs.Count <= 1)
            {
                ShowErrorMessage("بیشتر از یک سطر را باید انتخاب کنید");
                return;
            }

            // If the window is split, the second pane is closed, so the layout work below happens
            // in one pane.
            if (window.View.SplitSpecial != Microsoft.Office.Interop.Word.WdSpecialPane.wdPaneNone)
            {
                window.Panes[2].Close();
            }

            // Switches to print layout, where the text columns set below are laid out side by
            // side.
            if (window.ActivePane.View.Type != WdViewType.wdPrintView)
            {
                window.ActivePane.View.Type = WdViewType.wdPrintView;
            }

            // Counts paragraph marks in the selected text. For example, "A\rB\rC\rD\r" gives 4 and
            // takes the reordering branch, while 2 or fewer take the short-poem cases.
            int count = ws.Text.Count(s => s == '\r');//تعداد سطرها

            if (count <= 2)
            {
                var txt = ws.Text;
                // Two marks, as in "A\rB\r": an extra mark is inserted before the first one,
                // giving "A\r\rB\r". TrimEnd then drops every trailing mark, leaving "A\r\rB", so
                // an empty line sits between the two lines.
                if (count == 2)
                {
                    txt = txt.Insert(txt.IndexOf("\r"), "\r");
                    txt = txt.TrimEnd('\r');
                    ws.Text = txt;
                }
                else if (count == 1)
                {
                    // One mark, as in "A\rB": the text is written back unchanged.
                    ws.Text = txt;
                }
                else if (count == 0)
                {
                    // No mark, as in "A": the text becomes "\r\rA\r", two empty paragraphs before
                    // it and one after.
                    txt = txt.Insert(0, "\r\r");
                    txt = txt.Insert(txt.Length, "\r");
                    ws.Text = txt;
                    // Moves the selection start past the two inserted marks, so it begins at the
                    // original text again.
                    ws.Start += 2;
                }
            }
            else
            {

                // Three or more marks: the lines are rebuilt with all even-indexed lines first and
                // all odd-indexed lines after them.
                string reordered = "";
                // Splitting on '\r' keeps empty lines in between, so every line keeps its position
                // for the even/odd test below. A trailing mark yields one last empty element.
                var lines = ws.Text.Split(new char[] { '\r' }).ToList();
                // Only the last element is dropped, and only when it is blank after Trim. A
                // selection that does not end in a mark keeps all its lines.
                if (String.IsNullOrEmpty(lines[lines.Count - 1].Trim()))
                {
                    lines.RemoveAt(lines.Count - 1);
                }

                // Worked example: lines A, B, C, D give "A\rC\r" here. The next loop adds
                // "B\rD\r", so before trimming the result is "A\rC\rB\rD\r".
                foreach (var item in lines.Where((item, index) => index % 2 == 0))
                {
                    reordered += item + "\r";
                }
                foreach (var item in lines.Where((item, index) => index % 2 != 0))
                {
                    reordered += item + "\r";
                }
                // Removes the trailing mark(s) left by the loops, so the write-back below does not
                // add an empty paragraph at the end.
                reordered = reordered.TrimEnd('\r');
                ws.Text = reordered;
            }

            // Puts a continuous section break at the selection start without adding a paragraph.
            // The collapsed range means nothing in the selection is replaced.
            insertPageBreak(doc, doc.Range(ws.Start, ws.Start), WdBreakType.wdSectionBreakContinuous, false);
            // Moves past the break character just inserted, so the section settings below go to
            // the new section.
            ws.Start += 1;
            // Makes the poem's section right-to-left.
            ws.PageSetup.SectionDirection = WdSectionDirection.wdSectionDirectionRtl;
            // Leaves out a trailing paragraph mark, so the paragraph added next comes right after
            // the poem text.
            if (ws.Text.EndsWith("\r"))
            {
                ws.SetRange(ws.Start, ws.End - 1);
            }
            // Clears the first-line indent before and again after InsertParagraphAfter, so the
            // newly added paragraph also has no indent.
            ws.ParagraphFormat.FirstLineIndent = 0;
            // The added paragraph extends the selection. Its end is where the closing section
            // break goes next.
            ws.InsertParagraphAfter();
            ws.ParagraphFormat.FirstLineIndent = 0;
            // A second continuous break closes the section, so the two-column setting below
            // affects only the poem.
            insertPageBreak(doc, doc.Range(ws.End, ws.End), WdBreakType.wdSectionBreakContinuous, false);

            // Replaces Word's paragraph mark (^p) with a manual line break (^l) inside the
            // selection, merging the poem lines into one paragraph.
            replaceText(ws.Range, @"^p", @"^l");
            // Sets low justification and single spacing with no space before or after, so the
            // lines sit evenly in both columns.
            ws.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphJustifyLow;
            ws.ParagraphFormat.LineSpacingRule = WdLineSpacing.wdLineSpaceSingle;
            ws.ParagraphFormat.SpaceBefore = 0;
            ws.ParagraphFormat.SpaceAfter = 0;
            // The text-column settings go through the selection's PageSetup, which at this point
            // belongs to the poem's section.
            var cs = ws.PageSetup.TextColumns;
            cs.SetCount(2);
            // -1 is the COM value for true, so the two columns get equal widths. LineBetween 0
            // means no dividing line, and text flows right to left across the columns.
            cs.EvenlySpaced = -1;
            cs.LineBetween = 0;
            cs.FlowDirection = WdFlowDirection.wdFlowRtl;
        }
        /// <summary>
        /// Turns the selected paragraphs into one borderless, centred, right-to-left table cell.
        /// The lines in that cell are joined with manual line breaks, and the table is 2 inches
        /// narrower than the page's text width.
        /// </summary>
        public static void poemOneColumnUsingTable(Document doc)
        {
            var app = Globals.ThisAddIn.Application;
            var sel = doc.ActiveWindow.Selection;
            // These spacing settings are applied before the line-count check, so they stay even
            // when the method stops with an error.
            doc.ActiveWindow.Selection.ParagraphFormat.LineSpacingRule = WdLineSpacing.wdLineSpaceSingle;
            doc.ActiveWindow.Selection.ParagraphFormat.SpaceBefore = 0;
            doc.ActiveWindow.Selection.ParagraphFormat.SpaceAfter = 0;
            // Needs at least two paragraphs, or the method shows an error and stops.
            if (sel.Paragraphs.Count <= 1)
            {
                ShowErrorMessage("بیشتر از یک سطر را باید انتخاب کنید");
                return;
            }


            //Empty paragraphs are not converted unless ConvertToTable's Separator parameter is set to wdSeparateByParagraphs. Hence the usage of wdSeparateByParagraphs in the example below.
            Table word_table = sel.ConvertToTable(Separator: WdTableFieldSeparator.wdSeparateByParagraphs
                                     , NumColumns: 1, ApplyBorders: false);
            // Right-to-left direction places column 1 on the right edge of the table.
            word_table.TableDirection = WdTableDirection.wdTableDirectionRtl;

            word_table.Borders.Enable = 0;
            word_table.Rows.Alignment = WdRowAlignment.wdAlignRowCenter;

            // Tags the table with a fixed ID string, so this kind of poem table can be recognised
            // later by that value.
            word_table.ID = "{tableOneColumnPoem}";

            // Merging every cell of the single column leaves one cell that holds all the converted
            // lines as separate paragraphs.
            word_table.Columns[1].Cells.Merge();
            var poemCell = word_table.Columns[1].Cells[1];
         
            // A paragraph is added at the end of the cell before all its marks are replaced with
            // manual line breaks.
            poemCell.Range.InsertParagraphAfter();
            replaceText(poemCell.Range, @"^p", @"^l");

            word_table.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphJustifyLow;
            word_table.Range.ParagraphFormat.FirstLineIndent = 0;
            // Text width in inches minus 2. For example, a 612 pt page with 72 pt margins gives
            // 468 pt, which is 6.5 in. Minus 2 that is 4.5 in, set below as 324 pt.
            var w = app.PointsToInches(getActiveAreaDocumentSize(doc).Width) - 2;
            word_table.PreferredWidthType = WdPreferredWidthType.wdPreferredWidthPoints;
            word_table.PreferredWidth = app.InchesToPoints(w);

        }
        /// <summary>
        /// Splits the selected paragraphs into two right-to-left columns: odd-numbered lines in the
        /// first, even-numbered in the second, with a 10 mm spacer column between them. Each column
        /// is merged into one cell whose lines are joined with manual line breaks.
        /// </summary>
        public static void poemTwoColumnUsingTable(Document doc)
        {
            var app = Globals.ThisAddIn.Application;
            var sel = doc.ActiveWindow.Selection;
            doc.ActiveWindow.Selection.ParagraphFormat.LineSpacingRule = WdLineSpacing.wdLineSpaceSingle;
            doc.ActiveWindow.Selection.ParagraphFormat.SpaceBefore = 0;
            doc.ActiveWindow.Selection.ParagraphFormat.SpaceAfter = 0;
            if (sel.Paragraphs.Count <= 1)
            {
                ShowErrorMessage("بیشتر از یک سطر را باید انتخاب کنید");
                return;
            }

            //Empty paragraphs are not converted unless ConvertToTable's Separator parameter is set to wdSeparateByParagraphs. Hence the usage of wdSeparateByParagraphs in the example below.
            Table word_table = sel.ConvertToTable(Separator: WdTableFieldSeparator.wdSeparateByParagraphs, NumColumns: 2, ApplyBorders: false);
            word_table.TableDirection = WdTableDirection.wdTableDirectionRtl;

            word_table.Borders.Enable = 0;
            word_table.Rows.Alignment = WdRowAlignment.wdAlignRowCenter;

            // Gives this layout its own fixed table ID, distinct from the one-column one.
            word_table.ID = "{tableTwoColumnPoem}";

            // Columns.Add puts the new column just left of the one passed in, which in this
            // right-to-left table makes it column 2 of three, between the two hemistichs.
            word_table.Columns.Add(word_table.Columns[1]);

            // After the Add above, column 2 is the empty spacer, given 10 mm before the table is
            // auto-fitted first to content and then to the window.
            word_table.Columns[2].Width = app.MillimetersToPoints(10);
            word_table.AutoFitBehavior(WdAutoFitBehavior.wdAutoFitContent);
            word_table.AutoFitBehavior(WdAutoFitBehavior.wdAutoFitWindow);

            // Each of the three columns is merged into a single cell. The hemistich cells are then
            // columns 1 and 3, with the spacer in 2.
            word_table.Columns[1].Cells.Merge();
            word_table.Columns[2].Cells.Merge();
            word_table.Columns[3].Cells.Merge();
            // Takes cell 1 of each merged column, which after the merge is its only cell.
            var firstHemistichCell = word_table.Columns[1].Cells[1];
            var secondHemistichCell = word_table.Columns[3].Cells[1];

            // Each hemistich cell gets a trailing paragraph and then has its marks turned into
            // line breaks, the same as in the one-column table.
            firstHemistichCell.Range.InsertParagraphAfter();
            secondHemistichCell.Range.InsertParagraphAfter();
            replaceText(firstHemistichCell.Range, @"^p", @"^l");
            replaceText(secondHemistichCell.Range, @"^p", @"^l");

            word_table.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphJustifyLow;
            word_table.Range.ParagraphFormat.FirstLineIndent = 0;

            // Only 1 inch is subtracted here, so it is wider than the one-column table. For
            // example, 6.5 in of text width gives a 5.5 in (396 pt) table.
            var w = app.PointsToInches(getActiveAreaDocumentSize(doc).Width) - 1;
            word_table.PreferredWidthType = WdPreferredWidthType.wdPreferredWidthPoints;
            word_table.PreferredWidth = app.InchesToPoints(w);
        }
        #endregion

        #region Function
        /// <summary>
        /// Usable text area of the section that holds the range: page size minus left/right and
        /// top/bottom margins, in points. For example, a 612×792 page with 72 pt margins gives
        /// 468×648.
        /// </summary>
        public static SizeF getActiveAreaDocumentSize(Microsoft.Office.Interop.Word.Range range)
        {
            return new SizeF(range.PageSetup.PageWidth - range.PageSetup.LeftMargin - range.PageSetup.RightMargin,
                    range.PageSetup.PageHeight - range.PageSetup.TopMargin - range.PageSetup.BottomMargin);
        }

        /// <summary>
        /// Full page size of the range's section in points, margins included.
        /// </summary>
        public static SizeF getPageDocumentSize(Microsoft.Office.Interop.Word.Range range)
        {
            return new SizeF(range.PageSetup.PageWidth,
                            range.PageSetup.PageHeight);
        }

        /// <summary>
        /// Same margin subtraction as the Range overload, but read from the document's PageSetup.
        /// The poem methods use this one for the table widths.
        /// </summary>
        public static SizeF getActiveAreaDocumentSize(Microsoft.Office.Interop.Word.Document doc)
        {
            return new SizeF(doc.PageSetup.PageWidth - doc.PageSetup.LeftMargin - doc.PageSetup.RightMargin,
                    doc.PageSetup.PageHeight - doc.PageSetup.TopMargin - doc.PageSetup.BottomMargin);
        }
        public static SizeF getPageDocumentSize(Microsoft.Office.Interop.Word.Document doc)
        {
            return new SizeF(doc.PageSetup.PageWidth,
                            doc.PageSetup.PageHeight);
        }

        /// <summary>
        /// Runs one Find/Replace over the range. It defaults to replace-all, searching forward and
        /// stopping at the range end rather than wrapping. Word special codes such as ^p and ^l
        /// work in both find and replace.
        /// </summary>
        internal static void replaceText(Microsoft.Office.Interop.Word.Range rng, string find, string replace, WdReplace replaceType = WdReplace.wdReplaceAll, WdFindWrap wrapType = WdFindWrap.wdFindStop, bool forward = true)
        {
            // Clears formatting criteria before the search, so formatting left from an earlier
            // search cannot narrow the match.
            rng.Find.ClearFormatting();
            rng.Find.Replacement.ClearFormatting();
            // When wrapType is wdFindAsk, the search is skipped entirely and only the formatting
            // is cleared.
            if (wrapType != WdFindWrap.wdFindAsk)
            {
                rng.Find.Execute(find, Forward: forward, Wrap: wrapType, Replace: replaceType, ReplaceWith: replace);
            }

            // Clears formatting again after the search, so later searches through this Find object
            // start without format conditions.
            rng.Find.Replacement.ClearFormatting();
            rng.Find.ClearFormatting();
        }

        /// <summary>
        /// Clears the formatting conditions on both the find and the replacement side of the
        /// range's Find, without searching.
        /// </summary>
        internal static void clearFormmattingFind(Microsoft.Office.Interop.Word.Range rng)
        {
            rng.Find.ClearFormatting();
            rng.Find.Replacement.ClearFormatting();
        }

        /// <summary>
        /// Converts digits in the range with one replace-all per digit, ten in all, pairing each
        /// entry of the two lists by index.
        /// </summary>
        internal static void changeToStandardDigit(Microsoft.Office.Interop.Word.Range rng, bool toPersian)
        {
            List<string> enDigits = new List<string> { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
            List<string> faDigits = new List<string> { "۰", "۱", "۲", "۳", "۴", "۵", "۶", "۷", "۸", "۹" };
            // With the setting on, toPersian picks the direction. With it off, Persian digits are
            // always turned into ASCII digits, whatever toPersian is.
            if (Settings.Default.VirastarSettings_IncludeChangeDigitCharacters)
            {
                if (toPersian)
                {
                    for (int i = 0; i < faDigits.Count; i++)
                    {
                        rng.Find.Execute(FindText: enDigits[i], ReplaceWith: faDigits[i], Replace: WdReplace.wdReplaceAll);
                    }
                }
                else
                {
                    for (int i = 0; i < faDigits.Count; i++)
                    {
                        rng.Find.Execute(FindText: faDigits[i], ReplaceWith: enDigits[i], Replace: WdReplace.wdReplaceAll);
                    }
                }
            }
            else
            {
                // Same Persian-to-ASCII loop as the else branch above, used whenever the digit
                // setting is off.
                for (int i = 0; i < faDigits.Count; i++)
                {
                    rng.Find.Execute(FindText: faDigits[i], ReplaceWith: enDigits[i], Replace: WdReplace.wdReplaceAll);
                }
            }
        }
        /// <summary>
        /// Swaps the two digit groups of a decimal number and switches its separator between '.'
        /// and '/', using Word wildcard find with the ref-object Execute signature.
        /// </summary>
        internal static void changeDoubleNumbers(Microsoft.Office.Interop.Word.Range rng, bool toPersian)
        {
            // Stops the search at the range end. The wrap argument passed to Execute is left as
            // Missing.
            rng.Find.Wrap = WdFindWrap.wdFindStop;
            object findText, matchCase, matchWholeWord, matchWildcards, matchSoundsLike, matchAllWordForms, forward, wrap, format, replaceWith, replace, missing;
            // Type.Missing fills every Execute argument not used here, since this signature takes
            // all of them by ref.
            missing = Type.Missing;
            if (toPersian)
            {
                // In Word wildcard syntax "." is not a wildcard, so this matches digits, a literal
                // dot and digits, each run captured as a group.
                findText = "([0-9]{1,}).([0-9]{1,})";
                matchCase = Type.Missing;
                matchWholeWord = Type.Missing;
                matchWildcards = true;
                matchSoundsLike = Type.Missing;
                matchAllWordForms = Type.Missing;
                forward = true;
                wrap = Type.Missing;
                format = Type.Missing;
                // Second group, slash, first group. For example, "3.14" becomes "14/3".
                replaceWith = @"\2/\1";
                replace = WdReplace.wdReplaceAll;
                rng.Find.Execute(ref findText, ref matchCase, ref matchWholeWord,
                                ref matchWildcards, ref matchSoundsLike, ref matchAllWordForms, ref forward,
                                ref wrap, ref format, ref replaceWith, ref replace, ref missing, ref missing, ref missing,
                                ref missing);
            }
            else
            {
                // Reverse pattern: digits, a slash, digits.
                findText = @"([0-9]{1,})/([0-9]{1,})";
                matchCase = Type.Missing;
                matchWholeWord = Type.Missing;
                matchWildcards = true;
                matchSoundsLike = Type.Missing;
                matchAllWordForms = Type.Missing;
                forward = true;
                wrap = Type.Missing;
                format = Type.Missing;
                // Swaps back with a dot, so "14/3" becomes "3.14". This undoes the toPersian
                // branch.
                replaceWith = @"\2.\1";
                replace = WdReplace.wdReplaceAll;
                rng.Find.Execute(ref findText, ref matchCase, ref matchWholeWord,
                                ref matchWildcards, ref matchSoundsLike, ref matchAllWordForms, ref forward,
                                ref wrap, ref format, ref replaceWith, ref replace, ref missing, ref missing, ref missing,
                                ref missing);
            }
        }

        /// <summary>
        /// تابع افزودن پاراگراف
        /// </summary>
        /// <param name="selection">فضای انتخاب شده</param>
        /// <param name="count">تعداد پاراگراف</param>
        internal static void insertParagraph(Microsoft.Office.Interop.Word.Selection selection, int count = 1)
        {
            // Types count paragraph marks at the selection. A count of zero or less adds nothing.
            for (int i = 0; i < count; i++)
            {
                selection.TypeParagraph();
            }
        }
        /// <summary>
        /// تابع افزودن پاراگراف
        /// </summary>
        /// <param name="selection">فضای انتخاب شده</param>
        /// <param name="text">متن خل پاراگراف</param>
        internal static void insertParagraph(Microsoft.Office.Interop.Word.Selection selection, string text)
        {
            // The mark is typed first, so the text starts a new paragraph after the cursor's
            // current one.
            selection.TypeParagraph();
            selection.TypeText(text);
        }
        /// <summary>
        /// تابع افزودن پاراگراف و تعیین نوع چینش
        /// </summary>
        /// <param name="selection">فضای انتخاب شده</param>
        /// <param name="count">تعداد پاراگراف</param>
        /// <param name="paragraphAlignment">نوع چینش</param>
        internal static void insertParagraph(Microsoft.Office.Interop.Word.Selection selection, int count, WdParagraphAlignment paragraphAlignment)
        {
            // Each new paragraph is aligned right after it is typed, because alignment applies to
            // the paragraph the cursor has just moved into.
            for (int i = 0; i < count; i++)
            {
                selection.TypeParagraph();
                selection.ParagraphFormat.Alignment = paragraphAlignment;
            }
        }
        /// <summary>
        /// تابع افزودن خط جدید
        /// </summary>
        /// <param name="doc">سند فعال</param>
        /// <param name="rng">بازه/محدوده سند</param>
        /// <param name="wdBreakType">نوع خط جدید</param>
        /// <param name="withTypeParagraph">افزودن پاراگراف پس از خط جدید</param>
        internal static void insertPageBreak(Microsoft.Office.Interop.Word.Document doc, Microsoft.Office.Interop.Word.Range rng, WdBreakType wdBreakType = WdBreakType.wdPageBreak, bool withTypeParagraph = true)
        {
            // With withTypeParagraph, a paragraph is added after the range before the break. The
            // poem code passes false and a collapsed range.
            if (withTypeParagraph)
            {
                rng.InsertParagraphAfter();
            }

            // Inserts whatever break type is given, not only page breaks. The poem layout uses
            // continuous section breaks.
            rng.InsertBreak(wdBreakType);
        }


        /// <summary>
        /// تابع افزودن متن
        /// </summary>
        /// <param name="doc">سند فعال</param>
        /// <param name="selection">فضای انتخاب شده</param>
        /// <param name="text">متن </param>
        /// <returns></returns>
        internal static Microsoft.Office.Interop.Word.Range insertText(Microsoft.Office.Interop.Word.Document doc, Microsoft.Office.Interop.Word.Selection selection, string text)
        {
            // After typing, the cursor sits just past the new text.
            selection.TypeText(text);
            // For "abc" typed at position 10, the cursor ends at 13. The character 3 before it
            // starts at 10, so the returned range is 10–13.
            if (text.Length > 0)
            {
                return doc.Range(selection.Previous(Unit: WdUnits.wdCharacter, Count: text.Length).Start, selection.Range.Start);
            }
            else
            {
                // Empty text returns the selection's own range at the cursor.
                return selection.Range;
            }
        }
        /// <summary>
        /// تابع افزودن متن با قلم تعیین شده
        /// </summary>
        /// <param name="doc">سند فعال</param>
        /// <param name="selection">فضای انتخاب شده</param>
        /// <param name="text">متن </param>
        /// <param name="fontFamily">نام قام مورد نظر</param>
        /// <returns></returns>
        internal static Microsoft.Office.Interop.Word.Range insertText(Microsoft.Office.Interop.Word.Document doc, Microsoft.Office.Interop.Word.Selection selection, string text, string fontFamily, bool isInline = false)
        {
            // Unless isInline, a paragraph mark is typed first, so the text starts a new
            // paragraph.
            if (!isInline)
            {
                insertParagraph(selection);
            }
            // Setting the font on the selection before typing makes the typed text use it.
            selection.Font.Name = fontFamily;
            selection.TypeText(text);

            if (text.Length > 0)
            {
                return doc.Range(selection.Previous(Unit: WdUnits.wdCharacter, Count: text.Length).Start, selection.Range.Start);
            }
            else
            {
                return selection.Range;
            }
        }
        /// <summary>
        /// تابع افزودن متن با قلم و اندازه و ضخامت و کج دلخواه
        /// </summary>
        /// <param name="doc">سند فعال</param>
        /// <param name="selection">فضای انتخاب شده</param>
        /// <param name="text">متن </param>
        /// <param name="fontFamily">نام قلم مورد نظر</param>
        /// <param name="isInline">در ادامه متن فعلی</param>
        /// <param name="textType">.راست به چپ یا چپ به راست</param>
        /// <param name="fontSize">اندازه قلم</param>
        /// <param name="bold">رگ یا نازک</param>
        /// <param name="italic">مورب</param>
        /// <returns></returns>
        internal static Microsoft.Office.Interop.Word.Range insertText(Microsoft.Office.Interop.Word.Document doc, Microsoft.Office.Interop.Word.Selection selection, string text, string fontFamily, bool isInline = false, Constants.TextTypes textType = Constants.TextTypes.BOTH, int fontSize = -1, bool bold = false, bool italic = false)
        {
            // A new paragraph is typed first unless the text continues the current one.
            if (!isInline)
            {
                insertParagraph(selection);
            }
            selection.Font.Name = fontFamily;
            // RTL sets only the complex-script (Bi) font properties, LTR only the Latin ones, and
            // BOTH sets both sets.
            if (textType == Constants.TextTypes.RTL)
            {
                // A fontSize of -1 keeps the current size. Bold and italic are always set, so
                // false turns them off.
                if (fontSize != -1)
                {
                    selection.Font.SizeBi = fontSize;
                }
                // Convert.ToInt32 maps true to 1 and false to 0, the values these Font properties
                // take.
                selection.Font.BoldBi = Convert.ToInt32(bold);
                selection.Font.ItalicBi = Convert.ToInt32(italic);
            }
            else if (textType == Constants.TextTypes.LTR)
            {
                if (fontSize != -1)
                {
                    selection.Font.Size = fontSize;
                }
                selection.Font.Bold = Convert.ToInt32(bold);
                selection.Font.Italic = Convert.ToInt32(italic);
            }
            else if (textType == Constants.TextTypes.BOTH)
            {
                // Applies the Latin size and style first, then the same values to the
                // complex-script properties.
                if (fontSize != -1)
                {
                    selection.Font.Size = fontSize;
                }
                selection.Font.Bold = Convert.ToInt32(bold);
                selection.Font.Italic = Convert.ToInt32(italic);
                if (fontSize != -1)
                {
                    selection.Font.SizeBi = fontSize;
                }
                selection.Font.BoldBi = Convert.ToInt32(bold);
                selection.Font.ItalicBi = Convert.ToInt32(italic);
            }
            // Typing happens after all font settings, so the new text picks them up.
            selection.TypeText(text);

            // The returned range covers the typed text, traced the same way as in the first
            // insertText.
            if (text.Length > 0)
            {
                return doc.Range(selection.Previous(Unit: WdUnits.wdCharacter, Count: text.Length).Start, selection.Range.Start);
            }
            else
            {
                return selection.Range;
            }
        }
        /// <summary>
        /// تابع افزودن عکس
        /// </summary>
        /// <param name="selection">فضای انتخاب شده</param>
        /// <param name="imagePath">آدرس عکس</param>
        /// <param name="WrapType">نوع قرارگیری</param>
        /// <returns></returns>
        internal static Microsoft.Office.Interop.Word.Range insertPicture(Microsoft.Office.Interop.Word.Selection selection, string imagePath, WdWrapType WrapType = WdWrapType.wdWrapTopBottom)
        {
            // Places an image as a floating shape at the top of the page, 28 mm high with its
            // aspect ratio kept. It returns the selection range after the shape is selected, or
            // null on failure.
            try
            {
                // The picture is added inline at the selection and then converted, which makes it
                // a floating shape that can be positioned.
                Microsoft.Office.Interop.Word.Shape shape = selection.InlineShapes.AddPicture(imagePath).ConvertToShape();
                shape.Top = 0;
                shape.Left = 0;
                // Top 0 is measured from the page edge because of this relative position.
                shape.RelativeVerticalPosition = WdRelativeVerticalPosition.wdRelativeVerticalPositionPage;
                shape.WrapFormat.Type = WrapType;
                shape.WrapFormat.Side = WdWrapSideType.wdWrapBoth;
                // With the aspect ratio locked, setting the height to 28 mm also scales the width.
                shape.LockAspectRatio = MsoTriState.msoTrue;
                shape.Height = Globals.ThisAddIn.Application.MillimetersToPoints(28);
                shape.WrapFormat.DistanceTop = Globals.ThisAddIn.Application.MillimetersToPoints(0);
                shape.WrapFormat.DistanceBottom = Globals.ThisAddIn.Application.MillimetersToPoints(0);
                // Centres and vertically middles the selection's shape range.
                selection.ShapeRange.Align(MsoAlignCmd.msoAlignCenters, 1);
                selection.ShapeRange.Align(MsoAlignCmd.msoAlignMiddles, 1);
                // Selecting the shape makes the selection range below refer to it before the
                // cursor moves.
                shape.Select();
                Microsoft.Office.Interop.Word.Range rng = selection.Range;
                // EndKey moves the cursor to the end of the line, after the range has been
                // captured.
                selection.EndKey();
                return rng;
            }
            catch (Exception e)
            {
                // Any exception, not only a missing file, ends here with a message that includes
                // the exception text. Callers get null.
                ShowErrorMessage("فایل عکس مورد نظر یافت نشد!\nپیغام خطا:\n" + e.Message);
                return null;
            }
        }
        /// <summary>
        /// تابع افزودن عکس
        /// </summary>
        /// <param name="selection">فضای انتخاب شده</param>
        /// <param name="imagePath">آدرس عکس</param>
        /// <param name="WrapType">نوع قرارگیری</param>
        /// <returns></returns>
        internal static Microsoft.Office.Interop.Word.Shape insertFormPicture(Microsoft.Office.Interop.Word.Selection selection, string imagePath, WdWrapType wrapType = WdWrapType.wdWrapBehind)
        {
            // Places an image as a floating shape behind the text by default and returns it.
            // Unlike insertPicture, it sets no left position or size and leaves the selection
            // where it is.
            try
            {
                // The inline picture is converted to a floating shape so the wrap type below can
                // apply.
                Microsoft.Office.Interop.Word.Shape shape = selection.InlineShapes.AddPicture(imagePath).ConvertToShape();
                shape.Top = 0;
                shape.RelativeVerticalPosition = WdRelativeVerticalPosition.wdRelativeVerticalPositionPage;
                // The default wrapType puts the image behind the text.
                shape.WrapFormat.Type = wrapType;
                shape.WrapFormat.Side = WdWrapSideType.wdWrapBoth;
                shape.WrapFormat.DistanceTop = Globals.ThisAddIn.Application.MillimetersToPoints(0);
                shape.WrapFormat.DistanceBottom = Globals.ThisAddIn.Application.MillimetersToPoints(0);
                selection.ShapeRange.Align(MsoAlignCmd.msoAlignCenters, 1);
                selection.ShapeRange.Align(MsoAlignCmd.msoAlignMiddles, 1);
                // The shape itself is returned, so the caller can size or move it further.
                return shape;
            }
            catch (Exception e)
            {
                ShowErrorMessage("فایل عکس مورد نظر یافت نشد!\nپیغام خطا:\n" + e.Message);
                return null;
            }
        }
        /// <summary>
        /// تابع افزودن جدول
        /// </summary>
        /// <param name="selection">فضای انتخاب شده جهت آغاز کار</param>
        /// <param name="range">بازه/محدوده </param>
        /// <param name="row">تعدادسطر جدول </param>
        /// <param name="column">تعدادستون جدول </param>
        /// <param name="paragraphBeforeAfter">افزودن پاراگراف قبل و بعد از جدول</param>
        /// <param name="wdDefaultTableBehavior">(اختیاری) نوع جدول</param>
        /// <param name="wdAutoFitBehavior">(اختیاری) نوع اندازه</param>
        internal static void insertNormalTable(Microsoft.Office.Interop.Word.Selection selection, Microsoft.Office.Interop.Word.Range range, int row, int column, bool paragraphBeforeAfter, WdDefaultTableBehavior wdDefaultTableBehavior = WdDefaultTableBehavior.wdWord8TableBehavior, WdAutoFitBehavior wdAutoFitBehavior = WdAutoFitBehavior.wdAutoFitWindow)
        {
            // Paragraph marks are typed at the selection while the table goes into the given
            // range. The two are independent, so callers must keep them in step.
            if (paragraphBeforeAfter)
            {
                insertParagraph(selection);
            }
            // Defaults add a Word 8 style table that auto-fits to the window.
            range.Tables.Add(range, row, column, wdDefaultTableBehavior, wdAutoFitBehavior);
            if (paragraphBeforeAfter)
            {
                insertParagraph(selection);
            }
        }

        /// <summary>
        /// تابع افزودن نیم فضا
        /// </summary>
        /// <param name="selection">فضای انتخاب شده</param>
        internal static void insertHalfSpace(Microsoft.Office.Interop.Word.Selection selection)
        {
            // A null selection is ignored without error.
            if (selection == null)
            {
                return;
            }

            // Sets the paragraph to right-to-left before typing.
            selection.RtlPara();
            // Types U+200C, the zero-width non-joiner, which keeps neighbouring Persian letters
            // from joining.
            selection.TypeText("\x200C");
        }
        /// <summary>
        /// Applies the style to the selection and then calls changeKeyboardLanguage with Persian
        /// and RTL. A null selection does nothing.
        /// </summary>
        internal static void textFormating(Microsoft.Office.Interop.Word.Selection selection, object style)
        {
            if (selection == null)
            {
                return;
            }
            selection.set_Style(style);
            changeKeyboardLanguage(selection, Constants.KeyboardLanguage.Persian, Constants.TextDirection.RTL);
        }
        /// <summary>
        /// Reports whether applying the style worked instead of letting the exception reach the
        /// caller.
        /// </summary>
        internal static bool changeStyleInSelection(Microsoft.Office.Interop.Word.Selection selection, object styleName)
        {
            try
            {
                selection.set_Style(styleName);
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from set_Style gives false. The exception itself is dropped.
                return false;
            }
        }
        #endregion
    }
}
