/*
 * Customer of a cash offline ride, with first name, last name and phone; it has the same shape as
 * the B2B CustomerInfo but is a distinct type.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.OfflinePayment.Cash
{
    public class CustomerInfo
    {
        public CustomerInfo()
        {
        }
        public string FirstName
        {
            get;
            set;
        }
        public string LastName
        {
            get;
            set;
        }
        public string PhoneNumber
        {
            get;
            set;
        }
    }
}
