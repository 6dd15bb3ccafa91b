using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.Constans;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.Common.Entities.LocalDatabase;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Services;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using LogRecord = QuateRen.PelraNex.Mobile.Common.Entities.LocalDatabase.LogRecord;

namespace QuateRen.PelraNex.Mobile.Common.Tasks;

public static class LogSenderTask
{
    private const int MaximumNetworkFailureForClientRenewal = 5;
    private const int MinimumThreadSleepIteration = 0;
    private const int MaximumThreadSleepIteration = 13;
    private const int ThreadSleepUnitInSeconds = 2;
    private const bool IsOutputWindowLoggingEnabled = false;
    private static ClientApplicationType _applicationType;
    private static TechnicalAPIService _technicalAPI = null;
    private static DeviceManager _deviceManager = null;
    private static PreferenceCacheBase _preferenceCache = null;
    private static readonly IAppVersionTrackingManager _appVersionTrackingManager;
    private static int _threadSleepIteration;
    private static HttpClient _httpClient;
    private static int _continousNetworkFailureCount;
    private static object _logSendingEnabledLock;
    public static bool IsLogSendingEnabled
    {
        get
        {
            lock (_logSendingEnabledLock)
            {
                return _isLogSendingEnabled;
            }
        }
        set
        {
            lock (_logSendingEnabledLock)
            {
                _isLogSendingEnabled = value;
            }
        }
    }
    private static bool _isLogSendingEnabled;

    static LogSenderTask()
    {
        _appVersionTrackingManager = Resolver.Resolve<IAppVersionTrackingManager>();
        _logSendingEnabledLock = new object();
        _threadSleepIteration = MinimumThreadSleepIteration;
        _httpClient = new HttpClient();
        _continousNetworkFailureCount = 0;
    }

    public static void Initalize(ClientApplicationType applicationType)
    {
        try
        {
            _applicationType = applicationType;
            _deviceManager = Resolver.Resolve<DeviceManager>();
            _technicalAPI = Resolver.Resolve<TechnicalAPIService>();
            _preferenceCache = Resolver.Resolve<PreferenceCacheBase>();

            Task.Factory.StartNew(() => SendLogJobAsync());
        }
        catch (Exception)
        {
            #if DEBUG
            throw;
            #endif
        }
    }

    private static async void SendLogJobAsync()
    {
        LogRecord[] logs = null;
        while (true)
        {
            try
            {
                if(!IsLogSendingEnabled)
                {
                    await Task.Delay(200);
                    continue;
                }

                if (logs != null && _continousNetworkFailureCount <= 0 && logs.Length >= CommonMobileConstans.LogSenderMaximumLogPacketSize)
                {
                    await Task.Delay(CommonMobileConstans.LogSenderSuccessSendSleepThresholdInMilisec);
                }
                else
                {
                    await Task.Delay(GetThreadSleepIntervalInSeconds() * 1000);
                }

                logs = GetLogsToSend();
                if (logs == null || logs.Length == 0)
                {
                    continue;
                }

                List<QuateRen.PelraNex.ServiceData.DTOs.Common.LogRecord> transmitList = new List<QuateRen.PelraNex.ServiceData.DTOs.Common.LogRecord>();
                foreach (LogRecord record in logs)
                {
                    if (record != null)
                    {
                        transmitList.Add(new ServiceData.DTOs.Common.LogRecord()
                        {
                            TimeStamp = record.TimeStamp,
                            Message = record.Message,
                            Type = record.Type,
                            VersionNumber = _appVersionTrackingManager.CurrentVersionCode
                        });
                    }
                }

                StoreClientLogsAPIResponse storeResponse = await _technicalAPI.StoreClientLogsAsync(_httpClient, transmitList.ToArray(),
                                                                                                    _deviceManager.GetUniqueDeviceID(), _applicationType);
                if (UIHelpers.APIResponseHandler.HandleApiResponseWithoutUserDialog(storeResponse))
                {
                    _continousNetworkFailureCount = 0;
                    _threadSleepIteration = 0;

                    LocalDatabaseManager.LoggingDatabase.DeleteLogs(logs);
                }
                else
                {
                    _continousNetworkFailureCount += 1;
                    if(_continousNetworkFailureCount >= MaximumNetworkFailureForClientRenewal)
                    {
                        MobileLogger.Instance.LogInfo($"{nameof(LogSenderTask)} at {nameof(SendLogJobAsync)}: Maximum network failure count={MaximumNetworkFailureForClientRenewal} has been exceeded. " +
                                                      $"Renewing current {nameof(_httpClient)} instance.");

                        try
                        {
                            _httpClient.Dispose();
                        }
                        catch { }

                        _httpClient = new HttpClient();
                        _continousNetworkFailureCount = 0;
                        _threadSleepIteration = 0;
                    }

                    IncreaseThreadSleepIteration();
                }
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, "SendLogJob failed, exception occured");
                IncreaseThreadSleepIteration();
            }
        }
    }

    private static LogRecord[] GetLogsToSend()
    {
        return LocalDatabaseManager.LoggingDatabase.GetLogsSynchronously(CommonMobileConstans.LogSenderMaximumLogPacketSize);
    }

    private static int GetThreadSleepIntervalInSeconds()
    {
        return 10 + (int)Math.Pow(2, _threadSleepIteration);
    }

    private static void IncreaseThreadSleepIteration()
    {
        if (_threadSleepIteration < MaximumThreadSleepIteration)
        {
            ++_threadSleepIteration;
        }
    }
}
