using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiRequests
{
    /// <summary>
    /// Payload for renaming a payment mode. Unlike the create request, the registration ID here is
    /// required, not nullable.
    /// </summary>
    public class UpdatePaymentModeNameAPIRequest
    {

        /// <summary>
        /// Gets or sets the simple pay registration ID.
        /// </summary>
        public long SimplePayRegistrationId { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string NewName { get; set; }
    }
}
