/*
 * Asks for the complaint types available for the ride given by serial number.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride.Complaint
{
    public class GetComplaintTypesRequest : RequestBase
    {
        public string RideSerialNumber { get; set; }
    }
}
