using System;
using System.IO;

namespace NorroRio.Classes
{
    internal static class Convertor
    {
        internal static string LogFilePath => Path.Combine(Path.GetTempPath(), "NorroRio", "debug.log");

        /// <summary>
        /// Appends text as one timestamped line to the debug log; a log that cannot be written is
        /// left as it is.
        /// </summary>
        internal static void RegisterDataInDebugLogFile(string text)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(LogFilePath));
                File.AppendAllText(LogFilePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text + Environment.NewLine);
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }
    }
}
