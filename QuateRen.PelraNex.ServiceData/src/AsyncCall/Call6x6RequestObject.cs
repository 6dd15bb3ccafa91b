/*
 * Serializable container for an asynchronous call, with one property for each kind of payload. The
 * kinds are ride decline, refusal and rating history, VoIP and incoming calls, driver logout, and
 * passenger debt. The rest are receipt or invoice choice, an interrupted dispatcher call, refusal
 * without penalty, a payment type change and a driver distance call.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Call6x6;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    /// <summary>
    /// Aszinkron híváshoz szükséges adatstruktúra.
    /// </summary>
    [Serializable]
    public class Call6x6RequestObject
    {
        /// <summary>
        /// Every payload is a reference that defaults to null, and nothing here limits how many are
        /// set, so consumers must check which ones are filled.
        /// </summary>
        public RideDeclineHistoryData RideDeclineHistoryData { get; set; }

        public RideRefusedHistoryData RideRefusedHistoryData { get; set; }

        public VoipCallData VoipCallData { get; set; }

        public DriverLogoutData DriverLogoutData { get; set; }
        
        public PassengerInDebtHistoryData PassengerInDebtHistoryData { get; set; }

        public CustomerReceiptOrInvoiceChoiceData CustomerReceiptOrInvoiceChoiceData { get; set; }

        public DispatcherCallInterruptedData DispatcherCallInterruptedData { get; set; }

        public IncomingCallData IncomingCallData { get; set; }

        public RideRatingHistoryData RideRatingHistoryData { get; set; }

        public NoPenaltyForRideRefusalHistoryData NoPenaltyForRideRefusalHistoryData { get; set; }

        public RidePaymentTypeChangedFromSimplepayToCashHistoryData RidePaymentTypeChangedFromSimplepayToCashHistoryData { get; set; }

        public CustomerGotDriverDistanceCallHistoryData CustomerGotDriverDistanceCallHistoryData { get; set; }
    }
}
