using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace NorroRio.Forms.NorroRioManager.DocumentManager.Utilities
{
    /// <summary>
    /// Base of the document manager's view models: a property set through RaisePropertyChanged
    /// tells the view only when its value really changes.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
