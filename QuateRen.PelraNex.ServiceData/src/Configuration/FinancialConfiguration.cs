/*
 * Financial settings. Three voucher kinds (new user, invited user, inviter) each get an amount, a
 * number of valid days and a count. Ride and accounting deviation limits follow. Amounts are
 * doubles, and day and count fields are integers.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Configuration {

    public class FinancialConfiguration {

        public double NewUserVoucherAmount { get; set; }

        public int NewUserVoucherValidDays { get; set; }

        public int NewUserVoucherCount { get; set; }

        public double UserInvitedVoucherAmount { get; set; }

        public int UserInvitedVoucherValidDays { get; set; }

        public int UserInvitedVoucherCount { get; set; }

        public double InviterVoucherAmount { get; set; }

        public int InviterVoucherValidDays { get; set; }

        public int InviterVoucherCount { get; set; }

        public double LargeAmountRide {get; set; }
        
        public int AcceptableDeviationFromAverage { get; set; }
        
        public int AcceptableDeviationFromPreviousAccounting { get; set; }
    }
}
