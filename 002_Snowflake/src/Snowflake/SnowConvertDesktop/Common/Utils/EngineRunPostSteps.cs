using Miberia.Common.Contracts.CodeProcessor;

namespace Snowflake.SnowConvertDesktop.Common.Utils;

/// <summary>
/// Housekeeping an engine does after validating parameters and after a run, on every host (pipe
/// host, in-process engines).
/// </summary>
public static class EngineRunPostSteps
{
    private const string DotMiberiaDirectoryName = ".miberia";
    private const string RepositoryDirectoryName = "CommonEF";
    private const string LockFilePattern = "*.lck";

    /// <summary>
    /// Validation may create the engine's working folder (.miberia) under the output path; it is
    /// removed so that validating leaves no files behind.
    /// </summary>
    public static void AfterValidation(string outputPath)
    {
        if (string.IsNullOrEmpty(outputPath))
        {
            return;
        }

        var workingDirectory = Path.Combine(outputPath, DotMiberiaDirectoryName);
        try
        {
            if (Directory.Exists(workingDirectory))
            {
                Directory.Delete(workingDirectory, recursive: true);
            }
        }
        catch (IOException)
        {
            // A folder still in use stays; the next run reuses it.
        }
        catch (UnauthorizedAccessException)
        {
        }
    }

    /// <summary>
    /// Releases the lock files the run left in its repository under the real output path, so a
    /// later run can open that repository again.
    /// </summary>
    public static void AfterExecution(WorkerExecutionParameters workerExecutionParameters)
    {
        if (workerExecutionParameters == null)
        {
            return;
        }

        var outputPath = GetRealOutputPath(workerExecutionParameters);
        if (string.IsNullOrEmpty(outputPath))
        {
            return;
        }

        var repositoryPath = Path.Combine(outputPath, DotMiberiaDirectoryName, RepositoryDirectoryName);
        if (!Directory.Exists(repositoryPath))
        {
            return;
        }

        foreach (var lockFile in Directory.EnumerateFiles(repositoryPath, LockFilePattern, SearchOption.AllDirectories))
        {
            try
            {
                File.Delete(lockFile);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }

    /// <summary>
    /// The folder the results really go to: the "Root" additional parameter when given, else the
    /// output path.
    /// </summary>
    public static string GetRealOutputPath(WorkerExecutionParameters executionParameters)
    {
        if (executionParameters.AdditionalParameters != null
            && executionParameters.AdditionalParameters.TryGetValue("Root", out var root))
        {
            return root;
        }

        return executionParameters.OutputPath;
    }
}
