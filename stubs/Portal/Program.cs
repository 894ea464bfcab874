// Replaces the add-in's web server (https://portal.example/api/) for runs and tests here: one
// HttpListener program that answers the requests the add-in sends from what it stored in its data
// folder or was given on its command line. The add-in reaches it through https_proxy: the port
// takes the proxy's CONNECT, ends the TLS with the Portal's own certificate for portal.example
// (portal.pfx) and hands the requests inside to the HttpListener.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace Portal
{
    internal static class Program
    {
        private static readonly JsonSerializerOptions sent = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        private static readonly JsonSerializerOptions stored = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        private static readonly Encoding latin1 = Encoding.GetEncoding("ISO-8859-1");
        private static string data;
        private static string newest;
        private static int important;
        private static string link;
        private static int count;

        /// <summary>
        /// Portal.exe port dataFolder [newestVersionDigits] [important 0|1] [updateLink]; serves until killed
        /// </summary>
        private static int Main(string[] args)
        {
            if (args.Length < 2 || !int.TryParse(args[0], out int port) || (args.Length > 2 && !isDigits(args[2])))
            {
                Console.Error.WriteLine("usage: Portal.exe <port> <dataFolder> [newestVersionDigits] [important 0|1] [updateLink]");
                return 2;
            }
            data = Path.GetFullPath(args[1]);
            Directory.CreateDirectory(data);
            newest = args.Length > 2 ? args[2] : "0";
            important = args.Length > 3 && args[3] == "1" ? 1 : 0;
            link = args.Length > 4 ? args[4] : "";

            X509Certificate2 certificate = trustedCertificate();
            var inner = new TcpListener(IPAddress.Loopback, 0);
            inner.Start();
            int innerPort = ((IPEndPoint)inner.LocalEndpoint).Port;
            inner.Stop();

            // "*": the Host header carries the add-in's host (portal.example), which a
            // 127.0.0.1 prefix would refuse; requests from other machines are refused below
            var listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + innerPort + "/");
            listener.Start();
            var proxy = new TcpListener(IPAddress.Loopback, port);
            proxy.Start();
            Task.Run(() =>
            {
                while (true)
                {
                    TcpClient client = proxy.AcceptTcpClient();
                    Task.Run(() => tunnel(client, innerPort, certificate));
                }
            });
            Console.WriteLine("listening on port " + port + ", data in " + data);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                (int code, object answer) result;
                try
                {
                    result = IPAddress.IsLoopback(context.Request.RemoteEndPoint.Address)
                        ? answer(context.Request)
                        : (403, failure("loopback only"));
                }
                catch (Exception e)
                {
                    result = (500, failure(e.GetType().Name + ": " + e.Message));
                }
                Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + result.code);
                byte[] body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(result.answer, sent));
                context.Response.StatusCode = result.code;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// portal.pfx, a certificate for portal.example alone (no CA), which the add-in's TLS check
        /// asks this user to trust: it is added to Mono's trust store of the user with cert-sync,
        /// as a development server's certificate is
        /// </summary>
        private static X509Certificate2 trustedCertificate()
        {
            byte[] pfx;
            using (Stream stream = typeof(Program).Assembly.GetManifestResourceStream("Portal.portal.pfx"))
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                pfx = memory.ToArray();
            }
            var certificate = new X509Certificate2(pfx, "");
            string pem = Path.Combine(Path.GetTempPath(), "portal.example.crt");
            File.WriteAllText(pem, "-----BEGIN CERTIFICATE-----\n" + Convert.ToBase64String(certificate.RawData, Base64FormattingOptions.InsertLineBreaks) + "\n-----END CERTIFICATE-----\n");
            Process.Start(new ProcessStartInfo("cert-sync", "--quiet --user \"" + pem + "\"") { UseShellExecute = false }).WaitForExit();
            return certificate;
        }

        /// <summary>
        /// One client of the proxy port: its CONNECT is answered, the TLS inside ended with the
        /// certificate, and the requests in it passed to the HttpListener on innerPort and back
        /// </summary>
        private static void tunnel(TcpClient client, int innerPort, X509Certificate2 certificate)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                string head = "";
                while (!head.EndsWith("\r\n\r\n"))
                {
                    int next = stream.ReadByte();
                    if (next < 0)
                    {
                        return;
                    }
                    head += (char)next;
                }
                byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n");
                stream.Write(reply, 0, reply.Length);
                using (var tls = new SslStream(stream))
                using (var server = new TcpClient("127.0.0.1", innerPort))
                {
                    tls.AuthenticateAsServer(certificate);
                    Task.WaitAny(tls.CopyToAsync(server.GetStream()), server.GetStream().CopyToAsync(tls));
                }
            }
        }

        /// <summary>
        /// The answer to one request of the add-in, by method and path
        /// </summary>
        private static (int, object) answer(HttpListenerRequest request)
        {
            string path = request.Url.AbsolutePath;
            string raw = request.RawUrl;
            string query = raw.Contains("?") ? raw.Substring(raw.IndexOf('?') + 1) : "";
            if (request.HttpMethod == "POST" && path == "/api/save")
            {
                return save(query, readMultipart(request));
            }
            if (request.HttpMethod == "GET" && path.StartsWith("/api/get-document/"))
            {
                string id = Uri.UnescapeDataString(path.Substring("/api/get-document/".Length));
                string config = Path.Combine(data, "documents", id, "config.json");
                if (!File.Exists(config))
                {
                    return (404, failure("unknown document " + id));
                }
                return (200, new JsonObject { ["vars"] = JsonNode.Parse(File.ReadAllText(config)) });
            }
            if (request.HttpMethod == "POST" && path == "/api/report")
            {
                return report(readMultipart(request));
            }
            if (request.HttpMethod == "GET" && path == "/api/update")
            {
                Match ver = Regex.Match(query, @"(?:^|&)ver=([0-9]+)(?:&|$)");
                if (!ver.Success)
                {
                    return (400, failure("ver must be digits"));
                }
                if (compareDigits(ver.Groups[1].Value, newest) >= 0)
                {
                    return (200, new JsonObject { ["status"] = "0" });
                }
                return (200, new JsonObject { ["status"] = "1", ["important"] = important, ["link"] = link });
            }
            if (request.HttpMethod == "POST" && path.StartsWith("/api/web-method/"))
            {
                JsonObject parameters;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    parameters = JsonNode.Parse(reader.ReadToEnd()) as JsonObject;
                }
                if (parameters == null)
                {
                    return (400, failure("the body must be a JSON object"));
                }
                switch (path.Substring("/api/web-method/".Length))
                {
                    case "DoSentence":
                        return doSentence(parameters, bearer(request));
                    case "GetDataByRecordCodeSentence":
                        return getDataByRecordCode(parameters);
                }
            }
            return (404, failure("no such request: " + request.HttpMethod + " " + path));
        }

        /// <summary>
        /// save?id=ID&amp;config=JSON with the multipart file: documents/ID/document.docx and
        /// documents/ID/config.json; the add-in escapes the config's JSON text, so everything
        /// after "config=" is the config
        /// </summary>
        private static (int, object) save(string query, Dictionary<string, (string fileName, byte[] bytes)> form)
        {
            Match match = Regex.Match(query, @"^id=(?<id>[^&]*)&config=(?<config>.*)$", RegexOptions.Singleline);
            string id = match.Success ? Uri.UnescapeDataString(match.Groups["id"].Value) : "";
            if (id == "")
            {
                return (400, failure("save needs id=ID&config=JSON"));
            }
            JsonObject config;
            try
            {
                config = JsonNode.Parse(Uri.UnescapeDataString(match.Groups["config"].Value)) as JsonObject;
            }
            catch (JsonException e)
            {
                return (400, failure("config is no JSON: " + e.Message));
            }
            if (config == null || !form.TryGetValue("file", out var file))
            {
                return (400, failure("save needs a JSON object config and a multipart file"));
            }
            string folder = Directory.CreateDirectory(Path.Combine(data, "documents", id)).FullName;
            File.WriteAllBytes(Path.Combine(folder, "document.docx"), file.bytes);
            File.WriteAllText(Path.Combine(folder, "config.json"), config.ToJsonString(stored));
            return (200, new JsonObject { ["status"] = "1", ["updated"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
        }

        /// <summary>
        /// report with the multipart type, text and an optional file: reports/STAMP.json and the file beside it
        /// </summary>
        private static (int, object) report(Dictionary<string, (string fileName, byte[] bytes)> form)
        {
            if (!form.TryGetValue("type", out var type) || !form.TryGetValue("text", out var text))
            {
                return (400, failure("report needs type and text"));
            }
            string stamp = Path.Combine(Directory.CreateDirectory(Path.Combine(data, "reports")).FullName, newStamp());
            var saved = new JsonObject
            {
                ["type"] = Encoding.UTF8.GetString(type.bytes),
                ["text"] = Encoding.UTF8.GetString(text.bytes),
                ["file"] = null
            };
            if (form.TryGetValue("file", out var file))
            {
                string name = stamp + "-" + (file.fileName ?? "file");
                File.WriteAllBytes(name, file.bytes);
                saved["file"] = Path.GetFileName(name);
            }
            File.WriteAllText(stamp + ".json", saved.ToJsonString(stored));
            return (200, new JsonObject { ["status"] = "1" });
        }

        /// <summary>
        /// web-method/DoSentence: keeps the parameters in sentences/STAMP.json and answers the
        /// server's document config (config.json of the data folder, {} when there is none) as JSON text
        /// </summary>
        private static (int, object) doSentence(JsonObject parameters, string token)
        {
            string folder = Directory.CreateDirectory(Path.Combine(data, "sentences")).FullName;
            var saved = new JsonObject { ["token"] = token, ["parameters"] = parameters };
            File.WriteAllText(Path.Combine(folder, newStamp() + ".json"), saved.ToJsonString(stored));
            string configFile = Path.Combine(data, "config.json");
            JsonNode config = File.Exists(configFile) ? JsonNode.Parse(File.ReadAllText(configFile)) : new JsonObject();
            return (200, new JsonObject { ["status"] = "1", ["document"] = new JsonObject { ["config"] = config.ToJsonString(sent) } });
        }

        /// <summary>
        /// web-method/GetDataByRecordCodeSentence with {fieldName: code}: each field's value is the
        /// one records.json of the data folder keeps under its code (null when none), document_age its "document_age"
        /// </summary>
        private static (int, object) getDataByRecordCode(JsonObject parameters)
        {
            string recordsFile = Path.Combine(data, "records.json");
            JsonObject records = File.Exists(recordsFile) ? (JsonObject)JsonNode.Parse(File.ReadAllText(recordsFile)) : new JsonObject();
            var fields = new JsonObject();
            foreach (var parameter in parameters)
            {
                string code = parameter.Value?.ToString() ?? "";
                fields[parameter.Key] = records.TryGetPropertyValue(code, out JsonNode value) ? value?.DeepClone() : null;
            }
            records.TryGetPropertyValue("document_age", out JsonNode age);
            return (200, new JsonObject
            {
                ["status"] = "1",
                ["data"] = new JsonObject { ["variable_fields"] = fields, ["document_age"] = age?.DeepClone() }
            });
        }

        /// <summary>
        /// The parts of a multipart/form-data body by name: the file name given (or null) and the bytes
        /// </summary>
        private static Dictionary<string, (string fileName, byte[] bytes)> readMultipart(HttpListenerRequest request)
        {
            var parts = new Dictionary<string, (string, byte[])>();
            Match boundary = Regex.Match(request.ContentType ?? "", @"boundary=""?([^"";]+)""?");
            if (!(request.ContentType ?? "").StartsWith("multipart/form-data") || !boundary.Success)
            {
                return parts;
            }
            string body;
            using (var memory = new MemoryStream())
            {
                request.InputStream.CopyTo(memory);
                body = latin1.GetString(memory.ToArray());  // one char a byte, so parts keep their bytes
            }
            string[] sections = body.Split(new[] { "--" + boundary.Groups[1].Value }, StringSplitOptions.None);
            foreach (string section in sections.Skip(1))
            {
                int headersEnd = section.IndexOf("\r\n\r\n");
                if (section.StartsWith("--") || headersEnd < 0)
                {
                    continue;
                }
                string headers = Encoding.UTF8.GetString(latin1.GetBytes(section.Substring(0, headersEnd)));
                Match name = Regex.Match(headers, @"Content-Disposition:[^\r\n]*?[;\s]name=""?([^"";\r\n]*)", RegexOptions.IgnoreCase);
                Match fileName = Regex.Match(headers, @"[;\s]filename=""?([^"";\r\n]*)", RegexOptions.IgnoreCase);
                string content = section.Substring(headersEnd + 4);
                content = content.EndsWith("\r\n") ? content.Substring(0, content.Length - 2) : content;
                if (name.Success)
                {
                    parts[name.Groups[1].Value] = (fileName.Success ? fileName.Groups[1].Value : null, latin1.GetBytes(content));
                }
            }
            return parts;
        }

        private static string bearer(HttpListenerRequest request)
        {
            string authorization = request.Headers["Authorization"] ?? "";
            return authorization.StartsWith("Bearer ") ? authorization.Substring(7) : null;
        }

        private static JsonObject failure(string error)
        {
            return new JsonObject { ["status"] = "0", ["error"] = error };
        }

        private static bool isDigits(string text)
        {
            return text.Length > 0 && text.All(c => c >= '0' && c <= '9');
        }

        /// <summary>
        /// Compares two digit strings as numbers (of any length)
        /// </summary>
        private static int compareDigits(string a, string b)
        {
            a = a.TrimStart('0');
            b = b.TrimStart('0');
            return a.Length != b.Length ? a.Length.CompareTo(b.Length) : string.CompareOrdinal(a, b);
        }

        private static string newStamp()
        {
            return DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "-" + ++count;
        }
    }
}
