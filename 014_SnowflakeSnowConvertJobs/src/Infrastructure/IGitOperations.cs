/*
 * Asynchronous git commands the job services run, each taking the directory to run in as its first
 * argument; GitOperations is the implementation named in the summary.
 */
using System.Threading.Tasks;

namespace Snowflake.SnowConvert.Jobs.Infrastructure;

/// <summary>
/// Runs git commands in a working directory (see <see cref="Snowflake.SnowConvert.Jobs.Services.Git.GitOperations"/>).
/// </summary>
public interface IGitOperations
{
    Task<bool> IsGitAvailableAsync(string workingDirectory);

    Task<string?> GetConfigValueAsync(string workingDirectory, string key);

    Task<bool> IsRepositoryAsync(string workingDirectory);

    Task<string> GetCurrentBranchAsync(string workingDirectory);

    Task<bool> HasPendingChangesAsync(string workingDirectory);

    Task CheckoutAsync(string workingDirectory, string branchName);

    Task CreateBranchAsync(string workingDirectory, string branchName);

    Task<bool> BranchExistsAsync(string workingDirectory, string branchName);

    Task<bool> HasMergeInProgressAsync(string workingDirectory);

    Task StageAllAsync(string workingDirectory);

    Task StageAsync(string workingDirectory, string path);

    Task CommitAsync(string workingDirectory, string message);

    Task MergeAsync(string workingDirectory, string branchName);

    Task ResetAsync(string workingDirectory, bool hard = false);

    Task InitializeAsync(string workingDirectory);

    Task<string> GetDiffAsync(string workingDirectory, string? path = null);

    Task<string> GetBranchDiffAsync(string workingDirectory, string baseBranch, string compareBranch);

    /// <summary>
    /// Unlike IGitService, which takes the source then the target, both no-index calls take the
    /// target path before the source path, so callers must pass them in that order.
    /// </summary>
    Task<(int ExitCode, string StandardOutput, string StandardError)> GetNoIndexUnifiedDiffAsync(string workingDirectory, string targetPath, string sourcePath);

    /// <summary>
    /// These two return the exit code and captured error text as values, so the caller can inspect
    /// a non-zero exit itself.
    /// </summary>
    Task<(int ExitCode, string StandardError)> OpenNoIndexDiffToolAsync(string workingDirectory, string targetPath, string sourcePath);
}
