/*
 * Data contract sending a batch of driver states as a list of Driver6x6Info.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class RefreshDriverStateRequest
    {
        [DataMember]
        public List<Driver6x6Info> DriverInfoList { get; set; }
    }
}
