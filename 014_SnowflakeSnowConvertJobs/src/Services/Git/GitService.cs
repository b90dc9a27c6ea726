/*
 * Provides two diff services on top of the git wrapper: the unified diff text of two paths, and
 * opening the two paths in an external diff viewer. Both run git from the project root found from
 * the process working directory, or from that directory itself when no root is found. Opening a
 * viewer tries the configured git difftool first and falls back to VS Code. The git paths report
 * failures as Result values with GIT error codes, and the VS Code path reduces them to false.
 */
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using CliWrap;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Git;

public class GitService : Infrastructure.IGitService
{
    private readonly Infrastructure.IGitOperations _gitOperations;
    private readonly Project.IProjectService _projectService;
    private readonly ILogger<GitService> _logger;

    public GitService(Infrastructure.IGitOperations gitOperations, Project.IProjectService projectService, ILogger<GitService> logger)
    {
        _gitOperations = gitOperations;
        _projectService = projectService;
        _logger = logger;
    }

    public async Task<Result<string>> GetUnifiedDiffAsync(string sourcePath, string targetPath)
    {
        try
        {
            // TryRead yields either the directory or the error, and the error is passed back
            // unchanged.
            if (!GetGitWorkingDirectory().TryRead(out var workingDirectory, out var readError))
            {
                return Result<string>.Failure(readError);
            }

            // Target is passed as the first path and source as the second, so the diff shows how
            // to get from target to source.
            var (exitCode, stdout, stdErr) = await _gitOperations.GetNoIndexUnifiedDiffAsync(workingDirectory, targetPath, sourcePath);
            // exit 0 = identical, exit 1 = differences found.
            if (exitCode is 0 or 1)
            {
                return Result<string>.Success(stdout);
            }

            _logger.LogWarning(
                "git diff --no-index failed (exit={ExitCode}). stderr: {StdErr}",
                exitCode,
                stdErr);
            // Exit codes above 1 mean git itself failed, for example when a path does not exist.
            // Code and stderr travel with the failure.
            return Result<string>.Failure("GIT0009", ("exitCode", exitCode), ("stderr", stdErr));
        }
        catch (System.Exception ex)
        {
            _logger.LogWarning(ex, "Failed to run git diff command");
            return Result<string>.Failure("GIT0009", ("error", ex.Message));
        }
    }

    public async Task<Result> OpenDiffToolAsync(string sourcePath, string targetPath)
    {
        _logger.LogInformation("Opening diff - Source: {SourcePath}, Target: {TargetPath}", sourcePath, targetPath);

        // Success from either tool ends the search. VS Code is only tried after the git difftool
        // path has failed for any reason.
        var gitResult = await TryOpenWithGitDiffToolAsync(sourcePath, targetPath);
        if (gitResult.Ok)
        {
            return Result.Success();
        }

        _logger.LogDebug("Git difftool failed, trying VS Code as fallback");
        if (await TryOpenWithVsCodeAsync(sourcePath, targetPath))
        {
            return Result.Success();
        }

        _logger.LogError("No diff tool available. Configure git difftool or install VS Code.");
        // When both tools fail, the git failure (GIT0007, GIT0010, GIT0009 or a working-directory
        // error) is what the caller sees. The VS Code outcome is only logged.
        return gitResult;
    }

    private async Task<Result> TryOpenWithGitDiffToolAsync(string sourcePath, string targetPath)
    {
        if (!GetGitWorkingDirectory().TryRead(out var workingDirectory, out var workingDirectoryError))
        {
            return Result.Failure(workingDirectoryError);
        }

        // Checked before anything else so a missing git gives GIT0007 instead of a generic command
        // error.
        if (!await _gitOperations.IsGitAvailableAsync(workingDirectory))
        {
            _logger.LogDebug("Git is not installed or not available");
            return Result.Failure("GIT0007");
        }

        try
        {
            // Without a diff.tool setting git would prompt or fall back to its own choice, so an
            // unset value stops here with GIT0010.
            var diffToolName = await _gitOperations.GetConfigValueAsync(workingDirectory, "diff.tool");
            if (string.IsNullOrWhiteSpace(diffToolName))
            {
                _logger.LogDebug("No git difftool configured");
                return Result.Failure("GIT0010");
            }

            var (exitCode, stdErr) = await _gitOperations.OpenNoIndexDiffToolAsync(workingDirectory, targetPath, sourcePath);
            const int DiffExitCode = 1;
            
            // Exit 1 counts as success only when stderr is empty. For example, exit 1 with "fatal:
            // ..." on stderr is a failure, while exit 1 with no stderr is accepted.
            bool gitSuccess = exitCode == 0 || (exitCode == DiffExitCode && string.IsNullOrWhiteSpace(stdErr));

            if (gitSuccess)
            {
                _logger.LogInformation(
                    "Opened git difftool: {Source} vs {Target}",
                    sourcePath,
                    targetPath
                );
                return Result.Success();
            }

            _logger.LogDebug(
                "git difftool failed (exit={ExitCode}). stderr: {StdErr}",
                exitCode,
                stdErr
            );
            return Result.Failure("GIT0009", ("exitCode", exitCode), ("stderr", stdErr));
        }
        catch (System.Exception ex)
        {
            _logger.LogDebug(ex, "Failed to run git difftool command");
            return Result.Failure("GIT0009", ("error", ex.Message));
        }
    }

    protected virtual async Task<bool> TryOpenWithVsCodeAsync(string sourcePath, string targetPath)
    {
        try
        {
            // --wait makes the call block until the diff is closed in VS Code. Output is not
            // captured, only the exit code is used. Here source comes first and target second.
            var result = await Cli.Wrap("code")
                .WithArguments(["--diff", "--wait", sourcePath, targetPath])
                .WithValidation(CommandResultValidation.None)
                .ExecuteAsync();

            if (result.ExitCode == 0)
            {
                _logger.LogInformation(
                    "Opened VS Code diff: {Source} vs {Target}",
                    sourcePath,
                    targetPath
                );
                return true;
            }

            _logger.LogDebug("VS Code diff failed with exit code {ExitCode}", result.ExitCode);
            return false;
        }
        catch (System.Exception ex)
        {
            _logger.LogDebug(ex, "VS Code not available");
            return false;
        }
    }

    private Result<string> GetGitWorkingDirectory()
    {
        // The process working directory is read through its own Result, so a failure to get it
        // surfaces as that error.
        if (!Infrastructure.Utils.ProcessWorkingDirectory.TryGet().TryRead(out var currentDirectory, out var currentDirectoryError))
        {
            return Result<string>.Failure(currentDirectoryError);
        }

        // A null project root falls back to the current directory, so git runs there instead of
        // failing.
        return Result<string>.Success(_projectService.FindProjectRoot(currentDirectory) ?? currentDirectory);
    }
}
