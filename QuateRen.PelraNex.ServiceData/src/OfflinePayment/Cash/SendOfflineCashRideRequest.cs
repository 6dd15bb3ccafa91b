/*
 * Data contract that describes a cash ride entered offline: dispo id and type, ride serial number
 * and time, Urh, company assignment time, customer, addresses, cash payment, three comment fields,
 * a driver ability string and an invoice flag.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6.Enums;
using System;
using System.Runtime.Serialization;


namespace QuateRen.PelraNex.ServiceData.DTOs.OfflinePayment.Cash
{
    [DataContract]
    public class SendOfflineCashRideRequest
    {
        public SendOfflineCashRideRequest()
        {
        }
        /// <summary>
        /// This is the only property without DataMember, so DataContractSerializer leaves it out of
        /// the payload.
        /// </summary>
        public long? TaxiBrandId
        {
            get;
            set;
        }
        [DataMember]
        public int? DispoId
        {
            get;
            set;
        }
        [DataMember]
        public string RideSerialNumber
        {
            get;
            set;
        }
        /// <summary>
        /// The ride time is non-nullable, so if it is left unset it is sent as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime TimeOfRide
        {
            get;
            set;
        }
        [DataMember]
        public string Urh
        {
            get;
            set;
        }
        [DataMember]
        public DateTime? DriverAssignedToCompanyTime
        {
            get;
            set;
        }
        /// <summary>
        /// Within this namespace, CustomerInfo resolves to the cash type rather than to the B2B
        /// one.
        /// </summary>
        [DataMember]
        public CustomerInfo Customer
        {
            get;
            set;
        }
        [DataMember]
        public Address AddressFrom
        {
            get;
            set;
        }
        [DataMember]
        public Address AddressTo
        {
            get;
            set;
        }
        [DataMember]
        public CashPaymentInfo CashPayment
        {
            get;
            set;
        }
        /// <summary>
        /// DispoType is an enum, so if it is left unset it holds the member whose value is zero.
        /// </summary>
        [DataMember]
        public InputDispoType DispoType
        {
            get;
            set;
        }
        /// <summary>
        /// The three comments are separate free-text strings, and nothing here limits their length
        /// or requires them to be set.
        /// </summary>
        [DataMember]
        public string CustomerComment
        {
            get;
            set;
        }
        [DataMember]
        public string InternalComment
        {
            get;
            set;
        }
        [DataMember]
        public string DriverComment
        {
            get;
            set;
        }
        /// <summary>
        /// All driver abilities travel in one string, and this class does not define its format.
        /// </summary>
        [DataMember]
        public string DriverAbilityString
        {
            get;
            set;
        }
        /// <summary>
        /// The flag is a plain bool, so a sender that never sets it sends false.
        /// </summary>
        [DataMember]
        public bool CreateInvoice
        {
            get;
            set;
        }
    }
}
