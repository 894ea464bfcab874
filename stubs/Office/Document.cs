// Stand-in for Microsoft Word (the host): the application, its documents and windows, options,
// document variables, styles, undo records and dialogs, written for NorroRio's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Core;
using Microsoft.Office.Tools;

namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        internal readonly List<Document> DocumentList = new List<Document>();
        internal readonly List<AddInBase> AddInList = new List<AddInBase>();
        internal Document Active;
        private int keyboard = 1033;

        public Application() => Documents = new Documents(this);

        /// <summary>Loads an add-in as Word does at its start: Word raises the add-in's Startup.</summary>
        public void Load(AddInBase addIn)
        {
            AddInList.Add(addIn);
            addIn.RaiseStartup();
        }

        public Documents Documents { get; }
        public Document ActiveDocument => Active ?? throw Errors.Com("This command is not available because no document is open.", -2146824040);
        public Options Options { get; } = new Options();
        public WdAlertLevel DisplayAlerts { get; set; } = WdAlertLevel.wdAlertsAll;
        public bool DisplayScreenTips { get; set; }
        public bool ScreenUpdating { get; set; } = true;
        public UndoRecord UndoRecord { get; } = new UndoRecord();
        public SmartArtColors SmartArtColors { get; } = new SmartArtColors();
        public Dialogs Dialogs { get; } = new Dialogs();
        public CaptionLabels CaptionLabels { get; } = new CaptionLabels();
        public AddIns AddIns { get; } = new AddIns();
        public COMAddIns COMAddIns { get; } = new COMAddIns();
        public System System { get; } = new System();
        /// <summary>
        /// Path, Version and Build come from this assembly, whereas Word reports its own install
        /// folder, version and build number.
        /// </summary>
        public string Path => global::System.IO.Path.GetDirectoryName(typeof(Application).Assembly.Location);
        public string Version => typeof(Application).Assembly.GetName().Version.ToString(2);
        public string Build => typeof(Application).Assembly.GetName().Version.ToString();

        /// <summary>Switches the keyboard to the language given (0 keeps it) and returns the one in use.</summary>
        public int Keyboard(int LangId = 0)
        {
            if (LangId != 0) keyboard = LangId;
            return keyboard;
        }

        public float CentimetersToPoints(float Centimeters) => Centimeters * 72f / 2.54f;
        public float MillimetersToPoints(float Millimeters) => Millimeters * 72f / 25.4f;
        public float InchesToPoints(float Inches) => Inches * 72f;
        public float PointsToInches(float Points) => Points / 72f;

        /// <summary>Closes every document and raises the Shutdown of the loaded add-ins.</summary>
        public void Quit(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
        {
            foreach (var doc in DocumentList.ToList()) doc.Close(SaveChanges);
            foreach (var addIn in AddInList.ToList()) addIn.RaiseShutdown();
            AddInList.Clear();
        }
    }

    public class Documents : IEnumerable
    {
        private readonly Application app;
        internal Documents(Application app) => this.app = app;
        public int Count => app.DocumentList.Count;

        /// <summary>
        /// Template, NewTemplate, DocumentType and Visible are ignored, so the new document is
        /// always blank; Word bases it on the template given.
        /// </summary>
        public Document Add(object Template = null, object NewTemplate = null, object DocumentType = null, object Visible = null)
            => new Document(app, null, false);

        /// <summary>Opens a file saved by this stand-in (its text), or names a new document after the file.</summary>
        public Document Open(object FileName, object ConfirmConversions = null, object ReadOnly = null)
        {
            // A missing file gives an empty document named after it, and only plain text is read
            // back; Word raises an error for a missing file and reads its own document formats.
            var doc = new Document(app, global::System.IO.Path.GetFullPath((string)FileName), ReadOnly is bool r && r);
            if (File.Exists(doc.FullName))
            {
                try
                {
                    var text = File.ReadAllText(doc.FullName);
                    if (!text.Contains('\0')) doc.Content.Text = text.EndsWith("\r") ? text.Substring(0, text.Length - 1) : text;
                }
                catch (IOException) { }
            }
            doc.Saved = true;
            return doc;
        }

        public IEnumerator GetEnumerator() => app.DocumentList.ToList().GetEnumerator();
    }

    public class Options
    {
        public WdMeasurementUnits MeasurementUnit { get; set; } = WdMeasurementUnits.wdCentimeters;
        public WdAraSpeller ArabicMode { get; set; } = WdAraSpeller.wdNone;
        public WdArabicNumeral ArabicNumeral { get; set; } = WdArabicNumeral.wdNumeralArabic;
        public WdDocumentViewDirection DocumentViewDirection { get; set; } = WdDocumentViewDirection.wdDocumentViewLtr;
    }

    /// <summary>Groups edits under one name; a record started inside another is part of it.</summary>
    public class UndoRecord
    {
        internal readonly List<string> Records = new List<string>();
        private int level;
        public bool IsRecordingCustomRecord => level > 0;
        public string CustomRecordName { get; private set; } = "";

        public void StartCustomRecord(string Name = "")
        {
            if (level++ == 0) CustomRecordName = Name;
        }

        public void EndCustomRecord()
        {
            if (level == 0) return;
            if (--level == 0)
            {
                Records.Add(CustomRecordName);
                CustomRecordName = "";
            }
        }
    }

    public class Dialog
    {
        /// <summary>What the person answering the dialog does; no one answers it here unless a test does.</summary>
        internal Action<Dialog> Answer;
        internal int ShowCount;
        internal Dialog(WdWordDialog type) => Type = type;
        public WdWordDialog Type { get; }
        public object ReferenceType { get; set; }
        public object InsertAsHyperlink { get; set; }

        /// <summary>
        /// Nothing is shown and TimeOut is ignored: the result is 0 without an Answer and -1 with
        /// one, whereas Word displays the dialog and returns the button chosen, -1 for OK and 0 for
        /// Cancel.
        /// </summary>
        public int Show(object TimeOut = null)
        {
            ShowCount++;
            Answer?.Invoke(this);
            return Answer == null ? 0 : -1;
        }
    }

    public class Dialogs
    {
        private readonly Dictionary<WdWordDialog, Dialog> items = new Dictionary<WdWordDialog, Dialog>();
        public Dialog this[WdWordDialog index] => items.TryGetValue(index, out var d) ? d : items[index] = new Dialog(index);
    }

    public class AddIn
    {
        public string Name { get; set; }
    }

    public class AddIns : IEnumerable
    {
        internal readonly List<AddIn> Items = new List<AddIn>();
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    /// <summary>The screen Word runs on.</summary>
    public class System
    {
        public int HorizontalResolution => global::System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
        public int VerticalResolution => global::System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
    }

    public class Template
    {
        internal Template(string fullName) => FullName = fullName;
        public string FullName { get; }
    }

    public class Variable
    {
        internal Variable(string name, string value)
        {
            Name = name;
            Value = value;
        }
        public string Name { get; }
        public string Value { get; set; }
    }

    public class Variables : IEnumerable
    {
        internal readonly List<Variable> Items = new List<Variable>();
        public int Count => Items.Count;

        public Variable Add(string Name, object Value = null)
        {
            if (Items.Any(v => v.Name == Name)) throw Errors.Com("This variable already exists.", -2146822399);
            var variable = new Variable(Name, Value?.ToString() ?? "");
            Items.Add(variable);
            return variable;
        }

        public Variable this[object Index] => Index is int i ? Items[i - 1]
            : Items.FirstOrDefault(v => v.Name == (string)Index) ?? throw Errors.Com("The requested member of the collection does not exist.", -2146822347);

        public IEnumerator GetEnumerator() => Items.ToList().GetEnumerator();
    }

    public class Style
    {
        private readonly Props font = new Props(), paragraph = new Props();
        internal Style(string name) => NameLocal = name;
        public string NameLocal { get; set; }
        public Font Font => new Font(font.Get, (key, value) => font[key] = value);
        public ParagraphFormat ParagraphFormat => new ParagraphFormat(paragraph.Get, (key, value) => paragraph[key] = value);
        public override string ToString() => NameLocal;
    }

    public class Styles : IEnumerable
    {
        private readonly List<Style> items;

        internal Styles() => items = Enum.GetNames(typeof(WdBuiltinStyle)).Select(n => new Style(BuiltinName(n))).ToList();

        /// <summary>"wdStyleHeading1" is "Heading 1", "wdStyleTOC1" is "TOC 1".</summary>
        private static string BuiltinName(string enumName) =>
            Regex.Replace(enumName.Substring("wdStyle".Length), "(?<=[a-z])(?=[A-Z0-9])|(?<=[A-Z])(?=[0-9])", " ");

        public Style this[object Index]
        {
            get
            {
                if (Index is Style style) return style;
                string name = Index is WdBuiltinStyle builtin ? BuiltinName(builtin.ToString()) : Index as string;
                return items.FirstOrDefault(s => string.Equals(s.NameLocal, name, StringComparison.OrdinalIgnoreCase))
                    ?? throw Errors.Com("The requested member of the collection does not exist.", -2146822347);
            }
        }

        /// <summary>
        /// Type is ignored here; Word uses it to make a paragraph, character, table or list style.
        /// </summary>
        public Style Add(string Name, object Type = null)
        {
            var style = new Style(Name);
            items.Add(style);
            return style;
        }

        public IEnumerator GetEnumerator() => items.ToList().GetEnumerator();
    }

    public class View
    {
        public WdSpecialPane SplitSpecial { get; set; } = WdSpecialPane.wdPaneNone;
        public WdViewType Type { get; set; } = WdViewType.wdPrintView;
    }

    public class Pane
    {
        private readonly Window window;
        internal Pane(Window window) => this.window = window;
        public View View => window.View;
        public void Close() => window.View.SplitSpecial = WdSpecialPane.wdPaneNone;
    }

    public class Panes
    {
        private readonly Window window;
        internal Panes(Window window) => this.window = window;
        public int Count => window.View.SplitSpecial == WdSpecialPane.wdPaneNone ? 1 : 2;
        /// <summary>
        /// Every index up to Count, zero and negatives included, gives a pane over the same window,
        /// whereas in Word panes are distinct and indexed from 1.
        /// </summary>
        public Pane this[int index] => index <= Count ? new Pane(window) : throw Errors.Com("The requested member of the collection does not exist.");
    }

    public class Window
    {
        internal bool Closed;
        internal Range ScrolledTo;
        internal Window(Document document)
        {
            Document = document;
            Selection = new Selection(new Range(document.MainStory, 0, 0));
            Panes = new Panes(this);
        }
        public Document Document { get; }
        public Selection Selection { get; }
        public View View { get; } = new View();
        public Panes Panes { get; }
        public Pane ActivePane => new Pane(this);
        public void ScrollIntoView(object obj, ref object Start) => ScrollIntoView(obj, Start);
        /// <summary>
        /// Start is ignored and nothing scrolls; only the range is recorded, whereas Word scrolls
        /// the window to show it.
        /// </summary>
        public void ScrollIntoView(object obj, object Start = null) => ScrolledTo = obj as Range;
    }
}
