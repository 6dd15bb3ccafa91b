using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride.Complaint
{
    /// <summary>
    /// Complaint asking to reissue a ride invoice with new company and address details.
    /// </summary>
    public class ComplainRideInvoiceModificationRequest : ComplainRideRequest
    {
        public string CompanyName { get; set; }

        public string CompanyTaxNumber { get; set; }

        /// <summary>
        /// ISO 2 digit counrty code of the country in which the tax number was given.
        /// </summary>
        public string CompanyTaxNumberCountryCode { get; set; }

        public Address NewAddress { get; set; }
    }
}
