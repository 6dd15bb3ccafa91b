/*
 * Returns a page of PenaltyInfo items after a driver deletion, with HasMoreItems flagging whether
 * further pages exist.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Penalty
{
    public class DeletePenaltyByDriverResponse : ResponseBase
    {
        public PenaltyInfo[] Penalties { get; set; }

        public bool HasMoreItems { get; set; }
    }
}
