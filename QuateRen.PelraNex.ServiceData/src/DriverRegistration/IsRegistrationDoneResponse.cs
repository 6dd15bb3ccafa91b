namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
  /// <summary>
  /// Arról ad visszajelzést, hogy egy vezetőnek milyen lépései vannak még a regisztráció készültségi fokához
  /// </summary>
  public enum IsRegistrationDoneResponse
  {
    /// <summary>
    /// A regisztráció teljesen kész
    /// </summary>
    Done = 1,
    /// <summary>
    /// Az a válasz, hogy még valamit be kell fejezni a regisztráció állapotánál
    /// </summary>
    UnfinishedRegistrationState = 2,
    /// <summary>
    /// Csak abban az esetben ha a vezető  nem rendelkezik szolgáltatási terület regisztrációval
    /// </summary>
    MissingAcceptedServiceArea = 3
  }
}
