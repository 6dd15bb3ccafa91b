/*
 * Runtime permission operations per permission type, each awaitable and returning bool: request a
 * permission, test whether it is held, or request it if needed.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using System.Threading.Tasks;

namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    public interface IPermissionManager
    {
        Task<bool> RequestRuntimePermission(CommonMobileEnumValues.RuntimePermissionType runtimePermissionType);

        Task<bool> HasRuntimePermission(CommonMobileEnumValues.RuntimePermissionType runtimePermissionType);

        Task<bool> RequestPermissionIfNeeded(CommonMobileEnumValues.RuntimePermissionType runtimePermissionType);
    }
}
