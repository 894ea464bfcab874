using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using NorroRio.Constants;
using DocumentFormat.OpenXml.CustomProperties;
using NorroRio.Forms;
using NorroRio.Models;
using NorroRio.Properties;

namespace NorroRio
{
    /// <summary>
    /// تمام متدهای افزونه شیوانگار در خصوص عملکرد های دسترسی به اطلاعات سند - منوها - تب و  غیره در این فایل پیاده سازی شده است
    /// </summary>
    partial class DedicatedFunctions
    {

        #region Word Dedicated Functions


        #region Break Page

        internal static void insertSectionBreak(Microsoft.Office.Interop.Word.Document doc, DocumentFormat.OpenXml.CustomProperties.Properties properties)
        {
            // if inside content control collapse cursor till end
            if(doc.ActiveWindow.Selection.ContentControls.Count > 0)
            {
                doc.ActiveWindow.Selection.Collapse(WdCollapseDirection.wdCollapseEnd);
            }

            // if inside one line not empty , add new paragraph after it and collapse
            if (doc.ActiveWindow.Selection.Paragraphs.Count == 1 &&
                doc.ActiveWindow.Selection.Paragraphs[1].Range.Text.Trim('\r').Count() != 0)
            {
                doc.ActiveWindow.Selection.InsertParagraphAfter();
                doc.ActiveWindow.Selection.Collapse(WdCollapseDirection.wdCollapseEnd);
            }

            // make structure for insertin
            doc.ActiveWindow.Selection.InsertParagraphAfter();
            doc.ActiveWindow.Selection.Collapse(WdCollapseDirection.wdCollapseEnd);
            
            doc.ActiveWindow.Selection.InsertBreak(getBreakTypeFromCustomDocumentProperties(properties));
        }

        /// <summary>
        /// this function added selected paragraph to a hidden content control
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="pageID"></param>
        /// <returns></returns>
        internal static string protectSectionBreak(Microsoft.Office.Interop.Word.Document doc, string pageID)
        {
            //Selecting current paragraph
            doc.ActiveWindow.Selection.HomeKey(WdUnits.wdLine);
            doc.ActiveWindow.Selection.EndKey(WdUnits.wdLine, WdMovementType.wdExtend);

            //Adding ContentControl
            doc.ActiveWindow.Selection.Style = doc.Styles["Protected Section Break"];
            doc.ActiveWindow.Selection.ContentControls.Add(WdContentControlType.wdContentControlText);
            // mofifying added contentcontrol
            doc.ActiveWindow.Selection.ParentContentControl.Tag = pageID;
            doc.ActiveWindow.Selection.ParentContentControl.Appearance = WdContentControlAppearance.wdContentControlHidden;
            doc.ActiveWindow.Selection.ParentContentControl.Color = WdColor.wdColorDarkRed;
            doc.ActiveWindow.Selection.ParentContentControl.Title = "Section Break (Locked)";
            doc.ActiveWindow.Selection.ParentContentControl.LockContentControl = true;
            doc.ActiveWindow.Selection.ParentContentControl.LockContents = true;
            doc.ActiveWindow.Selection.ParentContentControl.set_DefaultTextStyle(doc.Styles["Protected Section Break"]);
            
            return doc.ActiveWindow.Selection.ParentContentControl.ID;

        }

        #endregion

