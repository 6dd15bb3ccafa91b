/*
 * Contract for changing an existing ride. The request carries new from and to addresses, a payment
 * type with optional B2B payment details, and three comments. The response is a message and a
 * success flag.
 */
using System.Runtime.Serialization;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6.ModifyRide
{
    /// <summary>
    /// Has no DataContract attribute, so DataContractSerializer treats it as a plain type and
    /// serializes all its public read-write properties.
    /// </summary>
    public class ModifyRideB2BPayment
    {
        public string AssetId { get; set; }

        public PaymentAssetType AssetType { get; set; }

        public string CostCenterName { get; set; }    
    }

    [DataContract]
    public class ModifyRideRequest
    {
        [DataMember]
        public long RideId { get; set; }

        [DataMember]
        public Address From { get; set; }

        [DataMember]
        public Address To { get; set; }

        [DataMember]
        public PaymentType PaymentType { get; set; }

        [DataMember]
        public ModifyRideB2BPayment B2BPayment { get; set; }

        [DataMember]
        public string InternalComment { get; set; }

        [DataMember]
        public string DriverComment { get; set; }

        [DataMember]
        public string CustomerComment { get; set; }
    }

    [DataContract]
    public class ModifyRideResponse
    {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public bool IsSuccessful { get; set; }
    }
}
