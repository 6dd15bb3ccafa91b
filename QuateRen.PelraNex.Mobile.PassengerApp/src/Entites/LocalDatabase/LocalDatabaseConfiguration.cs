/*
 * Describes one row of a local SQLite table that keeps passenger-app state between sessions. It
 * holds the last pickup and drop points, passenger contact details, pending dialog and ride-type
 * choices, trip-note and emergency-contact inputs, and flags for which screens and UI elements to
 * show.
 */
using DigiTaxi.Mobile.PassengerApp.Services;
using SQLite;
using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase
{
    [Table("LocalDatabaseConfiguration")]
    public class LocalDatabaseConfiguration : IDBEntity
    {
        /// <summary>
        /// sqlite-net creates row objects through a public parameterless constructor when it reads
        /// the table.
        /// </summary>
        public LocalDatabaseConfiguration()             
        {
        }
        /// <summary>
        /// SQLite assigns the key on insert, so a new instance leaves it at zero until it is saved.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public decimal LastPickupLatitude { get; set; }
        public decimal LastPickupLongitude { get; set; }
        public decimal LastDropLatitude { get; set; }
        public decimal LastDropLongitude { get; set; }
        public string? LastPickupDescription { get; set; }
        public string? LastDropoffDescription { get; set; }
        /// <summary>
        /// A newly created row starts with the default taxi icon on until false is stored.
        /// </summary>
        public bool ShowDefaultTaxiIcon { get; set; } = true;
        public bool ShowProvideFeedbackPage { get; set; }
        public string? LastPassengerName { get; set; }
        public string? LastPassengerMobileNumber { get; set; }
        /// <summary>
        /// Dialog and ride-type selections start at their None member until a value is set.
        /// </summary>
        public DialogBoxContentEnum DialogBoxContentToCheck { get; set; } = DialogBoxContentEnum.None;
        public bool GenerateDummyTrips { get; set; }
        public RideTypeSelection RideTypeContentSelection { get; set; } = RideTypeSelection.None;
        public string TripNotesTextValue { get; set; }
        public string CallComments { get; set; }
        public string ArrivalContactPerson { get; set; }
        public string ArrivalContactPersonMobile { get; set; }
        /// <summary>
        /// Emergency contact lists start as empty strings rather than null.
        /// </summary>
        public string CommaSeparatedListOfEmergencyContactPersons { get; set; } = "";
        public string PreselectedEmergencyContactPersonCSV { get; set; } = "";
        public int? SelectedTransportModeType { get; set; }
        public bool ShowEnterTripNotesContent { get; set; }
        public bool IsCallBookingRequested { get; set; }
        public bool IsTripNotesRequested { get; set; }
        public bool IsContactEmergencyPersonRequested { get; set; }
        public bool ShowChatBubble { get; set; }
        public int? LastTripId { get; set; }
        public string? DropLocationDescription { get; set; }
    }
}
