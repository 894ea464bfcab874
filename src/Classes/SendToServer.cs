using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;

namespace NorroRio.Classes
{
    internal class SendToServer
    {
        /// <summary>
        /// Posts parameters as one JSON object to https://portal.example/api/web-method/ followed by
        /// the web method's name (e.g. web-method/DoSentence), with the token as a bearer token
        /// when there is one; onResult gets the response text of a success status. A failure, or
        /// an error in onResult, is written to the debug log.
        /// </summary>
        internal async void newSendToServerRequest(WebMethodFW webMethod, Dictionary<string, string> parameters, string token, Action<string> onResult)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    client.BaseAddress = new Uri("https://portal.example/api/");
                    if (!string.IsNullOrEmpty(token))
                    {
                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                    }
                    var content = new StringContent(JsonSerializer.Serialize(parameters), Encoding.UTF8, "application/json");
                    HttpResponseMessage response = await client.PostAsync("web-method/" + webMethod, content);
                    response.EnsureSuccessStatusCode();
                    onResult(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception ERROR)
            {
                Convertor.RegisterDataInDebugLogFile(webMethod + ": " + ERROR.Message + " " + ERROR.StackTrace);
            }
        }
    }
}
