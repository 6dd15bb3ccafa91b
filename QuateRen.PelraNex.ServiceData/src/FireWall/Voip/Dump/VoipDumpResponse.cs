/*
 * Lists client IP addresses, each with a flag that tells whether the address is on the white list.
 */
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.FireWall.Voip.Dump
{
    public class VoipDumpResponse
    {
        public List<VoipDumpResponseItem> Items { get; set; }
    }

    public class VoipDumpResponseItem
    {
        public string ClientIp { get; set; }
        public bool IsWhiteList { get; set; }
    }
}
