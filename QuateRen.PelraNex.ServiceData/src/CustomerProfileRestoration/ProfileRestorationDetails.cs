/*
 * Plain holder pairing a customer id with a user name and password.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerProfileRestoration
{
    public class ProfileRestorationDetails
    {

        public long CustomerId { set; get; }
        public string UserName { set; get; }
        public string Password { set; get; }
    }
}
