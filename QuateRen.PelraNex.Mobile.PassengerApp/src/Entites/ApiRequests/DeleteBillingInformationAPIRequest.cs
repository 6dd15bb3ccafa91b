using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiRequests
{
    /// <summary>
    /// Payload for deleting one billing information record, identified by its server-side ID.
    /// </summary>
    public class DeleteBillingInformationAPIRequest
    {

        /// <summary>
        /// Gets or sets the billing information ID.
        /// </summary>
        public long BillingInformationId { get; set; }
    }
}
