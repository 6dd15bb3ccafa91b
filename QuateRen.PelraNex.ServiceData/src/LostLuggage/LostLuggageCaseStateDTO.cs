/*
 * One open state and three closing outcomes for a lost luggage case.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.LostLuggage
{
  public enum LostLuggageCaseStateDTO
  {
    Open = 1,
    ClosedSuccessfullyByDriver = 2,
    ClosedSuccessfullyByCustomer = 3,
    ClosedLuggageNotFound = 4,
  }
}
