/*
 * Translates values between the app's own enums and the service DTO enums, one direction per
 * method, each through a switch that returns the matching member. Every method throws
 * NotSupportedException for a value that has no case, and the message names the value. So a member
 * added to either side needs a new case here, or callers fail at run time. The two favourite-place
 * methods are exact inverses, so mapping a value one way and back returns the value it started
 * with.
 */
using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;
using static QuateRen.PelraNex.Mobile.PassengerApp.Entites.PassengerAppEnumValues;
using QuateRen.PelraNex.ServiceData.DTOs;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using Microsoft.Maui.Controls.Maps;
using System;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites
{
    public static class EnumMapper
    {

        /// <summary>
        /// Card maps to BankCard. Any other payment mode throws.
        /// </summary>
        public static ServiceData.DTOs.Common.PaymentType MapPaymentModeToPaymentType(PaymentModeType paymentMode)
        {
            // Cash and B2B also have cases, mapping to Cash and B2BPayment. Any other value,
            // including an integer cast to the enum that matches no member, reaches the default
            // branch.
            switch (paymentMode)
            {
                case PaymentModeType.Card:
                    return ServiceData.DTOs.Common.PaymentType.BankCard;

                case PaymentModeType.Cash:
                    return ServiceData.DTOs.Common.PaymentType.Cash;

                case PaymentModeType.B2B:
                    return ServiceData.DTOs.Common.PaymentType.B2BPayment;

                default:
                    // The interpolated message carries both the method name and the offending
                    // value.
                    throw new NotSupportedException($@"The mapping with {nameof(MapPaymentModeToPaymentType)} failed. Unsupported Value of PaymentMode: {paymentMode}");
            }
        }

        /// <summary>
        /// Only Refused and Aborted have a decline mode. Any other ride state throws, so only call
        /// this for those two.
        /// </summary>
        public static OrderDeclineMode MapRideStateToOrderDeclineMode(RideStateDTO rideState)
        {
            // The target names do not follow the source names: Refused becomes Refuse, but Aborted
            // becomes Decline.
            switch (rideState)
            {
                case RideStateDTO.Refused:
                    return OrderDeclineMode.Refuse;

                case RideStateDTO.Aborted:
                    return OrderDeclineMode.Decline;

                default:
                    throw new NotSupportedException($@"Could not map {rideState} to {nameof(OrderDeclineMode)}");
            }
        }

        /// <summary>
        /// PersonalHome and Home are the only names that differ between these two enums. The two
        /// methods must stay in step.
        /// </summary>
        public static FavouritePlaceType MapFavouriteLocationTypeToFavouritePlaceType(FavouriteLocationType favouriteLocatioType)
        {
            // Office becomes Work and General becomes Other, while Home keeps its name. Any change
            // here must be mirrored in the reverse switch below.
            switch (favouriteLocatioType)
            {
                case FavouriteLocationType.Office:
                    return FavouritePlaceType.Work;
                case FavouriteLocationType.Home:
                    return FavouritePlaceType.Home;
                case FavouriteLocationType.General:
                    return FavouritePlaceType.Other;
                default:
                    throw new NotSupportedException($@"Could not map {favouriteLocatioType} to {nameof(FavouritePlaceType)}");
            }
        }
        public static FavouriteLocationType MapFavouritePlaceTypeToFavouriteLocationType(FavouritePlaceType favouritePlaceType)
        {
            // Each case undoes one case of the method above. For example, Work maps to Office and
            // back to Work.
            switch (favouritePlaceType)
            {
                case FavouritePlaceType.Home:
                    return FavouriteLocationType.Home;
                case FavouritePlaceType.Work:
                    return FavouriteLocationType.Office;
                case FavouritePlaceType.Other:
                    return FavouriteLocationType.General;
                default:
                    throw new NotSupportedException($@"Could not map {favouritePlaceType} to {nameof(FavouriteLocationType)}");
            }
        }
    }
}
