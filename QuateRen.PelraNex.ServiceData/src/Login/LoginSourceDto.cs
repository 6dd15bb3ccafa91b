using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.Login
{
	/// <summary>
	/// A bejelentkezési oldalak, app típusok
	/// </summary>
  public enum LoginSourceDto
  {
    /// <summary>
    /// Which login page or application a login comes from.
    /// </summary>
    AdminSite = 1,
    CompanySite = 2,
    CustomerSite = 3,
    DriverApp = 4,
    PassengerApp = 5,
    Dispatcher = 6,
  }
}
