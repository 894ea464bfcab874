using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using NorroRio.Constants;
using NorroRio.Models;
using NorroRio.Templates;
using System;
using System.Collections.Generic;
using System.Linq;
using Shape = Microsoft.Office.Interop.Word.Shape;
using ShapeRange = Microsoft.Office.Interop.Word.ShapeRange;

namespace NorroRio
{
    /// <summary>
    /// Summation of a category that, outside this category, know more about ShivaNegar
    /// </summary>
    partial class DedicatedFunctions
    {
        /// <summary>
        /// <para>
        /// <br>      Change <u>shapeObject</u> to grayscale</br>
        /// This function uses several other functions to convert shapes.
        /// </para>
        /// </summary>
        /// <param name="shapeObject">InlineShape or Shape or ShapeRange</param>
        /// <exception cref="System.Exception">
        /// This function intentionally not entering exception treatment against unexpected errors mainly because of ambiguity about nature of object arriving to convert is not clear
        /// </exception>
        internal static void convertToGrayScaleShape(object shapeObject)
        {
            if (shapeObject is InlineShape)
            {
                InlineShape s = (InlineShape)shapeObject;
                // Each branch runs inside a try block that swallows every exception, so an
                // unsupported or failing shape is left as it was and never stops the caller's loop
                // over many shapes.
                try
                {
                    if (s.Type == WdInlineShapeType.wdInlineShapePicture || s.Type == WdInlineShapeType.wdInlineShapeLinkedPicture || s.Type == WdInlineShapeType.wdInlineShapePictureBullet)
                        s.PictureFormat.ColorType = MsoPictureColorType.msoPictureGrayscale;
                    else if (s.Type == WdInlineShapeType.wdInlineShapeChart)
                        s.Chart.ChartColor = 5; // Decisive values: 5,6,8,9,10,11,12,13,16,17,18,19,22,23,25,26,27,28,31
                    else if (s.Type == WdInlineShapeType.wdInlineShapeSmartArt)
                    {
                        // SmartArtColors is indexed from 1, as Office collections are. The whole
                        // diagram takes that colour scheme first, and then each node's own shapes
                        // are greyed, because nodes can carry explicit colours that override the
                        // scheme.
                        s.SmartArt.Color = Globals.ThisAddIn.Application.SmartArtColors[1];
                        foreach (SmartArtNode smartArtNode in s.SmartArt.AllNodes)
                            setColorsShapeAsGrayscale(smartArtNode.Shapes);
                    }
                    else if (s.Type == WdInlineShapeType.wdInlineShapeOLEControlObject || s.Type == WdInlineShapeType.wdInlineShapeEmbeddedOLEObject || s.Type == WdInlineShapeType.wdInlineShapeLinkedOLEObject || s.Type == WdInlineShapeType.wdInlineShapeOWSAnchor || s.Type == WdInlineShapeType.wdInlineShapeHorizontalLine || s.Type == WdInlineShapeType.wdInlineShapePictureHorizontalLine || s.Type == WdInlineShapeType.wdInlineShapeLinkedPictureHorizontalLine) { }
                    else setColorsShapeAsGrayscale(s);
                }
                catch (Exception) { }
            }
            else if (shapeObject is Shape)
            {
                Shape s = (Shape)shapeObject;
                try
                {
                    if (s.Type == MsoShapeType.msoPicture || s.Type == MsoShapeType.msoLinkedPicture) s.PictureFormat.ColorType = MsoPictureColorType.msoPictureGrayscale;
                    else if (s.Type == MsoShapeType.msoCanvas)
                    {
                        // Canvas and group items are fed back into this method, so nested groups
                        // are handled recursively. Web videos and nested canvases are skipped
                        // here.
                        foreach (Shape CanvasItem in s.CanvasItems)
                            if (CanvasItem.ID != previousCanvasShapeId && CanvasItem.Type != MsoShapeType.msoWebVideo && CanvasItem.Type != MsoShapeType.msoCanvas) // Web videos are exposed to the error of becoming colored when changing colors. And about Canvas, since it is a shape, it is probably not necessary, but the inside of the Canvas is investigated, but it cannot be seen that different parts of the canvas have different colors
                            {
                                // previousCanvasShapeId and previousGroupShapeId hold the last ID
                                // visited. An item whose ID equals the one just handled is
                                // skipped, which stops the same child from being processed twice
                                // in a row during recursion.
                                previousCanvasShapeId = CanvasItem.ID;
                                convertToGrayScaleShape(CanvasItem);
                            }
                    }
                    else if (s.Type == MsoShapeType.msoGroup)
                    {
                        foreach (Shape GroupShape in s.GroupItems)
                            if (GroupShape.ID != previousGroupShapeId)
                            {
                                previousGroupShapeId = GroupShape.ID;
                                convertToGrayScaleShape(GroupShape);
                            }
                    }
                    else if (s.Type == MsoShapeType.msoChart) s.Chart.ChartColor = 5; // Decisive values: 5,6,8,9,10,11,12,13,16,17,18,19,22,23,25,26,27,28,31
                    else if (s.Type == MsoShapeType.msoSmartArt)
                    {
                        s.SmartArt.Color = Globals.ThisAddIn.Application.SmartArtColors[1];
                        foreach (SmartArtNode smartArtNode in s.SmartArt.AllNodes)
                            setColorsShapeAsGrayscale(smartArtNode.Shapes);
                    }
                    else if (s.Type == MsoShapeType.msoOLEControlObject || s.Type == MsoShapeType.msoEmbeddedOLEObject || s.Type == MsoShapeType.msoLinkedOLEObject || s.Type == MsoShapeType.msoMedia) { }
                    else setColorsShapeAsGrayscale(s);
                }
                catch (Exception) { }
            }
            else if (shapeObject is ShapeRange) setColorsShapeAsGrayscale((ShapeRange)shapeObject);
        }

