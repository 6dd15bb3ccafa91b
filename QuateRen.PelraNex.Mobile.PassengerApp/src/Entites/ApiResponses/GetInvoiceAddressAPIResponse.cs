/*
 * Returns an invoice address and a separate company name string on top of the base response
 * fields.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.Invoice;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	public class GetInvoiceAddressAPIResponse : ApiResponseBase{

		public InvoiceAddress Address { get; set; }

		public string CompanyName { get; set; }
	}
}
