/*
 * Returns the push token held by CrossFirebasePushNotification.Current; the method is async but
 * awaits nothing, so its task is already complete.
 */
using System.Threading.Tasks;
using QuateRen.PelraNex.Mobile.Common.Logging;
using Plugin.FirebasePushNotifications;

namespace QuateRen.PelraNex.Mobile.Common.Providers
{
    public class FirebaseTokenProvider
    {
        /// <summary>
        /// Visszaadja a Firebase tokent.
        /// </summary>
        public static async Task<string> GetFirebaseToken()
        {
            return CrossFirebasePushNotification.Current.Token;
        }
    }
}
