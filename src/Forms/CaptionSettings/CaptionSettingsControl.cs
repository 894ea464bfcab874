/*
 * Builds the caption settings panel in WPF code rather than markup. The title bar's buttons do no
 * window work themselves: each click calls one of the IStatusFormRequest actions, and whoever
 * hosts the panel assigns those actions. The single checkbox is bound by hand to a user setting
 * and writes it back as soon as it is toggled. The whole panel is laid out right to left.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using NorroRio.Interfaces;
using NorroRio.Properties;

namespace NorroRio.Forms.CaptionSettings
{
    /// <summary>
    /// The caption settings panel of CaptionsReferSettingsForm: a title bar with the window's
    /// buttons, and the caption options, each saved as soon as it changes.
    /// </summary>
    public class CaptionSettingsControl : UserControl, IStatusFormRequest
    {
        /// <summary>
        /// A request action that stays null makes its button do nothing, because every handler
        /// calls it with ?.Invoke.
        /// </summary>
        public Action CloseFormRequest { get; set; }
        public Action AlwaysOnTopEnableRequest { get; set; }
        public Action AlwaysOnTopDisableRequest { get; set; }
        public Action MinimizeStateFormRequest { get; set; }
        public Action NormalStateFormRequest { get; set; }
        public Action MaximizeStateFormRequest { get; set; }

        /// <summary>
        /// Public so the host can reach the toggle that raises AlwaysOnTopEnableRequest when
        /// checked and AlwaysOnTopDisableRequest when unchecked.
        /// </summary>
        public ToggleButton toggleButtonAlwaysOnTop;
        private readonly Microsoft.Office.Interop.Word.Document doc;

        public CaptionSettingsControl(Microsoft.Office.Interop.Word.Document doc)
        {
            this.doc = doc;

            var buttonClose = new Button { Content = "✕", Width = 32 };
            buttonClose.Click += (sender, e) => CloseFormRequest?.Invoke();
            var buttonMaximize = new Button { Content = "□", Width = 32 };
            buttonMaximize.Click += (sender, e) => MaximizeStateFormRequest?.Invoke();
            var buttonMinimize = new Button { Content = "_", Width = 32 };
            buttonMinimize.Click += (sender, e) => MinimizeStateFormRequest?.Invoke();
            toggleButtonAlwaysOnTop = new ToggleButton { Content = "همیشه رو", ToolTip = "پنجره همیشه روی پنجره های دیگر بماند" };
            toggleButtonAlwaysOnTop.Checked += (sender, e) => AlwaysOnTopEnableRequest?.Invoke();
            toggleButtonAlwaysOnTop.Unchecked += (sender, e) => AlwaysOnTopDisableRequest?.Invoke();

            // ColorsApp holds a System.Drawing colour, so its red, green and blue values are
            // copied into an opaque WPF brush.
            var titleBar = new DockPanel
            {
                Height = 32,
                Background = new SolidColorBrush(Color.FromRgb(ColorsApp.PrimaryColor.R, ColorsApp.PrimaryColor.G, ColorsApp.PrimaryColor.B))
            };
            // A DockPanel gives the outermost edge to the child docked first, so the close button
            // sits at the edge, followed by maximize, minimize and then the toggle.
            foreach (UIElement button in new UIElement[] { buttonClose, buttonMaximize, buttonMinimize, toggleButtonAlwaysOnTop })
            {
                DockPanel.SetDock(button, Dock.Right);
                titleBar.Children.Add(button);
            }
            // This is added last and has no dock, so it fills the space the buttons leave.
            titleBar.Children.Add(new TextBlock { Text = "تنظیمات عنوان", Foreground = Brushes.White, VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(8, 0, 8, 0) });

            var checkBoxShowDialogCaptionFigure = new CheckBox
            {
                Content = "نمایش پنجره انتخاب تصویر هنگام درج عنوان شکل",
                IsChecked = Settings.Default.CaptionSettings_ShowDialogCaptionFigure,
                Margin = new Thickness(10)
            };
            // The handlers are attached after IsChecked is set from the stored value, so loading
            // the setting does not trigger a save.
            checkBoxShowDialogCaptionFigure.Checked += (sender, e) => saveShowDialogCaptionFigure(true);
            checkBoxShowDialogCaptionFigure.Unchecked += (sender, e) => saveShowDialogCaptionFigure(false);

            var panel = new DockPanel { Background = Brushes.White };
            // The title bar takes the top strip, and the StackPanel, as the last child, fills the
            // rest.
            DockPanel.SetDock(titleBar, Dock.Top);
            panel.Children.Add(titleBar);
            panel.Children.Add(new StackPanel { Children = { checkBoxShowDialogCaptionFigure } });
            FlowDirection = FlowDirection.RightToLeft;
            Content = panel;
        }

        /// <summary>
        /// Writes the shared Settings.Default and calls Save at once, so the choice persists even
        /// if the window closes without any other save.
        /// </summary>
        private static void saveShowDialogCaptionFigure(bool show)
        {
            Settings.Default.CaptionSettings_ShowDialogCaptionFigure = show;
            Settings.Default.Save();
        }
    }
}
