/*
 * Response mapping each DriverLiveState to a driver count. As a dictionary key, a state can appear
 * at most once.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuateRen.PelraNex.Data.Common.DriverLiveState;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class GetOnlineDriversResponse
    {
        [DataMember]
        public Dictionary<DriverLiveState, int> NumberOfDriversInState { get; set; }
    }
}
