/*
 * Holds one country's code with its local and English names as an observable object whose values
 * are set only in the constructor, since every setter is private.
 */
namespace QuateRen.PelraNex.Mobile.Common.Entities
{
  public class CountryChooserItem : ObservableObject
  {
    private string _countryCode;
    private string _countryNameEnglish;
    private string _countryNameLocal;

    public CountryChooserItem(string countryCode, string localName, string englishName)
    {
      // The values pass through the private setters, so the base class's SetProperty handles
      // storage and change notification.
      CountryCode = countryCode;
      CountryNameEnglish = englishName;
      CountryNameLocal = localName;
    }

    public string CountryCode
    {
      get { return _countryCode; }
      private set { SetProperty(ref _countryCode, value, nameof(CountryCode)); }
    }

    public string CountryNameEnglish
    {
      get { return _countryNameEnglish; }
      private set { SetProperty(ref _countryNameEnglish, value, nameof(CountryNameEnglish)); }
    }

    public string CountryNameLocal
    {
      get { return _countryNameLocal; }
      private set { SetProperty(ref _countryNameLocal, value, nameof(CountryNameLocal)); }
    }
  }
}
