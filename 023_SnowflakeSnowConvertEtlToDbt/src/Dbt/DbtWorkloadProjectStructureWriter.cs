/*
 * Lays out a dbt workload project on disk: it creates the standard top-level folders, writes a
 * dbt_project.yml whose models section is grouped by package and data flow, and then delegates the
 * profile file to the profile spec writer. InitializeProjectStructure runs the three steps in
 * order and ANDs their results, so one failed step does not stop the later ones. The project YAML
 * is serialized from a spec object and then prefixed with a "##" comment header that lists
 * packages, data flows and renamed models.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Serialization;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

[Export(typeof(IDbtWorkloadProjectStructureWriter))]
public class DbtWorkloadProjectStructureWriter : IDbtWorkloadProjectStructureWriter
{
    private readonly IFileSystemService fileSystemService;
    private readonly IYamlSerializer yamlSerializer;
    private readonly IDbtProfileSpecWriter profileSpecWriter;
    private readonly ILogger logger;

    /// <summary>
    /// Folders created under the output path. The spec also lists analyses and snapshots paths, but
    /// those folders are not created here.
    /// </summary>
    private readonly IEnumerable<string> defaultDirectories =
    [
        "models",
        "seeds",
        "tests",
        "macros"
    ];

    [ImportingConstructor]
    public DbtWorkloadProjectStructureWriter(
        IFileSystemService fileSystemService,
        IYamlSerializer yamlSerializer,
        IDbtProfileSpecWriter profileSpecWriter,
        ILogger logger)
    {
        this.fileSystemService = fileSystemService;
        this.yamlSerializer = yamlSerializer;
        this.profileSpecWriter = profileSpecWriter;
        this.logger = logger;
    }

    public bool InitializeProjectStructure(
        string outputPath,
        string workloadProjectName,
        IReadOnlyList<WorkloadPackageArtifacts> packages,
        IEnumerable<EtlVariableDefinition> variables,
        IReadOnlyList<WorkloadModelRename> renamedModels,
        WorkloadProfileBinding profileBinding)
    {
        // The combination relies on non-short-circuit order: &= still runs
        // WriteProjectSpecification after a directory failure.
        var result = CreateDirectories(outputPath);
        result &= WriteProjectSpecification(outputPath, workloadProjectName, packages, variables, renamedModels);
        // The profile writer is called on the left of && so it runs even when result is already
        // false; swapping the operands would skip the profile file after any earlier failure.
        return profileSpecWriter.WriteProfileSpecification(outputPath, profileBinding.Binding, profileBinding.User, profileBinding.ValidationError)
            && result;
    }

    private static string BuildHeaderComment(
        string workloadProjectName,
        IReadOnlyList<WorkloadPackageArtifacts> packages,
        IReadOnlyList<WorkloadModelRename> renamedModels)
    {
        // Builds a block of "##" lines joined by Environment.NewLine with no trailing newline. For
        // example, one package with two flows and no renames gives four lines: the project line,
        // the package line and two indented flow lines.
        var headerBuilder = new StringBuilder($"## dbt project for workload '{workloadProjectName}'");
        foreach (var package in packages)
        {
            headerBuilder
                .Append(Environment.NewLine)
                .Append($"## {package.GroupLabel}: {package.PackageName}");

            foreach (var (flowName, _) in package.ArtifactsByDataFlow)
            {
                headerBuilder
                    .Append(Environment.NewLine)
                    .Append($"##   {package.DataFlowLabel}: {flowName}");
            }
        }

        foreach (var rename in renamedModels)
        {
            headerBuilder
                .Append(Environment.NewLine)
                .Append($"## renamed model: {rename.NewModelName} <- {rename.PackageName}/{rename.DataFlowName}/{rename.OriginalModelName}");
        }

        return headerBuilder.ToString();
    }

    private static DbtWorkloadProjectModelsFolderStructure BuildModelsFolderStructure(
        IReadOnlyList<WorkloadPackageArtifacts> packages, ILogger logger)
    {
        var structure = new DbtWorkloadProjectModelsFolderStructure();
        foreach (var package in packages)
        {
            var dataFlowConfigs = new Dictionary<string, DbtProjectModelsConfiguration>();
            foreach (var (flowName, flowArtifacts) in package.ArtifactsByDataFlow)
            {
                dataFlowConfigs[flowName] = DbtProjectModelsConfigurationBuilder.Build(
                    flowArtifacts.DbtArtifacts.OfType<DbtFolderHook>(),
                    flowArtifacts.MartsOnSchemaChange,
                    logger);
            }
            structure.Packages[package.PackageName] = dataFlowConfigs;
        }
        return structure;
    }

    private bool CreateDirectories(string outputPath)
    {
        var success = true;

        // Each folder is attempted independently. A failure is logged and marks the result false,
        // but the remaining folders are still tried.
        foreach (var directoryName in defaultDirectories)
        {
            try
            {
                var directoryPath = fileSystemService.PathCombine(outputPath, directoryName);
                fileSystemService.CreateDirectory(directoryPath);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Failed to create directory {DirectoryName} at {OutputPath}", directoryName, outputPath);
                success = false;
            }
        }

        return success;
    }

    private bool WriteProjectSpecification(
        string outputPath,
        string workloadProjectName,
        IReadOnlyList<WorkloadPackageArtifacts> packages,
        IEnumerable<EtlVariableDefinition> variables,
        IReadOnlyList<WorkloadModelRename> renamedModels)
    {
        try
        {
            // The project name and profile are fixed placeholders. The real workload name only
            // appears in the header comment.
            const string defaultProjectName = "YOUR_PROJECT_NAME";
            const string defaultProjectVersion = "1.0.0";
            const int defaultConfigVersion = 2;
            const string defaultProfile = "YOUR_PROFILE_NAME";

            var projectSpec = new DbtWorkloadProjectSpec(
                defaultProjectName,
                defaultProjectVersion,
                defaultConfigVersion,
                defaultProfile,
                ["models"],
                ["analyses"],
                ["tests"],
                ["seeds"],
                ["macros"],
                ["snapshots"],
                BuildModelsFolderStructure(packages, logger));

            var vars = DbtProjectVarsBuilder.BuildVarsDictionary(variables);
            // Vars is assigned only when there is at least one variable and otherwise stays at the
            // spec's default.
            if (vars.Count > 0)
                projectSpec.Vars = vars;

            var yamlBuilder = new StringBuilder(yamlSerializer.Serialize(projectSpec));
            // Both inserts go to position 0, so the header inserted second ends up first. The
            // result is header, newline, then YAML, which puts the serialized content on its own
            // line after the last "##" line.
            yamlBuilder.Insert(0, Environment.NewLine);
            yamlBuilder.Insert(0, BuildHeaderComment(workloadProjectName, packages, renamedModels));

            var specFilePath = fileSystemService.PathCombine(outputPath, "dbt_project.yml");
            fileSystemService.WriteAllText(specFilePath, yamlBuilder.ToString());
            logger.LogInformation("Wrote workload dbt project specification to {ProjectSpecFilePath}", specFilePath);
            return true;
        }
        catch (Exception ex)
        {
            // Any exception from building, serializing or writing is reported as false, and in
            // that case no dbt_project.yml may exist.
            logger.LogError(ex, "Failed to write workload dbt project specification");
            return false;
        }
    }
}
