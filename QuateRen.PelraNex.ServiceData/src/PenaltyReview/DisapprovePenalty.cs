using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Penalty;

namespace QuateRen.PelraNex.ServiceData.DTOs.PenaltyReview
{
    /// <summary>
    ///     Érvénytelenítés bemeneti paramètere.
    /// </summary>
    public class DisapprovePenaltyRequest : RequestBase
    {
        /// <summary>
        ///     Az érvénytelenítendő büntetés egyedi azonosítója.
        /// </summary>
        public long PenaltyId { get; set; }

    }

    /// <summary>
    ///     Érvénytelenítés visszatérési paramétere.
    /// </summary>
    public class DisapprovePenaltyResponse : ResponseBase
    {
        /// <summary>
        ///     A büntetés állapota az érvénytelenítés után.
        /// </summary>
        public PenaltyState? PenaltyState { get; set; }
    }
}
