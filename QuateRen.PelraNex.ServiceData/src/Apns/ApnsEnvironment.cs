/*
 * Two environments, Sandbox 1 and Production 2; zero names neither.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Apns
{
  public enum ApnsEnvironment
  {
    Sandbox = 1,
    Production = 2
  }
}
