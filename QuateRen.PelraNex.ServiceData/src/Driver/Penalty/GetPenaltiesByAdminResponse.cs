/*
 * Returns the admin penalty view as an array of PenaltyInfoByAdmin items.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Penalty
{
    public class GetPenaltiesByAdminResponse : ResponseBase
    {
        public PenaltyInfoByAdmin[] Penalties { get; set; }
    }
}