        /// <summary>
        /// <para>
        /// <br>      Changing <u>shape</u> colors depending on their type</br>
        /// Inline and non-inline shapes have different properties, therefore two modules with the same name, one used for inline shapes and one for non-inline shapes, and in this naturally Core shape is Word Core (Office Core do not have Text property at all)
        /// </para>
        /// </summary>
        /// <param name="shape">Any non-inline shape, either shape or shape range</param>
        /// <param name="grayScaleType">How to change colors</param>
        /// <exception cref="System.Exception">
        /// This function intentionally is not handling exception mainly because exceptions related to element's property occur frequently
        /// </exception>
        internal static void setColorsShapeAsGrayscale(Microsoft.Office.Core.ShapeRange shape, GrayScaleType grayScaleType = GrayScaleType.Luminosity)
        {
            int current_color_value = 0;
            System.Drawing.Color live_color = new System.Drawing.Color();

            try
            {
                // The null-conditional check means a range without a Fill object skips the fill
                // step instead of throwing.
                if (shape.Fill?.Visible == Microsoft.Office.Core.MsoTriState.msoTrue) // Searching through each element of shape, because many bugs could happen, this search being time consuming, is done under precaution control
                {
                    current_color_value = convertRGBToGrayscale(System.Drawing.ColorTranslator.FromOle(shape.Fill.ForeColor.RGB), grayScaleType);
                    // The alpha is 0 and R, G and B are equal, so ToArgb yields a value whose
                    // three low bytes are the same grey. That makes the byte order of Office's RGB
                    // property irrelevant on write. Example: a grey of 128 gives 0x00808080.
                    live_color = System.Drawing.Color.FromArgb(0, current_color_value, current_color_value, current_color_value);
                    shape.Fill.ForeColor.RGB = live_color.ToArgb();
                    current_color_value = convertRGBToGrayscale(System.Drawing.ColorTranslator.FromOle(shape.Fill.BackColor.RGB), grayScaleType);
                    live_color = System.Drawing.Color.FromArgb(0, current_color_value, current_color_value, current_color_value);
                    shape.Fill.BackColor.RGB = live_color.ToArgb();
                    // Gradient stops carry their own colours, so a gradient fill still shows
                    // colour unless each stop is greyed as well as the fore and back colours.
                    if (shape.Fill.Type == MsoFillType.msoFillGradient) foreach (GradientStop gradientStop in shape.Fill.GradientStops)
                        {
                            current_color_value = convertRGBToGrayscale(System.Drawing.ColorTranslator.FromOle(gradientStop.Color.RGB), grayScaleType);
                            live_color = System.Drawing.Color.FromArgb(0, current_color_value, current_color_value, current_color_value);
                            gradientStop.Color.RGB = live_color.ToArgb();
                        }
                }
            }
            catch (Exception ex)
            {
                // Only the listed HResults are tolerated, and they come from shapes without a
                // usable colour. Any other failure is rethrown as a new Exception that carries
                // only this message, not the original error.
                if (ex.HResult != -2147024809 && ex.HResult != -2146827864) throw new Exception("Bug in Fill black and white a shape range Core"); // Because of issues related to theme color usage, shape possibly has no color, in this case it is covered
            }

            try
            {
                if (shape.Line.Visible == Microsoft.Office.Core.MsoTriState.msoTrue)
                {
                    current_color_value = convertRGBToGrayscale(System.Drawing.ColorTranslator.FromOle(shape.Line.ForeColor.RGB), grayScaleType);
                    live_color = System.Drawing.Color.FromArgb(0, current_color_value, current_color_value, current_color_value);
                    shape.Line.ForeColor.RGB = live_color.ToArgb();
                    current_color_value = convertRGBToGrayscale(System.Drawing.ColorTranslator.FromOle(shape.Line.BackColor.RGB), grayScaleType);
                    live_color = System.Drawing.Color.FromArgb(0, current_color_value, current_color_value, current_color_value);
                    shape.Line.BackColor.RGB = live_color.ToArgb();
                }
            }
            catch (Exception ex)
            {
                if (ex.HResult != -2147024809 && ex.HResult != -2146827864) throw new Exception("Bug in Line black and white a shape range Core"); // Because of issues related to theme color usage, shape possibly has no color, in this case it is covered
            }
        }

