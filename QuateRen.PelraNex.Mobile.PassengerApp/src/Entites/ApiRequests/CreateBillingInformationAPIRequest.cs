using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiRequests
{
    /// <summary>
    /// Payload for creating billing information. The nested billing data and the registration ID
    /// are both nullable, so either one may be left out.
    /// </summary>
    public class CreateBillingInformationAPIRequest
    {

        /// <summary>
        /// Gets or sets the billing information.
        /// </summary>
        public ServiceData.DTOs.CustomerBillingData.BillingInformation? BillingInformation { get; set; }

        /// <summary>
        /// Gets or sets the simple pay registration ID.
        /// </summary>
        public long? SimplePayRegistrationId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether it is a bank card billing info.
        /// </summary>
        public bool IsBankCard { get; set; }
    }
}
