/*
 * Represents one selectable passenger-count option with normal and selected image paths, and
 * notifies bindings when IsSelected changes.
 */
using System.ComponentModel;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites
{
    public class ShareVariation : INotifyPropertyChanged
    {
        private bool _isSelected;
        public int PassengerNumber { get; set; }
        public string ImageSource { get; set; }
        public string SelectedImageSource { get; set; }
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // The field updates at once, but PropertyChanged is queued on the application
                // dispatcher, so listeners hear of it later on that thread. It fires even when the
                // value is unchanged.
                _isSelected = value;
                Microsoft.Maui.Controls.Application.Current.Dispatcher.Dispatch(() =>
                {
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsSelected"));
                });
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
