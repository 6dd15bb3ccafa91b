/*
 * Times a scoped operation: the public constructor logs a start entry through the shared mobile
 * logger and starts a stopwatch, and disposal stops it and logs the elapsed milliseconds under the
 * same class, method and operation labels.
 */
using QuateRen.PelraNex.Mobile.Common.Logging;
using System;
using System.Diagnostics;

namespace QuateRen.PelraNex.Mobile.Common.Watcher
{
    public class Watcher : IDisposable
    {
        private readonly string _targetClass;
        private readonly string _targetMethod;
        private readonly string? _operation;

        private bool _isDisposed;
        private Stopwatch? _stopWatch;

        private Watcher()
        {
        }

        /// <summary>
        /// A null operation appears as an empty field between separators in both log lines.
        /// </summary>
        public Watcher(string targetClass, string targetMethod, string? operation = null)
        {
            _targetClass = targetClass;
            _targetMethod = targetMethod;
            _operation = operation;
            MobileLogger.Instance.LogInfo($"{_targetClass} | {_targetMethod} | {_operation} | method started");

            _stopWatch = new Stopwatch();
            _stopWatch.Start();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeat calls return here, so the finish entry is written once and the nulled
            // stopwatch is never touched.
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                _stopWatch!.Stop();
                MobileLogger.Instance.LogInfo($"{_targetClass} | {_targetMethod} | {_operation} | method finished in: {_stopWatch.ElapsedMilliseconds}(ms)");
                _stopWatch.Reset();
                _stopWatch = null;
            }

            _isDisposed = true;
        }
    }
}
