/*
 * Contract that sets account dates for a list of penalty ids in one call and answers with a single
 * success flag for the whole batch.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class SetPenaltyAccountDatesRequest
    {
        [DataMember]
        public List<long> PenaltyIds { get; set; }
    }

    [DataContract]
    public class SetPenaltyAccountDatesResponse
    {
        [DataMember]
        public bool IsSuccessful { get; set; }
    }
}
