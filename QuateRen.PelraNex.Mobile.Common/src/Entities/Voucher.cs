/*
 * Voucher with a name, amount, expiry and selection state, plus display strings for the amount and
 * the expiry.
 */
using System;

namespace QuateRen.PelraNex.Mobile.Common.Entities
{
    public class Voucher 
    {
		public Voucher()
		{
			//No Default implementation
		}
		public string Name { get; set; }
        public double Amount { get; set; }
        public DateTime ExpDate { get; set; }
        /// <summary>
        /// Appends Ft to the amount formatted with the current culture, so 1500 gives "1500 Ft".
        /// </summary>
        public string AmountString
        {
            get
            {
                return Amount + " Ft";
            }
        }

        public Boolean IsSelected { get; set; }
        public string ExpDateString
        {
            get
            {
                // Shows year, month and day, each followed by a dot, with spaces between them.
                return this.ExpDate.ToString("yyyy. MM. dd.") ?? "";
            }
        }
        public int? LocalVoucherID { get; set; }
    }
}
