/*
 * Data contract that gathers one driver's master data from nested parts (registration, personal,
 * certificate, car and terminal details), together with a driver state and ids on both sides.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Driver;
using System;
using System.Linq;
using System.Runtime.Serialization;


namespace QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization
{
    [DataContract]
    public class DriverInfo
    {
        // Identifier from the foreign system linking with Digitaxi
        [DataMember]
        public int ForeignSystemDriverId                              { get; set; }

        /// <summary>
        /// This id is nullable, unlike the int foreign id above, so a driver can be sent before an
        /// id on this side exists.
        /// </summary>
        [DataMember]
        public long? DigiTaxiDriverId                                 { get; set; }

        /// <summary>
        /// The class declares no constructor, so each nested details object stays null until a
        /// caller assigns it.
        /// </summary>
        [DataMember]
        public BasicRegistrationDetailsInfo BasicRegistrationDetails  { get; set; }

        [DataMember]
        public PersonalDetailsInfo PersonalDetails { get; set; }

        [DataMember]
        public CertificateDetailsInfo CertificateDetails { get; set; }

        [DataMember]
        public CarDetailsInfo CarDetails { get; set; }

        [DataMember]
        public DriverState DriverState { get; set; }

        [DataMember]
        public TerminalInfo TerminalDetails { get; set; }

        /// <summary>
        /// These two time stamps lack DataMember, so DataContractSerializer leaves both of them
        /// out.
        /// </summary>
        public DateTime? ContractSignedTime { get; set; }
        public DateTime? ModificationTime { get; set; }
    }
}
