using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Reply listing ride offers together with the tariff.
	/// </summary>
	public class GetOfferAPIResponse : ApiResponseBase{
		/// <summary>
		/// List of offers
		///</summary >
		public List<Offer> Offers { get; set; }
		/// <summary>
		/// Nullable in case of some internal server error
		///</summary >
		public Tariff Tariff { get; set; }
	}
}
