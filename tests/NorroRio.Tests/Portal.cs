using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace NorroRio.Tests
{
    /// <summary>
    /// stubs/Portal started on a free loopback port with a data folder of its own; the add-in's
    /// requests reach it through https_proxy, which Mono's HttpClient reads for each new client.
    /// </summary>
    public sealed class Portal : IDisposable
    {
        private readonly Process process;
        public readonly string Data = Path.Combine(Path.GetTempPath(), "portal-" + Guid.NewGuid().ToString("N"));

        public Portal(string newestVersion = "0", string important = "0", string link = "")
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Directory.CreateDirectory(Data);
            process = Process.Start(new ProcessStartInfo("mono",
                $"\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Portal.exe")}\" {port} \"{Data}\" {newestVersion} {important} \"{link}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            if (process.StandardOutput.ReadLine()?.StartsWith("listening") != true)
                throw new InvalidOperationException("stubs/Portal did not start");
            Environment.SetEnvironmentVariable("https_proxy", "http://127.0.0.1:" + port);
        }

        /// <summary>The same setting with the server gone: a port nothing listens on.</summary>
        public static void Down()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Environment.SetEnvironmentVariable("https_proxy", "http://127.0.0.1:" + port);
        }

        public string Read(string file) => File.ReadAllText(Path.Combine(Data, file));

        public void Dispose()
        {
            Down();
            process.Kill();
            process.WaitForExit();
        }
    }
}
