/*
 * Holds an open company debit and driver debit in one currency, optionally tied to a service area;
 * both constructors reject a null, empty or whitespace currency, and only the second also requires
 * a service area name.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Resignation
{
    public class UnaccountedFinancialItemInfo
    {
        /// <summary>
        /// Settable after construction, so the constructor checks do not cover later assignments to
        /// any property.
        /// </summary>
        public string ServiceAreaName { get; set; }
        public double CompanyDebit { get; set; }
        public double DriverDebit { get; set; }
        public string Currency { get; set; }

        /// <summary>
        /// Leaves ServiceAreaName null; the debits are taken as given, including zero or negative
        /// values.
        /// </summary>
        public UnaccountedFinancialItemInfo(double companyDebit, double driverDebit, string currency)
        {
            if (string.IsNullOrWhiteSpace(currency))
            {
                throw new ArgumentException($"{nameof(currency)} cannot be an empty string or whitespace.", nameof(currency));
            }
            CompanyDebit = companyDebit;
            DriverDebit = driverDebit;
            Currency = currency;
        }

        public UnaccountedFinancialItemInfo(string serviceAreaName, double companyDebit, double driverDebit,
            string currency)
        {
            if (string.IsNullOrWhiteSpace(currency))
            {
                throw new ArgumentException($"{nameof(currency)} cannot be an empty string or whitespace.", nameof(currency));
            }
            // Checked after currency, so when both are blank the exception names currency.
            if (string.IsNullOrWhiteSpace(serviceAreaName))
            {
                throw new ArgumentException($"{nameof(serviceAreaName)} cannot be an empty string or whitespace.", nameof(serviceAreaName));
            }
            ServiceAreaName = serviceAreaName;
            CompanyDebit = companyDebit;
            DriverDebit = driverDebit;
            Currency = currency;
        }
    }
}
