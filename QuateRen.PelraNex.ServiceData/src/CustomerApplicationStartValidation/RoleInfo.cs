/*
 * Wraps a single role name given as a plain string.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerApplicationStartValidation {

    public class RoleInfo {
        public string RoleName { get; set; }
    }
}
