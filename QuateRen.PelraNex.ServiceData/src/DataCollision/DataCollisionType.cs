/*
 * Flag set of data collisions; the values are powers of two, so EmailCollision combined with
 * TaxiLicenseNumberCollision is 2 | 8 = 10.
 */
using System;
using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.DataCollision
{
  [GenerateCaption]
  [Flags]
  public enum DataCollisionType
  {
    NoCollision = 1,
    EmailCollision = 2,
    CorporateTaxNumberCollision = 4,
    TaxiLicenseNumberCollision = 8,
    DriverUrhCollision = 16
  }
}
