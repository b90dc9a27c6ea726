using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Utils;

/// <summary>
/// Detection of the "current directory was removed" condition: when the process' current
/// directory is deleted while it is still running, the next call that needs it fails.
/// </summary>
public static class ProcessWorkingDirectory
{
    /// <summary>
    /// Probes the process' current directory. The "current directory not found" and
    /// permission-denied failures are converted into the diagnosable INT0006 failure here.
    /// </summary>
    public static Result<string> TryGet()
    {
        try
        {
            // A deleted current directory makes this call throw, so a returned path means the
            // directory was still reachable.
            return Result<string>.Success(Directory.GetCurrentDirectory());
        }
        // "current directory not found" and the permission denial a removed directory can
        // report — same dead-directory condition.
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            return Result<string>.Failure("INT0006", ex.Message);
        }
    }

    /// <summary>
    /// Confirms <see cref="TryGet"/> succeeds, for validation paths that should fail fast with
    /// an actionable message rather than trust the cached value.
    /// </summary>
    public static Result EnsureAvailable()
    {
        var cwd = TryGet();
        // The error is passed on unchanged, so callers see the same INT0006 code and message as
        // from TryGet.
        return cwd.Ok ? Result.Success() : Result.Failure(cwd.Error!);
    }
}
