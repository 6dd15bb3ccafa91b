namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Email
{
	/// <summary>
	/// Outcome of sending an email to a driver.
	/// </summary>
	public enum EmailSendState
  {
    /// <summary>
    /// Sikeres levél küldés
    /// </summary>
    Successful = 1,
		/// <summary>
		/// Sikertelen levél küldés
		/// </summary>
		Failed = 2
	}

}
