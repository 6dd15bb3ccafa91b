/*
 * Creates billing information for the customer, marked by IsBankCard, with an optional nullable
 * registration id.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData {
    public class CreateBillingInformationRequest : RequestBase {
        public BillingInformation BillingInformation { get; set; }

        public bool IsBankCard { get; set; }

        /// <summary>
        /// Spelled Simplepay here but SimplePay in the other billing requests, and case-sensitive
        /// name matching treats these as different keys.
        /// </summary>
        public long? SimplepayRegistrationId { get; set; }


    }
}
