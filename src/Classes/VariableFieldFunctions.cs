using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Word;
using NorroRio.Constants;

namespace NorroRio.Classes
{
    /// <summary>
    /// What a variable field of the document holds: the code the server knows it by
    /// </summary>
    internal class VariableFieldInformation
    {
        internal string code;
    }

    /// <summary>
    /// Variable fields are table cells whose text starts with the marker "|name|[-code]" and
    /// goes on with the field's value; code is the field's VariableFieldIDs number for the
    /// fields that enum names
    /// </summary>
    internal static class VariableFieldFunctions
    {
        private static readonly Regex marker = new Regex(@"^\|(?<name>[^|\r]+)\|\[-(?<code>[^\]\r]*)\]");

        /// <summary>
        /// Every variable field of the document's tables whose name contains filter ("" for all)
        /// </summary>
        internal static Dictionary<string, VariableFieldInformation> getDocumentFieldInformation(Document doc, string filter)
        {
            var fields = new Dictionary<string, VariableFieldInformation>();
            foreach (Table table in doc.Tables)
                for (int row = 1; row <= table.Rows.Count; row++)
                    for (int column = 1; column <= table.Columns.Count; column++)
                    {
                        Match match;
                        try { match = marker.Match(table.Cell(row, column).Range.Text); }
                        catch (Exception) { continue; }
                        if (match.Success && match.Groups["name"].Value.Contains(filter) && !fields.ContainsKey(match.Groups["name"].Value))
                            fields.Add(match.Groups["name"].Value, new VariableFieldInformation { code = match.Groups["code"].Value });
                    }
            return fields;
        }

        /// <summary>
        /// A server answer counts as successful when its status is "1"
        /// </summary>
        internal static bool isResultSuccessful(JsonElement result)
        {
            return result.ValueKind == JsonValueKind.Object && result.TryGetProperty("status", out JsonElement status) &&
                status.ValueKind == JsonValueKind.String && status.GetString() == "1";
        }

        /// <summary>
        /// The VariableFieldIDs number of a field name, or -1 for a name that enum does not hold
        /// </summary>
        internal static int returnID(string name)
        {
            return Enum.TryParse(name, out VariableFieldIDs id) && Enum.IsDefined(typeof(VariableFieldIDs), id) ? (int)id : -1;
        }

        /// <summary>
        /// Row and column of the cell that starts with the marker (and, for an id other than -1, the code [-id])
        /// </summary>
        internal static (int, int)? collectRowColumn(this Table table, string marker, int id, Document doc)
        {
            for (int row = 1; row <= table.Rows.Count; row++)
                for (int column = 1; column <= table.Columns.Count; column++)
                {
                    string text;
                    try { text = table.Cell(row, column).Range.Text; }
                    catch (Exception) { continue; }
                    if (text.StartsWith(marker) && (id == -1 || text.StartsWith(marker + "[-" + id + "]")))
                        return (row, column);
                }
            return null;
        }

        /// <summary>
        /// Writes the value after the marker of the field cell at row and column of the table
        /// (by default the document's first table that holds variable fields)
        /// </summary>
        internal static void addOrUpdateTextVariableFieldValue(Document doc, int row, int column, string value, Table table = null)
        {
            table = table ?? doc.Tables.OfType<Table>().First(item => item.Range.Text.Contains("[-"));
            Range range = table.Cell(row, column).Range;
            Match match = marker.Match(range.Text);
            if (!match.Success) throw new Exception("خانه جدول فیلد متغیر نیست");
            range.SetRange(range.Start + match.Length, range.End);
            range.Text = value;
        }
    }
}
