/*
 * Contract to fetch an invoice image by id and InvoiceType; the response returns the image as a
 * raw byte array.
 */
using System;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6.RideNotice
{
    [DataContract]
    public class GetInvoiceImageRequest
    {
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public InvoiceType Type { get; set; }
    }

    [DataContract]
    public class GetInvoiceImageResponse
    {
        [DataMember]
        public byte[] InvoiceImage { get; set; }
    }
    
}
