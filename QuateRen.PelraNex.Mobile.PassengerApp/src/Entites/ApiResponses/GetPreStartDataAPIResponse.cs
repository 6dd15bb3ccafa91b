using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.Common;


namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses{

    
	/// <summary>
	/// Settings loaded before login, such as SMS code rules, links and phone countries.
	/// </summary>
	public class GetPreStartDataAPIResponse : ApiResponseBase{
		/// <summary>
		/// The sms code length to sent to the customer over sms
		///</summary >
		public int SMSCodeLength { get; set; }
		/// <summary>
		/// The interval in seconds between two sms regeneration
		///</summary >
		public int SMSRegistrationCodeResendIntervalInSeconds { get; set; }

		/// <summary>
		/// Link to the terms of service.
		/// </summary>
		public string TOSUrl { get; set; }
		/// <summary>
		/// Privacy policy application related url
		///</summary >
		public string PrivacyPolicyUrl { get; set; }

		/// <summary>
		/// Strings that are compared with SimplePay live update results to tell success from
		/// failure.
		/// </summary>
		public string SimplePayLiveUpdateSuccessMagicString { get; set; }

		public string SimplePayLiveUpdateFailedMagicString { get; set; }
		/// <summary>
		/// Url of the FB Graph API to the get the customer profile data
		///</summary >
		public string FacebookGrapAPIUrl { get; set; }
		/// <summary>
		/// Url of the facebook login page to be displayed inside a webview
		///</summary >
		public string FacebookLoginWebViewUrl { get; set; }
		/// <summary>
		/// List of phone countries
		///</summary >
		public PhoneCountry[] PhoneCountries { get; set; }
		/// <summary>
		/// Important poistion data appears on the site
		///</summary >
		public string FaresInfomationUrl { get; set; }
		/// <summary>
		/// The url of the for comapnies html (it should be language related)
		///</summary >
		public string InfoForCompaniesUrl { get; set; }
		/// <summary>
		/// The url to terms and conditiuon of use and coditions. The html content should be language related
		///</summary >
		public string LegalInfomationUrl { get; set; }
		/// <summary>
		/// The url to the jobs information
		///</summary >
		public string JobsInfomationUrl { get; set; }
		/// <summary>
		/// Stores the minimum client version which should be announced in verisignalsession
		///</summary >
		public int MinimumClientVersion { get; set; }
		/// <summary>
		/// The iOS app download url
		///</summary >
		public string IosAppDownloadUrl { get; set; }
		/// <summary>
		/// The Android app download url
		///</summary >
		public string AndroidAppDownloadUrl { get; set; }
	}
}
