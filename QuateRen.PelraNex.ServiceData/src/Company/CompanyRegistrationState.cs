/*
 * Company registration states in order, from application through contract to termination; several
 * caption keys differ from their member names.
 */
using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.Company
{
  [Caption("CompanyRegistrationState_Caption")]
  [GenerateCaption]
  [EnumJavaScriptSource]
  public enum CompanyRegistrationState
  {
    [Caption("Applied")]
    Applied = 1,   
    /// <summary>
    /// The caption key differs from the member name Confirmed.
    /// </summary>
    [Caption("CommaniesDataSent")]
    Confirmed = 2, 
    [Caption("RegistrationDetailsSubmitted")]
    RegistrationDetails = 3,
    [Caption("ApprovedByPelranexAdmins.WaitingForSignedContract")]
    RegistrationApproved = 4, 
    [Caption("Contracted")]
    Contracted = 5, 
    [Caption("ContractTerminatedWaitingForTamperingRegistrationsEnd")]
    ContractTerminated = 7,
    [Caption("RelationTerminated")]
    RelationTerminated = 8
  }
}
