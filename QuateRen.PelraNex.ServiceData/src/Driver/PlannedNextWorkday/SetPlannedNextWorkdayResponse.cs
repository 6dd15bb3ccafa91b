/*
 * Reply to the planned workday request; carries only what ResponseBase defines.
 */
using QuateRen.PelraNex.Common.CommunicationBase;


namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.PlannedNextWorkday
{
    public class SetPlannedNextWorkdayResponse : ResponseBase
    {
    }
}
