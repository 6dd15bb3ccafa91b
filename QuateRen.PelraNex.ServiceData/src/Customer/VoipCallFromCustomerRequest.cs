/*
 * Carries a ride identifier and a call timestamp as a request built on RequestBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Customer
{
    public class VoipCallFromCustomerRequest : RequestBase
    {
        public long RideId { get; set; }

        public DateTime CallTime { get; set; }
    }
}
