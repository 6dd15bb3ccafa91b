using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Tariff
{
    /// <summary>
    /// A penalty set is tied to one TaxiBrandId and ServiceAreaId. DayOfWeek, StartHour and the
    /// date bounds are nullable, so any of them may be left unset.
    /// </summary>
    public class PenaltySetInfo
    {
        public long PenaltySetId { get; set; }
        public double RideRefusalPenalty { get; set; } // Sofőr elutasítási díja
        public double RideDeclinePenalty { get; set; } // Sofőr útlemondási díja
        public double CustomerVoucherAmountAfterDecline { get; set; } // Adható kedvezményutalvány összeg
        public int CustomerVoucherValidDaysAfterDecline { get; set; } // Adható kedvezményutalvány érvényessége napokban
        public int CustomerVoucherCountAfterDecline { get; set; } // Utasnak elutasítás esetén adható utalvány darabszáma

        public double DriverLatePenalty { get; set; } // Sofőr késésének büntetése
        public double CustomerDeclinePenalty { get; set; } // Utas utlemondási díja
        public double DriverCompensationAfterDecline { get; set; } // Sofőr kapott utlemondási díj

        /// <summary>
        /// An int rather than System.DayOfWeek, so its numbering is not checked by the type.
        /// </summary>
        public int? DayOfWeek { get; set; }
        public int? StartHour { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }

        public long TaxiBrandId { get; set; }
        public long ServiceAreaId { get; set; }
    }
}
