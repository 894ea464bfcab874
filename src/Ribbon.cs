namespace NorroRio
{
    /// <summary>
    /// The state the add-in's ribbon shows: the tab's label and visibility, and whether its
    /// controls are visible.
    /// </summary>
    internal static class Ribbon
    {
        internal static string TabLabel { get; private set; } = "NorroRio";
        internal static bool TabVisible { get; private set; } = true;
        internal static bool ControlsVisible { get; private set; } = true;

        internal static void setTabProperties(string label, bool visible)
        {
            TabLabel = label;
            TabVisible = visible;
        }

        internal static void RibbonControlsVisibility(bool visible)
        {
            ControlsVisible = visible;
        }
    }
}
