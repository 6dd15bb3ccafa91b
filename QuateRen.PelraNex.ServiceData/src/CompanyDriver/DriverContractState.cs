using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.CompanyDriver
{
  /// <summary>
  /// A vezetőnek a céggel való kapcsolatának állapotát írja le.
  /// </summary>
  public enum DriverContractState
  {
    /// <summary>
    /// State of a driver's contract with a company, from invitation to closing.
    /// </summary>
    Invited = 1,
    RegisteringToBrand = 2,
    Contracted = 3,
    ContractClosed = 4,
  }
}
