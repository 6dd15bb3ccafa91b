/*
 * Request carrying the phone identity, phone number, its country code as a separate string, and
 * the app download time.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRegistration
{
    public class RegistrationRequest : RequestBase
    {
        public string PhoneIdentity { get; set; }
        
        public string PhoneNumber { set; get; }

        public DateTime AppDownloadTime { get; set; }

        public string PhoneNumberCountryCode { set; get; }
       
    }
}
