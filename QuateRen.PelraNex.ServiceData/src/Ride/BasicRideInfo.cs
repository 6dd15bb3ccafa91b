using System;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride
{
    /// <summary>
    /// Egy út legfontosabb adatait foglalja össze, az utas és a taxis adataival együtt.
    /// </summary>
    public class BasicRideInfo
    {
        /// <summary>
        /// The brand that owns the ride.
        /// </summary>
        public long TaxiBrandId { get; set; }

        /// <summary>
        /// Az út egyedi azonosítója
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Az út sorszáma
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Az út azonosítója a diszpécser rendszerben
        /// </summary>
        public int? DispatcherId { get; set; }

        /// <summary>
        /// Az út jelenlegi státusza
        /// </summary>
        public RideStateDTO RideState { get; set; }

        /// <summary>
        /// Az út bruttó végösszege.
        /// </summary>
        public double? TotalSum { get; set; }

        /// <summary>
        /// Az út indulási helyszíne
        /// </summary>
        public string AddressFrom { get; set; }

        /// <summary>
        /// Az út indulási helyszíne GPS szélességi koordinátája
        /// </summary>
        public double AddressFromGPSLatitude { get; set; }

        /// <summary>
        /// Az út indulási helyszíne GPS hosszúsági koordinátája
        /// </summary>
        public double AddressFromGPSLongitude { get; set; }

        /// <summary>
        /// Az út célállomása
        /// </summary>
        public string AddressTo { get; set; }

        /// <summary>
        /// Az utas vezetékneve
        /// </summary>
        public string PassengerLastName { get; set; }

        /// <summary>
        /// Az utas keresztneve
        /// </summary>
        public string PassengerFirstName { get; set; }

        /// <summary>
        /// Az utas telefonszáma
        /// </summary>
        public string PassengerPhoneNumber { get; set; }

        /// <summary>
        /// Az út létrejöttének dátuma és ideje
        /// </summary>
        public virtual DateTime CreationDate { get; set; }

        /// <summary>
        /// Az utas beszállásának dátuma és ideje
        /// </summary>
        public DateTime? BoardTime { get; set; }

        /// <summary>
        /// Az út befejeződésének dátuma és ideje
        /// </summary>
        public DateTime? ArriveToDestinationTime { get; set; }

        /// <summary>
        /// Fizetési mód
        /// </summary>
        public PaymentType SelectedPaymentType { get; set; }

        /// <summary>
        /// A partner cég neve
        /// </summary>
        public string PartnerName { get; set; }

        /// <summary>
        /// B2B fizetési eszköz
        /// </summary>
        public string B2BPaymentAsset { get; set; }

        /// <summary>
        /// B2B fizetési eszköz típusa
        /// </summary>
        public PaymentAssetType? B2BPaymentAssetType { get; set; }

        /// <summary>
        /// Költséghely neve
        /// </summary>
        public string CostCenterName { get; set; }

        /// <summary>
        /// Részleg neve
        /// </summary>
        public string DivisionName { get; set; }

        /// <summary>
        /// True, ha fuvardíj fizetve van
        /// </summary>
        public bool PaidRide { get; set; }

        /// <summary>
        /// Ügyfél adatazonositója
        /// </summary>
        public long CustomerId { get; set; }

        /// <summary>
        /// Taxis azonosítója
        /// </summary>
        public long? DriverId { get; set; }

        /// <summary>
        /// Taxis email címe
        /// </summary>
        public string DriverEmailAddress { get; set; }

        /// <summary>
        /// Taxis keresztneve
        /// </summary>
        public string DriverFirstName { get; set; }

        /// <summary>
        /// Taxis vezetékneve
        /// </summary>
        public string DriverLastName { get; set; }

        /// <summary>
        /// Taxis URH
        /// </summary>
        public string DriverUrh { get; set; }

        /// <summary>
        /// Igaz, ha az utat diszpécser rendelte
        /// </summary>
        public bool IsOrderedByDispatcher { get; set; }

        /// <summary>
        /// Várható érkezés a felvételi helyre
        /// </summary>
        public DateTime? ExpectedArriveToPickup { get; set; }

        /// <summary>
        /// Várható érkezés a célállomásra
        /// </summary>
        public DateTime? ExpectedArriveToDestination { get; set; }

        /// <summary>
        /// Van külső számla az utazásról
        /// </summary>
        public bool HasExternalInvoice { get; set; }
    }
}
