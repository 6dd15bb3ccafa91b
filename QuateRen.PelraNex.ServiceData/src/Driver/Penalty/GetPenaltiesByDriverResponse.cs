/*
 * Returns a page of PenaltyInfo items, with HasMoreItems telling whether further pages exist.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Penalty
{
    public class GetPenaltiesByDriverResponse : ResponseBase
    {
        public PenaltyInfo[] Penalties { get; set; }

        public bool HasMoreItems { get; set; }
    }
}
