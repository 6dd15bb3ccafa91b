/*
 * Request with from/to GPS coordinates, an IsAddressTo flag, and an optional service area id for
 * the from address.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.Data.Common.GPSHelper;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations
{
    public class AddressValidateRequest : RequestBase
    {
        public FromToGPSCoordinates Coordinates { get; set; }
        public bool IsAddressTo { get; set; }
        public long? FromServiceAreaId { get; set; }
    }
}
