using System;
using System.Drawing;
using System.Windows.Forms;

namespace NorroRio.Forms
{
    /// <summary>
    /// Shows a working message while a text correction runs; the correction closes it with
    /// closeForm from any thread.
    /// </summary>
    public class LoadingForm : Form
    {
        private readonly Label labelMessage;
        private readonly System.Windows.Forms.Timer timerClose;

        /// <summary>
        /// The text the form shows.
        /// </summary>
        public string MessageText => labelMessage.Text;

        public LoadingForm()
        {
            labelMessage = new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Text = "در حال اصلاح متن، لطفا صبر کنید..."
            };
            timerClose = new System.Windows.Forms.Timer { Interval = 1500 };
            timerClose.Tick += (sender, e) =>
            {
                timerClose.Stop();
                Close();
            };
            Disposed += (sender, e) => timerClose.Dispose();

            Controls.Add(labelMessage);
            ClientSize = new Size(320, 90);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            RightToLeft = RightToLeft.Yes;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "NorroRio";
            TopMost = true;
        }

        /// <summary>
        /// Ends the working message: with showResult the form shows how many corrections were
        /// made and, when it is on screen, closes a moment later so it can be read; otherwise it
        /// closes at once.
        /// </summary>
        public void closeForm(int count, bool showResult)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                Invoke(new Action(() => closeForm(count, showResult)));
                return;
            }
            if (showResult)
            {
                labelMessage.Text = count + " مورد اصلاح شد";
            }
            if (showResult && Visible)
            {
                timerClose.Start();
            }
            else
            {
                Close();
            }
        }
    }
}
