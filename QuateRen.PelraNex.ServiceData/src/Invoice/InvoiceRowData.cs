/*
 * One invoice line: a description, unit name and quantity, optional unit price, net amount, VAT
 * rate and VAT amount, and a required gross amount.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Invoice
{
    public class InvoiceRowData
    {
        public string Description { get; set; }
        public string UnitName { get; set; }
        public double UnitQuantity { get; set; }
        public double? UnitPrice { get; set; }
        public double? NetAmount { get; set; }
        public double? VATRate { get; set; }
        public double? VATAmount { get; set; }
        public double GrossAmount { get; set; }
    }
}
