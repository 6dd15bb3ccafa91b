/*
 * Response returning AutoCompletePlaceInfo results as a list, null when the sender does not set
 * one.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations
{
    public class GetAutoCompletePlacesResponse : ResponseBase
    {
        public List<AutoCompletePlaceInfo> Results { get; set; }
    }
}
