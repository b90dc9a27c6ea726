using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Updates;

/// <summary>
/// Syncs the MigrationPlugin repository working tree to the release branch, then optionally
/// runs the local installer script from that branch (Windows PowerShell or macOS/Linux bash).
/// </summary>
public interface IMigrationPluginBranchSync
{
    /// <summary>
    /// Refreshes the repository working tree to match <c>origin/release</c>.
    /// </summary>
    Task<Result> EnsureReleasedBranchAsync();

    /// <summary>
    /// Hands off to the CLI at <paramref name="entryPointPath"/> after the release update has
    /// downloaded and installed the artifact.
    /// </summary>
    Task<Result> HandOffToAsync(string entryPointPath);
}
