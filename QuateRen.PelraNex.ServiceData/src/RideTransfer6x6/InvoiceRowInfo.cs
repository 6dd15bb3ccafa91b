/*
 * Data contract for one invoice row: description, gross amount, unit quantity and name, with
 * optional VAT rate, net amount, VAT amount and unit price.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class InvoiceRowInfo
    {
        /// <summary>
        /// Only the gross amount and unit quantity are non-nullable numbers in a row.
        /// </summary>
        [DataMember]
        public double? VATRate { get; set; }
        [DataMember]
        public double GrossAmount { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public double? NetAmount { get; set; }
        [DataMember]
        public double? VATAmount { get; set; }
        [DataMember]
        public double? UnitPrice { get; set; }
        [DataMember]
        public string UnitName { get; set; }
        [DataMember]
        public double UnitQuantity { get; set; }
    }
}
