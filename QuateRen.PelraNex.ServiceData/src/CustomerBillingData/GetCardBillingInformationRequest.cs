/*
 * Selects the billing information tied to one registration, using that registration's id.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData {
    public class GetCardBillingInformationRequest : RequestBase {
        public long SimplePayRegistrationId { get; set; }
    }
}
