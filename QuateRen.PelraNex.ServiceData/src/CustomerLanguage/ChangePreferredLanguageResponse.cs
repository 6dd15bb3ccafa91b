/*
 * Adds no members to ResponseBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerLanguage {
    public class ChangePreferredLanguageResponse : ResponseBase {

    }
}
