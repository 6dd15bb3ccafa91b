/*
 * Runs one endless background loop per instance that blocks on an AutoResetEvent and then calls
 * the subclass's SendAsync, and Notify sets the event so a waiting loop wakes and sends. The event
 * starts signaled, so the first pass sends at once. The wait is whatever action
 * _signalWaitingStrategy holds: the success strategy waits with no limit, and the failure strategy
 * waits at most the configured delay.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuateRen.PelraNex.Mobile.Common.Logging;

namespace QuateRen.PelraNex.Mobile.Common.Tasks;

public abstract class NotifiableSenderTaskBase
{
    protected Action _signalWaitingStrategy;
    protected readonly DelayConfiguration _delayConfiguration;
    private object _isInitializedLock;
    private bool _isInitialized;
    private AutoResetEvent _autoResetEvent;

    protected abstract Task SendAsync();
    protected virtual Action SuccessfulSendingWaitStrategy
    {
        get
        {
            return () => _autoResetEvent.WaitOne();
        }
    }
    protected virtual Action FailedSendingWaitStrategy
    {
        get
        {
            return () => _autoResetEvent.WaitOne(_delayConfiguration.GetDelay());
        }
    }

    public NotifiableSenderTaskBase(DelayConfiguration delayConfiguration)
    {
        _isInitializedLock = new object();
        _delayConfiguration = delayConfiguration ?? throw new ArgumentNullException(nameof(delayConfiguration));
        _autoResetEvent = new AutoResetEvent(true);

        // The virtual property is read inside the base constructor, so an override runs before the
        // derived constructor body has set any of its own fields.
        _signalWaitingStrategy = SuccessfulSendingWaitStrategy;
    }

    public void Initialize()
    {
        try
        {
            // The lock makes repeated or concurrent Initialize calls start the loop only once.
            lock (_isInitializedLock)
            {
                if (_isInitialized)
                {
                    return;
                }

                _isInitialized = true;
            }

            _ = Task.Run(SendingJobAsync);
        }
        catch (Exception ex)
        {
            _signalWaitingStrategy = FailedSendingWaitStrategy;
            MobileLogger.Instance.LogException(ex, $"{nameof(NotifiableSenderTaskBase)} at {nameof(Initialize)}: Exception occured.");
        }
    }
    public void Notify()
    {
        try
        {
            // Several Notify calls made before the loop waits collapse into a single wake-up,
            // since an AutoResetEvent holds only one signal.
            _autoResetEvent.Set();
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(NotifiableSenderTaskBase)} at {nameof(Notify)}: Exception occured.");
        }
    }
    protected async Task SendingJobAsync()
    {
        while (true)
        {
            try
            {
                _signalWaitingStrategy();
                await SendAsync();
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, $"{nameof(NotifiableSenderTaskBase)} at {nameof(SendingJobAsync)}: Exception occured.");
            }
        }
    }
}
