namespace QuateRen.PelraNex.Data.Common.Security
{
    /// <summary>
    /// Shared constants for encryption / decryption
    /// </summary>
    public static class SecurityKeys
    {
        /// <summary>
        /// Shared secret used for profile restoration, so every party must hold the same value.
        /// </summary>
        public const string CustomerProfileRestorationKey = "<CUSTOMER_PROFILE_RESTORATION_KEY>";
    }
}
