/*
 * Records when a financial operation was started and under which user name, using settable
 * properties plus an empty and a two-value constructor.
 */
using System;


namespace QuateRen.PelraNex.ServiceData.DTOs.OfflinePayment
{
    public class FinancialOperationInitiation
    {
        public FinancialOperationInitiation()
        {
        }
        /// <summary>
        /// This constructor stores both values as given, and the DateTime keeps whatever Kind the
        /// caller passed.
        /// </summary>
        public FinancialOperationInitiation(
            DateTime initiationTime,
            string userName)
        {
            this.InitiationTime = initiationTime;
            this.UserName = userName;
        }
        public DateTime InitiationTime
        {
            get;
            set;
        }
        public string UserName
        {
            get;
            set;
        }
    }
}
