/*
 * Produces HttpClient instances through its single CreateTransparent method.
 */
using System.Net.Http;


namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    public interface IHttpClientFactory
    {
        HttpClient CreateTransparent();
    }
}
