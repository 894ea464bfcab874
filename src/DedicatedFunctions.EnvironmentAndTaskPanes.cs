/*
 * Gathers environment helpers for the Word add-in: reading machine identifiers, deciding whether
 * the open document may be edited, managing custom task panes tied to a document window, reading
 * document variables, content controls and custom properties through the Open XML SDK, and saving
 * and restoring Word options. getTaskPane, RemoveTaskPane and RemoveAllTaskPanes find panes by
 * comparing their Window to doc.ActiveWindow, and AddTaskPane first purges panes whose window is
 * gone. initialSettings and restoreInitialSettings share the previous* fields and the
 * setInitialSettings flag on Globals.ThisAddIn, so restoring writes values back only after
 * initialSettings has saved them. CheckDocument builds on hasAccess, and the font and keyboard
 * checks prompt the user and may launch font files or Windows settings pages.
 */
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using DocumentFormat.OpenXml.CustomProperties;
using Microsoft.Win32;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools;
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using System.Threading;
using System.Drawing.Text;
using System.Drawing;
using System.Media;
using Document = Microsoft.Office.Interop.Word.Document;

namespace NorroRio
{
    partial class DedicatedFunctions
    {
        /// <summary>
        /// Reads MachineGuid through the 64-bit registry view, so a 32-bit process gets the same
        /// value as a 64-bit one rather than the redirected WOW6432Node copy. A missing key throws
        /// KeyNotFoundException and a missing value throws IndexOutOfRangeException, so callers
        /// never receive null.
        /// </summary>
        internal string GetMachineGuid()
        {
            string location = @"SOFTWARE\Microsoft\Cryptography";
            string name = "MachineGuid";
            using (RegistryKey localMachineX64View =
            RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                using (RegistryKey rk = localMachineX64View.OpenSubKey(location))
                {
                    if (rk == null)
                        throw new KeyNotFoundException(
                        string.Format("Key Not Found: {0}", location));
                    object machineGuid = rk.GetValue(name);
                    if (machineGuid == null)
                        throw new IndexOutOfRangeException(
                        string.Format("Index Not Found: {0}", name));
                    return machineGuid.ToString();
                }
            }
        }

        /// <summary>
        /// Queries WMI for the UUID of Win32_ComputerSystemProduct. If several instances come back,
        /// the last one wins; with none the result stays an empty string, and the 'as string' cast
        /// yields null if the property is not a string.
        /// </summary>
        internal static string getUUID()
        {
            string UUID = string.Empty;
            using ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT UUID FROM Win32_ComputerSystemProduct");
            using ManagementObjectCollection moc = mos.Get();
            foreach (ManagementObject mo in moc)
            {
                UUID = mo["UUID"] as string;
            }
            return UUID;
        }

        /// <summary>
        /// Any read-only document gets AccessDenied_OpenedAsReadOnly before anything else is read.
        /// For an editable one, access is granted when the GUID variable equals the fixed
        /// identifier and the document-type variable is neither "[-1]" nor empty; a GUID match with
        /// an unusable type falls through to the administrator check below.
        /// </summary>
        internal static AccessType hasAccess(Document doc)
        {
            if(doc.ReadOnly == false)
            {
                if(DedicatedFunctions.getStaticVariableValue(doc, Constants.VariableIdentifierIDs._variable_id_GUID.ToString()) == "e3ec9f6c-c8f5-4172-ae4b-125fac41e118")
                {
                    if(DedicatedFunctions.getStaticVariableValue(doc, Constants.VariableTypeIDs._variable_type_Document.ToString()) != "[-1]" && DedicatedFunctions.getStaticVariableValue(doc, Constants.VariableTypeIDs._variable_type_Document.ToString()) != "")
                    {
                        return AccessType.AccessGranted;
                    }
                }
                // This check uses the saved Mobile setting, not anything stored in the document,
                // so an administrator account gets access to any editable document.
                if (Constants.StringConstant.AdministratorAccounts.Contains(NorroRio.Properties.Settings.Default.Mobile))
                {
                    return AccessType.AccessGranted_Administrator;
                }
                return AccessType.AccessDenied_NoHasAccessing;
            }
            return AccessType.AccessDenied_OpenedAsReadOnly;
        }

