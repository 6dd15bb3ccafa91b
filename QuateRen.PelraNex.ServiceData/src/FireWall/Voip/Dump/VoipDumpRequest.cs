/*
 * Carries a single client_ip string for the Voip dump call.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.FireWall.Voip.Dump
{
    public class VoipDumpRequest
    {
        public string client_ip { get; set; }
    }
}
