namespace QuateRen.PelraNex.Mobile.Common.Exceptions
{
  /// <summary>
  /// Exception, amely jelzi, hogy egy webes végpont hívása során kapott response egyik property értéke null volt.
  /// </summary>
  public class ApiResponsePropertyValueExceptedException : Exception
  {
    /// <summary>
    /// Az <see cref="ApiResponsePropertyValueExceptedException"/> használatával adható meg, hogy egy webes végpont hívásakor kapott válaszból melyik property volt null.
    /// </summary>
    /// <param name="propertyName">A null értékű property neve.</param>
    public ApiResponsePropertyValueExceptedException(string propertyName) : base($"Az API hívása után a válasz értékkel rendelkezett, de a válaszüzenetben található '{propertyName}' tulajdonság null értékkel rendelkezett.") { }
  }
}
