/*
 * Bundles the optional ride, customer and driver ids that go with an audit log entry, with shorter
 * constructors and a readable string form.
 */
namespace QuateRen.PelraNex.Mobile.Common.Entities
{
  public class AuditLogIdentifiers
  {
    public AuditLogIdentifiers(long? rideId, long? customerId, long? driverId)
    {
      RideId = rideId;
      CustomerId = customerId;
      DriverId = driverId;
    }

    public AuditLogIdentifiers(long rideId) : this(rideId, null, null)
    {
    }

    public AuditLogIdentifiers(long rideId, long customerId) : this(rideId, customerId, null)
    {
    }

    public long? RideId { get; }
    public long? CustomerId { get; }
    public long? DriverId { get; }

    public override string ToString()
    {
      // A null id prints as empty text, e.g. "RideId: 5, CustomerId: , DriverId: ".
      return $"{nameof(RideId)}: {RideId}, {nameof(CustomerId)}: {CustomerId}, {nameof(DriverId)}: {DriverId}";
    }
  }
}
