/*
 * Classifies a card number by its leading digits and maps the result to an image resource name.
 * GetBankCardType checks prefixes in a fixed order and falls back to a translated generic label.
 * GetBankCardTypeImageSourceByCardNumber switches on that returned string, so the brand strings
 * returned here and the case labels there must stay identical.
 */
using QuateRen.PelraNex.Mobile.Common.Managers;

namespace QuateRen.PelraNex.Mobile.Common.UIHelpers
{
    public static class BankCardHelper
    {
        /// <summary>
        /// Null, empty or whitespace input returns null; otherwise only the start of the string is
        /// inspected, with no length or digit check, so "4abc" is classified like any number
        /// starting with 4.
        /// </summary>
        public static string? GetBankCardType(string? cardNumber)
        {
            if (string.IsNullOrWhiteSpace(cardNumber))
            {
                return null;
            }

            // Order matters: the single-digit test runs first, and the 51–55 and 50/56–69 ranges
            // don't overlap, so "5412..." lands in the second branch and "5012..." in the third.
            if (cardNumber.StartsWith("4"))
            {
                return "Visa";
            }
            else if (cardNumber.StartsWith("51") ||
                     cardNumber.StartsWith("52") ||
                     cardNumber.StartsWith("53") ||
                     cardNumber.StartsWith("54") ||
                     cardNumber.StartsWith("55"))
            {
                return "MasterCard";
            }
            else if (cardNumber.StartsWith("50") ||
                     cardNumber.StartsWith("56") ||
                     cardNumber.StartsWith("57") ||
                     cardNumber.StartsWith("58") ||
                     cardNumber.StartsWith("59") ||
                     cardNumber.StartsWith("60") ||
                     cardNumber.StartsWith("61") ||
                     cardNumber.StartsWith("62") ||
                     cardNumber.StartsWith("63") ||
                     cardNumber.StartsWith("64") ||
                     cardNumber.StartsWith("65") ||
                     cardNumber.StartsWith("66") ||
                     cardNumber.StartsWith("67") ||
                     cardNumber.StartsWith("68") ||
                     cardNumber.StartsWith("69"))
            {
                return "Maestro";
            }
            else if (cardNumber.StartsWith("34") || cardNumber.StartsWith("37"))
            {
                // Prefixes 34 and 37 cannot collide with the earlier tests, which all start with
                // 4, 5 or 6.
                return "Amex";
            }

            // Any other non-blank input, such as one starting with 3 but not 34 or 37, gets the
            // localized generic label, which the image switch treats as unknown.
            return TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("GeneralBankCardLabel");
        }

        public static string GetBankCardTypeImageSourceByCardNumber(string? cardNumber)
        {
            switch (GetBankCardType(cardNumber))
            {
                case "Visa":
                    return "visa";
                case "MasterCard":
                    return "mastercard";
                case "Maestro":
                    return "maestro";
                case "Amex":
                    return "amex";

                //This is the general returning value
                default:
                    // Also reached when GetBankCardType returns null or the translated label, so
                    // blank input gets this image too.
                    return "logo_mastercard";
            }
        }
    }
}
