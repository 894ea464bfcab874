/*
 * Helpers for a Word add-in that work on the active document through the Word interop API. They
 * fill, lock and unlock content controls found by tag, and copy chapter titles into hidden copies.
 * They refresh indexes, tables of contents, tables of figures and bibliography fields, and lay out
 * footnotes, their numbering marks and separator line. Settings live in document variables whose
 * names and values pass through EncryptString/DecryptString, so a lookup decrypts each stored name
 * and compares it with the plain name; "[-1]" means a setting is absent. Several methods move the
 * shared Word Selection and restore it afterwards, and they turn ScreenUpdating off while they
 * edit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Microsoft.Office.Interop.Word;

using NorroRio.Constants;
using System.Security.Cryptography;
using NorroRio;

namespace NorroRio
{
    /// <summary>
    /// This class contains several additional functions for doing this project.
    /// </summary>
    internal partial class DedicatedFunctions
    {

        /// <summary>
        /// This function adds Bismillah to currently selection in ms word 
        /// </summary>
        /// <param name="selection"></param>
        /// <param name="fontSize"></param>
        /// <param name="fontName"></param>
        /// <param name="text"></param>
        internal static void BesmellahToImage(Microsoft.Office.Interop.Word.Selection selection, float fontSize, string fontName, string text)
        {
            // Any requested size of 200 or less is replaced by 300; for example 150 becomes 300,
            // while 250 is kept as it is.
            float fs = (fontSize > 200) ? fontSize : 300;
            using System.Drawing.Font font = new System.Drawing.Font(fontName, fs);

            using Bitmap measureBitmap = new Bitmap(1500, 1500);
            using Graphics measureGraphics = Graphics.FromImage(measureBitmap);
            // Text is measured on a 1500×1500 scratch bitmap with NoPadding, so the output bitmap
            // is exactly as large as the text and has no margin.
            Size textSize = TextRenderer.MeasureText(measureGraphics, text, font, new Size(), TextFormatFlags.NoPadding);
            int width = textSize.Width;
            int height = textSize.Height;

            // The drawing bitmap takes the measured size, so the centred text fills it from edge
            // to edge.
            using (Bitmap bmp = new Bitmap(width, height))
            {
                using (Graphics graph = Graphics.FromImage(bmp))
                {
                    System.Drawing.Rectangle ImageSize = new System.Drawing.Rectangle(0, 0, width, height);

                    // Anti-aliasing smooths the glyph edges once the bitmap is scaled as a picture
                    // in Word.
                    graph.TextRenderingHint = TextRenderingHint.AntiAlias;

                    using System.Drawing.StringFormat strFormat = new System.Drawing.StringFormat();
                    strFormat.LineAlignment = StringAlignment.Center;
                    strFormat.Alignment = StringAlignment.Center;

                    // The text is drawn in black and centred both ways inside the full bitmap
                    // rectangle.
                    graph.DrawString(text, font, System.Drawing.Brushes.Black, ImageSize, strFormat);
                    graph.DrawRectangle(Pens.Transparent, ImageSize);
                }

                // Any failure while saving, inserting or deleting the image is swallowed, so the
                // caller gets no signal that nothing was inserted.
                try
                {
                    // The bitmap goes to a temporary JPEG file because insertFormPicture takes a
                    // file path rather than an image object.
                    string imagePath = copyImageToTempFolder(bmp, "TextBesmellah", ".jpg");
                    insertFormPicture(selection, copyImageToTempFolder(bmp, "TextBesmellah", ".jpg"), Microsoft.Office.Interop.Word.WdWrapType.wdWrapInline);
                    removeFileFromSystem(imagePath);
                    // The selection style goes back to Normal after the picture is placed, so text
                    // typed next does not pick up the formatting of the inserted line.
                    changeStyleInSelection(selection, Microsoft.Office.Interop.Word.WdBuiltinStyle.wdStyleNormal);
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// ChangeContentControlContents: Changes contents of the content control using tag and content of them.
        /// </summary>
        /// <param name="doc">Document object instance</param>
        /// <param name="tag">tag of the content control</param>
        /// <param name="content">content that has to be instead of the old one</param>
        /// <param name="allowCarriageReturn">Is carriage return allowed in the string we want?</param>
        /// <returns></returns>
        internal static bool changeContentControlContents(Microsoft.Office.Interop.Word.Document doc, string tag, string content, bool allowCarriageReturn = false)
        {
            // Returns true when the loop finishes, including when no control carries the tag, and
            // false when Word throws outside the inner handlers.
            try
            {
                // Every content control with this tag is updated, so duplicate tags all receive
                // the same text.
                ContentControls contentControls = doc.SelectContentControlsByTag(tag);

                if (contentControls != null)
                {
                    foreach (ContentControl selectedContentControl in contentControls)
                    {
                        // The original lock state is kept so that it can be put back after the
                        // write, which needs LockContents off.
                        bool lockContents = selectedContentControl.LockContents;
                        // "[-1]" is the marker that getStaticVariableValue returns for a missing
                        // setting, so it clears the control instead of showing the marker.
                        if (content == "[-1]")
                            content = "";
                        // The first attempt writes the text unchanged; the catch below retries
                        // with line breaks rewritten when Word rejects it.
                        try
                        {
                            selectedContentControl.LockContents = false;
                            selectedContentControl.Range.Text = content;
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                if (allowCarriageReturn) selectedContentControl.Range.Text = content.Replace("\r", "").Replace("\n", "\u000B");
                                else selectedContentControl.Range.Text = content.Replace("\r", "").Replace("\n", "\t");
                            }
                            catch (Exception ex2)
                            {
                                // If the retry also fails, the method stops at once and reports
                                // false; controls later in the collection are not touched.
                                return false;
                            }
                        }
                        // Put the lock state back so a locked control is locked again after its
                        // text changes.
                        selectedContentControl.LockContents = lockContents;
                    }
                }
                return true;
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// This function changes font name (current word fonts) of specified static content control
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="tag"></param>
        /// <param name="fontName"></param>
        /// <param name="allowCarriageReturn"></param>
        /// <returns></returns>
        internal static bool changeContentControlFontName(Microsoft.Office.Interop.Word.Document doc, string tag, string fontName, bool allowCarriageReturn = false)
        {
            // Only the first control with the tag is handled: the loop returns after one pass,
            // whether the font change works or fails.
            try
            {
                ContentControls contentControls = doc.SelectContentControlsByTag(tag);
                if (contentControls != null)
                {
                    foreach (ContentControl selectedContentControl in contentControls)
                    {
                        // Lifts both locks on the control so that its font can be changed.
                        unProtectImportantText(doc, tag, true, false);
                        try
                        {
                            // Name sets the font for Latin text and NameBi the font for
                            // right-to-left text, so both scripts use the same font.
                            selectedContentControl.Range.Font.Name = fontName;
                            selectedContentControl.Range.Font.NameBi = fontName;
                        }
                        catch (Exception ex)
                        {
                            return false;
                        }
                        // Locks the control again and gives it the bounding box look that
                        // ProtectImportantText(doc, tag) applies.
                        ProtectImportantText(doc, tag);
                        return true;
                    }
                }
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// GetContentControls: returns all content conrol that have been specified by tag
        /// </summary>
        /// <param name="doc">Document object instance</param>
        /// <param name="tag">tag of the content control</param>
        /// <returns></returns>
        internal static Microsoft.Office.Interop.Word.ContentControl[] getContentControls(Microsoft.Office.Interop.Word.Document doc, string tag)
        {
            // Gives back an empty array, never null, when no control has the tag, so callers can
            // loop over the result at once.
            List<ContentControl> contentControlsListResult = new List<ContentControl>();
            ContentControls contentControls = doc.SelectContentControlsByTag(tag);
            if (contentControls != null)
            {
                foreach (ContentControl selectedContentControl in contentControls)
                {
                    contentControlsListResult.Add(selectedContentControl);
                }
            }
            return contentControlsListResult.ToArray();
        }

        /// <summary>
        /// GetContentControls: returns all content conrol that have been specified by tag
        /// </summary>
        /// <param name="section">Word.Section Object instance to get contentcontrols from and search tag</param>
        /// <param name="tag">tag of the content control</param>
        /// <returns></returns>
        internal static Microsoft.Office.Interop.Word.ContentControl[] getContentControls(Microsoft.Office.Interop.Word.Section section, string tag)
        {
            // Unlike the document overload, this one returns null when nothing matches or Word
            // throws, so callers must check for null.
            try
            {
                List<ContentControl> contentControlsListResult = new List<ContentControl>();

                // Only controls inside this section's range are searched, and the tag must match
                // exactly, case included.
                foreach (ContentControl selectedContentControl in section.Range.ContentControls)
                {
                    if (selectedContentControl.Tag == tag) contentControlsListResult.Add(selectedContentControl);
                }

                // A list with no matches falls through to the null return instead of giving an
                // empty array.
                if (contentControlsListResult.Count > 0)
                    return contentControlsListResult.ToArray();
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Encrypts text using its default key and iv
        /// </summary>
        /// <param name="plainText"></param>
        /// <returns></returns>
        internal static string EncryptString(string plainText)
        {
            // The key and IV come from EncryptionKeys; the IV is fixed, so the same plain text
            // always yields the same cipher text.
            byte[] Key = EncryptionKeys.Key;
            byte[] IV = EncryptionKeys.IV;

            // An empty key or IV throws ArgumentNullException, and the method does not catch it,
            // so callers such as addVariable see it.
            if (Key == null || Key.Length == 0)
            {
                throw new ArgumentNullException("Key");
            }
            if (IV == null || IV.Length == 0)
            {
                throw new ArgumentNullException("IV");
            }

            // Create a RijndaelManaged object
            // with the specified key and IV.
            using (RijndaelManaged rijAlg = new RijndaelManaged())
            {
                // RijndaelManaged keeps its defaults here: a 128-bit block, CBC mode and PKCS7
                // padding.
                rijAlg.Key = Key;
                rijAlg.IV = IV;


                // Create an encryptor to perform the stream transform.
                ICryptoTransform encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);

                // Create the streams used for encryption.
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    // The StreamWriter must be disposed before the buffer is read, because
                    // disposing it flushes the text and the final padded block into msEncrypt.
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            //Write all data to the stream.
                            swEncrypt.Write(plainText);
                        }

                        // Base64 turns the encrypted bytes into text that can be stored as a Word
                        // variable name or value.
                        return Convert.ToBase64String(msEncrypt.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Decrypts given hex-like text using its default key and iv
        /// </summary>
        /// <param name="cipherText"></param>
        /// <returns>Decyrpted string</returns>
        internal static string DecryptString(string cipherText)
        {
            // Any failure returns the input unchanged, so a stored name or value that was never
            // encrypted still comes back in plain form and lookups by plain name work.
            try
            {
                byte[] Key = EncryptionKeys.Key;
                byte[] IV = EncryptionKeys.IV;

                // Null or empty input gives null; getStaticVariableValue turns that null into "".
                if (cipherText == null || cipherText.Length == 0)
                {
                    return null;
                }
                if (Key == null || Key.Length == 0)
                {
                    throw new ArgumentNullException("Key");
                }
                if (IV == null || IV.Length == 0)
                {
                    throw new ArgumentNullException("IV");
                }

                // Declare the string used to hold
                // the decrypted text.
                string plaintext = null;

                // Create a RijndaelManaged object
                // with the specified key and IV.
                using (RijndaelManaged rijAlg = new RijndaelManaged())
                {
                    rijAlg.Key = Key;
                    rijAlg.IV = IV;

                    // Create a decrytor to perform the stream transform.
                    ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

                    // Create the streams used for decryption.
                    using (MemoryStream msDecrypt = new MemoryStream(Convert.FromBase64String(cipherText)))
                    {
                        // The stream is opened in Read mode, so bytes are decrypted while
                        // StreamReader pulls them, and the padding check runs at the end of the
                        // stream.
                        using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                        {
                            using (StreamReader srDecrypt = new StreamReader(csDecrypt))

                            {
                                // Read the decrypted bytes from the decrypting stream
                                // and place them in a string.
                                plaintext = srDecrypt.ReadToEnd();
                            }
                        }
                    }
                }

                return plaintext;
            }
            catch (Exception ex)
            {
                // Invalid Base64 or a failed decryption lands here; for example the plain value
                // "0" is not valid Base64, so "0" comes back as is.
                return cipherText;
            }
        }

        /// <summary>
        /// This is a static function to add static variable (not visible) to current document. this variable can be received by ShivaNegar globaly.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static bool addVariable(Microsoft.Office.Interop.Word.Document doc, string name, string value)
        {
            // Both name and value are encrypted before the try, so a missing key or IV throws out
            // of this method instead of returning false.
            string encryptedName = EncryptString(name);
            string encryptedValue = EncryptString(value);

            try
            {
                // Returns false when Word rejects the add; the variable is then not stored.
                doc.Variables.Add(encryptedName, encryptedValue);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// This is an static function with updates chapter TOC wherever it's needed. ContentControl fields code should added to Dictionary
        /// </summary>
        /// <param name="doc"></param>
        internal static void updateChapters(Microsoft.Office.Interop.Word.Document doc)
        {
            // A document whose SharedDocument variable is "1" is left unchanged; a missing
            // variable reads as "[-1]", so the copy still runs then.
            if (getStaticVariableValue(doc, VariableDocumentIDs._variable_document_SharedDocument.ToString()) != "1")
            {
                // Each visible chapter title tag, for chapters 1 to 10, maps to the tag of its
                // hidden copy.
                Dictionary<ContentControlNames, ContentControlNames> chapterTitlesAndHiddenTitles =
                new Dictionary<ContentControlNames, ContentControlNames>()
                {
                    {ContentControlNames._field_Chapter1_Title , ContentControlNames._field_Hidden_Chapter1_Title},
                    {ContentControlNames._field_Chapter2_Title , ContentControlNames._field_Hidden_Chapter2_Title},
                    {ContentControlNames._field_Chapter3_Title , ContentControlNames._field_Hidden_Chapter3_Title},
                    {ContentControlNames._field_Chapter4_Title , ContentControlNames._field_Hidden_Chapter4_Title},
                    {ContentControlNames._field_Chapter5_Title , ContentControlNames._field_Hidden_Chapter5_Title},
                    {ContentControlNames._field_Chapter6_Title , ContentControlNames._field_Hidden_Chapter6_Title},
                    {ContentControlNames._field_Chapter7_Title , ContentControlNames._field_Hidden_Chapter7_Title},
                    {ContentControlNames._field_Chapter8_Title , ContentControlNames._field_Hidden_Chapter8_Title},
                    {ContentControlNames._field_Chapter9_Title , ContentControlNames._field_Hidden_Chapter9_Title},
                    {ContentControlNames._field_Chapter10_Title , ContentControlNames._field_Hidden_Chapter10_Title}
                };
                // A chapter is skipped when either of its tags finds no controls; the null check
                // covers that case.
                foreach (KeyValuePair<ContentControlNames, ContentControlNames> pair in chapterTitlesAndHiddenTitles)
                {
                    ContentControls ccTitles = doc.SelectContentControlsByTag(pair.Key.ToString());
                    ContentControls ccTitlesPlaceHolder = doc.SelectContentControlsByTag(pair.Value.ToString());
                    if (ccTitles != null && ccTitlesPlaceHolder != null)
                    {

                        // Every title is written into every hidden copy, so when one tag is shared
                        // by several title controls, the last title written is the one that stays.
                        foreach (ContentControl ccTitle in ccTitles)
                        {
                            foreach (ContentControl ccPlaceHolder in ccTitlesPlaceHolder)
                            {
                                // The hidden copy is unlocked only for this write and locked again
                                // straight after, so users cannot edit it by hand.
                                ccPlaceHolder.LockContents = false;
                                ccPlaceHolder.Range.Text = ccTitle.Range.Text.Replace("\u000B", " ").Replace("\r", "");
                                ccPlaceHolder.LockContents = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This is an static function which updates all tables, like: - tables of content, figures and sources
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="selection"></param>
        /// <param name="accessType"></param>
        internal static void updateTables(Microsoft.Office.Interop.Word.Document doc, Microsoft.Office.Interop.Word.Selection selection, AccessType accessType)
        {
            //disable ScreenUpdating 
            Globals.ThisAddIn.Application.UndoRecord.StartCustomRecord("بروزرسانی فهرست و جداول");
            // Together with StartCustomRecord above, all edits below form one undo step, and the
            // screen is not redrawn after each one; the finally block undoes both even when an
            // update throws.
            Globals.ThisAddIn.Application.ScreenUpdating = false;

            try
            {
                // The user's place is saved first because the steps below move the selection.
                Microsoft.Office.Interop.Word.Range range = selection.Range;
                // Hidden chapter copies are refreshed first so that the fields and tables updated
                // next read the current titles.
                updateChapters(doc);

                // Updates every field in the main document text.
                doc.Fields.Update();

                // Passing through print preview makes Word lay out the pages, so the page numbers
                // taken into the tables below match the current layout.
                doc.PrintPreview();
                doc.ClosePrintPreview();

                //index table
                foreach (Index index in doc.Indexes)
                {
                    // Every index in the document is rebuilt.
                    index.Update();
                }

                //table of contents
                foreach (TableOfContents TOC in doc.TablesOfContents)
                {
                    TOC.Update();
                    // After each update the whole table of contents is set to 12 pt, because the
                    // rebuild would otherwise restore its own font sizes.
                    TOC.Range.Font.Size = 12;
                }

                //table of figures
                foreach (TableOfFigures TOF in doc.TablesOfFigures)
                {
                    // Word puts an English notice into an empty table of figures; the check
                    // compares it without case and surrounding space and replaces it with a
                    // Persian notice.
                    TOF.Update();
                    if (TOF.Range.Text.ToLower().Trim() == "No table of figures entries found.".ToLower().Trim())
                    {
                        // The notice has 34 characters, so the loop below sends 33 backspaces.
                        string s = "No table of figures entries found.".ToLower().Trim();
                        TOF.Range.Select();
                        // End moves to the end of the line, and one step left keeps the final
                        // character before the line end; the backspaces then erase the notice text
                        // before it.
                        selection.EndKey();
                        selection.MoveLeft(Unit: WdUnits.wdCharacter, Count: 1);
                        for (int i = 0; i < s.Length - 1; i++) selection.TypeBackspace();

                        // "replace1" in the Persian notice is swapped for the table's caption
                        // label, so the notice names the kind of item that is missing.
                        selection.TypeText("هیچ آیتمی از replace1 وجود ندارد، برای نمایش فهرست، عنوانی را اضافه نمایید".Replace("replace1", TOF.Caption));
                    }
                }

                //Bibliography
                updateBibliography(doc, selection, accessType);

                //apply old selection and jump scroll to selection
                range.Select();
                doc.ActiveWindow.ScrollIntoView(range);
            }
            finally
            {
                //enable ScreenUpdating 
                Globals.ThisAddIn.Application.ScreenUpdating = true;
                // Ends the undo group opened at the start; this runs even on failure, so later
                // edits are not pulled into it.
                Globals.ThisAddIn.Application.UndoRecord.EndCustomRecord();
            }
        }

        /// <summary>
        /// This is an static function to update bibliography (تحول در الگوی ارجاع)
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="selection"></param>
        /// <param name="accessType"></param>
        internal static void updateBibliography(Microsoft.Office.Interop.Word.Document doc, Microsoft.Office.Interop.Word.Selection selection, AccessType accessType)
        {
            //lock selection and screen updating
            Globals.ThisAddIn.Application.ScreenUpdating = false;

            // The selection is saved and restored at the end, because the notice replacement below
            // moves it.
            Microsoft.Office.Interop.Word.Range range = selection.Range;
            // Sources are read from the active document, not from doc, so both must be the same
            // document for the sources and fields to match.
            foreach (Source source in Globals.ThisAddIn.Application.ActiveDocument.Bibliography.Sources)
            {
                // firstAuthorChar is the raw first character after trimming, and the second value
                // skips zero-width spaces first; FirstOrDefault gives '\0' for an empty author.
                char firstAuthorChar = source["Author"].Trim().FirstOrDefault();
                char firstAuthorCharWithoutZwsp = source["Author"].Trim().Replace("\u200B", "").FirstOrDefault();
                if (IsPersianChar(firstAuthorChar))
                {
                    // A Persian author gets a zero-width space (U+200B) in front; because the raw
                    // first character is tested, an author that already starts with that space is
                    // tested on the space.
                    source["Author"] = "\u200B" + source["Author"];
                }
                // The language is set from the first real letter: 1065 is the Windows LCID for
                // Persian and 1033 for US English; other characters leave LCID unchanged.
                if (IsPersianChar(firstAuthorCharWithoutZwsp))
                {
                    source["LCID"] = "1065";
                }
                else if (IsEnglishChar(firstAuthorCharWithoutZwsp))
                {
                    source["LCID"] = "1033";
                }
            }

            // Only bibliography fields are handled; other fields were already updated by
            // updateTables.
            foreach (Microsoft.Office.Interop.Word.Field field in doc.Fields)
            {
                if (field.Type == WdFieldType.wdFieldBibliography)
                {
                    field.Update();
                    // The IEEE layout fix runs only with granted access and when the stored style
                    // option is exactly "IEEE".
                    if (accessType == AccessType.AccessGranted)
                    {
                        if (getStaticVariableValue(doc, VariableOptionIDs._variable_option_BibliographyStyle.ToString()) == "IEEE")
                        {
                            // IEEE output is a table, so it is set right to left, right aligned
                            // and with no first-line indent to suit Persian text.
                            foreach (Table table in field.Result.Tables)
                            {
                                table.TableDirection = WdTableDirection.wdTableDirectionRtl;
                                table.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphRight;
                                table.Range.ParagraphFormat.FirstLineIndent = 0;
                            }
                        }
                    }
                    // Word's English notice for a bibliography with no cited sources is swapped
                    // for a Persian one, in the same way as the table of figures notice.
                    if (field.Result.Text.ToLower().Trim() == "There are no sources in the current document.".ToLower().Trim())
                    {
                        // This notice has 45 characters, so the loop below sends 44 backspaces.
                        string s = "There are no sources in the current document.".ToLower().Trim();
                        field.Result.Select();
                        selection.EndKey();
                        selection.MoveLeft(Unit: WdUnits.wdCharacter, Count: 1);
                        for (int i = 0; i < s.Length - 1; i++) selection.TypeBackspace();

                        // The Persian notice says that only sources cited in the text appear in
                        // the list; U+200C is a zero-width non-joiner inside one word.
                        selection.TypeText("هیچ منبعی در متن ارجاع داده نشده است. تنها منابعی در لیست ذکر می\u200Cشوند که در متن به آنها ارجاع شده باشد");
                    }
                }
            }

            //apply old selection and jump scroll to selection
            range.Select();
            // Scrolls the view back to the user's saved position. ScreenUpdating is turned back on
            // after this, even when the method is called from inside updateTables.
            doc.ActiveWindow.ScrollIntoView(range);

            //unlock selection and screen updating
            Globals.ThisAddIn.Application.ScreenUpdating = true;
        }

        /// <summary>
        /// This is an static function which edit tables to use specified TOC style in all TOCs in current document
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="selection"></param>
        /// <param name="withIndent"></param>
        internal static void selectTableOfContentsStyle(Microsoft.Office.Interop.Word.Document doc, Microsoft.Office.Interop.Word.Selection selection, int withIndent)
        {
            // Only the indent of the TOC styles changes; selection is not used here.
            changeIndentTOCStyles(doc, withIndent);
        }

        /// <summary>
        /// This is an static function which makes a ContentControl secured for editing.
        /// </summary>
        /// <param name="cc"></param>
        /// <param name="content"></param>
        /// <param name="title"></param>
        /// <param name="placeHolderText"></param>
        /// <param name="lockContentControl"></param>
        /// <param name="lockContents"></param>
        /// <param name="allowCarriageReturn"></param>
        /// <param name="mustBeEmpty"></param>
        internal static void ProtectImportantText(
            ContentControl cc, string content, string title, string placeHolderText,
            bool lockContentControl, bool lockContents, bool allowCarriageReturn, bool mustBeEmpty)
        {
            // A tag containing "_field_Hidden_" marks a control whose frame is hidden; every other
            // control gets a visible bounding box.
            if (cc.Tag.Contains("_field_Hidden_"))
            {
                cc.Appearance = WdContentControlAppearance.wdContentControlHidden;
            }
            else
            {
                cc.Appearance = WdContentControlAppearance.wdContentControlBoundingBox;
            }
            // Temporary false keeps the control in place when its contents are edited;
            // LockContents must be off before the text can be written.
            cc.Title = title;
            cc.Temporary = false;
            // Both locks are set last, at the end of the method, so the writes below are not
            // blocked.
            cc.LockContents = false;
            try
            {
                // Picture controls and the icon mark are never overwritten; an empty string is
                // written only when mustBeEmpty is true, so "" normally keeps the current text.
                if (cc.Type != WdContentControlType.wdContentControlPicture &&
                    content != Dictionaries.iconMark && (content != "" || mustBeEmpty)) cc.Range.Text = content;
            }
            catch (Exception ex)
            {
                // In the retry "\r" is dropped and "\n" becomes a manual line break (U+000B) or a
                // tab; here an empty string is never written, whatever mustBeEmpty says.
                try
                {
                    // A failure in the retry is rethrown, so this overload, unlike the bool ones,
                    // passes Word errors on to its caller.
                    if (allowCarriageReturn)
                    {
                        if (cc.Type != WdContentControlType.wdContentControlPicture &&
                            content != Dictionaries.iconMark && content != "")
                            cc.Range.Text = content.Replace("\r", "").Replace("\n", "\u000B");
                    }
                    else if (cc.Type != WdContentControlType.wdContentControlPicture &&
                        content != Dictionaries.iconMark && content != "") cc.Range.Text = content.Replace("\r", "").Replace("\n", "\t");
                }
                catch (Exception ex2)
                {
                    throw ex2;
                }
            }
            // Applying the locks last means that even a control with locks requested can receive
            // its new text first.
            cc.LockContentControl = lockContentControl;
            cc.LockContents = lockContents;
        }

        /// <summary>
        /// This is an static function which protects important field by its tag while loading documents after becoming editable.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="tag"></param>
        internal static bool ProtectImportantText(Microsoft.Office.Interop.Word.Document doc, string tag)
        {
            // Returns true after locking the first control with the tag and ignores any others;
            // false means none matched or Word threw.
            try
            {
                ContentControls contentControls = doc.SelectContentControlsByTag(tag);
                if (contentControls != null)
                {
                    foreach (ContentControl cc in contentControls)
                    {
                        // The exact tag is compared again on each control returned by
                        // SelectContentControlsByTag.
                        if (cc.Tag == tag)
                        {
                            // Both locks are turned on, so the control can be neither deleted nor
                            // edited.
                            cc.LockContentControl = true;
                            cc.LockContents = true;
                            cc.Appearance = WdContentControlAppearance.wdContentControlBoundingBox;
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// This function unprotects all important fields and content controls in current document
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="removeContentControl"></param>
        /// <returns></returns>
        internal static bool unProtectingImportants(Microsoft.Office.Interop.Word.Document doc, bool removeContentControl)
        {
            // Tags are gathered first and the controls deleted in a second pass, so no control is
            // removed while doc.ContentControls is still being looped over.
            List<string> tagsToDelete = new List<string>();

            try
            {
                //make all content controls available to change
                foreach (ContentControl cc in doc.ContentControls)
                {
                    // Both branches unlock every control; only the removal mode also keeps its tag
                    // for deletion.
                    if (removeContentControl)
                    {
                        cc.LockContentControl = false;
                        cc.LockContents = false;
                        tagsToDelete.Add(cc.Tag);
                    }
                    else
                    {
                        cc.LockContentControl = false;
                        cc.LockContents = false;
                    }
                }

                //delete all specific content controls from document
                if (removeContentControl)
                {
                    // A tag shared by several controls is gathered once per control, and each
                    // lookup deletes every control still carrying it.
                    foreach (string item in tagsToDelete)
                    {
                        ContentControls contentControls = doc.SelectContentControlsByTag(item);
                        if (contentControls != null)
                        {
                            foreach (ContentControl selectedContentControl in contentControls)
                            {
                                // Both locks were already cleared in the first pass, so Delete is
                                // not blocked by LockContentControl.
                                selectedContentControl.Delete();
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// This function unprotects all important fields and content controls in current content control section (page or certain section)
        /// </summary>
        /// <param name="section"></param>
        internal static bool unProtectingContentControlsSection(Microsoft.Office.Interop.Word.Section section)
        {
            // Unlocks every control inside the section's range; true means the loop finished and
            // false means Word threw during it.
            try
            {
                //make all content controls available to change
                foreach (ContentControl cc in section.Range.ContentControls)
                {
                    cc.LockContentControl = false;
                    cc.LockContents = false;
                }
                return true;
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// This function unprotects any field in current document based on contentcontrol's tag 
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="tag"></param>
        /// <param name="LockContentControl"></param>
        /// <param name="LockContents"></param>
        /// <param name="removeContentControl"></param>
        /// <returns></returns>
        internal static bool unProtectImportantText(Microsoft.Office.Interop.Word.Document doc, string tag, bool LockContentControl, bool LockContents, bool removeContentControl = false)
        {
            // Only the first control with the tag is changed: both branches return after one
            // control.
            try
            {
                ContentControls contentControls = doc.SelectContentControlsByTag(tag);
                if (contentControls != null)
                {
                    foreach (ContentControl selectedContentControl in contentControls)
                    {
                        // In removal mode the locks are cleared first, because a control with
                        // LockContentControl set cannot be deleted.
                        if (removeContentControl)
                        {
                            selectedContentControl.LockContentControl = false;
                            selectedContentControl.LockContents = false;
                            selectedContentControl.Delete();
                            return true;
                        }
                        // Otherwise the requested lock values are applied as given; for example
                        // (true, false) keeps the control from being deleted but lets its text be
                        // edited.
                        selectedContentControl.LockContentControl = LockContentControl;
                        selectedContentControl.LockContents = LockContents;
                        return true;
                    }
                }
            }
            catch (Exception ex) { }
            return false;
        }

        /// <summary>
        /// This function just only unproctects contents of specified content control.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="tag"></param>
        /// <returns></returns>
        internal static bool unProtectContentControlEditing(Microsoft.Office.Interop.Word.Document doc, string tag)
        {
            // Clears only LockContents on the first control with the tag, so it stays undeletable
            // if LockContentControl was set.
            try
            {
                ContentControls contentControls = doc.SelectContentControlsByTag(tag);
                if (contentControls != null)
                {
                    foreach (ContentControl selectedContentControl in contentControls)
                    {
                        selectedContentControl.LockContents = false;
                        return true;
                    }
                }
            }
            catch (Exception ex) { }
            return false;
        }

        /// <summary>
        /// this function inserts footnote based on ShivaNegar's preferences while creation of first footnote
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="selection"></param>
        /// <param name="accessType"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        internal static Microsoft.Office.Interop.Word.Range insertFootnote(Microsoft.Office.Interop.Word.Document doc, Microsoft.Office.Interop.Word.Selection selection, AccessType accessType, KeyboardLanguage language)
        {
            try
            {
                //selection Preparing - Word  default footnote style
                selection.FootnoteOptions.Location = WdFootnoteLocation.wdBottomOfPage;
                // Numbering starts again at 1 on each page and uses Arabic digits; footnotes go at
                // the bottom of the page and endnotes at the end of each section.
                selection.FootnoteOptions.NumberingRule = WdNumberingRule.wdRestartPage;
                selection.FootnoteOptions.StartingNumber = 1;
                selection.FootnoteOptions.NumberStyle = WdNoteNumberStyle.wdNoteNumberStyleArabic;
                selection.EndnoteOptions.Location = WdEndnoteLocation.wdEndOfSection;

                // The keyboard language is set before the insert and again afterwards, since the
                // insert moves focus into the footnote.
                changeKeyboardLanguage(language);
                //disable ScreenUpdating 

                Globals.ThisAddIn.Application.ScreenUpdating = false;

                // The footnote goes at the current selection; a position where Word cannot place
                // one throws, and the catch below shows the Persian cursor-position message.
                Microsoft.Office.Interop.Word.Footnotes footnotes = selection.Footnotes;
                Microsoft.Office.Interop.Word.Range footnoteRange = selection.Range;
                // An empty string is passed as the reference mark, and newFootnote.Range is the
                // footnote's own text area, not the mark in the body.
                Microsoft.Office.Interop.Word.Footnote newFootnote = footnotes.Add(footnoteRange, "");

                Microsoft.Office.Interop.Word.Range newfootnoteRange = newFootnote.Range;
                // The number style runs only with granted access; a missing or non-numeric option
                // gives -1, which setNumberFootnoteStyle stores as "0" and then applies.
                if (accessType == AccessType.AccessGranted)
                {
                    // setNumberFootnoteStyle selects the footnote text, so afterwards the
                    // selection is inside the new footnote.
                    setNumberFootnoteStyle(doc, selection, newFootnote,
                        int.TryParse(getStaticVariableValue(doc, VariableOptionIDs._variable_option_FootnoteNumberStyle.ToString()), out int numberStyle) ? numberStyle : -1);
                }

                // Screen updating is restored here on success and in the catch on failure, so
                // neither path leaves it off.
                Globals.ThisAddIn.Application.ScreenUpdating = true;

                // Paragraph direction follows the chosen language: right to left for Persian and
                // left to right otherwise.
                changeKeyboardLanguage(language);
                if (language == KeyboardLanguage.Persian) selection.RtlPara();
                else selection.LtrPara();

                // Callers get the new footnote's text range; null, returned below, means the
                // insert failed and the message was already shown.
                return newfootnoteRange;
            }
            catch (Exception ex)
            {
                //enable ScreenUpdating 
                Globals.ThisAddIn.Application.ScreenUpdating = true;
                ShowErrorMessage("موقعیت نشانگر مناسب نیست. نشانگر را بعد از کلمه ای که میخواهید پانویس شود "
                        + "قرار دهید.", -1, "", "", false);
            }
            // Reached only after the catch, so null means failure.
            return null;
        }

        /// <summary>
        /// selectFootnoteStyle gets indexInVariable which is user's preference to set footnote as 1 column or 2 column
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="selection"></param>
        /// <param name="indexInVariable"></param>
        internal static void selectFootnoteStyle(Microsoft.Office.Interop.Word.Document doc, Microsoft.Office.Interop.Word.Selection selection, string indexInVariable)
        {
            // The stored index chooses the footnote column count: 0 gives one column, 1 gives two,
            // and other numbers change nothing.
            try
            {
                int index = -1;
                // "[-1]" (missing setting), "" and text that does not parse all leave index at -1.
                if (indexInVariable != "[-1]" && indexInVariable != "")
                {
                    try { index = int.Parse(indexInVariable); } catch (Exception e) { }
                }
                // LayoutColumns is applied through the current selection's footnote options.
                if (index == 0) selection.FootnoteOptions.LayoutColumns = 1;
                else if (index == 1) selection.FootnoteOptions.LayoutColumns = 2;
                else if (index == -1)
                {
                    // A missing setting is saved as "0", stored in plain form, and the call is
                    // repeated with "0", giving one column; the repeat cannot loop, since "0"
                    // parses to 0.
                    setORAddStaticVariableValue(doc, VariableOptionIDs._variable_option_FootnoteStyle.ToString(), "0", false);
                    selectFootnoteStyle(doc, selection, "0");
                }
            }
            catch (Exception ex) { ShowErrorMessage("در تنظیم نوع پانویس مشکلی پیش آمده است", -1, "developer@example.com", "", false); }
        }

        /// <summary>
        /// selectFootnoteStyle gets indexInVariable which is user's preference to set footnote separator style (only while creating first footnote)
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="indexInVariable"></param>
        internal static void selectFootnoteSeparator(Microsoft.Office.Interop.Word.Document doc, string indexInVariable)
        {
            // The separator changes only when the document already has footnotes; otherwise the
            // call does nothing and the setting is not saved.
            try
            {
                // As in selectFootnoteStyle, "[-1]", "" or a value that does not parse become -1.
                int index = -1;
                if (indexInVariable != "[-1]" && indexInVariable != "")
                {
                    try { index = int.Parse(indexInVariable); } catch (Exception e) { }
                }

                if (doc.Footnotes.Count > 0)
                {
                    // The default separator is removed first, and the line is then redrawn as a
                    // top border on the separator paragraph, which the indents can shorten.
                    doc.Footnotes.Separator.Delete();

                    if (index == 1)
                    {
                        doc.Footnotes.Separator.Borders[WdBorderType.wdBorderTop].LineStyle = WdLineStyle.wdLineStyleSingle;
                        // Style 1: a line with a 3 inch left indent, so it covers only part of the
                        // width, on the right.
                        doc.Footnotes.Separator.ParagraphFormat.LeftIndent = Globals.ThisAddIn.Application.InchesToPoints(3f);
                    }
                    else if (index == 2)
                    {
                        doc.Footnotes.Separator.Borders[WdBorderType.wdBorderTop].LineStyle = WdLineStyle.wdLineStyleSingle;
                        // Style 2: a 3 inch right indent, so the line starts at the left margin
                        // and stops short of the right.
                        doc.Footnotes.Separator.ParagraphFormat.RightIndent = Globals.ThisAddIn.Application.InchesToPoints(3f);
                    }
                    else if (index == 3)
                    {
                        // Style 3: 1 inch in from both sides, giving a centred line.
                        doc.Footnotes.Separator.Borders[WdBorderType.wdBorderTop].LineStyle = WdLineStyle.wdLineStyleSingle;
                        doc.Footnotes.Separator.ParagraphFormat.LeftIndent = Globals.ThisAddIn.Application.InchesToPoints(1f);
                        doc.Footnotes.Separator.ParagraphFormat.RightIndent = Globals.ThisAddIn.Application.InchesToPoints(1f);
                    }
                    else if (index == 4)
                    {
                        // Style 4: a line across the full text width.
                        doc.Footnotes.Separator.Borders[WdBorderType.wdBorderTop].LineStyle = WdLineStyle.wdLineStyleSingle;
                    }
                    else
                    {
                        // Any other value brings back Word's default separator; only a missing
                        // setting (-1) is also saved as "0", while a value such as 7 is reset but
                        // kept.
                        if (index == -1) setORAddStaticVariableValue(doc, VariableOptionIDs._variable_option_FootnoteSeparatorType.ToString(), "0", false);
                        // ResetSeparator restores the default separator that was deleted above.
                        doc.Footnotes.ResetSeparator();
                    }
                }
            }
            catch (Exception ex) { ShowErrorMessage("در تنظیم خط جدا کننده پانویس مشکلی پیش آمده است", -1, "developer@example.com", "", false); }
        }

        /// <summary>
        /// this function sets default mask of footnote to "1 -..." or "- ... "
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="selection"></param>
        /// <param name="setToNormal"></param>
        internal static void setAllNumberFootnoteStyle(Microsoft.Office.Interop.Word.Document doc, Microsoft.Office.Interop.Word.Selection selection, int setToNormal)
        {
            // Each footnote is restyled through setNumberFootnoteStyle, which moves the selection
            // every time and leaves it in the last footnote.
            if (doc.Footnotes.Count > 0)
            {
                foreach (Microsoft.Office.Interop.Word.Footnote footnote in doc.Footnotes)
                {
                    setNumberFootnoteStyle(doc, selection, footnote, setToNormal);
                }
            }
        }

        /// <summary>
        /// This function sets style of footnote to "1 -..." or "- ... "
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="selection"></param>
        /// <param name="footnote"></param>
        /// <param name="setToNormal"></param>
        /// <returns></returns>
        internal static bool setNumberFootnoteStyle(Microsoft.Office.Interop.Word.Document doc, Microsoft.Office.Interop.Word.Selection selection, Microsoft.Office.Interop.Word.Footnote footnote, int setToNormal)
        {
            // Mode 0 gives "¹ text" (superscript mark, then a space), mode 1 gives "1- text", and
            // -1 saves "0" then applies mode 0; other values return false.
            try
            {
                // The first character of the footnote range is the reference mark; in Word -1
                // means true, so the mark becomes superscript.
                if (setToNormal == 0)
                {
                    footnote.Range.Select();
                    selection.HomeKey();
                    selection.Expand(Microsoft.Office.Interop.Word.WdUnits.wdCharacter);
                    selection.Font.Superscript = -1;

                    // The selection moves to the character after the mark and clears superscript
                    // so the separator that follows stays at normal height.
                    selection.Collapse(Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseEnd);
                    selection.Expand(Microsoft.Office.Interop.Word.WdUnits.wdCharacter);
                    selection.Font.Superscript = 0;
                    // "1- text" turns into "1 text": the backspace removes the dash, and if the
                    // next character is not a space, a space is inserted before it.
                    if (selection.Text == "-")
                    {
                        selection.TypeBackspace();
                        selection.Expand(Microsoft.Office.Interop.Word.WdUnits.wdCharacter);
                        // When the next character is already a space, typing " " replaces the
                        // selected space, so no double space appears.
                        if (selection.Text != " ") selection.Collapse(Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseStart);
                        selection.TypeText(" ");
                    }
                    else
                    {
                        // For "1text" the cursor drops before "t" and a space is inserted; for "1
                        // text" the selected space is simply typed over.
                        if (selection.Text != " ") selection.Collapse(Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseStart);
                        selection.TypeText(" ");
                    }

                    return true;
                }
                else if (setToNormal == 1)
                {
                    // Mode 1 keeps the mark at normal height and writes a dash and space after it.
                    footnote.Range.Select();
                    selection.HomeKey();
                    selection.Expand(Microsoft.Office.Interop.Word.WdUnits.wdCharacter);
                    selection.Font.Superscript = 0;

                    selection.Collapse(Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseEnd);
                    selection.Expand(Microsoft.Office.Interop.Word.WdUnits.wdCharacter);

                    // "1text" becomes "1- text"; for "1 text" the selected space is replaced by "-
                    // ", which gives the same result.
                    if (selection.Text != "-")
                    {
                        if (selection.Text != " ") selection.Collapse(Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseStart);
                        selection.TypeText("- ");
                    }
                    else
                    { 
                        // When a dash is already there, only the character after the dash is
                        // checked, and a single space is made sure of.
                        selection.Collapse(Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseEnd);
                        selection.Expand(Microsoft.Office.Interop.Word.WdUnits.wdCharacter);
                        if (selection.Text != " ") selection.Collapse(Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseStart);
                        selection.TypeText(" ");
                    }
                    return true;
                }
                else if (setToNormal == -1)
                {
                    // The default is saved in plain form, and the call repeats with mode 0, which
                    // ends the chain.
                    setORAddStaticVariableValue(doc, VariableOptionIDs._variable_option_FootnoteNumberStyle.ToString(), "0", false);
                    return setNumberFootnoteStyle(doc, selection, footnote, 0);
                }

                return false;
            }
            catch (Exception ex) { }
            return false;
        }

        /// <summary>
        /// Value of the document variable whose name (decrypted) is name, decrypted; "[-1]" when there is none.
        /// </summary>
        internal static string getStaticVariableValue(Microsoft.Office.Interop.Word.Document doc, string name)
        {
            // Each stored name is decrypted and compared with the plain name; names saved without
            // encryption come back unchanged from DecryptString, so they match too.
            foreach (Variable variable in doc.Variables)
            {
                // The first match wins; its value is decrypted as well, and an empty stored value
                // gives "".
                if (DecryptString(variable.Name) == name)
                    return DecryptString(variable.Value) ?? "";
            }
            // "[-1]" is the agreed marker for a missing variable, and callers test for it or fail
            // to parse it.
            return "[-1]";
        }

        /// <summary>
        /// Sets the value of the variable, or adds it when it is not there; encrypted keeps the value (and a new name) encrypted.
        /// </summary>
        internal static void setORAddStaticVariableValue(Microsoft.Office.Interop.Word.Document doc, string name, string value, bool encrypted = true)
        {
            // The lookup works as in getStaticVariableValue; when a match is found only its value
            // is rewritten and the stored name is left as it was.
            foreach (Variable variable in doc.Variables)
            {
                if (DecryptString(variable.Name) == name)
                {
                    // With encrypted false the value is stored in plain text; reading it later
                    // still works, because DecryptString hands back input it cannot decrypt.
                    variable.Value = encrypted ? EncryptString(value) : value;
                    return;
                }
            }

            // A new variable gets both name and value encrypted through addVariable, or both
            // stored in plain text.
            if (encrypted) addVariable(doc, name, value);
            else doc.Variables.Add(name, value);
        }

        /// <summary>
        /// Whether the document holds a variable of this name
        /// </summary>
        internal static bool isStaticVariableExist(Microsoft.Office.Interop.Word.Document doc, string name)
        {
            // Names are compared after decryption in the same way as getStaticVariableValue, so
            // plain and encrypted names are both found.
            foreach (Variable variable in doc.Variables)
            {
                if (DecryptString(variable.Name) == name)
                    return true;
            }
            return false;
        }

        internal static Universities getUniversity(Microsoft.Office.Interop.Word.Document doc)
        {
            // A missing setting reads as "[-1]", which int.TryParse rejects, so the result is
            // Universities.Nothing; any other integer is cast without checking its range.
            return int.TryParse(getStaticVariableValue(doc, VariableIdentifierIDs._variable_id_University.ToString()), out int value) ? (Universities)value : Universities.Nothing;
        }

        internal static TemplateTypes getTemplateType(Microsoft.Office.Interop.Word.Document doc)
        {
            // The template type setting is turned into TemplateTypes the same way, with Nothing
            // for a missing or non-numeric value.
            return int.TryParse(getStaticVariableValue(doc, VariableTypeIDs._variable_type_Template.ToString()), out int value) ? (TemplateTypes)value : TemplateTypes.Nothing;
        }

        internal static DocumentTypes getDocumentType(Microsoft.Office.Interop.Word.Document doc)
        {
            // The document type setting is turned into DocumentTypes the same way, with Nothing as
            // the fallback.
            return int.TryParse(getStaticVariableValue(doc, VariableTypeIDs._variable_type_Document.ToString()), out int value) ? (DocumentTypes)value : DocumentTypes.Nothing;
        }

        /// <summary>
        /// The table of contents styles TOC1..TOC9 get an indent for each level (withIndent 1) or none (withIndent 0); the document is right to left, so it is the right indent.
        /// </summary>
        internal static void changeIndentTOCStyles(Microsoft.Office.Interop.Word.Document doc, int withIndent)
        {
            // The nine styles are listed in level order, since each index becomes that level's
            // indent.
            WdBuiltinStyle[] tocStyles = { StyleNames.styleTOC1, StyleNames.styleTOC2, StyleNames.styleTOC3, StyleNames.styleTOC4, StyleNames.styleTOC5, StyleNames.styleTOC6, StyleNames.styleTOC7, StyleNames.styleTOC8, StyleNames.styleTOC9 };
            // The indent is 0.5 cm times the zero-based index: TOC1 gets 0, TOC2 0.5 cm and TOC9 4
            // cm; any withIndent other than 1 sets all of them to 0.
            for (int level = 0; level < tocStyles.Length; level++)
                doc.Styles[tocStyles[level]].ParagraphFormat.RightIndent = withIndent == 1 ? Globals.ThisAddIn.Application.CentimetersToPoints(0.5f * level) : 0;
        }
    }
}
