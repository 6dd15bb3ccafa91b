/*
 * One page of PreOrderRide items; HasMoreItems tells the caller whether another page can be
 * requested.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide
{
    public class ListPreOrdersResponse : ResponseBase
    {
        public List<PreOrderRide> PreOrders { get; set; }
        public bool HasMoreItems { get; set; }
    }
}
