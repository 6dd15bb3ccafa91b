/*
 * Extends an AbilityLite with selection and toggle state for UI lists, posting PropertyChanged for
 * each change to the application's dispatcher, and picks a small icon name from the ability's
 * ServerID.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.LocalDatabase;
using QuateRen.PelraNex.Mobile.Common.Interfaces;

namespace QuateRen.PelraNex.Mobile.Common.Entities
{
  public class MultiAbilityItem : AbilityLite, INotifyPropertyChanged
  {
    public MultiAbilityItem() { }

    private bool _isSelected;
    private bool _isToggleable;

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// A képesség kis ikonjának forrása.
    /// </summary>
    public string SmallIconImageSource
    {
      // Server ids 1 and 8 have their own icon names; any other id, e.g. 5, falls back to the
      // large pin icon name.
      get => ServerID switch
      {
        1L => "icon_gyerekules_bk",
        8L => "icon_kisallat_bk",
        _ => "icon_pin_large_bk",
      };
    }

    public bool IsSelected
    {
      get { return _isSelected; }
      set
      {
        // Unchanged values return early so no event is posted.
        if (_isSelected == value) return;
        _isSelected = value;

        Application.Current.Dispatcher.Dispatch(() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected))));
      }
    }

    public bool IsToggleable
    {
      get
      {
        return _isToggleable;
      }
      set
      {
        if (_isToggleable == value) return;
        _isToggleable = value;

        Application.Current.Dispatcher.Dispatch(() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsToggleable))));
      }
    }
  }
}