        /// <summary>
        /// Word version of the above function
        /// </summary>
        internal static void setColorsShapeAsGrayscale(ShapeRange shape, GrayScaleType grayScaleType = GrayScaleType.Luminosity)
        {
            int current_color_value = 0;
            System.Drawing.Color live_color = new System.Drawing.Color();

            try
            {
                if (shape.Fill.Visible == MsoTriState.msoTrue) // Searching through each element of shape, because many bugs could happen, this search being time consuming, is done under precaution control
                {
                    current_color_value = convertRGBToGrayscale(System.Drawing.ColorTranslator.FromOle(shape.Fill.ForeColor.RGB), grayScaleType);
                    live_color = System.Drawing.Color.FromArgb(0, current_color_value, current_color_value, current_color_value);
                    shape.Fill.ForeColor.RGB = live_color.ToArgb();
                    current_color_value = convertRGBToGrayscale(System.Drawing.ColorTranslator.FromOle(shape.Fill.BackColor.RGB), grayScaleType);
                    live_color = System.Drawing.Color.FromArgb(0, current_color_value, current_color_value, current_color_value);
                    shape.Fill.BackColor.RGB = live_color.ToArgb();
                    if (shape.Fill.Type == MsoFillType.msoFillGradient) foreach (GradientStop gradientStop in shape.Fill.GradientStops)
                        {
                            current_color_value = convertRGBToGrayscale(System.Drawing.ColorTranslator.FromOle(gradientStop.Color.RGB), grayScaleType);
                            live_color = System.Drawing.Color.FromArgb(0, current_color_value, current_color_value, current_color_value);
                            gradientStop.Color.RGB = live_color.ToArgb();
                        }
                }
            }
            catch (Exception ex)
            {
                if (ex.HResult != -2147024809 && ex.HResult != -2146827864) throw new Exception("Bug in Fill black and white a shape range"); // Because of issues related to theme color usage, shape possibly has no color, in this case it is covered
            }

            try
            {
                if (shape.Line.Visible == MsoTriState.msoTrue)
                {
                    current_color_value = convertRGBToGrayscale(System.Drawing.ColorTranslator.FromOle(shape.Line.ForeColor.RGB), grayScaleType);
                    live_color = System.Drawing.Color.FromArgb(0, current_color_value, current_color_value, current_color_value);
                    shape.Line.ForeColor.RGB = live_color.ToArgb();
                    current_color_value = convertRGBToGrayscale(System.Drawing.ColorTranslator.FromOle(shape.Line.BackColor.RGB), grayScaleType);
                    live_color = System.Drawing.Color.FromArgb(0, current_color_value, current_color_value, current_color_value);
                    shape.Line.BackColor.RGB = live_color.ToArgb();
                }
            }
            catch (Exception ex)
            {
                if (ex.HResult != -2147024809 && ex.HResult != -2146827864) throw new Exception("Bug in Line black and white a shape range"); // Because of issues related to theme color usage, shape possibly has no color, in this case it is covered
            }

            try
            {
                // HasText is compared with -1 because Office reports true as msoTrue, which is -1,
                // not 1.
                if (shape.TextFrame.HasText == -1)
                {
                    current_color_value = convertRGBToGrayscale(System.Drawing.ColorTranslator.FromOle(shape.TextFrame.TextRange.Font.TextColor.RGB), grayScaleType);
                    live_color = System.Drawing.Color.FromArgb(0, current_color_value, current_color_value, current_color_value);
                    shape.TextFrame.TextRange.Font.TextColor.RGB = live_color.ToArgb();
                    // Pictures and shapes inside the text box go back through the dispatcher, so
                    // nested content is greyed recursively.
                    foreach (InlineShape inlineShape in shape.TextFrame.TextRange.InlineShapes) convertToGrayScaleShape(inlineShape);
                    if (shape.TextFrame.TextRange.ShapeRange != null) convertToGrayScaleShape(shape.TextFrame.TextRange.ShapeRange);
                }
            }
            catch (Exception ex)
            {
                // The text step tolerates one more HResult than the fill and line steps.
                if (ex.HResult != -2147024809 && ex.HResult != -2147467259 && ex.HResult != -2146827864) throw new Exception("Bug in Text black and white a shape range"); // Because of issues related to theme color usage, shape possibly has no color, in this case it is covered
            }
        }

