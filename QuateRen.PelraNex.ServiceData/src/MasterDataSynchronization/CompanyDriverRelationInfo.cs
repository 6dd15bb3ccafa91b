/*
 * Links a company id to a driver id over a validity span, together with the company's financial id
 * and an Urh string.
 */
using System;


namespace QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization
{
    /// <summary>
    /// The class has no DataContract attribute, so DataContractSerializer treats all of its public
    /// read/write properties as members.
    /// </summary>
    public class CompanyDriverRelationInfo
    {
        public CompanyDriverRelationInfo()
        {
        }
        public long CompanyId
        {
            get;
            set;
        }
        public long DriverId
        {
            get;
            set;
        }
        public string CompanyFinancialId
        {
            get;
            set;
        }
        public string Urh
        {
            get;
            set;
        }
        public DateTime ValidFrom
        {
            get;
            set;
        }
        /// <summary>
        /// ValidTo is null when no end date is given, while ValidFrom is a non-nullable DateTime
        /// and therefore always holds a value.
        /// </summary>
        public DateTime? ValidTo
        {
            get;
            set;
        }
    }
}
