/*
 * Invoice recipients 1 to 4; Brand and Driver share their numbers with InvoiceIssuerParticipant.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public enum InvoiceRecipientParticipant
  {
    Brand = 1,
    Driver = 2,
    Customer = 3,
    Partner = 4
  }
}
