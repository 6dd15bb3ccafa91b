/*
 * Contract reporting a change to a Taxipay asset: the phone number, the operation, the asset id
 * and type, the partner name and an optional ValidFrom time. It is answered by a success flag.
 */
using System;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class TaxipayChangedRequest
    {
        [DataMember]
        public string PhoneNumber { get; set; }
        [DataMember]
        public TaxipayOperation TaxipayOperation { get; set; }        
        [DataMember]
        public string AssetId { get; set; }
        [DataMember]
        public TaxipayAssetType TaxipayAssetType { get; set; }
        [DataMember]
        public string PartnerName { get; set; }
        [DataMember]
        public DateTime? ValidFrom { get; set; }
    }

    [DataContract]
    public class TaxipayChangedResponse
    {
        [DataMember]
        public bool IsSuccessful { get; set; }
    }
}
