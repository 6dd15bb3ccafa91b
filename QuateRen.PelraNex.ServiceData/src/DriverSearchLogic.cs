using System.Linq;

namespace QuateRen.PelraNex.ServiceData.DTOs
{
  /// <summary>
  /// TimeBasedWithTraffic combines the database band search of TimeBased with a Google time query;
  /// DistanceBased queries Google by distance.
  /// </summary>
  public enum DriverSearchLogic
  {
    /// <summary>
    /// Drivers are found from the database by a coordenate band that is mapped to a circle
    /// </summary>
    TimeBased = 1,
    /// <summary>
    /// Drivers are found from Google API using the distance between driver and rider
    /// </summary>
    DistanceBased = 2,
    /// <summary>
    /// Drivers are found from the database by a coordenate band that is mapped to a circle and from Google API using the time between driver and rider
    /// </summary>
    TimeBasedWithTraffic = 3
  }
}