        /// <summary>
        /// Word version of the first function
        /// </summary>
        internal static void setColorsShapeAsGrayscale(Shape shape, GrayScaleType grayScaleType = GrayScaleType.Luminosity)
        {
            int current_color_value = 0;
            System.Drawing.Color live_color = new System.Drawing.Color();

            try
            {
                if (shape.Fill.Visible == MsoTriState.msoTrue) // Searching through each element of shape, because many bugs could happen, this search being time consuming, is done under precaution control
                {
                    current_color_value = convertRGBToGrayscale(System.Drawing.ColorTranslator.FromOle(shape.Fill.ForeColor.RGB), grayScaleType);
                    live_color = System.Drawing.Color.FromArgb(0, current_color_value, current_color_value, current_color_value);
                    shape.Fill.ForeColor.RGB = live_color.ToArgb();
                    current_color_value = convertRGBToGrayscale(System.Drawing.ColorTranslator.FromOle(shape.Fill.BackColor.RGB), grayScaleType);
                    live_color = System.Drawing.Color.FromArgb(0, current_color_value, current_color_value, current_color_value);
                    shape.Fill.BackColor.RGB = live_color.ToArgb();
                    if (shape.Fill.Type == MsoFillType.msoFillGradient) foreach (GradientStop gradientStop in shape.Fill.GradientStops)
                        {
                            current_color_value = convertRGBToGrayscale(System.Drawing.ColorTranslator.FromOle(gradientStop.Color.RGB), grayScaleType);
                            live_color = System.Drawing.Color.FromArgb(0, current_color_value, current_color_value, current_color_value);
                            gradientStop.Color.RGB = live_color.ToArgb();
                        }
                }
            }
            catch (Exception ex)
            {
                if (ex.HResult != -2147024809 && ex.HResult != -2146827864) throw new Exception("Bug in Fill black and white a shape"); // Because of issues related to theme color usage, shape possibly has no color, in this case it is covered
            }

            try
            {
                if (shape.Line.Visible == MsoTriState.msoTrue)
                {
                    current_color_value = convertRGBToGrayscale(System.Drawing.ColorTranslator.FromOle(shape.Line.ForeColor.RGB), grayScaleType);
                    live_color = System.Drawing.Color.FromArgb(0, current_color_value, current_color_value, current_color_value);
                    shape.Line.ForeColor.RGB = live_color.ToArgb();
                    current_color_value = convertRGBToGrayscale(System.Drawing.ColorTranslator.FromOle(shape.Line.BackColor.RGB), grayScaleType);
                    live_color = System.Drawing.Color.FromArgb(0, current_color_value, current_color_value, current_color_value);
                    shape.Line.BackColor.RGB = live_color.ToArgb();
                }
            }
            catch (Exception ex)
            {
                if (ex.HResult != -2147024809 && ex.HResult != -2146827864) throw new Exception("Bug in Line black and white a shape"); // Because of issues related to theme color usage, shape possibly has no color, in this case it is covered
            }

            try
            {
                if (shape.TextFrame.HasText == -1)
                {
                    current_color_value = convertRGBToGrayscale(System.Drawing.ColorTranslator.FromOle(shape.TextFrame.TextRange.Font.TextColor.RGB), grayScaleType);
                    live_color = System.Drawing.Color.FromArgb(0, current_color_value, current_color_value, current_color_value);
                    shape.TextFrame.TextRange.Font.TextColor.RGB = live_color.ToArgb();
                    foreach (InlineShape inlineShape in shape.TextFrame.TextRange.InlineShapes) convertToGrayScaleShape(inlineShape);
                    if (shape.TextFrame.TextRange.ShapeRange != null) convertToGrayScaleShape(shape.TextFrame.TextRange.ShapeRange);
                }
            }
            catch (Exception ex)
            {
                if (ex.HResult != -2147024809 && ex.HResult != -2147467259 && ex.HResult != -2146827864) throw new Exception("Bug in Text black and white a shape"); // Because of issues related to theme color usage, shape possibly has no color, in this case it is covered
            }
        }

