/*
 * Data contract returning offer success, a message and a list of estimated times in seconds, where
 * 120 means two minutes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class CreateOfferResponse
    {
        [DataMember]
        public bool IsSuccessful { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public List<int> EstimatedTimesInSec { get; set; }
    }
}
