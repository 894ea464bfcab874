using System.Windows.Forms;
using Microsoft.Office.Interop.Word;

namespace NorroRio.TaskPanes.CrossReference
{
    /// <summary>
    /// The cross-reference task pane ("ارجاع دادن"): hosts the list of the document's reference targets
    /// </summary>
    internal class CrossReferenceTaskPane : UserControl
    {
        internal CrossReferenceControl crossReferenceControl;

        internal CrossReferenceTaskPane(Document doc)
        {
            crossReferenceControl = new CrossReferenceControl(doc) { Dock = DockStyle.Fill };
            Controls.Add(crossReferenceControl);
            RightToLeft = RightToLeft.Yes;
        }
    }

    /// <summary>
    /// Lists the captions of the document that a cross reference can point at, by caption label
    /// </summary>
    internal class CrossReferenceControl : UserControl
    {
        private readonly Document doc;
        internal readonly ListBox listBoxReferences = new ListBox { Dock = DockStyle.Fill };

        internal CrossReferenceControl(Document doc)
        {
            this.doc = doc;
            Controls.Add(listBoxReferences);
            RefreshList();
        }

        internal void RefreshList()
        {
            listBoxReferences.Items.Clear();
            bool accessGranted = DedicatedFunctions.hasAccess(doc) == DedicatedFunctions.AccessType.AccessGranted;
            foreach (string label in DedicatedFunctions.getCaptionLabels(doc, accessGranted))
                foreach (object item in (System.Array)doc.GetCrossReferenceItems(label)) listBoxReferences.Items.Add(item);
        }
    }
}
