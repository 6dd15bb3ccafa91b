/*
 * Returns one BillingInformation object, the same type that the create and update requests send.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData {
    public class GetBillingInformationResponse : ResponseBase {
        public BillingInformation BillingInformation { get; set; }
    }
}
