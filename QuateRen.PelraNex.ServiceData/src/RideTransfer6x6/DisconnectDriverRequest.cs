/*
 * Data contract asking to disconnect the driver identified by the Urh string.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class DisconnectDriverRequest
    {
        [DataMember]
        public string DriverUrh { get; set; }
    }
}
