// Stand-in for Microsoft Word (the host): Office's core types (Microsoft.Office.Core) that
// NorroRio's shape and add-in code reaches: fills, lines, colours, gradient stops, SmartArt and
// COM add-ins. Colours are plain stored values.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public class ColorFormat
    {
        private int rgb;
        private readonly System.Func<int> read;
        private readonly System.Action<int> write;
        public ColorFormat() { }
        /// <summary>A colour kept elsewhere, such as the font of a range of text.</summary>
        internal ColorFormat(System.Func<int> read, System.Action<int> write)
        {
            this.read = read;
            this.write = write;
        }
        public int RGB
        {
            get => read != null ? read() : rgb;
            set { if (write != null) write(value); else rgb = value; }
        }
    }

    public class GradientStop
    {
        public ColorFormat Color { get; } = new ColorFormat();
    }

    public class GradientStops : IEnumerable
    {
        internal readonly List<GradientStop> Items = new List<GradientStop>();
        /// <summary>
        /// The position is ignored and each stop is appended at the end; in Office, Insert places
        /// the new stop at the given position along the gradient.
        /// </summary>
        public void Insert(int rgb, float position)
        {
            var stop = new GradientStop();
            stop.Color.RGB = rgb;
            Items.Add(stop);
        }
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class FillFormat
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
        public ColorFormat ForeColor { get; } = new ColorFormat();
        public ColorFormat BackColor { get; } = new ColorFormat();
        public MsoFillType Type { get; set; } = MsoFillType.msoFillSolid;
        public GradientStops GradientStops { get; } = new GradientStops();
    }

    public class LineFormat
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
        public ColorFormat ForeColor { get; } = new ColorFormat();
        public ColorFormat BackColor { get; } = new ColorFormat();
    }

    /// <summary>Shapes of a SmartArt node.</summary>
    public class ShapeRange
    {
        public FillFormat Fill { get; } = new FillFormat();
        public LineFormat Line { get; } = new LineFormat();
    }

    public class SmartArtColor
    {
        public string Name { get; set; }
    }

    public class SmartArtColors
    {
        /// <summary>
        /// Only two colour schemes are held, indexed from 1; Office's SmartArtColors collection
        /// holds many more.
        /// </summary>
        private readonly List<SmartArtColor> items = new List<SmartArtColor>
        {
            new SmartArtColor { Name = "Dark 1 Outline" }, new SmartArtColor { Name = "Colorful" }
        };
        public SmartArtColor this[object index] => items[(int)index - 1];
    }

    public class SmartArtNode
    {
        public ShapeRange Shapes { get; } = new ShapeRange();
    }

    public class SmartArtNodes : IEnumerable
    {
        internal readonly List<SmartArtNode> Items = new List<SmartArtNode>();
        public SmartArtNode Add()
        {
            var node = new SmartArtNode();
            Items.Add(node);
            return node;
        }
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class SmartArt
    {
        public SmartArtColor Color { get; set; }
        public SmartArtNodes AllNodes { get; } = new SmartArtNodes();
    }

    public class COMAddIn
    {
        public string Description { get; set; }
    }

    public class COMAddIns : IEnumerable
    {
        internal readonly List<COMAddIn> Items = new List<COMAddIn>();
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }
}
