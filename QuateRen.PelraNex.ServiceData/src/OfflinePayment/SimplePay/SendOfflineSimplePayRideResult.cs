namespace QuateRen.PelraNex.ServiceData.DTOs.OfflinePayment.SimplePay
{
  /// <summary>
  /// Offline SimplePay fizetés művelet eredménye.
  /// </summary>
  public enum SendOfflineSimplePayRideResult
  {
    /// <summary>
    /// Sikeres végrehajtás.
    /// </summary>
    Successful = 1,
    /// <summary>
    /// Nem talált a rendszer fuvart a kért azonosító alapján.
    /// </summary>
    NoRideFound = 2,
    /// <summary>
    /// Befejezetlen pénzügyi művelet.
    /// </summary>
    UnfinishedFinancialOperation,
   /// <summary>
    /// A kártyával igénylő vezető nem volt tagja a cégnek a fuvar időpontjában.
    /// </summary>
    DriverDoesNotBelongToCompanyAtGivenTime,
    /// <summary>
    /// A stornó kérelem nem 'technical' demarkációval lett korábban lekérve a fizetési szerveztől. 
    /// Nem támogatott.
    /// </summary>
    OnlyTechnicalStornoSupported,
    /// <summary>
    /// Váratlan belső rendszerhiba. Ez nem fogadható el 'végleges' állapotként.
    /// </summary>
    FatalError = 99
  }
}
