/*
 * An invited driver's full name, email address, contract state, invitation time, and a nullable
 * registration time that may be absent.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.CompanyDriver
{
    public class PendingDriverInfo
    {
        public string FullName
        {
            get; set;
        }

        public string EmailAddress
        {
            get; set;
        }

        public DriverContractState InvitationState
        {
            get; set;
        }

        public DateTime InvitationTime
        {
            get; set;
        }

        public DateTime? RegistrationTime
        {
            get; set;
        }

    }
}
