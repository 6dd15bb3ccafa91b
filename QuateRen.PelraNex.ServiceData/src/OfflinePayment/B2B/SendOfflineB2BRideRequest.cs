/*
 * Data contract that describes a B2B ride entered offline: a dispo id, the ride time, the time the
 * driver was assigned to a company, Urh, the customer, start and end addresses, and the B2B
 * payment.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;
using System.Runtime.Serialization;


namespace QuateRen.PelraNex.ServiceData.DTOs.OfflinePayment.B2B
{
    [DataContract]
    public class SendOfflineB2BRideRequest
    {
        public SendOfflineB2BRideRequest()
        {
        }
        /// <summary>
        /// TaxiBrandId and RideSerialNumber lack DataMember, so DataContractSerializer does not
        /// send them; in the cash request, by contrast, RideSerialNumber is a member.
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
        public string RideSerialNumber
        {
            get;
            set;
        }
        /// <summary>
        /// The ride time is non-nullable, so an unset value goes out as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime TimeOfRide
        {
            get;
            set;
        }
        /// <summary>
        /// This time is nullable, so it can be left null when the assignment time is not known.
        /// </summary>
        [DataMember]
        public DateTime? DriverAssignedToCompanyTime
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
        /// <summary>
        /// Within this namespace, CustomerInfo resolves to the B2B type rather than to the cash
        /// type of the same name.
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
        public B2BPaymentInfo B2BPayment
        {
            get;
            set;
        }
    }
}
