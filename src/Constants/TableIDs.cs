/*
 * Holds brace-wrapped string identifiers for one- and two-column poem tables.
 */
namespace NorroRio.Constants
{
    struct TableIDs
    {
        internal const string tableOneColumnPoem = "{tableOneColumnPoem}", tableTwoColumnPoem = "{tableTwoColumnPoem}";
    }
}
