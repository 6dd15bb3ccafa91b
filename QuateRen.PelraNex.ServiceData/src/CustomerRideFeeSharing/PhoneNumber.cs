/*
 * Phone number split into separate country code and number strings.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideFeeSharing
{
    public class PhoneNumber
    {
        public string CountryCode { set; get; }
        public string Number { set; get; }
    }
}
