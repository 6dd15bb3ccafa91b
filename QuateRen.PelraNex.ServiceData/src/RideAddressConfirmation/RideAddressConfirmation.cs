using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideAddressConfirmation
{
    /// <summary>
    /// A fuvar célcímének pontosságának lekérdező service hívás bemenetét reprezentáló objektum.
    /// </summary>
    public class GetAddressToAccuracyRequest : RequestBase
    {
        /// <summary>
        /// A fuvaz egyedi azonosítója.
        /// </summary>
        public long RideId { get; set; }
    }


    /// <summary>
    /// A fuvar célcímének pontosságának lekérdező service hívás visszatérési értékét reprezentáló objektum.
    /// </summary>
    public class GetAddressToAccuracyResponse : ResponseBase
    {
        /// <summary>
        /// Hogyan kell megerősíteni a cím pontosságát.
        /// </summary>
        public RideAddressAccuracy Accuracy { get; set; }
    }
}
