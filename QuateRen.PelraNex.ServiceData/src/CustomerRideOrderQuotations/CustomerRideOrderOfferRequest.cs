/*
 * Request carrying from and to addresses, a list of ability ids, and nullable POI ids for each
 * end; the single-offer request inherits it unchanged.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations
{
    public class CustomerRideOrderOfferRequest : RequestBase
    {
        public Address AddressFrom { get; set; }
        public Address AddressTo { get; set; }

        public List<long> AbilityIds { get; set; }
        public long? FromPOIId { get; set; }
        public long? ToPOIId { get; set; }
    }
}