        /// <summary>
        /// Word version of the first function (for inline shapes)
        /// </summary>
        internal static void setColorsShapeAsGrayscale(InlineShape iShape, GrayScaleType grayScaleType = GrayScaleType.Luminosity)
        {
            int current_color_value = 0;
            System.Drawing.Color live_color = new System.Drawing.Color();

            try
            {
                if (iShape.Fill.Visible == Microsoft.Office.Core.MsoTriState.msoTrue) // Searching through each element of shape, because many bugs could happen, this search being time consuming, is done under precaution control
                {
                    current_color_value = convertRGBToGrayscale(System.Drawing.ColorTranslator.FromOle(iShape.Fill.ForeColor.RGB), grayScaleType);
                    live_color = System.Drawing.Color.FromArgb(0, current_color_value, current_color_value, current_color_value);
                    iShape.Fill.ForeColor.RGB = live_color.ToArgb();
                    current_color_value = convertRGBToGrayscale(System.Drawing.ColorTranslator.FromOle(iShape.Fill.BackColor.RGB), grayScaleType);
                    live_color = System.Drawing.Color.FromArgb(0, current_color_value, current_color_value, current_color_value);
                    iShape.Fill.BackColor.RGB = live_color.ToArgb();
                    if (iShape.Fill.Type == Microsoft.Office.Core.MsoFillType.msoFillGradient) foreach (Microsoft.Office.Core.GradientStop gradientStop in iShape.Fill.GradientStops)
                        {
                            current_color_value = convertRGBToGrayscale(System.Drawing.ColorTranslator.FromOle(gradientStop.Color.RGB), grayScaleType);
                            live_color = System.Drawing.Color.FromArgb(0, current_color_value, current_color_value, current_color_value);
                            gradientStop.Color.RGB = live_color.ToArgb();
                        }
                }
            }
            catch (Exception ex)
            {
                if (ex.HResult != -2147024809 && ex.HResult != -2146827864) throw new Exception("Bug in Fill black and white a inline shape"); // Because of issues related to theme color usage, shape possibly has no color, in this case it is covered
            }

            try
            {
                if (iShape.Line.Visible == Microsoft.Office.Core.MsoTriState.msoTrue)
                {
                    current_color_value = convertRGBToGrayscale(System.Drawing.ColorTranslator.FromOle(iShape.Line.ForeColor.RGB), grayScaleType);
                    live_color = System.Drawing.Color.FromArgb(0, current_color_value, current_color_value, current_color_value);
                    iShape.Line.ForeColor.RGB = live_color.ToArgb();
                    current_color_value = convertRGBToGrayscale(System.Drawing.ColorTranslator.FromOle(iShape.Line.BackColor.RGB), grayScaleType);
                    live_color = System.Drawing.Color.FromArgb(0, current_color_value, current_color_value, current_color_value);
                    iShape.Line.BackColor.RGB = live_color.ToArgb();
                }
            }
            catch (Exception ex)
            {
                if (ex.HResult != -2147024809 && ex.HResult != -2146827864) throw new Exception("Bug in Line black and white a inline shape"); // Because of issues related to theme color usage, shape possibly has no color, in this case it is covered
            }

            try
            {
                // Inline shape borders are set to black rather than to a computed grey, in both
                // the RGB form and the colour index form.
                iShape.Borders.InsideColor = WdColor.wdColorBlack;
                iShape.Borders.InsideColorIndex = WdColorIndex.wdBlack;
                iShape.Borders.OutsideColor = WdColor.wdColorBlack;
                iShape.Borders.OutsideColorIndex = WdColorIndex.wdBlack;
            }
            catch (Exception ex)
            {
                if (ex.HResult != -2147024809 && ex.HResult != -2146827864) throw new Exception("Bug in Borders black and white a inline shape"); // Because of issues related to theme color usage, shape possibly has no color, in this case it is covered
            }
        }

