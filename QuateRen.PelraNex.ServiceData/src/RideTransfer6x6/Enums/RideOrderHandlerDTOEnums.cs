/*
 * Input dispatch type, and the reasons a ride order failed.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6.Enums
{
  public enum InputDispoType
  {
    Normal = 1,
    PreOrder = 2
  }

  public enum RideOrderFailedReason
  {
    /// <summary>
    /// No member is numbered, so the reasons run 0 to 18 in declaration order. NoOffer is 0 and so
    /// also the default, and inserting a member shifts every value after it.
    /// </summary>
    NoOffer,
    RequestRideFailCashWithVoucher,
    FromAddressNotInServiceArea,
    ToAddressNotInServiceArea,
    FromToAddressNotSameServiceArea,
    RequestRideFailZeroEstimatedSum,
    InvalidPaymentMode,
    InvalidRideGrouping,
    BlockedUserCantRide,
    ChargeAmountFailedCantRide,
    DriverStateIsNotFreeOrAlmostFinish,
    NoDriverWithGivenUrh,
    EstimatedTimeTooOld,
    EstimatedPriceDifferent,
    RideAlreadyExistsForDispo,
    RideAcceptWasUnsuccessful,
    RideInPublishingStateIsOnDriver,
    DriverStateIsNotValid,
    TooManyRidesOnDriver
  }
}
