namespace QuateRen.PelraNex.ServiceData.DTOs.OfflinePayment.B2B 
{
  /// <summary>
  /// Offline B2B fizetés művelet eredménye.
  /// </summary>
  public enum SendOfflineB2BRideResult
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
    /// Az alapul szolgáló fizetési mód (kártya kódja) ismeretlen vagy érvénytelen.
    /// </summary>
    PaymentFailure,
    /// <summary>
    /// A fuvarnak megfelelő partnerhez nincs hozzárendelve bizonylat iratda azonosító.
    /// </summary>
    CostCenterUnavailableForAsset,
    /// <summary>
    /// A fuvarnak megfelelő bizonylat iratda érvényessé nyilvánítása sikertelen.
    /// </summary>
    CostCenterValidationFailed,
    /// <summary>
    /// A mentéshez szükséges bizonylat iratda azonosító bekérése.
    /// </summary>
    CostCenterRequired,
    /// <summary>
    /// Váratlan belső rendszerhiba. Ez nem fogadható el 'végleges' állapotként.
    /// </summary>
    FatalError = 99
  }
}
