// Stand-in for Microsoft Word (the host): tables (each cell its own story), pictures and shapes
// with their fill, line and text colours, and equations (OMath), written for NorroRio's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public class Cell
    {
        internal readonly Story Story;
        internal Cell(Document doc) => Story = new Story(doc, 0, "");
        public Range Range => new Range(Story, 0, Story.Length);
        public float Width { get; set; }
    }

    public class Cells : IEnumerable
    {
        private readonly Table table;
        private readonly int column;
        internal Cells(Table table, int column)
        {
            this.table = table;
            this.column = column;
        }
        private List<Cell> Items => table.Grid.Where(row => column < row.Count && row[column] != null).Select(row => row[column]).ToList();
        public int Count => Items.Count;
        public Cell this[int Index] => Items[Index - 1];

        /// <summary>Joins the column's cells into its first, the text of each non-empty cell one paragraph.</summary>
        public void Merge(object MergeTo = null)
        {
            var items = Items;
            items[0].Story.Replace(0, items[0].Story.Length, string.Join("\r", items.Select(c => c.Story.Text).Where(t => t != "")));
            foreach (var row in table.Grid.Skip(1)) if (column < row.Count) row[column] = null;
        }

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class Column
    {
        private readonly Table table;
        internal readonly int Index0;
        internal Column(Table table, int index)
        {
            this.table = table;
            Index0 = index;
        }
        public Cells Cells => new Cells(table, Index0);
        public float Width
        {
            get => Cells.Count > 0 ? Cells[1].Width : 0;
            set { foreach (Cell cell in Cells) cell.Width = value; }
        }
    }

    public class Columns : IEnumerable
    {
        private readonly Table table;
        internal Columns(Table table) => this.table = table;
        public int Count => table.Grid.Max(row => row.Count);
        public Column this[int Index] => new Column(table, Index - 1);

        /// <summary>A new column at the end, or just left of the one given: before it, or after it in a right-to-left table.</summary>
        public Column Add(object BeforeColumn = null)
        {
            int at = BeforeColumn is Column c ? c.Index0 + (table.TableDirection == WdTableDirection.wdTableDirectionRtl ? 1 : 0) : Count;
            foreach (var row in table.Grid) row.Insert(Math.Min(at, row.Count), new Cell(table.Document));
            return this[at + 1];
        }

        public IEnumerator GetEnumerator() => Enumerable.Range(1, Count).Select(i => this[i]).GetEnumerator();
    }

    public class Rows
    {
        private readonly Table table;
        internal Rows(Table table) => this.table = table;
        public int Count => table.Grid.Count;
        public WdRowAlignment Alignment { get; set; }
    }

    /// <summary>A table stands in its story as one "\a" character; its cells hold their own text.</summary>
    public class Table
    {
        internal Range Anchor;
        internal readonly List<List<Cell>> Grid;

        internal Table(Document doc, int rows, int columns)
        {
            Document = doc;
            Grid = Enumerable.Range(0, rows).Select(r => Enumerable.Range(0, columns).Select(c => new Cell(doc)).ToList()).ToList();
            Rows = new Rows(this);
        }

        internal Document Document { get; }
        public string ID { get; set; }
        public WdTableDirection TableDirection { get; set; } = WdTableDirection.wdTableDirectionLtr;
        public Borders Borders { get; } = new Borders();
        public Rows Rows { get; }
        public Columns Columns => new Columns(this);
        public WdPreferredWidthType PreferredWidthType { get; set; } = WdPreferredWidthType.wdPreferredWidthAuto;
        public float PreferredWidth { get; set; }
        public WdAutoFitBehavior AutoFit { get; private set; } = WdAutoFitBehavior.wdAutoFitFixed;
        public void AutoFitBehavior(WdAutoFitBehavior Behavior) => AutoFit = Behavior;
        public Cell Cell(int Row, int Column) => Grid[Row - 1][Column - 1] ?? throw Errors.Com("The requested member of the collection does not exist.");
        internal IEnumerable<Cell> AllCells => Grid.SelectMany(row => row).Where(c => c != null);
        public Range Range => new TableRange(this);
    }

    /// <summary>A table's range: the text of its cells, each ended by "\r\a", and their paragraphs.</summary>
    internal class TableRange : Range
    {
        private readonly Table table;
        internal TableRange(Table table) : base(table.Anchor.Story, table.Anchor.Start, table.Anchor.End) => this.table = table;

        public override string Text
        {
            get => string.Concat(table.Grid.Select(row => string.Concat(row.Where(c => c != null).Select(c => c.Story.Text + "\r\a")) + "\r\a"));
            // Setting the text throws in this stub. Word instead replaces the table's content with
            // the text.
            set => throw Errors.Com("A table's text is set through its cells.");
        }

        /// <summary>
        /// Reads come from the first cell alone, so a value that differs between cells is reported
        /// as that cell's value. Word reports such a mixed value as undefined.
        /// </summary>
        public override ParagraphFormat ParagraphFormat => new ParagraphFormat(
            key => table.AllCells.First().Range.GetPara(key),
            (key, value) => { foreach (var cell in table.AllCells) cell.Range.SetPara(key, value); });

        public override Font Font => new Font(
            key => table.AllCells.First().Range.GetFont(key),
            (key, value) => { foreach (var cell in table.AllCells) cell.Range.SetFont(key, value); });
    }

    public class Tables : IEnumerable
    {
        private readonly Document doc;
        private readonly List<Table> items;
        internal Tables(Document doc, List<Table> items)
        {
            this.doc = doc;
            this.items = items;
        }
        public int Count => items.Count;
        public Table this[int Index] => items[Index - 1];

        public Table Add(Range Range, int NumRows, int NumColumns, object DefaultTableBehavior = null, object AutoFitBehavior = null)
        {
            var table = new Table(doc, NumRows, NumColumns);
            int start = Range.Start;
            Range.Text = "\a";
            table.Anchor = new Range(Range.Story, start, start + 1);
            if (AutoFitBehavior is WdAutoFitBehavior fit) table.AutoFitBehavior(fit);
            doc.Tables_.Add(table);
            items.Add(table);
            return table;
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class PictureFormat
    {
        public MsoPictureColorType ColorType { get; set; } = MsoPictureColorType.msoPictureAutomatic;
    }

    public class Chart
    {
        public object ChartColor { get; set; }
    }

    public class WrapFormat
    {
        public WdWrapType Type { get; set; } = WdWrapType.wdWrapInline;
        public WdWrapSideType Side { get; set; }
        public float DistanceTop { get; set; }
        public float DistanceBottom { get; set; }
    }

    /// <summary>The text of a shape: a story of its own.</summary>
    public class TextFrame
    {
        internal readonly Story Story;
        internal TextFrame(Document doc) => Story = new Story(doc, WdStoryType.wdTextFrameStory, "");
        public int HasText => Story.Text.Trim().Length > 0 ? -1 : 0;
        public Range TextRange => new Range(Story, 0, Story.Length);
    }

    /// <summary>What pictures and shapes share: picture, chart and SmartArt parts, colours and size.</summary>
    public abstract class Drawing
    {
        private float width, height;
        internal Range Anchor;
        internal string ImagePath;
        public PictureFormat PictureFormat { get; } = new PictureFormat();
        public Chart Chart { get; } = new Chart();
        public SmartArt SmartArt { get; } = new SmartArt();
        private readonly FillFormat fill = new FillFormat();
        private readonly LineFormat line = new LineFormat();
        public FillFormat Fill => Live(fill);
        public LineFormat Line => Live(line);
        public MsoTriState LockAspectRatio { get; set; } = MsoTriState.msoFalse;

        public float Width
        {
            get => width;
            set
            {
                if (LockAspectRatio == MsoTriState.msoTrue && width > 0) height = height * value / width;
                width = value;
            }
        }

        public float Height
        {
            get => height;
            set
            {
                if (LockAspectRatio == MsoTriState.msoTrue && height > 0) width = width * value / height;
                height = value;
            }
        }

        /// <summary>A drawing whose anchor was deleted with its text is gone, as Word reports it.</summary>
        private T Live<T>(T part) => Anchor != null && Anchor.Removed ? throw Errors.Com("Object has been deleted.", -2146822463) : part;

        internal void SetSize(float w, float h)
        {
            width = w;
            height = h;
        }
    }

    public class InlineShape : Drawing
    {
        internal InlineShape(WdInlineShapeType type) => Type = type;
        public WdInlineShapeType Type { get; internal set; }
        public Borders Borders { get; } = new Borders();
        public Range Range => new Range(Anchor.Story, Anchor.Start, Anchor.End);

        /// <summary>Takes the picture out of the text and floats it, anchored where it stood.</summary>
        public Shape ConvertToShape()
        {
            var doc = Anchor.Document;
            // Only the image path and the size carry over to the floating shape. Picture format,
            // fill, line and aspect lock start fresh, whereas Word keeps the picture's formatting.
            var shape = new Shape(doc, Type == WdInlineShapeType.wdInlineShapePicture ? MsoShapeType.msoPicture : MsoShapeType.msoAutoShape) { ImagePath = ImagePath };
            shape.SetSize(Width, Height);
            int at = Anchor.Start;
            Range.Text = "";
            doc.InlineShapes_.Remove(this);
            shape.Anchor = new Range(Anchor.Story, at, at);
            doc.Shapes_.Add(shape);
            return shape;
        }
    }

    public class InlineShapes : IEnumerable
    {
        private readonly Range where;
        internal InlineShapes(Range where) => this.where = where;
        private List<InlineShape> Items => where.Document.InlineShapes_.Where(s => !s.Anchor.Removed && where.Holds(s.Anchor)).ToList();

        /// <summary>Puts the picture of the file in the text ("\x01"), sized from the image at 96 dpi.</summary>
        public InlineShape AddPicture(string FileName, object LinkToFile = null, object SaveWithDocument = null, object Range = null)
        {
            if (!File.Exists(FileName)) throw new FileNotFoundException("The picture file was not found.", FileName);
            var shape = new InlineShape(WdInlineShapeType.wdInlineShapePicture) { ImagePath = FileName };
            // The size always assumes 96 dpi and ignores any resolution stored in the file, unlike
            // Word, which uses the image's own resolution. LinkToFile and SaveWithDocument are
            // ignored.
            using (var image = global::System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes(FileName))))
                shape.SetSize(image.Width * 0.75f, image.Height * 0.75f);
            var at = Range as Range ?? where;
            int start = at.Start;
            new Range(at.Story, at.Start, at.End).Text = "\x01";
            shape.Anchor = new Range(at.Story, start, start + 1);
            where.Document.InlineShapes_.Add(shape);
            return shape;
        }

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class Shape : Drawing
    {
        private static int lastId;
        private readonly Document doc;
        internal readonly List<Shape> Items = new List<Shape>();

        internal Shape(Document doc, MsoShapeType type)
        {
            this.doc = doc;
            Type = type;
            ID = ++lastId;
            TextFrame = new TextFrame(doc);
        }

        public int ID { get; }
        public MsoShapeType Type { get; }
        public float Top { get; set; }
        public float Left { get; set; }
        public WdRelativeVerticalPosition RelativeVerticalPosition { get; set; } = WdRelativeVerticalPosition.wdRelativeVerticalPositionParagraph;
        public WrapFormat WrapFormat { get; } = new WrapFormat();
        public TextFrame TextFrame { get; }
        public CanvasShapes CanvasItems => new CanvasShapes(this);
        public GroupShapes GroupItems => new GroupShapes(Items);

        public void Select(object Replace = null)
        {
            var selection = doc.ActiveWindow.Selection;
            selection.MoveTo(Anchor);
            selection.SelectedShape = this;
        }
    }

    public class CanvasShapes : IEnumerable
    {
        private readonly Shape canvas;
        private readonly List<Shape> items;
        internal CanvasShapes(Shape canvas)
        {
            this.canvas = canvas;
            items = canvas.Items;
        }

        /// <summary>A shape drawn on the canvas, anchored with it.</summary>
        public Shape AddShape(int Type, float Left, float Top, float Width, float Height)
        {
            var shape = new Shape(canvas.Anchor.Document, MsoShapeType.msoAutoShape) { Left = Left, Top = Top, Anchor = canvas.Anchor };
            shape.SetSize(Width, Height);
            items.Add(shape);
            return shape;
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class GroupShapes : IEnumerable
    {
        private readonly List<Shape> items;
        internal GroupShapes(List<Shape> items) => this.items = items;
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class Shapes : IEnumerable
    {
        private readonly Document doc;
        internal Shapes(Document doc) => this.doc = doc;
        public int Count => doc.ShapeList.Count();

        /// <summary>A floating shape anchored at the start of the paragraph of Anchor (or of the selection).</summary>
        private Shape Add(MsoShapeType type, float left, float top, float width, float height, object anchor)
        {
            var at = anchor as Range ?? doc.ActiveWindow.Selection.Range;
            int start = at.Story.ParagraphStart(at.Start);
            var shape = new Shape(doc, type) { Left = left, Top = top, Anchor = new Range(at.Story, start, start) };
            shape.SetSize(width, height);
            doc.Shapes_.Add(shape);
            return shape;
        }

        public Shape AddTextbox(MsoTextOrientation Orientation, float Left, float Top, float Width, float Height, object Anchor = null) => Add(MsoShapeType.msoTextBox, Left, Top, Width, Height, Anchor);
        /// <summary>
        /// The Type argument is ignored here, and every shape added this way is a plain
        /// msoAutoShape with no AutoShape kind recorded, unlike Word.
        /// </summary>
        public Shape AddShape(int Type, float Left, float Top, float Width, float Height, object Anchor = null) => Add(MsoShapeType.msoAutoShape, Left, Top, Width, Height, Anchor);
        public Shape AddCanvas(float Left, float Top, float Width, float Height, object Anchor = null) => Add(MsoShapeType.msoCanvas, Left, Top, Width, Height, Anchor);

        /// <summary>
        /// Style and Type are ignored, and the chart holds no data, unlike Word's chart with its
        /// series.
        /// </summary>
        public Shape AddChart2(int Style = -1, object Type = null, object Left = null, object Top = null, object Width = null, object Height = null, object Anchor = null, object NewLayout = null)
            => Add(MsoShapeType.msoChart, Left as float? ?? 0, Top as float? ?? 0, Width as float? ?? 360, Height as float? ?? 216, Anchor);

        /// <summary>The shapes of the given 1-based indexes (one or an array).</summary>
        public ShapeRange Range(object Index) => new ShapeRange((Index as Array ?? new[] { Index }).Cast<object>().Select(i => doc.ShapeList.ElementAt((int)i - 1)).ToList());

        public IEnumerator GetEnumerator() => doc.ShapeList.GetEnumerator();
    }

    public class ShapeRange : IEnumerable
    {
        private readonly List<Shape> items;
        internal ShapeRange(List<Shape> items) => this.items = items;
        private Shape First => items.Count > 0 ? items[0] : throw new ArgumentException("The shape range is empty.");
        /// <summary>
        /// Fill and Line give the first shape's format only, so a change reaches just that shape.
        /// In Word, setting them on a range changes every shape in it.
        /// </summary>
        public FillFormat Fill => First.Fill;
        public LineFormat Line => First.Line;
        public TextFrame TextFrame => First.TextFrame;

        /// <summary>One group shape holding the range's shapes, which leave the document's shapes.</summary>
        public Shape Group()
        {
            var doc = First.Anchor.Document;
            var group = new Shape(doc, MsoShapeType.msoGroup) { Anchor = First.Anchor };
            group.Items.AddRange(items);
            doc.Shapes_.RemoveAll(items.Contains);
            doc.Shapes_.Add(group);
            return group;
        }

        /// <summary>Centres the shapes across the page (msoAlignCenters) or down it (msoAlignMiddles).</summary>
        public void Align(MsoAlignCmd Align, int RelativeTo)
        {
            // RelativeTo is ignored, and each shape is always centred on the full page width or
            // height. Word can also align shapes to one another or to the margins.
            foreach (var shape in items)
            {
                var page = shape.Anchor.PageSetup;
                if (Align == MsoAlignCmd.msoAlignCenters) shape.Left = (page.PageWidth - shape.Width) / 2;
                else if (Align == MsoAlignCmd.msoAlignMiddles) shape.Top = (page.PageHeight - shape.Height) / 2;
            }
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class OMathArgs
    {
        internal readonly List<OMath> Items = new List<OMath>();
        public int Count => Items.Count;
        public OMath Item(int Index) => Items[Index - 1];
    }

    public class OMathFunction
    {
        public OMathArgs Args { get; } = new OMathArgs();
    }

    public class OMathFunctions : IEnumerable
    {
        internal readonly List<OMathFunction> Items = new List<OMathFunction>();
        public int Count => Items.Count;

        /// <summary>A function whose arguments (two for a fraction, else one unless given) are equations over the range.</summary>
        public OMathFunction Add(Range Range, WdOMathFunctionType Type, object NumArgs = null, object NumCols = null)
        {
            var function = new OMathFunction();
            int count = NumArgs as int? ?? (Type == WdOMathFunctionType.wdOMathFunctionFrac ? 2 : 1);
            // Every argument covers the same whole range and gets no text of its own. NumCols is
            // ignored.
            for (int i = 0; i < count; i++) function.Args.Items.Add(new OMath(new Range(Range.Story, Range.Start, Range.End)));
            Items.Add(function);
            return function;
        }

        public IEnumerator GetEnumerator() => Items.ToList().GetEnumerator();
    }

    /// <summary>An equation: a range of math text with its functions, whose arguments are equations too.</summary>
    public class OMath
    {
        internal OMath(Range range) => Range = range;
        public Range Range { get; }
        public OMathFunctions Functions { get; } = new OMathFunctions();
        internal bool NormalText;
        public void ConvertToNormalText() => NormalText = true;
    }

    public class OMaths : IEnumerable
    {
        private readonly Range where;
        internal OMaths(Range where) => this.where = where;
        private List<OMath> Items => where.Document.OMaths_.Where(m => !m.Range.Removed && where.Holds(m.Range)).ToList();

        public Range Add(Range Range)
        {
            var math = new OMath(new Range(Range.Story, Range.Start, Range.End, true));
            where.Document.OMaths_.Add(math);
            return math.Range;
        }

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }
}
