using System;
using System.Diagnostics;
using Microsoft.Office.Interop.Word;

namespace NorroRio.Examples.WordHost
{
    /// <summary>
    /// What Word does for the add-in: it creates ThisAddIn with its Application and raises Startup,
    /// opens a document (the path given, or a new one), stays idle a moment so the add-in's pending
    /// work runs, and raises Shutdown when it quits.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            var word = new Application();
            word.Load(new ThisAddIn(word));
            Document doc = args.Length > 0 ? word.Documents.Open(args[0]) : word.Documents.Add();
            Console.WriteLine("Word opened " + doc.FullName + "; measurement unit " + word.Options.MeasurementUnit +
                ", view " + word.Options.DocumentViewDirection);

            var idle = Stopwatch.StartNew();
            while (idle.ElapsedMilliseconds < 3000)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }

            word.Quit(WdSaveOptions.wdDoNotSaveChanges);
            Console.WriteLine("Word quit; measurement unit " + word.Options.MeasurementUnit +
                ", view " + word.Options.DocumentViewDirection);
        }
    }
}
