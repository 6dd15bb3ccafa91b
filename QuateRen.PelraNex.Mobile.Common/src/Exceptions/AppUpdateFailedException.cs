namespace QuateRen.PelraNex.Mobile.Common.Exceptions
{
  /// <summary>
  /// Represents errors that occur during application update.
  /// </summary>
  public class AppUpdateFailedException : Exception
  {
    /// <summary>
    /// The only constructor takes the underlying failure as InnerException.
    /// </summary>
    public AppUpdateFailedException(string message, Exception innerException) : base(message, innerException)
    { }
  }
}
