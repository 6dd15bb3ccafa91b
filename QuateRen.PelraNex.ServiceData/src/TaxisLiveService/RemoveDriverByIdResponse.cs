/*
 * Response with one flag telling whether the driver was removed.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [DataContract]
    public class RemoveDriverByIdResponse
    {
        [DataMember]
        public bool IsRemoved { get; set; }
    }
}
