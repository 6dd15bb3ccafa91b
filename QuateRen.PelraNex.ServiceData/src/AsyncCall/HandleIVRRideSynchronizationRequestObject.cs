/*
 * Serializable wrapper carrying one RideForSync for IVR ride synchronization.
 */
using QuateRen.PelraNex.ServiceData.DTOs.DriverOrder;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class HandleIVRRideSynchronizationRequestObject
    {
        public RideForSync Ride { get; set; }
    }
}
