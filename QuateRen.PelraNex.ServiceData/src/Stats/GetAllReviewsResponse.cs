/*
 * Response carrying every Review in one list, which stays null until assigned.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;
namespace QuateRen.PelraNex.ServiceData.DTOs.Stats
{
    public class GetAllReviewsResponse : ResponseBase
    {
        public List<Review> Reviews { get; set; }
    }
}
