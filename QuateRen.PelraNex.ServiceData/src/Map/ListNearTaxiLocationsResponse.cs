/*
 * Response on the shared response base that carries a list of ListNearTaxisDetails items and,
 * separately, a list of ability name strings.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;
using QuateRen.PelraNex.Data.Common.TaxisLive;

namespace QuateRen.PelraNex.ServiceData.DTOs.Map
{
    public class ListNearTaxiLocationsResponse : ResponseBase
    {
        public ListNearTaxiLocationsResponse()
        {
        }

        /// <summary>
        /// The constructor does not create this list, so it stays null until a caller assigns one.
        /// </summary>
        public List<ListNearTaxisDetails> DriverInfoList
        {
            get;
            set;
        }

        public List<string> AbilityNames
        {
            get;
            set;
        }
    }
}
