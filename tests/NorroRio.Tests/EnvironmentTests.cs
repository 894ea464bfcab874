/*
 * Tests add-in helpers that depend on the machine and on Word's state. These cover the check for
 * missing fonts and the copying of embedded fonts to temp files, stream and copy failures,
 * switching the keyboard language, and the Persian layout check. They also cover overwriting an
 * attached template, the workspace file scan, removing read-only files, task panes kept per
 * document and title, reading MachineGuid from the registry, and two view models. Boxes records
 * each message box text and can answer with a given result. Files made outside the per-test folder
 * are collected in made so that Dispose can delete them along with the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using NorroRio.Constants;
using NorroRio.Forms.NorroRioManager.DocumentManager.ViewModel;
using Xunit;
using static NorroRio.DedicatedFunctions;

namespace NorroRio.Tests
{
    public class EnvironmentTests : AddInTest, IDisposable
    {
        /// <summary>
        /// The folder is only a path at first, so Dispose deletes it only if some helper created
        /// it.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "norrorio-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Paths written outside dir, such as copies in the shared temp folder, are collected here
        /// for deletion in Dispose.
        /// </summary>
        private readonly List<string> made = new List<string>();

        public new void Dispose()
        {
            base.Dispose();
            // File.Delete does not throw for a path that is already gone, so a file that a test
            // removed itself can stay on the list.
            made.ForEach(File.Delete);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        /// <summary>
        /// Records the template for cleanup and attaches it to a new document. Interop's
        /// set_AttachedTemplate takes the name as an object by ref.
        /// </summary>
        private Document Attached(string template)
        {
            made.Add(template);
            var doc = NewDocument("متن");
            object name = template;
            doc.set_AttachedTemplate(ref name);
            return doc;
        }

        [Fact]
        public void MissingFontsAreOfferedAndTheirCopiesRemoved()
        {
            // Boxes answers Yes to the offer to install. The check still returns false and then
            // shows a second message saying Word must be closed for the fonts to apply.
            using (var boxes = new Boxes(DialogResult.Yes))
            {
                Assert.False(checkingFonts());
                Assert.Equal(new[] { "برخی از فونت ها روی سیستم نصب نیست ، مایل به نصب فونت ها هستید؟ ", "برای اعمال فونت ها، بستن کامل نرم افزار word لازم است" }, boxes.Texts);
            }
            // After installing, the copied font file no longer exists in the add-in's temp
            // subfolder.
            Assert.False(File.Exists(Path.GetTempPath().TrimEnd('\\') + "\\c6f9eafb-8787-4e75-9a9a-088b74035e2c\\B_Nazanin.ttf"));
        }

        [Fact]
        public void MissingFamiliesAreCopiedOutAndStreamsFailWithMessages()
        {
            // The image's fontconfig has none of these families.
            var fonts = checkFonts();
            // checkFonts returns the temp paths it wrote, one for each missing font file. There
            // are 21 here, four of them for the Besmellah family, and all are registered for
            // cleanup.
            made.AddRange(fonts);
            Assert.Equal(21, fonts.Count);
            Assert.Equal(4, fonts.Count(f => f.Contains("Besmellah_")));
            Assert.All(fonts, f => Assert.True(File.Exists(f)));

            // A resource name that is not embedded makes getStream throw a plain Exception with a
            // Persian message.
            Assert.Equal("خطای غیر منتظره در گرفتن Stream از فایل!", Assert.Throws<Exception>(() => getStream("NorroRio.Resources.None.ttf")).Message);
            // The copy starts at the stream's current position, so from Position 1 only the bytes
            // 2 and 3 reach the file.
            var stream = new MemoryStream(new byte[] { 1, 2, 3 }) { Position = 1 };
            made.Add(copyFileToTempFolder(stream, "part", Path.GetFileName(dir), ".bin"));
            Assert.Equal(new byte[] { 2, 3 }, File.ReadAllBytes(made.Last()));
            stream.Dispose();
            // With the stream disposed, the copy fails, and the helper wraps the failure in an
            // Exception whose message starts with the template-copy error text.
            Assert.StartsWith("خطای غیر منتظره در کپی سند الگو\n", Assert.Throws<Exception>(() => copyFileToTempFolder(stream, "part", Path.GetFileName(dir), ".bin")).Message);
        }

        [Fact]
        public void KeyboardIsSwitchedInWordWithTheSelectionsDirection()
        {
            var doc = NewDocument("متن فارسی");
            // Switching to Persian with RTL also sets the selected paragraph's reading order, and
            // Word.Keyboard(0) then reports the new layout id.
            Assert.True(changeKeyboardLanguage(doc.ActiveWindow.Selection, KeyboardLanguage.Persian, TextDirection.RTL));
            Assert.Equal(1065, Word.Keyboard(0));
            Assert.Equal(WdReadingOrder.wdReadingOrderRtl, doc.Range(0, 3).ParagraphFormat.ReadingOrder);
            // The overload without a selection changes only the keyboard layout.
            changeKeyboardLanguage(KeyboardLanguage.English);
            Assert.Equal(1033, Word.Keyboard(0));
        }

        [Fact]
        public void WithoutPersianLayoutTheCheckWarns()
        {
            // Mono offers one input language, the invariant one.
            using (var boxes = new Boxes())
            {
                // With no Persian layout installed, the check returns false and shows one message
                // that a settings page will open.
                Assert.False(checkPersianKeyboardLayout());
                Assert.Equal(new[] { "زبان صفحه کلید فارسی موجود نیست!\nصفحه ای که باز خواهد شد برای تنظیم زبان صفحه کلید است." }, boxes.Texts);
            }
            Assert.Null(getInputLanguageByName("persian"));
            var installed = InputLanguage.InstalledInputLanguages[0];
            // The lookup matches an installed language by its culture's English name, ignoring
            // case, and returns null when nothing matches.
            Assert.Equal(installed.Culture, getInputLanguageByName(installed.Culture.EnglishName.ToUpper()).Culture);
        }

        [Fact]
        public void OverwrittenTemplateIsDetachedAndAttachedAgain()
        {
            // The bytes overload builds the path from the name, extension and folder, and returns
            // it.
            var template = copyFileToFolder(new byte[] { 1 }, "thesis", ".dotx", dir);
            var doc = Attached(template);
            // Overwriting the attached template through the stream overload returns the same path.
            // The document is left attached to that path with the new bytes on disk.
            Assert.Equal(template, copyFileToFolder(new MemoryStream(new byte[] { 2, 3 }), "thesis.dotx", dir));
            Assert.Equal(new byte[] { 2, 3 }, File.ReadAllBytes(template));
            Assert.Equal(template, ((Template)doc.get_AttachedTemplate()).FullName);
        }

        [Fact]
        public void WorkspaceSkipsSpecialFoldersAndFailedCopyKeepsTemplate()
        {
            var workspace = Properties.Settings.Default.WorkSpaceDirectory;
            try
            {
                // A workspace on this system ends with its separator, "/".
                Properties.Settings.Default.WorkSpaceDirectory = dir + "/";
                // Files are placed at the workspace root, in three of its named folders, and in
                // one folder plus its subfolder. Only the last two are expected back from the
                // scan.
                foreach (var path in new[] { "بایگانی/a.docx", "اسناد الگو/b.dotx", "ویراستار/c.docx", "پایان نامه/d.docx", "پایان نامه/فصل ها/e.docx", "f.docx" })
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, path)));
                    File.WriteAllText(Path.Combine(dir, path), "");
                }
                // The scan walks the given folder, skipping the special folders, and hands back
                // the collected files through the out parameter.
                getAllWorkSpaceFile(dir, new List<FileInfo>(), out var files);
                Assert.Equal(new[] { "d.docx", "e.docx" }, files.Select(f => f.Name).OrderBy(n => n));
            }
            finally
            {
                Properties.Settings.Default.WorkSpaceDirectory = workspace;
            }

            var readOnly = copyFileToTempFolder(new byte[] { 1 }, "read-only", ".txt", Path.GetFileName(dir));
            made.Add(readOnly);
            // The read-only attribute must not stop removeFileFromSystem from deleting the file.
            File.SetAttributes(readOnly, FileAttributes.ReadOnly);
            removeFileFromSystem(readOnly);
            Assert.False(File.Exists(readOnly));
            // A second call on a path that no longer exists must not throw.
            removeFileFromSystem(readOnly);

            var template = copyFileToFolder(new byte[] { 1 }, "thesis", ".dotx", dir);
            var doc = Attached(template);
            // The stream is disposed before use so that the copy fails partway through.
            var closed = new MemoryStream();
            closed.Dispose();
            Assert.StartsWith("خطای غیر منتظره در کپی سند الگو\n", Assert.Throws<Exception>(() => copyFileToFolder(closed, template)).Message);
            // After the failed copy, the document is still attached to the original template path.
            Assert.Equal(template, ((Template)doc.get_AttachedTemplate()).FullName);
        }

        [Fact]
        public void TaskPanesAreRemovedByTitleDocumentAndClosedWindow()
        {
            var first = NewDocument("یک");
            var second = NewDocument("دو");
            // Panes are kept per document and title, so the same title "a" can exist for two
            // documents.
            AddTaskPane(new UserControl(), first, "a");
            AddTaskPane(new UserControl(), first, "b");
            AddTaskPane(new UserControl(), second, "a");
            Assert.Null(getTaskPane(second, "b"));

            // Removing by document and title affects only the first document's "a", and
            // RemoveAllTaskPanes then leaves just the second document's pane.
            RemoveTaskPane(first, "a");
            Assert.Null(getTaskPane(first, "a"));
            Assert.NotNull(getTaskPane(second, "a"));
            RemoveAllTaskPanes(first);
            Assert.Equal(1, AddIn.CustomTaskPanes.Count);

            // After the second document closes, adding a pane drops the pane left on its closed
            // window, so only "c" remains.
            second.Close();
            AddTaskPane(new UserControl(), first, "c");
            Assert.Equal("c", AddIn.CustomTaskPanes.Cast<Microsoft.Office.Tools.CustomTaskPane>().Single().Title);
        }

        [Fact]
        public void MachineGuidIsReadFromTheRegistry()
        {
            // Mono keeps HKEY_LOCAL_MACHINE in /etc/mono/registry/LocalMachine (or $MONO_REGISTRY_PATH/LocalMachine).
            const string location = @"SOFTWARE\Microsoft\Cryptography";
            // A machine's own MachineGuid is only read; what the test writes it takes away again.
            var functions = new DedicatedFunctions();
            // The test records whether the key existed so that it deletes the key only if it
            // created it.
            bool keyExisted;
            using (var existing = Registry.LocalMachine.OpenSubKey(location)) keyExisted = existing != null;
            using (var key = Registry.LocalMachine.CreateSubKey(location))
            {
                object previous = key.GetValue("MachineGuid");
                // A real MachineGuid is only compared against, and the test returns before writing
                // anything.
                if (previous != null)
                {
                    Assert.Equal(previous.ToString(), functions.GetMachineGuid());
                    return;
                }
                // With the key present but the value missing, the helper throws
                // IndexOutOfRangeException.
                Assert.Throws<IndexOutOfRangeException>(() => functions.GetMachineGuid());
                key.SetValue("MachineGuid", "0f8fad5b");
                Assert.Equal("0f8fad5b", functions.GetMachineGuid());
                key.DeleteValue("MachineGuid");
            }
            if (keyExisted) return;
            Registry.LocalMachine.DeleteSubKeyTree(location);
            // Once the whole key is gone, the helper throws KeyNotFoundException instead.
            Assert.Throws<KeyNotFoundException>(() => functions.GetMachineGuid());
        }

        [Fact]
        public void ViewModelsNameRolesAndTellOnlyChanges()
        {
            // Roles 1 to 5 map to the five Persian role names, and any other role, here 6, gives
            // null.
            var names = Enumerable.Range(1, 6).Select(role => new NetworkingUserModel(1, 2, role, "09120000000", "کاربر").RoleName);
            Assert.Equal(new[] { "استاد راهنما اول", "استاد راهنما دوم", "استاد مشاور اول", "استاد مشاور دوم", "همکار", null }, names);

            var request = new NetworkingRequestModel(1, 0, 3, "درخواست");
            var changed = new List<string>();
            // PropertyChanged fires only when a value really changes. Setting Content to the same
            // text and Role to its current 3 raises nothing, so only the final Content change is
            // recorded.
            request.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            request.Content = "درخواست";
            request.Role = 3;
            request.Content = "درخواست دیگر";
            Assert.Equal(new[] { "Content" }, changed);
        }
    }
}
