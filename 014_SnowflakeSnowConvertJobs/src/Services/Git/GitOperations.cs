/*
 * Runs the git command-line tool as a child process in a given working directory and buffers its
 * output. Every method goes through RunGitAsync, which does not fail on a non-zero exit code.
 * Methods that must succeed use RunGitAsyncWithAssert, which turns a non-zero exit into an
 * InvalidOperationException built from git's stderr. Query methods read the exit code as a yes or
 * no answer instead. MergeAsync also tells conflicts apart from other failures and throws
 * MergeConflictException for them. No state is kept between calls.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using CliWrap;
using CliWrap.Buffered;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Jobs.Services.Git;

[ExcludeFromCodeCoverage(Justification = "Cannot be covered since it depends on an external Tool")]
public class GitOperations : Infrastructure.IGitOperations
{
    private readonly ILogger<GitOperations> _logger;

    public GitOperations(ILogger<GitOperations> logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// Any exception, such as the git executable not being found, is read as "not available" rather
    /// than passed on.
    /// </summary>
    public async Task<bool> IsGitAvailableAsync(string workingDirectory)
    {
        try
        {
            var result = await RunGitAsync(workingDirectory, "--version");

            return result.ExitCode == 0;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// git config --get exits non-zero when the key is unset, so an unset key and a blank value
    /// both come back as null.
    /// </summary>
    public async Task<string?> GetConfigValueAsync(string workingDirectory, string key)
    {
        var result = await RunGitAsync(workingDirectory, "config", "--get", key);
        if (result.ExitCode != 0)
        {
            return null;
        }

        var value = result.StandardOutput?.Trim();
        return string.IsNullOrWhiteSpace(value) ? null : value;
    }

    /// <summary>
    /// rev-parse --git-dir also succeeds from any subdirectory of a work tree, not only at its
    /// root.
    /// </summary>
    public async Task<bool> IsRepositoryAsync(string workingDirectory)
    {
        var result = await RunGitAsync(workingDirectory, "rev-parse", "--git-dir");

        return result.ExitCode == 0;
    }

    /// <summary>
    /// On a detached HEAD git prints the literal text "HEAD" here, not a branch name.
    /// </summary>
    public async Task<string> GetCurrentBranchAsync(string workingDirectory)
    {
        var result = await RunGitAsyncWithAssert(workingDirectory, "rev-parse", "--abbrev-ref", "HEAD");

        return result.StandardOutput.Trim();
    }

    public async Task<bool> HasPendingChangesAsync(string workingDirectory)
    {
        var result = await RunGitAsyncWithAssert(workingDirectory, "status", "--porcelain");

        // Porcelain output is empty for a clean tree, so any text means changes, including
        // untracked files. A failed status throws rather than reading as clean.
        return !string.IsNullOrWhiteSpace(result.StandardOutput);
    }

    public async Task CheckoutAsync(string workingDirectory, string branchName)
    {
        await RunGitAsyncWithAssert(workingDirectory, "checkout", branchName);

        _logger.LogDebug("Checked out branch: {BranchName}", branchName);
    }

    public async Task CreateBranchAsync(string workingDirectory, string branchName)
    {
        await RunGitAsyncWithAssert(workingDirectory, "branch", branchName);

        _logger.LogDebug("Created branch: {BranchName}", branchName);
    }

    /// <summary>
    /// rev-parse --verify accepts any revision, so a tag or commit id matching branchName also
    /// returns true.
    /// </summary>
    public async Task<bool> BranchExistsAsync(string workingDirectory, string branchName)
    {
        var result = await RunGitAsync(workingDirectory, "rev-parse", "--verify", branchName);

        return result.ExitCode == 0;
    }

    /// <summary>
    /// MERGE_HEAD only resolves while git is in the middle of a merge, for example after MergeAsync
    /// threw on conflicts.
    /// </summary>
    public async Task<bool> HasMergeInProgressAsync(string workingDirectory)
    {
        var result = await RunGitAsync(workingDirectory, "rev-parse", "--verify", "MERGE_HEAD");

        return result.ExitCode == 0;
    }

    public async Task StageAllAsync(string workingDirectory)
    {
        await RunGitAsyncWithAssert(workingDirectory, "add", "-A");

        _logger.LogDebug("Staged all changes");
    }

    /// <summary>
    /// The "--" makes git treat path as a path even if it starts with a dash.
    /// </summary>
    public async Task StageAsync(string workingDirectory, string path)
    {
        await RunGitAsyncWithAssert(workingDirectory, "add", "--", path);

        _logger.LogDebug("Staged: {Path}", path);
    }

    public async Task CommitAsync(string workingDirectory, string message)
    {
        await RunGitAsyncWithAssert(workingDirectory, "commit", "-m", message);

        _logger.LogDebug("Committed changes: {Message}", message);
    }

    /// <summary>
    /// The exit code is checked by hand instead of through RunGitAsyncWithAssert, so a conflict can
    /// be told apart from other failures.
    /// </summary>
    public async Task MergeAsync(string workingDirectory, string branchName)
    {
        var result = await RunGitAsync(workingDirectory, "merge", branchName);

        if (result.ExitCode == 0)
        {
            _logger.LogDebug("Merged branch: {BranchName}", branchName);
            return;
        }

        // Unmerged files indicate a merge conflict.
        // Resolving conflicts cannot be automated — throw so the app can report it to the user.
        var conflictResult = await RunGitAsync(workingDirectory, "ls-files", "-u");
        // ls-files -u lists unmerged index entries. Non-empty output means the merge stopped on
        // conflicts and the repository is left mid-merge.
        if (!string.IsNullOrWhiteSpace(conflictResult.StandardOutput))
        {
            _logger.LogWarning("Merge conflicts with branch {BranchName} require manual resolution", branchName);
            throw new MergeConflictException(branchName);
        }

        // Any other failure (e.g. working tree is dirty) should still surface as an error
        ThrowGitError(result);
    }

    /// <summary>
    /// Without --hard, git resets the index only and keeps working-tree edits. With --hard, both
    /// are discarded.
    /// </summary>
    public async Task ResetAsync(string workingDirectory, bool hard = false)
    {
        string[] args = hard ? ["reset", "--hard"] : ["reset"];
        await RunGitAsyncWithAssert(workingDirectory, args);

        _logger.LogDebug("Reset working directory (hard: {Hard})", hard);
    }

    public async Task InitializeAsync(string workingDirectory)
    {
        await RunGitAsyncWithAssert(workingDirectory, "init");

        _logger.LogDebug("Initialized git repository");
    }

    /// <summary>
    /// A null or empty path diffs the whole working tree against the index. Otherwise the diff is
    /// limited to that path after "--".
    /// </summary>
    public async Task<string> GetDiffAsync(string workingDirectory, string? path = null)
    {
        BufferedCommandResult result;

        if (string.IsNullOrEmpty(path))
        {
            result = await RunGitAsyncWithAssert(workingDirectory, "diff");
        }
        else
        {
            result = await RunGitAsyncWithAssert(workingDirectory, "diff", "--", path);
        }

        return result.StandardOutput;
    }

    public async Task<string> GetBranchDiffAsync(string workingDirectory, string baseBranch, string compareBranch)
    {
        // The two-dot range compares the tips of both branches directly. For example,
        // "main..feature" shows what feature has that differs from main.
        var result = await RunGitAsyncWithAssert(workingDirectory, "diff", baseBranch + ".." + compareBranch);
        return result.StandardOutput;
    }

    /// <summary>
    /// git diff --no-index exits 1 when the files differ, so the raw exit code is returned for the
    /// caller to judge. Null output streams are returned as empty strings.
    /// </summary>
    public async Task<(int ExitCode, string StandardOutput, string StandardError)> GetNoIndexUnifiedDiffAsync(
        string workingDirectory, string targetPath, string sourcePath)
    {
        var result = await RunGitAsync(
            workingDirectory,
            ["diff", "--no-index", "--", targetPath, sourcePath]
        );
        return (result.ExitCode, result.StandardOutput ?? string.Empty, result.StandardError ?? string.Empty);
    }

    public async Task<(int ExitCode, string StandardError)> OpenNoIndexDiffToolAsync(
        string workingDirectory, string targetPath, string sourcePath)
    {
        var result = await RunGitAsync(
            workingDirectory,
            ["difftool", "--no-index", "--no-prompt", "--", targetPath, sourcePath]
        );
        return (result.ExitCode, result.StandardError ?? string.Empty);
    }

    private async Task<BufferedCommandResult> RunGitAsync(string workingDirectory, params string[] arguments)
    {
        // Logged at trace level before the process starts, so the command line is recorded even if
        // starting it throws.
        _logger.LogTrace(
            "Executing: git {Arguments} in {WorkingDirectory}",
            string.Join(" ", arguments),
            workingDirectory
        );

        // Validation is off, so CliWrap returns non-zero exits as results instead of throwing. A
        // failure to start the process can still throw.
        return await Cli.Wrap("git")
            .WithArguments(arguments)
            .WithWorkingDirectory(workingDirectory)
            .WithValidation(CommandResultValidation.None)
            .ExecuteBufferedAsync();
    }

    /// <summary>
    /// Returns the result only on exit code 0. Any other code ends in ThrowGitError, which always
    /// throws.
    /// </summary>
    private async Task<BufferedCommandResult> RunGitAsyncWithAssert(string workingDirectory, params string[] arguments)
    {
        var result = await RunGitAsync(workingDirectory, arguments);
        if (result.ExitCode != 0)
        {
            ThrowGitError(result);
        }

        return result;
    }

    private void ThrowGitError(BufferedCommandResult result)
    {
        // Prefers git's trimmed stderr. For example, exit 128 with empty stderr gives "Git command
        // failed: Command failed with exit code 128".
        var error = !string.IsNullOrWhiteSpace(result.StandardError)
            ? result.StandardError.Trim()
            : $"Command failed with exit code {result.ExitCode}";

        _logger.LogWarning("Git command failed: {Error}", error);
        throw new InvalidOperationException($"Git command failed: {error}");
    }
}
