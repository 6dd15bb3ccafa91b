namespace QuateRen.PelraNex.ServiceData.DTOs.Configuration {
    /// <summary>
    /// The thresholds are typed double even though they count events.
    /// </summary>
    public class CancellationWarningLimits {

        /// <summary>
        /// Megszakított rendelések száma után eltávolítjuk az utast a User listából, ezzel lehetetlenné téve számára a mobil alkalmazás használatát
        /// </summary>
        public double CustomerDeclineCountUntilWorkList { get; set; }

        /// <summary>
        /// Megszakított rendelések száma után eltávolítjuk a sofőrt a WorkListából, így nem fog hívásokat kérni
        /// </summary>
        public double DriverRefuseCountUntilWorkList { get; set; }

        /// <summary>
        /// Fizetés megtagadása száma után eltávolítjuk az utast a User listából, ezzel lehetetlenné téve számára a mobil alkalmazás használatát
        /// </summary>
        public double CustomerRefusedPaymentCountUntilWorkList { get; set; }

        /// <summary>
        /// Fizetés megas2gadása száma után eltávolítjuk a sofőrt a WorkListából, így nem fog hívásokat kérni
        /// </summary>
        public double DriverRefusedPaymentCountUntilWorkList { get; set; }
    }
}
