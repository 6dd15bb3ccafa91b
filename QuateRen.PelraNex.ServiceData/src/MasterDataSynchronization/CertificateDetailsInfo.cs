/*
 * Data contract with a driver's driving licence number and taxi driving licence number, each with
 * an optional expiry, plus one more optional validity date.
 */
using System;
using System.Runtime.Serialization;


namespace QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization
{
    [DataContract]
    public class CertificateDetailsInfo
    {
        public CertificateDetailsInfo()
        {
        }
        [DataMember]
        public string DrivingLicenceNumber
        {
            get;
            set;
        }
        [DataMember]
        public DateTime? DrivingLicenceExpiration
        {
            get;
            set;
        }
        [DataMember]
        public string TaxiDrivingLicenceNumber
        {
            get;
            set;
        }
        [DataMember]
        public DateTime? TaxiDrivingLicenceExpiration
        {
            get;
            set;
        }
        /// <summary>
        /// This class has no number property that matches this date; only the end date is carried.
        /// </summary>
        [DataMember]
        public DateTime? DrostLicenseNumberValidTo
        {
            get;
            set;
        }
    }
}
