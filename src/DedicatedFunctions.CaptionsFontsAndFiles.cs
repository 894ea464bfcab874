/*
 * Helpers for a Word add-in that act on the active document and selection and on files on disk.
 * Caption insertion first makes sure the caption label exists through setCaptionLabel, then types
 * the caption with its surrounding text. Font, direction, alignment, indent and header helpers
 * write straight to Word's formatting properties. ShowErrorMessage shows RTL message boxes and, in
 * the background, sends a bug report built from getSettingsInformation and getInformation. The
 * file helpers write byte arrays, streams and bitmaps into a fixed subfolder of the temp path or
 * into a given folder. Some helpers overwrite existing files, and copyFileToFolder briefly
 * detaches open documents from a template file while it rewrites it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms.Integration;
using Microsoft.Office.Interop.Word;
using NorroRio.Constants;
using Application = Microsoft.Office.Interop.Word.Application;
using Font = System.Drawing.Font;
using Rectangle = System.Drawing.Rectangle;
using InputLanguage = System.Windows.Forms.InputLanguage;
using Clipboard = System.Windows.Forms.Clipboard;
using Control = System.Windows.Forms.Control;
using DataFormats = System.Windows.Forms.DataFormats;
using DialogResult = System.Windows.Forms.DialogResult;
using Message = System.Windows.Forms.Message;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxDefaultButton = System.Windows.Forms.MessageBoxDefaultButton;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using MessageBoxOptions = System.Windows.Forms.MessageBoxOptions;
using Padding = System.Windows.Forms.Padding;
using Screen = System.Windows.Forms.Screen;
using StringFormat = System.Drawing.StringFormat;
using TextRenderer = System.Windows.Forms.TextRenderer;

namespace NorroRio
{
    internal partial class DedicatedFunctions
    {
        /// <summary>
        /// این تابع  کپشن را رو بر اساس لیبل ورودی تنظیم میکند
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="selection"></param>
        /// <param name="textCaption"></param>
        internal static void insertCaption(Document doc, Selection selection, string textCaption)
        {
            // The label must exist in Word's caption label list before InsertCaption can use it,
            // so it is looked up or created first.
            setCaptionLabel(doc, textCaption);

            //Insert With Options
            try
            {
                // Only the three exact label strings do anything below. Any other text inserts
                // nothing, but the label is still created by the call above and the
                // cross-reference pane is still refreshed.
                if (textCaption == "شکل")
                {
                    // Figure captions go below the object and table captions go above it. Each one
                    // is followed by a typed dash so the user can type the caption text after the
                    // number.
                    selection.InsertCaption("شکل", Type.Missing, Type.Missing,
                        WdCaptionPosition.wdCaptionPositionBelow);
                    selection.TypeText("– ");
                }
                else if (textCaption == "جدول")
                {
                    selection.InsertCaption("جدول", Type.Missing, Type.Missing, WdCaptionPosition.wdCaptionPositionAbove,
                        Type.Missing);
                    selection.TypeText("– ");
                }
                else if (textCaption == "معادله")
                {
                    // An equation number ends up as "(n)" followed by two tabs. The empty math
                    // zone is then added at the insertion point after them, so the equation sits
                    // on the same line as its number.
                    selection.TypeText("(");
                    selection.InsertCaption("معادله", Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    selection.TypeText(")");
                    selection.TypeText("\t\t");
                    selection.OMaths.Add(selection.Range);
                }

                // If the cross-reference pane is open, its list is rebuilt so that the caption
                // just inserted can be picked at once.
                var tskCrossReferencePane = getTaskPane(doc, "ارجاع دادن");
                if (tskCrossReferencePane != null && tskCrossReferencePane.Visible)
                    ((TaskPanes.CrossReference.CrossReferenceTaskPane)tskCrossReferencePane.Control).crossReferenceControl.RefreshList();
            }
            catch (Exception ex)
            {
                // Only this HResult produces a message, which says a caption cannot go in a header
                // or footer. Every other exception is swallowed and nothing is reported.
                if (ex.HResult == -2146823683)
                {
                    ShowErrorMessage("عنوان نمیتواند در سر صفحه یا پاصفحه قرار بگیرد");
                }
            }
        }

        /// <summary>
        /// این تابع لیستی از کپشن های تمپلیت فعلی برمیگرداند
        /// در ورودی دستور دسترسی حسابی به سرور میگیرد. اگر مورد تایید بود با استفاده از
        /// کلاس تمپلیت اکسس برای تمپلیت های فعلی لیستی رو تهیه میکند
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="accessGranted"></param>
        /// <returns></returns>
        internal static List<string> getCaptionLabels(Document doc, bool accessGranted)
        {
            // Names are collected in a fixed order: figure, table, map, then equation. Every name
            // comes from setCaptionLabel, so calling this method also creates any missing labels
            // in Word.
            var strProperties = new List<string>();
            if (accessGranted)
            {
                // The university, template type and document type read from the document together
                // select which template relationships apply.
                var tmpUniversity = getUniversity(doc);
                var tmpTemplateType = getTemplateType(doc);
                var tmpDocumentType = getDocumentType(doc);

                var TemplateRelationshipModels =
                    Templates.TemplateAccess.getTemplateRelationshipModelList(tmpUniversity, tmpTemplateType,
                        tmpDocumentType, true);

                // Flags are used instead of adding names inside the loop, so a label is added once
                // even if several relationships share a sub-template ID.
                var isTableOfFigure = false;
                var isTableOfTable = false;
                var isTableOfMap = false;

                foreach (var item in TemplateRelationshipModels)
                    if (item.SubTemplateID == Models.TemplateRelationshipModel.SubTemplateIDs.TableOfFigures)
                        isTableOfFigure = true;
                    else if (item.SubTemplateID == Models.TemplateRelationshipModel.SubTemplateIDs.TableOfTables)
                        isTableOfTable = true;
                    else if (item.SubTemplateID == Models.TemplateRelationshipModel.SubTemplateIDs.TableOfMaps)
                        isTableOfMap = true;

                if (isTableOfFigure)
                    strProperties.Add(setCaptionLabel(doc, "شکل").Name);
                if (isTableOfTable)
                    strProperties.Add(setCaptionLabel(doc, "جدول").Name);
                if (isTableOfMap)
                    strProperties.Add(setCaptionLabel(doc, "نقشه").Name);
                // The equation label is added whether or not the template lists any sub-templates.
                strProperties.Add(setCaptionLabel(doc, "معادله").Name);
            }
            else
            {
                // Without access, the fixed set of figure, table and equation is returned, and the
                // map label is never offered.
                strProperties.Add(setCaptionLabel(doc, "شکل").Name);
                strProperties.Add(setCaptionLabel(doc, "جدول").Name);
                strProperties.Add(setCaptionLabel(doc, "معادله").Name);
            }

            return strProperties;
        }

        /// <summary>
        /// تغییر فونت پیش فداشده نرم افزار در همین نشست
        /// به ازای هر کار واژه نامه لغزشی یا بایگانی یک بار در همین نشست فونت پیش فرض تغییر پیدا میکند. 
        /// برای بعدی باید فقط تابع REFRESH فراخوانی شود
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="persianFont"></param>
        /// <param name="englishFont"></param>
        internal static void changeDefaultFont(Document doc, string persianFont = "", string englishFont = "")
        {
            try
            {
                // An empty string means "leave this script's font as it is". If both are empty,
                // nothing is changed or stored.
                if (persianFont != "" && englishFont != "")
                {
                    foreach (Style item in doc.Styles)
                    {
                        // Font.Name sets the Latin-script font and Font.NameBi sets the
                        // complex-script (right-to-left) font. Every style in the document gets
                        // both.
                        item.Font.Name = englishFont;
                        item.Font.NameBi = persianFont;
                    }

                    // The chosen fonts are also written into document variables, so the defaults
                    // travel with the document.
                    setORAddStaticVariableValue(doc,
                        Constants.VariableDocumentIDs._variable_document_DefaultPersianFont.ToString(), persianFont,
                        false);
                    setORAddStaticVariableValue(doc,
                        Constants.VariableDocumentIDs._variable_document_DefaultEnglishFont.ToString(), englishFont,
                        false);
                }
                else if (persianFont != "")
                {
                    foreach (Style item in doc.Styles) item.Font.NameBi = persianFont;

                    setORAddStaticVariableValue(doc,
                        Constants.VariableDocumentIDs._variable_document_DefaultPersianFont.ToString(), persianFont,
                        false);
                }
                else if (englishFont != "")
                {
                    foreach (Style item in doc.Styles) item.Font.Name = englishFont;

                    setORAddStaticVariableValue(doc,
                        Constants.VariableDocumentIDs._variable_document_DefaultEnglishFont.ToString(), englishFont,
                        false);
                }
            }
            catch (Exception e)
            {
                // A failure partway through the style loop leaves earlier styles already changed.
                // Only the error message is shown.
                ShowErrorMessage(e.Message);
            }
        }

        internal static void changeFontSize(Range range, TextTypes textType = TextTypes.BOTH,
            int fontSize = 10)
        {
            // RTL changes only the complex-script size (SizeBi), LTR changes only the Latin size,
            // and BOTH sets both to the same value. An unlisted enum value leaves the range
            // unchanged.
            switch (textType)
            {
                case TextTypes.RTL:
                    range.Font.SizeBi = fontSize;
                    break;
                case TextTypes.LTR:
                    range.Font.Size = fontSize;
                    break;
                case TextTypes.BOTH:
                    range.Font.Size = fontSize;
                    range.Font.SizeBi = fontSize;
                    break;
            }
        }

        internal static void changeFontOptions(Range range, string fontname, int fontSize = -1,
            TextTypes textType = TextTypes.BOTH, bool bold = false, bool italic = false)
        {
            // A fontSize of -1 keeps the current size. Bold and italic are always written, so
            // passing the defaults (false) clears existing bold or italic for the chosen script.
            switch (textType)
            {
                case TextTypes.RTL:
                    range.Font.NameBi = fontname;

                    if (fontSize != -1) range.Font.SizeBi = fontSize;

                    // Word's font properties take integers here, and Convert.ToInt32 maps true to
                    // 1 and false to 0.
                    range.Font.BoldBi = Convert.ToInt32(bold);
                    range.Font.ItalicBi = Convert.ToInt32(italic);

                    break;
                case TextTypes.LTR:
                    range.Font.Name = fontname;

                    if (fontSize != -1) range.Font.Size = fontSize;

                    range.Font.Bold = Convert.ToInt32(bold);
                    range.Font.Italic = Convert.ToInt32(italic);
                    break;
                case TextTypes.BOTH:
                    // BOTH applies the same name, size and styles to the Latin properties and then
                    // to the complex-script (Bi) properties.
                    range.Font.Name = fontname;

                    if (fontSize != -1) range.Font.Size = fontSize;

                    range.Font.Bold = Convert.ToInt32(bold);
                    range.Font.Italic = Convert.ToInt32(italic);

                    range.Font.NameBi = fontname;

                    if (fontSize != -1) range.Font.SizeBi = fontSize;

                    range.Font.BoldBi = Convert.ToInt32(bold);
                    range.Font.ItalicBi = Convert.ToInt32(italic);
                    break;
            }
        }

        /// <summary>
        /// تنظیم Embed فونت های داخل خود فایل که با استفاده از آن بدونه آفلود فونت داشت که با کامپیوتر هایی دیگر هم کار شود
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="embed"></param>
        internal static void setEmbedFonts(Document doc, bool embed = true)
        {
            // Embedding and subsetting follow the embed flag together. System fonts are excluded
            // from embedding in both cases, since the third property is always set to true.
            doc.EmbedTrueTypeFonts = embed;
            doc.SaveSubsetFonts = embed;
            doc.DoNotEmbedSystemFonts = true;
        }

        internal static void ShowErrorMessage(string message, int errorCode = -1,
            string email = "", string mobile = "", bool sendErrorToServer = false)
        {
            var errorMessage = message;

            // Example: message "X" with errorCode 12 becomes "X" followed by a newline and the
            // error code label with 12.
            if (errorCode != -1) errorMessage += "\n" + "کد خطا: " + errorCode;
            // The report sent to the server keeps only the message and error code. The email and
            // mobile lines added below appear only in the dialog.
            var reportText = errorMessage;

            // A report is sent unless the message mentions the server (the word "سرور"). The
            // sendErrorToServer flag forces sending even then. The report is sent on a thread-pool
            // task so the dialog is not delayed.
            if (!message.Contains("سرور") || sendErrorToServer)
                System.Threading.Tasks.Task.Run(() =>
                {
                    System.Threading.Tasks.Task.Run(() =>
                    {
                        var bodyText = reportText;

                        // A non-empty saved user token counts as logged in, and only then does the
                        // report include the stored mobile number.
                        var isUserLogined = !string.IsNullOrEmpty(Properties.Settings.Default.UserToken);

                        bodyText += getSettingsInformation(isUserLogined);
                        bodyText += getInformation();

                        sendBugReport((int)ReportTypes.ApplicationReport, bodyText, null, null);
                    });
                });

            if (email != "")
                errorMessage = errorMessage + "\n" + "مورد را به این یارانامه ارسال نموده و توضیحات لازم را ارائه نمایید:" +
                               "\n" + email;

            if (mobile != "")
                errorMessage = errorMessage + "\n" + "میتوانید مورد را از طریق شماره موبایل " + mobile +
                               " با ما در جریان بگذارید";

            // RightAlign and RtlReading lay out the Persian text right to left. The dialog blocks
            // until the user closes it, while the report goes on in the background.
            MessageBox.Show(errorMessage, "شیوانگار", MessageBoxButtons.OK, MessageBoxIcon.Error,
                MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
        }

        internal static DialogResult ShowMessage(string message,
            MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK,
            MessageBoxIcon messageBoxIcon = MessageBoxIcon.Information,
            MessageBoxDefaultButton messageBoxDefaultButton = MessageBoxDefaultButton.Button2,
            string caption = "شیوانگار")
        {
            // The default button is Button2 unless a caller passes another, so with Yes/No buttons
            // the second choice is the default.
            return MessageBox.Show(message, caption, messageBoxButtons,
                messageBoxIcon, messageBoxDefaultButton, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
        }

        internal static string getSettingsInformation(bool isUserLogined)
        {
            var version = Forms.NorroRioManager.DocumentManager.View.BugReport.AssemblyVersion.Replace(".", "");
            var information = "";
            var linespace = "----------------------------";
            var tab = "\t";
            var newLine = "\n";

            information += newLine + linespace + newLine;
            information += "اطلاعات ذخیره شده:" + newLine;
            information += tab + "شماره نسخه: " + version + newLine;
            information += tab + "حساب کاربری: " + (isUserLogined ? Properties.Settings.Default.Mobile : "خالی") + newLine;
            information += tab + "آدرس پوشه محیط کاری: " + (!string.IsNullOrEmpty(Properties.Settings.Default.WorkSpaceDirectory ) ?
                               Properties.Settings.Default.WorkSpaceDirectory : "خالی") + newLine;
            information += tab + "تنظیمات عنوان - نمایش دیالوگ انتخاب عکس: " + (Properties.Settings.Default.CaptionSettings_ShowDialogCaptionFigure ? "فعال" : "غیرفعال") + newLine;
            information += tab + "تنظیمات ویراستار - شامل شدن محدوده پانوشت در تصحیح نیم فاصله : " + (Properties.Settings.Default.VirastarSettings_IncludeHalfSpaceCorrectionFootnote ? "فعال" : "غیرفعال") + newLine;
            information += tab + "تنظیمات ویراستار - شامل شدن محدوده سرصفحه و پاصفحه در تصحیح نیم فاصله : " + (Properties.Settings.Default.VirastarSettings_IncludeHalfSpaceCorrectionHeadersFooters ? "فعال" : "غیرفعال") + newLine;
            information += tab + "تنظیمات ویراستار - شامل شدن محدوده فیلد های خاص در تصحیح نیم فاصله : " + (Properties.Settings.Default.VirastarSettings_IncludeHalfSpaceCorrectionSpecialFields ? "فعال" : "غیرفعال") + newLine;
            information += tab + "تنظیمات ویراستار - کاراکتر های اعداد فارسی استاندارد در تبدیل اعداد جایگزین شود: " + (Properties.Settings.Default.VirastarSettings_IncludeChangeDigitCharacters ? "فعال" : "غیرفعال") + newLine;
            var VirastarSettings_CreatePoemType = Properties.Settings.Default.VirastarSettings_CreatePoemType;
            string VirastarSettings_CreatePoemTypeStr;
            // The poem-mode setting is expected to be 0 (text columns) or 1 (table). Any other
            // value throws, and no settings text is returned.
            if (VirastarSettings_CreatePoemType == 1)
                VirastarSettings_CreatePoemTypeStr = "ساخت شعر با استفاده از Table";
            else if (VirastarSettings_CreatePoemType == 0)
                VirastarSettings_CreatePoemTypeStr = "ساخت شعر با استفاده از Text Columns";
            else 
                throw new Exception("مقدار نادرست در VirastarSettings_CreatePoemType" + "\n" + " مقدار: " + 
                    VirastarSettings_CreatePoemType);
            information += tab + "تنظیمات ویراستار - نوع حالت شعر: " + VirastarSettings_CreatePoemTypeStr + newLine;

            return information;
        }

        internal static string getInformation()
        {
            var version = Forms.NorroRioManager.DocumentManager.View.BugReport.AssemblyVersion;

            var information = "";
            var linespace = "----------------------------";
            var tab = "\t";
            var newLine = "\n";

            var winwordLoc = "";
            // The Word executable's path is reported only if winword.exe actually exists in Word's
            // program folder.
            if (File.Exists(Globals.ThisAddIn.Application.Path + "\\winword.exe"))
                winwordLoc = Globals.ThisAddIn.Application.Path + "\\winword.exe";

            var COMAddIns = new List<string>();

            // The list holds both kinds of add-ins: Word template add-ins by name and COM add-ins
            // by description.
            foreach (AddIn addIn in Globals.ThisAddIn.Application.AddIns) COMAddIns.Add(addIn.Name);

            foreach (Microsoft.Office.Core.COMAddIn addIn in Globals.ThisAddIn.Application.COMAddIns)
                COMAddIns.Add(addIn.Description);


            // WMI is queried for the operating system and processor, and only the first result of
            // each is used. First() throws if WMI returns no rows.
            using var osSearcher = new System.Management.ManagementObjectSearcher("select * from Win32_OperatingSystem");
            using var cpuSearcher = new System.Management.ManagementObjectSearcher("select * from Win32_Processor");
            using var osResults = osSearcher.Get();
            using var cpuResults = cpuSearcher.Get();
            var os = osResults.Cast<System.Management.ManagementObject>().First();
            var cpu = cpuResults.Cast<System.Management.ManagementObject>().First();

            information += linespace + newLine;
            information += "اطلاعات پایه:" + newLine;
            // WMI returns LocalDateTime as a DMTF datetime string, and ManagementDateTimeConverter
            // turns it into a DateTime.
            information += tab + "تاریخ و ساعت محلی سیستم: " + System.Management.ManagementDateTimeConverter.ToDateTime((string)os["LocalDateTime"]);

            information += newLine + linespace + newLine;
            information += "اطلاعات افزونه:" + newLine;
            var Attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
            // The product name comes from the assembly's AssemblyProductAttribute. If the
            // attribute is missing, the name is left empty.
            information += tab + "نام افزونه: " + (Attributes.Length == 0 ? "" : (Attributes[0] as AssemblyProductAttribute).Product) + newLine;
            information += tab + "نسخه افزونه: " + version + newLine;

            information += linespace + newLine;
            information += "اطلاعات نرم افزار آفیس:" + newLine;
            information += tab + "آدرس مجموعه آفیس: " + Globals.ThisAddIn.Application.Path + newLine;
            information += winwordLoc != "" ? tab + "آدرس نرم افزار وُرد: " + winwordLoc + newLine : "";
            information += tab + "نسخه نرم افزار وُرد: " + Globals.ThisAddIn.Application.Version + " (" + Globals.ThisAddIn.Application.Build + ")\n";

            if (COMAddIns.Count != 0)
            {
                information += tab + "افزونه های نصب شده:\n";
                foreach (var item in COMAddIns) information += tab + tab + item + newLine;
            }

            information += linespace + newLine;
            information += "مشخصات سیستم:" + newLine;
            information += tab + "سیستم عامل: " + ((string)os["Caption"]).Trim() + newLine;
            information += tab + "نسخه سیستم عامل: " + (string)os["Version"] + " (" + (string)os["OSArchitecture"] + ")" + newLine;
            using var screenGraphics = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero);
            // The scale is a percentage of 96 DPI. For example, DpiX 144 gives 144 * 100 / 96 =
            // 150.
            var DPIscale = screenGraphics.DpiX * 100f / 96;
            information += tab + "وضوح نمایش: " + Globals.ThisAddIn.Application.System.HorizontalResolution.ToString() + "x" + Globals.ThisAddIn.Application.System.VerticalResolution.ToString() +
                " (مقیاس: %" + DPIscale.ToString() + ")" + newLine;
            // Win32_OperatingSystem reports memory in kilobytes, so dividing by 1024 gives MB. For
            // example, 8388608 KB becomes 8192 MB.
            information += tab + "حافظه موقت: " + ((ulong)os["TotalVisibleMemorySize"] / 1024) + "MB" +
                " (در دسترس: " + ((ulong)os["FreePhysicalMemory"] / 1024) + "MB" + ")\n";
            information += tab + "مشخصات پردازنده: " + (string)cpu["Name"] + newLine;
            information += linespace + newLine + "پایان پیام";

            return information;
        }

        /// <summary>
        /// گرفتن زبان ورودی نصب شده در سیستم بر اساس نام
        /// </summary>
        /// <param name="inputName"></param>
        /// <returns></returns>
        internal static InputLanguage getInputLanguageByName(string inputName)
        {
            // Matching is a case-insensitive substring test on the culture's English name, and the
            // first installed language that matches wins. For example, "persian" matches "Persian
            // (Iran)". Null is returned when nothing matches.
            foreach (InputLanguage item in InputLanguage.InstalledInputLanguages)
                if (item.Culture.EnglishName.ToLower().Contains(inputName.ToLower()))
                    return item;

            return null;
        }

        /// <summary>
        /// یک متد برای تغییر زبان اصلی صفحه کلید
        /// </summary>
        /// <param name="keyboardLanguage"></param>
        internal static void changeKeyboardLanguage(KeyboardLanguage keyboardLanguage)
        {
            // The enum value is cast to the integer language ID that Word's Application.Keyboard
            // expects.
            Globals.ThisAddIn.Application.Keyboard((int)keyboardLanguage);
        }

        /// <summary>
        /// تغییر کلیدی جهت نویسه 
        /// Texts can be displayed left to right (LTR, practically all European and Latin-based languages) 
        /// or right to left (RTL, essentially all Middle Eastern languages). You can control this aspect of your text by selecting the proper directional scheme.
        /// </summary>
        /// <param name="selection"></param>
        /// <param name="keyboardLanguage"></param>
        /// <param name="textDirection"></param>
        internal static bool changeKeyboardLanguage(Selection selection, KeyboardLanguage keyboardLanguage, TextDirection textDirection)
        {
            // The keyboard is switched before the try block, so it changes even when setting the
            // paragraph direction fails.
            Globals.ThisAddIn.Application.Keyboard((int)keyboardLanguage);
            try
            {
                switch (textDirection)
                {
                    case TextDirection.RTL:
                        selection.RtlPara();
                        break;
                    case TextDirection.LTR:
                        selection.LtrPara();
                        break;
                }
                return true;
            }
            catch (Exception)
            {
                // Failure is reported only through the return value, with no message. In contrast,
                // changeTextDirection shows an error.
                return false;
            }
        }

        internal static bool changeTextDirection(Selection selection, TextDirection textDirection)
        {
            try
            {
                // Any direction other than RTL or LTR changes nothing and still returns true.
                switch (textDirection)
                {
                    case TextDirection.RTL:
                        selection.RtlPara();
                        break;
                    case TextDirection.LTR:
                        selection.LtrPara();
                        break;
                }
                return true;
            }
            catch (Exception)
            {
                ShowErrorMessage("خطا در تغییر جهت متن");
                return false;
            }
        }

        /// <summary>
        /// تغییر تراز پاراگرافی بدون مشکل برای این زبان
        /// </summary>
        /// <param name="selection"></param>
        /// <param name="paragraphAlignment"></param>
        internal static void changeParagraphAlignment(Selection selection, WdParagraphAlignment paragraphAlignment)
        {
            selection.ParagraphFormat.Alignment = paragraphAlignment;
        }

        internal static void changeVerticalAlignment(Selection selection, WdVerticalAlignment wdVerticalAlignment)
        {
            // Vertical alignment is a page setup property, so it affects the section or sections
            // the selection spans, not only the selected text.
            selection.PageSetup.VerticalAlignment = wdVerticalAlignment;
        }

        internal static void changeParagraphIndent(Selection selection, float firstLineIndent = -1,
            float leftIndent = -1, float rightIndent = -1)
        {
            // -1 is the "leave unchanged" marker for each indent. A value of exactly -1 can
            // therefore never be applied. Values are in points.
            if (firstLineIndent != -1) selection.ParagraphFormat.FirstLineIndent = firstLineIndent;

            if (leftIndent != -1) selection.ParagraphFormat.LeftIndent = leftIndent;

            if (rightIndent != -1) selection.ParagraphFormat.RightIndent = rightIndent;
        }

        internal static void getAllWorkSpaceFile(string rootPath, List<FileInfo> rootFilePaths,
            out List<FileInfo> filePaths)
        {
            // Files are collected only from subdirectories, not from rootPath itself. Each
            // subdirectory's files are added and then the method recurses into it, all into the
            // same rootFilePaths list.
            var dirPaths = Directory.GetDirectories(rootPath);
            foreach (var dirPath in dirPaths)
            {
                // The archive, template-document and editor folders directly under the workspace
                // folder are skipped along with everything inside them. TrimEnd strips the
                // literal's trailing backslash so the text matches the form
                // Directory.GetDirectories returns. The match is exact, so it only works when the
                // workspace setting ends with a backslash.
                if (dirPath != Properties.Settings.Default.WorkSpaceDirectory + "بایگانی\\".TrimEnd('\\') &&
                            dirPath != Properties.Settings.Default.WorkSpaceDirectory + "اسناد الگو\\".TrimEnd('\\') && 
                            dirPath != Properties.Settings.Default.WorkSpaceDirectory + "ویراستار\\".TrimEnd('\\'))
                {
                    var d = new DirectoryInfo(dirPath);
                    rootFilePaths.AddRange(d.GetFiles());
                    getAllWorkSpaceFile(dirPath, rootFilePaths, out filePaths);
                }
            }

            // The out parameter is the same list object the caller passed in, now filled with all
            // the collected files.
            filePaths = rootFilePaths;
        }

        /// <summary>
        /// این تابع فایل مورد نظر را پس از برابر کردن ویژگی آن با حالت نرمال حذف میکند
        /// </summary>
        /// <param name="filePath"></param>
        internal static void removeFileFromSystem(string filePath)
        {
            if (File.Exists(filePath))
            {
                // Read-only or hidden attributes are cleared first, because File.Delete fails on a
                // read-only file. A missing file is quietly ignored.
                File.SetAttributes(filePath, FileAttributes.Normal);
                File.Delete(filePath);
            }
        }

        /// <summary>
        /// این تابع ارایه بایت ها را به پوشه دلخواه با پسوند مورد نظر کپی می کند
        /// </summary>
        /// <param name="resources"></param>
        /// <param name="FileName"></param>
        /// <param name="postFix"></param>
        /// <param name="customDirectoryName"></param>
        /// <returns></returns>
        internal static string copyFileToTempFolder(byte[] resources, string FileName, string postFix, string customDirectoryName = "")
        {
            var temp = Path.GetTempPath();

            // When no folder is given, a fixed subfolder name is used. It ends with a backslash so
            // it joins directly to the temp path.
            if (string.IsNullOrEmpty(customDirectoryName))
                customDirectoryName = "c6f9eafb-8787-4e75-9a9a-088b74035e2c" + "\\";

            // CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(temp + customDirectoryName);

            // Trimming both parts and adding single backslashes avoids doubled separators. The
            // extension is joined with no dot added, so postFix must include its own dot.
            var filePath = temp.TrimEnd('\\') + "\\" +
                customDirectoryName.TrimEnd('\\') + "\\" + FileName + postFix;
            // WriteAllBytes replaces any existing file with the same name.
            File.WriteAllBytes(filePath, resources);

            return filePath;
        }

        internal static Stream getStream(string resourcePath)
        {
            // The name must be the full manifest resource name, namespace included. A missing
            // resource returns null here, which is turned into an exception.
            var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourcePath);
            if (stream == null)
                throw new Exception("خطای غیر منتظره در گرفتن Stream از فایل!");

            return stream;
        }

        internal static string copyFileToTempFolder(Stream stream, string FileName, string customDirectoryName = "", string fileExtension = "")
        {
            var temp = Path.GetTempPath();

            if (string.IsNullOrEmpty(customDirectoryName))
                customDirectoryName = "c6f9eafb-8787-4e75-9a9a-088b74035e2c" + "\\";

            Directory.CreateDirectory(temp + customDirectoryName);

            var filePath = temp.TrimEnd('\\') + "\\" +
                customDirectoryName.TrimEnd('\\') + "\\" + FileName + fileExtension;

            try
            {
                using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    // Copying starts at the stream's current position. FileMode.Create truncates
                    // an existing file, and the using block closes it before the path is returned.
                    stream.CopyTo(fileStream);
                }
                return filePath;
            }
            catch (Exception ex)
            {
                // The original exception's message is kept, but its type and stack trace are
                // replaced by this generic template-copy error.
                throw new Exception("خطای غیر منتظره در کپی سند الگو" + "\n" + ex.Message);
            }
        }

        internal static string copyFileToFolder(Stream stream, string FileName, string directoryName)
        {
            Directory.CreateDirectory(directoryName);
            // FileName is joined as given, so it must already include its extension.
            var filePath = directoryName.TrimEnd('\\') + "\\" + FileName;

            return copyFileToFolder(stream, filePath);
        }

        internal static string copyFileToFolder(Stream stream, string filePath)
        {
            var documents = new List<Microsoft.Office.Interop.Word.Document>();
            Microsoft.Office.Interop.Word.Template attachedTemplate;
            object misValue;

            // Each open document whose attached template is this exact file (case-insensitive) is
            // detached by setting an empty template. This lets the template file be rewritten, and
            // the documents are remembered so they can be reattached.
            foreach (Microsoft.Office.Interop.Word.Document doc in Globals.ThisAddIn.Application.Documents)
            {
                attachedTemplate = doc.get_AttachedTemplate() as Microsoft.Office.Interop.Word.Template;

                if (attachedTemplate != null && attachedTemplate.FullName.Equals(filePath, StringComparison.OrdinalIgnoreCase))
                {
                    documents.Add(doc);
                    misValue = "";
                    doc.set_AttachedTemplate(ref misValue);
                }
            }

            try
            {
                using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                    stream.CopyTo(fileStream);

                // The documents are reattached to the newly written file on success and also in
                // the catch block, so a failed copy does not leave them detached.
                foreach (var doc in documents)
                {
                    misValue = filePath;
                    doc.set_AttachedTemplate(ref misValue);
                }
                return filePath;
            }
            catch (Exception ex)
            {
                foreach (var doc in documents)
                {
                    misValue = filePath;
                    doc.set_AttachedTemplate(ref misValue);
                }
                throw new Exception("خطای غیر منتظره در کپی سند الگو" + "\n" + ex.Message);
            }
        }

        internal static string copyFileToFolder(byte[] resources, string FileName, string postFix, string directoryName)
        {
            Directory.CreateDirectory(directoryName);

            // The directory is created if needed, and any existing file at the path is
            // overwritten.
            var filePath = directoryName.TrimEnd('\\') + "\\" + FileName + postFix;
            File.WriteAllBytes(filePath, resources);

            return filePath;
        }

        internal static string copyImageToTempFolder(Bitmap bitmap, string customFileName = "filename",
            string postFix = ".jpg")
        {
            var temp = Path.GetTempPath();

            // Images always go to the fixed temp subfolder. Reusing a file name overwrites the
            // earlier image.
            Directory.CreateDirectory(temp + "c6f9eafb-8787-4e75-9a9a-088b74035e2c" + "\\");

            var filePath = temp + "c6f9eafb-8787-4e75-9a9a-088b74035e2c" + "\\" + customFileName + postFix;
            File.WriteAllBytes(filePath, ImageToByte(bitmap));

            return filePath;
        }

        internal static byte[] ImageToByte(Image img)
        {
            var converter = new ImageConverter();
            // ImageConverter turns the image into an encoded byte array. The file name's extension
            // is not used to pick a format.
            return (byte[])converter.ConvertTo(img, typeof(byte[]));
        }

        internal static void setHeaderChapter(Selection selection, Document doc, string ChapterNumber,
            string ChapterTitle)
        {
            // -1 is Word's COM value for true. With this on, the section's first page keeps its
            // own header, and the chapter header below appears on the following pages.
            selection.Range.PageSetup.DifferentFirstPageHeaderFooter = -1;
            selection.Range.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range
                .ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphRight;
            selection.Range.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Font.Size =
                14;
            // Setting Text replaces the whole primary header. The leading newline leaves an empty
            // first line, and the number and title are joined with no separator between them.
            selection.Range.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Text =
                "\n" + ChapterNumber + ChapterTitle;
            // The bottom border draws a thin-thick rule under the header text.
            selection.Range.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Borders[
                    WdBorderType.wdBorderBottom]
                .LineStyle = WdLineStyle.wdLineStyleThinThickLargeGap;
        }

        internal static void clearHeaderChapter(Selection selection)
        {
            // The primary and first-page headers are unlinked from the previous section first, so
            // clearing them does not also clear the previous section's headers.
            selection.Range.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary]
                .LinkToPrevious = false;
            selection.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].LinkToPrevious =
                false;
            selection.Range.PageSetup.DifferentFirstPageHeaderFooter = 0;
            selection.Range.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Borders
                .Enable = 0;
            // A single paragraph mark leaves the header with one empty paragraph.
            selection.Range.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Text =
                "\r";
        }

        internal static bool addBookmark(Document doc, string id, Range rng)
        {
            if (rng != null)
            {
                // An existing bookmark with the same name is never replaced. The method returns
                // false, as it does for a null range.
                if (doc.Bookmarks.Exists(id))
                    return false;
                object bookmarkRange = rng;
                doc.Bookmarks.Add(id, ref bookmarkRange);
                return true;
            }

            return false;
        }

        /// <summary>
        /// تبدیل کانتنت برای به تصویر در واژه
        /// جلوگیری از مشکل آفیس 2016 در نمایش شکل های خالی.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="cc"></param>
        internal static void ContentControlToImage(Document doc, ContentControl cc)
        {
            // A font size above 200 is kept and anything else is drawn at 300. For example, 12pt
            // text is drawn at 300 so the picture has enough resolution.
            var size = cc.Range.Font.Size > 200 ? cc.Range.Font.Size : 300;

            using var myFont = new Font(cc.Range.Font.Name, size);

            using var measureBitmap = new Bitmap(1000, 1000);
            using var measureGraphics = Graphics.FromImage(measureBitmap);
            // NoPadding with a zero proposed size gives the tight single-line size of the text,
            // and that size becomes the exact bitmap size.
            var textSize = System.Windows.Forms.TextRenderer.MeasureText(measureGraphics,
                cc.Range.Text, myFont, new System.Drawing.Size(0, 0), System.Windows.Forms.TextFormatFlags.NoPadding);

            var fontWidth = textSize.Width;

            var fontHeight = textSize.Height;

            using (var bitmap = new Bitmap(fontWidth, fontHeight))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    var rect = new Rectangle(0, 0, fontWidth, fontHeight);
                    // Anti-aliased black text is centered in a bitmap of the measured size. The
                    // DrawRectangle call uses a transparent pen, so it leaves no visible mark.
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    using var sf = new StringFormat();
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Center;
                    g.DrawString(cc.Range.Text, myFont, Brushes.Black, rect, sf);
                    g.DrawRectangle(Pens.Transparent, rect);
                }

                try
                {
                    // The control is selected and unlocked before deleting, because locked
                    // controls cannot be deleted. Delete(true) removes the contents too, and the
                    // picture then goes at the selection.
                    cc.Range.Select();
                    cc.LockContentControl = false;
                    cc.LockContents = false;
                    cc.Delete(true);
                    // The picture is written to the temp folder, inserted inline at the selection
                    // left where the control was, and then the temp file is deleted.
                    var sTempFileAddress = copyImageToTempFolder(bitmap, "TextBesmellah", ".jpg");
                    insertFormPicture(doc.ActiveWindow.Selection,
                        copyImageToTempFolder(bitmap, "TextBesmellah", ".jpg"), WdWrapType.wdWrapInline);
                    removeFileFromSystem(sTempFileAddress);
                    // The Normal style is reapplied at the selection so the inserted picture's
                    // paragraph does not keep the control's formatting.
                    changeStyleInSelection(doc.ActiveWindow.Selection, WdBuiltinStyle.wdStyleNormal);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// برچسب عنوان با این نام را برمیگرداند و اگر نباشد آن را اضافه میکند
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="label"></param>
        /// <returns></returns>
        internal static CaptionLabel setCaptionLabel(Document doc, string label)
        {
            // The search covers Word's application-wide caption label list with an exact,
            // case-sensitive name match. A label that is not found is added there and returned, so
            // repeated calls never create duplicates.
            foreach (CaptionLabel captionLabel in Globals.ThisAddIn.Application.CaptionLabels)
                if (captionLabel.Name == label)
                    return captionLabel;

            return Globals.ThisAddIn.Application.CaptionLabels.Add(label);
        }

        /// <summary>
        /// Sizes a dialog for the screen's DPI: the sizes given are those at 96 DPI.
        /// </summary>
        internal static void setManualScale(System.Windows.Forms.Form form, Size dialogDefaultSize, Size minimumSize)
        {
            using (var graphics = form.CreateGraphics())
            {
                // The scale is the form's horizontal DPI over 96. For example, at 144 DPI the
                // scale is 1.5 and a 400x300 size becomes 600x450. Results are truncated by the
                // int cast.
                var scale = graphics.DpiX / 96f;
                form.MinimumSize = new Size((int)(minimumSize.Width * scale), (int)(minimumSize.Height * scale));
                form.Size = new Size((int)(dialogDefaultSize.Width * scale), (int)(dialogDefaultSize.Height * scale));
            }
        }
    }
}
