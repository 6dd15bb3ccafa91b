/*
 * Wraps a data value of any type for list display and tracks its selection, posting
 * PropertyChanged for IsSelected to the application's dispatcher.
 */
using QuateRen.PelraNex.Mobile.Common.Interfaces;

namespace QuateRen.PelraNex.Mobile.Common.Entities
{
  public class ListBoxItem<T> : IListBoxItem, INotifyPropertyChanged
  {
    public T Data { get; set; }

    private bool _isSelected;

    public event PropertyChangedEventHandler? PropertyChanged;

    public bool IsSelected
    {
      get
      {
        return _isSelected;
      }
      set
      {
        // Setting the same value again raises no event.
        if (_isSelected == value) return;
        _isSelected = value;

        Application.Current.Dispatcher.Dispatch(() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected))));
      }
    }
  }
}
