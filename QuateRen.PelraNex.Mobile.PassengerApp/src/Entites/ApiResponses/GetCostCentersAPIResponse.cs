using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Reply describing the cost center and PIN rules for a payment option.
	/// </summary>
	public class GetCostCentersAPIResponse : ApiResponseBase{
		/// <summary>
		/// Payment details need pincode for validation
		///</summary >
		public bool IsPINCodeNeeded { get; set; }
		/// <summary>
		/// Payment details need allow custom cost center entry
		///</summary >
		public bool IsCustomCostCenterAllowed { get; set; }
		/// <summary>
		/// Payment details need cost center
		///</summary >
		public bool IsCostCenterRequired { get; set; }
		/// <summary>
		/// Payment detail related allowed cost center values.
		///</summary >
		public List<string> CostCenters { get; set; }
	}
}
