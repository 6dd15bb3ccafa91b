/*
 * Data contract returning two counts: online drivers that are free and those that are occupied.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class GetOnlineDriversResponse
    {
        [DataMember]
        public int NumberOfFreeDrivers { get; set; }

        [DataMember]
        public int NumberOfOccupiedDrivers { get; set; }
    }
}
