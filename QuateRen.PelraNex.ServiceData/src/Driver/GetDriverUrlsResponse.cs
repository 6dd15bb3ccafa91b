/*
 * Returns a set of URL strings for driver-facing pages, together with a minimum client version as
 * an integer and an SOS phone number string. Each is a plain value that the server fills in.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetDriverUrlsResponse : ResponseBase
    {
        public string RegistrationUrl { get; set; }
        public string DataEditorUrl { get; set; }
        public string ForgottenPasswordUrl { get; set; }
        public string ForgottenEmailAddressUrl { get; set; }
        public string ComissionChartUrl { get; set; }
        public string WebDriverStatisticsUrl { get; set; }
        public string WeeklyReviewChartUrl { get; set; }
        public int MinimumClientVersion { get; set; }
        public string SOSPhoneNumber { get; set; }
    }
}
