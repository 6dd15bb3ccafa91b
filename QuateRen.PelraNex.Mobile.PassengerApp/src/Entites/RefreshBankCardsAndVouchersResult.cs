/*
 * Reports whether any bank card exists and whether the primary card or any card has expired, with
 * a message for each case.
 */
namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites
{
    public class RefreshBankCardsAndVouchersResult
    {
        public bool HasAnyBankCards { get; set; }
        public string NoBankCardsMessage { get; set; }
        public bool IsPrimaryBankCardExpired { get; set; }
        public bool HasExpiredBankCard { get; set; }
        public string HasExpiredBankCardMessage { get; set; }
    }
}
