namespace QuateRen.PelraNex.Mobile.Common.Exceptions
{
  /// <summary>
  /// Jelzi, hogy a megadott típusú dialog wrapper már fel lett használva egy dialog megjelenítésére.
  /// </summary>
  public class DialogWrapperAlreadyUsedException : Exception
  {
    /// <summary>
    /// The message names the wrapper type and the Guid of the dialog it has already shown.
    /// </summary>
    public DialogWrapperAlreadyUsedException(string dialogWrapperType, System.Guid identifier) : base($"The {dialogWrapperType} has been already used to display the '{identifier}' dialog.") { }
  }
}
