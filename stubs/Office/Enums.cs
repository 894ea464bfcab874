// Stand-in for Microsoft Word (the host): the enumerations of Word's and Office's object models
// that NorroRio uses. Plain values; only the members the add-in names, plus a few the stand-in reads.
namespace Microsoft.Office.Core
{
    /// <summary>
    /// Word's and Office's enumerations have many more members; only those named here exist in this
    /// stub, so any other value has no name.
    /// </summary>
    public enum MsoTriState { msoFalse = 0, msoTrue = -1 }
    public enum MsoPictureColorType { msoPictureAutomatic = 1, msoPictureGrayscale = 2 }
    public enum MsoFillType { msoFillSolid = 1, msoFillGradient = 3 }
    public enum MsoAlignCmd { msoAlignCenters = 1, msoAlignMiddles = 4 }
    public enum MsoTextOrientation { msoTextOrientationHorizontal = 1 }
    public enum MsoShapeType
    {
        msoAutoShape = 1, msoChart = 3, msoEmbeddedOLEObject = 7, msoGroup = 6, msoLinkedOLEObject = 10,
        msoLinkedPicture = 11, msoOLEControlObject = 12, msoPicture = 13, msoTextBox = 17, msoCanvas = 20,
        msoSmartArt = 24, msoMedia = 16, msoWebVideo = 26
    }
}

