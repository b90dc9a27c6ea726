using System;

namespace Snowflake.SnowConvert.Jobs.Services.Git;

/// <summary>
/// Thrown when a merge produces conflicts that require manual resolution.
/// </summary>
public class MergeConflictException(string branchName)
    : Exception($"Merge conflicts with branch '{branchName}'")
{
    /// <summary>
    /// Kept so callers can name the conflicting branch when they report it.
    /// </summary>
    public string BranchName { get; } = branchName;
}
