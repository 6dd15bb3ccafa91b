/*
 * List of bank cards plus AnyBankCard, a flag set on its own and not computed from the list.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerSimplePay
{
    public class GetCustomerBankCardResponse : ResponseBase
    {
        public List<CustomerBankCard> BankCards { get; set; }

        public bool AnyBankCard { get; set; }
    }
}
