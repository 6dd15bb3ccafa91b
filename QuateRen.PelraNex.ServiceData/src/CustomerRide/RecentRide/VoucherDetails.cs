/*
 * Voucher name paired with a double amount, no currency field.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.RecentRide
{
    public class VoucherDetails
    {
        public string Name { get; set; }
        public double Amount { get; set; }
    }
}
