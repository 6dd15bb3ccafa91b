/*
 * Sends the app's HTTP calls through one HttpClient. Post and PostImage build a message with
 * CreateMessage, which attaches the bearer token from the resolved preference cache, and SendAsync
 * turns the status and JSON body into the response type. GetData skips that mapping and returns
 * the raw message. The parameterless constructor creates its own client with the common timeout
 * and marks it as owned, so Dispose releases only that client.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.Constans;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.Common.Exceptions;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.IOC;

namespace QuateRen.PelraNex.Mobile.Common.Communication
{
    /// <summary>
    /// Posts request DTOs as JSON with the stored bearer token and reads the response DTO back.
    /// A 401 answer throws BearerTokenRefreshException, any other failing status HttpRequestException,
    /// an empty body HttpCommunicationNullResponseException.
    /// </summary>
    public class HTTPCommunicator : IDisposable
    {
        private readonly HttpClient _httpClient;
        private readonly bool _ownsHttpClient;

        /// <summary>
        /// Chains to the client constructor first, so the flag and the timeout set in this body
        /// apply after _httpClient is assigned. If no factory is registered, or the factory gives
        /// null, a plain HttpClient is used.
        /// </summary>
        public HTTPCommunicator() : this(DependencyService.Get<IHttpClientFactory>()?.CreateTransparent() ?? new HttpClient())
        {
            _ownsHttpClient = true;
            // Set here, before any request, because HttpClient refuses a Timeout change once it
            // has started sending.
            _httpClient.Timeout = TimeSpan.FromSeconds(CommonMobileConstans.HTTPCommunicatorClientTimeoutInSec);
        }

        /// <summary>
        /// The given client stays the caller's: it is not disposed here.
        /// </summary>
        public HTTPCommunicator(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        /// <summary>
        /// ThrowOnUnsuccessfulResponse turns an answer with Success=false into an exception; every
        /// other mode hands that answer back.
        /// </summary>
        public async Task<TResponse> Post<TRequest, TResponse>(TRequest request, string url, ApiErrorHandlingMode errorHandlingMode = ApiErrorHandlingMode.ReturnUnsuccessfulResponse)
        {
            // The request DTO goes as UTF-8 JSON; its type name is passed on only for the
            // null-response error.
            var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
            TResponse response = await SendAsync<TResponse>(CreateMessage(HttpMethod.Post, url, content), typeof(TRequest).Name);

            // The property pattern matches only a ResponseBase whose Success is false; other
            // response types pass through unchanged in every mode.
            if (errorHandlingMode == ApiErrorHandlingMode.ThrowOnUnsuccessfulResponse && response is ResponseBase { Success: false } failed)
            {
                throw new HttpRequestException($"The answer of '{url}' was unsuccessful: {failed.Message}");
            }

            return response;
        }

        public Task<TResponse> PostImage<TResponse>(string url, byte[] image)
        {
            var content = new ByteArrayContent(image);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            return SendAsync<TResponse>(CreateMessage(HttpMethod.Post, url, content), "byte[]");
        }

        /// <summary>
        /// The caller reads the status and the body itself.
        /// </summary>
        public Task<HttpResponseMessage> GetData(string url)
        {
            return _httpClient.SendAsync(CreateMessage(HttpMethod.Get, url, null));
        }

        private static HttpRequestMessage CreateMessage(HttpMethod method, string url, HttpContent content)
        {
            var message = new HttpRequestMessage(method, url) { Content = content };
            // Read for each message, so a token stored after construction is used on the next
            // call; with no cache or an empty token, the request goes without an Authorization
            // header.
            string bearerToken = Resolver.Resolve<PreferenceCacheBase>()?.CurrentBearerToken;
            if (!string.IsNullOrEmpty(bearerToken))
            {
                message.Headers.Authorization = new AuthenticationHeaderValue("Bearer", bearerToken);
            }

            return message;
        }

        private async Task<TResponse> SendAsync<TResponse>(HttpRequestMessage message, string requestType)
        {
            using HttpResponseMessage httpResponse = await _httpClient.SendAsync(message);
            // Checked before EnsureSuccessStatusCode so that a 401 surfaces as the token-refresh
            // exception and not as a generic HttpRequestException.
            if (httpResponse.StatusCode == HttpStatusCode.Unauthorized)
            {
                throw new BearerTokenRefreshException($"'{message.RequestUri}' refused the bearer token.");
            }

            httpResponse.EnsureSuccessStatusCode();
            // An empty body or a literal null deserializes to null, which the check below turns
            // into the typed exception.
            TResponse response = JsonConvert.DeserializeObject<TResponse>(await httpResponse.Content.ReadAsStringAsync());
            if (response == null)
            {
                throw new HttpCommunicationNullResponseException(message.Method.Method, message.RequestUri?.ToString(), requestType, typeof(TResponse).Name);
            }

            return response;
        }

        public void Dispose()
        {
            // A client passed into the public constructor leaves the flag false and is not
            // disposed here.
            if (_ownsHttpClient)
            {
                _httpClient.Dispose();
            }
        }
    }
}
