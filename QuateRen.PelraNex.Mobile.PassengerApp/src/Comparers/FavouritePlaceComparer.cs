/*
 * Orders favourite place types by a fixed rank: Home above Work above Other, with any value
 * outside these three ranked lowest. Compare maps both arguments to ranks through
 * GetComparedValue, and when x ranks below y it takes its negative result from GetLessValue.
 * Otherwise it returns zero for equal ranks, or else x's own rank, which is then positive. In an
 * ascending sort, Home therefore ends up last. Any value outside the three is logged at info level
 * each time it is ranked.
 */
using System;
using System.Collections.Generic;
using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;
using QuateRen.PelraNex.Mobile.Common.Logging;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Comparers
{
    /// <summary>
    /// The favourite place type comparer which offers stable (non random) ordering for faverouite place types.
    /// </summary>
    public class FavouritePlaceComparer : Comparer<FavouritePlaceType>
    {
        private const int Equal = 0;
        /// <summary>
        /// Home takes the largest int, so no other rank can exceed it, and Work sits one below it.
        /// </summary>
        private const int Home = int.MaxValue;
        private const int Work = Home - 1;
        private const int Other = 1;
        /// <summary>
        /// LessWork works out to -1 (1 - 2). It and LessOther are used only as the negative results
        /// returned when Work or Other is the smaller side.
        /// </summary>
        private const int LessWork = Other - 2;
        private const int LessOther = -100;
        private const int Lowest = int.MinValue;

        /// <inheritdoc />
        public override int Compare(FavouritePlaceType x, FavouritePlaceType y)
        {
            // Example: Compare(Work, Home) sees Work rank below Home and returns LessWork, -1.
            // Compare(Home, Work) falls through and returns Home's rank, int.MaxValue.
            if (GetComparedValue(x) < GetComparedValue(y))
                return GetLessValue(x);

            return GetComparedValue(x) == GetComparedValue(y) ? Equal : GetComparedValue(x);
        }

        private int GetComparedValue(FavouritePlaceType placeType)
        {
            switch (placeType)
            {
                case FavouritePlaceType.Home:
                    return Home;
                case FavouritePlaceType.Work:
                    return Work;
                case FavouritePlaceType.Other:
                    return Other;
            }

            MobileLogger.Instance.LogInfo(
                $"{nameof(FavouritePlaceComparer)} at {nameof(GetComparedValue)}: The {nameof(placeType)}={placeType} value " +
                $"is not a valid value of type={typeof(FavouritePlaceType)}.");
            return Lowest;
        }

        private int GetLessValue(FavouritePlaceType placeType)
        {
            switch (placeType)
            {
                case FavouritePlaceType.Home:
                    // Compare only calls this when x ranks below y, and Home never does.
                    throw new ArgumentException("Home is the max value it can not be less than any other value.",
                        nameof(placeType));
                case FavouritePlaceType.Work:
                    return LessWork;
                case FavouritePlaceType.Other:
                    return LessOther;
            }

            MobileLogger.Instance.LogInfo(
                $"{nameof(FavouritePlaceComparer)} at {nameof(GetLessValue)}: The {nameof(placeType)}={placeType} value " +
                $"is not a valid value of type={typeof(FavouritePlaceType)}.");
            return Lowest;
        }
    }
}
