/*
 * Distinguishes a table of contents from a table of figures; values zero and one.
 */
namespace NorroRio.Constants
{
    enum TableTypes
    {
        TableOfContents, TableOfFigures
    }
}