        /// <summary>
        /// Convert an RGB color to its grayscale equivalent
        /// </summary>
        internal static int convertRGBToGrayscale(System.Drawing.Color color, GrayScaleType grayScaleType)
        {
            // Lightness is the midpoint of the brightest and darkest channels. Example:
            // (200,100,50) gives (200+50)/2 = 125. Integer division drops the half.
            if (grayScaleType == GrayScaleType.Lightness) return (Math.Max(color.R, Math.Max(color.G, color.B)) + Math.Min(color.R, Math.Min(color.G, color.B))) / 2; // Lightness
            // Average is the plain mean with truncation. Example: (30,60,90) gives 60.
            if (grayScaleType == GrayScaleType.Average) return (color.R + color.G + color.B) / 3; // Average
            // Luminosity weights green most. Example: pure red (255,0,0) gives 255×0.21 = 53.55,
            // truncated to 53, while pure green gives 183.
            if (grayScaleType == GrayScaleType.Luminosity) return (int)(color.R * 0.21 + color.G * 0.72 + color.B * +0.07); // Luminosity
            // A grayScaleType outside the three handled kinds maps every colour to 0, which is
            // black.
            return 0;
        }

        /// <summary>
        /// Number of existing chapter pages
        /// </summary>
        internal static int getCurrentChaptersCount(Document doc)
        {
            int count = 0;
            // Only chapters 1 to 10 are counted. A chapter page counts when its document variable
            // exists, whatever its position, so gaps in the numbering do not lower the count.
            foreach (PageIDs pageID in new PageIDs[] { PageIDs._page_Chapter1, PageIDs._page_Chapter2, PageIDs._page_Chapter3, PageIDs._page_Chapter4, PageIDs._page_Chapter5, PageIDs._page_Chapter6, PageIDs._page_Chapter7, PageIDs._page_Chapter8, PageIDs._page_Chapter9, PageIDs._page_Chapter10 })
                if (isStaticVariableExist(doc, pageID.ToString())) count++;
            return count;
        }

