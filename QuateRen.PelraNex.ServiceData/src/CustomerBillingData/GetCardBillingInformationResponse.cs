/*
 * Returns the billing information for a card registration together with that card's name.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData {
    public class GetCardBillingInformationResponse : ResponseBase {
        public BillingInformation BillingInformation { get; set; }

        public string CardName { get; set; }
    }
}
