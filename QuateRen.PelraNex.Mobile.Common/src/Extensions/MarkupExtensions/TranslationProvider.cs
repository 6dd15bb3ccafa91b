using QuateRen.PelraNex.Mobile.Common.Managers;

namespace QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions
{
  public class TranslationProvider : INotifyPropertyChanged
  {
    #region Singleton

    /// <summary>
    /// A <see cref="TranslationProvider"/> fordítási környezetben érvényes példánya.
    /// </summary>
    public static TranslationProvider Instance { get; } = new();

    #endregion Singleton
    public string this[string text]
    {
      get
      {
        // Looked up on every read, so after Invalidate the text follows the current culture.
        return TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(text);
      }
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Meghívja a <see cref="PropertyChanged"/> eventet az összes tulajdonságra, így a fordításokhoz kötött értékek frissülnek.
    /// </summary>
    public void Invalidate()
    {
      // A null property name tells bindings that every property, including the indexer, has
      // changed. The event is queued on the UI dispatcher.
      Application.Current.Dispatcher.Dispatch(() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null)));
    }
  }
}