        /// <summary>
        /// Returns the first pane with this title on the document's active window. Any exception
        /// raised while enumerating or comparing is swallowed and also yields null, so callers
        /// cannot tell a failure from a pane that does not exist.
        /// </summary>
        internal static Microsoft.Office.Tools.CustomTaskPane getTaskPane(Document doc, string taskPaneTitle)
        {
            try
            {
                foreach (Microsoft.Office.Tools.CustomTaskPane pane in Globals.ThisAddIn.CustomTaskPanes)
                {
                    if (pane.Title == taskPaneTitle && pane.Window == doc.ActiveWindow)
                        return pane;
                }
            }
            catch (Exception) { }

            return null;
        }

        /// <summary>
        /// Orphans are purged before adding so the collection does not accumulate panes of closed
        /// windows. The new pane is bound to doc.ActiveWindow, which is the same window getTaskPane
        /// and RemoveTaskPane later compare against.
        /// </summary>
        internal static Microsoft.Office.Tools.CustomTaskPane AddTaskPane(System.Windows.Forms.UserControl uc, Document doc, string taskPaneTitle)
        {
            RemoveOrphanedTaskPanes();
            return Globals.ThisAddIn.CustomTaskPanes.Add(uc, taskPaneTitle, doc.ActiveWindow);
        }

        /// <summary>
        /// Removes every pane on the document's active window, whatever its title.
        /// </summary>
        internal static void RemoveAllTaskPanes(Document doc)
        {
            // Matches are gathered first and removed in a second loop, so the collection is not
            // changed while it is being enumerated.
            List<Microsoft.Office.Tools.CustomTaskPane> panesToRemove = new List<Microsoft.Office.Tools.CustomTaskPane>();

            foreach (Microsoft.Office.Tools.CustomTaskPane pane in Globals.ThisAddIn.CustomTaskPanes)
            {
                if (pane.Window == doc.ActiveWindow)
                    panesToRemove.Add(pane);
            }

            foreach (Microsoft.Office.Tools.CustomTaskPane pane in panesToRemove)
            {
                Globals.ThisAddIn.CustomTaskPanes.Remove(pane);
            }
        }

        /// <summary>
        /// Removes every pane that has both this title and the document's active window, so
        /// duplicates with the same title all go.
        /// </summary>
        internal static void RemoveTaskPane(Document doc, string taskPaneTitle)
        {
            List<Microsoft.Office.Tools.CustomTaskPane> panesToRemove = new List<Microsoft.Office.Tools.CustomTaskPane>();

            foreach (Microsoft.Office.Tools.CustomTaskPane pane in Globals.ThisAddIn.CustomTaskPanes)
            {
                if (pane.Title == taskPaneTitle && pane.Window == doc.ActiveWindow)
                    panesToRemove.Add(pane);
            }

            foreach (Microsoft.Office.Tools.CustomTaskPane pane in panesToRemove)
            {
                Globals.ThisAddIn.CustomTaskPanes.Remove(pane);
            }
        }
        /// <summary>
        /// A pane whose Window is null no longer belongs to any document window; only those are
        /// removed.
        /// </summary>
        internal static void RemoveOrphanedTaskPanes()
        {
            List<Microsoft.Office.Tools.CustomTaskPane> panesToRemove = new List<Microsoft.Office.Tools.CustomTaskPane>();
            foreach (Microsoft.Office.Tools.CustomTaskPane pane in Globals.ThisAddIn.CustomTaskPanes)
            {
                if (pane.Window == null)
                    panesToRemove.Add(pane);
            }

            foreach (Microsoft.Office.Tools.CustomTaskPane pane in panesToRemove)
            {
                Globals.ThisAddIn.CustomTaskPanes.Remove(pane);
            }
        }

