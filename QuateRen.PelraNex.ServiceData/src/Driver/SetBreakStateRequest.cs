/*
 * Reuses the live-state request fields unchanged for the break state.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class SetBreakStateRequest : SetDriverLiveStateRequest
    {
    }
}
