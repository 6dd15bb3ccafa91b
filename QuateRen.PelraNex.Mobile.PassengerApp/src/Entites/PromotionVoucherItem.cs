/*
 * Describes one promotion voucher with its state flags, value and dates, and formats the value and
 * dates for display.
 */
using QuateRen.PelraNex.Mobile.Common.Managers;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites
{
    public class PromotionVoucherItem
    {
        public bool IsUseable { get; set; }
        public bool IsExpired { get; set; }
        public bool IsUsed { get; set; }
        public string Name { get; set; }
        public double Value { get; set; }
        public string Currency { get; set; }
        public DateTime? UseDate { get; set; }
        public DateTime ExpDate { get; set; }
        /// <summary>
        /// Value, then one space, then Currency; for example, 500 and EUR give "500 EUR".
        /// </summary>
        public string VoucherValueFullString => $"{Value} {Currency}";
        /// <summary>
        /// Null when the voucher has no use date.
        /// </summary>
        public string UseDateString => UseDate.HasValue ? UseDate.Value.ToString("yyyy. MM. dd.") : null;
        public string ExpDateString => ExpDate.ToString("yyyy. MM. dd.") ?? "";

    }
}
