using System;
using System.Threading;
using System.Threading.Tasks;

namespace Snowflake.SnowConvert.Cli.Infrastructure.Telemetry;

/// <summary>
/// Coordinates interactive authentication across concurrent `scai` processes:
/// users often open two terminals and run SnowConvert at the same time, and
/// each subprocess that needs to fire a browser would otherwise race against its
/// siblings (and worse, hold a TID that is single-use). Held only across the
/// auth boundary — telemetry sends, command execution and process exit never
/// block on this lock.
/// </summary>
public interface IInteractiveLoginLock
{
    /// <summary>
    /// Attempts to acquire the lock within <paramref name="timeout"/>. The
    /// returned lease releases the lock on dispose. <paramref name="key"/> must
    /// be safe for filename use (e.g. connection name or project sha); the
    /// implementation namespaces it under the SnowConvert config directory.
    /// </summary>
    Task<InteractiveLoginLease> AcquireAsync(string key, TimeSpan timeout, CancellationToken cancellationToken = default);
}
