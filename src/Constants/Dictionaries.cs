namespace NorroRio.Constants
{
    internal static class Dictionaries
    {
        /// <summary>
        /// The content given for a picture (icon) content control: it is never written as text,
        /// so the picture stays.
        /// </summary>
        internal const string iconMark = "[icon]";
    }
}
