/*
 * Response carrying an optional RideOrderFailedReason; null means no failure reason was set.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6.Enums;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide
{
    public class CreatePreOrderResponse : ResponseBase
    {
        public RideOrderFailedReason? OrderFailedReason { get; set; }

    }
}
