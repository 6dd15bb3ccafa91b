/*
 * Carries penalty query filters: brand, service area, Urh, time window, e-mail, penalty types and
 * penalty states.
 */
using System;
using System.Collections.Generic;
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Penalty;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Penalty
{
    public class QueryPenaltiesRequest : RequestBase
    {
        /// <summary>
        /// A public field, not a property like every other member of the class.
        /// </summary>
        public long? BrandId;

        public long? ServiceAreaId { get; set; }

        public string Urh { get; set; }

        public DateTime? FromTime { get; set; }
        
        public DateTime? ToTime { get; set; }

        public string Email { get; set; }

        public HashSet<EthicalMatrixType> Types { get; set; }

        /// <summary>
        /// Its elements are nullable, so null can be a member of the set in its own right.
        /// </summary>
        public HashSet<PenaltyState?> States { get; set; }
    }
}
