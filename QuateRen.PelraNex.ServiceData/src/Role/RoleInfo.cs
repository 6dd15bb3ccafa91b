namespace QuateRen.PelraNex.ServiceData.DTOs.Role
{
    /// <summary>
    /// Szerepkör adatai
    /// </summary>
    public class RoleInfo
    {
        /// <summary>
        /// Szerepkör azonosítója
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Szerepkör neve
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Admin-os szerepkör
        /// </summary>
        public bool IsAdminRole { get; set; }
    }
}
