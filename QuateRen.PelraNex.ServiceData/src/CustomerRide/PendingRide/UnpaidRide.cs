/*
 * Pending-ride entry with a financial transaction id, serial number, debit amount, brand bank
 * transfer details and an IsAnswerNeeded flag.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide
{
    public class UnpaidRide : PendingRideBase
    {
        public long RideFinancialTransactionId { set; get; }
        public string RideSerialNumber { set; get; }
        public double Debit { set; get; }
        public string BrandName { set; get; }
        public string BrandBankAccountNumber { set; get; }
        public string BankTransferDescriptionInfo { set; get; }
        public bool IsAnswerNeeded { set; get; }
    }
}
