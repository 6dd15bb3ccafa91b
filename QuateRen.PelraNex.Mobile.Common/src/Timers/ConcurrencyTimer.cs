namespace QuateRen.PelraNex.Mobile.Common.Timers
{
    /// <summary>
    /// Runs the action once, timeout after the last Start; Start again before that restarts the
    /// wait, Stop cancels it. The action runs on a pool thread, never twice at once.
    /// </summary>
    public class ConcurrencyTimer
    {
        private readonly TimeSpan _timeout;
        private readonly TimeSpan _period;
        private readonly Action _action;
        private readonly Timer _timer;
        private readonly object _actionLock = new();

        public ConcurrencyTimer(TimeSpan timeout, Action action) : this(timeout, Timeout.InfiniteTimeSpan, action)
        {
        }

        protected ConcurrencyTimer(TimeSpan timeout, TimeSpan period, Action action)
        {
            _timeout = timeout;
            _period = period;
            _action = action;
            _timer = new Timer(_ =>
            {
                lock (_actionLock)
                {
                    _action();
                }
            });
        }

        public void Start() => _timer.Change(_timeout, _period);

        public void Stop() => _timer.Change(Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
    }

    /// <summary>
    /// Runs the action every interval from Start until Stop.
    /// </summary>
    public class RecurringConcurrencyTimer : ConcurrencyTimer
    {
        public RecurringConcurrencyTimer(TimeSpan interval, Action action) : base(interval, interval, action)
        {
        }
    }
}
