using Android.Webkit;

namespace QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Extensions;

/// <summary>
/// A <see cref="Cookie"/> beállításhoz bővítmény metódusok osztálya.
/// </summary>
/// <remarks>
/// A metódusok validálják a paraméterek értékét,
/// ha üres/null értéket adnak meg ArgumentNullExceptiont vagy ArgumentException-t dobnak. 
/// </remarks>
public static class CookieManagerExtension
{
    /// <summary>
    /// Beállítja a <see cref="Cookie"/>-kat a megadott url-re.
    /// </summary>
    /// <param name="cookieManager"></param>
    /// <param name="url"></param>
    /// <param name="values"></param>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="ArgumentException"></exception>
    public static void SetCookies(this CookieManager cookieManager, string url, IEnumerable<string> values)
    {
        // The null checks run before the blank check, so a null url raises ArgumentNullException
        // rather than ArgumentException.
        if (cookieManager == null)
        {
            throw new ArgumentNullException(nameof(cookieManager));
        }

        if (url == null)
        {
            throw new ArgumentNullException(nameof(url));
        }

        if (values == null)
        {
            throw new ArgumentNullException(nameof(values));
        }

        if (string.IsNullOrWhiteSpace(url))
        {
            throw new ArgumentException("A megadott url nem lehet üres string vagy white-space.", nameof(url));
        }

        // Each value is passed on as one Set-Cookie string; an empty sequence sets nothing and
        // does not throw.
        foreach (var item in values)
        {
            cookieManager.SetCookie(url, item);
        }
    }

    /// <summary>
    /// Beállítja a <see cref="Cookie"/>-kat a megadott url-re.
    /// </summary>
    /// <param name="cookieManager"></param>
    /// <param name="url"></param>
    /// <param name="values"></param>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="ArgumentException"></exception>
    public static void SetCookies(this CookieManager cookieManager, string url, params string[] values)
    {
        // A null params array fails in AsEnumerable before the null check of the other overload
        // runs.
        cookieManager.SetCookies(url, values.AsEnumerable());
    }
}
