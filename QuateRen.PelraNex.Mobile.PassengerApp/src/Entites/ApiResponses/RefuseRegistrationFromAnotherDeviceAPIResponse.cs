using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Reply given after refusing a registration made from another device.
	/// </summary>
	public class RefuseRegistrationFromAnotherDeviceAPIResponse : ApiResponseBase{
		/// <summary>
		/// The new customer id either the returned customer id
		///</summary >
		public long NewCustomerId { get; set; }
		/// <summary>
		/// This flag indicates the answered device that login process has already been confirmed on another device. Calling client should cancel confirmation process for this device
		///</summary >
		public bool IsLoginAlreadyConfirmed { get; set; }
	}
}
