using System.Reflection;

namespace NorroRio.Forms.NorroRioManager.DocumentManager.View
{
    /// <summary>
    /// What bug reports and the update check send about the add-in.
    /// </summary>
    internal static class BugReport
    {
        /// <summary>
        /// The add-in assembly's version, e.g. "1.0.0.0".
        /// </summary>
        internal static string AssemblyVersion => Assembly.GetExecutingAssembly().GetName().Version.ToString();
    }
}
