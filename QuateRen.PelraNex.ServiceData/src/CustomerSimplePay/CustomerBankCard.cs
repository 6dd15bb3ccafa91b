/*
 * Bank card entry with an identifier, two name fields and a flag marking the primary card.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerSimplePay
{
    public class CustomerBankCard
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public bool PrimaryCard { get; set; }

        public string CardName { get; set; }
    }
}
