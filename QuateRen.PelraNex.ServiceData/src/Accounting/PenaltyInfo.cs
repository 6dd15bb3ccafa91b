
/*
 * One penalty row: an amount, an ethical matrix type, a customs tariff number and a free-text
 * note.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Accounting
{
    public class PenaltyInfo
    {
        public double Amount { get; set; }
        public EthicalMatrixType EthicalMatrixType { get; set; }
        public string CustomsTariffNumber { get; set; }
        public string Note { get; set; }
    }
}
