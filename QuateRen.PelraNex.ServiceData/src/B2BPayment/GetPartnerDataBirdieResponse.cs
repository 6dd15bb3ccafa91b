/*
 * Recipient data of a partner: name, tax number with its own country code, an address split into
 * zip code, city, street, number and country code, and a group VAT number.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
    public class GetPartnerDataBirdieResponse : ResponseBase
    {
        public string RecipientName { get; set; }

        public string RecipientTaxNumber { get; set; }

        public string RecipientTaxNumberCountryCode { get; set; }

        public string ZipCode { get; set; }

        public string City { get; set; }

        public string Street { get; set; }

        public string Number { get; set; }

        public string CountryCode { get; set; }

        public string RecipientGroupVATNumber { get; set; }
    }
}
