/*
 * Returns the penalties matching a query as a list of PenaltyInfo items.
 */
using System.Collections.Generic;
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Penalty
{
    public class QueryPenaltiesResponse : ResponseBase
    {
        public List<PenaltyInfo> Penalties { get; set; }
    }
}
