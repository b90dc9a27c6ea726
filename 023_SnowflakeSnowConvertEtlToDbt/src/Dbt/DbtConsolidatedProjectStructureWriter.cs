using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Bindings;
using Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Serialization;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <inheritdoc cref="IDbtConsolidatedProjectStructureWriter" />
[Export(typeof(IDbtConsolidatedProjectStructureWriter))]
public class DbtConsolidatedProjectStructureWriter : IDbtConsolidatedProjectStructureWriter
{
    private readonly IFileSystemService fileSystemService;
    private readonly IYamlSerializer yamlSerializer;
    private readonly IDbtPackagesSpecWriter packagesSpecWriter;
    private readonly IDbtProfileSpecWriter profileSpecWriter;
    private readonly ILogger logger;

    /// <summary>
    /// These folders are created under the output path for every project. The analyses and
    /// snapshots paths named in the spec are not in this list, so they are not created here.
    /// </summary>
    readonly IEnumerable<string> defaultDirectories =
    [
        "models",
        "seeds",
        "tests",
        "macros",
    ];

    [ImportingConstructor]
    public DbtConsolidatedProjectStructureWriter(
        IFileSystemService fileSystemService,
        IYamlSerializer yamlSerializer,
        IDbtPackagesSpecWriter packagesSpecWriter,
        IDbtProfileSpecWriter profileSpecWriter,
        ILogger logger)
    {
        this.fileSystemService = fileSystemService;
        this.yamlSerializer = yamlSerializer;
        this.packagesSpecWriter = packagesSpecWriter;
        this.profileSpecWriter = profileSpecWriter;
        this.logger = logger;
    }

    /// <inheritdoc />
    public bool InitializeProjectStructure(
        string outputPath,
        string packageName,
        IReadOnlyDictionary<string, IEnumerable<DbtFolderHook>> folderHooksByDataFlow,
        IReadOnlyDictionary<string, string> martsOnSchemaChangeByDataFlow,
        IReadOnlyList<string> dataFlowNames,
        IEnumerable<EtlVariableDefinition> variables) =>
        InitializeProjectStructure(
            outputPath,
            packageName,
            folderHooksByDataFlow,
            martsOnSchemaChangeByDataFlow,
            dataFlowNames,
            variables,
            packageReferences: new HashSet<string>(),
            etlBasePath: string.Empty,
            // Workload path has no full-pipeline profile binding to thread through.
            binding: null,
            user: null,
            validationError: null);

    /// <inheritdoc />
    public bool InitializeProjectStructure(
        string outputPath,
        string packageName,
        IReadOnlyDictionary<string, IEnumerable<DbtFolderHook>> folderHooksByDataFlow,
        IReadOnlyList<string> dataFlowNames,
        IEnumerable<EtlVariableDefinition> variables,
        ISet<string> packageReferences,
        string etlBasePath,
        DbtBindingResolution binding,
        string user,
        DbtOutputBindingsValidationError validationError) =>
        InitializeProjectStructure(
            outputPath,
            packageName,
            folderHooksByDataFlow,
            new Dictionary<string, string>(),
            dataFlowNames,
            variables,
            packageReferences,
            etlBasePath,
            binding,
            user,
            validationError);

