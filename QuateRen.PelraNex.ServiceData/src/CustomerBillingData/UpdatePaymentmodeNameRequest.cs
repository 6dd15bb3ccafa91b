/*
 * Renames a payment mode: the registration id selects the mode, and NewName is the text to store.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData {
    public class UpdatePaymentmodeNameRequest : RequestBase {
        public long SimplePayRegistrationId { get; set; }

        public string NewName { get; set; }
    }
}
