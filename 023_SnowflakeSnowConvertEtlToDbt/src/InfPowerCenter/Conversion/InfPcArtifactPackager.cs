using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Conversion;

/// <summary>
/// MEF-exported implementation that owns post-translation artifact bookkeeping
/// for an Informatica workflow's package tracker.
/// </summary>
/// <remarks>
/// <para>
/// The Route methods derive the package each artifact belongs to. Each method's
/// <c>repositoryName</c> parameter is supplied by the caller; the packager itself
/// does not derive repository names from paths.
/// </para>
/// <para>
/// <see cref="ComputePackageOutputPrefix"/> and <see cref="ReportFileNameFor"/>
/// compute paths relative to the ETL input path.
/// </para>
/// </remarks>
[Export(typeof(IInfPcArtifactPackager))]
public class InfPcArtifactPackager : IInfPcArtifactPackager
{
    private readonly IDbtPackageTracker packageTracker;
    private readonly IFileSystemService fileSystemService;
    private readonly IMigrationDataService migrationDataService;
    private readonly ILogger logger;

    /// <summary>
    /// MEF-importing constructor. Imports <see cref="IDbtPackageTracker"/>,
    /// <see cref="IFileSystemService"/>, <see cref="IMigrationDataService"/>,
    /// and <see cref="ILogger"/> from the host's export container.
    /// </summary>
    [ImportingConstructor]
    public InfPcArtifactPackager(
        IDbtPackageTracker packageTracker,
        IFileSystemService fileSystemService,
        IMigrationDataService migrationDataService,
        ILogger logger)
    {
        this.packageTracker = packageTracker;
        this.fileSystemService = fileSystemService;
        this.migrationDataService = migrationDataService;
        this.logger = logger;
    }

    /// <inheritdoc />
    public void RegisterPackage(string packageName, string packagePrefix)
    {
        packageTracker.RegisterPackage(packageName, packagePrefix);
    }

    /// <inheritdoc />
    public void RouteMappletArtifacts(
        string repositoryName,
        IReadOnlyDictionary<string, List<IDbtArtifact>> mappletArtifactsByFolder)
    {
        foreach (var (folderName, artifacts) in mappletArtifactsByFolder)
        {
            foreach (var artifact in artifacts)
            {
                string packageName;
                // Macros that name their own package go to a repository-scoped package; every
                // other artifact stays in its folder package.
                if (artifact is DbtMacro artifactMacro && !string.IsNullOrEmpty(artifactMacro.PackageName))
                {
                    packageName = fileSystemService.PathCombine(
                        repositoryName,
                        InfPcNameUtilities.GetFormattedFullNameForDdl(artifactMacro.PackageName));
                }
                else
                {
                    packageName = folderName;
                }

                packageTracker.AddArtifactToPackage(packageName, artifact);

                // When an artifact lands outside its folder package, the folder package gains a
                // dependency on that package so references still resolve.
                if (!string.Equals(packageName, folderName, StringComparison.OrdinalIgnoreCase))
                {
                    packageTracker.AddPackageDependency(folderName, packageName);
                }
            }
        }
    }

    /// <inheritdoc />
    public void RouteMappingMacros(
        string repositoryName,
        string folderName,
        IReadOnlyList<IDbtArtifact> artifacts)
    {
        foreach (var macro in artifacts.OfType<DbtMacro>())
        {
            string packageName;
            // A macro without a package name falls back to the folder, but either way the package
            // is scoped under the repository, unlike mapplet artifacts.
            if (string.IsNullOrEmpty(macro.PackageName))
            {
                packageName = fileSystemService.PathCombine(
                    repositoryName,
                    InfPcNameUtilities.GetFormattedFullNameForDdl(folderName));
            }
            else
            {
                packageName = fileSystemService.PathCombine(
                    repositoryName,
                    InfPcNameUtilities.GetFormattedFullNameForDdl(macro.PackageName));
            }

            packageTracker.AddArtifactToPackage(packageName, macro);
        }
    }

    /// <inheritdoc />
    public void AddMappletVariablesToPackage(
        string packageName,
        IReadOnlyList<EtlVariableDefinition> definitions)
    {
        // Only namespaced project variables are added; all others are skipped.
        foreach (var definition in definitions.Where(EtlVariableDefinition.IsNamespacedProjectVariable))
        {
            packageTracker.AddVariableToPackage(packageName, definition);
        }
    }

    /// <inheritdoc />
    public string ComputePackageOutputPrefix(string sourceFilePath)
    {
        var etlInputPath = migrationDataService.EtlInputPath;
        // No input root or no source path gives the default project (empty prefix).
        if (string.IsNullOrEmpty(etlInputPath) || string.IsNullOrEmpty(sourceFilePath))
        {
            return string.Empty;
        }

        try
        {
            // Walk up four directory levels from the source file to the family root.
            var fileDir = fileSystemService.GetDirectoryName(sourceFilePath);
            var workflowDir = fileSystemService.GetDirectoryName(fileDir);
            var folderDir = fileSystemService.GetDirectoryName(workflowDir);
            var familyDir = fileSystemService.GetDirectoryName(folderDir);
            // A path too shallow to have four parent levels ends here with an empty prefix.
            if (string.IsNullOrEmpty(familyDir))
            {
                return string.Empty;
            }

            var relative = fileSystemService.GetRelativePath(etlInputPath, familyDir);
            // Family dir AT the etl-input root (no enclosing package) →
            // contribute empty so mappings from this family flow into the
            // default project-level dbt_project.yml.
            if (string.IsNullOrEmpty(relative) || relative == ".")
            {
                return string.Empty;
            }
            // Defensive: a relative path that escapes etlInputPath via `..`
            // belongs to a different tree. Treat as root-level (contribute
            // nothing) rather than emitting a misleading dotted package name.
            var ups = relative.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            if (ups.Any(seg => seg == ".."))
            {
                return string.Empty;
            }
            return relative;
        }
        catch (Exception ex)
        {
            // Any path failure is logged and turned into an empty prefix, so packaging continues
            // at project level.
            logger.LogWarning(ex, "Failed to compute package output prefix for {SourceFile}", sourceFilePath);
            return string.Empty;
        }
    }

    /// <inheritdoc />
    public string ReportFileNameFor(string fileName)
    {
        // Unlike the prefix computation, this does not guard an empty input path or catch
        // exceptions.
        return fileSystemService.GetRelativePath(migrationDataService.EtlInputPath, fileName);
    }
}