        #region Dedicated Strings Functions
        /// <summary>
        /// این تابع جایگذاری های رشته ای برای اصلاح متن را انجام میدهد
        /// </summary>
        /// <param name="rng"></param>
        /// <param name="correctionModels"></param>
        /// <param name="frm"></param>
        internal static void StringCorrection(LoadingForm frm , Microsoft.Office.Interop.Word.Range rng, List<SearchReplaceModel> correctionModels)
        {
            // cleaning empty string searches
            for (int i = correctionModels.Count - 1; i >= 0; i--)
            {

                if (correctionModels[i].Search == "")
                {
                    correctionModels.RemoveAt(i);
                }

            }

            // wait for half a second 
            System.Threading.Thread.Sleep(500);
            int counter = 0;
            
            try
            {
                //Let's store the original start and end positions of our range object...
                int originalStart = rng.Start, originalEnd = rng.End;

                // clear format and selection
                rng.Find.ClearFormatting();
                rng.Find.Replacement.ClearFormatting();
                
                // main algorithm of replacing
                foreach (SearchReplaceModel model in correctionModels)
                {
                    int replaceend = 0;
                    // set origonal range
                    rng.SetRange(originalStart,originalEnd);

                    // start loop of searching
                    while (
                        rng.Find.Execute(
                            model.Search, 
                            model.MatchCase, 
                            model.MatchWholeWord,
                            model.Wildcard == "1", 
                            System.Type.Missing, 
                            System.Type.Missing,
                            System.Type.Missing,
                            WdFindWrap.wdFindStop, 
                            System.Type.Missing, 
                            model.Replace,
                            WdReplace.wdReplaceOne, 
                            model.MatchKashida, 
                            model.MatchDiacritics, 
                            model.MatchAlefHamza, 
                            System.Type.Missing) 
                        &&
                        rng.End != replaceend
                        )
                    {
                        // if it has enough becaouse many search
                        replaceend = rng.End;

                        // counter up if needed
                        if (model.CounterUp != "0")
                        {
                            counter++;
                        }

                        // seted range after replaced word
                        rng.SetRange(rng.End, originalEnd);

                    }
                }

                // clear finds for rest of document
                rng.Find.ClearFormatting();
                rng.Find.Replacement.ClearFormatting();

            }catch (Exception e)
            {
                ShowErrorMessage(
                    "خطایی در اعمال جایگذاری در کل سند به وجود آمده\n" +
                    "پیغام خطا:\n" +
                    e.Message,
                    -1,
                    "",
                    "",
                    false
                    );
            }

            // close form after correction
            frm?.closeForm(counter, true);

        }

        /// <summary>
        /// این تابع جایگذاری های رشته ای برای اصلاح متن را انجام میدهد
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="correctionModels"></param>
        /// <param name="frm"></param>
        internal static void StringCorrection(LoadingForm frm, Microsoft.Office.Interop.Word.Document doc, List<SearchReplaceModel> correctionModels)
        {
            // cleaning empty string searches
            for (int i = correctionModels.Count - 1; i >= 0; i--)
            {

                if (correctionModels[i].Search == "")
                {
                    correctionModels.RemoveAt(i);
                }

            }
            
            // wait for half a second 
            System.Threading.Thread.Sleep(500);
            int counter = 0;
            
            List<Microsoft.Office.Interop.Word.Range> rngs = new List<Microsoft.Office.Interop.Word.Range>();
             // add main rng to list
            try
            {
                
                rngs.Add(doc.StoryRanges[WdStoryType.wdMainTextStory]);


            }
            catch (Exception)
            {
            }

            // if user setting says so we add endnotes and footnotes
            if (NorroRio.Properties.Settings.Default.VirastarSettings_IncludeHalfSpaceCorrectionFootnote)
            {
                // add end notes
                try
                {
                    rngs.Add(doc.StoryRanges[WdStoryType.wdEndnotesStory]);

                }
                catch (Exception)
                {
                }

                // add footnotes

                try
                {
                    rngs.Add(doc.StoryRanges[WdStoryType.wdFootnotesStory]);

                }
                catch (Exception)
                {
                }
            }

            // if user setting says so we add headers and footers
            if (NorroRio.Properties.Settings.Default.VirastarSettings_IncludeHalfSpaceCorrectionHeadersFooters)
            {
                foreach (Section wordSection in doc.Sections)
                {
                    // add headers
                    foreach (Microsoft.Office.Interop.Word.HeaderFooter hf in wordSection.Headers )
                    {
                        rngs.Add(hf.Range);
                    }
                    // add footers
                    foreach (Microsoft.Office.Interop.Word.HeaderFooter hf in wordSection.Footers )
                    {
                        rngs.Add(hf.Range);
                    }
                }
            }

            // if user setting says so we add special fields
            if (NorroRio.Properties.Settings.Default.VirastarSettings_IncludeHalfSpaceCorrectionSpecialFields)
            {
                // add special texts
                try
                {
                    rngs.Add(doc.StoryRanges[WdStoryType.wdTextFrameStory]);

                }
                catch (Exception)
                {
                }
            }
            
            // run on all ranges
            foreach (Microsoft.Office.Interop.Word.Range rng in rngs)
            {
                // if range is valid
                if (rng.Text.Trim().Length > 2)
                {
                    
                    try
                    {
                        //Let's store the original start and end positions of our range object...
                        int originalStart = rng.Start, originalEnd = rng.End;
                
                        // clear format and selection
                        rng.Find.ClearFormatting();
                        rng.Find.Replacement.ClearFormatting();
                
                        // main algorithm of replacing
                        foreach (SearchReplaceModel model in correctionModels)
                        {
                            int replaceend = 0;
                            // set origonal range
                            rng.SetRange(originalStart,originalEnd);

                            // start loop of searching
                            while (
                                rng.Find.Execute(
                                    model.Search, 
                                    model.MatchCase, 
                                    model.MatchWholeWord,
                                    model.Wildcard == "1", 
                                    System.Type.Missing, 
                                    System.Type.Missing,
                                    true,
                                    WdFindWrap.wdFindStop, 
                                    System.Type.Missing, 
                                    model.Replace,
                                    WdReplace.wdReplaceOne, 
                                    model.MatchKashida, 
                                    model.MatchDiacritics, 
                                    model.MatchAlefHamza, 
                                    System.Type.Missing) 
                                &&
                                rng.End != replaceend
                            )
                            {
                                // if it has enough becaouse many search
                                replaceend = rng.End;

                                // counter up if needed
                                if (model.CounterUp != "0")
                                {
                                    counter++;
                                }

                                // seted range after replaced word
                                rng.SetRange(rng.End, originalEnd);

                            }
                        }

                        // clear finds for rest of document
                        rng.Find.ClearFormatting();
                        rng.Find.Replacement.ClearFormatting();

                    }
                    catch (Exception e)
                    {
                        ShowErrorMessage(
                            "خطایی در اعمال جایگذاری در کل سند به وجود آمده\n" +
                            "پیغام خطا:\n" +
                            e.Message,
                            -1,
                            "",
                            "",
                            false
                        );
                    }

                    
                }

            }
            
            // close form after correction
            frm?.closeForm(counter, true);

        }
        #endregion
        