namespace Microsoft.Office.Interop.Word
{
    public enum WdAlertLevel { wdAlertsAll = -1 }
    public enum WdAraSpeller { wdNone = 0, wdBoth = 3 }
    public enum WdArabicNumeral { wdNumeralArabic = 0, wdNumeralContext = 2 }
    public enum WdDocumentViewDirection { wdDocumentViewLtr = 1, wdDocumentViewRtl = 0 }
    public enum WdMeasurementUnits { wdInches = 0, wdCentimeters = 1, wdMillimeters = 2 }
    public enum WdAutoFitBehavior { wdAutoFitFixed = 0, wdAutoFitContent = 1, wdAutoFitWindow = 2 }
    public enum WdBorderType { wdBorderTop = -1, wdBorderBottom = -3 }
    public enum WdBreakType
    {
        wdSectionBreakNextPage = 2, wdSectionBreakContinuous = 3, wdSectionBreakEvenPage = 4,
        wdSectionBreakOddPage = 5, wdLineBreak = 6, wdPageBreak = 7
    }
    public enum WdBuiltinStyle
    {
        wdStyleNormal = -1, wdStyleHeading1 = -2, wdStyleHeading2 = -3, wdStyleHeading3 = -4, wdStyleHeading4 = -5,
        wdStyleHeading5 = -6, wdStyleHeading6 = -7, wdStyleHeading7 = -8, wdStyleHeading8 = -9, wdStyleHeading9 = -10,
        wdStyleTOC1 = -20, wdStyleTOC2 = -21, wdStyleTOC3 = -22, wdStyleTOC4 = -23, wdStyleTOC5 = -24,
        wdStyleTOC6 = -25, wdStyleTOC7 = -26, wdStyleTOC8 = -27, wdStyleTOC9 = -28, wdStyleFootnoteText = -30,
        wdStyleHeader = -32, wdStyleFooter = -33, wdStyleCaption = -35, wdStyleLineNumber = -41,
        wdStylePageNumber = -42, wdStyleEndnoteText = -44, wdStyleTitle = -63, wdStyleBodyText = -67,
        wdStyleSubtitle = -75, wdStyleHyperlink = -86, wdStyleStrong = -88, wdStyleEmphasis = -89,
        wdStyleListParagraph = -180, wdStyleQuote = -181, wdStyleIntenseQuote = -182
    }
    public enum WdCaptionPosition { wdCaptionPositionAbove = 0, wdCaptionPositionBelow = 1 }
    public enum WdCollapseDirection { wdCollapseEnd = 0, wdCollapseStart = 1 }
    public enum WdColor { wdColorAutomatic = -16777216, wdColorBlack = 0, wdColorDarkRed = 128 }
    public enum WdColorIndex { wdAuto = 0, wdBlack = 1 }
    public enum WdContentControlAppearance { wdContentControlBoundingBox = 0, wdContentControlHidden = 2 }
    public enum WdContentControlType { wdContentControlRichText = 0, wdContentControlText = 1, wdContentControlPicture = 2 }
    public enum WdDefaultTableBehavior { wdWord8TableBehavior = 0 }
    public enum WdEndnoteLocation { wdEndOfSection = 0, wdEndOfDocument = 1 }
    public enum WdFieldType { wdFieldEmpty = -1, wdFieldRef = 3, wdFieldSequence = 12, wdFieldBibliography = 97 }
    public enum WdFindWrap { wdFindStop = 0, wdFindAsk = 2 }
    public enum WdFlowDirection { wdFlowLtr = 0, wdFlowRtl = 1 }
    public enum WdFootnoteLocation { wdBottomOfPage = 0 }
    public enum WdGoToDirection { wdGoToFirst = 1 }
    public enum WdGoToItem { wdGoToSection = 0, wdGoToPage = 1 }
    public enum WdHeaderFooterIndex { wdHeaderFooterPrimary = 1, wdHeaderFooterFirstPage = 2, wdHeaderFooterEvenPages = 3 }
    public enum WdInlineShapeType
    {
        wdInlineShapeEmbeddedOLEObject = 1, wdInlineShapeLinkedOLEObject = 2, wdInlineShapePicture = 3,
        wdInlineShapeLinkedPicture = 4, wdInlineShapeOLEControlObject = 5, wdInlineShapeHorizontalLine = 6,
        wdInlineShapePictureHorizontalLine = 7, wdInlineShapeLinkedPictureHorizontalLine = 8,
        wdInlineShapePictureBullet = 9, wdInlineShapeOWSAnchor = 11, wdInlineShapeChart = 12,
        wdInlineShapeSmartArt = 15
    }
    public enum WdLineSpacing { wdLineSpaceSingle = 0, wdLineSpace1pt5 = 1 }
    public enum WdLineStyle { wdLineStyleNone = 0, wdLineStyleSingle = 1, wdLineStyleThinThickLargeGap = 16 }
    public enum WdMovementType { wdExtend = 1 }
    public enum WdNoteNumberStyle { wdNoteNumberStyleArabic = 0 }
    public enum WdNumberingRule { wdRestartPage = 2 }
    public enum WdOMathFunctionType { wdOMathFunctionFrac = 7 }
    public enum WdParagraphAlignment
    {
        wdAlignParagraphLeft = 0, wdAlignParagraphCenter = 1, wdAlignParagraphRight = 2,
        wdAlignParagraphJustify = 3, wdAlignParagraphJustifyLow = 9
    }
    public enum WdPreferredWidthType { wdPreferredWidthAuto = 1, wdPreferredWidthPoints = 3 }
    public enum WdReadingOrder { wdReadingOrderRtl = 0, wdReadingOrderLtr = 1 }
    public enum WdRelativeVerticalPosition { wdRelativeVerticalPositionPage = 1, wdRelativeVerticalPositionParagraph = 2 }
    public enum WdReplace { wdReplaceNone = 0, wdReplaceOne = 1, wdReplaceAll = 2 }
    public enum WdRowAlignment { wdAlignRowCenter = 1 }
    public enum WdSaveOptions { wdDoNotSaveChanges = 0, wdSaveChanges = -1 }
    public enum WdSectionDirection { wdSectionDirectionRtl = 0, wdSectionDirectionLtr = 1 }
    public enum WdSpecialPane { wdPaneNone = 0 }
    public enum WdStoryType
    {
        wdMainTextStory = 1, wdFootnotesStory = 2, wdEndnotesStory = 3, wdTextFrameStory = 5,
        wdPrimaryHeaderStory = 7, wdPrimaryFooterStory = 9, wdFootnoteSeparatorStory = 18
    }
    public enum WdTableDirection { wdTableDirectionRtl = 0, wdTableDirectionLtr = 1 }
    public enum WdTableFieldSeparator { wdSeparateByParagraphs = 0 }
    public enum WdUnits { wdCharacter = 1, wdLine = 5, wdParagraph = 4, wdStory = 6 }
    public enum WdVerticalAlignment { wdAlignVerticalTop = 0, wdAlignVerticalCenter = 1 }
    public enum WdViewType { wdPrintView = 3 }
    public enum WdWordDialog { wdDialogInsertCrossReference = 367 }
    public enum WdWrapSideType { wdWrapBoth = 0 }
    public enum WdWrapType { wdWrapSquare = 0, wdWrapTopBottom = 4, wdWrapBehind = 5, wdWrapInline = 7 }
}
