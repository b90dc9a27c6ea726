using System.Linq;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;

namespace Snowflake.SnowConvert.Jobs.Services.Project;

/// <summary>
/// Discovers the observation <c>exec_log.csv</c> inside a project's testbed directory and
/// falls back to any other execution CSV found there.
/// </summary>
public sealed class TestbedExecutionLogResolver
{
    /// <summary>File pattern for execution CSV logs (includes the observation CSV).</summary>
    public const string ExecLogSearchPattern = "*.csv";

    private readonly IFileSystemService _fileSystem;

    public TestbedExecutionLogResolver(IFileSystemService fileSystem)
    {
        _fileSystem = fileSystem;
    }

    /// <summary>
    /// Returns the absolute path of the execution log in the project's testbed directory: the
    /// observation CSV (<c>exec_log.csv</c>) when present, otherwise the first execution CSV in
    /// the project's testbed directory.
    /// </summary>
    /// <returns>The resolved path, or null when no testbed execution log exists.</returns>
    public string? Discover(string projectRoot)
    {
        // A blank or whitespace root yields null instead of combining against the current
        // directory.
        if (string.IsNullOrWhiteSpace(projectRoot)) return null;
        var testbedDir = Path.Combine(projectRoot, ProjectPaths.Testbed);
        if (!_fileSystem.DirectoryExists(testbedDir)) return null;
        // The observation log wins over every other CSV, whatever its name sorts as.
        var observation = Path.Combine(testbedDir, "exec_log.csv");
        if (_fileSystem.FileExists(observation)) return observation;
        // Ordinal sorting by file name keeps the fallback choice stable across platforms and
        // listing order; an empty directory yields null.
        return _fileSystem.GetFiles(testbedDir, ExecLogSearchPattern)
            .OrderBy(Path.GetFileName, StringComparer.Ordinal)
            .FirstOrDefault();
    }
}
