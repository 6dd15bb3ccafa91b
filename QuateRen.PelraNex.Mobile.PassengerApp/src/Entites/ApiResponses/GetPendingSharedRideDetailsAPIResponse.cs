/*
 * Returns one RideFeeSharingInfo object describing a pending shared ride, plus the base response
 * fields.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRideFeeSharing;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	public class GetPendingSharedRideDetailsAPIResponse : ApiResponseBase{

		public RideFeeSharingInfo RideFeeSharingInfo { get; set; }
	}
}
