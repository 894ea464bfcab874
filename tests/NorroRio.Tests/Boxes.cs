using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace NorroRio.Tests
{
    /// <summary>
    /// Answers the modal boxes shown on the test's thread while it lives, keeping their texts.
    /// </summary>
    public sealed class Boxes : IDisposable
    {
        private readonly Timer timer = new Timer { Interval = 50 };
        private readonly Func<string, DialogResult> answer;
        public readonly List<string> Texts = new List<string>();

        public Boxes(DialogResult answer = DialogResult.OK) : this(text => answer) { }

        public Boxes(Func<string, DialogResult> answer)
        {
            this.answer = answer;
            timer.Tick += (s, e) => AnswerOpenBoxes();
            timer.Start();
        }

        private void AnswerOpenBoxes()
        {
            foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.GetType().Name == "MessageBoxForm").ToList())
            {
                var text = (string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) ?? form.Text;
                Texts.Add(text);
                form.DialogResult = answer(text);
            }
        }

        /// <summary>Lets the boxes and queued work of the thread run until done holds or the time is up.</summary>
        public void Pump(Func<bool> done, int milliseconds = 15000)
        {
            var until = DateTime.Now.AddMilliseconds(milliseconds);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
