/*
 * An empty view model derived from ViewModelBase, with no state of its own.
 */
using NorroRio.Forms.NorroRioManager.DocumentManager.Utilities;

namespace NorroRio.Forms.NorroRioManager.DocumentManager.ViewModel
{
    public class SettingsVM :ViewModelBase
    {
        public SettingsVM()
        {

        }
    }
}
