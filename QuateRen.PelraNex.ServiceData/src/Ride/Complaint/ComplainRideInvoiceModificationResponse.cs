/*
 * Response to an invoice modification complaint; adds nothing to ResponseBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride.Complaint
{
    public class ComplainRideInvoiceModificationResponse : ResponseBase
    {
    }
}
