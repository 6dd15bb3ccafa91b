/*
 * Bank card entry extended with a flag for enough balance to debit.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerSimplePay
{
    public class DebitedCustomerBankCard : CustomerBankCard
    {
        public bool HasBalanceForDebit { get; set; }
    }
}
