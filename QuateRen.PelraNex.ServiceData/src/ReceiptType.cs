namespace QuateRen.PelraNex.ServiceData.DTOs
{
  /// <summary>
  /// A nyugta típusa.
  /// </summary>
  public enum ReceiptType
  {
    /// <summary>
    /// Normál nyugta.
    /// </summary>
    Normal = 1,

    /// <summary>
    /// Helyesbítő nyugta.
    /// </summary>
    Correction = 2,

    /// <summary>
    /// Sztornó nyugta.
    /// </summary>
    Storno = 3
  }
}
