/*
 * Twelve ethical matrix types, numbered 1 to 12, matching EthicalMatrixItemTypeDTO name for name
 * and number for number.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public enum EthicalMatrixType
  {
    MonthlyMinRideCount = 1,
    MonthlyMinRating = 2,
    CustomerOrAddressMistakeAndLate = 3,
    WrongRoute = 4,
    CarRatingUnderGiven = 5,
    DriverRatingUnderGiven = 6,
    Attitude = 7,
    Clothing = 8,
    CrossViolation = 9,
    CarSuitability = 10,
    RefuseRide = 11,
    DeclineRide = 12
  }
}
