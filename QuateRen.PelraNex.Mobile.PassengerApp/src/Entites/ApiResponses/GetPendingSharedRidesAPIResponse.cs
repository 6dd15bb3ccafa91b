/*
 * Returns only a list of long values for pending ride fee sharings.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	public class GetPendingSharedRidesAPIResponse : ApiResponseBase{

		public List<long> RideFeeSharings { get; set; }
	}
}
