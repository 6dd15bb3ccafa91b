/*
 * Empty response type derived from ResponseBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerInvoice {
    public class RideInvoiceModificationResponse : ResponseBase {
    }
}
