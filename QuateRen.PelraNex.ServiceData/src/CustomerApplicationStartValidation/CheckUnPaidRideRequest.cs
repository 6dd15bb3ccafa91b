using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerApplicationStartValidation {
    /// <summary>
    /// Checks before CustomerApplication start, is there a UnPaid FinalRide. Is CustomerIsInRideByToken.
    /// And the Customers that has UnPaid FinalRide, can't start App!
    /// </summary>
    public class CheckUnPaidRideRequest : RequestBase {

    }
}
