/*
 * Request for the nearest driver to a ride. It carries excluded driver ids, ability ids, snapshot
 * and lock flags, per-key acceptance times and a flag that skips the acceptance-radius check.
 * GetNearestDriversRequest extends it with a result count.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuateRen.PelraNex.Data.Common.TaxisLive;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class GetNearestDriverRequest
    {
        [DataMember]
        public RideForGetNearest RideData { get; set; }

        [DataMember]
        public List<long> ExludedDriverIds { get; set; }

        [DataMember]
        public List<long> AbilityId { get; set; }

        [DataMember]
        public bool IsCreatSnapshot { get; set; }

        [DataMember]
        public bool LockWinner { get; set; }

        /// <summary>
        /// No Name is set on this member, so its lower-case name is also the wire name.
        /// </summary>
        [DataMember]
        public Dictionary<long,int> rideAcceptanceTime { get; set; }

        [DataMember]
        public bool SearchWithoutAcceptanceRadiusCheck { get; set; }    
    }
}
