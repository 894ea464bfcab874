namespace NorroRio
{
    /// <summary>
    /// The part of the add-in that joins it to its host: Word creates ThisAddIn with its
    /// Application, and the add-in is reached through Globals.ThisAddIn.
    /// </summary>
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddInBase
    {
        internal Microsoft.Office.Interop.Word.Application Application;

        public ThisAddIn(Microsoft.Office.Interop.Word.Application application)
        {
            Application = application;
            Globals.ThisAddIn = this;
            InternalStartup();
        }
    }

    internal sealed partial class Globals
    {
        internal static ThisAddIn ThisAddIn { get; set; }
    }
}
