using System.Drawing;

namespace NorroRio.Forms
{
    /// <summary>
    /// The colours the add-in's windows share.
    /// </summary>
    internal static class ColorsApp
    {
        internal static readonly Color PrimaryColor = Color.FromArgb(33, 102, 172);
    }
}
