/*
 * Field checks for form input: each public method reduces its rule to a boolean and hands it to
 * Check. Check looks up a translated message by key, fills in the field's display name, the value
 * and any regex, shows an alert, and returns the same boolean. EmailAddressValidation is the regex
 * check run with a shared pattern. Because && short-circuits, checks chained with it stop at the
 * first failing field, so only that field's alert appears.
 */
using System.Text.RegularExpressions;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Validation;

namespace QuateRen.PelraNex.Mobile.Common.UIHelpers
{
    /// <summary>
    /// Each check returns whether the value is valid; when it is not, it tells the user which field
    /// ({{prop}} is the field's display name) is wrong. The dialog is not awaited.
    /// </summary>
    public static class FormValidatorHelper
    {
        public static bool StringPropertyIsNotNullOrWhiteSpace(string value, string propertyName, string displayName)
        {
            return Check(!string.IsNullOrWhiteSpace(value), "ReplacableErrorValidationStringIsNullOrWhiteSpace", displayName, value, null);
        }

        public static bool StringPropertyValidationWithRegexPattern(string value, string propertyName, string displayName, string pattern)
        {
            // The null test comes first because Regex.IsMatch throws on a null input; a null value
            // therefore counts as invalid.
            return Check(value != null && Regex.IsMatch(value, pattern), "ReplacableErrorValidationRegexCheckFailed", displayName, value, pattern);
        }

        public static bool EmailAddressValidation(string value, string propertyName, string displayName)
        {
            return StringPropertyValidationWithRegexPattern(value, propertyName, displayName, RegexPatterns.EmailAddressPattern);
        }

        public static bool BooleanTruePropertyValidation(bool value, string propertyName, string displayName)
        {
            return Check(value, "ReplacableErrorValidationBooleanIsFalse", displayName, value.ToString(), null);
        }

        public static bool ObjectNotNullValidation(object value, string propertyName, string displayName)
        {
            return Check(value != null, "ReplacableErrorValidationBooleanIsFalse", displayName, null, null);
        }

        /// <summary>
        /// string.Replace with a null replacement removes the token, so {{value}} and {{regex}}
        /// drop out of the message wherever callers pass null.
        /// </summary>
        private static bool Check(bool isValid, string messageKey, string displayName, string value, string pattern)
        {
            if (!isValid)
            {
                TranslationManager translationManager = TranslationManager.InstanceInIOCContainer;
                string message = translationManager.GetTranslationByKeyForCurrentCulture(messageKey)
                    .Replace("{{prop}}", displayName)
                    .Replace("{{value}}", value)
                    .Replace("{{regex}}", pattern);
                _ = DialogHelper.DisplayAlertDialog(translationManager.GetTranslationByKeyForCurrentCulture("ErrorTitleValidationError"), message,
                    translationManager.GetTranslationByKeyForCurrentCulture("OK"));
            }

            return isValid;
        }
    }
}
