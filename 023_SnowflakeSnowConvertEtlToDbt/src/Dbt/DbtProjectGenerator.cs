/*
 * Builds one dbt project for a single data pipeline by passing its artifacts to injected writers
 * for project structure, source spec, models and macros. Output bindings resolved for the pipeline
 * choose which writer overloads receive database, schema, user and validation-error details.
 * Location-override metadata adds project vars and switches to an override source spec. The
 * shorter AddDataPipelineArtifacts overloads fill in defaults and forward to the fullest one,
 * which succeeds only when structure, models and macros all report success, and turns any
 * exception into a logged error and false.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Bindings;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Generator class for building an entire dbt project using composition.
/// </summary>
[System.ComponentModel.Composition.Export(typeof(IDbtProjectGenerator))]
public class DbtProjectGenerator : IDbtProjectGenerator
{
    private readonly IDbtSourceSpecWriter dbtSourceSpecWriter;

    private readonly IDbtModelsWriter dbtModelsWriter;

    private readonly IDbtProjectStructureWriter dbtProjectStructureWriter;

    private readonly IDbtMacroWriter dbtMacroWriter;

    private readonly IDbtOutputBindingsResolver bindingsResolver;

    private readonly IEtlEwiService etlEwiService;

    private readonly ILogger logger;

    /// <summary>
    /// Kept as an instance field so its state persists across calls to AddDataPipelineArtifacts on
    /// this generator.
    /// </summary>
    private readonly DbtBindingsValidationIssueReporter bindingsValidationIssueReporter = new();

    /// <summary>
    /// MEF calls this constructor to inject the exported writer, resolver, service and logger
    /// implementations.
    /// </summary>
    [System.ComponentModel.Composition.ImportingConstructorAttribute]
    public DbtProjectGenerator(
        IDbtSourceSpecWriter dbtSourceSpecWriter,
        IDbtModelsWriter dbtModelsWriter,
        IDbtProjectStructureWriter dbtProjectStructureWriter,
        IDbtMacroWriter dbtMacroWriter,
        IDbtOutputBindingsResolver bindingsResolver,
        IEtlEwiService etlEwiService,
        ILogger logger
    )
    {
        this.dbtSourceSpecWriter = dbtSourceSpecWriter;
        this.dbtModelsWriter = dbtModelsWriter;
        this.dbtProjectStructureWriter = dbtProjectStructureWriter;
        this.dbtMacroWriter = dbtMacroWriter;
        this.bindingsResolver = bindingsResolver;
        this.etlEwiService = etlEwiService;
        this.logger = logger;
    }

    /// <inheritdoc cref="IDbtProjectGenerator.AddDataPipelineArtifacts(EtlDbtProjectContents, string, string)"/>
    public bool AddDataPipelineArtifacts(EtlDbtProjectContents artifacts, string dataPipelineName, string outputPath)
    {
        // Forwards with an empty variable list.
        return AddDataPipelineArtifacts(artifacts, dataPipelineName, outputPath, []);
    }

    /// <inheritdoc cref="IDbtProjectGenerator.AddDataPipelineArtifacts(EtlDbtProjectContents, string, string, IEnumerable{EtlVariableDefinition})"/>
    public bool AddDataPipelineArtifacts(EtlDbtProjectContents artifacts, string dataPipelineName, string outputPath, IEnumerable<EtlVariableDefinition> variables)
    {
        // Forwards with an empty package set and an empty base path, which turns off package
        // artifacts below.
        return AddDataPipelineArtifacts(artifacts, dataPipelineName, outputPath, variables, new HashSet<string>(), string.Empty);
    }

    /// <inheritdoc cref="IDbtProjectGenerator.AddDataPipelineArtifacts(EtlDbtProjectContents, string, string, IEnumerable{EtlVariableDefinition}, ISet{string}, string)"/>
    public bool AddDataPipelineArtifacts(EtlDbtProjectContents artifacts, string dataPipelineName, string outputPath, IEnumerable<EtlVariableDefinition> variables, ISet<string> packageReferences, string etlBasePath)
    {
        // Forwards with null override metadata, so the override var and override source-spec paths
        // are skipped.
        return AddDataPipelineArtifacts(artifacts, dataPipelineName, outputPath, variables, packageReferences, etlBasePath, overrideMetadata: null);
    }

    /// <inheritdoc cref="IDbtProjectGenerator.AddDataPipelineArtifacts(EtlDbtProjectContents, string, string, IEnumerable{EtlVariableDefinition}, ISet{string}, string, MappingLocationOverrideMetadata)"/>
    public bool AddDataPipelineArtifacts(EtlDbtProjectContents artifacts, string dataPipelineName, string outputPath, IEnumerable<EtlVariableDefinition> variables, ISet<string> packageReferences, string etlBasePath, MappingLocationOverrideMetadata? overrideMetadata)
    {
        try
        {
            // Copied into a list because override defaults and referenced-var defaults are
            // appended before the structure writer receives it.
            List<EtlVariableDefinition> variablesList = [.. variables];
            var bindingResolution = bindingsResolver.Resolve(dataPipelineName);
            var user = bindingsResolver.User;
            var bindingValidationError = bindingsResolver.ValidationError;
            // Any single non-null field, including the user, counts as bindings. For example, a
            // warehouse set on its own still selects the binding-aware overloads.
            var hasBindings = bindingResolution.Database != null
                || bindingResolution.Schema != null
                || user != null
                || bindingResolution.Role != null
                || bindingResolution.Warehouse != null
                || bindingResolution.Account != null;

            // Package artifacts need at least one package reference and a non-blank ETL base path.
            // The shorter overloads supply neither, so they never include package artifacts.
            var includePackageArtifacts = packageReferences.Count > 0 && !string.IsNullOrWhiteSpace(etlBasePath);
            var isOverrideMapping = overrideMetadata is { IsOverrideMapping: true };

            // SSIS-1831: surface location-override placeholder keys as dbt project vars with their
            // resolved defaults. Binding-resolved database and schema keep precedence over source
            // database and schema placeholders.
            if (isOverrideMapping)
            {
                // The null-forgiving operator is sound here because isOverrideMapping is true only
                // for non-null metadata.
                variablesList.AddRange(BuildLocationOverrideVarDefaults(overrideMetadata!, bindingResolution));
            }

            // Runs after the override vars are added, so the list passed in already contains them.
            variablesList.AddRange(DbtProjectVarsBuilder.DefaultsForReferencedVars(variablesList, artifacts.DbtArtifacts));

            // Runs before any writer, and on every path; a null error is passed through as well.
            RegisterBindingsValidationIssueOnce(bindingValidationError);

            logger.LogInformation("Building dbt project in {OutputPath}", outputPath);

            var hasBindingValidationError = bindingValidationError is not null;
            var projectStructureInitialized = false;
            // Four-way choice: with or without package artifacts, each with or without bindings. A
            // validation error alone also takes the binding-aware path, so the error reaches the
            // writer.
            if (includePackageArtifacts && (hasBindings || hasBindingValidationError))
            {
                projectStructureInitialized = dbtProjectStructureWriter.InitializeProjectStructure(
                    outputPath, variablesList, packageReferences, etlBasePath, artifacts,
                    bindingResolution, user, bindingValidationError);
            }
            else if (includePackageArtifacts)
            {
                projectStructureInitialized = dbtProjectStructureWriter.InitializeProjectStructure(
                    outputPath, variablesList, packageReferences, etlBasePath, artifacts, null, null);
            }
            else if (hasBindings || hasBindingValidationError)
            {
                projectStructureInitialized = dbtProjectStructureWriter.InitializeProjectStructure(
                    outputPath, variablesList, artifacts,
                    bindingResolution, user, bindingValidationError);
            }
            else
            {
                projectStructureInitialized = dbtProjectStructureWriter.InitializeProjectStructure(
                    outputPath, variablesList, artifacts, null, null);
            }

            // Materialized once so the source, model and macro passes all enumerate the same
            // artifacts.
            var artifactList = artifacts.DbtArtifacts.ToList();
            var sourceEntries = GetSourceEntries(artifactList);
            // Override mappings get the override source spec even when bindings exist. Otherwise
            // bindings, or a validation error, select the binding-aware spec.
            if (isOverrideMapping)
            {
                dbtSourceSpecWriter.WriteOverrideSourceSpec(overrideMetadata!, sourceEntries, outputPath, bindingResolution);
            }
            else if (hasBindings || hasBindingValidationError)
            {
                dbtSourceSpecWriter.WriteSourceSpec(sourceEntries, outputPath, bindingResolution, bindingValidationError);
            }
            else
            {
                dbtSourceSpecWriter.WriteSourceSpec(sourceEntries, outputPath);
            }

            var models = GetModels(artifactList);
            var modelsWritten = dbtModelsWriter.WriteModels(models, outputPath);

            var macros = artifactList.OfType<DbtMacro>();
            // Explicit-location macros are added for override mappings, or when any DbtModel
            // requires absolute-schema macros.
            if (isOverrideMapping || artifactList.OfType<DbtModel>().Any(model => model.RequiresAbsoluteSchemaMacros))
            {
                macros = DbtExplicitLocationMacros.AppendMissing(macros);
            }

            var macrosWritten = dbtMacroWriter.WriteMacros(macros, outputPath);

            // Source-spec writing returns no status, so only structure, models and macros decide
            // success. A false from one step does not stop the later steps from running.
            var success = projectStructureInitialized && modelsWritten && macrosWritten;

            if (success)
            {
                logger.LogInformation("Successfully built dbt project in {OutputPath}", outputPath);
            }

            return success;
        }
        catch (Exception ex)
        {
            // Exceptions from resolving, building vars or writing are logged and reported as false
            // instead of thrown. Files written before the failure are not undone here.
            logger.LogError(ex, "Unexpected error when building dbt project: {Message}", ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Builds one <see cref="EtlVariableDefinition"/> per varifiable location override instance
    /// (dbName / schema / table placeholder), resolving the schema default against the binding
    /// schema so staging <c>_source.yml</c> auto-generation emits <c>schema: "{{ var('x') }}"</c>
    /// instead of inlined DataFlow CLI values (SSIS-1831).
    /// </summary>
    internal static IEnumerable<EtlVariableDefinition> BuildLocationOverrideVarDefaults(
        MappingLocationOverrideMetadata overrideMetadata,
        DbtBindingResolution binding)
    {
        foreach (var instance in overrideMetadata.Instances)
        {
            // Instances the metadata does not mark for varifying yield no vars.
            if (!overrideMetadata.ShouldVarify(instance))
            {
                continue;
            }

            // Each varified instance yields exactly three vars, in the order database, schema,
            // table.
            var resolvedDb = ResolveDbDefault(instance, binding.Database);
            yield return MakeProjectVar(instance.DbVarKey, resolvedDb);

            // A real schema default wins; only the DefaultSourceSchema placeholder falls back to
            // the binding schema. For example, YOUR_SCHEMA with a binding of 'SALES' gives
            // 'SALES', and with no binding schema it stays YOUR_SCHEMA.
            var resolvedSchema = !string.Equals(instance.SchemaDefault, DbtConstants.DefaultSourceSchema, StringComparison.Ordinal)
                ? instance.SchemaDefault
                : (binding.Schema ?? instance.SchemaDefault);
            yield return MakeProjectVar(instance.SchemaVarKey, resolvedSchema);

            // The table default is used as is, with no binding fallback.
            yield return MakeProjectVar(instance.TableVarKey, instance.TableDefault);
        }
    }

    /// <summary>
    /// Every override var is a VARCHAR project variable keyed by namespace name, with an empty
    /// scope hierarchy.
    /// </summary>
    private static EtlVariableDefinition MakeProjectVar(string key, string value)
    {
        return new EtlVariableDefinition
        {
            Name = key,
            Value = value,
            DataType = "VARCHAR",
            IsProjectVariable = true,
            KeyShape = EtlVariableKeyShape.NamespaceName,
            ScopeHierarchy = [],
        };
    }

    /// <summary>
    /// Keeps the instance database default unless it ordinally equals the DefaultSourceDatabase
    /// placeholder, in which case a non-null binding database replaces it. For example, YOUR_DB
    /// with a binding of 'ANALYTICS' gives 'ANALYTICS', while 'RAW' stays 'RAW'.
    /// </summary>
    internal static string ResolveDbDefault(InstanceLocationOverride instance, string? bindingDatabase)
    {
        if (!string.Equals(instance.DbDefault, DbtConstants.DefaultSourceDatabase, StringComparison.Ordinal))
        {
            return instance.DbDefault;
        }

        return bindingDatabase ?? instance.DbDefault;
    }

    private void RegisterBindingsValidationIssueOnce(DbtOutputBindingsValidationError? validationError)
    {
        bindingsValidationIssueReporter.RegisterOnce(validationError, etlEwiService, logger);
    }

    private IEnumerable<DbtSourceEntry> GetSourceEntries(IEnumerable<IDbtArtifact> artifacts)
        => DbtSourceEntryResolver.GetSourceEntries(artifacts);

    private IEnumerable<IDbtModel> GetModels(IEnumerable<IDbtArtifact> artifacts)
    {
        // Only artifacts implementing IDbtModel pass; macros and source entries are handled by
        // their own writers.
        return artifacts.Where(artifact => artifact is IDbtModel).Cast<IDbtModel>();
    }
}
