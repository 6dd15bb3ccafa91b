/*
 * Stores a bank card summary as an SQLite row and formats it for display; the [Ignore] properties
 * are computed on each read and never become table columns.
 */
using SQLite;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase
{
    using QuateRen.PelraNex.Mobile.Common.Managers;
    using QuateRen.PelraNex.Mobile.Common.UIHelpers;

    public class BankCardLite
    {
        /// <summary>
        /// SQLite assigns LocalID on insert, while ServerID holds the backend's id separately.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int LocalID { get; set; }
        public long ServerID { get; set; }
        public bool IsPrimary { get; set; }
        public string MaskedCardNumber { get; set; }
        [Ignore]
        public string CardTypeString => BankCardHelper.GetBankCardType(MaskedCardNumber);
        public DateTime? CardExpiryDate { get; set; }
        public string CardName { get; set; }
        [Ignore]
        public string BindableCardToString => ToString();
        public override string ToString()
        {
            // Takes four characters starting five from the end, so the last character is left out.
            // A null number yields only the label and ": ", and a number shorter than five
            // characters makes Substring throw.
            return TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ContentLast4DigitOfBankCard") + ": " + this.MaskedCardNumber?.Substring(MaskedCardNumber.Length - 5, 4);
        }
    }
}
