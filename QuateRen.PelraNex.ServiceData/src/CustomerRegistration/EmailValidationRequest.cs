/*
 * Request identifying a customer by numeric id plus a login Guid.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRegistration
{
    public class EmailValidationRequest : RequestBase
    {
        public long CustomerId { set; get; }
        public Guid LoginGuid { set; get; }
    }
}
