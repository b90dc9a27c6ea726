/*
 * Shared base for runners, giving them a file-system service and the ETL input root they use to
 * derive where each source's dbt project is written.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;

namespace Snowflake.SnowConvert.EtlToDbt.Common;

/// <summary>
/// Runner with common functionality.
/// </summary>
public class BaseRunner
{
    private const string DbtOutputProjectsRoot = "dbtProjects";
    protected string EtlReplatformPath;

    [ImportingConstructor]
    protected BaseRunner(string etlReplatformPath, IFileSystemService fileSystemService)
    {
        EtlReplatformPath = etlReplatformPath;
        FileSystemService = fileSystemService;
    }

    protected IFileSystemService FileSystemService { get; }

    /// <summary>
    /// Builds migrationOutputDir/dbtProjects/&lt;source folder relative to
    /// EtlReplatformPath&gt;/&lt;source file name without extension&gt;. For example,
    /// /in/pkgs/Load.dtsx under root /in gives /out/dbtProjects/pkgs/Load. It also creates that
    /// directory before returning it.
    /// </summary>
    protected string GetOutputDirectoryNameForDbtProject(string sourceName, string migrationOutputDir)
    {
        var relativeProjectDirectory =
            FileSystemService.GetRelativePath(EtlReplatformPath, FileSystemService.GetDirectoryName(sourceName));
        var outputDirectory =
            FileSystemService.PathCombine(migrationOutputDir, DbtOutputProjectsRoot,
                relativeProjectDirectory, FileSystemService.GetFileNameWithoutExtension(sourceName));
        FileSystemService.CreateDirectory(outputDirectory);

        return outputDirectory;
    }
}
