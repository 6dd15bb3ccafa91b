/*
 * Cash payment details that hold only the invoiced sum, as a double.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.OfflinePayment.Cash
{
    public class CashPaymentInfo
    {
        public CashPaymentInfo()
        {
        }
        public double InvoicedSum
        {
            get;
            set;
        }
    }
}
