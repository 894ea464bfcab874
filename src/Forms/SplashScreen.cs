/*
 * Builds a borderless splash window in code, showing the add-in's name and its assembly version in
 * white on the primary colour. A WinForms timer closes the window once the requested time has
 * passed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorroRio.Forms.NorroRioManager.DocumentManager.View;

namespace NorroRio.Forms
{
    /// <summary>
    /// Shows the add-in's name and version, then closes itself after durationTime milliseconds.
    /// </summary>
    public class SplashScreen : Form
    {
        private readonly System.Windows.Forms.Timer timerClose;

        public SplashScreen(int durationTime)
        {
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font(FontFamily.GenericSansSerif, 20f),
                ForeColor = Color.White,
                Text = "NorroRio\n" + BugReport.AssemblyVersion
            });
            BackColor = ColorsApp.PrimaryColor;
            ClientSize = new Size(400, 200);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;

            // A Timer interval must be positive, so a duration of zero or less becomes 1 ms.
            timerClose = new System.Windows.Forms.Timer { Interval = Math.Max(1, durationTime) };
            timerClose.Tick += (sender, e) =>
            {
                timerClose.Stop();
                Close();
            };
            // The timer starts on Shown, so the duration is counted from the first display and not
            // from construction.
            Shown += (sender, e) => timerClose.Start();
            Disposed += (sender, e) => timerClose.Dispose();
        }
    }
}
