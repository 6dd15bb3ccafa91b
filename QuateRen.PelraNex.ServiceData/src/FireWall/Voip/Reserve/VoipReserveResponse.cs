/*
 * Returns a list of items. Each item carries its own Result string next to the client id, IP,
 * string timestamp and white-list flag, the same shape as the release items.
 */
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.FireWall.Voip.Reserve
{
    public class VoipReserveResponse
    {
        public List<VoipReserveResponseItem> Items { get; set; }
    }

    public class VoipReserveResponseItem
    {
        public string Result { get; set; }
        public string ClientId { get; set; }
        public string ClientIp { get; set; }
        public string TimeStamp { get; set; }
        public bool IsWhiteList { get; set; }
    }
}
