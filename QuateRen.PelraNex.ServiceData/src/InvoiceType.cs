namespace QuateRen.PelraNex.ServiceData.DTOs
{
	/// <summary>
	/// Sztornó; Helyesbítő számla
	/// </summary>
  public enum InvoiceType
  {
    /// <summary>
    /// Proforma is not a final invoice; Correction and Storno amend or cancel an earlier one.
    /// </summary>
    Normal = 1,
    Correction = 2,
    Storno = 3,
    Proforma = 4
  }
}
