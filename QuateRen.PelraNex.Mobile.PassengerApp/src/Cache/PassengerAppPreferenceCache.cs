/*
 * Persists the passenger app's user data and settings as key/value pairs in the inherited
 * Preferences store. Every property reads or writes its own string key on each access and holds no
 * state in fields. Simple values are stored directly, with a fallback returned when the key is
 * missing. Objects and lists are stored as JSON text through Newtonsoft.Json, and their accessors
 * log failures instead of passing them on. ClearUserInformation resets only the user-specific
 * keys, and EraseValues wipes the whole store. IsContains reports whether a key was ever written,
 * which the fallback defaults alone cannot show.
 */
using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using Newtonsoft.Json;
using System.Linq.Expressions;
using QuateRen.PelraNex.Mobile.PassengerApp.Constans;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Cache
{
    public class PassengerAppPreferenceCache : PreferenceCacheBase
    {
        /// <summary>
        /// Takes the accessed member's name from the lambda and uses it as the key. For example,
        /// IsContains(c =&gt; c.FirstName) checks the key "FirstName". This works because every
        /// property in this class uses its own name as its key. The lambda body must be a plain
        /// member access; anything else, such as c =&gt; c.CustomerID + 1, makes the cast throw
        /// InvalidCastException. Use it where a getter's fallback would hide whether a value was
        /// ever stored.
        /// </summary>
        public bool IsContains<T>(Expression<Func<PassengerAppPreferenceCache, T>> member)
        {
            MemberExpression body = (MemberExpression)member.Body;
            string key = body.Member.Name;
            return Preferences.ContainsKey(key);
        }

        /// <summary>
        /// Reads as DateTime.MinValue until a value is first stored.
        /// </summary>
        public DateTime HACKLASTPUSHNOTIFHANDLE
        {
            get => Preferences.Get("HACKLASTPUSHNOTIFHANDLE", DateTime.MinValue);
            set => Preferences.Set("HACKLASTPUSHNOTIFHANDLE", value);
        }

        /// <summary>
        /// long.MinValue is the "no customer" value. It is both the getter's fallback and what
        /// ClearUserInformation writes back, so after a clear the getter reads the same as if
        /// nothing had been stored. IsContains still finds the key, because a value was written.
        /// </summary>
        public long CustomerID
        {
            get => Preferences.Get("CustomerID", long.MinValue);
            set => Preferences.Set("CustomerID", value);
        }

        public DateTime FirstStartDate
        {
            get => Preferences.Get("FirstStartDate", DateTime.MinValue);
            set => Preferences.Set("FirstStartDate", value);
        }

        public string? FirstName
        {
            get => Preferences.Get("FirstName", (string?)null);
            set => Preferences.Set("FirstName", value);
        }

        public string? LastName
        {
            get => Preferences.Get("LastName", (string?)null);
            set => Preferences.Set("LastName", value);
        }
        public string? CustomerPromotionCodeToShare
        {
            get => Preferences.Get("CustomerPromotionCodeToShare", (string?)null);
            set => Preferences.Set("CustomerPromotionCodeToShare", value);
        }

        public string? PhoneNumber
        {
            get => Preferences.Get("PhoneNumber", (string?)null);
            set => Preferences.Set("PhoneNumber", value);
        }

        /// <summary>
        /// Falls back to DateTime.MaxValue when unset, whereas ClearUserInformation writes
        /// DateTime.MinValue. A cleared cache and an untouched one therefore read opposite
        /// extremes.
        /// </summary>
        public DateTime PublishedNextTermsAndConditionsActivationDate
        {
            get => Preferences.Get("PublishedNextTermsAndConditionsActivationDate", DateTime.MaxValue);
            set => Preferences.Set("PublishedNextTermsAndConditionsActivationDate", value);
        }

        /// <summary>
        /// Kept as JSON text. The getter reads the key twice and returns null when it is absent. On
        /// malformed JSON it logs the exception and also returns null, so corrupt data looks the
        /// same as missing data. The setter stores null for a null array. If serialization throws,
        /// it only logs, and the previously stored text stays in place.
        /// </summary>
        public PhoneCountry[]? RegistrationAvailablePhoneCountries
        {
            get
            {
                try
                {
                    return Preferences.Get("RegistrationAvailablePhoneCountries", (string?)null) == null ? null : JsonConvert.DeserializeObject<PhoneCountry[]>(Preferences.Get("RegistrationAvailablePhoneCountries", (string?)null));
                }
                catch (Exception ex)
                {
                    MobileLogger.Instance.LogException(ex, "PassengerAppPreferenceCache at RegistrationAvailablePhoneCountries: Nem sikerült get-elni, mert exception keletkezett.");
                    return null;
                }
            }
            set
            {
                try
                {
                    Preferences.Set("RegistrationAvailablePhoneCountries", value == null ? null : JsonConvert.SerializeObject(value));
                }
                catch (Exception ex)
                {
                    MobileLogger.Instance.LogException(ex, "PassengerAppPreferenceCache at RegistrationAvailablePhoneCountries: Nem sikerült Set-elni, mert exception keletkezett.");
                }
            }
        }
        /// <summary>
        /// Follows the same JSON pattern: absent or unreadable data reads as null, and a failed
        /// write is logged and skipped. ClearUserInformation resets it to null.
        /// </summary>
        public RegistrationCheckPoint? RegistrationCheckPoint
        {
            get
            {
                try
                {
                    return Preferences.Get("RegistrationCheckPoint", (string?)null) == null ? null : JsonConvert.DeserializeObject<RegistrationCheckPoint>(Preferences.Get("RegistrationCheckPoint", (string?)null));
                }
                catch (Exception ex)
                {
                    MobileLogger.Instance.LogException(ex, "PassengerAppPreferenceCache at RegistrationCheckPoint: Nem sikerült get-elni, mert exception keletkezett.");
                    return null;
                }
            }
            set
            {
                try
                {
                    Preferences.Set("RegistrationCheckPoint", value == null ? null : JsonConvert.SerializeObject(value));
                }
                catch (Exception ex)
                {
                    MobileLogger.Instance.LogException(ex, "PassengerAppPreferenceCache at RegistrationCheckPoint: Nem sikerült Set-elni, mert exception keletkezett.");
                }
            }
        }

        /// <summary>
        /// Follows the same JSON pattern, where unreadable data reads as null. ClearUserInformation
        /// leaves it untouched, so it survives clearing the user.
        /// </summary>
        public Tariff? ActualTariff
        {
            get
            {
                try
                {
                    return Preferences.Get("ActualTariff", (string?)null) == null ? null : JsonConvert.DeserializeObject<Tariff>(Preferences.Get("ActualTariff", (string?)null));
                }
                catch (Exception ex)
                {
                    MobileLogger.Instance.LogException(ex, "PassengerAppPreferenceCache at ActualTariff: Nem sikerült get-elni, mert exception keletkezett.");
                    return null;
                }
            }
            set
            {
                try
                {
                    Preferences.Set("ActualTariff", value == null ? null : JsonConvert.SerializeObject(value));
                }
                catch (Exception ex)
                {
                    MobileLogger.Instance.LogException(ex, "PassengerAppPreferenceCache at ActualTariff: Nem sikerült Set-elni, mert exception keletkezett.");
                }
            }
        }

        /// <summary>
        /// Reads 0 until a value is stored.
        /// </summary>
        public int DistanceToReusePickupPointsInMeter
        {
            get => Preferences.Get("DistanceToReusePickupPointsInMeter", 0);
            set => Preferences.Set("DistanceToReusePickupPointsInMeter", value);
        }

        /// <summary>
        /// Stored as a JSON list; a deserialization error yields null rather than an empty list. It
        /// is cleared with the user data.
        /// </summary>
        public List<TaxiBoardDetail>? LastBoardingPositions
        {
            get
            {
                try
                {
                    return Preferences.Get("LastBoardingPositions", (string?)null) == null ? null : JsonConvert.DeserializeObject<List<TaxiBoardDetail>>(Preferences.Get("LastBoardingPositions", (string?)null));
                }
                catch (Exception ex)
                {
                    MobileLogger.Instance.LogException(ex, "PassengerAppPreferenceCache at LastBoardingPositions: Nem sikerült get-elni, mert exception keletkezett.");
                    return null;
                }
            }
            set
            {
                try
                {
                    Preferences.Set("LastBoardingPositions", value == null ? null : JsonConvert.SerializeObject(value));
                }
                catch (Exception ex)
                {
                    MobileLogger.Instance.LogException(ex, "PassengerAppPreferenceCache at LastBoardingPositions: Nem sikerült Set-elni, mert exception keletkezett.");
                }
            }
        }

        /// <summary>
        /// Follows the same JSON list pattern as LastOrderedAddressTos. An empty list round-trips
        /// as an empty list, while a missing or corrupt entry reads as null.
        /// </summary>
        public List<Address>? LastOrderedAddressFroms
        {
            get
            {
                try
                {
                    return Preferences.Get("LastOrderedAddressFroms", (string?)null) == null ? null : JsonConvert.DeserializeObject<List<Address>>(Preferences.Get("LastOrderedAddressFroms", (string?)null));
                }
                catch (Exception ex)
                {
                    MobileLogger.Instance.LogException(ex, "PassengerAppPreferenceCache at LastOrderedAddressFroms: Nem sikerült get-elni, mert exception keletkezett.");
                    return null;
                }
            }
            set
            {
                try
                {
                    Preferences.Set("LastOrderedAddressFroms", value == null ? null : JsonConvert.SerializeObject(value));
                }
                catch (Exception ex)
                {
                    MobileLogger.Instance.LogException(ex, "PassengerAppPreferenceCache at LastOrderedAddressFroms: Nem sikerült Set-elni, mert exception keletkezett.");
                }
            }
        }

        public List<Address>? LastOrderedAddressTos
        {
            get
            {
                try
                {
                    return Preferences.Get("LastOrderedAddressTos", (string?)null) == null ? null : JsonConvert.DeserializeObject<List<Address>>(Preferences.Get("LastOrderedAddressTos", (string?)null));
                }
                catch (Exception ex)
                {
                    MobileLogger.Instance.LogException(ex, "PassengerAppPreferenceCache at LastOrderedAddressTos: Nem sikerült get-elni, mert exception keletkezett.");
                    return null;
                }
            }
            set
            {
                try
                {
                    Preferences.Set("LastOrderedAddressTos", value == null ? null : JsonConvert.SerializeObject(value));
                }
                catch (Exception ex)
                {
                    MobileLogger.Instance.LogException(ex, "PassengerAppPreferenceCache at LastOrderedAddressTos: Nem sikerült Set-elni, mert exception keletkezett.");
                }
            }
        }

        /// <summary>
        /// The URL settings below read null until they are stored, and ClearUserInformation keeps
        /// them.
        /// </summary>
        public string? TermsOfServiceURL
        {
            get => Preferences.Get("TermsOfServiceURL", (string?)null);
            set => Preferences.Set("TermsOfServiceURL", value);
        }

        public string? PrivacyPolicyURL
        {
            get => Preferences.Get("PrivacyPolicyURL", (string?)null);
            set => Preferences.Set("PrivacyPolicyURL", value);
        }

        public string? FareInformationURL
        {
            get => Preferences.Get("FareInformationURL", (string?)null);
            set => Preferences.Set("FareInformationURL", value);
        }

        public string? CompaniesInformationURL
        {
            get => Preferences.Get("CompaniesInformationURL", (string?)null);
            set => Preferences.Set("CompaniesInformationURL", value);
        }

        public string? LegalInformationURL
        {
            get => Preferences.Get("LegalInformationURL", (string?)null);
            set => Preferences.Set("LegalInformationURL", value);
        }

        public string? JobOffersURL
        {
            get => Preferences.Get("JobOffersURL", (string?)null);
            set => Preferences.Set("JobOffersURL", value);
        }
        /// <summary>
        /// Unset integer and double settings from here on fall back to PassengerAppConstans values,
        /// so their getters never signal absence.
        /// </summary>
        public int RegistrationSMSResendIntervalInSeconds
        {
            get => Preferences.Get("RegistrationSMSResendIntervalInSeconds", PassengerAppConstans.DefaultRegistrationSMSResendIntervalInSeconds);
            set => Preferences.Set("RegistrationSMSResendIntervalInSeconds", value);
        }
        public int RegistrationSMSRegistrationCodeLength
        {
            get => Preferences.Get("RegistrationSMSRegistrationCodeLength", PassengerAppConstans.DefaultRegistrationSMSRegistrationCodeLength);
            set => Preferences.Set("RegistrationSMSRegistrationCodeLength", value);
        }
        /// <summary>
        /// Unlike the other string settings, this one has a non-null literal fallback, so while
        /// unset it reads "liveupdatefailed" rather than null.
        /// </summary>
        public string? SimplePayLiveUpdateTimeoutMagicString
        {
            get => Preferences.Get("SimplePayLiveUpdateTimeoutMagicString", "liveupdatefailed");
            set => Preferences.Set("SimplePayLiveUpdateTimeoutMagicString", value);
        }

        public string? SimplePayLiveUpdateResultMagicString
        {
            get => Preferences.Get("SimplePayLiveUpdateResultMagicString", "liveupdatesuccess");
            set => Preferences.Set("SimplePayLiveUpdateResultMagicString", value);
        }
        public double MinimumDistanceToOrderInMeter
        {
            get => Preferences.Get("MinimumDistanceToOrderInMeter", PassengerAppConstans.DefaultMinimumDistanceToOrderInMeter);
            set => Preferences.Set("MinimumDistanceToOrderInMeter", value);
        }
        public double DefaultMapCenterCoordinateLatitude
        {
            get => Preferences.Get("DefaultMapCenterCoordinateLatitude", PassengerAppConstans.DefaultMapCenterCoordinateLatitude);
            set => Preferences.Set("DefaultMapCenterCoordinateLatitude", value);
        }
        public double DefaultMapCenterCoordinateLongitude
        {
            get => Preferences.Get("DefaultMapCenterCoordinateLongitude", PassengerAppConstans.DefaultMapCenterCoordinateLongitude);
            set => Preferences.Set("DefaultMapCenterCoordinateLongitude", value);
        }

        public int RideStatePollThresoldInSec
        {
            get => Preferences.Get("RideStatePollThresoldInSec", PassengerAppConstans.DefaultRideStatePollThresoldInSec);
            set => Preferences.Set("RideStatePollThresoldInSec", value);
        }
        public int OfferUpdatesPollThresoldInSec
        {
            get => Preferences.Get("OfferUpdatesPollThresoldInSec", PassengerAppConstans.DefaultOfferUpdatesPollThresoldInSec);
            set => Preferences.Set("OfferUpdatesPollThresoldInSec", value);
        }
        public int MapInactivityRefreshThresoldInMinute
        {
            get => Preferences.Get("MapInactivityRefreshThresoldInMinute", PassengerAppConstans.DefaultMapInactivityRefreshThresoldInMinute);
            set => Preferences.Set("MapInactivityRefreshThresoldInMinute", value);
        }

        public string? DispatcherHQPhoneNumber
        {
            get => Preferences.Get("DispatcherHQPhoneNumber", (string?)null);
            set => Preferences.Set("DispatcherHQPhoneNumber", value);
        }
        public string? VoipPushNotificationTokenForiOS
        {
            get => Preferences.Get("VoipPushNotificationTokenForiOS", (string?)null);
            set => Preferences.Set("VoipPushNotificationTokenForiOS", value);
        }
        /// <summary>
        /// Uses a literal fallback of 5 seconds instead of a PassengerAppConstans value.
        /// </summary>
        public int LightWeightOfferRefreshTimeInSec
        {
            get => Preferences.Get("LightWeightOfferRefreshTimeInSec", 5);
            set => Preferences.Set("LightWeightOfferRefreshTimeInSec", value);
        }
        /// <summary>
        /// Reads the stored text once, and absent or undeserializable JSON yields null after
        /// logging. The setter differs from the other JSON properties: after logging a
        /// serialization failure it rethrows, so the caller receives the exception and nothing is
        /// written.
        /// </summary>
        public PaymentModeItem? DefaultPaymentMode
        {
            get
            {
                try
                {
                    string? storedValue = Preferences.Get("DefaultPaymentMode", (string?)null);
                    return storedValue == null ? null : JsonConvert.DeserializeObject<PaymentModeItem>(storedValue);
                }
                catch (Exception ex)
                {
                    MobileLogger.Instance.LogException(ex, "PassengerAppPreferenceCache at DefaultPaymentMode: Deserialization failed.");
                    return null;
                }
            }
            set
            {
                try
                {
                    Preferences.Set("DefaultPaymentMode", value == null ? null : JsonConvert.SerializeObject(value));
                }
                catch (Exception ex)
                {
                    MobileLogger.Instance.LogException(ex, "PassengerAppPreferenceCache at DefaultPaymentMode: Serialization failed.");
                    throw;
                }
            }
        }

        /// <summary>
        /// Stored as a string so that null can be represented. Setting null stores null. The getter
        /// turns anything long.TryParse rejects, such as a missing key or "abc", into null, while
        /// "4711" reads as 4711.
        /// </summary>
        public long? RideId
        {
            get
            {
                long result;
                return long.TryParse(Preferences.Get("RideId", (string?)null), out result) ? result : null;
            }
            set => Preferences.Set("RideId", value?.ToString());
        }


        /// <summary>
        /// Resets the customer's identity, names, phone number, boarding and address history,
        /// promotion code and registration progress. It also resets the inherited bearer token and
        /// user name. Configuration such as the URLs, intervals, map center, ActualTariff,
        /// DefaultPaymentMode and RideId is left as it is.
        /// </summary>
        public void ClearUserInformation()
        {
            MobileLogger.Instance.LogInfo("PassengerAppPreferenceCache is clearing user information.");
            CustomerID = long.MinValue; 
            CurrentBearerToken = null;
            FirstName = null;
            LastName = null;
            PhoneNumber = null;
            LastBoardingPositions = null;
            LastOrderedAddressFroms = null;
            LastOrderedAddressTos = null;
            CustomerPromotionCodeToShare = null;
            // Written as MinValue, not the getter's MaxValue fallback.
            PublishedNextTermsAndConditionsActivationDate = DateTime.MinValue;
            RegistrationCheckPoint = null;
            // The null-forgiving operator allows null to be assigned to the inherited UserName,
            // whose type is non-nullable.
            UserName = null!;
        }

        /// <summary>
        /// Removes every entry, including inherited and configuration values, after which every
        /// getter returns its fallback. ClearUserInformation, by contrast, resets only the user
        /// fields.
        /// </summary>
        public void EraseValues() => Preferences.Clear();

        /// <summary>
        /// Logs the base values first, then a fixed subset of this class's settings read through
        /// their getters, so unset entries appear as their fallbacks. Names and phone number are
        /// not included. A new property appears in the log only if it is added here.
        /// </summary>
        public override void LogPreferences()
        {
            base.LogPreferences();
            MobileLogger.Instance.LogDeviceInfo($"Current values of PassengerAppPreferenceCache members: " +
                                   $"{nameof(this.CustomerID)} : '{this.CustomerID}' ; " +
                                   $"{nameof(this.TermsOfServiceURL)} : '{this.TermsOfServiceURL}' ; " +
                                   $"{nameof(this.PrivacyPolicyURL)} : '{this.PrivacyPolicyURL}' ; " +
                                   $"{nameof(this.RegistrationSMSResendIntervalInSeconds)} : '{this.RegistrationSMSResendIntervalInSeconds}' ; " +
                                   $"{nameof(this.RegistrationSMSRegistrationCodeLength)} : '{this.RegistrationSMSRegistrationCodeLength}' ; " +
                                   $"{nameof(this.SimplePayLiveUpdateTimeoutMagicString)} : '{this.SimplePayLiveUpdateTimeoutMagicString}' ; " +
                                   $"{nameof(this.SimplePayLiveUpdateResultMagicString)} : '{this.SimplePayLiveUpdateResultMagicString}' ; " +
                                   $"{nameof(this.MinimumDistanceToOrderInMeter)} : '{this.MinimumDistanceToOrderInMeter}' ; " +
                                   $"{nameof(this.DefaultMapCenterCoordinateLatitude)} : '{this.DefaultMapCenterCoordinateLatitude}' ; " +
                                   $"{nameof(this.DefaultMapCenterCoordinateLongitude)} : '{this.DefaultMapCenterCoordinateLongitude}' ; " +
                                   $"{nameof(this.RideStatePollThresoldInSec)} : '{this.RideStatePollThresoldInSec}' ; " +
                                   $"{nameof(this.MapInactivityRefreshThresoldInMinute)} : '{this.MapInactivityRefreshThresoldInMinute}'" +
                                   $"");
        }

    }
}
