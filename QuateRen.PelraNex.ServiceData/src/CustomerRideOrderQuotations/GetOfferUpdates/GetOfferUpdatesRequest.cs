/*
 * Request with a from address, ability ids and an optional from POI id, a subset of the
 * CustomerRideOrderOfferRequest fields.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations.GetOfferUpdates
{
    public class GetOfferUpdatesRequest : RequestBase
    {
        public Address AddressFrom { set; get; }
        public List<long> AbilityIds { set; get; }
        public long? FromPOIId { get; set; }
    }
}
