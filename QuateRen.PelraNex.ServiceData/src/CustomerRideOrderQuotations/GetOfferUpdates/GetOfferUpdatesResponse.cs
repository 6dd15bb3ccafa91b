/*
 * Response returning OfferUpdate items, each a trimmed offer with only estimated time, ability id
 * and availability.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations.GetOfferUpdates;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations.GetOfferUpdates
{
    public class GetOfferUpdatesResponse : ResponseBase
    {
        public List<OfferUpdate> Offers { set; get; }
    }
}
