using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs
{
	/// <summary>
	/// Akinek a toplistában a pontjai beleszámítanak a statisztikába (tartalmában adminisztrátori felületen)
	/// </summary>
  public enum KpiParticipant
  {
    /// <summary>
    /// Whose points count into the leaderboard statistics shown on the admin surface.
    /// </summary>
    Driver = 1,
    Customer = 2,
    B2BPayment = 3,
    Company = 4,
  }
}
