/*
 * Runs the add-in's server functions against the stub started by Portal: update checks, access
 * checks, uploading and downloading document variables, error and bug reports, updating a document
 * from the server's config and records, and closing the last document. A Portal points https_proxy
 * at the stub, and Portal.Down points it at a port nothing listens on, which stands for an
 * unreachable server. Callbacks and tasks finish on the thread's message loop, so each test drives
 * it with Boxes.Pump until a condition holds. Boxes also collects the texts of the message boxes,
 * and tests that change Settings.Default put the old values back in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using NorroRio.Constants;
using NorroRio.Models;
using NorroRio.Properties;
using Xunit;
using static NorroRio.DedicatedFunctions;

namespace NorroRio.Tests
{
    public class ServerTests : AddInTest
    {
        /// <summary>
        /// Requests go through the https_proxy that Portal sets, so this host only forms the URL
        /// and the stub answers for it.
        /// </summary>
        private const string api = "https://portal.example/api/";
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own empty folder under
        /// the temp path.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "norrorio-" + Guid.NewGuid().ToString("N"));

        public ServerTests() => Directory.CreateDirectory(folder);

        private Document OpenFile(string name, bool readOnly = false)
        {
            string path = Path.Combine(folder, name);
            // Documents.Open needs an existing file, so plain text is written under the .docx name
            // first.
            File.WriteAllText(path, "متن سند");
            return Word.Documents.Open(path, ReadOnly: readOnly);
        }

        private static T Wait<T>(Boxes boxes, Task<T> task)
        {
            // Result is read only after IsCompleted, so it never blocks the thread whose message
            // loop the task may still need to finish.
            boxes.Pump(() => task.IsCompleted);
            return task.Result;
        }

        /// <summary>Posts a file to save as uploadDocument does; the server's answer or the failure.</summary>
        private static (string, HttpResponseMessage) Save(Boxes boxes, string id, string config, string file)
        {
            // Exactly one of these is set by the callbacks; the pump below stops as soon as either
            // is set.
            string answer = null;
            HttpResponseMessage failure = null;
            // ReadWrite sharing lets the stream open a file that the open document still holds.
            var form = new MultipartFormDataContent { { new StreamContent(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)), "file", "documentfile.docx" } };
            // The config is escaped because it is JSON with quotes, braces and Persian text, and
            // it goes in the query string next to the id.
            httpAsyncPostRequest(api, $"save?id={id}&config={Uri.EscapeDataString(config)}", null, r => answer = r, f => failure = f, form);
            boxes.Pump(() => answer != null || failure != null);
            return (answer, failure);
        }

        [Fact]
        public void UpdateCheckAnswersByTheServersNewestVersion()
        {
            // With 1000 as the server's newest version the check passes and shows nothing, while
            // the next test's 1001 raises a prompt.
            using (var boxes = new Boxes(DialogResult.No))
            using (new Portal("1000"))
            {
                Assert.True(Wait(boxes, checkingUpdate()));
                Assert.Empty(boxes.Texts);
            }
        }

        [Fact]
        public void OptionalUpdateMayBeDeclinedMandatoryStopsAndNoServerIsReported()
        {
            using (var boxes = new Boxes(DialogResult.No))
            {
                // An optional update (important "0") is declined through DialogResult.No, and the
                // check still returns true after a single message.
                using (new Portal("1001", "0", "none"))
                    Assert.True(Wait(boxes, checkingUpdate()));
                Assert.StartsWith("نسخه جدید از افزونه ارائه شده", boxes.Texts.Single());

                // A mandatory update (important "1") makes the check return false, even though the
                // dialog answer is the same.
                using (new Portal("1001", "1", "none"))
                    Assert.False(Wait(boxes, checkingUpdate()));
                Assert.StartsWith("نسخه جدیدی از افزونه منتشر شده", boxes.Texts.Last());

                // With no server, checkUpdate gives ServerNotAvailable, and checkingUpdate turns
                // that into false plus a connection message.
                Portal.Down();
                Assert.Equal(UpdateResultModel.Results.ServerNotAvailable, Wait(boxes, checkUpdate()).Result);
                Assert.False(Wait(boxes, checkingUpdate()));
                Assert.StartsWith("در برقراری ارتباط با سرور", boxes.Texts.Last());
            }
        }

        [Fact]
        public void AccessIsDeniedToReadOnlyAndOrdinaryDocumentsAndOutsideTheWorkspace()
        {
            // The workspace setting is global, so it is saved here and restored in finally.
            string workspace = Settings.Default.WorkSpaceDirectory;
            try
            {
                var readOnly = OpenFile("read-only.docx", true);
                var doc = OpenFile("thesis.docx");
                // Even inside the workspace, an ordinary document is reported as NoHasAccessing by
                // both hasAccess and CheckDocument.
                Settings.Default.WorkSpaceDirectory = folder + Path.DirectorySeparatorChar;
                Assert.Equal(AccessType.AccessDenied_OpenedAsReadOnly, hasAccess(readOnly));
                Assert.Equal(AccessType.AccessDenied_NoHasAccessing, hasAccess(doc));
                Assert.Equal(AccessType.AccessDenied_NoHasAccessing, CheckDocument(doc).Item1);

                Settings.Default.WorkSpaceDirectory = Path.Combine(folder, "other") + Path.DirectorySeparatorChar;
                Assert.Equal(AccessType.AccessDenied_NotExistInWorksapce, CheckDocument(doc).Item1);
                // Once the workspace is moved away, the read-only document is still reported as
                // OpenedAsReadOnly and not as outside the workspace, so CheckDocument tests
                // read-only before location.
                Assert.Equal(AccessType.AccessDenied_OpenedAsReadOnly, CheckDocument(readOnly).Item1);
            }
            finally
            {
                Settings.Default.WorkSpaceDirectory = workspace;
            }
        }

        [Fact]
        public void UploadSendsNothingWithoutAccessAndBehindItPostsTheSavedFileAndFieldVariables()
        {
            using (var boxes = new Boxes())
            using (var portal = new Portal())
            {
                var doc = OpenFile("upload.docx");
                // At this point only the server ID variable exists.
                addVariable(doc, VariableServerIDs._variable_server_DocumentID.ToString(), "7");
                uploadDocument(doc, true);
                // The predicate is always false, so this pumps for the whole 1000 and gives
                // uploadDocument time to post. No documents folder at the stub then means nothing
                // was sent.
                boxes.Pump(() => false, 1000);
                Assert.False(Directory.Exists(Path.Combine(portal.Data, "documents")));
                addVariable(doc, VariableFieldIDs._variable_field_Title_Fa.ToString(), "عنوان");
                setORAddStaticVariableValue(doc, VariableOptionIDs._variable_option_FootnoteStyle.ToString(), "1", false);

                // The server JSON holds only field variables: the option variable and the server
                // ID are left out, so the single key is the title.
                var config = variablesToJsonServer(doc);
                Assert.Equal(new[] { "_variable_field_Title_Fa" }, config.Select(p => p.Key));
                Assert.Equal("عنوان", (string)config["_variable_field_Title_Fa"]);

                doc.Content.Text = "متن تازه";
                // The document is saved before posting, so the posted file has the new text. The
                // stub stores it as documents/7/document.docx, next to config.json.
                saveDocument(doc);
                var (answer, failure) = Save(boxes, "7", config.ToString(), doc.FullName);
                Assert.Null(failure);
                Assert.Contains("\"status\":\"1\"", answer);
                Assert.StartsWith("متن تازه", portal.Read("documents/7/document.docx"));
                Assert.Contains("عنوان", portal.Read("documents/7/config.json"));
                // A single folder means the stub received only this upload, keyed by id 7.
                Assert.Single(Directory.GetDirectories(Path.Combine(portal.Data, "documents")));

                Portal.Down();
                (answer, failure) = Save(boxes, "7", config.ToString(), doc.FullName);
                // With the server down, the failure callback gets a response with status 503
                // instead of an exception.
                Assert.Equal(HttpStatusCode.ServiceUnavailable, failure.StatusCode);
            }
        }

        [Fact]
        public void DownloadStoresTheServersVariablesOnlyForTheMatchingDocument()
        {
            using (var boxes = new Boxes())
            using (new Portal())
            {
                var doc = OpenFile("download.docx");
                var other = OpenFile("other.docx");
                // Puts a config for id 7 on the stub, which get-document/7 then returns.
                Save(boxes, "7", "{\"_variable_field_Title_Fa\":\"عنوان سرور\"}", doc.FullName);
                setORAddStaticVariableValue(doc, VariableServerIDs._variable_server_DocumentID.ToString(), "7");
                setORAddStaticVariableValue(other, VariableServerIDs._variable_server_DocumentID.ToString(), "8");
                // Marked as unsaved so the assertion below shows the update saved the document.
                doc.Saved = false;

                Assert.True(Wait(boxes, getDocumentServerAndUpdateVariables(doc, "token", "7")));
                Assert.Equal("عنوان سرور", getStaticVariableValue(doc, "_variable_field_Title_Fa"));
                Assert.True(doc.Saved);
                // This document's stored ID is 8, so the answer for id 7 is not applied and the
                // variable lookup gives the [-1] marker.
                Assert.True(Wait(boxes, getDocumentServerAndUpdateVariables(other, "token", "7")));
                Assert.Equal("[-1]", getStaticVariableValue(other, "_variable_field_Title_Fa"));

                Portal.Down();
                HttpResponseMessage failure = null, asyncFailure = null;
                // The synchronous request returns false, and the asynchronous one reports through
                // its callback. Both hand the failure callback a 503.
                Assert.False(Wait(boxes, httpGetRequest(api, "get-document/7", "token", r => { }, f => failure = f)));
                httpAsyncGetRequest(api, "get-document/7", "token", r => { }, f => asyncFailure = f);
                boxes.Pump(() => asyncFailure != null);
                Assert.Equal(HttpStatusCode.ServiceUnavailable, failure.StatusCode);
                Assert.Equal(HttpStatusCode.ServiceUnavailable, asyncFailure.StatusCode);
            }
        }

        [Fact]
        public void ErrorMessageShowsCodeMailAndMobileAndBugReportIsStoredByTheServer()
        {
            // The poem type and mobile settings are changed below, so their old values are kept
            // for finally.
            int poemType = Settings.Default.VirastarSettings_CreatePoemType;
            string mobile = Settings.Default.Mobile;
            using (var boxes = new Boxes())
            using (var portal = new Portal())
            {
                try
                {
                    ShowErrorMessage("خطای سرور آزمایشی", 12, "help@mail.example", "09120000000");
                    // The expected text joins the message, the code line, the mail line and the
                    // mobile line with \n, in that order.
                    Assert.Equal("خطای سرور آزمایشی\nکد خطا: 12\nمورد را به این یارانامه ارسال نموده و توضیحات لازم را ارائه نمایید:\nhelp@mail.example" +
                        "\nمیتوانید مورد را از طریق شماره موبایل 09120000000 با ما در جریان بگذارید", boxes.Texts.Single());

                    sendBugReport((int)ReportTypes.UserReport, "گزارش کاربر");
                    string reports = Path.Combine(portal.Data, "reports");
                    // The report is posted in the background, so the pump waits until the stub has
                    // written a file into its reports folder.
                    boxes.Pump(() => Directory.Exists(reports) && Directory.GetFiles(reports).Any());
                    Assert.Contains("گزارش کاربر", File.ReadAllText(Directory.GetFiles(reports).Single()));

                    Settings.Default.Mobile = "09121111111";
                    Settings.Default.VirastarSettings_CreatePoemType = 1;
                    // With true, the text holds the mobile number and a description of poem type
                    // 1; with false, the mobile is left out.
                    string information = getSettingsInformation(true);
                    Assert.Contains("09121111111", information);
                    Assert.Contains("ساخت شعر با استفاده از Table", information);
                    Assert.DoesNotContain("09121111111", getSettingsInformation(false));
                    Settings.Default.VirastarSettings_CreatePoemType = 5;
                    // A poem type with no description (5) makes getSettingsInformation throw
                    // Exception.
                    Assert.Throws<Exception>(() => getSettingsInformation(true));
                }
                finally
                {
                    Settings.Default.VirastarSettings_CreatePoemType = poemType;
                    Settings.Default.Mobile = mobile;
                }
            }
        }

        [Fact]
        public void UpdateFromServerWritesConfigFieldValuesAndDocumentAge()
        {
            string workspace = Settings.Default.WorkSpaceDirectory;
            using (var boxes = new Boxes())
            using (var portal = new Portal())
            {
                try
                {
                    Settings.Default.WorkSpaceDirectory = folder + Path.DirectorySeparatorChar;
                    // The stub serves this as the document's config. The unknown key must not
                    // become a document variable.
                    File.WriteAllText(Path.Combine(portal.Data, "config.json"), "{\"_variable_field_Author_Fa\":\"نویسنده سرور\",\"unknown\":\"x\"}");
                    // Records map field numbers to values: 14 fills the Persian title cell, 15 the
                    // English one, and document_age fills the age control.
                    File.WriteAllText(Path.Combine(portal.Data, "records.json"), "{\"14\":\"عنوان سرور\",\"15\":\"Server title\",\"document_age\":\"۳ روز\"}");
                    var doc = OpenFile("update.docx");
                    // Offsets follow from these paragraphs: the first word spans 0–7, \r sits at
                    // 7, the next word spans 8–10, the third 11–15 and Table 16–21.
                    doc.Content.Text = "نویسنده\rسن\rجدول\rTable\r";
                    var author = doc.ContentControls.Add(WdContentControlType.wdContentControlText, doc.Range(0, 7));
                    author.Tag = ContentControlNames._field_Author_Fa.ToString();
                    var age = doc.ContentControls.Add(WdContentControlType.wdContentControlText, doc.Range(8, 10));
                    age.Tag = ContentControlNames.documentAge.ToString();
                    // The later table is added first, so the earlier offsets 11–15 still point at
                    // the same text when the second table is added.
                    var english = doc.Tables.Add(doc.Range(16, 21), 1, 1);
                    // The text after the [-n] marker is replaced by the record with number n, and
                    // the marker prefix stays.
                    english.Cell(1, 1).Range.Text = "|_variable_field_Title_En|[-15]old";
                    var table = doc.Tables.Add(doc.Range(11, 15), 1, 1);
                    table.Cell(1, 1).Range.Text = "|_variable_field_Title_Fa|[-14]قدیمی";

                    updateDocument(doc);
                    // The update lands asynchronously, so the pump waits for both controls to show
                    // the server values.
                    boxes.Pump(() => age.Range.Text == "۳ روز" && author.Range.Text == "نویسنده سرور");

                    Assert.Equal("نویسنده سرور", getStaticVariableValue(doc, "_variable_field_Author_Fa"));
                    Assert.False(isStaticVariableExist(doc, "unknown"));
                    Assert.Equal("نویسنده سرور", author.Range.Text);
                    Assert.Equal("|_variable_field_Title_Fa|[-14]عنوان سرور", table.Cell(1, 1).Range.Text);
                    Assert.Equal("|_variable_field_Title_En|[-15]Server title", english.Cell(1, 1).Range.Text);
                    // updateDocument also stores themeColorIndex as "0".
                    Assert.Equal("0", getStaticVariableValue(doc, "themeColorIndex"));
                    Assert.Equal("۳ روز", age.Range.Text);
                    // The stub writes one file into sentences, and it records that the
                    // VBA_replaceContentControlsWithVariableFields step ran.
                    string sentence = File.ReadAllText(Directory.GetFiles(Path.Combine(portal.Data, "sentences")).Single());
                    Assert.Contains("\"VBA_replaceContentControlsWithVariableFields\": \"1\"", sentence);
                }
                finally
                {
                    Settings.Default.WorkSpaceDirectory = workspace;
                }
            }
        }

        [Fact]
        public void ClosingTheLastDocumentHidesTheRibbonAndQuitsWord()
        {
            var first = NewDocument();
            var second = NewDocument();
            Word.AddInList.Add(AddIn);
            // The add-in has to be in AddInList and initialised for closeDocument to change the
            // ribbon and the options.
            initialSettings();

            closeDocument(first, WdSaveOptions.wdDoNotSaveChanges);
            Assert.Equal(1, Word.Documents.Count);
            // After the first close one document is left, and the tab stays visible.
            Assert.True(Ribbon.TabVisible);

            closeDocument(second, WdSaveOptions.wdDoNotSaveChanges);
            Assert.Equal(0, Word.Documents.Count);
            Assert.False(Ribbon.TabVisible);
            Assert.False(Ribbon.ControlsVisible);
            // Closing the last document hides the tab and its controls, and sets the unit to
            // centimetres.
            Assert.Equal(WdMeasurementUnits.wdCentimeters, Word.Options.MeasurementUnit);
        }
    }
}
