/*
 * Pairs a driver's DriverState with its DriverRegistrationState, so both travel as one value.
 */
using QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class DriverStateInfo
    {
        public DriverState DriverState { get; set; }
        public DriverRegistrationState RegistrationState { get; set; }
    }
}
