/*
 * Who files a complaint: Driver, Customer, or Either, numbered 1 to 3.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public enum ComplaintIssuer
  {
    Driver = 1,
    Customer = 2,
    Either = 3,
  }
}