        /// <summary>
        /// Opens the first .docx or .docm in the workspace directory read-only with the Open XML
        /// SDK, touches its body, and then stops at the break. A file that fails to open is skipped
        /// by continue, and errors listing the directory fall to the outer catch.
        /// </summary>
        internal static void InitializeOpenXml()
        {
            try
            {
                var directory = NorroRio.Properties.Settings.Default.WorkSpaceDirectory;

                string[] fileEntries = Directory.GetFiles(directory);

                foreach (string fileName in fileEntries)
                {
                    FileInfo file = new FileInfo(fileName);

                    // The extension is lower-cased first, so ".DOCX" qualifies as well.
                    if (file.Extension.ToLower() == ".docx" || file.Extension.ToLower() == ".docm")
                    {
                        try
                        {
                            using (WordprocessingDocument document = WordprocessingDocument.Open(fileName, false))
                            {
                                var body = document?.MainDocumentPart?.Document?.Body;
                            }
                            break;
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                    }
                }



            }
            catch (Exception ex)
            {
                // Exceptions carrying this one HResult pass silently; every other one shows a
                // Persian error dialog that includes the exception message.
                if (ex.HResult != -2146233040)
                    DedicatedFunctions.ShowErrorMessage("خطای غیر منتظره ای در مقدار دهی اولیه به وجود آمده" + "\n" + "پیغام خطا:" + "\n" + ex.Message, -1, "support@mail.example", "", false);
            }
        }

        /// <summary>
        /// Walks MainDocumentPart, its DocumentSettingsPart and Settings, expecting those parts to
        /// exist; returns null when the settings hold no DocumentVariables element, which
        /// GetVariableValue accepts.
        /// </summary>
        internal static DocumentVariables GetVariables(WordprocessingDocument document)
        {
            // Retrieve a reference to the variable list.
            return document.MainDocumentPart
                .DocumentSettingsPart.Settings
                .Elements<DocumentVariables>().FirstOrDefault();
        }

        /// <summary>
        /// Variable names are stored encrypted, so the lookup name goes through EncryptString and
        /// is compared exactly against the stored names, and the matching value goes through
        /// DecryptString. A null list returns null; when no variable matches, null is handed to
        /// DecryptString.
        /// </summary>
        internal static string GetVariableValue(string name, DocumentVariables documentVariables)
        {
            if (documentVariables != null)
            {
                string encryptedName = DedicatedFunctions.EncryptString(name);

                var variableResult = documentVariables.Elements<DocumentVariable>()
                .Where(v => (string)v.Name == encryptedName)
                .FirstOrDefault();

                return DedicatedFunctions.DecryptString(variableResult?.Val.Value);
            }
            return null;
        }

        /// <summary>
        /// Only block-level content controls (SdtBlock) are returned, not inline ones. The sequence
        /// is evaluated lazily, so the document must stay open until the caller has enumerated it.
        /// </summary>
        internal static IEnumerable<SdtBlock> GetContentControls(WordprocessingDocument document)
        {
            return document.MainDocumentPart.Document.Body.Descendants<SdtBlock>();
        }

        /// <summary>
        /// Picks the first control whose Tag value equals tag and returns the inner text of the
        /// first element in its content, or null if that content is empty. With no match it returns
        /// the Persian text for "Content not found!" instead of null, so callers must compare
        /// against that text.
        /// </summary>
        internal static string GetContentControlByTag(string tag, IEnumerable<SdtBlock> contentControls)
        {
            var contentControlResult = contentControls.Where(cc => (string)cc.SdtProperties.GetFirstChild<Tag>().Val == tag)
                .FirstOrDefault();

            if (contentControlResult != null)
                return contentControlResult.SdtContentBlock?.FirstOrDefault()?.InnerText;
            else return "محتوا یافت نشد!";
        }

        internal static DocumentFormat.OpenXml.CustomProperties.Properties GetCustomProperties(string documentPath)
        {
            using (WordprocessingDocument document = WordprocessingDocument.Open(documentPath, false))
            {
                return document.CustomFilePropertiesPart?.Properties;
            }
        }

        /// <summary>
        /// Opening through a FileStream with FileShare.ReadWrite lets the file be read while
        /// another process, such as Word with the document loaded, holds it open for writing;
        /// GetCustomProperties above opens by path without that share mode. Returns null when the
        /// package has no custom properties part.
        /// </summary>
        internal static DocumentFormat.OpenXml.CustomProperties.Properties GetCustomPropertiesWithStream(string documentPath)
        {
            using (FileStream fs = new FileStream(documentPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (WordprocessingDocument document = WordprocessingDocument.Open(fs, false))
            {
                return document.CustomFilePropertiesPart?.Properties;
            }
        }

        internal static Body GetBodyPart(string documentPath)
        {
            using (WordprocessingDocument document = WordprocessingDocument.Open(documentPath, false))
            {
                return document.MainDocumentPart.Document.Body;
            }
        }

        /// <summary>
        /// Runs only when neither accessedInOpen nor accessedInStartup is set. The five current
        /// values are copied into the previous* fields before any option is changed.
        /// </summary>
        internal static void initialSettings()
        {
            if (Globals.ThisAddIn.accessedInOpen == false && Globals.ThisAddIn.accessedInStartup == false)
            {
                try
                {
                    Globals.ThisAddIn.previousMeasurementUnits = Globals.ThisAddIn.Application.Options.MeasurementUnit;
                    Globals.ThisAddIn.previousAraSpeller = Globals.ThisAddIn.Application.Options.ArabicMode;
                    Globals.ThisAddIn.previousArabicNumeral = Globals.ThisAddIn.Application.Options.ArabicNumeral;
                    Globals.ThisAddIn.previousDocumentViewDirection = Globals.ThisAddIn.Application.Options.DocumentViewDirection;
                    Globals.ThisAddIn.previousDisplayAlerts = Globals.ThisAddIn.Application.DisplayAlerts;
                    // The flag is set after saving and before changing anything, so if a later
                    // step throws, restoreInitialSettings still has every saved value; if saving
                    // itself throws, the flag stays false and restoring does nothing.
                    Globals.ThisAddIn.setInitialSettings = true;

                    // Writes ScreenTipScheme as DWORD 0 under the Office 16.0 toolbar key in HKCU.
                    // This value and DisplayScreenTips are not among the saved fields, so
                    // restoreInitialSettings leaves them as set here.
                    Registry.SetValue(@"HKEY_CURRENT_USER\SOFTWARE\Microsoft\Office\16.0\Common\Toolbars", "ScreenTipScheme", 0, RegistryValueKind.DWord);
                    Globals.ThisAddIn.Application.DisplayScreenTips = true;
                    Globals.ThisAddIn.Application.DisplayAlerts = WdAlertLevel.wdAlertsAll;
                    Globals.ThisAddIn.Application.Options.MeasurementUnit = WdMeasurementUnits.wdMillimeters;
                    Globals.ThisAddIn.Application.Options.ArabicMode = WdAraSpeller.wdBoth;
                    Globals.ThisAddIn.Application.Options.ArabicNumeral = WdArabicNumeral.wdNumeralContext;
                    Globals.ThisAddIn.Application.Options.DocumentViewDirection = WdDocumentViewDirection.wdDocumentViewRtl;

                }
                catch (Exception ex) { DedicatedFunctions.ShowErrorMessage("خطا در تنظیم کردن تنظیمات اولیه" + "\n" + ex.Message, -1, "", "", false); }
            }
        }

        /// <summary>
        /// Writes back the five saved values only when initialSettings recorded them. Unlike
        /// initialSettings, nothing here catches exceptions, and the flag is not cleared, so a
        /// second call rewrites the same values.
        /// </summary>
        internal static void restoreInitialSettings()
        {
            if (Globals.ThisAddIn.setInitialSettings)
            {
                Globals.ThisAddIn.Application.DisplayAlerts = Globals.ThisAddIn.previousDisplayAlerts;
                Globals.ThisAddIn.Application.Options.MeasurementUnit = Globals.ThisAddIn.previousMeasurementUnits;
                Globals.ThisAddIn.Application.Options.ArabicMode = Globals.ThisAddIn.previousAraSpeller;
                Globals.ThisAddIn.Application.Options.ArabicNumeral = Globals.ThisAddIn.previousArabicNumeral;
                Globals.ThisAddIn.Application.Options.DocumentViewDirection = Globals.ThisAddIn.previousDocumentViewDirection;
            }
        }

        /// <summary>
        /// Polls for a top-level window whose title is captionDialog, walks its Static children for
        /// one whose text contains ifTextExistDoAction, then hides the window and clicks the Button
        /// whose text is actionButtonCaption. Each wait sleeps 1 ms between tries, bounded by
        /// repeatTrying for the window and repeatTryingChild for children.
        /// </summary>
        internal static void closeDialog(string captionDialog, string actionButtonCaption, string ifTextExistDoAction, int repeatTrying = 100, int repeatTryingChild = 10)
        {
            int i = 0;

            //repeat this while loop until get pointer to window
            while (FindWindow(null, captionDialog).ToInt64() == 0)
            {
                //if you didn't get a pointer after the given number of tries, stop waiting
                if (i >= repeatTrying)
                    break;
                Thread.Sleep(1);
                i++;
            }

            //Getting pointer to window
            IntPtr windowHandle = FindWindow(null, captionDialog);
            // If the window never appeared within the allowed tries, the method returns without
            // doing anything.
            if (windowHandle != IntPtr.Zero)
            {
                //Getting pointer to matching text, checking each static text in turn
                i = 0;
                // Passing the previous Static as the child-after argument makes each FindWindowEx
                // call return the next sibling Static, and the loop ends when none remains. The
                // counter i is not reset per Static: with the default 10, after ten sleeps in
                // total, later Statics are checked without waiting.
                IntPtr childEditHandleStatic = IntPtr.Zero;
                do
                {
                    while (FindWindowEx(windowHandle, childEditHandleStatic, "Static", null).ToInt64() == 0)
                    {
                        if (i >= repeatTryingChild)
                            break;
                        Thread.Sleep(1);
                        i++;
                    }
                    childEditHandleStatic = FindWindowEx(windowHandle, childEditHandleStatic, "Static", null);
                    if (childEditHandleStatic != IntPtr.Zero)
                    {
                        //Getting number of text was setted from static text and then get text from static text
                        int tempTextLength = SendMessage(childEditHandleStatic, WM_GETTEXTLENGTH, 0, 0);
                        StringBuilder text = new StringBuilder(tempTextLength + 1);
                        // 0x000D is WM_GETTEXT; the buffer is one longer than the reported length
                        // to hold the terminating null. Both texts are then lower-cased and
                        // stripped of spaces, tabs, CR and LF, so dialog text "Do you want" plus a
                        // line break plus "to save?" becomes "doyouwanttosave?" and matches "want
                        // to save".
                        SendMessage(childEditHandleStatic, 0x000D, tempTextLength + 1, text);

                        //if the text contains those text that we are looking for
                        if (text.ToString().ToLower().Replace(" ", "").Replace("\n", "").Replace("\r", "").Replace("\t", "").Contains(ifTextExistDoAction.ToLower().Replace(" ", "").Replace("\n", "").Replace("\r", "").Replace("\t", "")))
                        {
                            //doesn't show window and after that click on button will be successful
                            SetWindowPos(windowHandle, IntPtr.Zero, 0, 0, 0, 0, 0x2000 | 0x0100 | 0x0080 | 0x0010 | 0x0004);

                            // The button wait restarts the counter at zero, giving it its own
                            // repeatTryingChild tries.
                            i = 0;
                            while (FindWindowEx(windowHandle, IntPtr.Zero, "Button", actionButtonCaption).ToInt64() == 0)
                            {
                                if (i >= repeatTryingChild)
                                    break;
                                Thread.Sleep(1);
                                i++;
                            }

                            IntPtr actionButton = FindWindowEx(windowHandle, IntPtr.Zero, "Button", actionButtonCaption);
                            if (actionButton != IntPtr.Zero)
                            {
                                // BM_CLICK is sent twice in a row to the same button.
                                SendMessage(actionButton, BM_CLICK, 0, (StringBuilder)null);
                                SendMessage(actionButton, BM_CLICK, 0, (StringBuilder)null);
                            }
                            // Returns after the first matching Static whether or not the button
                            // was found; non-matching Statics let the walk continue.
                            return;
                        }
                    }
                } while (childEditHandleStatic != IntPtr.Zero);
            }
        }

        /// <summary>
        /// The field count is taken before the dialog opens so a change afterwards shows whether a
        /// reference was inserted.
        /// </summary>
        internal static void displayCrossReference(Document doc, Selection selection, string caption)
        {
            int fieldsCount = doc.Fields.Count;
            dynamic dialog = Globals.ThisAddIn.Application.Dialogs[WdWordDialog.wdDialogInsertCrossReference];
            dialog.ReferenceType = caption;
            // Keys queued with SendKeys.Send before Show wait in the input queue and are processed
            // once the modal dialog is displayed: the caption's first character, TAB, DOWN twice,
            // ENTER, then TAB twice.
            System.Windows.Forms.SendKeys.Send(caption[0] + "{TAB}{DOWN 2}{ENTER}{TAB}{TAB}");
            dialog.InsertAsHyperlink = true;
            dialog.Show();

            // Only for the caption "معادله" (equation), and only if the field count changed while
            // the dialog was open, is a closing ")" typed after the inserted reference through
            // insertText.
            if (caption == "معادله" && doc.Fields.Count != fieldsCount)
                DedicatedFunctions.insertText(doc, selection, ")");
        }

        /// <summary>
        /// ShowDialog is modal, so the calling thread is blocked until the splash form closes;
        /// durationTime is passed to its constructor, defaulting to 2500.
        /// </summary>
        internal static void showSplashScreen(int durationTime = 2500)
        {
            NorroRio.Forms.SplashScreen splashScreen = new NorroRio.Forms.SplashScreen(durationTime);


            splashScreen.ShowDialog();
        }

        /// <summary>
        /// Returns true when any installed input language's English culture name contains the
        /// Persian enum name lower-cased, such as "Persian (Iran)" containing "persian". Otherwise
        /// it warns, tries to open the language settings, and returns false.
        /// </summary>
        internal static bool checkPersianKeyboardLayout()
        {
            bool isExist = false;
            foreach (InputLanguage lang in InputLanguage.InstalledInputLanguages)
            {
                if (lang.Culture.EnglishName.ToLower().Contains(NorroRio.Constants.KeyboardLanguage.Persian.ToString().ToLower()))
                    isExist = true;
            }

            if (isExist == false)
            {
                ShowMessage("زبان صفحه کلید فارسی موجود نیست!\nصفحه ای که باز خواهد شد برای تنظیم زبان صفحه کلید است.", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2, "شیوانگار");

                try
                {
                    string location = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";
                    // ProductName is lower-cased with spaces removed, so "Windows 10 Pro" becomes
                    // "windows10pro". Windows 11 is tested first, then 10, then 7 or 8, which open
                    // the Control Panel applet; other names open nothing, and any error reading
                    // the registry or starting a page is ignored.
                    string productName = (Microsoft.Win32.Registry.LocalMachine.OpenSubKey(location).GetValue("ProductName").ToString()).ToLower().Replace(" ", "");

                    if (productName.Contains("windows11"))
                    {
                        Process.Start("ms-settings:regionlanguage");
                    }
                    else if(productName.Contains("windows10"))
                    {
                        Process.Start("ms-settings:regionlanguage-languageoptions");
                    }
                    else if(productName.Contains("windows7") || productName.Contains("windows8"))
                    {
                        string controlLocation = System.IO.Path.Combine(Environment.SystemDirectory, "control.exe");
                        Process.Start(controlLocation, "/name Microsoft.RegionalAndLanguageOptions");
                    }
                }
                catch (Exception) { }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns true only when checkFonts found nothing missing. With missing fonts it returns
        /// false whether the user accepts or declines; on Yes it installs them and says Word must
        /// be closed completely before they apply.
        /// </summary>
        internal static bool checkingFonts()
        {
            List<string> fonts = checkFonts();
            if(fonts.Count != 0)
            {
                if (DedicatedFunctions.ShowMessage("برخی از فونت ها روی سیستم نصب نیست ، مایل به نصب فونت ها هستید؟ ", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2, "شیوانگار") == DialogResult.Yes)
                {
                    installFonts(fonts);
                    DedicatedFunctions.ShowMessage("برای اعمال فونت ها، بستن کامل نرم افزار word لازم است", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2, "شیوانگار");
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Compares each installed family name trimmed and lower-cased; any one of the four
        /// Besmellah names counts as present. For each missing family, the embedded font files are
        /// copied to the temp folder and their paths collected: two for each B font and Vazirmatn,
        /// four each for Times and Besmellah, one for IranNastaliq. If only B Zar and IranNastaliq
        /// are missing, three paths come back; an empty list means all are present.
        /// </summary>
        internal static List<string> checkFonts()
        {
            bool B_Nazanin = false, B_Zar = false, B_Lotus = false, B_Yagut = false, B_Badr = false, IranNastaliq = false, Besmellah = false, Times = false, Vazirmatn = false;
            List<string> installFontPaths = new List<string>();
            InstalledFontCollection installedFonts = new InstalledFontCollection();
            foreach (System.Drawing.FontFamily font in installedFonts.Families)
            {
                if (font.Name.Trim().ToLower() == "B Nazanin".Trim().ToLower())
                    B_Nazanin = true;
                if (font.Name.Trim().ToLower() == "B Lotus".Trim().ToLower())
                    B_Lotus = true;
                if (font.Name.Trim().ToLower() == "B Yagut".Trim().ToLower())
                    B_Yagut = true;
                if (font.Name.Trim().ToLower() == "B Zar".Trim().ToLower())
                    B_Zar = true;
                if (font.Name.Trim().ToLower() == "B Badr".Trim().ToLower())
                    B_Badr = true;
                if (font.Name.Trim().ToLower() == "IranNastaliq".Trim().ToLower())
                    IranNastaliq = true;
                if (font.Name.Trim().ToLower() == "Besmellah 1".Trim().ToLower() || font.Name.Trim().ToLower() == "Besmellah 2".Trim().ToLower() || font.Name.Trim().ToLower() == "Besmellah 3".Trim().ToLower() || font.Name.Trim().ToLower() == "Besmellah 4".Trim().ToLower())
                    Besmellah = true;
                if (font.Name.Trim().ToLower() == "Times New Roman".Trim().ToLower())
                    Times = true;
                if (font.Name.Trim().ToLower() == "Vazirmatn".Trim().ToLower())
                    Vazirmatn = true;
            }

            //B Nazanin
            if (B_Nazanin == false)
            {
                installFontPaths.Add(copyFileToTempFolder(getStream("NorroRio.Resources.B Nazanin.ttf"), "B_Nazanin", fileExtension: ".ttf"));
                installFontPaths.Add(copyFileToTempFolder(getStream("NorroRio.Resources.B Nazanin Bold.ttf"), "B_Nazanin_Bold", fileExtension: ".ttf"));
            }
            //B Zar
            if (B_Zar == false)
            {
                installFontPaths.Add(copyFileToTempFolder(getStream("NorroRio.Resources.B Zar.ttf"), "B_Zar", fileExtension: ".ttf"));
                installFontPaths.Add(copyFileToTempFolder(getStream("NorroRio.Resources.B Zar Bold.ttf"), "B_Zar_Bold", fileExtension: ".ttf"));
            }
            //B Lotus
            if (B_Lotus == false)
            {
                installFontPaths.Add(copyFileToTempFolder(getStream("NorroRio.Resources.B Lotus.ttf"), "B_Lotus", fileExtension: ".ttf"));
                installFontPaths.Add(copyFileToTempFolder(getStream("NorroRio.Resources.B Lotus Bold.ttf"), "B_Lotus_Bold", fileExtension: ".ttf"));
            }
            //B Yagut
            if (B_Yagut == false)
            {
                installFontPaths.Add(copyFileToTempFolder(getStream("NorroRio.Resources.B Yagut.ttf"), "B_Yagut", fileExtension: ".ttf"));
                installFontPaths.Add(copyFileToTempFolder(getStream("NorroRio.Resources.B Yagut Bold.ttf"), "B_Yagut_Bold", fileExtension: ".ttf"));
            }
            //B Badr
            if (B_Badr == false)
            {
                installFontPaths.Add(copyFileToTempFolder(getStream("NorroRio.Resources.B Badr.ttf"), "B_Badr", fileExtension: ".ttf"));
                installFontPaths.Add(copyFileToTempFolder(getStream("NorroRio.Resources.B Badr Bold.ttf"), "B_Badr_Bold", fileExtension: ".ttf"));
            }
            //IranNastaliq
            if (IranNastaliq == false)
            {
                installFontPaths.Add(copyFileToTempFolder(getStream("NorroRio.Resources.IranNastaliq.ttf"), "IranNastaliq", fileExtension: ".ttf"));
            }
            //Besmellah
            if (Besmellah == false)
            {
                installFontPaths.Add(copyFileToTempFolder(getStream("NorroRio.Resources.Besmellah_1.ttf"), "Besmellah_1", fileExtension: ".ttf"));
                installFontPaths.Add(copyFileToTempFolder(getStream("NorroRio.Resources.Besmellah_2.ttf"), "Besmellah_2", fileExtension: ".ttf"));
                installFontPaths.Add(copyFileToTempFolder(getStream("NorroRio.Resources.Besmellah_3.ttf"), "Besmellah_3", fileExtension: ".ttf"));
                installFontPaths.Add(copyFileToTempFolder(getStream("NorroRio.Resources.Besmellah_4.ttf"), "Besmellah_4", fileExtension: ".ttf"));
            }
            //Time New Roman
            if (Times == false)
            {
                installFontPaths.Add(copyFileToTempFolder(getStream("NorroRio.Resources.TIMES.ttf"), "times", fileExtension: ".ttf"));
                installFontPaths.Add(copyFileToTempFolder(getStream("NorroRio.Resources.TIMESBD.ttf"), "times_BD", fileExtension: ".ttf"));
                installFontPaths.Add(copyFileToTempFolder(getStream("NorroRio.Resources.TIMESBI.ttf"), "times_BI", fileExtension: ".ttf"));
                installFontPaths.Add(copyFileToTempFolder(getStream("NorroRio.Resources.TIMESI.ttf"), "times_I", fileExtension: ".ttf"));
            }
            //Vazirmatn
            if (Vazirmatn == false)
            {
                installFontPaths.Add(copyFileToTempFolder(getStream("NorroRio.Resources.Vazirmatn-Regular.ttf"), "Vazirmatn_Regular", fileExtension: ".ttf"));
                installFontPaths.Add(copyFileToTempFolder(getStream("NorroRio.Resources.Vazirmatn-Bold.ttf"), "Vazirmatn_Bold", fileExtension: ".ttf"));
            }
            return installFontPaths;
        }

        /// <summary>
        /// Starts each font file as a process and waits for it to exit before the next, so only one
        /// is open at a time. Start or wait failures are ignored, and the temp file is removed
        /// through removeFileFromSystem either way.
        /// </summary>
        internal static void installFonts(List<string> fonts)
        {
            foreach(var fontPath in fonts)
            {
                try
                {
                    Process.Start(fontPath).WaitForExit();
                }
                catch (Exception) { }

                removeFileFromSystem(fontPath);
            }
        }

        /// <summary>
        /// With wdGoToFirst, count is an absolute page number, so 3 goes to page 3 rather than
        /// three pages forward. Type.Missing fills the optional COM argument, ScrollIntoView brings
        /// the selection into view in the given window, and any error is swallowed.
        /// </summary>
        internal static void scrollToPage(Microsoft.Office.Interop.Word.Window window, Selection selection, int pageNumber)
        {
            try
            {
                object what = WdGoToItem.wdGoToPage;
                object which = WdGoToDirection.wdGoToFirst;
                object count = pageNumber;
                object name = Type.Missing;

                // Go to the requested page.
                selection.GoTo(ref what, ref which, ref count, ref name);

                window.ScrollIntoView(selection.Range, ref name);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Covers the Unicode Arabic, Arabic Supplement, Arabic Extended-A and Arabic Presentation
        /// Forms-A and -B blocks, so every Arabic-script character counts: 'ی' (U+06CC) and the
        /// Arabic-Indic digits U+0660 to U+0669 are both true.
        /// </summary>
        private static bool IsPersianChar(char c)
        {
            if ((c >= (char)0x0600 && c <= (char)0x06FF) ||
              (c >= (char)0x0750 && c <= (char)0x077F) ||
              (c >= (char)0x08A0 && c <= (char)0x08FF) ||
              (c >= (char)0xFB50 && c <= (char)0xFDFF) ||
              (c >= (char)0xFE70 && c <= (char)0xFEFF))
                return true;
            return false;
        }
        /// <summary>
        /// Only ASCII letters pass; digits and accented Latin letters such as 'é' return false.
        /// </summary>
        private static bool IsEnglishChar(char c)
        {
            if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z'))
                return true;
            return false;
        }

        /// <summary>
        /// Access to the document as hasAccess gives it, but a document outside the workspace folder is AccessDenied_NotExistInWorksapce unless it is read-only; Item2 is the document's file.
        /// </summary>
        internal static Tuple<AccessType, string> CheckDocument(Document doc)
        {
            var access = hasAccess(doc);
            // Backslashes in both paths become the platform separator so the prefix test compares
            // like with like.
            var workspace = NorroRio.Properties.Settings.Default.WorkSpaceDirectory.Replace('\\', Path.DirectorySeparatorChar);
            var fullName = doc.FullName.Replace('\\', Path.DirectorySeparatorChar);
            // A read-only result is kept; any other result, granted or administrator included, is
            // replaced when the path does not start with the workspace, ignoring case. With
            // workspace "D:\Docs", "d:\docs\a.docx" keeps its access and "E:\a.docx" is denied.
            if (access != AccessType.AccessDenied_OpenedAsReadOnly && !fullName.StartsWith(workspace, StringComparison.OrdinalIgnoreCase))
                access = AccessType.AccessDenied_NotExistInWorksapce;
            // Item2 is the unnormalized FullName, not the separator-converted copy used for the
            // test.
            return Tuple.Create(access, doc.FullName);
        }
    }
}
