using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
  /// <summary>
  /// Represents the driver's registration's accomplishment
  /// </summary>
  [Caption("DriverRegistrationState_Caption")]
  [GenerateCaption]
  [EnumJavaScriptSource(true)]
  public enum DriverRegistrationState
  {
    Initial = 1,
    ConfirmCodeOK = 2,
    WizardFinished = 3,
    RegDataValid = 4,
    /// <summary>
    /// RegDataValidWithContract is 44 and sits between 4 and 5, so ordering by value does not
    /// follow registration progress.
    /// </summary>
    RegDataValidWithContract = 44,
    TaxiToolsAccepted = 5,
    ToolImagesUploaded = 6,
    RegistrationDone = 7, //when administrator accepted registration
    UnderResignation = 8,
    /// <summary>
    /// Terminal negative states use high values so the normal flow stays numbered from 1 upward.
    /// </summary>
    RegistrationBanned = 98,
    RegDataInvalid = 99,
    NotRegistered = 100 //if the driver is still not registered (is being included)

  }
}
