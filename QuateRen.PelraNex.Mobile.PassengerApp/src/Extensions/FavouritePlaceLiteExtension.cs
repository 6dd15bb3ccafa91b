/*
 * Converts a locally stored favourite-place row into the UI favourite-address model, rebuilding
 * its flat latitude, longitude and address columns into a nested Address with a GPSCoord and
 * copying the server id, custom name and type.
 */
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase;
using ServiceDataDTOs=QuateRen.PelraNex.ServiceData.DTOs;
using System;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Extensions
{
    public static class FavouritePlaceLiteExtension
    {
        public static UIFavouriteAddress ToUIFavouriteAddress(this FavouritePlaceLite obj)
        {
            // A null row maps to null instead of throwing.
            if (obj != null)
            {
                // The stored numeric Type is cast straight to FavouritePlaceType; a number outside
                // the enum's named members still casts without error.
                return new UIFavouriteAddress()
                {
                    Address = new Address()
                    {
                        Area = obj.Area,
                        City = obj.City,
                        Coordinates = new GPSCoord(obj.Latitude, obj.Longitude),
                        Country = obj.Country,
                        Name = obj.AddressName,
                        ZipCode = obj.ZipCode,
                        Number = obj.Number,
                        Street = obj.Street
                    },
                    ServerId = obj.ServerID,
                    ClientCustomName = obj.ClientCustomName,
                    Type = (Common.Entities.CommonMobileEnumValues.FavouritePlaceType)obj.Type
                };
            }
            return null;
        }
    }
}
