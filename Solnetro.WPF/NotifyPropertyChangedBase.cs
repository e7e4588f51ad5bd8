/*
 * Raises PropertyChanged for one property name, or for several names in turn, and does nothing
 * when no handler is attached.
 */
using System.ComponentModel;

namespace Solnetro.WPF
{
    [System.Serializable]
    public class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(params string[] propertyNames)
        {
            // A null array raises nothing, and each entry, including null or repeated names,
            // raises its own event in array order.
            if (PropertyChanged != null && propertyNames != null)
            {
                foreach (string name in propertyNames)
                    PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
} // namespace Solnetro.WPF
