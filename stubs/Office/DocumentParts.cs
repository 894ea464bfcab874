// Stand-in for Microsoft Word (the host): a document and what it holds: sections with their page
// setup and headers/footers, content controls, bookmarks, fields and captions, footnotes, tables,
// tables of contents and figures, and the bibliography.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Word
{
    public class Document
    {
        private static int created;
        private readonly List<Section> sections = new List<Section>();
        private Template attached;
        private FileStream templateFile;
        internal readonly Story MainStory;
        internal readonly List<ContentControl> ContentControls_ = new List<ContentControl>();
        internal readonly List<Table> Tables_ = new List<Table>();
        internal readonly List<Shape> Shapes_ = new List<Shape>();
        internal readonly List<InlineShape> InlineShapes_ = new List<InlineShape>();
        internal readonly List<Field> Fields_ = new List<Field>();
        internal readonly List<OMath> OMaths_ = new List<OMath>();
        internal bool InPrintPreview;

        internal Document(Application app, string fullName, bool readOnly)
        {
            Application = app;
            FullName = fullName ?? "Document" + ++created;
            ReadOnly = readOnly;
            MainStory = new Story(this, WdStoryType.wdMainTextStory);
            sections.Add(new Section(this, new PageSetup()));
            ActiveWindow = new Window(this);
            Footnotes = new Footnotes(this);
            Bookmarks = new Bookmarks(this);
            app.DocumentList.Add(this);
            app.Active = this;
        }

        internal IEnumerable<ContentControl> ContentControlList => Live(ContentControls_, cc => cc.Anchor);
        internal IEnumerable<Table> TableList => Live(Tables_, t => t.Anchor);
        internal IEnumerable<Shape> ShapeList => Live(Shapes_, s => s.Anchor);
        internal IEnumerable<Field> FieldList => Live(Fields_, f => f.Result);

        private static List<T> Live<T>(List<T> items, Func<T, Range> anchor)
        {
            items.RemoveAll(item => anchor(item).Removed);
            return items.OrderBy(item => anchor(item).Start).ToList();
        }

        public Application Application { get; }
        public Window ActiveWindow { get; }
        public string FullName { get; }
        public string Path => global::System.IO.Path.GetDirectoryName(FullName) ?? "";
        public bool ReadOnly { get; }
        public bool Saved { get; set; }
        public bool EmbedTrueTypeFonts { get; set; }
        public bool SaveSubsetFonts { get; set; }
        public bool DoNotEmbedSystemFonts { get; set; }
        public Styles Styles { get; } = new Styles();
        public Variables Variables { get; } = new Variables();
        public Bookmarks Bookmarks { get; }
        public Footnotes Footnotes { get; }
        public FootnoteOptions FootnoteOptions { get; } = new FootnoteOptions();
        public EndnoteOptions EndnoteOptions { get; } = new EndnoteOptions();
        public Indexes Indexes { get; } = new Indexes();
        public TablesOfContents TablesOfContents { get; } = new TablesOfContents();
        public TablesOfFigures TablesOfFigures { get; } = new TablesOfFigures();
        public Bibliography Bibliography { get; } = new Bibliography();
        public Range Content => new Range(MainStory, 0, MainStory.Length);
        public Range Range(object Start = null, object End = null) => new Range(MainStory, Start as int? ?? 0, End as int? ?? MainStory.Length);
        public Sections Sections => new Sections(SectionList());
        public PageSetup PageSetup => SectionList()[0].PageSetup;
        public StoryRanges StoryRanges => new StoryRanges(this);
        public ContentControls ContentControls => new ContentControls(this, ContentControlList.ToList());
        public ContentControls SelectContentControlsByTag(string Tag) => new ContentControls(this, ContentControlList.Where(cc => cc.Tag == Tag).ToList());
        public Fields Fields => new Fields(FieldList.ToList());
        public Tables Tables => new Tables(this, TableList.ToList());
        public Shapes Shapes => new Shapes(this);
        /// <summary>The caption paragraphs of a caption label, as a cross reference lists them.</summary>
        /// <summary>A one-based array of the captions' paragraph texts, as Word hands it back.</summary>
        public object GetCrossReferenceItems(object ReferenceType)
        {
            // Only a caption label given as a string is matched; Word also takes WdReferenceType
            // values and lists headings, bookmarks, footnotes and other items for them.
            var items = FieldList.Where(f => f.Label == (string)ReferenceType && f.Result.Story == MainStory)
                .Select(f => f.Result.Paragraphs[1].Range.Text.TrimEnd('\r')).ToArray();
            var array = Array.CreateInstance(typeof(string), new[] { items.Length }, new[] { 1 });
            Array.Copy(items, 0, array, 1, items.Length);
            return array;
        }
        /// <summary>
        /// Only a flag changes here; Word switches the window to its print preview.
        /// </summary>
        public void PrintPreview() => InPrintPreview = true;
        public void ClosePrintPreview() => InPrintPreview = false;
        /// <summary>
        /// With no template attached, Normal.dotm is placed in the assembly's folder, whereas
        /// Word's Normal template sits in the user's templates folder.
        /// </summary>
        public object get_AttachedTemplate() => attached ?? new Template(global::System.IO.Path.Combine(Application.Path, "Normal.dotm"));

        public void set_AttachedTemplate(ref object Template)
        {
            var name = Template as string;
            attached = string.IsNullOrEmpty(name) ? null : new Template(name);
            // Word keeps an attached template's file open: others may read it but not overwrite it.
            templateFile?.Dispose();
            templateFile = attached != null && File.Exists(name) ? new FileStream(name, FileMode.Open, FileAccess.Read, FileShare.Read) : null;
        }

        /// <summary>Writes the main text to the document's file.</summary>
        public void Save()
        {
            if (Path == "") throw Errors.Com("This document has not been saved yet: it has no file.", -2146823683);
            // Only the main story's text goes to the file, as plain text; Word also saves headers,
            // footnotes, formatting and the rest in its document format.
            File.WriteAllText(FullName, MainStory.Text);
            Saved = true;
        }

        public void Close(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
        {
            // Only wdSaveChanges saves; any other value, or none, closes without asking, whereas
            // Word by default prompts when there are unsaved changes.
            if (SaveChanges is WdSaveOptions save && save == WdSaveOptions.wdSaveChanges) Save();
            Application.DocumentList.Remove(this);
            templateFile?.Dispose();
            ActiveWindow.Closed = true;
            if (Application.Active == this) Application.Active = Application.DocumentList.LastOrDefault();
        }

        /// <summary>Refuses edits that Word refuses: inside a locked content control, a line break in a one-line text control, or removing a locked control.</summary>
        internal void CheckEdit(Story story, int start, int end, string text)
        {
            foreach (var cc in ContentControlList.Where(c => c.Anchor.Story == story))
            {
                int s = cc.Anchor.Start, e = cc.Anchor.End;
                bool inside = start >= s && end <= e && !(start == end && e > s && (start == s || start == e));
                if (inside && cc.LockContents)
                    throw Errors.Com("The contents of this content control cannot be edited.", -2146822164);
                if (inside && cc.Type == WdContentControlType.wdContentControlText && !cc.MultiLine && (text.Contains('\r') || text.Contains('\n')))
                    throw Errors.Com("A plain text content control holds one line.", -2146822164);
                if (end > start && start <= s && e <= end && (start < s || e < end) && cc.LockContentControl)
                    throw Errors.Com("This content control cannot be deleted.", -2146822164);
            }
        }

        internal List<Section> SectionList()
        {
            sections.RemoveAll(s => s.EndBreak != null && s.EndBreak.Removed);
            return sections.OrderBy(s => s.EndBreak?.Start ?? int.MaxValue).ToList();
        }

        /// <summary>A new section ends at the break; it takes the settings and headers of the section it splits.</summary>
        internal void AddSectionBreak(Range breakChar, WdBreakType type)
        {
            var old = SectionList().First(s => s.EndBreak == null || s.EndBreak.Start > breakChar.Start);
            var added = new Section(this, old.PageSetup.Copy()) { EndBreak = breakChar, BreakType = type };
            added.Headers = old.Headers;
            added.Footers = old.Footers;
            added.Headers.Owner = added.Footers.Owner = added;
            old.Headers = new HeadersFooters(old, true);
            old.Footers = new HeadersFooters(old, false);
            sections.Add(added);
        }

        internal Range StoryRange(WdStoryType type)
        {
            Story story = null;
            if (type == WdStoryType.wdMainTextStory) story = MainStory;
            else if (type == WdStoryType.wdFootnotesStory && Footnotes.Count > 0) story = Footnotes.Story;
            else if (type == WdStoryType.wdTextFrameStory) story = ShapeList.Select(s => s.TextFrame.Story).FirstOrDefault(st => st.Text.Trim().Length > 0);
            if (story == null) throw Errors.Com("The requested member of the collection does not exist.");
            return new Range(story, 0, story.Length);
        }

        /// <summary>Turns the paragraphs of a range into a table, one paragraph a cell, row by row.</summary>
        internal Table ConvertToTable(Range range, int columns)
        {
            var text = range.Text;
            bool withMark = text.EndsWith("\r");
            var parts = (withMark ? text.Substring(0, text.Length - 1) : text).Split('\r');
            var table = new Table(this, (parts.Length + columns - 1) / columns, columns);
            // Cell text goes into each cell's own story and the range keeps a single "\a" marker,
            // whereas in Word the cells' text stays in the document's text.
            for (int i = 0; i < parts.Length; i++) table.Grid[i / columns][i % columns].Story.Replace(0, 0, parts[i]);
            int start = range.Start;
            range.Text = withMark ? "\a\r" : "\a";
            table.Anchor = new Range(MainStory, start, start + 1);
            Tables_.Add(table);
            return table;
        }

        /// <summary>"Label N" where N counts the captions of that label up to here; above, below or at the selection.</summary>
        internal void InsertCaption(Selection selection, string label, string title, object position, bool excludeLabel)
        {
            if (selection.Range.StoryType != WdStoryType.wdMainTextStory)
                throw Errors.Com("A caption cannot be inserted here.", -2146823683);
            if (!Application.CaptionLabels.Cast<CaptionLabel>().Any(l => l.Name == label))
                throw Errors.Com("The caption label does not exist.");
            int at = selection.Start;
            string before = "", after = "";
            if (position is WdCaptionPosition p)
            {
                int mark = MainStory.MarkIndex(selection.End);
                at = p == WdCaptionPosition.wdCaptionPositionAbove ? MainStory.ParagraphStart(selection.Start) : (mark < 0 ? MainStory.Length : mark + 1);
                if (p == WdCaptionPosition.wdCaptionPositionAbove) after = "\r";
                else before = mark < 0 ? "\r" : "";
                if (p == WdCaptionPosition.wdCaptionPositionBelow && mark >= 0) after = "\r";
            }
            string prefix = excludeLabel ? "" : label + " ";
            var range = new Range(MainStory, at, at);
            range.Text = before + prefix + "0" + (title ?? "") + after;
            int numberAt = at + before.Length + prefix.Length;
            Fields_.Add(new Field(WdFieldType.wdFieldSequence, new Range(MainStory, numberAt, numberAt + 1, true), label));
            foreach (var field in FieldList.Where(f => f.Label == label)) field.Update();
            if (before + after != "") new Range(MainStory, at + before.Length, at + before.Length).Style = Styles[WdBuiltinStyle.wdStyleCaption];
            int end = range.End - after.Length;
            selection.SetRange(end, end);
        }
    }

    public class StoryRanges
    {
        private readonly Document doc;
        internal StoryRanges(Document doc) => this.doc = doc;
        public Range this[WdStoryType Index] => doc.StoryRange(Index);
    }

    public class CaptionLabel
    {
        internal CaptionLabel(string name) => Name = name;
        public string Name { get; }
    }

    public class CaptionLabels : IEnumerable
    {
        private readonly List<CaptionLabel> items = new[] { "Figure", "Table", "Equation" }.Select(n => new CaptionLabel(n)).ToList();
        public CaptionLabel Add(string Name)
        {
            var label = new CaptionLabel(Name);
            items.Add(label);
            return label;
        }
        public IEnumerator GetEnumerator() => items.ToList().GetEnumerator();
    }

    public class PageSetup
    {
        public float PageWidth { get; set; } = 595.3f;
        public float PageHeight { get; set; } = 841.9f;
        public float TopMargin { get; set; } = 72f;
        public float BottomMargin { get; set; } = 72f;
        public float LeftMargin { get; set; } = 72f;
        public float RightMargin { get; set; } = 72f;
        public TextColumns TextColumns { get; private set; } = new TextColumns();
        public WdSectionDirection SectionDirection { get; set; } = WdSectionDirection.wdSectionDirectionLtr;
        public WdVerticalAlignment VerticalAlignment { get; set; } = WdVerticalAlignment.wdAlignVerticalTop;
        public int DifferentFirstPageHeaderFooter { get; set; }

        internal PageSetup Copy()
        {
            var copy = (PageSetup)MemberwiseClone();
            copy.TextColumns = (TextColumns)TextColumns.MemberwiseCopy();
            return copy;
        }
    }

    public class TextColumns
    {
        public int Count { get; private set; } = 1;
        public WdFlowDirection FlowDirection { get; set; } = WdFlowDirection.wdFlowLtr;
        public int EvenlySpaced { get; set; } = -1;
        public int LineBetween { get; set; }
        public void SetCount(int NumColumns) => Count = NumColumns;
        internal object MemberwiseCopy() => MemberwiseClone();
    }

    public class Section
    {
        private readonly Document doc;
        internal Range EndBreak;
        internal WdBreakType BreakType;

        internal Section(Document doc, PageSetup pageSetup)
        {
            this.doc = doc;
            PageSetup = pageSetup;
            Headers = new HeadersFooters(this, true);
            Footers = new HeadersFooters(this, false);
        }

        public Document Document => doc;
        public int Index => doc.SectionList().IndexOf(this) + 1;
        public PageSetup PageSetup { get; }
        public HeadersFooters Headers { get; internal set; }
        public HeadersFooters Footers { get; internal set; }

        /// <summary>From the end of the section before to its own break, the break included.</summary>
        public Range Range
        {
            get
            {
                var list = doc.SectionList();
                int i = list.IndexOf(this);
                return new Range(doc.MainStory, i == 0 ? 0 : list[i - 1].EndBreak.End, EndBreak?.End ?? doc.MainStory.Length);
            }
        }
    }

    public class Sections : IEnumerable
    {
        private readonly List<Section> items;
        internal Sections(List<Section> items) => this.items = items;
        public int Count => items.Count;
        public Section this[int Index] => items[Index - 1];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class HeaderFooter
    {
        private readonly HeadersFooters owner;
        private readonly WdHeaderFooterIndex index;
        private bool linkToPrevious;
        internal readonly Story Story;

        internal HeaderFooter(HeadersFooters owner, WdHeaderFooterIndex index, Story story)
        {
            this.owner = owner;
            this.index = index;
            Story = story;
            linkToPrevious = true;
        }

        private HeaderFooter Previous
        {
            get
            {
                var list = owner.Owner.Document.SectionList();
                int i = list.IndexOf(owner.Owner);
                return i > 0 ? (owner.IsHeader ? list[i - 1].Headers : list[i - 1].Footers)[index] : null;
            }
        }

        /// <summary>Unlinking copies the text of the linked header or footer, as Word does.</summary>
        public bool LinkToPrevious
        {
            get => linkToPrevious && Previous != null;
            set
            {
                if (LinkToPrevious && !value) Story.Replace(0, Story.Length, Previous.Range.Text);
                linkToPrevious = value;
            }
        }

        public Range Range => LinkToPrevious ? Previous.Range : new Range(Story, 0, Story.Length);
    }

    public class HeadersFooters : IEnumerable
    {
        private readonly HeaderFooter[] items;
        internal Section Owner;
        internal readonly bool IsHeader;

        internal HeadersFooters(Section owner, bool isHeader)
        {
            Owner = owner;
            IsHeader = isHeader;
            var type = isHeader ? WdStoryType.wdPrimaryHeaderStory : WdStoryType.wdPrimaryFooterStory;
            items = new[] { WdHeaderFooterIndex.wdHeaderFooterPrimary, WdHeaderFooterIndex.wdHeaderFooterFirstPage, WdHeaderFooterIndex.wdHeaderFooterEvenPages }
                .Select(i => new HeaderFooter(this, i, new Story(owner.Document, type))).ToArray();
        }

        public HeaderFooter this[WdHeaderFooterIndex Index] => items[(int)Index - 1];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class ContentControl
    {
        private static int lastId = 1000;
        private readonly Document doc;
        internal readonly Range Anchor;
        internal Style DefaultTextStyle;

        internal ContentControl(Document doc, WdContentControlType type, Range range)
        {
            this.doc = doc;
            Type = type;
            Anchor = new Range(range.Story, range.Start, range.End, true);
            ID = (++lastId).ToString();
        }

        public string ID { get; }
        public WdContentControlType Type { get; }
        public string Tag { get; set; } = "";
        public string Title { get; set; } = "";
        public WdContentControlAppearance Appearance { get; set; }
        public WdColor Color { get; set; } = WdColor.wdColorAutomatic;
        public bool LockContentControl { get; set; }
        public bool LockContents { get; set; }
        public bool Temporary { get; set; }
        public bool MultiLine { get; set; }
        public Range Range => new Range(Anchor.Story, Anchor.Start, Anchor.End);
        public void set_DefaultTextStyle(object Style) => DefaultTextStyle = doc.Styles[Style];

        /// <summary>Removes the control; its text goes too when DeleteContents is true.</summary>
        public void Delete(bool DeleteContents = false)
        {
            if (LockContentControl) throw Errors.Com("This content control cannot be deleted.", -2146822164);
            if (DeleteContents)
            {
                LockContents = false;
                Range.Text = "";
            }
            doc.ContentControls_.Remove(this);
        }
    }

    public class ContentControls : IEnumerable
    {
        private readonly Document doc;
        private readonly List<ContentControl> items;
        private readonly Range where;

        internal ContentControls(Document doc, List<ContentControl> items, Range where = null)
        {
            this.doc = doc;
            this.items = items;
            this.where = where;
        }

        public int Count => items.Count;
        public ContentControl Item(int Index) => Index >= 1 && Index <= items.Count ? items[Index - 1] : throw Errors.Com("The requested member of the collection does not exist.");

        public ContentControl Add(WdContentControlType Type = WdContentControlType.wdContentControlRichText, object Range = null)
        {
            var cc = new ContentControl(doc, Type, Range as Range ?? where ?? doc.ActiveWindow.Selection.Range);
            doc.ContentControls_.Add(cc);
            items.Add(cc);
            return cc;
        }

        public IEnumerator GetEnumerator() => items.ToList().GetEnumerator();
    }

    public class Bookmark
    {
        internal Bookmark(string name, Range range)
        {
            Name = name;
            Range = range;
        }
        public string Name { get; }
        public Range Range { get; }
    }

    public class Bookmarks : IEnumerable
    {
        private readonly Document doc;
        private readonly List<Bookmark> items = new List<Bookmark>();
        internal Bookmarks(Document doc) => this.doc = doc;
        private List<Bookmark> Live => items.Where(b => !b.Range.Removed).ToList();
        public int Count => Live.Count;
        public bool Exists(string Name) => Live.Any(b => b.Name == Name);

        public Bookmark Add(string Name, ref object Range) => Add(Name, Range);

        public Bookmark Add(string Name, object Range = null)
        {
            var at = Range as Range ?? doc.ActiveWindow.Selection.Range;
            items.RemoveAll(b => b.Name == Name);
            var bookmark = new Bookmark(Name, new Range(at.Story, at.Start, at.End, true));
            items.Add(bookmark);
            return bookmark;
        }

        /// <summary>
        /// A number fails the string cast here; Word also accepts a one-based index.
        /// </summary>
        public Bookmark this[object Index] => Live.FirstOrDefault(b => b.Name == (string)Index) ?? throw Errors.Com("The requested member of the collection does not exist.");
        public IEnumerator GetEnumerator() => Live.GetEnumerator();
    }

    public class Field
    {
        internal readonly string Label;
        internal Field(WdFieldType type, Range result, string label = null)
        {
            Type = type;
            Result = result;
            Label = label;
        }
        public WdFieldType Type { get; }
        public Range Result { get; }

        /// <summary>A sequence field shows its place among the fields of its label.</summary>
        public bool Update()
        {
            // Only sequence fields are recomputed, and true is returned every time; Word updates
            // every field type and returns false when an update fails.
            if (Type == WdFieldType.wdFieldSequence)
            {
                var doc = Result.Document;
                string number = (doc.FieldList.Where(f => f.Label == Label && f.Result.Story == Result.Story).ToList().IndexOf(this) + 1).ToString();
                if (Result.Text != number) Result.Text = number;
            }
            return true;
        }
    }

    public class Fields : IEnumerable
    {
        private readonly List<Field> items;
        internal Fields(List<Field> items) => this.items = items;
        public int Count => items.Count;

        /// <summary>A field whose result is the range given; the text after a sequence field's type is its label.</summary>
        public Field Add(Range Range, object Type = null, object Text = null, object PreserveFormatting = null)
        {
            // The range's text is left as it is and becomes the result, whereas Word inserts a new
            // field there and replaces the range unless it is collapsed.
            var field = new Field(Type is WdFieldType t ? t : WdFieldType.wdFieldEmpty, new Range(Range.Story, Range.Start, Range.End, true), Text as string);
            Range.Document.Fields_.Add(field);
            items.Add(field);
            return field;
        }

        /// <summary>
        /// Always returns 0; Word returns the index of the first field that failed to update, or 0
        /// when none did.
        /// </summary>
        public int Update()
        {
            foreach (var field in items) field.Update();
            return 0;
        }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class FootnoteOptions
    {
        public WdFootnoteLocation Location { get; set; }
        public WdNumberingRule NumberingRule { get; set; }
        public int StartingNumber { get; set; } = 1;
        public WdNoteNumberStyle NumberStyle { get; set; }
        public int LayoutColumns { get; set; }
    }

    public class EndnoteOptions
    {
        public WdEndnoteLocation Location { get; set; } = WdEndnoteLocation.wdEndOfDocument;
    }

    public class Footnote
    {
        internal Footnote(Range reference, Range range)
        {
            Reference = reference;
            Range = range;
        }
        public Range Reference { get; }
        public Range Range { get; }
    }

    /// <summary>Each footnote is a paragraph of the footnotes story: its reference mark ("\x02"), a space and its text.</summary>
    public class Footnotes : IEnumerable
    {
        private readonly Document doc;
        private readonly List<Footnote> items = new List<Footnote>();
        internal readonly Story Story;
        private Story separator;
        private Selection typing;

        internal Footnotes(Document doc)
        {
            this.doc = doc;
            Story = new Story(doc, WdStoryType.wdFootnotesStory, "");
            ResetSeparator();
        }

        private List<Footnote> Live => items.Where(f => !f.Reference.Removed).OrderBy(f => f.Reference.Start).ToList();
        public int Count => Live.Count;
        public Footnote this[int Index] => Live[Index - 1];

        public Footnote Add(Range Range, object Reference = null, object Text = null)
        {
            if (Range.StoryType != WdStoryType.wdMainTextStory) throw Errors.Com("A footnote cannot be inserted here.", -2146823683);
            // Reference is ignored, so the automatic mark is always used, and FootnoteOptions play
            // no part; in Word, Reference sets a custom mark.
            var mark = new Range(Range.Story, Range.End, Range.End);
            mark.Text = "\x02";
            int at = Story.Length;
            string text = Text as string ?? "";
            Story.Replace(at, at, "\x02 " + text + "\r");
            var footnote = new Footnote(new Range(mark.Story, mark.Start, mark.End), new Range(Story, at + 2, at + 2 + text.Length, true));
            items.Add(footnote);
            typing?.MoveTo(new Range(Story, footnote.Range.End, footnote.Range.End));
            return footnote;
        }

        /// <summary>These footnotes reached through a selection: as in Word, Add moves that selection into the new footnote's text.</summary>
        internal Footnotes Through(Selection selection)
        {
            var view = (Footnotes)MemberwiseClone();
            view.typing = selection;
            return view;
        }

        public Range Separator => new Range(separator, 0, separator.Length);
        public void ResetSeparator() => separator = new Story(doc, WdStoryType.wdFootnoteSeparatorStory, "\x03\r");
        public IEnumerator GetEnumerator() => Live.GetEnumerator();
    }

    /// <summary>An index of the document; the stand-in makes none, so nothing is updated.</summary>
    public class Index
    {
        public void Update() { }
    }

    public class Indexes : IEnumerable
    {
        internal readonly List<Index> Items = new List<Index>();
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    /// <summary>Lists the headings of the document, one paragraph each.</summary>
    public class TableOfContents
    {
        internal TableOfContents(Range range) => Range = range;
        public Range Range { get; }

        public void Update()
        {
            var doc = Range.Document;
            var lines = doc.Content.Paragraphs.Cast<Paragraph>()
                .Where(p => p.Range.Style is Style s && s.NameLocal.StartsWith("Heading") && !Range.Holds(p.Range))
                .Select(p => p.Range.Text.TrimEnd('\r')).ToList();
            // Every paragraph whose style name starts with "Heading" is listed, with no page
            // numbers or levels; Word by default takes heading levels 1 to 3 and adds page
            // numbers.
            Range.Text = lines.Count == 0 ? "No table of contents entries found." : string.Join("\r", lines);
        }
    }

    public class TablesOfContents : IEnumerable
    {
        private readonly List<TableOfContents> items = new List<TableOfContents>();

        public TableOfContents Add(Range Range)
        {
            var toc = new TableOfContents(new Range(Range.Story, Range.Start, Range.End, true));
            items.Add(toc);
            toc.Update();
            return toc;
        }

        public IEnumerator GetEnumerator() => items.Where(t => !t.Range.Removed).ToList().GetEnumerator();
    }

    /// <summary>Lists the caption paragraphs of its label.</summary>
    public class TableOfFigures
    {
        internal TableOfFigures(Range range, string caption)
        {
            Range = range;
            Caption = caption;
        }
        public Range Range { get; }
        public string Caption { get; set; }

        public void Update()
        {
            var doc = Range.Document;
            var lines = doc.FieldList.Where(f => f.Label == Caption && f.Result.Story == doc.MainStory && !Range.Holds(f.Result))
                .Select(f => f.Result.Paragraphs[1].Range.Text.TrimEnd('\r')).ToList();
            // Entries carry no page numbers here, whereas Word adds the page of each caption.
            Range.Text = lines.Count == 0 ? "No table of figures entries found." : string.Join("\r", lines);
        }
    }

    public class TablesOfFigures : IEnumerable
    {
        private readonly List<TableOfFigures> items = new List<TableOfFigures>();

        public TableOfFigures Add(Range Range, object Caption = null)
        {
            var tof = new TableOfFigures(new Range(Range.Story, Range.Start, Range.End, true), Caption as string ?? "Figure");
            items.Add(tof);
            tof.Update();
            return tof;
        }

        public IEnumerator GetEnumerator() => items.Where(t => !t.Range.Removed).ToList().GetEnumerator();
    }

    /// <summary>A source of the bibliography: its fields by name.</summary>
    public class Source
    {
        private readonly Dictionary<string, string> fields = new Dictionary<string, string>();
        internal Source(string xml)
        {
            foreach (var element in XElement.Parse(xml).Elements())
                fields[element.Name.LocalName] = element.Value;
        }
        public string this[string Field]
        {
            get => fields.TryGetValue(Field, out var value) ? value : "";
            set => fields[Field] = value;
        }
    }

    public class Sources : IEnumerable
    {
        private readonly List<Source> items = new List<Source>();
        public void Add(string Data) => items.Add(new Source(Data));
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class Bibliography
    {
        public Sources Sources { get; } = new Sources();
    }
}
