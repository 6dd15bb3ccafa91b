/*
 * Returns a list of PreOrderRide whose setter is internal, so only this assembly can assign it.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	public class ListPreordersAPIResponse : ApiResponseBase{

		public List<PreOrderRide> Preorders { get; internal set; }
	}
}
