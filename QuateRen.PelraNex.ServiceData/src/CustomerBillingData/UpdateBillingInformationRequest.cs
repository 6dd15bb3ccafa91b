/*
 * Sends replacement billing information. SimplePayRegistrationId is nullable, so the update can be
 * sent without a registration id.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData {
    public class UpdateBillingInformationRequest : RequestBase {
        public BillingInformation BillingInformation { get; set; }

        public long? SimplePayRegistrationId { get; set; }

    }
}
