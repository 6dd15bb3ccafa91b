/*
 * Regex pattern constants for input validation.
 */
namespace QuateRen.PelraNex.Mobile.Common.Validation
{
    public static class RegexPatterns
    {
        /// <summary>
        /// Three 8-digit groups that are either all hyphenated or all joined, so a mixed form
        /// fails.
        /// </summary>
        public const string BankAccountNumberPattern = @"^(?:(\d{8}-\d{8}-\d{8})|(\d{8}\d{8}\d{8}))$";

        public const string NamePattern = @"^[\p{L}-\.\s']+$";

        public const string PhoneNumberPattern = @"^(\+\d{1,19}|\d{1,20})$";

        public const string TaxIdNumberPattern = @"^8\d{9}$";

        /// <summary>
        /// Unanchored, so any text containing four digits in a row matches.
        /// </summary>
        public const string ZipCodePattern = @"\d{4}";

        public const string EmailAddressPattern = @"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$";

        /// <summary>
        /// Unanchored, so "a1" matches as well as "123".
        /// </summary>
        public const string NumbersOnlyPattern = @"\d+";

        public const string HungarianTaxNumberPattern = @"^(\d{8}-\d{1}-\d{2})$";
    }
}
