/*
 * Returns the driver's details and the ride's minimal state together, reusing
 * CustomerRideStateMinimal from the start checks.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerApplicationStartValidation;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerPollRide {

    public class PollRideResponse : ResponseBase {
        public DriverInfo DriverInfo { get; set; }

        public CustomerRideStateMinimal RideInfo { get; set; }
    }
}
