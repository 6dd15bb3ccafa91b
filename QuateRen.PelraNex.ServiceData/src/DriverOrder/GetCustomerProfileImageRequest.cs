/*
 * Names the ride whose customer profile image is requested.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class GetCustomerProfileImageRequest : RequestBase
    {
        public long RideId { get; set; }
    }
}
