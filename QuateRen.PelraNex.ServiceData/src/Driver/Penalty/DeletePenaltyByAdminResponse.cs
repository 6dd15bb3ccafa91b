/*
 * Reply to an admin penalty deletion; carries only what ResponseBase defines.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Penalty
{
    public class DeletePenaltyByAdminResponse : ResponseBase
    {
    }
}
