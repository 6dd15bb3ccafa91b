/*
 * Customer of a B2B offline ride, with first and last name and phone number; it has the same shape
 * as the cash CustomerInfo but is a distinct type.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.OfflinePayment.B2B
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
