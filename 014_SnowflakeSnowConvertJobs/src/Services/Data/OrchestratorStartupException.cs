namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// The local orchestrator did not start (or its run gave no result), with its exit code and the
/// last lines it wrote when they are known.
/// </summary>
public sealed class OrchestratorStartupException : Exception
{
    public OrchestratorStartupException(
        string message,
        int? exitCode,
        IReadOnlyList<string>? tail = null,
        Exception? innerException = null)
        : base(message, innerException)
    {
        ExitCode = exitCode;
        Tail = tail ?? [];
    }

    public int? ExitCode { get; }

    /// <summary>The last stdout and stderr lines of the attempt.</summary>
    public IReadOnlyList<string> Tail { get; }
}
