/*
 * Request to check a pincode for an asset id, with a phone number and a nullable ride id.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
    public class ValidatePinCodeRequest : RequestBase
    {
        public string AssetId { get; set; }

        public string Pincode { get; set; }

        public string PhoneNumber { get; set; }

        public long? RideId { get; set; }
    }
}
