/*
 * Base for bindable objects: SetProperty stores a changed value and raises PropertyChanged, and
 * every notification is posted to the application's dispatcher instead of being raised inline.
 */
namespace QuateRen.PelraNex.Mobile.Common.Entities
{
  public class BindableBase : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler? PropertyChanged;

    protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
    {
      Application.Current.Dispatcher.Dispatch(() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)));
    }

    protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName] String? propertyName = null)
    {
      // Equal values return false without notifying, so redundant UI updates are skipped; Equals
      // also treats two nulls as equal.
      bool valuesAreEqual = Equals(backingStore, value);
      if (valuesAreEqual) return false;

      backingStore = value;
      OnPropertyChanged(propertyName);
      return true;
    }

    public void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
      Application.Current.Dispatcher.Dispatch(() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)));
    }
  }
}
