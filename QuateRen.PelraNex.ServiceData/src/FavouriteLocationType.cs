namespace QuateRen.PelraNex.ServiceData.DTOs
{
  /// <summary>
  /// Egy customer által felvett kedvenc helyekhez arra hogy melyik milyen funkciót lát el
  /// (ha a general akkor funkció nélküli)
  /// </summary>
  public enum FavouriteLocationType
  {
    /// <summary>
    /// General means a favourite place with no special function.
    /// </summary>
    General = 1,
    Home = 2,
    Office = 3
  }
}
