/*
 * Holds the registration UI mode last shown, together with the phone, name, email and newsletter
 * data entered during registration.
 */
namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites
{
    using System;

    using QuateRen.PelraNex.Mobile.Common.Managers;

    using static QuateRen.PelraNex.Mobile.PassengerApp.Entites.PassengerAppEnumValues;

    public class RegistrationCheckPoint
    {
        public RegistrationViewUIMode LastUIMode { get; set; }
        public string PhoneNumberArea { get; set; }
        public string PhoneNumberEnd { get; set; }
        public string PhoneNumberEndUnformatted => PhoneNumberEnd?.Replace(" ", string.Empty);
        /// <summary>
        /// Joins area and end, then strips the spaces. Concatenating nulls gives an empty string,
        /// so this never returns null; for example, "30" and "123 4567" give "301234567".
        /// </summary>
        public string PhoneNumberUnformatted => (this.PhoneNumberArea + this.PhoneNumberEnd)?.Replace(" ", string.Empty);
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public bool NewsLetterAllowed { get; set; }
        public string AlreadyExistingCustomerMaskedEmailAddress { get; set; }
    }
}
