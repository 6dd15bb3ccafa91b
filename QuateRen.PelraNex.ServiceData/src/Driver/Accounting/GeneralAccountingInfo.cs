/*
 * Holds one general accounting line item: description, gross amount, quantity, unit, currency and
 * creation date.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Accounting
{
    public class GeneralAccountingInfo
    {
        public string Description { get; set; }
        public double GrossAmount { get; set; }
        /// <summary>
        /// Nullable, so a line can carry a gross amount with no unit price.
        /// </summary>
        public double? UnitPrice { get; set; }
        public string Currency { get; set; }
        public string UnitName { get; set; }
        public double Quantity { get; set; }
        public DateTime CreationDate { get; set; }
    }
}
