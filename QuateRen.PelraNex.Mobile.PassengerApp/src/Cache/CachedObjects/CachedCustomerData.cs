/*
 * Holds a serialized customer data string together with the UTC time it was cached; the
 * parameterless constructor leaves both at their defaults.
 */
using System;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Cache.CachedObjects
{
    public class CachedCustomerData
    {
        public CachedCustomerData() { }

        public CachedCustomerData(string serializedCustomerData)
        {
            // The timestamp is taken in UTC, so it does not depend on the device's time zone.
            CachedDate = DateTime.UtcNow;
            SerializedCustomerData = serializedCustomerData;
        }

        public DateTime CachedDate { get; set; }
        public string SerializedCustomerData { get; set; }
    }
}
