/*
 * Country code string constants for Austria, Hungary and Slovakia.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public static class CountryCodes
  {
    public const string Austria = "A";
    public const string Hungary = "H";
    public const string Slovakia = "SK";
  }
}
