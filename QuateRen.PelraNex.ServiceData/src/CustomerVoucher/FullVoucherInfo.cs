/*
 * Voucher details whose state flags are computed on each read, not stored.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerVoucher
{
    public class FullVoucherInfo
    {
        public string Name { get; set; }

        public double Value { get; set; }

        public string Currency { get; set; }

        public DateTime? UseDate { get; set; }

        public DateTime ExpDate { get; set; }

        /// <summary>
        /// Compares against local DateTime.Now, so an ExpDate equal to now already counts as
        /// expired.
        /// </summary>
        public bool IsExpired { get=>ExpDate <= DateTime.Now; }

        public bool IsUsed { get=>UseDate.HasValue; }

        /// <summary>
        /// Usable only when neither expired nor used; any voucher with a UseDate is never usable.
        /// </summary>
        public bool IsUseable { get => !IsExpired && !IsUsed; }
    }
}
