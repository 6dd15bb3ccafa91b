/*
 * Returns the profile image as raw bytes; this type does not fix the format.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class GetCustomerProfileImageResponse : ResponseBase
    {
        public byte[] ImageData { get; set; }
    }
}
