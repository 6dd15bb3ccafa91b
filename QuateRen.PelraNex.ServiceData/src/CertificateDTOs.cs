/*
 * Certificate image side, front or back, and the five certificate kinds, both numbered from 1.
 */
using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public enum CertificateImageType 
  {
    Front = 1, Back = 2
  }
  public enum CertificateType
  {
    IdCard = 1,
    DrivingLicence = 2,
    HomeAddressCard = 3,
    TaxiDrivingLicence = 4,
    CarRegistrationBook = 5,
  }
}
