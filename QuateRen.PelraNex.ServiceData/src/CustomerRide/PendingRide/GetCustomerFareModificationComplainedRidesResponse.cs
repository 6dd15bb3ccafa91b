/*
 * Response returning a list of CustomerFareModificationComplainedRide items, which stays null
 * unless the sender assigns one.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide
{
    public class GetCustomerFareModificationComplainedRidesResponse : ResponseBase
    {
        public List<CustomerFareModificationComplainedRide> Rides { set; get; }
    }
}
