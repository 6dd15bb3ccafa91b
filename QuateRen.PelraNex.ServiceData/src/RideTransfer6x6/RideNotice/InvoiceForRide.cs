/*
 * Contract to list the invoices of a ride. The request gives the ride id, and the response returns
 * InvoiceForRide entries, each with id, type, creation time, number, gross total and reason. The
 * id and type pair matches what GetInvoiceImageRequest takes to fetch an image.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6.RideNotice
{
    [DataContract]
    public class GetInvoicesForRideRequest
    {
        [DataMember]
        public long RideId { get; set; }
    }

    [DataContract]
    public class GetInvoicesForRideResponse
    {
        [DataMember]
        public List<InvoiceForRide> InvoicesForRide { get; set; }
    }
    
    [DataContract]
    public class InvoiceForRide
    {
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public InvoiceType Type { get; set; }

        [DataMember]
        public DateTime CreationTime { get; set; }

        [DataMember]
        public string InvoiceNumber { get; set; }

        [DataMember]
        public double TotalGrossAmount { get; set; }

        [DataMember]
        public string Reason { get; set; }
    }
    
}
