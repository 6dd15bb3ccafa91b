/*
 * Request carrying phone identity, phone number with a separate country code, and the app download
 * time; same shape as RegistrationRequest.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRegistration
{
    public class DeniedRegistrationRequest : RequestBase
    {
        public string PhoneIdentity { get; set; }

        public string PhoneNumber { get; set; }

        public DateTime AppDownloadTime { get; set; }

        public string PhoneNumberCountryCode { get; set; }


    }
}
