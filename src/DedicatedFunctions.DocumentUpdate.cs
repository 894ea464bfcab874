/*
 * Refreshes an open Word document from a server in two stages, both started by updateDocument.
 * First, a background task sends the computer name, the theme color index and the document's
 * stored variables to the server. It then copies the config the server returns into the document's
 * static variables and their linked content controls; administrators skip this stage. When that
 * stage reports success, the content controls are refreshed from the stored variables, and a
 * second request fetches text variable-field values, written into table cells, and a document age
 * text. A stored value of "[-1]" marks a variable the document does not hold.
 */
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows;
using Application = Microsoft.Office.Interop.Word.Application;
using MessageBox = System.Windows.MessageBox;
using Window = Microsoft.Office.Interop.Word.Window;
using NorroRio.Classes;
using NorroRio.Constants;
namespace NorroRio
{
    internal partial class DedicatedFunctions
    {
        /// <summary>
        /// Result of an access check, which CheckDocument returns as Item1; updateDocument stops
        /// retrying on AccessDenied_OpenedAsReadOnly, and the server step treats
        /// AccessGranted_Administrator as an immediate success without sending anything.
        /// </summary>
        internal enum AccessType
        {
            AccessGranted,
            AccessGranted_Administrator,
            AccessDenied_NotExistInWorksapce,
            AccessDenied_NoHasAccessing,
            AccessDenied_OpenedAsReadOnly
        }
        internal enum GrayScaleType
        {
            Lightness,
            Average,
            Luminosity
        }
        /// <summary>
        /// Four ints in the Win32 rectangle order Left, Top, Right, Bottom; a C# struct lays its
        /// fields out sequentially by default, so reordering them would change what native code
        /// reads.
        /// </summary>
        public struct RECT
        {
            public int Left, Top, Right, Bottom;
        }
        internal enum WhichIndex
        {
            Next,
            Previous
        }
        /// <summary>
        /// Runs the server step on a thread-pool thread; only a true result opens the fill-in
        /// stage, while false leads to a retry unless the document is read-only. With the default
        /// of 3, four failed attempts in a row end the chain.
        /// </summary>
        internal static async void updateDocument(Document doc, int retries = 3)
        {
            // True only means the request was handed over without an exception, not that the
            // server accepted it.
            bool state = await Task.Run(() => sendClientInformationAndAccessStatusToIISServer(doc));
            if (state)
            {
                // Pushes every stored variable into its linked content control before the web
                // values are requested.
                updateByCurrentConnection(doc, "ALL");

                SendToServer RequestToServer = new SendToServer();
                Dictionary<string, string> newParameters = new Dictionary<string, string>();
                // Maps each field name to its information; only the code is sent, keyed by name,
                // and a document with no fields makes no request at all.
                var selectCommandInf = VariableFieldFunctions.getDocumentFieldInformation(doc, "");
                if (selectCommandInf.Count() > 0)
                {
                    foreach (var Item in selectCommandInf)
                    {
                        newParameters.Add(Item.Key, Item.Value.code);
                    }
                    // The reply handler does nothing unless isResultSuccessful accepts the reply
                    // and it carries a data object.
                    RequestToServer.newSendToServerRequest(WebMethodFW.GetDataByRecordCodeSentence, newParameters, AccessToken.TokenValue, async (onResult) =>
                    {
                        using var jsonDocument = JsonDocument.Parse(onResult);
                        var jsonResult = jsonDocument.RootElement;
                        if (VariableFieldFunctions.isResultSuccessful(jsonResult) && jsonResult.TryGetProperty("data", out JsonElement documentData))
                        {
                            // افزودن داده های وب متغیرهای متنی سند
                            if (documentData.TryGetProperty("variable_fields", out JsonElement variable_fields))
                            {
                                foreach (JsonProperty property in variable_fields.EnumerateObject())
                                {
                                    // Null values are skipped, leaving the existing cell text as
                                    // it is.
                                    if (property.Value.GetString() != null)
                                    {
                                        int row;
                                        int column;
                                        Table fieldTable;
                                        try
                                        {
                                            // The target is the first table whose text holds both
                                            // the delimited name, e.g. |price| for a property
                                            // named price, and the marker "[-"; when no table
                                            // matches, First throws, and the field is logged and
                                            // skipped.
                                            fieldTable = doc.Tables.OfType<Table>().First(item => item.Range.Text != null && item.Range.Text.Contains('|' + property.Name + '|') && item.Range.Text.Contains("[-"));
                                            // Gives the cell position as a row and column pair, or
                                            // null, which is turned into an exception so the same
                                            // catch logs and skips the field.
                                            var getRowColumnResult = fieldTable.collectRowColumn("|" + property.Name + "|", VariableFieldFunctions.returnID(property.Name), doc);
                                            if (getRowColumnResult != null)
                                            {
                                                row = getRowColumnResult.Value.Item1;
                                                column = getRowColumnResult.Value.Item2;
                                            }
                                            else
                                            {
                                                throw new Exception("مقدار برگشتی راپر خالی می باشد");
                                            }
                                        }
                                        catch (Exception ERROR)
                                        {
                                            Convertor.RegisterDataInDebugLogFile(ERROR.Message + " " + ERROR.StackTrace + " " + ERROR.Source);
                                            // Moves on to the next property, so one field that
                                            // cannot be placed does not stop the rest.
                                            continue;
                                        }
                                        VariableFieldFunctions.addOrUpdateTextVariableFieldValue(doc, row, column, property.Value.GetString(), fieldTable);
                                    }
                                }
                            }

                            // افزودن داده های وب کنترل مدت زمان سند
                            ContentControl CCDocumentAge = doc.SelectContentControlsByTag(ContentControlNames.documentAge.ToString()).Item(1);
                            // The age control is the first one with the documentAge tag; its range
                            // is converted to normal text before any write, and if the reply has
                            // no document_age its text is left as converted.
                            CCDocumentAge.Range.ConvertToNormalText();
                            if (documentData.TryGetProperty("document_age", out JsonElement documentActionAge))
                            {
                                // A JSON null yields an empty string rather than a null text.
                                CCDocumentAge.Range.Text = documentActionAge.GetString() != null ? documentActionAge.GetString() : "";
                            }
                        }
                    });
                }
            }
            else
            {
                // A read-only document ends the chain with no retry.
                if (DedicatedFunctions.CheckDocument(doc).Item1 == DedicatedFunctions.AccessType.AccessDenied_OpenedAsReadOnly)
                {
                    return;
                }
                // When the server step fails and the document is not read-only, this calls itself
                // again, at most retries more times; it stops sooner once the send succeeds or the
                // check reports read-only access.
                if (retries > 0)
                    updateDocument(doc, retries - 1);
            }
        }
        /// <summary>
        /// Builds and sends the client information request and applies the returned config inside
        /// the reply handler. It returns true once the request is handed to SendToServer without an
        /// exception, so the result does not depend on the reply. Any exception while building or
        /// sending is logged and gives false.
        /// </summary>
        private static async Task<bool> sendClientInformationAndAccessStatusToIISServer(Document doc)
        {
            try
            {
                if (DedicatedFunctions.CheckDocument(doc).Item1 == DedicatedFunctions.AccessType.AccessGranted_Administrator)
                {
                    return true;
                }

                var getConfigVariables = new Dictionary<string, string>();
                getConfigVariables.Add(VariableFieldIDs.computerName.ToString(), "");
                // computerName is asked with an empty default, so an empty string is sent when the
                // document lacks it.
                var VFs = GetConfigFunction(doc, getConfigVariables, out _).Item1;
                SendToServer RequestToServer = new SendToServer();
                Dictionary<string, string> parameters = new Dictionary<string, string>();

                if (VFs.Count > 0)
                {
                    foreach (var VF in VFs)
                    {
                        parameters.Add(VF.Key, VF.Value.Key);
                    }
                }

                // Extra flag sent with the value 1 on every request.
                parameters.Add(ExtraDoSentence.VBA_replaceContentControlsWithVariableFields.ToString(), "1");

                // اضافه کردن پارامترهای خاص سند
                var staticVariables = new Dictionary<string, string> {
                { VariableFieldIDs.computerName.ToString(), ClientConfigForWord.ReadFromLocalFile(ClientConfigForWordKeys.Computer_Name.ToString(), "")},
                { "themeColorIndex", ThisAddIn.ThemeColorIndex.ToString()}
            };

                // These are stored after the parameters above were read, so the request carries
                // the document's earlier computerName value, not the local one.
                foreach (var staticVariable in staticVariables)
                {
                    // Each entry's value (or, when empty, the local config's value under its
                    // name) is stored in the document.
                    setORAddStaticVariableValue(doc, staticVariable.Key, DedicatedFunctions.setLoadValueFromLocalConfigs(staticVariable.Key, staticVariable.Value), true);
                }

                RequestToServer.newSendToServerRequest(WebMethodFW.DoSentence, parameters, AccessToken.TokenValue, (onResult) =>
                {
                    using var jsonDocument = JsonDocument.Parse(onResult);
                    var root = jsonDocument.RootElement;
                    // Only a status of "1" counts as success; any other reply shows an error,
                    // while a successful reply without document.config is ignored without a
                    // message.
                    if (root.TryGetProperty("status", out JsonElement status) && status.GetString() == "1")
                    {
                        if (root.TryGetProperty("document", out JsonElement documentValueElement) && documentValueElement.TryGetProperty("config", out JsonElement configElement))
                        {
                            // config arrives as a JSON string holding an object, so it is parsed a
                            // second time.
                            using var configDocument = JsonDocument.Parse(configElement.GetString());
                            var configRoot = configDocument.RootElement;
                            string[] variableFieldNames = Enum.GetNames(typeof(VariableFieldIDs));
                            foreach (JsonProperty property in configRoot.EnumerateObject())
                            {
                                // Only config keys equal to a VariableFieldIDs name are stored;
                                // other keys are ignored, and break ends the name scan after a
                                // match.
                                foreach (var itemVariableFieldName in variableFieldNames)
                                {
                                    try
                                    {
                                        if (property.Name == itemVariableFieldName)
                                        {
                                            setORAddStaticVariableValue(doc, property.Name, property.Value.GetString(), true);
                                            break;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        ShowErrorMessage("خطایی غیر منتظره رخ داد");
                                    }
                                }

                            }
                            // This second pass covers every VariableFieldIDs name, not only those
                            // in the reply, so every linked content control is refreshed from the
                            // stored values.
                            var nameFieldReferenceToContentControl = getRelationContentControlAndVariableFieldNames();
                            foreach (string variableFieldName in variableFieldNames)
                            {

                                try
                                {
                                    if (nameFieldReferenceToContentControl.TryGetValue(variableFieldName, out ContentControlNames accordingContentControlTag))
                                    {
                                        string valueStaticVariableValue = getStaticVariableValue(doc, variableFieldName);
                                        // The value "[-1]" resets the stored variable to an empty
                                        // string; changeContentControlContents writes "[-1]" into
                                        // the content control as an empty string too.
                                        if (valueStaticVariableValue == "[-1]")
                                        {
                                            setORAddStaticVariableValue(doc, variableFieldName, "", false);
                                        }
                                        changeContentControlContents(doc, accordingContentControlTag.ToString(), valueStaticVariableValue);
                                    }
                                }
                                catch (Exception)
                                {
                                    ShowErrorMessage("خطایی غیر منتظره رخ داد");
                                }
                            }
                            // Leaves the handler only; the outer method's result does not depend
                            // on it.
                            return;
                        }

                    }
                    else
                    {
                        ShowErrorMessage("پاسخ سرور به برنامه دارای اشکال است", 600);
                    }
                });
                return true;
            }
            catch (Exception ERROR)
            {
                Convertor.RegisterDataInDebugLogFile(ERROR.Message + ERROR.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// For each name asked (with its default), the value to send (Key: the document's variable, or the default when the document has none) and the default (Value); missing lists the names the document does not hold.
        /// </summary>
        internal static Tuple<Dictionary<string, KeyValuePair<string, string>>> GetConfigFunction(Document doc, Dictionary<string, string> variables, out List<string> missing)
        {
            var values = new Dictionary<string, KeyValuePair<string, string>>();
            missing = new List<string>();
            foreach (var variable in variables)
            {
                string value = getStaticVariableValue(doc, variable.Key);
                // Example: asking for {computerName: ""} on a document without computerName gives
                // missing [computerName] and values[computerName] = ("", ""); a stored value "PC"
                // gives ("PC", "").
                if (value == "[-1]")
                {
                    missing.Add(variable.Key);
                    value = variable.Value;
                }
                // Add would throw on a duplicate key, but the keys come from a dictionary, so each
                // is unique.
                values.Add(variable.Key, new KeyValuePair<string, string>(value, variable.Value));
            }
            return Tuple.Create(values);
        }

        /// <summary>
        /// The value given, or when it is empty the one the local config file keeps under key.
        /// </summary>
        internal static string setLoadValueFromLocalConfigs(string key, string value)
        {
            // Null and empty values both fall back to the file, whose own default is an empty
            // string.
            return !string.IsNullOrEmpty(value) ? value : ClientConfigForWord.ReadFromLocalFile(key, "");
        }

        /// <summary>
        /// Writes the variable fields' values into their content controls: all of them for "ALL", else the one named.
        /// </summary>
        internal static void updateByCurrentConnection(Document doc, string variableFieldName)
        {
            // A name with no linked content control matches nothing and leaves the document
            // unchanged.
            foreach (var relation in getRelationContentControlAndVariableFieldNames())
                if (variableFieldName == "ALL" || variableFieldName == relation.Key)
                    changeContentControlContents(doc, relation.Value.ToString(), getStaticVariableValue(doc, relation.Key));
        }

        /// <summary>
        /// Win32 lookup of a top-level window by class name and title; CharSet.Unicode marshals the
        /// strings as UTF-16 for the wide entry point.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Finds a child window of hwndParent, searching after hwndChildAfter, by class and title.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        /// <summary>
        /// SendMessage overload for messages whose lParam is a plain integer.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// SendMessage overload passing a StringBuilder buffer that the target window can fill with
        /// text.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, StringBuilder lParam);

        /// <summary>
        /// Moves, resizes or reorders a window; uFlags selects which of these changes apply.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, int uFlags);

        /// <summary>
        /// WM_GETTEXTLENGTH asks a window for its text length in characters, excluding the
        /// terminating null.
        /// </summary>
        private const int WM_GETTEXTLENGTH = 0x000E;
        /// <summary>
        /// BM_CLICK makes a button behave as if the user clicked it.
        /// </summary>
        private const int BM_CLICK = 0x00F5;
    }
}
