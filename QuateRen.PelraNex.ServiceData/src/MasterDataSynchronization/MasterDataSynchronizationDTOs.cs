namespace QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization
{
  public enum SynchronizationResult
  {
    /// <summary>
    /// Values from 100 upward are failures; 1 and 2 both mean the data is in sync.
    /// </summary>
    Synchronized = 1,
    AlreadySynchronized = 2,
    DataCollision = 100,
    Failure = 101,
    MissingCompanySynchronizationRequest = 102,
    MissingDriverSynchronizationRequest = 103,
    MissingCompanyData = 104,
    MissingDriverData = 105,
    MissingTaxiDrivingLicenceNumber = 106,
    MissingCompanyId = 107,
    /// <summary>
    /// Invalid update value: different driver id within company context, multiple driver updates, invalid company data variables on driver update request
    /// </summary>
    InvalidUpdateValue = 108
  }

  public enum DriverUpdateResult
  {
    /// <summary>
    /// Result of updating a synchronized driver.
    /// </summary>
    Success = 1,
    DriverDeleted = 2,
    DriverInactive = 3
  }

  public enum CompanyState
  {
    /// <summary>
    /// Lifecycle of a synchronized company.
    /// </summary>
    Active = 1,
    Inactive = 2,
    Deleted = 3
  }

  public enum CompanyUpdateResult
  {
    /// <summary>
    /// Result of updating a synchronized company.
    /// </summary>
    Success = 1,
    CompanyDeleted = 2
  }
}
