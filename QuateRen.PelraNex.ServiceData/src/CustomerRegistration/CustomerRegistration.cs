/*
 * Plain customer record: identity, name, email, two permission flags, and terms-and-conditions ids
 * with an acceptance time.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRegistration
{
    public class CustomerRegistration
    {
        public long CustomerId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public bool IsProfileCreateAllowed { get; set; }
        public bool IsNewsLetterAllowed { get; set; }
        public long ActiveTermAndConditionId { get; set; }
        /// <summary>
        /// Nullable, so a missing next terms id stays distinct from any numeric id.
        /// </summary>
        public long? PublishedNextTermAndConditionId { get; set; }
        public DateTime TermAndConditionAcceptTime { set; get; }
    }
}
