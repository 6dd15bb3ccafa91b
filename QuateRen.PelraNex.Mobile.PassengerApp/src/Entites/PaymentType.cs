/*
 * Payment method codes, with explicit values starting at 1.
 */
namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites
{
    public enum PaymentType
    {
        Cash = 1,
        BankCard = 2
    }
}
