namespace Solnetro.WPF
{
    /// <summary>
    /// NotifyPropertyChangedBase that remembers whether it was changed since it was last saved.
    /// </summary>
    public class DirtyBase : NotifyPropertyChangedBase
    {
        private bool _isDirty;

        public bool IsDirty
        {
            get => _isDirty;
            set
            {
                if (_isDirty != value)
                {
                    _isDirty = value;
                    OnPropertyChanged(nameof(IsDirty));
                }
            }
        }
    }
} // namespace Solnetro.WPF
