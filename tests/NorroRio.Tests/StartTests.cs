/*
 * Loads the add-in into Word and checks the options it sets at start-up: millimetres, Arabic
 * speller and numerals, and right-to-left view. It also checks that the start-up update check
 * reports the missing server through the message loop. A second initialSettings call must not
 * override a unit changed by hand, and Word.Quit must set the left-to-right, centimetre options.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using NorroRio.Properties;
using Xunit;

namespace NorroRio.Tests
{
    public class StartTests : AddInTest
    {
        [Fact]
        public void StartSetsWordOptionsOnceAndShutdownRestoresThem()
        {
            string workspace = Settings.Default.WorkSpaceDirectory;
            // The workspace points at the temp path for this test, and the old value is restored
            // in finally.
            Settings.Default.WorkSpaceDirectory = Path.GetTempPath();
            try
            {
                // Dialogs are answered No while the add-in loads.
                using (var boxes = new Boxes(DialogResult.No))
                {
                    Word.Load(AddIn);
                    Assert.Equal(WdMeasurementUnits.wdMillimeters, Word.Options.MeasurementUnit);
                    Assert.Equal(WdAraSpeller.wdBoth, Word.Options.ArabicMode);
                    Assert.Equal(WdArabicNumeral.wdNumeralContext, Word.Options.ArabicNumeral);
                    Assert.Equal(WdDocumentViewDirection.wdDocumentViewRtl, Word.Options.DocumentViewDirection);
                    Assert.True(AddIn.accessedInStartup);

                    // the update check answers later, on the thread's message loop: with no server
                    // it reports the connection problem
                    boxes.Pump(() => boxes.Texts.Any(t => t.StartsWith("در برقراری ارتباط با سرور")));
                    Assert.Contains(boxes.Texts, t => t.StartsWith("در برقراری ارتباط با سرور"));
                }

                // The unit is changed by hand, and calling initialSettings again keeps inches, so
                // start-up options are applied only once.
                Word.Options.MeasurementUnit = WdMeasurementUnits.wdInches;
                DedicatedFunctions.initialSettings();
                Assert.Equal(WdMeasurementUnits.wdInches, Word.Options.MeasurementUnit);

                Word.Quit();
                // Quit sets these fixed values, not the inches chosen above.
                Assert.Equal(WdMeasurementUnits.wdCentimeters, Word.Options.MeasurementUnit);
                Assert.Equal(WdAraSpeller.wdNone, Word.Options.ArabicMode);
                Assert.Equal(WdArabicNumeral.wdNumeralArabic, Word.Options.ArabicNumeral);
                Assert.Equal(WdDocumentViewDirection.wdDocumentViewLtr, Word.Options.DocumentViewDirection);
            }
            finally
            {
                Settings.Default.WorkSpaceDirectory = workspace;
            }
        }
    }
}
