/*
 * Tests layout helpers that change a Word document. Poem layouts depend on the CreatePoemType
 * setting: type 0 gives a section in two right-to-left text columns or an indented block, and type
 * 1 gives a table with merged cells. Other tests cover inserting a floating picture, turning a
 * content control or text into an inline image, and grayscale conversion of pictures, shapes,
 * groups, canvases, gradient stops, text colour and charts. The last test sets the normal-text
 * flag on equation function arguments, including nested ones. Poem selects the lines, sets the
 * layout type for one call and restores the setting afterwards.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using NorroRio.Properties;
using Xunit;
using Shape = Microsoft.Office.Interop.Word.Shape;

namespace NorroRio.Tests
{
    public class LayoutTests : AddInTest
    {
        /// <summary>
        /// The message shown when the selection holds fewer than two lines.
        /// </summary>
        private const string OneLine = "بیشتر از یک سطر را باید انتخاب کنید";
        /// <summary>
        /// Green puts 74 in the green byte, which is 0x004A00 or (0,74,0). Grey repeats 53 in all
        /// three bytes, so one constant can check every converted colour.
        /// </summary>
        private const int Green = 74 << 8, Grey = 53 * 0x010101; // luminosity of (0,74,0) is 53
        private const int Red = 0xFF; // Office keeps red in the low byte (0x00BBGGRR): luminosity 53 too

        /// <summary>Lays out lines a,b,c,d (selected between "x" and "y") with the poem type given.</summary>
        private Document Poem(int type, Action<Document> layout, string lines = "a\rb\rc\rd\r")
        {
            // "x\r" takes positions 0 and 1, so the range from 2 to 2 + lines.Length covers
            // exactly the lines. For "a\rb\rc\rd\r" that is 2 to 10.
            var doc = NewDocument("x\r" + lines + "y");
            doc.Range(2, 2 + lines.Length).Select();
            // Settings.Default is process-wide, so the previous type is restored in finally, even
            // if the layout throws.
            int saved = Settings.Default.VirastarSettings_CreatePoemType;
            Settings.Default.VirastarSettings_CreatePoemType = type;
            try { layout(doc); }
            finally { Settings.Default.VirastarSettings_CreatePoemType = saved; }
            return doc;
        }

        /// <summary>
        /// A blank 200 by 100 PNG, whose 2:1 ratio lets the picture test check that the width stays
        /// twice the height.
        /// </summary>
        private static string Picture()
        {
            var path = Path.Combine(Path.GetTempPath(), "norrorio-test-picture.png");
            using (var bitmap = new Bitmap(200, 100)) bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            return path;
        }

        [Fact]
        public void TwoColumnPoemInTextColumnsInterleavesTheLinesInARightToLeftSection()
        {
            // Type 0 puts continuous section breaks around the lines, giving three sections with
            // the poem alone in the middle one.
            var doc = Poem(0, DedicatedFunctions.poemTwoColumn);

            Assert.Equal(3, doc.Sections.Count);
            // The paragraph marks become line breaks \v, and the lines are reordered so that odd
            // lines come before even ones: a, c, b, d.
            Assert.Equal("a\vc\vb\vd\v\f", doc.Sections[2].Range.Text);
            Assert.All(new[] { doc.Sections[1], doc.Sections[2] }, s => Assert.Equal(WdBreakType.wdSectionBreakContinuous, s.BreakType));
            var columns = doc.Sections[2].PageSetup.TextColumns;
            Assert.Equal(2, columns.Count);
            Assert.Equal(WdFlowDirection.wdFlowRtl, columns.FlowDirection);
            Assert.Equal(WdSectionDirection.wdSectionDirectionRtl, doc.Sections[2].PageSetup.SectionDirection);
            Assert.Equal(new[] { "حالت شعر دو ستونه" }, Word.UndoRecord.Records);
        }

        [Fact]
        public void PoemTablesHoldTheLinesInMergedCellsAndOneLineIsRefused()
        {
            var doc = Poem(1, DedicatedFunctions.poemOneColumn, "a\rb\rc\r");
            var table = doc.Tables[1];
            // 595.3 is the A4 width in points. The test takes 144 off it as the text width, which
            // the table widths are measured against.
            float text = 595.3f - 144f;
            Assert.Equal("{tableOneColumnPoem}", table.ID);
            // The one-column table holds every line in a single merged cell, joined by \v.
            Assert.Equal("a\vb\vc\v", table.Cell(1, 1).Range.Text);
            Assert.Equal(text - 144f, table.PreferredWidth, 2);

            doc = Poem(1, DedicatedFunctions.poemTwoColumn);
            table = doc.Tables[1];
            Assert.Equal("{tableTwoColumnPoem}", table.ID);
            // The two-column table has three columns: odd lines go in the first, the middle one is
            // an empty 10 mm gap, and even lines go in the third.
            Assert.Equal(new[] { "a\vc\v", "", "b\vd\v" }, new[] { 1, 2, 3 }.Select(c => table.Cell(1, c).Range.Text));
            Assert.Equal(Word.MillimetersToPoints(10), table.Columns[2].Width);
            Assert.Equal(text - 72f, table.PreferredWidth, 2);
            // Each successful layout leaves exactly one named undo record, and the two table
            // layouts above account for both.
            Assert.Equal(new[] { "حالت شعر تک ستونه", "حالت شعر دو ستونه" }, Word.UndoRecord.Records);

            doc = Poem(0, DedicatedFunctions.poemOneColumn, "a\rb\r");
            // Type 0 in one column adds no table. It joins the lines into one paragraph with \v
            // and indents it 4.5 cm from the right.
            Assert.Equal("x\ra\vb\v\ry\r", doc.Content.Text);
            Assert.Equal(Word.CentimetersToPoints(4.5f), doc.Content.Paragraphs[2].Range.ParagraphFormat.RightIndent);

            using (var boxes = new Boxes())
            {
                // Both types with both layouts refuse a single line, so four messages are shown
                // and no table, section or column is added.
                foreach (int type in new[] { 0, 1 })
                {
                    doc = Poem(type, DedicatedFunctions.poemOneColumn, "a\r");
                    Assert.Equal(0, doc.Tables.Count);
                    doc = Poem(type, DedicatedFunctions.poemTwoColumn, "a\r");
                    Assert.Equal(0, doc.Tables.Count);
                    Assert.Equal(1, doc.Sections.Count);
                    Assert.Equal(1, doc.Sections[1].PageSetup.TextColumns.Count);
                }
                Assert.Equal(Enumerable.Repeat(OneLine, 4), boxes.Texts);
            }
        }

        [Fact]
        public void InsertPictureFloatsItCentredOnThePageTwentyEightMillimetresHigh()
        {
            var doc = NewDocument("x");
            // insertPicture takes the wrap type and returns a range for the inserted picture.
            var range = DedicatedFunctions.insertPicture(doc.ActiveWindow.Selection, Picture(), WdWrapType.wdWrapSquare);

            var shape = doc.Shapes.Cast<Shape>().Single();
            Assert.NotNull(range);
            Assert.Equal(MsoShapeType.msoPicture, shape.Type);
            // The height is fixed at 28 mm and the width follows the 2:1 picture, so it is 56 mm.
            Assert.Equal(Word.MillimetersToPoints(28), shape.Height, 2);
            Assert.Equal(2 * shape.Height, shape.Width, 2);
            Assert.Equal(WdWrapType.wdWrapSquare, shape.WrapFormat.Type);
            Assert.Equal(WdRelativeVerticalPosition.wdRelativeVerticalPositionPage, shape.RelativeVerticalPosition);
            // Centred on an A4 page: 841.9 is its height in points, and the offsets are half of
            // the space left over.
            Assert.Equal((595.3f - shape.Width) / 2, shape.Left, 2);
            Assert.Equal((841.9f - shape.Height) / 2, shape.Top, 2);
        }

        [Fact]
        public void TextImagesReplaceTheControlOrGoAtTheSelectionAndTheirFilesAreRemoved()
        {
            var doc = NewDocument("بسم الله\r");
            var cc = doc.ContentControls.Add(WdContentControlType.wdContentControlRichText, doc.Range(0, 8));
            // Both locks are set, so the replacement has to work on a control whose contents and
            // removal are locked.
            cc.LockContents = cc.LockContentControl = true;
            DedicatedFunctions.ContentControlToImage(doc, cc);
            doc.Range(1, 1).Select();
            DedicatedFunctions.BesmellahToImage(doc.ActiveWindow.Selection, 100, "B Nazanin", "بسم الله الرحمن الرحیم");

            Assert.Equal(0, doc.ContentControls.Count);
            // The control's text is replaced by the image, so only the two paragraph marks remain
            // as text.
            Assert.Equal("\r\r", doc.Content.Text);
            var shapes = doc.Shapes.Cast<Shape>().ToList();
            Assert.Equal(2, shapes.Count);
            Assert.All(shapes, s => Assert.Equal(WdWrapType.wdWrapInline, s.WrapFormat.Type));
            Assert.All(shapes, s => Assert.True(s.Width > s.Height && s.Height > 0));
            // The temp image file behind the first picture is removed once the image is in the
            // document.
            Assert.False(File.Exists(shapes[0].ImagePath));
        }

        [Fact]
        public void TempImageIsWrittenReadablyAndAMissingPictureShowsTheBox()
        {
            using (var bitmap = new Bitmap(30, 20))
            {
                // The bitmap is saved as .jpg in the add-in's temp subfolder under the given name.
                var path = DedicatedFunctions.copyImageToTempFolder(bitmap, "norrorio-test");
                Assert.EndsWith("c6f9eafb-8787-4e75-9a9a-088b74035e2c\\norrorio-test.jpg", path);
                // Reading the bytes into memory keeps the file from being locked, so it can be
                // removed right after.
                using (var image = Image.FromStream(new MemoryStream(File.ReadAllBytes(path))))
                    Assert.Equal(bitmap.Size, image.Size);
                DedicatedFunctions.removeFileFromSystem(path);
            }

            var doc = NewDocument("x");
            using (var boxes = new Boxes())
            {
                // A path that does not exist gives null and one message box, and inserts no shape.
                Assert.Null(DedicatedFunctions.insertPicture(doc.ActiveWindow.Selection, Path.Combine(Path.GetTempPath(), "norrorio-none.png")));
                Assert.StartsWith("فایل عکس مورد نظر یافت نشد!", Assert.Single(boxes.Texts));
            }
            Assert.Equal(0, doc.Shapes.Count);
        }

        [Fact]
        public void GrayscaleTurnsEachShapeGreyOnceAndPicturesAndChartsByTheirOwnSetting()
        {
            var doc = NewDocument("x");
            // The inline picture is handled through its own overload, because it is not in
            // doc.Shapes.
            var picture = doc.Content.InlineShapes.AddPicture(Picture(), Range: doc.Range(0, 0));
            var box = doc.Shapes.AddShape(1, 0, 0, 50, 50);
            var boxText = box.TextFrame.TextRange;
            boxText.Text = "t";
            boxText.Font.TextColor.RGB = Red;
            boxText.Collapse(WdCollapseDirection.wdCollapseEnd);
            // A picture inside a text box, reached only through the box's text frame.
            var boxed = boxText.InlineShapes.AddPicture(Picture());
            box.Fill.Type = MsoFillType.msoFillGradient;
            box.Fill.GradientStops.Insert(Green, 0.5f);
            var canvas = doc.Shapes.AddCanvas(0, 0, 100, 100);
            var grouped = new[] { doc.Shapes.AddShape(1, 0, 0, 9, 9), doc.Shapes.AddShape(1, 0, 0, 9, 9) };
            // The two shapes just added are at indices 3 and 4, after the box and the canvas, and
            // grouping them means they are reached only through the group.
            var group = doc.Shapes.Range(new object[] { 3, 4 }).Group();
            var painted = grouped.Concat(new[] { box, canvas.CanvasItems.AddShape(1, 0, 0, 9, 9), canvas.CanvasItems.AddShape(1, 0, 0, 9, 9) }).ToList();
            foreach (var s in painted) s.Fill.ForeColor.RGB = s.Line.ForeColor.RGB = Green;
            // The chart checks that charts are converted through their own colour setting, not
            // through fills.
            var chart = doc.Shapes.AddChart2();

            DedicatedFunctions.convertToGrayScaleShape(picture);
            // Only top-level shapes are passed, so the grouped shapes, the canvas shapes and the
            // boxed picture turn grey only if the conversion descends into them.
            foreach (Shape s in doc.Shapes) DedicatedFunctions.convertToGrayScaleShape(s);

            Assert.All(new[] { picture, boxed }, p => Assert.Equal(MsoPictureColorType.msoPictureGrayscale, p.PictureFormat.ColorType));
            Assert.Equal(5, chart.Chart.ChartColor);
            Assert.All(painted, s => Assert.Equal(new[] { Grey, Grey }, new[] { s.Fill.ForeColor.RGB, s.Line.ForeColor.RGB }));
            // The red text in the box turns the same grey, since red also has a luminosity of 53.
            Assert.Equal(Grey, box.TextFrame.TextRange.Font.TextColor.RGB);
            // The single inserted gradient stop gets the grey colour as well.
            Assert.Equal(Grey, box.Fill.GradientStops.Cast<GradientStop>().Single().Color.RGB);
        }

        [Fact]
        public void GrayscaleOverloadsAndKindsAndTheErrorsTheyTolerate()
        {
            var red = Color.Red;
            // For pure red (255,0,0), lightness (255 + 0) / 2 gives 127, average 255 / 3 gives 85,
            // and luminosity gives 53. An unknown kind gives 0.
            Assert.Equal(new[] { 127, 85, 53, 0 }, new[] { DedicatedFunctions.GrayScaleType.Lightness, DedicatedFunctions.GrayScaleType.Average, DedicatedFunctions.GrayScaleType.Luminosity, (DedicatedFunctions.GrayScaleType)99 }
                .Select(t => DedicatedFunctions.convertRGBToGrayscale(red, t)));

            var doc = NewDocument("x\ry");
            var picture = doc.Content.InlineShapes.AddPicture(Picture(), Range: doc.Range(0, 0));
            var shape = doc.Shapes.AddShape(1, 0, 0, 9, 9, doc.Range(0, 0));
            var node = shape.SmartArt.AllNodes.Add();
            // The same green is set on an inline picture, a shape and a SmartArt node's shapes,
            // which are converted through separate overloads.
            picture.Fill.ForeColor.RGB = shape.Fill.ForeColor.RGB = node.Shapes.Fill.ForeColor.RGB = Green;
            DedicatedFunctions.setColorsShapeAsGrayscale(picture);
            DedicatedFunctions.setColorsShapeAsGrayscale(node.Shapes);
            shape.Select();
            DedicatedFunctions.convertToGrayScaleShape(doc.ActiveWindow.Selection.ShapeRange);
            Assert.Equal(new[] { Grey, Grey, Grey }, new[] { picture.Fill.ForeColor.RGB, shape.Fill.ForeColor.RGB, node.Shapes.Fill.ForeColor.RGB });
            // Converting the inline picture also sets its outside border to black.
            Assert.Equal(WdColor.wdColorBlack, picture.Borders.OutsideColor);

            doc.Range(4, 4).Select();
            // A selection with no shapes yields an empty ShapeRange, and the conversion accepts it
            // without error.
            DedicatedFunctions.convertToGrayScaleShape(doc.ActiveWindow.Selection.ShapeRange);
            // Deleting the text that holds the shape's anchor leaves the shape object unusable.
            doc.Range(0, 3).Text = "";
            DedicatedFunctions.convertToGrayScaleShape(shape);
            // convertToGrayScaleShape tolerates the unusable shape, while
            // setColorsShapeAsGrayscale throws an Exception with this English message.
            Assert.Equal("Bug in Fill black and white a shape", Assert.Throws<Exception>(() => DedicatedFunctions.setColorsShapeAsGrayscale(shape)).Message);
        }

        [Fact]
        public void EquationFunctionArgumentsBecomeNormalTextIncludingNestedOnes()
        {
            var doc = NewDocument("x/y+z");
            doc.Content.OMaths.Add(doc.Range(0, 5));
            var math = doc.Content.OMaths.Cast<OMath>().Single();
            var frac = math.Functions.Add(math.Range, WdOMathFunctionType.wdOMathFunctionFrac);
            // The third argument of Functions.Add is the argument count, so this fraction has one
            // argument and the total is 2 + 1 + 2 = 5.
            var second = math.Functions.Add(math.Range, WdOMathFunctionType.wdOMathFunctionFrac, 1);
            // This fraction is nested in the first argument of the first fraction, so it is
            // reached only by recursing into that argument.
            var nested = frac.Args.Item(1).Functions.Add(math.Range, WdOMathFunctionType.wdOMathFunctionFrac);

            DedicatedFunctions.recursiveOMathFunctions(math);

            var args = new[] { frac, second, nested }.SelectMany(f => Enumerable.Range(1, f.Args.Count).Select(f.Args.Item)).ToList();
            Assert.Equal(5, args.Count);
            Assert.All(args, a => Assert.True(a.NormalText));
            // Only the arguments are switched to normal text, and the equation object itself keeps
            // its flag unset.
            Assert.False(math.NormalText);
        }
    }
}
