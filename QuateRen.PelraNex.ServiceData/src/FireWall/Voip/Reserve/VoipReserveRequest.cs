/*
 * Names a client by client_id and client_ip for the reserve call.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.FireWall.Voip.Reserve
{
    public class VoipReserveRequest
    {
        public string client_id { get; set; }
        public string client_ip { get; set; }
    }
}
