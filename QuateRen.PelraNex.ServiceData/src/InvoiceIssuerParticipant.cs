/*
 * Invoice issuer: Brand 1 or Driver 2, matching the first two members of
 * InvoiceRecipientParticipant.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public enum InvoiceIssuerParticipant
  {
    Brand = 1,
    Driver = 2
  }
}
