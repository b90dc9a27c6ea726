/*
 * Writes a single dbt package to its own folder: a package-level dbt_project.yml, any macros, and
 * a source specification. WritePackage drives the steps in sequence and catches exceptions from
 * all of them. Only the macro writer's boolean affects the return value. Artifacts are split by
 * runtime type with OfType, so each writer sees only DbtMacro or DbtSourceEntry items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Serialization;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt.Writers;

/// <summary>
/// Writes DBT package files to disk.
/// </summary>
[Export(typeof(IDbtPackageWriter))]
public class DbtPackageWriter : IDbtPackageWriter
{
    private const string MacrosFolderName = "macros";
    private const string DefaultPackageVersion = "1.0.0";
    private const string DefaultConfigVersion = "2";

    private readonly IFileSystemService fileSystemService;
    private readonly IYamlSerializer yamlSerializer;
    private readonly IDbtMacroWriter dbtMacroWriter;
    private readonly IDbtSourceSpecWriter dbtSourceSpecWriter;
    private readonly ILogger logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="DbtPackageWriter"/> class.
    /// </summary>
    /// <param name="fileSystemService">The file system service.</param>
    /// <param name="yamlSerializer">The YAML serializer.</param>
    /// <param name="dbtMacroWriter">The dbt macro writer.</param>
    /// <param name="dbtSourceSpecWriter">The source specification writer.</param>
    /// <param name="logger">The logger instance.</param>
    [ImportingConstructor]
    public DbtPackageWriter(
        IFileSystemService fileSystemService,
        IYamlSerializer yamlSerializer,
        IDbtMacroWriter dbtMacroWriter,
        IDbtSourceSpecWriter dbtSourceSpecWriter,
        ILogger logger)
    {
        this.fileSystemService = fileSystemService;
        this.yamlSerializer = yamlSerializer;
        this.dbtMacroWriter = dbtMacroWriter;
        this.dbtSourceSpecWriter = dbtSourceSpecWriter;
        this.logger = logger;
    }

    /// <inheritdoc />
    public bool WritePackage(DbtPackage package, string packageOutputPath)
    {
        // A null package is logged and counted as success, so callers iterating packages do not
        // fail on it.
        if (package == null)
        {
            logger.LogWarning("Skipping null dbt package");
            return true;
        }

        try
        {
            logger.LogInformation("Writing dbt package '{PackageName}' to {OutputPath}", package.Name, packageOutputPath);

            fileSystemService.CreateDirectory(packageOutputPath);

            WritePackageProjectSpec(package, packageOutputPath);

            var macrosSuccess = WriteMacros(
                package.Artifacts.OfType<DbtMacro>(),
                packageOutputPath);

            // The source writer is called even when the package has no source entries, in which
            // case it receives an empty sequence. Its outcome reaches the caller only by throwing,
            // which turns into false below.
            WriteSources(
                package.Artifacts.OfType<DbtSourceEntry>(),
                packageOutputPath);

            // The spec and source steps return nothing, so a true result here means they did not
            // throw and the macro writer reported success.
            return macrosSuccess;
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Failed to write dbt package: {PackageName}", package.Name);
            return false;
        }
    }

    private void WritePackageProjectSpec(DbtPackage package, string packageOutputPath)
    {
        // Only the file-name part of the package name, as returned by the file system service,
        // becomes the dbt project name.
        var packageName = fileSystemService.GetFileName(package.Name);

        var projectSpec = new DbtPackageProjectSpec(
            packageName,
            DefaultPackageVersion,
            DefaultConfigVersion,
            [MacrosFolderName]);

        // Only namespaced project variables with a non-null value are written. ToDictionary throws
        // on a duplicate ConstantReference, and that exception makes WritePackage return false.
        var vars = package.Variables
            .Where(v => EtlVariableDefinition.IsNamespacedProjectVariable(v) && v.Value != null)
            .ToDictionary(v => v.ConstantReference!, v => v.Value!);
        if (vars.Count > 0)
            projectSpec.Vars = vars;

        var yaml = yamlSerializer.Serialize(projectSpec);
        var specFilePath = fileSystemService.PathCombine(packageOutputPath, "dbt_project.yml");
        fileSystemService.WriteAllText(specFilePath, yaml);
    }

    private bool WriteMacros(
        IEnumerable<DbtMacro> macros,
        string packagePath)
    {
        // With no macros, no macros folder is created and the step counts as success.
        if (!macros.Any())
            return true;

        var macrosPath = fileSystemService.PathCombine(packagePath, MacrosFolderName);
        fileSystemService.CreateDirectory(macrosPath);

        // The macro writer receives the package path, not the macros folder path created just
        // above.
        return dbtMacroWriter.WriteMacros(macros, packagePath);
    }

    private void WriteSources(
        IEnumerable<DbtSourceEntry> sources,
        string packagePath)
    {
        dbtSourceSpecWriter.WriteSourceSpec(sources, packagePath, null, null);
    }
}
