using System;
using System.IO;

namespace NorroRio.Classes
{
    /// <summary>
    /// The keys of the local client configuration file.
    /// </summary>
    internal enum ClientConfigForWordKeys { Computer_Name }

    /// <summary>
    /// Reads the local client configuration file: one key=value pair a line.
    /// </summary>
    internal static class ClientConfigForWord
    {
        internal static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NorroRio", "ClientConfigForWord.txt");

        /// <summary>
        /// The value of key (both trimmed), or defaultValue when the file cannot be read or has no
        /// such key.
        /// </summary>
        internal static string ReadFromLocalFile(string key, string defaultValue)
        {
            try
            {
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    int separator = line.IndexOf('=');
                    if (separator > 0 && line.Substring(0, separator).Trim() == key)
                    {
                        return line.Substring(separator + 1).Trim();
                    }
                }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
            return defaultValue;
        }
    }
}
