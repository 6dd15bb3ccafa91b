/*
 * Blocked phone number entry with its creator and creation date; every property is virtual, so
 * derived types can override them.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.BlockPhoneNumber
{
    public class BlockPhoneNumberInfo
    {
        public virtual long CreatedBy { get; set; }

        public virtual DateTime CreationDate { get; set; }

        public virtual string PhoneNumber { get; set; }

        public virtual string PhoneIdentity { get; set; }
    }
}
