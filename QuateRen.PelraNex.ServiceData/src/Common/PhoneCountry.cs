/*
 * Pairs a country code with its phone number area string.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Common
{
    public class PhoneCountry
    {
        public string CountryCode { get; set; }
        public string PhoneNumberArea { get; set; }
    }
}
