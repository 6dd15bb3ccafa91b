/*
 * Data contract with a driver's mother's name, birth place, an optional birth date and permanent
 * address; every field is a string except the date.
 */
using System;
using System.Runtime.Serialization;


namespace QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization
{
    [DataContract]
    public class PersonalDetailsInfo
    {
        public PersonalDetailsInfo()
        {
        }
        [DataMember]
        public string MotherName
        {
            get;
            set;
        }
        [DataMember]
        public string BirthPlace
        {
            get;
            set;
        }
        /// <summary>
        /// The birth date is nullable, so an unknown date is sent as null rather than as
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? BirthDate
        {
            get;
            set;
        }
        [DataMember]
        public string PermanentAddress
        {
            get;
            set;
        }
    }
}
