/*
 * Supplies the passenger app's login check to the shared audit log sender. It reads the preference
 * cache, which is resolved once when the task is constructed.
 */
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Tasks;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.Common.IOC;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Tasks;

public class AuditLogSenderTask : AuditLogSenderTaskBase
{
    private readonly PassengerAppPreferenceCache _preferences;
    public AuditLogSenderTask()
    {
        _preferences = Resolver.Resolve<PassengerAppPreferenceCache>();
    }
    protected override bool IsLoggedIn()
    {
        // The user counts as logged in only with a non-blank bearer token, a CustomerID other than
        // Int64.MinValue and a loaded app; if any one fails, the result is false.
        return !string.IsNullOrWhiteSpace(_preferences.CurrentBearerToken)
            && _preferences.CustomerID != Int64.MinValue
            && ApplicationLifeCycleManager.IsAppLoaded;
    }
}
