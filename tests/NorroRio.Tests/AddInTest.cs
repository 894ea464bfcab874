using System;
using Microsoft.Office.Interop.Word;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorroRio.Tests
{
    /// <summary>
    /// A Word stand-in with the add-in joined to it as the host joins it (ThisAddIn, reached through Globals).
    /// </summary>
    public abstract class AddInTest : IDisposable
    {
        protected readonly Application Word = new Application();
        internal readonly ThisAddIn AddIn;

        protected AddInTest() => AddIn = new ThisAddIn(Word);

        /// <summary>A new document holding text; the selection is at its start.</summary>
        protected Document NewDocument(string text = "")
        {
            var doc = Word.Documents.Add();
            if (text != "") doc.Range(0, 0).Text = text;
            doc.Range(0, 0).Select();
            return doc;
        }

        public void Dispose()
        {
            foreach (Document doc in Word.Documents) doc.Close(WdSaveOptions.wdDoNotSaveChanges);
        }
    }
}
