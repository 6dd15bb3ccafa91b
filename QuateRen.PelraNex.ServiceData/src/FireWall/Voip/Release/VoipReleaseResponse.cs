/*
 * Returns a list of items. Unlike the expire reply, each item carries its own Result string next
 * to the client id, IP, string timestamp and white-list flag.
 */
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.FireWall.Voip.Release
{
    public class VoipReleaseResponse
    {
        public List<VoipReleaseResponseItem> Items { get; set; }
    }

    public class VoipReleaseResponseItem
    {
        public string Result { get; set; }
        public string ClientId { get; set; }
        public string ClientIp { get; set; }
        public string TimeStamp { get; set; }
        public bool IsWhiteList { get; set; }
    }
}
