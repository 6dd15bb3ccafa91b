/*
 * Driver ordering inside a band: none, oldest ride, best rate or green.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public enum WithinBandDriverOrderLogic {None = 1, OldestRide = 2, BestRate = 3, Green = 4}
}
