/*
 * Holds a live snapshot of one driver and works out restriction status from two certificate expiry
 * dates and two optional time windows. Each check method takes a reference time. IsRestricted and
 * DriverRestrictionState call those checks with DateTime.UtcNow on every read, so their results
 * can change between reads even when no setter is used. Reading IsRestricted can also set
 * IsSetToResctricted to true as a side effect.
 */
using System;
using System.Collections.Generic;
using QuateRen.PelraNex.Data.Common.DriverLiveState;

namespace QuateRen.PelraNex.Data.Common.TaxisLive
{
    /// <summary>
    /// These values are returned by the DriverRestrictionState property. NoRestriction is 3, so a
    /// zero default value matches none of the members.
    /// </summary>
    public enum DriverRestrictionState
    {
        CertificateExpired = 1,
        RestrictedByAdmin = 2,
        NoRestriction = 3,
        FinancialRestriction = 4,
        CompanyCertificateExpired = 5
    }
    [Serializable]
    public class TaxisLive
    {
        public long DriverId { get; set; }
        public string DriverEmail { get; set; }
        public string DriverName { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public DriverLiveState.DriverLiveState DriverLiveState { get; set; }
        public List<long> AbilityList { get; set; }
        public DateTime SenderTimestamp { get; set; }
        public long BrandId { get; set; }
        public string Urh { get; set; }
        public int RideAcceptRadiusInMeter { get; set; }
        public bool IsRestricted
        {
            get
            {
                var now = DateTime.UtcNow;
                // This check leaves out the company certificate. A driver whose only problem is an
                // expired company certificate reads false here, while DriverRestrictionState
                // reports CompanyCertificateExpired.
                var isRestricted = HasExpiredCertificate(now)
                                   || IsRestrictionActive(now)
                                   || HasFinancialRestriction(now);

                // The flag is only ever set to true here and never cleared. Once any read finds a
                // restriction, the flag stays true after the restriction lapses unless something
                // assigns it.
                if (isRestricted)
                    IsSetToResctricted = true;

                return isRestricted;
            }
        }

        public bool IsSetToResctricted { get; set; }

        public DriverRestrictionState DriverRestrictionState
        {
            get
            {
                var now = DateTime.UtcNow;
                // The checks run in a fixed priority order and the first match wins. For example,
                // an expired certificate together with an active admin window returns
                // CertificateExpired.
                if (HasExpiredCertificate(now))
                    return DriverRestrictionState.CertificateExpired;

                if (HasCompanyExpiredCertificate(now))
                    return DriverRestrictionState.CompanyCertificateExpired;

                if (IsRestrictionActive(now))
                    return DriverRestrictionState.RestrictedByAdmin;

                if (HasFinancialRestriction(now))
                    return DriverRestrictionState.FinancialRestriction;

                return DriverRestrictionState.NoRestriction;
            }
        }
        public long? ActualServiceArea { get; set; }
        public DateTime? DriverRestrictedTo { get; set; }
        public DateTime? DriverRestrictedFrom { get; set; }
        public DateTime ClosestCertificateExpirationDate { get; set; }
        public DateTime ClosestCompanyCertificateExpirationDate { get; set; }
        public bool HasExpiredCertificate(DateTime checkedTime)
        {
            // Both sides are converted to UTC before comparing, and ToUniversalTime treats an
            // Unspecified kind as local time. An expiry equal to the checked time does not count
            // as expired. A default, unset date counts as expired.
            return ClosestCertificateExpirationDate.ToUniversalTime() < checkedTime.ToUniversalTime();
        }

        public bool HasCompanyExpiredCertificate(DateTime checkedTime)
        {
            return ClosestCompanyCertificateExpirationDate.ToUniversalTime() < checkedTime.ToUniversalTime();
        }

        public bool IsMoreRideAllowed { get; set; }
        public DateTime? LogoutDate { get; set; }
        public DateTime? FinancialRestrictionFrom { get; set; }
        public DateTime? FinancialRestrictionTo { get; set; }
        public bool HasFinancialRestriction(DateTime checkedTime)
        {
            // Both bounds are exclusive, and a null To leaves the window open-ended. No UTC
            // conversion is applied, so From and To must be on the same clock as checkedTime.
            // Example: From 10:00, To null, checked at 10:00 gives false; checked at 10:01 gives
            // true.
            return FinancialRestrictionFrom != null && FinancialRestrictionFrom < checkedTime
                                                    && (FinancialRestrictionTo == null || FinancialRestrictionTo > checkedTime);
        }

        public bool IsRestrictionActive(DateTime checkedTime)
        {
            // Uses the same exclusive, open-ended window rule as HasFinancialRestriction, applied
            // to the admin restriction dates. A null From means no restriction, whatever To holds.
            return DriverRestrictedFrom != null && DriverRestrictedFrom < checkedTime
                                                && (DriverRestrictedTo == null || DriverRestrictedTo > checkedTime);

        }

        public int DriverRegistrationState { get; set; }
        public double LastStateChangeLatitude { get; set; }
        public double LastStateChangeLongitude { get; set; }
        public DateTime LastStateChangeTime { get; set; }
        public DateTime? LastRideClosedTime { get; set; }
        public double AverageRating { get; set; }
        public double Bearing { get; set; }

        public string FinancialRestrictionMessage { get; set; }
        public string VersionInfo { get; set; }
    }
}
