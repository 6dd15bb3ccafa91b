/*
 * Returns a single IsValid flag for a PIN code check, plus the base response fields.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	public class ValidatePINCodeForAssetAPIResponse : ApiResponseBase{
		/// <summary>
		/// Validation result
		///</summary >
		public bool IsValid { get; set; }
	}
}
