/*
 * Payment type change results; Ok is 0, so an unset value reads as success.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public enum ChangeRidePaymentTypeResultType
  {
    Ok = 0,
    ErrorWasTrown = 1,
    RideIsNotCompleted = 2,
    RidePaymentTypeIsNotSimplepay = 3,
    RideNotExists = 4,
    RideTotalSumHasInvalidValue = 5,
  }
}
