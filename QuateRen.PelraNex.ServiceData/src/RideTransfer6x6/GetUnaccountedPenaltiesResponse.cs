/*
 * Data contract returning a success flag and the list of unaccounted penalties found.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class GetUnaccountedPenaltiesResponse
    {
        [DataMember]
        public List<UnaccountedPenalty> UnaccountedPenalties { get; set; }
        [DataMember]
        public bool IsSuccessful { get; set; }
    }
}
