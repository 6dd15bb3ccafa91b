/*
 * Declares no properties, so a reset request holds no data.
 */
using QuateRen.PelraNex.ServiceData.DTOs.FireWall.Voip.Reset;

namespace QuateRen.PelraNex.ServiceData.DTOs.FireWall.Voip.Reset
{
    public class VoipResetRequest
    {
    }
}
