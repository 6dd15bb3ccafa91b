/*
 * Wizard mode and wizard step enums for driver and company registration.
 */
using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs
{
  #region DriverRegistrationWizardMode

  /// <summary>
  /// Defines the modification modes of the registration wizard.
  /// </summary>
  [Caption("DriverRegistrationWizardMode_Caption")]
  [GenerateCaption]
  [EnumJavaScriptSource(true)]
  public enum DriverRegistrationWizardMode
  {
    Registration = 1,
    DataModification = 2
  }

  #endregion DriverRegistrationWizardMode

  #region DriverRegistrationWizardStep

  public enum DriverRegistrationWizardStep
    {
      /// <summary>
      /// InitialStep is 0, so an unset step reads as the initial one.
      /// </summary>
      InitialStep = 0,
      BasicRegistrationDetails = 1,
      PersonalDetails = 2,
      CertificateDetails = 3,
      ServiceAreaDetails = 4,
      BusinessFormSelection = 5,
      EnterpriseDetails = 6,
      EntrepreneurDetails = 7,
      CarDetails = 8,
      DriverAbilities = 9,
      DeclinedRegistration = 99,
      ProfileModification = 100,
      /// <summary>
      /// These are declared after 99 and 100, but the numbers decide the order: Enum.GetValues
      /// lists steps by value, so 10 to 14 come before DeclinedRegistration and
      /// ProfileModification.
      /// </summary>
      BasicCompanyRegistration = 10,
      BasicCompanyRegistrationDetails = 11,
      CompanyRegistratinFinished = 12,
      CompanyRegistrationFinishContinueAsTaxiReg = 13,
      StartWithANewDriverReg = 14
    }

  #endregion DriverRegistrationWizardStep
}
