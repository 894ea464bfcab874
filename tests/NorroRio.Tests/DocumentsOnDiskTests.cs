/*
 * Builds a small .docx with the OpenXml SDK in a temp folder for each test and checks the add-in's
 * readers against the file. The package holds a content control tagged Title, one document
 * variable whose name and value go through EncryptString, and one custom property. The readers
 * return the plain variable value, a control's text by its tag, the body text and the custom
 * properties. Missing entries return null or a not-found message, and a file held open for writing
 * can still be read through the stream reader. InitializeOpenXml shows no message for an
 * unreadable package, but reports a workspace folder that does not exist.
 */
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.VariantTypes;
using DocumentFormat.OpenXml.Wordprocessing;
using CP = DocumentFormat.OpenXml.CustomProperties;
using Xunit;
using static NorroRio.DedicatedFunctions;

namespace NorroRio.Tests
{
    /// <summary>The add-in reads documents on disk with OpenXml, not through Word.</summary>
    public class DocumentsOnDiskTests : AddInTest, IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own GUID-named
        /// folder.
        /// </summary>
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "norrorio-" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// This hides the base Dispose. It runs the base cleanup first, then deletes the folder and
        /// everything the test wrote into it.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// The variable is written with EncryptString so that GetVariables has to decrypt it before
        /// the plain "عنوان" can match. The custom property uses the standard custom-properties
        /// FormatId, and custom property ids start at 2.
        /// </summary>
        private string Thesis()
        {
            var path = Path.Combine(dir, "thesis.docx");
            using (var document = WordprocessingDocument.Create(path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                var main = document.AddMainDocumentPart();
                main.Document = new Document(new Body(new SdtBlock(new SdtProperties(new Tag { Val = "Title" }),
                    new SdtContentBlock(new Paragraph(new Run(new Text("عنوان پایان نامه"))))), new Paragraph(new Run(new Text("متن")))));
                main.AddNewPart<DocumentSettingsPart>().Settings = new Settings(new DocumentVariables(new DocumentVariable
                    { Name = EncryptString("_variable_field_Title_Fa"), Val = EncryptString("عنوان") }));
                document.AddCustomFilePropertiesPart().Properties = new CP.Properties(new CP.CustomDocumentProperty(new VTLPWSTR("1"))
                    { FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}", PropertyId = 2, Name = "Section_Break_OddPage" });
            }
            return path;
        }

        [Fact]
        public void VariablesContentControlsAndPropertiesAreReadFromTheFile()
        {
            var path = Thesis();
            using (var document = WordprocessingDocument.Open(path, false))
            {
                Assert.Equal("عنوان", GetVariableValue("_variable_field_Title_Fa", GetVariables(document)));
                Assert.Equal("عنوان پایان نامه", GetContentControlByTag("Title", GetContentControls(document)));
            }
            // InnerText joins the text of every run without separators, so the control's text and
            // the next paragraph run together.
            Assert.Equal("عنوان پایان نامهمتن", GetBodyPart(path).InnerText);
            Assert.Equal("Section_Break_OddPage", GetCustomProperties(path).Elements<CP.CustomDocumentProperty>().Single().Name);
        }

        [Fact]
        public void MissingEntriesAndAFileOpenForWritingAreHandled()
        {
            var path = Thesis();
            using (var document = WordprocessingDocument.Open(path, false))
            {
                // On the OpenXml side a missing variable gives null, unlike the "[-1]" string
                // returned by the Word-side getter.
                Assert.Null(GetVariableValue("_variable_field_Author_Fa", GetVariables(document)));
                Assert.Equal("محتوا یافت نشد!", GetContentControlByTag("Abstract", GetContentControls(document)));
            }

            // Word holds the document open for writing.
            using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.Read))
                Assert.Equal("Section_Break_OddPage", GetCustomPropertiesWithStream(path).Elements<CP.CustomDocumentProperty>().Single().Name);

            // Settings.Default is shared by the whole process, so the workspace path is saved here
            // and restored in finally, even when an assert fails.
            var workspace = Properties.Settings.Default.WorkSpaceDirectory;
            try
            {
                // A file with a .docx name that is not a zip package, to show that a single bad
                // document does not raise a message.
                File.WriteAllText(Path.Combine(dir, "broken.docx"), "not a package");
                Properties.Settings.Default.WorkSpaceDirectory = dir + "/";
                using (var boxes = new Boxes())
                {
                    // The workspace exists and holds only the broken file, so initialization
                    // completes without showing any message box.
                    InitializeOpenXml();
                    Assert.Empty(boxes.Texts);
                    Properties.Settings.Default.WorkSpaceDirectory = dir + "/missing/";
                    // Pointing the workspace at a folder that does not exist makes initialization
                    // catch the error and show exactly one message with the error text appended.
                    InitializeOpenXml();
                    Assert.StartsWith("خطای غیر منتظره ای در مقدار دهی اولیه به وجود آمده\nپیغام خطا:\n", boxes.Texts.Single());
                }
            }
            finally
            {
                Properties.Settings.Default.WorkSpaceDirectory = workspace;
            }
        }
    }
}
