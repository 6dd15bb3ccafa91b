/*
 * Data contract blocking a driver by id with a cause text and an optional restriction window from
 * and to; either end may be null.
 */
using System;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class HandleDriverBlockRequest
    {
        [DataMember]
        public long DriverId { get; set; }

        [DataMember]
        public DateTime? RestrictionFrom { get; set; }

        [DataMember]
        public DateTime? RestrictionTo { get; set; }

        [DataMember]
        public string BlockCause { get; set; }
    }
}
