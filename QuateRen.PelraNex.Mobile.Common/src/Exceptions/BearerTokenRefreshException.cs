/*
 * Exception with the three standard constructors: none, a message, or a message with the causing
 * inner exception.
 */
namespace QuateRen.PelraNex.Mobile.Common.Exceptions
{
  public class BearerTokenRefreshException : Exception
  {
    public BearerTokenRefreshException()
    {
    }

    public BearerTokenRefreshException(string message)
        : base(message)
    {
    }

    public BearerTokenRefreshException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
  }
}
