using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.Configuration {
    public class ServiceAreaConfiguration {

        /// <summary>
        /// Identifier and display name of the service area.
        /// </summary>
        public long ServiceAreaId { get; set; }
        public string ServiceAreaName { get; set; }

        /// <summary>
        /// Centre point of the area, given in degrees.
        /// </summary>
        public double CenterLatitude { get; set; }

        public double CenterLongitude { get; set; }


        /// <summary>
        /// Item1 -> latitude
        /// Item2 -> longitude
        /// 
        /// Only in csv format!
        /// </summary>
        public List<string> PolygonOfInnerServiceArea { get; set; }


        /// <summary>
        /// Item1 -> latitude
        /// Item2 -> longitude
        /// 
        /// Only in csv format!
        /// </summary>
        public List<string> PolygonOfOuterServiceArea { get; set; }
    }
}
