/*
 * Wraps one selected point of interest, which is null until assigned.
 */
using QuateRen.PelraNex.ServiceData.DTOs.PointOfInterest;

namespace QuateRen.PelraNex.Mobile.Common.Entities
{
    public class POISelectionResult
    {
        public PointOfInterestInfo SelectedPOI { get; set; }
    }
}
