/*
 * Filters the admin penalty list by time range, Urh, e-mail and an optional penalty type, with a
 * sort field name and direction.
 */
using System;
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Penalty
{
    public class GetPenaltiesByAdminRequest : RequestBase
    {
        public string OrderBy { get; set; }

        public bool IsAscending { get; set; }

        public DateTime FromTime { get; set; }

        public DateTime ToTime { get; set; }

        public string Urh { get; set; }

        public string EmailAddress { get; set; }

        /// <summary>
        /// Nullable, unlike the other value-type filters in this request.
        /// </summary>
        public EthicalMatrixType? PenaltyType { get; set; }

        /// <summary>
        /// The initializer sets the same value a bool gets by default.
        /// </summary>
        public bool ExcludeReviewNeeded { get; set; } = false;
    }
}
