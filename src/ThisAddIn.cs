/*
 * Hooks the add-in's Startup and Shutdown events to handlers that call DedicatedFunctions in a
 * fixed order. Startup shows a splash screen, runs initialSettings, sets accessedInStartup, then
 * runs InitializeOpenXml, checkingFonts and checkPersianKeyboardLayout, and last awaits
 * checkingUpdate. Shutdown runs restoreInitialSettings. The fields are internal flags and Word
 * option values held on the add-in instance.
 */
using System;
using Microsoft.Office.Interop.Word;

namespace NorroRio
{
    public partial class ThisAddIn
    {
        internal bool accessedInOpen = false, accessedInStartup = false, setInitialSettings = false;
        internal bool CaptionsReferSettingsFormVisible = false;
        internal WdMeasurementUnits previousMeasurementUnits;
        internal WdAraSpeller previousAraSpeller;
        internal WdArabicNumeral previousArabicNumeral;
        internal WdDocumentViewDirection previousDocumentViewDirection;
        internal WdAlertLevel previousDisplayAlerts;
        internal static int ThemeColorIndex = 0;

        /// <summary>
        /// The handler is async void to fit the event, and checkingUpdate is awaited last, so every
        /// synchronous step has finished before Startup returns control at that await.
        /// </summary>
        private async void ThisAddIn_Startup(object sender, EventArgs e)
        {
            DedicatedFunctions.showSplashScreen();
            DedicatedFunctions.initialSettings();
            accessedInStartup = true;
            DedicatedFunctions.InitializeOpenXml();
            DedicatedFunctions.checkingFonts();
            DedicatedFunctions.checkPersianKeyboardLayout();
            await DedicatedFunctions.checkingUpdate();
        }

        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            DedicatedFunctions.restoreInitialSettings();
        }

        private void InternalStartup()
        {
            Startup += ThisAddIn_Startup;
            Shutdown += ThisAddIn_Shutdown;
        }
    }
}
