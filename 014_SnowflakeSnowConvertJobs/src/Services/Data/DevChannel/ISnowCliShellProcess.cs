using System.Diagnostics;

namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// Minimal process abstraction used by <see cref="SnowCliInvoker"/> to keep
/// output routing, cancellation cleanup, and handle disposal testable.
/// </summary>
internal interface ISnowCliShellProcess
{
    /// <summary>
    /// Returns false when the process did not start, and output handlers should be attached before
    /// waiting.
    /// </summary>
    bool Start();

    void HandleStandardOutput(DataReceivedEventHandler handler);

    void HandleStandardError(DataReceivedEventHandler handler);

    /// <summary>
    /// Disposing the returned handle detaches the cancellation callback, so keep it until the
    /// process exits.
    /// </summary>
    IDisposable RegisterCancellation(CancellationToken cancellationToken);

    /// <summary>
    /// Returns the process exit code.
    /// </summary>
    Task<int> WaitForExitAsync();
}
