/*
 * Gives API service classes one shared way to build requests and read answers. CreateApiRequest
 * stamps each request with the cached culture name and the brand id. GeneratePostURLForMethod
 * joins the cached server URL, the API path and a method name. HandleApiAnswer and
 * HandleApiException turn a server answer or a thrown exception into the Success and ErrorMessage
 * fields of a UI response, and the culture, bearer token and server URL all come from the injected
 * preference cache.
 */
using System;
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.Constans;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.Common.Exceptions;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;

namespace QuateRen.PelraNex.Mobile.Common.Services;

public abstract class ApiBase
{
    /// <summary>
    /// Raised when a caught exception is a BearerTokenRefreshException, so subscribers can react to
    /// a failed token refresh.
    /// </summary>
    public event EventHandler BearerTokenRefreshFailed;

    protected string _apiPath;
    protected readonly PreferenceCacheBase _preferenceCacheInstance;

    protected ApiBase(string apiPath,
                      PreferenceCacheBase preferenceCacheInstance)
    {
        _apiPath = apiPath;
        _preferenceCacheInstance = preferenceCacheInstance;
    }

    protected void HandleApiException<T>(T response, Exception ex, string errorMessage = null) where T : ApiResponseBase
    {
        MobileLogger.Instance.LogException(ex, $"API Call Exception occured: {ex}");

        response.Success = false;
        // A null errorMessage falls back to the translated generic communication error text.
        response.ErrorMessage = errorMessage ?? TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageCommunicationErrorBody");

        if(ex is BearerTokenRefreshException)
        {
            FireBearerTokenRefreshFailedEvent();
        }
    }
    /// <summary>
    /// Only a null answer sets IsCommunicationError; a server-side failure copies the server's
    /// message, and success sets only Success, leaving ErrorMessage as it was.
    /// </summary>
    protected void HandleApiAnswer(ResponseBase apiResponse, ApiResponseBase uiResponse)
    {
        if (apiResponse == null)
        {
            MobileLogger.Instance.LogWarning($"API Answer was null. Type of UIResponse: {uiResponse?.GetType()?.FullName}");

            uiResponse.Success = false;
            uiResponse.ErrorMessage = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageApiAnswerWasNull");
            uiResponse.IsCommunicationError = true;

            return;
        }

        if (!apiResponse.Success)
        {
            MobileLogger.Instance.LogWarning($"API Answered the requested method was not success. ServerMessage: {apiResponse.Message}");

            uiResponse.Success = false;
            uiResponse.ErrorMessage = apiResponse.Message;

            return;
        }

        uiResponse.Success = true;
    }

    protected T CreateApiRequest<T>(Func<T> constructorExpression) where T : RequestBase
    {
        T request = constructorExpression();

        request.CultureName = GetCultureName();
        request.BrandId = GetBrandID();

        return request;
    }
    protected string GetCultureName()
    {
        try
        {
            return _preferenceCacheInstance.CultureName;
        }
        catch(Exception ex)
        {
            // Any exception from the cache getter yields "hu", so request creation still goes on.
            MobileLogger.Instance.LogWarning($"Could not determinate device culture, exception occured in APIbase: {ex}. Default return with hungarian");
            return "hu";
        }
    }
    protected long GetBrandID()
        => CommonMobileConstans.TaxiBrandID;
    protected string GetBearerToken()
    {
        return _preferenceCacheInstance.CurrentBearerToken;
    }
    protected string GeneratePostURLForMethod(string methodName)
    {
        Uri uri = new Uri(new Uri(new Uri(GetCurrentServerURL()), _apiPath), methodName);
        return uri.AbsoluteUri;
    }
    protected string GetCurrentServerURL()
    {
        return _preferenceCacheInstance.LastDistributedAPIServer;
    }

    protected void FireBearerTokenRefreshFailedEvent()
    {
        BearerTokenRefreshFailed?.Invoke(this, EventArgs.Empty);
    }
}
