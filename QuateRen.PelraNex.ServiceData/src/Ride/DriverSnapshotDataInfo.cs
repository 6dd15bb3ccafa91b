using QuateRen.PelraNex.Data.Common.DriverLiveState;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride
{
    /// <summary>
    /// Egy út rendelésekor talált taxisok adatai
    /// </summary>
    public class DriverSnapshotDataInfo
    {
        /// <summary>
        /// Taxi Id-je
        /// </summary>
        public long DriverId { get; set; }

        /// <summary>
        /// Taxi URH száma
        /// </summary>
        public string DriverUrh { get; set; }

        /// <summary>
        /// Taxi E-mail címe
        /// </summary>
        public string DriverEmailAddress { get; set; }

        /// <summary>
        /// Taxi utolsó GPS pozíciójának szélességi koordinátája
        /// </summary>
        public double GPSLatitude { get; set; }

        /// <summary>
        /// Taxi utolsó GPS pozíciójának hosszúsági koordinátája
        /// </summary>
        public double GPSLongitude { get; set; }

        /// <summary>
        /// Taxi haladási iránya
        /// </summary>
        public double Bearing { get; set; }

        /// <summary>
        /// Taxi restricted
        /// </summary>
        public bool IsRestricted { get; set; }

        /// <summary>
        /// Taxi és a felvételi hely távolsága méterben
        /// </summary>
        public double DistanceInMeter { get; set; }

        /// <summary>
        /// Taxi és a felvételi hely távolsága másodpercben
        /// </summary>
		public double? DistanceInSecond { get; set; }

        /// <summary>
        /// Fuvarelfogadási sugár méterben
        /// </summary>
        public int RideAcceptRadiusInMeter { get; set; }

        /// <summary>
        /// Geokódolt-e a taxis utolsó GPS pozíciója
        /// </summary>
        public bool IsGeocoded { get; set; }

        /// <summary>
        /// A taxi helye a sorrendben
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// A taxi összevont üzemének azonosítója
        /// </summary>
        public long DriverBrandId { get; set; }

        /// <summary>
        /// A taxi képességeinek azonosítói, vesszővel elválasztott karakterláncként
        /// </summary>
        public string DriverAbilityIds { get; set; }

        /// <summary>
        /// A taxi képességeinek listája
        /// </summary>
        public List<string> DriverAbilities { get; set; }

        /// <summary>
        /// The driver's live state at the moment of the snapshot.
        /// </summary>
        public DriverLiveState DriverLiveState { get; set; }
    }
}
