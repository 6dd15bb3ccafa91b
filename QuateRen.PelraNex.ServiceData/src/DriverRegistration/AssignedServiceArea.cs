/*
 * Records a driver's registration in one service area, with taxi licence number, its validity
 * window and the registration state.
 */
using System;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
    [Serializable]
    public class AssignedServiceArea
    {
        /// <summary>
        /// OptionalField lets serialized data that lacks these fields still deserialize, leaving
        /// them null.
        /// </summary>
        [OptionalField]
        private DateTime? _taxiDrivingLicenseValidFrom;
        [OptionalField]
        private DateTime? _taxiDrivingLicenseValidTo;

        public long ServiceAreaId { get; set; }
        public long DriverId { get; set; }
        public string TaxiDrivingLicenceNumber { get; set; }
        /// <summary>
        /// Backed by the explicit fields above rather than auto-properties, so the OptionalField
        /// attribute applies to what is stored.
        /// </summary>
        public DateTime? TaxiDrivingLicenceNumberValidFrom { get { return _taxiDrivingLicenseValidFrom; } set { _taxiDrivingLicenseValidFrom = value; } }
        public DateTime? TaxiDrivingLicenceNumberValidTo { get { return _taxiDrivingLicenseValidTo; } set { _taxiDrivingLicenseValidTo = value; } }
        public DriverServiceAreaRegistrationState RegistrationState { get; set; }
    }
}
