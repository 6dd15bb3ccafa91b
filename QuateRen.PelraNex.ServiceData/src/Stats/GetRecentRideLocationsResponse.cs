/*
 * Response that adds only a list of GPSCoord points to the fields inherited from ResponseBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.Stats
{
    /// <summary>
    /// A GetRecentRideLocations végpont válasza
    /// </summary>
    public class GetRecentRideLocationsResponse : ResponseBase
    {
        /// <summary>
        /// The list is null until assigned, which differs from an empty list.
        /// </summary>
        public List<GPSCoord> Locations { get; set; }
    }
}
