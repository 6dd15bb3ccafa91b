/*
 * Exception whose Hungarian message names the HTTP method, endpoint, expected response type and
 * sent request type for a call whose expected response was null.
 */
namespace QuateRen.PelraNex.Mobile.Common.Exceptions
{
  public class HttpCommunicationNullResponseException : Exception
  {
    public HttpCommunicationNullResponseException(string httpMethod, string apiEndPoint, string requestType, string responseType) : base($"A(z) '{apiEndPoint}' végpontra küldött HTTP {httpMethod} művelet végrehajtása során a válaszban várt '{responseType}' típus null értékkel rendelkezett. A kiküldött request típusa: '{requestType}'")
    {
    }
  }
}
