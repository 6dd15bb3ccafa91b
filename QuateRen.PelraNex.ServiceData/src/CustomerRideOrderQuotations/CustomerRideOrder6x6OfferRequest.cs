/*
 * Request carrying a from address, a list of ability ids and an array of excluded driver ids, with
 * no to address.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations
{
    public class CustomerRideOrder6x6OfferRequest : RequestBase
    {
        public Address AddressFrom { get; set; }
        public List<long> AbilityIds { get; set; }
        public long[] ExcludedDriverIds { get; set; }
    }
}
