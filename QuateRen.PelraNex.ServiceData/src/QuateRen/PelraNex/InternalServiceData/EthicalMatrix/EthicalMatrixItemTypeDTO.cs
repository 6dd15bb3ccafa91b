/*
 * Twelve types numbered 1 to 12, identical in names and values to EthicalMatrixType, so either can
 * be cast to the other.
 */
namespace QuateRen.PelraNex.InternalServiceData.EthicalMatrix
{
  public enum EthicalMatrixItemTypeDTO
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
