/*
 * Start values for a voucher page: an amount, the number of days from now until expiry, and a
 * count, all ints.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Passengers
{
    public class VoucherPageStartupInfo
    {
        public int Amount { get; set; }
        public int ExpiryDateAdditionalDaysFromNow { get; set; }
        public int Count { get; set; }
    }
}