        /// <summary>
        /// Dictionary of variable field names and their content control names
        /// </summary>
        internal static Dictionary<string, ContentControlNames> getRelationContentControlAndVariableFieldNames()
        {
            // A new dictionary is built on every call. Keys are the enum names as strings, so they
            // must match the names used when the document variables were stored. Only a Fa entry
            // exists for NameOfCourse.
            return new Dictionary<string, ContentControlNames>
            {
                { VariableFieldIDs._variable_field_Advisor_En.ToString(), ContentControlNames._field_Advisor_En },
                { VariableFieldIDs._variable_field_Advisor_Fa.ToString(), ContentControlNames._field_Advisor_Fa },
                { VariableFieldIDs._variable_field_Author_En.ToString(), ContentControlNames._field_Author_En },
                { VariableFieldIDs._variable_field_Author_Fa.ToString(), ContentControlNames._field_Author_Fa },
                { VariableFieldIDs._variable_field_DefenseDate_En.ToString(), ContentControlNames._field_DefenseDate_En },
                { VariableFieldIDs._variable_field_DefenseDate_Fa.ToString(), ContentControlNames._field_DefenseDate_Fa },
                { VariableFieldIDs._variable_field_Department_En.ToString(), ContentControlNames._field_Department_En },
                { VariableFieldIDs._variable_field_Department_Fa.ToString(), ContentControlNames._field_Department_Fa },
                { VariableFieldIDs._variable_field_FieldOfStudy_En.ToString(), ContentControlNames._field_FieldOfStudy_En },
                { VariableFieldIDs._variable_field_FieldOfStudy_Fa.ToString(), ContentControlNames._field_FieldOfStudy_Fa },
                { VariableFieldIDs._variable_field_AreaOfStudy_En.ToString(), ContentControlNames._field_AreaOfStudy_En },
                { VariableFieldIDs._variable_field_AreaOfStudy_Fa.ToString(), ContentControlNames._field_AreaOfStudy_Fa },
                { VariableFieldIDs._variable_field_Group_En.ToString(), ContentControlNames._field_Group_En },
                { VariableFieldIDs._variable_field_Group_Fa.ToString(), ContentControlNames._field_Group_Fa },
                { VariableFieldIDs._variable_field_AcademicDegree_En.ToString(), ContentControlNames._field_AcademicDegree_En },
                { VariableFieldIDs._variable_field_AcademicDegree_Fa.ToString(), ContentControlNames._field_AcademicDegree_Fa },
                { VariableFieldIDs._variable_field_NameOfCourse_Fa.ToString(), ContentControlNames._field_NameOfCourse_Fa },
                { VariableFieldIDs._variable_field_Supervisor_En.ToString(), ContentControlNames._field_Supervisor_En },
                { VariableFieldIDs._variable_field_Supervisor_Fa.ToString(), ContentControlNames._field_Supervisor_Fa },
                { VariableFieldIDs._variable_field_Title_En.ToString(), ContentControlNames._field_Title_En },
                { VariableFieldIDs._variable_field_Title_Fa.ToString(), ContentControlNames._field_Title_Fa },
                { VariableFieldIDs._variable_field_University_En.ToString(), ContentControlNames._field_University_En },
                { VariableFieldIDs._variable_field_University_Fa.ToString(), ContentControlNames._field_University_Fa },
                { VariableFieldIDs._variable_field_Branch_En.ToString(), ContentControlNames._field_Branch_En },
                { VariableFieldIDs._variable_field_Branch_Fa.ToString(), ContentControlNames._field_Branch_Fa },
            };
        }

