/*
 * Gathers Word style references as constants: most are WdBuiltinStyle values, which
 * Document.Styles accepts to fetch a built-in style regardless of its displayed name, and a few
 * are strings matched by style name. Because all members are const, their values are copied into
 * calling code at compile time.
 */
using Microsoft.Office.Interop.Word;

namespace NorroRio.Constants
{
    struct StyleNames
    {
        /// <summary>
        /// Unlike the built-ins, this style exists only if the document defines one with exactly
        /// this name; looking it up by name in Document.Styles fails otherwise.
        /// </summary>
        internal const string CustomSectionBreakStyle = "Protected Section Break";
        internal const WdBuiltinStyle BodyText = WdBuiltinStyle.wdStyleBodyText;
        /// <summary>
        /// An enum value is a compile-time constant, so WdBuiltinStyle values may be declared
        /// const; the headings cover levels one to nine.
        /// </summary>
        internal const WdBuiltinStyle styleNormal = WdBuiltinStyle.wdStyleNormal,
                                      styleHeading1 = WdBuiltinStyle.wdStyleHeading1,
                                      styleHeading2 = WdBuiltinStyle.wdStyleHeading2,
                                      styleHeading3 = WdBuiltinStyle.wdStyleHeading3,
                                      styleHeading4 = WdBuiltinStyle.wdStyleHeading4,
                                      styleHeading5 = WdBuiltinStyle.wdStyleHeading5,
                                      styleHeading6 = WdBuiltinStyle.wdStyleHeading6,
                                      styleHeading7 = WdBuiltinStyle.wdStyleHeading7,
                                      styleHeading8 = WdBuiltinStyle.wdStyleHeading8,
                                      styleHeading9 = WdBuiltinStyle.wdStyleHeading9,
                                      styleTitle = WdBuiltinStyle.wdStyleTitle,
                                      styleSubtitle = WdBuiltinStyle.wdStyleSubtitle,
                                      styleEmphasis = WdBuiltinStyle.wdStyleEmphasis,
                                      styleStrong = WdBuiltinStyle.wdStyleStrong,
                                      styleIntenseQuote = WdBuiltinStyle.wdStyleIntenseQuote,
                                      styleQuote = WdBuiltinStyle.wdStyleQuote,
                                      styleListParagraph = WdBuiltinStyle.wdStyleListParagraph;
        /// <summary>
        /// These two are matched by exact name rather than by WdBuiltinStyle, so a document whose
        /// style bears a different name will not match them.
        /// </summary>
        internal const string styleNoSpacing = "No Spacing",
                              styleBlockText = "Block Text";
        /// <summary>
        /// Covers header, footer, note text, caption, hyperlink, numbering styles and all nine
        /// table-of-contents levels.
        /// </summary>
        internal const WdBuiltinStyle styleHeader = WdBuiltinStyle.wdStyleHeader,
                                      styleFooter = WdBuiltinStyle.wdStyleFooter,
                                      styleFootnoteText = WdBuiltinStyle.wdStyleFootnoteText,
                                      styleEndnoteText = WdBuiltinStyle.wdStyleEndnoteText,
                                      styleCaption = WdBuiltinStyle.wdStyleCaption,
                                      styleHyperlink = WdBuiltinStyle.wdStyleHyperlink,
                                      styleLineNumber = WdBuiltinStyle.wdStyleLineNumber,
                                      stylePageNumber = WdBuiltinStyle.wdStylePageNumber,
                                      styleTOC1 = WdBuiltinStyle.wdStyleTOC1,
                                      styleTOC2 = WdBuiltinStyle.wdStyleTOC2,
                                      styleTOC3 = WdBuiltinStyle.wdStyleTOC3,
                                      styleTOC4 = WdBuiltinStyle.wdStyleTOC4,
                                      styleTOC5 = WdBuiltinStyle.wdStyleTOC5,
                                      styleTOC6 = WdBuiltinStyle.wdStyleTOC6,
                                      styleTOC7 = WdBuiltinStyle.wdStyleTOC7,
                                      styleTOC8 = WdBuiltinStyle.wdStyleTOC8,
                                      styleTOC9 = WdBuiltinStyle.wdStyleTOC9;
    }
}
