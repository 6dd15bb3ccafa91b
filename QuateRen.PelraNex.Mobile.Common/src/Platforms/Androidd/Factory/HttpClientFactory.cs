using QuateRen.PelraNex.Mobile.Common.Interfaces;

namespace QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Factory;

/// <summary>
/// Http kliens gyár Android-ra.
/// </summary>
public class HttpClientFactory : IHttpClientFactory
{
    /// <inheritdoc/>
    public System.Net.Http.HttpClient CreateTransparent() => new();
}
