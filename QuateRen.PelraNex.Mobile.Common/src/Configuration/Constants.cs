/*
 * Holds the string keys used to read a push message's data dictionary, and the message type names.
 * The names are taken from PushNotificationType with nameof, so renaming an enum member changes
 * the matching text at compile time.
 */
using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;

namespace QuateRen.PelraNex.Mobile.Common.Configuration
{
    public static class Constants
    {
        /// <summary>
        /// Keys of the push message data dictionary; MessageType holds a PushNotificationType name or number.
        /// </summary>
        public static class PushNotificationConfig
        {
            public const string MessageTypeDataKey = "MessageType";
            public const string RideIdDataKey = "RideId";
            public const string DriverIdDataKey = "DriverId";
            public const string PlateNumberDataKey = "PlateNumber";
            public const string DelayInMinutesDataKey = "DelayInMinutes";
            public const string RateSetChangeIdDataKey = "RateSetChangeId";
            public const string MessageDataKey = "Message";
            public const string RideFeeSharingIdDataKey = "RideFeeSharingId";

            /// <summary>
            /// Each value equals the enum member's name, for example "DriverArrived". A MessageType
            /// that arrives as a number never equals these strings.
            /// </summary>
            public const string DriverArrivedMessageType = nameof(PushNotificationType.DriverArrived);
            public const string DriverIsLateMessageType = nameof(PushNotificationType.DriverIsLate);
            public const string StartRideShareMessageType = nameof(PushNotificationType.StartRideShare);
            public const string RideRatingRequired = nameof(PushNotificationType.RideRatingRequired);
        }
    }
}
