// Stand-in for Microsoft Word (the host): the text model. Each story (main text, a header or
// footer, the footnotes, a table cell, a text frame) is a text buffer with per-character font
// properties and per-paragraph properties kept on the paragraph mark ("\r"). A manual line break
// is "\v", a page or section break "\f". Ranges made on a story move with its edits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    internal class Props : Dictionary<string, object>
    {
        public Props() { }
        public Props(Props other) : base(other ?? new Props()) { }
        public object Get(string key) => TryGetValue(key, out var value) ? value : null;
    }

    public class Story
    {
        internal readonly Document Document;
        internal readonly WdStoryType Type;
        internal readonly StringBuilder Buffer = new StringBuilder();
        internal readonly List<Props> Fonts = new List<Props>();
        internal readonly List<Props> Paras = new List<Props>();
        internal Props TailPara = new Props();
        private readonly List<WeakReference<Range>> ranges = new List<WeakReference<Range>>();

        internal Story(Document document, WdStoryType type, string text = "\r")
        {
            Document = document;
            Type = type;
            Replace(0, 0, text, new Props());
        }

        internal int Length => Buffer.Length;
        internal string Text => Buffer.ToString();

        internal void Track(Range range) => ranges.Add(new WeakReference<Range>(range));

        /// <summary>Index of the paragraph mark that ends the paragraph holding pos, or -1 for text after the last mark.</summary>
        internal int MarkIndex(int pos)
        {
            for (int i = Math.Max(pos, 0); i < Buffer.Length; i++)
                if (Buffer[i] == '\r') return i;
            return -1;
        }

        internal int ParagraphStart(int pos)
        {
            for (int i = Math.Min(pos, Buffer.Length) - 1; i >= 0; i--)
                if (Buffer[i] == '\r') return i + 1;
            return 0;
        }

        internal Props ParaProps(int mark) => mark < 0 ? TailPara : Paras[mark];

        internal Props FontAt(int pos)
        {
            if (Fonts.Count == 0) return new Props();
            return Fonts[Math.Max(0, Math.Min(pos > 0 ? pos - 1 : 0, Fonts.Count - 1))];
        }

        /// <summary>Replaces the text between start and end, moving every range kept on this story.</summary>
        internal void Replace(int start, int end, string text, Props font = null)
        {
            start = Math.Max(0, Math.Min(start, Buffer.Length));
            end = Math.Max(start, Math.Min(end, Buffer.Length));
            int delta = text.Length - (end - start);
            var charFont = font ?? FontAt(end > start ? start + 1 : start);
            var para = ParaProps(MarkIndex(end));
            string removed = Buffer.ToString(start, end - start);
            Buffer.Remove(start, end - start).Insert(start, text);
            Fonts.RemoveRange(start, end - start);
            Paras.RemoveRange(start, end - start);
            Fonts.InsertRange(start, Enumerable.Repeat(charFont, text.Length));
            Paras.InsertRange(start, text.Select(c => c == '\r' ? new Props(para) : null));
            ranges.RemoveAll(w => !w.TryGetTarget(out _));
            foreach (var weak in ranges.ToList())
            {
                if (!weak.TryGetTarget(out var r)) continue;
                if (r.Expands && r.Start <= start && end <= r.End && !(start == end && r.End > r.Start && (start == r.Start || start == r.End)))
                {
                    r.Set(r.Start, r.End + delta);
                    continue;
                }
                // a collapsed anchor (an empty control, a floating shape) goes with the text around
                // it, or with the paragraph it starts
                if (r.Start == r.End ? start <= r.Start && r.Start < end && (start < r.Start || removed.Contains('\r'))
                    : start <= r.Start && r.End <= end && (start < r.Start || r.End < end))
                    r.Removed = true;
                r.Set(Adjust(r.Start, start, end, delta), Adjust(r.End, start, end, delta));
            }
        }

        private static int Adjust(int p, int start, int end, int delta) => p <= start ? p : p >= end ? p + delta : start;
    }

    public class Range
    {
        internal Story Story;
        private int start, end;
        private Find find;
        internal bool Expands;
        internal bool Removed;

        internal Range(Story story, int start, int end, bool expands = false)
        {
            Story = story;
            Expands = expands;
            Set(Math.Max(0, Math.Min(start, story.Length)), Math.Max(0, Math.Min(end, story.Length)));
            story.Track(this);
        }

        internal void Set(int s, int e)
        {
            start = s;
            end = Math.Max(s, e);
        }

        public int Start
        {
            get => start;
            set => Set(Math.Max(0, Math.Min(value, Story.Length)), Math.Max(end, value));
        }

        public int End
        {
            get => end;
            set { int e = Math.Max(0, Math.Min(value, Story.Length)); Set(Math.Min(start, e), e); }
        }

        public Document Document => Story.Document;
        public WdStoryType StoryType => Story.Type;

        public virtual string Text
        {
            get => Story.Buffer.ToString(start, end - start);
            set => Edit(start, end, value ?? "");
        }

        /// <summary>Replaces part of the story and leaves this range over the new text.</summary>
        internal void Edit(int s, int e, string text, Props font = null)
        {
            // Word keeps a story's last paragraph mark (a table cell ends with its own mark instead):
            // an edit that would take it away stops before it.
            if (Story.Type != 0 && e > s && e == Story.Length && Story.Buffer[e - 1] == '\r' && !text.EndsWith("\r")) e--;
            Document.CheckEdit(Story, s, e, text);
            Story.Replace(s, e, text, font);
            Set(s, s + text.Length);
        }

        public void SetRange(int Start, int End)
        {
            this.Start = Start;
            this.End = End;
        }

        public void Select() => Document.ActiveWindow.Selection.MoveTo(this);

        public void Collapse(object Direction = null)
        {
            if (Direction is WdCollapseDirection d && d == WdCollapseDirection.wdCollapseEnd) Set(end, end);
            else Set(start, start);
        }

        public Find Find => find ?? (find = new Find(this));

        public virtual Font Font => new Font(GetFont, SetFont);

        /// <summary>
        /// Reads the font of a single character, so a range with mixed formatting reports that
        /// character's value, where Word gives wdUndefined.
        /// </summary>
        internal object GetFont(string key) => Story.FontAt(start == end ? start : start + 1).Get(key);

        internal void SetFont(string key, object value)
        {
            for (int i = start; i < end; i++)
                Story.Fonts[i] = new Props(Story.Fonts[i]) { [key] = value };
        }

        internal IEnumerable<int> Marks()
        {
            int first = Story.MarkIndex(start), last = Story.MarkIndex(Math.Max(start, end - 1));
            if (first < 0) { yield return -1; yield break; }
            for (int i = first; i <= (last < 0 ? Story.Length - 1 : last); i++)
                if (Story.Buffer[i] == '\r') yield return i;
            if (last < 0) yield return -1;
        }

        internal object GetPara(string key) => Story.ParaProps(Story.MarkIndex(start)).Get(key);

        internal void SetPara(string key, object value)
        {
            foreach (int mark in Marks()) Story.ParaProps(mark)[key] = value;
        }

        public virtual ParagraphFormat ParagraphFormat => new ParagraphFormat(GetPara, SetPara);

        public Borders Borders => new Borders(key => GetPara("Border" + key), (key, value) => SetPara("Border" + key, value));

        public Paragraphs Paragraphs
        {
            get
            {
                var list = new List<Paragraph>();
                foreach (int mark in Marks())
                {
                    int pEnd = mark < 0 ? Story.Length : mark + 1;
                    list.Add(new Paragraph(new Range(Story, Story.ParagraphStart(pEnd - (mark < 0 ? 0 : 1)), pEnd)));
                }
                return new Paragraphs(list);
            }
        }

        public object Style
        {
            get => GetPara("Style") ?? Document.Styles[WdBuiltinStyle.wdStyleNormal];
            set => SetPara("Style", Document.Styles[value]);
        }

        public void InsertParagraphAfter()
        {
            int s = start;
            Edit(end, end, "\r");
            Set(s, end);
        }

        public void InsertBreak(object Type = null)
        {
            var type = Type is WdBreakType t ? t : WdBreakType.wdPageBreak;
            if (type == WdBreakType.wdLineBreak)
            {
                Edit(start, end, "\v");
                return;
            }
            Edit(start, end, "\f");
            if (type != WdBreakType.wdPageBreak && Story.Type == WdStoryType.wdMainTextStory)
                Document.AddSectionBreak(new Range(Story, start, end), type);
            Set(end, end);
        }

        public int Delete(ref object Unit, ref object Count) => Delete(Unit, Count);

        /// <summary>
        /// Unit and Count are ignored: a collapsed range loses one character and any other range is
        /// deleted whole, where Word deletes Count units of the given Unit.
        /// </summary>
        public int Delete(object Unit = null, object Count = null)
        {
            if (start == end)
            {
                if (end >= Story.Length) return 0;
                Edit(start, start + 1, "");
                return 1;
            }
            Edit(start, end, "");
            return 1;
        }

        public int MoveStart(ref object Unit, ref object Count) => MoveStart(Unit, Count);

        /// <summary>
        /// Unit is ignored, so the start always moves by characters, and the requested Count is
        /// returned even when the start is clamped, while Word returns the number of units actually
        /// moved.
        /// </summary>
        public int MoveStart(object Unit = null, object Count = null)
        {
            int count = Count is int c ? c : 1;
            Start = Math.Max(0, start + count);
            return count;
        }

        public Sections Sections => new Sections(Story.Type == WdStoryType.wdMainTextStory
            ? Document.SectionList().Where(s => s.Range.End > start && s.Range.Start <= start || s.Range.Start < end && s.Range.End > start).ToList()
            : Document.SectionList());

        public PageSetup PageSetup => Sections[1].PageSetup;

        public ContentControls ContentControls => new ContentControls(Document,
            Document.ContentControlList.Where(cc => cc.Anchor.Story == Story && (start == end
                ? cc.Anchor.Start <= start && start <= cc.Anchor.End
                : cc.Anchor.Start < end && cc.Anchor.End > start || cc.Anchor.Start >= start && cc.Anchor.End <= end)).ToList());

        internal bool Holds(Range other) => other.Story == Story && other.Start >= start && other.End <= end;

        public Tables Tables => new Tables(Document, Document.TableList.Where(t => Holds(t.Anchor)).ToList());

        public InlineShapes InlineShapes => new InlineShapes(this);

        public ShapeRange ShapeRange => new ShapeRange(Document.ShapeList.Where(s =>
            s.Anchor.Story == Story && s.Anchor.Start >= Story.ParagraphStart(start) && s.Anchor.Start <= Math.Max(end, Story.MarkIndex(end))).ToList());

        public OMaths OMaths => new OMaths(this);

        public void ConvertToNormalText()
        {
            foreach (OMath math in OMaths) math.ConvertToNormalText();
        }
    }

    public class Paragraph
    {
        internal Paragraph(Range range) => Range = range;
        public Range Range { get; }
    }

    public class Paragraphs : IEnumerable
    {
        private readonly List<Paragraph> items;
        internal Paragraphs(List<Paragraph> items) => this.items = items;
        public int Count => items.Count;
        public Paragraph this[int index] => items[index - 1];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>Font properties read from and written to text, a style or the pending typing format.</summary>
    public class Font
    {
        private readonly Func<string, object> read;
        private readonly Action<string, object> write;
        internal Font(Func<string, object> read, Action<string, object> write)
        {
            this.read = read;
            this.write = write;
        }
        /// <summary>
        /// A key never set on the text gives the fixed fallback below, whereas Word reports the
        /// value that the text's style supplies.
        /// </summary>
        private T Get<T>(string key, T fallback) => read(key) is T value ? value : fallback;
        public string Name { get => Get("Name", "Times New Roman"); set => write("Name", value); }
        public string NameBi { get => Get("NameBi", "Times New Roman"); set => write("NameBi", value); }
        public float Size { get => Get("Size", 12f); set => write("Size", value); }
        public float SizeBi { get => Get("SizeBi", 12f); set => write("SizeBi", value); }
        public int Bold { get => Get("Bold", 0); set => write("Bold", value); }
        public int BoldBi { get => Get("BoldBi", 0); set => write("BoldBi", value); }
        public int Italic { get => Get("Italic", 0); set => write("Italic", value); }
        public int ItalicBi { get => Get("ItalicBi", 0); set => write("ItalicBi", value); }
        public int Superscript { get => Get("Superscript", 0); set => write("Superscript", value); }
        public ColorFormat TextColor => new ColorFormat(() => Get("TextColor", 0), value => write("TextColor", value));
    }

    public class ParagraphFormat
    {
        private readonly Func<string, object> read;
        private readonly Action<string, object> write;
        internal ParagraphFormat(Func<string, object> read, Action<string, object> write)
        {
            this.read = read;
            this.write = write;
        }
        /// <summary>
        /// Unset keys give the fixed fallbacks below, such as 6 points of space before and after
        /// and 1.5 line spacing, where Word takes them from the paragraph's style.
        /// </summary>
        private T Get<T>(string key, T fallback) => read(key) is T value ? value : fallback;
        public WdParagraphAlignment Alignment { get => Get("Alignment", WdParagraphAlignment.wdAlignParagraphLeft); set => write("Alignment", value); }
        public WdLineSpacing LineSpacingRule { get => Get("LineSpacingRule", WdLineSpacing.wdLineSpace1pt5); set => write("LineSpacingRule", value); }
        public float SpaceBefore { get => Get("SpaceBefore", 6f); set => write("SpaceBefore", value); }
        public float SpaceAfter { get => Get("SpaceAfter", 6f); set => write("SpaceAfter", value); }
        public float FirstLineIndent { get => Get("FirstLineIndent", 0f); set => write("FirstLineIndent", value); }
        public float LeftIndent { get => Get("LeftIndent", 0f); set => write("LeftIndent", value); }
        public float RightIndent { get => Get("RightIndent", 0f); set => write("RightIndent", value); }
        public WdReadingOrder ReadingOrder { get => Get("ReadingOrder", WdReadingOrder.wdReadingOrderLtr); set => write("ReadingOrder", value); }
    }

    public class Border
    {
        private readonly Func<string, object> read;
        private readonly Action<string, object> write;
        private readonly string key;
        internal Border(Func<string, object> read, Action<string, object> write, string key)
        {
            this.read = read;
            this.write = write;
            this.key = key;
        }
        public WdLineStyle LineStyle
        {
            get => read(key) is WdLineStyle style ? style : WdLineStyle.wdLineStyleNone;
            set => write(key, value);
        }
    }

    /// <summary>Borders of paragraphs or of a shape.</summary>
    public class Borders
    {
        private static readonly WdBorderType[] sides = (WdBorderType[])Enum.GetValues(typeof(WdBorderType));
        private readonly Func<string, object> read;
        private readonly Action<string, object> write;
        internal Borders(Func<string, object> read, Action<string, object> write)
        {
            this.read = read;
            this.write = write;
        }
        internal Borders() : this(null, null)
        {
            var own = new Props();
            read = own.Get;
            write = (key, value) => own[key] = value;
        }
        public Border this[WdBorderType side] => new Border(read, write, side.ToString());
        public int Enable
        {
            get => sides.Any(side => this[side].LineStyle != WdLineStyle.wdLineStyleNone) ? 1 : 0;
            set { foreach (var side in sides) this[side].LineStyle = value == 0 ? WdLineStyle.wdLineStyleNone : WdLineStyle.wdLineStyleSingle; }
        }
        public WdColor InsideColor { get => read("InsideColor") is WdColor c ? c : WdColor.wdColorAutomatic; set => write("InsideColor", value); }
        public WdColorIndex InsideColorIndex { get => read("InsideColorIndex") is WdColorIndex c ? c : WdColorIndex.wdAuto; set => write("InsideColorIndex", value); }
        public WdColor OutsideColor { get => read("OutsideColor") is WdColor c ? c : WdColor.wdColorAutomatic; set => write("OutsideColor", value); }
        public WdColorIndex OutsideColorIndex { get => read("OutsideColorIndex") is WdColorIndex c ? c : WdColorIndex.wdAuto; set => write("OutsideColorIndex", value); }
    }

    public class Replacement
    {
        /// <summary>
        /// Does nothing in this stub, which keeps no replacement formatting; Word's clears the
        /// formatting set for the replacement text.
        /// </summary>
        public void ClearFormatting() { }
    }

    /// <summary>
    /// Word's Find: plain and wildcard search (Word's wildcards turned into a .NET regex),
    /// "^p", "^l" and "^t" in find and replace text, replace one or all. A found match moves the
    /// range onto it.
    /// </summary>
    public class Find
    {
        private readonly Range range;
        internal Find(Range range) => this.range = range;
        public WdFindWrap Wrap { get; set; } = WdFindWrap.wdFindStop;
        public Replacement Replacement { get; } = new Replacement();
        /// <summary>
        /// Empty body: this stub keeps no formatting conditions for a search, so there is nothing
        /// to clear; Word's clears those set on the Find.
        /// </summary>
        public void ClearFormatting() { }

        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
            ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
            ref object MatchAlefHamza, ref object MatchControl)
            => Execute(FindText, MatchCase, MatchWholeWord, MatchWildcards, MatchSoundsLike, MatchAllWordForms, Forward,
                Wrap, Format, ReplaceWith, Replace, MatchKashida, MatchDiacritics, MatchAlefHamza, MatchControl);

        public bool Execute(object FindText = null, object MatchCase = null, object MatchWholeWord = null,
            object MatchWildcards = null, object MatchSoundsLike = null, object MatchAllWordForms = null,
            object Forward = null, object Wrap = null, object Format = null, object ReplaceWith = null,
            object Replace = null, object MatchKashida = null, object MatchDiacritics = null,
            object MatchAlefHamza = null, object MatchControl = null)
        {
            // Forward, Wrap (the argument and the property), Format and the sounds-like, word-form
            // and script options are ignored. The search always runs forward over the range, or
            // from a collapsed range to the story end, and never wraps, unlike Word.
            bool wildcards = MatchWildcards is bool w && w;
            var options = wildcards || MatchCase is bool c && c ? RegexOptions.None
                : RegexOptions.IgnoreCase;
            string pattern = wildcards ? WildcardToRegex((string)FindText) : Regex.Escape(Special((string)FindText));
            if (MatchWholeWord is bool whole && whole) pattern = @"\b" + pattern + @"\b";
            var regex = new Regex(pattern, options);
            string replacement = ReplaceWith as string;
            var replace = Replace is WdReplace r ? r : WdReplace.wdReplaceNone;
            var story = range.Story;
            int from = range.Start, to = range.Start == range.End ? story.Length : range.End;
            var matches = regex.Matches(story.Text.Substring(from, to - from)).Cast<Match>()
                .Where(m => m.Length > 0).ToList();
            if (matches.Count == 0) return false;
            if (replace == WdReplace.wdReplaceAll && replacement != null)
            {
                for (int i = matches.Count - 1; i >= 0; i--)
                    new Range(story, from + matches[i].Index, from + matches[i].Index + matches[i].Length).Text =
                        ReplacementText(matches[i], replacement, wildcards);
                return true;
            }
            var first = matches[0];
            range.Set(from + first.Index, from + first.Index + first.Length);
            if (replace != WdReplace.wdReplaceNone && replacement != null)
                range.Text = ReplacementText(first, replacement, wildcards);
            return true;
        }

        private static string Special(string text) => (text ?? "").Replace("^p", "\r").Replace("^l", "\v");

        private static string ReplacementText(Match match, string replacement, bool wildcards)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < replacement.Length; i++)
            {
                char ch = replacement[i];
                // Only backslash-digit group references are expanded; Word's ^& for the whole
                // found text is copied as typed.
                if (wildcards && ch == '\\' && i + 1 < replacement.Length && char.IsDigit(replacement[i + 1]))
                    sb.Append(match.Groups[replacement[++i] - '0'].Value);
                else sb.Append(ch);
            }
            return Special(sb.ToString());
        }

        /// <summary>Word's wildcard syntax as a .NET regular expression; "." and other signs are literal.</summary>
        internal static string WildcardToRegex(string pattern)
        {
            pattern = Special(pattern);
            var sb = new StringBuilder();
            for (int i = 0; i < pattern.Length; i++)
            {
                char ch = pattern[i];
                // '<', '>' and '@' fall to the default case and match literally, whereas in Word
                // they mean start of word, end of word and one or more of the previous item.
                switch (ch)
                {
                    case '\\':
                        if (i + 1 < pattern.Length) sb.Append(Regex.Escape(pattern[++i].ToString()));
                        break;
                    case '?': sb.Append('.'); break;
                    case '*': sb.Append("[^\\r]*?"); break;
                    case '(': case ')': sb.Append(ch); break;
                    case '{':
                        int close = pattern.IndexOf('}', i);
                        sb.Append(pattern, i, close - i + 1);
                        i = close;
                        break;
                    case '[':
                        int end = pattern.IndexOf(']', i + 1);
                        sb.Append(pattern, i, end - i + 1);
                        i = end;
                        break;
                    default: sb.Append(Regex.Escape(ch.ToString())); break;
                }
            }
            return sb.ToString();
        }
    }

    internal static class Errors
    {
        internal static COMException Com(string message, int hresult = -2146822347) => new COMException(message, hresult);
    }
}
