using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Utils
{
    /// <summary>
    /// No-op ILogger implementation for cases where logging is optional.
    /// </summary>
    /// <example>
    /// <code>
    /// logger: someOptionalParameter ?? new NullLogger&lt;MyClass&gt;()
    /// </code>
    /// </example>
    [ExcludeFromCodeCoverage]
    public class NullLogger<T> : ILogger<T>
    {
        public void Log<TState>(
            LogLevel logLevel,
            EventId eventId,
            TState state,
            Exception? exception,
            Func<TState, Exception?, string> formatter)
        { }

        /// <summary>
        /// Returning false lets callers that check IsEnabled skip building log messages altogether.
        /// </summary>
        public bool IsEnabled(LogLevel logLevel) => false;

        public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;
    }
}