        /// <summary>
        /// Get the last ID that exist before or after the selected ID
        /// </summary>
        internal static PageIDs getLastSectionPageID(Document doc, Universities university, TemplateTypes templateTypes, DocumentTypes documentType, PageIDs pageID, WhichIndex whichIndex)
        {
            int order = 0;
            PageIDs result = pageID;
            Dictionary<PageIDs, int> existingPages = new Dictionary<PageIDs, int>();

            foreach (TemplateRelationshipModel relationship in TemplateAccess.getTemplateRelationshipModelList(university, templateTypes, documentType, true))
            {
                // The requested page is never added to the candidates; only its order is taken. If
                // it is missing from the template list, order stays 0, so every existing page
                // counts as coming after it.
                if (relationship.PageID == pageID) order = relationship.Order;
                else if (isStaticVariableExist(doc, relationship.PageID.ToString())) existingPages.Add(relationship.PageID, relationship.Order);
            }
            // The candidates are sorted by template order, so the first entry whose order is
            // greater than the requested one is the nearest existing page after it. Example:
            // existing orders A=2, B=5, C=8 and a requested order of 6 give C for Next and B for
            // Previous.
            var items = existingPages.OrderBy(entry => entry.Value).ToList();
            int lastIndex = items.Count - 1;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].Value > order)
                {
                    if (whichIndex == WhichIndex.Next)
                    {
                        result = (items[i].Key);
                        break;
                    }
                    else if (whichIndex == WhichIndex.Previous)
                    {
                        // With i equal to 0 no existing page comes before, so the requested pageID
                        // itself is returned. With the example orders and a requested order of 1,
                        // Previous returns the input page.
                        if (i > 0) result = (items[i - 1].Key);
                        break;
                    }
                    else break;
                }
                else if (i == lastIndex)
                {
                    // This is reached only when no candidate is later than the requested page. The
                    // last candidate is then returned whether Next or Previous was asked. A
                    // requested order of 9 with the example gives C either way. A tie on the last
                    // candidate's order keeps the input page.
                    if (items[lastIndex].Value < order) result = (items[lastIndex].Key);
                    break;
                }
            }
            // An empty candidate list skips the loop, so the input pageID comes back unchanged.
            return result;
        }

        /// <summary>
        /// Delete a section from document
        /// </summary>
        internal static void deleteSection(Document doc, Section section)
        {
            // Everything up to EndCustomRecord is one undo entry, so a single Undo restores the
            // whole section with its headers, footers and content controls. Any step that throws
            // before EndCustomRecord leaves the custom record open.
            Globals.ThisAddIn.Application.UndoRecord.StartCustomRecord("حذف بخش " + section.Index);
            object count = Type.Missing; object unit = Type.Missing;
            // Only the last section gets its headers and footers cleared. Each one is unlinked
            // first. While it is linked, its range belongs to the previous section's header or
            // footer, so deleting it would empty that one too.
            if (doc.Sections.Count == section.Index)
            {
                foreach (HeaderFooter header in section.Headers)
                {
                    header.LinkToPrevious = false;
                    header.Range.Delete(ref unit, ref count);
                }
                foreach (HeaderFooter footer in section.Footers)
                {
                    footer.LinkToPrevious = false;
                    footer.Range.Delete(ref unit, ref count);
                }
            }
            // Content controls in the section are unprotected before the range is deleted, because
            // a protected control can stop Range.Delete from removing it.
            unProtectingContentControlsSection(section);
            // A section that is not the last one is removed with its own trailing break, and the
            // next section takes its place.
            if (doc.Sections.Count != section.Index)
                section.Range.Delete(ref unit, ref count);
            else
            {
                Range lastSectionRange = doc.Sections[doc.Sections.Count].Range;
                lastSectionRange.Select();
                // Due to a Word bug here, I have to delete an additional character
                // If the last section is a cover, thesis, or ... 
                // Since those sections end with the wdSectionBreakNextPage option
                // Word gives them a permanent page number even after deleting 
                // That section and makes problems with adding new cover, thesis, ...
                // In fact, it makes a blank page and thesis (or any kind of template...)
                // Will be added after that and not the blank page
                unit = WdUnits.wdCharacter;
                // These two boxed values are reused as the Unit and Count arguments of MoveStart:
                // one character, backwards. They are reset to Type.Missing before Delete so that
                // Delete removes the whole range rather than a counted unit.
                count = -1;
                // The range start moves back one character so that the section break ending the
                // previous section is deleted along with the last section. The comment above says
                // why that is needed.
                lastSectionRange.MoveStart(ref unit, ref count);
                count = Type.Missing;
                unit = Type.Missing;
                lastSectionRange.Delete(ref unit, ref count);
            }
            Globals.ThisAddIn.Application.UndoRecord.EndCustomRecord();
        }

        /// <summary>
        /// IDs of the last canvas and group items visited by convertToGrayScaleShape
        /// </summary>
        internal static int previousCanvasShapeId, previousGroupShapeId;
    }
}
