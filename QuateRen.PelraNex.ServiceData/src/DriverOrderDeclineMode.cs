/*
 * Active or passive decline mode, marked Obsolete, so any use raises a build warning.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs
{
  #region DriverOrderDeclineMode

  [Obsolete("Nincs rá szükség a fuvar elutasításának megadásakor és a válaszüzenetbe sem kell hogy bekerüljön.")]
  public enum DriverOrderDeclineMode
  {
    Active = 1,
    Passive = 2,
  }

  #endregion DriverOrderDeclineMode
}
