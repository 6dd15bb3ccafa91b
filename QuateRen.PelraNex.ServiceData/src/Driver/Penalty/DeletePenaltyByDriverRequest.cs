using System;
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Penalty
{
    /// <summary>
    /// Deletes one penalty and asks for a page of the remaining ones in the same request.
    /// </summary>
    public class DeletePenaltyByDriverRequest : RequestBase
    {
        /// <summary>
        /// Penalty Id
        /// </summary>
        public long PenaltyId { get; set; }

        /// <summary>
        /// Range First Date of a query.
        /// </summary>
        public DateTime FromDate { get; set; }

        /// <summary>
        /// Range last date of the query.
        /// </summary>
        public DateTime ToDate { get; set; }

        /// <summary>
        /// Size of the page.
        /// </summary>
        public int PageSize { get; set; }

        /// <summary>
        /// Zero base page index.
        /// </summary>
        public int PageIndex { get; set; }
    }
}
