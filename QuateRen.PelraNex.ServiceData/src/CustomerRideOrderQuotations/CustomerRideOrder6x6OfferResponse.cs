/*
 * Response returning a list of estimated times as integer seconds, with no other fields.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations
{
    public class CustomerRideOrder6x6OfferResponse : ResponseBase
    {
        public List<int> EstimatedTimesInSec { get; set; }
    }
}
