using QuateRen.PelraNex.ServiceData.DTOs.Invoice;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    /// <summary>
    /// Aszinkron Szamlabeszuras hívás request objektuma.
    /// </summary>
    [Serializable()]
    public class InsertInvoiceRequestObject
    {
        /// <summary>
        /// Számláadatok
        /// </summary>
        public InvoiceData InvoiceData { get; set; }

        /// <summary>
        /// Számla kibocsájtójának adatai
        /// </summary>
        public InvoiceParticipantData IssuerData { get; set; }

        /// <summary>
        /// Számla címzettjének adatai
        /// </summary>
        public InvoiceParticipantData RecipientData { get; set; }

        /// <summary>
        /// Utazás adatai
        /// </summary>
        public InvoiceRideData RideData { get; set; }
    }
}
