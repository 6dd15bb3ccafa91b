/*
 * Request naming a pre-order by an optional ride identifier and a required dispatcher transaction
 * identifier.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide
{
    public class DeletePreOrderRequest : RequestBase
    {
        public long? RideId { get; set; }

        public int DispatcherTransactionId { get; set; }
    }
}
