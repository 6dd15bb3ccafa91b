/*
 * Data contract answering a driver state refresh with a success flag.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class RefreshDriverStateResponse
    {
        [DataMember]
        public bool IsSuccessful { get; set; }
    }
}
