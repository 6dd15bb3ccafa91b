/*
 * Sends the new preferred language as a plain string.
 */
using QuateRen.PelraNex.Common.CommunicationBase;


namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerLanguage {
    public class ChangePreferredLanguageRequest : RequestBase {

        public string PreferredLanguage { get; set; }
    }
}
