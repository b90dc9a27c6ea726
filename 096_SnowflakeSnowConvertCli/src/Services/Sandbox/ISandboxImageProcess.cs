namespace Snowflake.SnowConvert.Cli.Services.Sandbox;

/// <summary>
/// Runs an external process on behalf of the sandbox image service.
/// </summary>
public interface ISandboxImageProcess
{
    /// <summary>
    /// Runs <paramref name="fileName"/> with <paramref name="arguments"/> in
    /// <paramref name="workingDirectory"/> and returns its result.
    /// </summary>
    Task<SandboxProcessResult> RunAsync(
        string fileName,
        IReadOnlyList<string> arguments,
        string? workingDirectory = null,
        CancellationToken cancellationToken = default);
}
