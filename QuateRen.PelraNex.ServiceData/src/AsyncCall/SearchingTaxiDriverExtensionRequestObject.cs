/*
 * Extends SearchingTaxiDriverRequestObject with a nullable count of drivers who already received
 * this ride.
 */
using QuateRen.PelraNex.ServiceData.DTOs.ToGenerate.AsyncCall;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class SearchingTaxiDriverExtensionRequestObject : SearchingTaxiDriverRequestObject
    {
        public int? DriverCountWhoAlreadyGotThisRide { get; set; }
    }
}
