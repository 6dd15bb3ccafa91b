/*
 * Contract that registers one invoice, passed as an InvoiceHeadInfo, and answers only with a
 * success flag.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class RegisterInvoiceRequest
    {
        [DataMember]
        public InvoiceHeadInfo Invoice { get; set; }
    }

    [DataContract]
    public class RegisterInvoiceResponse
    {
        [DataMember]
        public bool IsSuccessful { get; set; }
    }
}
