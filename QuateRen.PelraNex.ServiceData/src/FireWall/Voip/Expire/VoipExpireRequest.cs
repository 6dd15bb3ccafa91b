/*
 * Carries an integer timeout for the expire call; the code does not state its unit.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.FireWall.Voip.Expire
{
    public class VoipExpireRequest
    {
        public int timeout { get; set; }
    }
}
