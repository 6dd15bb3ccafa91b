/*
 * Response returning a list of AddressServiceArea entries; the list is null unless the sender
 * assigns it.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations
{
    public class AddressGeocodingWithServiceAreaResponse : ResponseBase
    {
        public List<AddressServiceArea> Addresses { get; set; }
    }
}
