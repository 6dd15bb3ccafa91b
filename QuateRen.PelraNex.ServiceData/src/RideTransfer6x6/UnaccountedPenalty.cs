/*
 * A penalty not yet accounted: id, amount, a legacy int driver id, its ethical matrix item type,
 * the time of the penalty and a customs tariff number.
 */
using System;
using System.Runtime.Serialization;
using QuateRen.PelraNex.InternalServiceData.EthicalMatrix;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class UnaccountedPenalty
    {        
        [DataMember]
        public long Id { get; set; }
        [DataMember]
        public double Amount { get; set; }
        [DataMember]
        public int Legacy6x6DriverId { get; set; }
        [DataMember]
        public EthicalMatrixItemTypeDTO EthicalMatrixItemType { get; set; }
        [DataMember]
        public DateTime PenaltyTime { get; set; }
        [DataMember]
        public string CustomsTariffNumber { get; set; }
    }
}
