/*
 * Bindable cost center entry holding a name, a selection flag and an IsDynamic flag. Each is
 * stored through SetProperty so bindings can follow changes.
 */
namespace QuateRen.PelraNex.Mobile.Common.Entities
{
    public class UICostCenter : ObservableObject
    {
        private string _name;
        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        private bool _isDynamic;
        public bool IsDynamic
        {
            get => _isDynamic;
            set => SetProperty(ref _isDynamic, value);
        }
    }
}
