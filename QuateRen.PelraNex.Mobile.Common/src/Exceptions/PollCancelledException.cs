namespace QuateRen.PelraNex.Mobile.Common.Exceptions
{
  /// <summary>
  /// Exception, amely jelzi a hívó kódnak, hogy a lekérdezés (poll) meg lett szakítva.
  /// </summary>
  public class PollCancelledException : Exception
  {
    /// <summary>
    /// Derives from Exception, not from OperationCanceledException, so handlers that catch only the
    /// latter do not catch it.
    /// </summary>
    public PollCancelledException(string message) : base(message) { }
  }
}
