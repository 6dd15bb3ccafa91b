/*
 * API response giving a service area's name together with its service area server URL and its
 * SignalR server URL.
 */
namespace QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses
{
    public class GetServiceAreaServerAPIResponse : ApiResponseBase
    {
        public string Name { get; set; }
        public string ServiceAreaServerUrl { get; set; }
        public string SignalRServerUrl { get; set; }
    }
}
