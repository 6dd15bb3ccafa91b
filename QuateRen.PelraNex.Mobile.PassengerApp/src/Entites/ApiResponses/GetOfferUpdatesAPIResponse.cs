/*
 * Returns a list of OfferUpdate entries, which is a different element type from the Offer list in
 * GetOfferAPIResponse.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations.GetOfferUpdates;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	public class GetOfferUpdatesAPIResponse : ApiResponseBase{
		/// <summary>
		/// List of offers
		///</summary >
		public List<OfferUpdate> Offers { get; set; }
	}
}
