/*
 * Returns a result string and a list of items. Each item holds a client id, a client IP, a
 * timestamp kept as a string, and a white-list flag.
 */
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.FireWall.Voip.Expire
{
    public class VoipExpireResponse
    {
        public string Result { get; set; }
        public List<VoipExpireResponseItem> Items { get; set; }
    }

    public class VoipExpireResponseItem
    {
        public string ClientId { get; set; }
        public string ClientIp { get; set; }
        public string TimeStamp { get; set; }
        public bool IsWhiteList { get; set; }
    }
}
