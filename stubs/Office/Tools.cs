// Stand-in for Microsoft Word (the host): the part of the VSTO runtime (Microsoft.Office.Tools)
// that NorroRio uses: the add-in base that Word starts and stops, and custom task panes tied to
// document windows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.Office.Tools
{
    /// <summary>The base of an add-in: Word raises Startup when it loads it and Shutdown when it quits.</summary>
    public abstract class AddInBase
    {
        public event EventHandler Startup;
        public event EventHandler Shutdown;
        public CustomTaskPaneCollection CustomTaskPanes { get; } = new CustomTaskPaneCollection();

        internal void RaiseStartup() => Startup?.Invoke(this, EventArgs.Empty);
        internal void RaiseShutdown() => Shutdown?.Invoke(this, EventArgs.Empty);
    }

    public class CustomTaskPane
    {
        private readonly object window;
        internal CustomTaskPane(UserControl control, string title, object window)
        {
            Control = control;
            Title = title;
            this.window = window;
        }
        public UserControl Control { get; }
        public string Title { get; }
        public bool Visible { get; set; }
        /// <summary>The document window the pane belongs to; null once that window has closed.</summary>
        public object Window => window is Interop.Word.Window w && w.Closed ? null : window;
    }

    public class CustomTaskPaneCollection : IEnumerable
    {
        private readonly List<CustomTaskPane> items = new List<CustomTaskPane>();
        public int Count => items.Count;
        public CustomTaskPane Add(UserControl control, string title, object window)
        {
            var pane = new CustomTaskPane(control, title, window);
            items.Add(pane);
            return pane;
        }
        public bool Remove(CustomTaskPane pane) => items.Remove(pane);
        public IEnumerator GetEnumerator() => items.ToList().GetEnumerator();
    }
}
