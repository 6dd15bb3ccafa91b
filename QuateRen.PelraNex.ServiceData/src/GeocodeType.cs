/*
 * Seven geocoding operation kinds numbered from 0, so an unset value means Geocode.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public enum GeocodeType
  {
    Geocode = 0,
    ReverseGeocode = 1,
    GetDistance = 2,
    GetDistances = 3,
    AutoComplete = 4,
    Details = 5,
    RecalculateDistancePlanning = 6
  }
}
