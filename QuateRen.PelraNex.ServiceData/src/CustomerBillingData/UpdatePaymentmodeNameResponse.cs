/*
 * An empty response type derived from ResponseBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData {
    public class UpdatePaymentmodeNameResponse : ResponseBase {

    }
}
