/*
 * Data contract for one route step as a start and end GPS coordinate; GetSingleOfferRequest sends
 * a list of these.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class DirectionStepCoordinates
    {
        [DataMember]
        public GPSCoord GpsCoordFrom { get; set; }
        [DataMember]
        public GPSCoord GpsCoordTo { get; set; }
    }
}
