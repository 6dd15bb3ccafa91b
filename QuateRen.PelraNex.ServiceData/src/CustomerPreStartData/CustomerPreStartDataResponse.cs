using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System.Collections.Generic;
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerPreStartData {
    /// <summary>
    /// Startup settings the passenger app reads before login, so it can size the code entry and
    /// prepare country choices.
    /// </summary>
    public class CustomerPreStartDataResponse : ResponseBase {

        public int SMSCodeLength { get; set; }

        public int SMSRegistrationCodeResendIntervalInSeconds { get; set; }

        /// <summary>
        /// UNUSED.ONLY FOR BACKWARD COMPATIBILTI
        /// </summary>
        public string TOSUrl { get; set; }

        /// <summary>
        /// UNUSED.ONLY FOR BACKWARD COMPATIBILTI
        /// </summary>
        public string PrivacyPolicyUrl { get; set; }

        /// <summary>
        /// UNUSED.ONLY FOR BACKWARD COMPATIBILTI
        /// </summary>
        public string SimplePayLiveUpdateSuccessMagicString { get; set; }

        /// <summary>
        /// UNUSED.ONLY FOR BACKWARD COMPATIBILTI
        /// </summary>
        public string SimplePayLiveUpdateFailedMagicString { get; set; }

        /// <summary>
        /// UNUSED.ONLY FOR BACKWARD COMPATIBILTI
        /// </summary>
        public string FacebookGrapAPIUrl { get; set; }

        /// <summary>
        /// UNUSED.ONLY FOR BACKWARD COMPATIBILTI
        /// </summary>
        public string FacebookLoginWebViewUrl { get; set; }

        public List<PhoneCountry> PhoneCountries { get; set; }

        public string FaresInfomationUrl { get; set; }

        public string InfoForCompaniesUrl { get; set; }

        public string LegalInfomationUrl { get; set; }

        public string JobsInfomationUrl { get; set; }

        /// <summary>
        /// Compared with the client's own version number; the meaning of lower values is decided by
        /// the client.
        /// </summary>
        public int MinimumClientVersion { get; set; }

        /// <summary>
        /// Retention window for client UI logs, given in minutes.
        /// </summary>
        public int UILogStorageTimeInMinutes { get; set; }

        public string IosAppDownloadUrl { get; set; }

        public string AndroidAppDownloadUrl {get; set;}
    }
}