        #region File Control and Dedicated Internet Functions


        /// <summary>
        /// توابعی که برای بستن فایل هستند
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="wdSaveOptions"></param>
        internal static void closeDocument(Microsoft.Office.Interop.Word.Document doc, WdSaveOptions wdSaveOptions, bool withApplicationQuit = true)
        {
            if (Globals.ThisAddIn.Application.Documents.Count > 1)
            {
                doc.Close(wdSaveOptions);
            }
            else
            {
                // hide the ribbon
                Ribbon.setTabProperties("شیوانگار", false);
                Ribbon.RibbonControlsVisibility(false);

                // close the document
                doc.Close(SaveChanges: wdSaveOptions);
                // close the word
                if (withApplicationQuit)
                {
                    Globals.ThisAddIn.Application.Quit(SaveChanges: wdSaveOptions);
                }
            }
        }

        /// <summary>
        /// این متد برای آپلود سند سرور است
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        internal static void uploadDocument(Microsoft.Office.Interop.Word.Document doc, bool showMessage)
        {
            if (hasAccess(doc) == AccessType.AccessGranted)
            {
                saveDocument(doc);

                var config = variablesToJsonServer(doc);

                // add manual configs to config json

                // abstract
                var abstractsContent = getContentControls(doc, ContentControlNames._field_Abstract_Fa.ToString());
                if (abstractsContent != null && abstractsContent.Length > 0)
                {
                    var range = abstractsContent[0].Range;
                    if (range != null)
                    {
                        if (config.ContainsKey(VariableFieldIDs._variable_field_Abstract_Fa.ToString()))
                        {
                            config[VariableFieldIDs._variable_field_Abstract_Fa.ToString()] = range.Text;
                        }
                        else
                        {
                            config.Add(VariableFieldIDs._variable_field_Abstract_Fa.ToString(), range.Text);
                        }
                    }
                }

                // get server variables
                var token = getStaticVariableValue(doc, VariableServerIDs._variable_server_UserToken.ToString());
                var documentID = getStaticVariableValue(doc, VariableServerIDs._variable_server_DocumentID.ToString());

                // make file and json
                const string url = "https://portal.example/api/";
                string urlParameters = $"save?id={documentID}&config={Uri.EscapeDataString(config.ToString())}";

                // prepare the form data.
                MultipartFormDataContent form = new MultipartFormDataContent();

                // attach the file
                var stream =
                    new FileStream(doc.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                // file content object
                var fileContent = new StreamContent(stream);

                
                // add file
                form.Add(fileContent, "file", "documentfile.docx");

                // upload objects
                httpAsyncPostRequest(url, urlParameters, token,
                    onResult: (result) =>
                    {
                        using var jsonDocument = JsonDocument.Parse(result);
                        JsonElement root = jsonDocument.RootElement;

                        // get new time of updated 
                        root.TryGetProperty("updated", out JsonElement updated);
                        var updatedTime = updated.GetString();

                        // set updated time
                        setORAddStaticVariableValue(
                            doc,
                            VariableServerIDs._variable_server_UpdatedAt.ToString(),
                            updatedTime
                        );
                        
                        // set updated file time
                        setORAddStaticVariableValue(
                            doc,
                            VariableServerIDs._variable_server_UpdatedFile.ToString(),
                            updatedTime
                        );
                        
                        // set updated config time
                        setORAddStaticVariableValue(
                            doc,
                            VariableServerIDs._variable_server_UpdatedConfig.ToString(),
                            updatedTime
                        );
                        
                        
                        // save
                        saveDocument(doc);


                        // show messaget to user
                        if (showMessage)
                        {
                            ShowMessage(
                                "سند با موفقیت آپلود شد",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information,
                                MessageBoxDefaultButton.Button2
                            );
                        }
                        
                    },
                    onFailed: (response) =>
                    {
                        // if user enabled notif
                        if (showMessage)
                        {
                            ShowErrorMessage(
                                "در برقراری ارتباط با سرور مشکلی وجود دارد\n" +
                                "لطفا اتصال اینترنت خود را بررسی کنید.\n" +
                                response.StatusCode + "> " + response.ReasonPhrase,
                                -1,
                                "",
                                "",
                                false
                            );
                        }
                    }
                    , httpContent: form
                );

            }
        }

        /// <summary>
        /// ارسال گزارش باگ و تحلیل نامه
        /// </summary>
        /// <returns></returns>
        internal static void sendBugReport(int reportType, string text, StreamContent fileContent = null , string fileExtension = null)
        {
            // access
            const string endurl = "report";

            // make files
            MultipartFormDataContent form = new MultipartFormDataContent
            {
                { new StringContent(reportType.ToString()), "type" },
                { new StringContent(text), "text" }
            };

            if (fileContent != null)
            {
                form.Add(fileContent, "file", "reportFile"+fileExtension);
            }
            // upload objects
            httpAsyncPostRequest("https://portal.example/api/", endurl, null,
                onResult: (r) =>
                {
                }, 
                    onFailed: (r) =>
                    {
                } , httpContent: form);
            
            
        }

        /// <summary>
        /// این متد بررسی میکند در صورت بودن درمرحله آپدیت باشد
        /// </summary>
        /// <returns></returns>
        internal static async Task<bool> checkingUpdate()
        {
            
            
            var updateresult = await checkUpdate();
            if (updateresult != null)
            {
                switch (updateresult.Result)
                {
                    case UpdateResultModel.Results.ServerResult_NoUpdateAvailable:
                        return true;
                    case UpdateResultModel.Results.ServerResult_UpdateOptional:
                    {
                        if (ShowMessage(
                                "نسخه جدید از افزونه ارائه شده است و نصب آن اختیاری میباشد" +
                                "\nآیا تمایل به نصب نسخه جدید دارید؟",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Information,
                                MessageBoxDefaultButton.Button2
                            ) == DialogResult.Yes)
                        {
                            updateresult.Content.TryGetProperty("link", out JsonElement optionalLink);
                            startUpdateLink(optionalLink);
                        }
                        else return true;
                    }
                        break;
                    case UpdateResultModel.Results.ServerResult_UpdateMandatory:
                        ShowMessage(
                            "نسخه جدیدی از افزونه منتشر شده و لازم است که برای ادامه کار نسخه جدید را نصب نمایید" +
                            ", برای اینکار \nگزینه OK را کلیک کرده تا وارد صفحه پرداخت شوید",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning,
                            MessageBoxDefaultButton.Button2
                        );
                        updateresult.Content.TryGetProperty("link", out JsonElement mandatoryLink);
                        startUpdateLink(mandatoryLink);
                        break;
                    default:
                        ShowMessage(
                            "در برقراری ارتباط با سرور مشکلی وجود دارد" +
                            "\nلطفا اتصال اینترنت خود را بررسی کنید.",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error,
                            MessageBoxDefaultButton.Button2
                        );

                        break;
                }
            }

            return false;
            
        }

        /// <summary>
        /// opens the update web link in the browser
        /// </summary>
        /// <param name="link"></param>
        private static void startUpdateLink(JsonElement link)
        {
            if (link.ValueKind == JsonValueKind.String &&
                Uri.TryCreate(link.GetString(), UriKind.Absolute, out Uri uri) &&
                (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(uri.AbsoluteUri);
            }
        }


        /// <summary>
        /// این متد آپدیت را چک می کند
        /// </summary>
        /// <returns></returns>
        internal static async Task<UpdateResultModel> checkUpdate()
        {


            // getting version 
            var ver = NorroRio.Forms.NorroRioManager.DocumentManager.View.BugReport.AssemblyVersion.Replace(".", "");
            const string url = "https://portal.example/api/";
            string endurl = $"update?ver=" + ver;

            // prepare the web page we will be asking for
            using var client = new HttpClient();
            client.BaseAddress = new Uri(url);

            // add header accept json
            client.DefaultRequestHeaders
                .Accept
                .Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

            // default timeout is 10 sec!
            client.Timeout = TimeSpan.FromSeconds(10);

            HttpResponseMessage response;
            try
            {
                // prepare the response
                response = await client.GetAsync(endurl);
                response.EnsureSuccessStatusCode(); // throws if not 200-299
            }
            catch (System.Exception e)
            {
                return new UpdateResultModel(UpdateResultModel.Results.ServerNotAvailable, default);
            }

            // view the response result
            if (response.IsSuccessStatusCode)
            {

                string readString = await response.Content.ReadAsStringAsync();
                var jsonDocument = JsonDocument.Parse(readString);
                JsonElement root = jsonDocument.RootElement;


                UpdateResultModel.Results result;

                // get status
                if (root.TryGetProperty("status", out JsonElement status) && status.GetString() == "1")
                {

                    // get important value =>  = high = 1 or optional = 0
                    if (root.TryGetProperty("important", out JsonElement important) && important.GetInt32() == 1)
                    {
                        result = UpdateResultModel.Results.ServerResult_UpdateMandatory;
                    }
                    else if (root.TryGetProperty("important", out important) && important.GetInt32() == 0)
                    {
                        result = UpdateResultModel.Results.ServerResult_UpdateOptional;
                    }
                    else
                    {
                        result = UpdateResultModel.Results.ServerProblem;
                    }


                }
                else if (root.TryGetProperty("status", out status) && status.GetString() == "0")
                {
                    result = UpdateResultModel.Results.ServerResult_NoUpdateAvailable;
                }
                else
                {
                    result = UpdateResultModel.Results.ServerProblem;
                }

                return new UpdateResultModel(result, root);

            }

            return new UpdateResultModel(UpdateResultModel.Results.ServerProblem, default);

        }

        /// <summary>
        /// این تابع داده اهای مربوط به مقالات را از سرور می گیرد
        /// </summary>
        /// <param name="token"></param>
        /// <param name="documentID"></param>
        /// <returns></returns>
        internal static Task<bool> getDocumentServerAndUpdateVariables(Microsoft.Office.Interop.Word.Document doc, string token, string documentID)
        {
            const string url = "https://portal.example/api/";
            string endurl = $"get-document/{documentID}";

            return httpGetRequest(url, endurl, token,
                onResult: (result) =>
                {
                    using var jsonDocument = JsonDocument.Parse(result);
                    JsonElement root = jsonDocument.RootElement;

                    if (getStaticVariableValue(doc, VariableServerIDs._variable_server_DocumentID.ToString()) ==
                        documentID)
                    {
                        root.TryGetProperty("vars", out JsonElement vars);

                        // there must be vars
                        if (vars.ValueKind == JsonValueKind.Object)
                        {
                            foreach (var property in vars.EnumerateObject())
                            {
                                var key = property.Name;
                                var value = property.Value.ToString();
                                setORAddStaticVariableValue(doc, key, value, value.Contains("_variable_server_"));
                            }
                        }


                        // these values get for house keeping
                        var ServerUpdatedAt = getStaticVariableValue(doc,
                            VariableServerIDs._variable_server_UpdatedAt.ToString());
                        var ServerUpdatedFile = getStaticVariableValue(doc,
                            VariableServerIDs._variable_server_UpdatedFile.ToString());
                        var ServerUpdatedConfig = getStaticVariableValue(doc,
                            VariableServerIDs._variable_server_UpdatedConfig.ToString());

                        // update variables
                        saveDocument(doc); // save after downloading
                    }
                },
                onFailed: (response) =>
                {
                    // empty
                }
            );
        }

        /// <summary>
        /// این متد متغیر های ناشناس سند را به فرمت جاسون تبدیل می کند
        /// که قابلیت ارسال به سرور را داشته باشد
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        internal static JsonObject variablesToJsonServer(Microsoft.Office.Interop.Word.Document doc)
        {
            var jsonObject = new JsonObject();


            foreach (Microsoft.Office.Interop.Word.Variable variable in doc.Variables)
            {

                string key = "";
                string value = "";


                try
                {
                    key = DecryptString(variable.Name);

                    // note : just send field and config json data to server
                    if (!key.Contains("_variable_field_") &&
                        !key.Contains("_variable_id_") &&
                        !key.Contains("_variable_version_") &&
                        !key.Contains("_variable_type_")
                        ) continue;
                }
                catch (Exception e)
                {
                    key = variable.Name;
                }


                try
                {
                    value = DecryptString(variable.Value);
                }
                catch (Exception E)
                {
                    value = variable.Value;
                }

                jsonObject.Add(key, value);


            }

            return jsonObject;
        }

        /// <summary>
        /// تابع ارتباط با سرور بصورت همزمان
        /// </summary>
        /// <param name="URL"></param>
        /// <param name="urlParameters"></param>
        /// <param name="bearerToken"></param>
        /// <param name="onResult"></param>
        /// <param name="onFailed"></param>
        internal static async void httpAsyncPostRequest(string URL, string urlParameters, string bearerToken,
            Action<string> onResult,
            Action<HttpResponseMessage> onFailed, HttpContent httpContent = null)
        {
            using var client = new HttpClient();
            client.BaseAddress = new Uri(URL);
            client.DefaultRequestHeaders
                .Accept
                .Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            if (bearerToken != null)
            {
                client.DefaultRequestHeaders.Add("Authorization", "Bearer " + bearerToken);
            }


            // prepare the form data.
            if (httpContent == null)
            {
                httpContent = new StringContent("", Encoding.UTF8, "application/json");
            }

            // trying to connect
            try
            {
                HttpResponseMessage response = await client.PostAsync(
                    urlParameters, httpContent);
                response.EnsureSuccessStatusCode(); // throws if not 200-299

                if (response.IsSuccessStatusCode)
                {
                    // if connection ok get the content
                    string readString = await response.Content.ReadAsStringAsync();
                    onResult(readString);
                }
                else
                {
                    // if connection successfull but no valid output
                    onFailed(response);
                }
            }
            catch (System.Exception e)
            {
                // if connection not successfull
                onFailed(new HttpResponseMessage(System.Net.HttpStatusCode.ServiceUnavailable));
            }
        }


        /// <summary>
        /// تابع ارتباط با سرور بصورت همزمان
        /// </summary>
        /// <param name="URL"></param>
        /// <param name="urlParameters"></param>
        /// <param name="bearerToken"></param>
        /// <param name="onResult"></param>
        /// <param name="onFailed"></param>
        internal static async void httpAsyncGetRequest(string URL, string urlParameters, string bearerToken,
            Action<string> onResult,
            Action<HttpResponseMessage> onFailed)
        {
            using var client = new HttpClient();
            client.BaseAddress = new Uri(URL);
            client.DefaultRequestHeaders
                .Accept
                .Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            if (bearerToken != null)
            {
                client.DefaultRequestHeaders.Add("Authorization", "Bearer " + bearerToken);
            }


            // trying to connect
            try
            {
                HttpResponseMessage response = await client.GetAsync(urlParameters);
                response.EnsureSuccessStatusCode(); // throws if not 200-299

                if (response.IsSuccessStatusCode)
                {
                    // if connection ok get the content
                    string readString = await response.Content.ReadAsStringAsync();
                    onResult(readString);
                }
                else
                {
                    // if connection successfull but no valid output
                    onFailed(response);
                }
            }
            catch (System.Exception e)
            {
                // if connection not successfull
                onFailed(new HttpResponseMessage(System.Net.HttpStatusCode.ServiceUnavailable));
            }
        }

        /// <summary>
        /// تابع ارتباط با سرور بصورت همزمان
        /// </summary>
        /// <param name="URL"></param>
        /// <param name="urlParameters"></param>
        /// <param name="bearerToken"></param>
        /// <param name="onResult"></param>
        /// <param name="onFailed"></param>
        internal static async Task<bool> httpGetRequest(string URL, string urlParameters, string bearerToken,
            Action<string> onResult, Action<HttpResponseMessage> onFailed)
        {
            using var client = new HttpClient();
            client.BaseAddress = new Uri(URL);
            client.DefaultRequestHeaders
                .Accept
                .Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            if (bearerToken != null)
            {
                client.DefaultRequestHeaders.Add("Authorization", "Bearer " + bearerToken);
            }


            // trying to connect
            HttpResponseMessage response;

            try
            {
                response = await client.GetAsync(urlParameters);
                response.EnsureSuccessStatusCode(); // throws if not 200-299
            }
            catch (Exception)
            {
                // if connection not successfull
                onFailed(new HttpResponseMessage(System.Net.HttpStatusCode.ServiceUnavailable));
                return false;
            }

            if (response.IsSuccessStatusCode)
            {
                // if connection ok get the content
                string readString = await response.Content.ReadAsStringAsync();
                onResult(readString);
                return true;
            }
            else
            {
                // if connection successfull but no valid output
                onFailed(response);
                return false;
            }
        }
        #endregion
        #region Math Dedicated Functions

        /// <summary>
        /// function for handling recursive fonctions of function converter
        /// </summary>
        /// <param name="oMath"></param>
        internal static void recursiveOMathFunctions(OMath oMath)
        {

            foreach (OMathFunction item in oMath.Functions)
            {
                OMathArgs args = item.Args;
                for (int i = 1; i <= args.Count; i++)
                {
                    OMath newOMath = args.Item(i);
                    newOMath.ConvertToNormalText();

                    if (newOMath.Functions.Count > 0)
                    {
                        recursiveOMathFunctions(newOMath);
                    }
                }
            }
        }



        #endregion

        #region UI events

        /// <summary>
        /// این تابع فاصله بین صفحات دوت وینگ رو برمیدارد و کل صفحات
        /// را به یک ستون تبدیل میکند و اگر کاربر خودش 2 ستون شده باشد یک ستون را تبدیل میکند
        /// </summary>
        /// <param name="doc"></param>
        internal static void poemOneColumn(Microsoft.Office.Interop.Word.Document doc)
        {
            Globals.ThisAddIn.Application.UndoRecord.StartCustomRecord("حالت شعر تک ستونه");
            var poemType = Settings.Default.VirastarSettings_CreatePoemType;

            // save selected range
            Microsoft.Office.Interop.Word.Range savedRange = doc.ActiveWindow.Selection.Range;

            // force to move down for adding para -> it some difrrent ways to do this
            doc.ActiveWindow.Selection.Collapse(WdCollapseDirection.wdCollapseEnd);

            if (poemType == (int)PoemTypes.CreatePoemUsingTextColumns) // if not table
            {
                insertParagraph(doc.ActiveWindow.Selection, 1);


            }



            Microsoft.Office.Interop.Word.Range secondRange = doc.ActiveWindow.Selection.Range;
            savedRange.Select();

            // do function
            if (poemType == (int)PoemTypes.CreatePoemUsingTable) // if table selected
            {
                poemOneColumnUsingTable(doc);
            }
            else if (poemType == (int)PoemTypes.CreatePoemUsingTextColumns) // if text columns selected
            {
                poemOneColumnUsingTextColumns(doc);
            }

            // comback to end selected range
            secondRange.Select();
            Globals.ThisAddIn.Application.UndoRecord.EndCustomRecord();


        }


        /// <summary>
        /// بیت های دوتایی برای یک ستون تبدیل میکند
        /// </summary>
        /// <param name="doc"></param>
        internal static void poemTwoColumn(Microsoft.Office.Interop.Word.Document doc)
        {
            Globals.ThisAddIn.Application.UndoRecord.StartCustomRecord("حالت شعر دو ستونه");
            var poemType = Settings.Default.VirastarSettings_CreatePoemType;

            // save selected rngow
            Microsoft.Office.Interop.Word.Range savedRange = doc.ActiveWindow.Selection.Range;

            // force to move down for adding para -> it some difrrent ways to do this
            doc.ActiveWindow.Selection.Collapse(WdCollapseDirection.wdCollapseEnd);
            Microsoft.Office.Interop.Word.Range secondRange = doc.ActiveWindow.Selection.Range;

            // comback to saved rng
            savedRange.Select();
            
            // set paragraph rules
            doc.ActiveWindow.Selection.ParagraphFormat.LineSpacingRule = WdLineSpacing.wdLineSpaceSingle;
            doc.ActiveWindow.Selection.ParagraphFormat.SpaceBefore = 0;
            doc.ActiveWindow.Selection.ParagraphFormat.SpaceAfter = 0;

            // do function
            if (poemType == (int)PoemTypes.CreatePoemUsingTable) // if table selected
            {
                poemTwoColumnUsingTable(doc);
            }
            else if (poemType == (int)PoemTypes.CreatePoemUsingTextColumns) // if text columns selected
            {
                poemTwoColumnUsingTextColumns(doc);
            }

            // comback to end saved rng
            secondRange.Select();
            Globals.ThisAddIn.Application.UndoRecord.EndCustomRecord();

        }

        /// <summary>
        /// این متد شعر رو در یک ستون و با استفاده از تغییرات پاراگراف و ستون ها تغییر میدهد
        /// </summary>
        /// <param name="doc"></param>
        public static void poemOneColumnUsingTextColumns(Microsoft.Office.Interop.Word.Document doc)
        {
            Microsoft.Office.Interop.Word.Application app = Globals.ThisAddIn.Application;
            Microsoft.Office.Interop.Word.Selection selection = doc.ActiveWindow.Selection;

            // if no selection
            if (selection.Paragraphs.Count <= 1)
            {
                ShowErrorMessage("بیشتر از یک سطر را باید انتخاب کنید", -1, "", "", false);
                return;
            }

            // replace ^p with ^l 
            replaceText(selection.Range, "^p", "^l", WdReplace.wdReplaceAll, WdFindWrap.wdFindStop, true);

            // set paragraph rules
            selection.ParagraphFormat.FirstLineIndent =
                0; // no first line indent , some other inaccuanalities may occur
            selection.ParagraphFormat.LeftIndent = app.CentimetersToPoints(4.5f); // right width indent of paragraph
            selection.ParagraphFormat.RightIndent = app.CentimetersToPoints(4.5f);
            selection.ParagraphFormat.Alignment =
                WdParagraphAlignment.wdAlignParagraphJustifyLow; // alligen for justify low 
            selection.ParagraphFormat.LineSpacingRule = WdLineSpacing.wdLineSpaceSingle; // lien spacing to single mode
            selection.ParagraphFormat.SpaceBefore = 0;
            selection.ParagraphFormat.SpaceAfter = 0;


            // change text flow from right to left
            TextColumns cols = selection.PageSetup.TextColumns;
            cols.SetCount(1); // set one colmun
            cols.FlowDirection = WdFlowDirection.wdFlowRtl; // change flow direction from Right to Left so that columns moves in text flow too.
        }








        #endregion








        #endregion

        /// <summary>
        /// نوع شکست بخش از خصوصیات سفارشی سند: صفحه فرد، صفحه زوج و در غیر این صورت صفحه بعد
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        internal static WdBreakType getBreakTypeFromCustomDocumentProperties(DocumentFormat.OpenXml.CustomProperties.Properties properties)
        {
            if (properties != null)
            {
                foreach (CustomDocumentProperty property in properties.Elements<CustomDocumentProperty>())
                {
                    if (property.Name == Constants.CustomProperties.Section_Break_OddPage.ToString())
                        return WdBreakType.wdSectionBreakOddPage;
                    if (property.Name == Constants.CustomProperties.Section_Break_EvenPage.ToString())
                        return WdBreakType.wdSectionBreakEvenPage;
                }
            }
            return WdBreakType.wdSectionBreakNextPage;
        }

        /// <summary>
        /// ذخیره سند
        /// </summary>
        /// <param name="doc"></param>
        internal static void saveDocument(Microsoft.Office.Interop.Word.Document doc)
        {
            doc.Save();
        }
    }
}
