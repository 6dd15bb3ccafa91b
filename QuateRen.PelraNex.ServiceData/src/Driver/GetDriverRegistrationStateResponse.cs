/*
 * Returns only the driver's DriverRegistrationState, on top of the ResponseBase fields.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetDriverRegistrationStateResponse : ResponseBase
    {
        public DriverRegistrationState RegistrationState { get; set; }
    }
}