    /// <summary>
    /// Creates a consolidated dbt project structure that contains multiple logical data flows.
    /// </summary>
    /// <param name="outputPath">Root output folder where the consolidated dbt project is generated.</param>
    /// <param name="packageName">Package associated with all provided data flows.</param>
    /// <param name="folderHooksByDataFlow">
    /// Folder-level model hooks (for example, custom namespaces) keyed by logical data flow name.
    /// </param>
    /// <param name="martsOnSchemaChangeByDataFlow">
    /// dbt incremental <c>on_schema_change</c> value per data flow (e.g. <c>append_new_columns</c> when package properties are set).
    /// </param>
    /// <param name="dataFlowNames">Logical data flow names included in the consolidated project.</param>
    /// <param name="variables">
    /// Project-level variables to emit into the dbt project spec's <c>vars:</c> block,
    /// keyed by variable name with script-typed values.
    /// </param>
    /// <param name="packageReferences">
    /// Set of SSIS converted packages outputs required to make this package conversion work.
    /// </param>
    /// <param name="etlBasePath">
    /// Basepath of the full ETL pipeline folder, relative to this package's output folder.
    /// Used to generate relative paths to the referenced packages in the <paramref name="packageReferences"/> set
    /// </param>
    /// <param name="binding">
    /// Resolved <c>--output-bindings</c> output entry. <paramref name="binding"/>.OutputName
    /// drives <c>profile:</c>; null when no entry applies, in which case <c>target:</c>/<c>outputs:</c>
    /// are omitted from the generated <c>profiles.yml</c> and dbt resolves the profile via <c>dbt_project.yml</c>'s
    /// <c>profile:</c> key alone.
    /// </param>
    /// <param name="user">
    /// Snowflake user emitted as <c>target.user</c> in the generated <c>profiles.yml</c>, or <see langword="null"/>
    /// to omit the key. The Snowflake role is intentionally not surfaced — snowsql's default role drives connections.
    /// </param>
    /// <param name="validationError">
    /// When set, the writer logs the failure (for example, the SSIS package name is missing from the
    /// <c>projects:</c> section of an output-bindings file) and omits <c>target:</c>/<c>outputs:</c>
    /// from the generated <c>profiles.yml</c>; dbt then resolves the profile via
    /// <c>dbt_project.yml</c>'s <c>profile:</c> key alone, matching the "no binding applied" path.
    /// </param>
    /// <returns>
    /// <see langword="true"/> when the structure and project specification were generated successfully;
    /// otherwise, <see langword="false"/>.
    /// </returns>
    private bool InitializeProjectStructure(
        string outputPath,
        string packageName,
        IReadOnlyDictionary<string, IEnumerable<DbtFolderHook>> folderHooksByDataFlow,
        IReadOnlyDictionary<string, string> martsOnSchemaChangeByDataFlow,
        IReadOnlyList<string> dataFlowNames,
        IEnumerable<EtlVariableDefinition> variables,
        ISet<string> packageReferences,
        string etlBasePath,
        DbtBindingResolution binding,
        string user,
        DbtOutputBindingsValidationError validationError)
    {
        // Every step runs even after an earlier one fails, because &= does not short-circuit. The
        // profile and packages files are still written when directory creation or the project spec
        // fails, and the caller sees a single false for any failure.
        var areDirectoriesCreated = CreateDirectories(outputPath);
        areDirectoriesCreated &= WriteProjectSpecification(outputPath, packageName, folderHooksByDataFlow, martsOnSchemaChangeByDataFlow, dataFlowNames, variables);
        areDirectoriesCreated &= profileSpecWriter.WriteProfileSpecification(outputPath, binding, user, validationError);
        areDirectoriesCreated &= packagesSpecWriter.WritePackagesSpecification(outputPath, packageReferences, etlBasePath);
        return areDirectoriesCreated;
    }

    /// <summary>
    /// Tries every default folder even if an earlier one fails, so one bad folder does not stop the
    /// others from being created. It returns true only if all of them succeeded.
    /// </summary>
    private bool CreateDirectories(string outputPath)
    {
        var areDirectoriesCreated = true;
        foreach (var directory in defaultDirectories)
        {
            areDirectoriesCreated &= CreateDirectory(outputPath, directory);
        }

        return areDirectoriesCreated;
    }

    /// <summary>
    /// Any exception is logged with the folder and output path and turned into false. This keeps a
    /// file system failure from ending the whole project write.
    /// </summary>
    private bool CreateDirectory(string outputPath, string directoryName)
    {
        try
        {
            var directoryPath = fileSystemService.PathCombine(outputPath, directoryName);
            fileSystemService.CreateDirectory(directoryPath);
            return true;
        }
        catch (Exception ex)
        {
            logger.LogError(
                ex,
                "Failed to create directory {DirectoryName} at {OutputPath}",
                directoryName,
                outputPath);
            return false;
        }
    }

