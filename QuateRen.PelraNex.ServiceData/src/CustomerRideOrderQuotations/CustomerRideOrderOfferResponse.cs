/*
 * Response carrying a list of Offer items and a Tariff from the CustomerRide namespace; the
 * single-offer response extends it.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations
{
    public class CustomerRideOrderOfferResponse : ResponseBase
    {
        public List<Offer> Offers { get; set; }
        public CustomerRide.Tariff Tariff { get; set; }
    }
}
