/*
 * Names a client by client_id and client_ip for the release call.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.FireWall.Voip.Release
{
    public class VoipReleaseRequest
    {
        public string client_id { get; set; }
        public string client_ip { get; set; }
    }
}
