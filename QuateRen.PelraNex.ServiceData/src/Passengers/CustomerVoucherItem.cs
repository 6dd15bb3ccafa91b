using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Passengers
{
    /// <summary>
    /// One voucher to issue for a passenger phone number.
    /// </summary>
    public class CustomerVoucherItem
    {
        public string PhoneNumber { get; set; }
        /// <summary>
        /// When true, the voucher is tied to PhoneNumber alone.
        /// </summary>
        public bool VoucherForOnlyPhoneNumber { get; set; }
        public double Amount { get; set; }
        public DateTime ExpiryDate { get; set; }
        public string Name { get; set; }
    }
}
