/*
 * Wraps another logger so that every call to it is serialized on one lock and failures inside it
 * are swallowed. The wrapped logger can be swapped at run time. Its log events are re-raised from
 * this wrapper's own event, so subscribers stay attached across swaps. After Dispose, logging
 * calls are ignored until a new logger is installed.
 */
namespace Miberia.Common.Controller.Utilities
{
    using System;
    using Utils.LoggerUtils;

    public sealed class ConcurrentLogger : ILogger
    {
        private ILogger internalLogger;

        private bool internalLoggerIsDisposed;

        /// <summary>
        /// Public so callers can hold the same lock across several calls; every method and property
        /// here that touches the inner logger takes it.
        /// </summary>
        public object LockObject { get; } = new object();

        public ConcurrentLogger(ILogger internalLogger)
        {
            this.internalLogger = internalLogger;
            this.internalLogger.LogEventOcurred += InternalLoggerOnLogEventOccurred;
        }

        private void InternalLoggerOnLogEventOccurred(object sender, LogEventOcurredEventArgs args)
        {
            // The original sender is passed through, so subscribers see the inner logger as
            // sender, not this wrapper.
            LogEventOcurred?.Invoke(sender, args);
        }

        /// <summary>
        /// Moves the event subscription to the new logger and clears the disposed flag, so logging
        /// resumes even after Dispose. The replaced logger is not disposed here.
        /// </summary>
        public void UpdateInternalLogger(ILogger newInternalLogger)
        {
            lock (LockObject)
            {
                internalLogger.LogEventOcurred -= InternalLoggerOnLogEventOccurred;
                internalLogger = newInternalLogger;
                internalLogger.LogEventOcurred += InternalLoggerOnLogEventOccurred;
                internalLoggerIsDisposed = false;
            }
        }

        /// <summary>
        /// Sets the flag before disposing the inner logger, so later log calls return early until
        /// UpdateInternalLogger installs another logger.
        /// </summary>
        public void Dispose()
        {
            lock (LockObject)
            {
                internalLoggerIsDisposed = true;
                internalLogger.Dispose();
            }
        }

        public void LogDebug(string message, string? details = null)
        {
            TryWithInternalLogger(logger => logger.LogDebug(message, details));
        }

        public void LogDebug(Exception exception, string? details = null)
        {
            TryWithInternalLogger(logger => logger.LogDebug(exception, details));
        }

        public void LogInfo(string message, string? details = null)
        {
            TryWithInternalLogger(logger => logger.LogInfo(message, details));
        }

        public void LogInfo(Exception exception, string? details = null)
        {
            TryWithInternalLogger(logger => logger.LogInfo(exception, details));
        }

        public void LogWarning(string message, string? details = null)
        {
            TryWithInternalLogger(logger => logger.LogWarning(message, details));
        }

        public void LogWarning(Exception exception, string? details = null)
        {
            TryWithInternalLogger(logger => logger.LogWarning(exception, details));
        }

        public void LogError(string message, string? details = null)
        {
            TryWithInternalLogger(logger => logger.LogError(message, details));
        }

        public void LogError(Exception exception, string? details = null)
        {
            TryWithInternalLogger(logger => logger.LogError(exception, details));
        }

        public void LogCritical(string message, string? details = null)
        {
            TryWithInternalLogger(logger => logger.LogCritical(message, details));
        }

        public void LogCritical(Exception exception, string? details = null)
        {
            TryWithInternalLogger(logger => logger.LogCritical(exception, details));
        }

        /// <summary>
        /// Unlike the log methods, neither this method nor LogFilePath checks the disposed flag or
        /// catches exceptions from the inner logger.
        /// </summary>
        public void CopyLogFile(string path)
        {
            lock (LockObject)
            {
                internalLogger.CopyLogFile(path);
            }
        }

        public string LogFilePath
        {
            get
            {
                lock (LockObject)
                {
                    return internalLogger.LogFilePath;
                }
            }
        }

        public event LogEventOcurredHandler? LogEventOcurred;

        private void TryWithInternalLogger(Action<ILogger> loggerAction)
        {
            lock (LockObject)
            {
                // Calls made after Dispose are dropped instead of reaching a disposed logger.
                if (internalLoggerIsDisposed)
                {
                    return;
                }

                try
                {
                    loggerAction(internalLogger);
                }
                catch
                {
                    // fail silently whenever the underlying logger fails
                }
            }
        }
    }
}
