namespace QuateRen.PelraNex.ServiceData.DTOs.OfflinePayment.Cash
{
  /// <summary>
  /// Offline felvitt készpénzes fizetéssel rendelkező elszámolatlan fuvar elszámolási eredménye.
  /// </summary>
  public enum SendOfflineCashRideResult
  {
    /// <summary>
    /// Sikeres számolás - készpénzes, bankkártyával fizetett, céges fuvarrendelői kezdeti elszámolás.
    /// </summary>
    Successful = 1,
    /// <summary>
    /// Nem kell a számlákat és adatokat törölni, számlázni, pénzmozgatni olyan fuvarnál ahol bankkártyával fizetett a customer, rögötn azzal elszámolta a rendszer.
    /// </summary>
    InvoiceCorrectionNotNeeded = 2,
    /// <summary>
    /// Nem talált a rendszer fuvart a kért azonosító alapján.
    /// </summary>
    NoRideFound = 3,
    /// <summary>
    /// Befejezetlen pénzügyi művelet.
    /// </summary>
    UnfinishedFinancialOperation,
    /// <summary>
    /// Nem a fuvarhoz tartozó céghez, nem abba a szakaszba dolgozott be a vezető.
    /// </summary>
    DriverDoesNotBelongToCompanyAtGivenTime,
    /// <summary>
    /// Váratlan belső rendszerhiba. Ez nem fogadható el 'végleges' állapotként.
    /// </summary>
    FatalError = 99
  }
}
