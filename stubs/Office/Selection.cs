// Stand-in for Microsoft Word (the host): the selection of a document window with Word's typing
// commands. A line is taken as a paragraph; a page ends at a page break or a non-continuous
// section break.
using System;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>Holds the Style property, so that Selection can also offer Word's set_Style method.</summary>
    public class SelectionBase
    {
        internal Range Current;
        public object Style { get => Current.Style; set => Current.Style = value; }
    }

    public class Selection : SelectionBase
    {
        private Props pending;
        internal Shape SelectedShape;

        internal Selection(Range range) => Current = range;

        internal void MoveTo(Range range)
        {
            Current = new Range(range.Story, range.Start, range.End);
            pending = null;
            SelectedShape = null;
        }

        private Document Doc => Current.Document;
        private Story Story => Current.Story;

        public void set_Style(object style) => Current.Style = style;

        public int Start { get => Current.Start; set => Current.Start = value; }
        public int End { get => Current.End; set => Current.End = value; }
        public string Text { get => Current.Text; set => Current.Text = value; }
        public Range Range => new Range(Story, Current.Start, Current.End);
        public void SetRange(int Start, int End) => Current.SetRange(Start, End);
        public void Collapse(object Direction = null) => Current.Collapse(Direction);
        public Paragraphs Paragraphs => Current.Paragraphs;
        public ContentControls ContentControls => Current.ContentControls;
        public void InsertParagraphAfter() => Current.InsertParagraphAfter();
        public void InsertBreak(object Type = null) => Current.InsertBreak(Type);
        public ParagraphFormat ParagraphFormat => Current.ParagraphFormat;
        public PageSetup PageSetup => Current.PageSetup;
        public Sections Sections => Current.Sections;
        public InlineShapes InlineShapes => Current.InlineShapes;
        public ShapeRange ShapeRange => SelectedShape != null ? new ShapeRange(new[] { SelectedShape }.ToList()) : Current.ShapeRange;
        public OMaths OMaths => Current.OMaths;
        public FootnoteOptions FootnoteOptions => Doc.FootnoteOptions;
        public EndnoteOptions EndnoteOptions => Doc.EndnoteOptions;
        public Footnotes Footnotes => Doc.Footnotes.Through(this);
        public void RtlPara() => ParagraphFormat.ReadingOrder = WdReadingOrder.wdReadingOrderRtl;
        public void LtrPara() => ParagraphFormat.ReadingOrder = WdReadingOrder.wdReadingOrderLtr;

        /// <summary>The innermost content control that holds the selection.</summary>
        public ContentControl ParentContentControl => Doc.ContentControlList
            .Where(cc => cc.Anchor.Story == Story && cc.Anchor.Start <= Start && End <= cc.Anchor.End)
            .OrderBy(cc => cc.Anchor.End - cc.Anchor.Start).FirstOrDefault();

        /// <summary>Typing uses the font set on the collapsed selection before it.</summary>
        public Font Font => new Font(
            key => pending != null && pending.ContainsKey(key) ? pending[key] : Current.GetFont(key),
            (key, value) =>
            {
                if (Start == End) (pending ?? (pending = new Props()))[key] = value;
                else Current.SetFont(key, value);
            });

        public void TypeText(string Text)
        {
            int s = Start;
            Props font = null;
            if (pending != null)
            {
                font = new Props(Story.FontAt(s));
                foreach (var pair in pending) font[pair.Key] = pair.Value;
            }
            Current.Edit(s, End, Text, font);
            Current.Set(s + Text.Length, s + Text.Length);
            pending = null;
        }

        public void TypeParagraph() => TypeText("\r");

        public void TypeBackspace()
        {
            if (Start != End) Current.Edit(Start, End, "");
            else if (Start > 0) Current.Edit(Start - 1, Start, "");
        }

        public Range Previous(object Unit = null, object Count = null)
        {
            // Unit is ignored: the result is always the single character Count places back, unlike
            // Word, which returns the previous word, sentence or other unit given.
            int pos = Math.Max(0, Start - (Count is int n ? n : 1));
            return new Range(Story, pos, Math.Min(pos + 1, Story.Length));
        }

        private int LinePosition(object unit, bool home)
        {
            if (unit is WdUnits u && u == WdUnits.wdStory)
                return home ? 0 : Story.Length > 0 && Story.Buffer[Story.Length - 1] == '\r' ? Story.Length - 1 : Story.Length;
            if (home) return Story.ParagraphStart(Start);
            int mark = Story.MarkIndex(End);
            return mark < 0 ? Story.Length : mark;
        }

        public int HomeKey(object Unit = null, object Extend = null)
        {
            int pos = LinePosition(Unit, true);
            Current.Set(pos, Extend is WdMovementType m && m == WdMovementType.wdExtend ? End : pos);
            return pos;
        }

        public int EndKey(object Unit = null, object Extend = null)
        {
            int pos = LinePosition(Unit, false);
            Current.Set(Extend is WdMovementType m && m == WdMovementType.wdExtend ? Start : pos, pos);
            return pos;
        }

        public int Expand(object Unit = null)
        {
            // Only wdParagraph is handled; any other unit widens a collapsed selection by one
            // character, whereas Word expands to the whole word or the unit given.
            if (Unit is WdUnits u && u == WdUnits.wdParagraph)
            {
                int mark = Story.MarkIndex(Math.Max(Start, End - 1));
                Current.Set(Story.ParagraphStart(Start), mark < 0 ? Story.Length : mark + 1);
            }
            else if (Start == End && End < Story.Length) Current.Set(Start, End + 1);
            return End - Start;
        }

        public int MoveLeft(object Unit = null, object Count = null, object Extend = null)
        {
            // Unit and Extend are ignored, so this always moves by characters and collapses, where
            // Word can move by words and can extend the selection.
            int count = Count is int n ? n : 1;
            int pos = Start;
            if (Start != End) count--;
            pos = Math.Max(0, pos - count);
            Current.Set(pos, pos);
            return count;
        }

        public Range GoTo(ref object What, ref object Which, ref object Count, ref object Name) => GoTo(What, Which, Count, Name);

        public Range GoTo(object What = null, object Which = null, object Count = null, object Name = null)
        {
            var main = Doc.MainStory;
            int number = Count is int n ? n : 1, pos = 0;
            var breaks = Enumerable.Range(0, main.Length).Where(i => main.Buffer[i] == '\f'
                && (What is WdGoToItem item && item == WdGoToItem.wdGoToSection
                    ? Doc.SectionList().Any(s => s.EndBreak != null && s.EndBreak.Start == i)
                    : !Doc.SectionList().Any(s => s.EndBreak != null && s.EndBreak.Start == i && s.BreakType == WdBreakType.wdSectionBreakContinuous)))
                .ToList();
            if (number > 1 && breaks.Count > 0) pos = breaks[Math.Min(number - 1, breaks.Count) - 1] + 1;
            MoveTo(new Range(main, pos, pos));
            return Range;
        }

        /// <summary>
        /// Separator and NumRows are ignored here; Word splits the text into cells at the
        /// separator, while this stub uses only NumColumns.
        /// </summary>
        public Table ConvertToTable(object Separator = null, object NumRows = null, object NumColumns = null,
            object InitialColumnWidth = null, object Format = null, object ApplyBorders = null)
            => Doc.ConvertToTable(Current, NumColumns is int n ? n : 1);

        public void InsertCaption(object Label, object Title = null, object TitleAutoText = null, object Position = null, object ExcludeLabel = null)
            => Doc.InsertCaption(this, (string)Label, Title as string, Position, ExcludeLabel is bool b && b);
    }
}
