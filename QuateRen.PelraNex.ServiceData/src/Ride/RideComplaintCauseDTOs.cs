/*
 * Complaint causes and ride order sources, both with per-value caption keys equal to their member
 * names.
 */
using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride
{
  /// <summary>
  /// Reklamáció típusát írja le.
  /// </summary>
  [Caption("RideComplaintCause_Caption")]
  [GenerateCaption(CaptionPerEnumValue = true)]
  public enum RideComplaintCause
  {
    /// <summary>
    /// Values 1 to 5; the fare cases differ by who changed the fare, including a fare change on a
    /// ride the driver deleted.
    /// </summary>
    [Caption("DriverFareModification")]
    DriverFareModification = 1,
    [Caption("DriverDeletedRideFareModification")]
    DriverDeletedRideFareModification = 2,
    [Caption("CustomerFareModification")]
    CustomerFareModification = 3,
    [Caption("CustomerInvoiceModification")]
    CustomerInvoiceModification = 4,
    [Caption("DispatcherFareModification")]
    DispatcherFareModification = 5
  }

  /// <summary>
  /// Fuvar "from" nevű megrendelési forrását mutatja.
  /// Dispatcher a RiderDataBaseFromDispo-ra mappelődik
  /// </summary>
  [Caption("RideOrderGotFrom_Caption")]
  [GenerateCaption(CaptionPerEnumValue = true)]
  public enum RideOrderGotFrom
  {
    /// <summary>
    /// Starts at 1, so a zero default names no order source.
    /// </summary>
    [Caption("Dispatcher")]
    Dispatcher = 1,
    [Caption("PassengerApp")]
    PassengerApp = 2
  }
}
