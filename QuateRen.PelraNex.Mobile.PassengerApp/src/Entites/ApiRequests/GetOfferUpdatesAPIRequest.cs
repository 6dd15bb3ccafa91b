using System.Collections.Generic;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiRequests
{
    /// <summary>
    /// GetOfferUpdatesAPIRequest.
    /// </summary>
    public class GetOfferUpdatesAPIRequest
    {
        /// <summary>
        /// Gets or sets the address from.
        /// </summary>
        /// <value>
        /// The address from.
        /// </value>
        public Address AddressFrom { get; set; }

        /// <summary>
        /// Gets or sets the ability ids.
        /// </summary>
        /// <value>
        /// The ability ids.
        /// </value>
        public List<long> AbilityIds { get; set; }

        /// <summary>
        /// Gets or sets from POI ID.
        /// </summary>
        /// <value>
        /// The null or POI id to search for.
        /// </value>
        public long? FromPOIId { get; set; }
    }
}
