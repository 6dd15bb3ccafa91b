/*
 * Name of a service area server and its endpoint URLs for the service area server, SignalR,
 * SignalR on .NET Core, and VoIP.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Common
{
    public class GetServiceAreaServerResponse : ResponseBase
    {
        public string Name { get; set; }

        public string ServiceAreaServerUrl { get; set; }

        public string SignalRServerUrl { get; set; }

        public string VoipServerUrl { get; set; }

        public string SignalRNETCoreServerUrl { get; set; }
    }
}
