/*
 * Returns only a Result string from the reset call.
 */
using QuateRen.PelraNex.ServiceData.DTOs.FireWall.Voip.Reset;

namespace QuateRen.PelraNex.ServiceData.DTOs.FireWall.Voip.Reset
{
    public class VoipResetResponse
    {        
        public string Result { get; set; }
    }
}
