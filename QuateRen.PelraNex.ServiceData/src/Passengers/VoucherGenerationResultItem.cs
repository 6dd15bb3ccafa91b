/*
 * One generated voucher line: the phone number, the voucher name and the promo code, all strings.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Passengers
{
    public class VoucherGenerationResultItem
    {
        public string TelNumber { get; set; }
        public string VoucherName { get; set; }

        public string PromoCode { get; set; }
    }
}
