namespace QuateRen.PelraNex.Mobile.Common.Entities
{
  using QuateRen.PelraNex.ServiceData.DTOs.Common;
  using QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations;

  public class GeocodeResult
  {
    /// <summary>
    /// Leaves every property null.
    /// </summary>
    public GeocodeResult()
    {
    }

    /// <summary>
    /// autoCompletePlaceInfo must not be null, because its members are read directly. The session
    /// token comes from the caller, not from autoCompletePlaceInfo.
    /// </summary>
    public GeocodeResult(AutoCompletePlaceInfo autoCompletePlaceInfo, string sessionToken)
    {
      PrimaryText = autoCompletePlaceInfo.MainText;
      SecondaryText = autoCompletePlaceInfo.SecondaryText;
      AutoCompletePlaceID = autoCompletePlaceInfo.PlaceID;
      Address = autoCompletePlaceInfo.Address;
      AutoCompleteSessionToken = sessionToken;
    }

    /// <summary>
    /// A címhez tartozó szolgáltatási terület adatai.
    /// </summary>
    public AddressServiceArea Address { get; set; }

    /// <summary>
    /// Google autocomplete azonosító.
    /// </summary>
    public string AutoCompletePlaceID { get; set; }

    /// <summary>
    /// Autocomplete session token.
    /// </summary>
    public string AutoCompleteSessionToken { get; set; }

    /// <summary>
    /// A cím elsődleges szövege.
    /// </summary>
    public string PrimaryText { get; set; }

    /// <summary>
    /// A cím másodlagos szövege.
    /// </summary>
    public string SecondaryText { get; set; }
  }
}
