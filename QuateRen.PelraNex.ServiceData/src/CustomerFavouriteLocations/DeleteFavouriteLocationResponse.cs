/*
 * Empty response, so the outcome of the delete comes from ResponseBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;


namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerFavouriteLocations {
    public class DeleteFavouriteLocationResponse : ResponseBase {
    }
}
