/*
 * Groups one ride's BasicRideInfo with its rating and the ride's related invoice heads, invoices,
 * receipts, SimplePay transactions and refunds, financial transactions, order snapshots, recorded
 * calls and chat messages.
 */
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride
{
    public class DetailedRideInfo
    {
        /// <summary>
        /// No property is initialised here, so each one, including every list, stays null until a
        /// caller assigns it.
        /// </summary>
        public BasicRideInfo BasicRideInfo { get; set; }
        public RideRatingInfo RideRating { get; set; }

        public List<ProformaInvoiceHeadInfo> ProformaInvoiceHeads { get; set; }

        /// <summary>
        /// Driver and customer invoice heads share the InvoiceHeadInfo type, and only the list they
        /// sit in keeps them apart.
        /// </summary>
        public List<InvoiceHeadInfo> DriverInvoiceHeads { get; set; }
        public List<InvoiceHeadInfo> CustomerInvoiceHeads { get; set; }
        public List<InvoiceInfo> DriverInvoices { get; set; }
        public List<InvoiceInfo> CustomerInvoices { get; set; }
        public List<ReceiptHeadInfo> ReceiptHeads { get; set; }
        public List<SimplePayTransactionInfo> SimplePayTransactions { get; set; }
        public List<SimplePayTransactionRefundInfo> SimplePayTransactionRefunds { get; set; }
        public List<RideFinancialTransactionInfo> RideFinancialTransactionInfos { get; set; }
        public List<RideOrderSnapshotInfo> RideOrderSnapshotInfos { get; set; }
        public List<RideRecordedCallInfo> RideRecordedCalls { get; set; }
        public List<SignalRChatMessageInfo> RideChatMessages { get; set; }
    }
}