    /// <summary>
    /// Serializes the consolidated spec, adds the header, and writes dbt_project.yml at the output
    /// root. Any failure in building, serializing or writing is logged and reported as false
    /// instead of thrown.
    /// </summary>
    private bool WriteProjectSpecification(
        string outputPath,
        string packageName,
        IReadOnlyDictionary<string, IEnumerable<DbtFolderHook>> folderHooksByDataFlow,
        IReadOnlyDictionary<string, string> martsOnSchemaChangeByDataFlow,
        IReadOnlyList<string> dataFlowNames,
        IEnumerable<EtlVariableDefinition> variables)
    {
        try
        {
            var projectSpec = GetProjectSpecification(dataFlowNames, folderHooksByDataFlow, martsOnSchemaChangeByDataFlow, variables);
            var specContent = new StringBuilder(yamlSerializer.Serialize(projectSpec));
            var projectSpecFilePath = fileSystemService.PathCombine(outputPath, "dbt_project.yml");
            var headerComment = BuildHeaderComment(packageName, dataFlowNames);
            // The header is inserted at position 0 after the YAML is serialized, so the newline
            // goes in first and the header second. The result is the header, a line break, then
            // the YAML, and the "##" lines stay YAML comments at the top of dbt_project.yml.
            specContent.Insert(0, Environment.NewLine);
            specContent.Insert(0, headerComment);
            fileSystemService.WriteAllText(projectSpecFilePath, specContent.ToString());
            logger.LogInformation(
                "Wrote consolidated dbt project specification to {ProjectSpecFilePath}",
                projectSpecFilePath);
            return true;
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Failed to write consolidated dbt project specification");
            return false;
        }
    }

    /// <summary>
    /// Builds the "##" comment block that names the package and then each data flow in input order.
    /// With two data flows this gives three lines: one for the package and one per data flow.
    /// </summary>
    private static string BuildHeaderComment(string packageName, IReadOnlyList<string> dataFlowNames)
    {
        var commentBuilder = new StringBuilder($"## dbt project for package '{packageName}'");
        foreach (var dataFlowName in dataFlowNames)
        {
            _ = commentBuilder
                .Append(Environment.NewLine)
                .Append($"## data flow: {dataFlowName}");
        }

        return commentBuilder.ToString();
    }

    /// <summary>
    /// Builds one models configuration per data flow name. Every name in dataFlowNames must be a
    /// usable dictionary key, so a null name would throw here and be reported as a failed spec
    /// write.
    /// </summary>
    private DbtConsolidatedProjectSpec GetProjectSpecification(
        IReadOnlyList<string> dataFlowNames,
        IReadOnlyDictionary<string, IEnumerable<DbtFolderHook>> folderHooksByDataFlow,
        IReadOnlyDictionary<string, string> martsOnSchemaChangeByDataFlow,
        IEnumerable<EtlVariableDefinition> variables)
    {
        var modelsFolderStructure = new DbtConsolidatedProjectModelsFolderStructure();
        foreach (var dataFlowName in dataFlowNames)
        {
            // A data flow without hooks gets an empty hook list rather than being skipped, so
            // every listed data flow still gets its own entry under models.
            var folderHooks = folderHooksByDataFlow.TryGetValue(dataFlowName, out var hooks)
                ? hooks
                : [];
            // The return value is ignored on purpose. A data flow missing from the map leaves
            // onSchemaChange null, and the builder receives that null as "no value".
            martsOnSchemaChangeByDataFlow.TryGetValue(dataFlowName, out var onSchemaChange);
            // Entries are keyed by data flow name with the indexer, so a repeated name in
            // dataFlowNames overwrites the earlier entry instead of throwing. The header comment
            // would still list that name twice.
            modelsFolderStructure.DataFlows[dataFlowName] = DbtProjectModelsConfigurationBuilder.Build(folderHooks, onSchemaChange, logger);
        }

        // The project name and profile are fixed literal values. The same Name and Profile are
        // written for every package, whatever packageName is.
        var projectSpec = new DbtConsolidatedProjectSpec(
            name: "YOUR_PROJECT_NAME",
            version: "1.0.0",
            configVersion: 2,
            profile: "YOUR_PROFILE_NAME",
            modelPaths: ["models"],
            analysisPaths: ["analyses"],
            testPaths: ["tests"],
            seedPaths: ["seeds"],
            macroPaths: ["macros"],
            snapshotPaths: ["snapshots"],
            models: modelsFolderStructure);

        var varsDict = DbtProjectVarsBuilder.BuildVarsDictionary(variables);
        // The vars block is set only when at least one variable produced an entry. With no
        // variables, the Vars property is left unset, so the generated project spec has no empty
        // vars block.
        if (varsDict.Count > 0)
        {
            projectSpec.Vars = varsDict;
        }

        return projectSpec;
    }
}
