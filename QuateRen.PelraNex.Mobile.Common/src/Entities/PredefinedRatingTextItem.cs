
/*
 * Bindable predefined rating text with an id, its text and a selection flag. Each value is set
 * through SetProperty so bindings can observe it.
 */
namespace QuateRen.PelraNex.Mobile.Common.Entities
{
    public class PredefinedRatingTextItem : ObservableObject
    {
        long _id;
        bool _isSelected;
        string _text;
        public long Id
        {
            get { return _id; }
            set { SetProperty(ref _id, value); }
        }
        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }
        public string Text
        {
            get { return _text; }
            set { SetProperty(ref _text, value); }
        }
    }
}
