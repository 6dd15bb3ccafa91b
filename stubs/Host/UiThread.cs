// Stand-in for the phone's main (UI) thread and MAUI's platform dispatcher: one thread the host owns,
// running posted work in order; every MAUI object is touched only here.
using System.Collections.Concurrent;
using Microsoft.Maui.Dispatching;

namespace QuateRenPelraNex.Host;

public sealed class UiThread : SynchronizationContext, IDispatcher, IDispatcherProvider
{
    readonly BlockingCollection<Action> _queue = new();
    readonly Thread _thread;
    public int Pending => _queue.Count;
    public event Action<Exception> Error;

    public UiThread()
    {
        _thread = new Thread(Loop) { IsBackground = true, Name = "UI" };
        _thread.Start();
    }

    void Loop()
    {
        SetSynchronizationContext(this);
        foreach (var work in _queue.GetConsumingEnumerable())
        {
            try { work(); }
            catch (Exception e) { Error?.Invoke(e); }
        }
    }

    public bool IsUiThread => Thread.CurrentThread == _thread;

    public override void Post(SendOrPostCallback d, object state) => _queue.Add(() => d(state));

    public override void Send(SendOrPostCallback d, object state)
    {
        if (IsUiThread) d(state);
        else Invoke(() => { d(state); return 0; }).GetAwaiter().GetResult();
    }

    public override SynchronizationContext CreateCopy() => this;

    public Task<T> Invoke<T>(Func<T> work)
    {
        var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        _queue.Add(() =>
        {
            try { done.SetResult(work()); }
            catch (Exception e) { done.SetException(e); }
        });
        return done.Task;
    }

    public Task<T> Invoke<T>(Func<Task<T>> work) => Invoke<Task<T>>(work).Unwrap();

    public bool IsDispatchRequired => !IsUiThread;

    public bool Dispatch(Action action)
    {
        _queue.Add(action);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Task.Delay(delay).ContinueWith(_ => Dispatch(action));
        return true;
    }

    public IDispatcherTimer CreateTimer() => new Timer(this);

    /// <summary>
    /// Returns this dispatcher on every thread, unlike MAUI, where GetForCurrentThread gives null
    /// on a thread that has no dispatcher.
    /// </summary>
    public IDispatcher GetForCurrentThread() => this;

    sealed class Timer(UiThread ui) : IDispatcherTimer
    {
        System.Threading.Timer _timer;
        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => _timer != null;
        public event EventHandler Tick;

        public void Start()
        {
            Stop();
            // Not before the interval by the wall clock (the app checks DateTime.Now against it), as a phone's timer.
            var due = DateTime.UtcNow + Interval;
            _timer = new System.Threading.Timer(_ =>
            {
                while (DateTime.UtcNow < due) Thread.Sleep(1);
                due += Interval;
                ui.Dispatch(Fire);
            }, null, Interval, Interval);
        }

        void Fire()
        {
            if (!IsRunning) return;
            if (!IsRepeating) Stop();
            Tick?.Invoke(this, EventArgs.Empty);
        }

        public void Stop()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }
}
