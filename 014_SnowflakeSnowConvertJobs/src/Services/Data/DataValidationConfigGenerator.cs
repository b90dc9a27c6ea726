/*
 * Builds a cloud data validation YAML config in one of three ways: from code units in a project's
 * registry, from a list of live source objects, or as a template of placeholders. It then writes
 * the config to the output path. Each public entry point follows the same order. Extraction and
 * sync options are resolved first and fail early with an error code. Next the config DTO is built,
 * then extraction, iceberg and synchronization settings are layered onto it before it is
 * serialized and written. Extraction strategy, external stage and iceberg profile can be taken
 * from a generated data-migration config, found by swapping the validation workflows folder in the
 * output path for the migration one, or from the project's own migration config.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;
using Snowflake.SnowConvert.Databases.Utils;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.Doctor;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;
using FindOptions = Snowflake.SnowConvert.CodeUnitRegistry.FindOptions;
using IcebergConfigDto = Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation.IcebergConfigDto;
using SynchronizationConfigDto = Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation.SynchronizationConfigDto;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Generates a data validation YAML configuration from a conversion project, a live source listing
/// or a template.
/// </summary>
public class DataValidationConfigGenerator : IDataValidationConfigGenerator
{
    /// <summary>
    /// The folder holding data-validation workflows; a run's data-migration config sits beside it.
    /// </summary>
    private static readonly string ValidationWorkflowsSegment = Path.Combine("data_validation", "workflows");
    /// <summary>
    /// The migration counterpart substituted for ValidationWorkflowsSegment when searching for a
    /// sibling migration config. Both segments are built with Path.Combine, so they use the
    /// platform separator and match output paths built the same way.
    /// </summary>
    private static readonly string MigrationWorkflowsSegment = Path.Combine("data_migration", "workflows");

    /// <summary>
    /// Used only by the project-based Generate path, to check that the registry exists and to fetch
    /// the code units to validate.
    /// </summary>
    private readonly ICodeUnitRegistryProvider _registryProvider;
    private readonly IProjectService _projectService;
    /// <summary>
    /// Consulted only for table entries in BuildConfig; views never get a partition column.
    /// </summary>
    private readonly IPartitionColumnSuggester _partitionSuggester;
    /// <summary>
    /// Existence checks, reads, listings, write times and the final write all go through this
    /// service. Path normalization still uses System.IO.Path directly.
    /// </summary>
    private readonly IFileSystemService _fileSystem;
    private readonly ILogger<DataValidationConfigGenerator> _logger;

    public DataValidationConfigGenerator(
        ICodeUnitRegistryProvider registryProvider,
        IProjectService projectService,
        IPartitionColumnSuggester partitionSuggester,
        IFileSystemService fileSystem,
        ILogger<DataValidationConfigGenerator> logger)
    {
        _registryProvider = registryProvider;
        _projectService = projectService;
        _partitionSuggester = partitionSuggester;
        _fileSystem = fileSystem;
        _logger = logger;
    }

    /// <inheritdoc />
    public Result<DataValidationConfigGenerationResult> Generate(
        string projectRoot,
        ProjectMetadata projectMetadata,
        DataValidationConfigGenerationOptions options)
    {
        // A --where filter is rejected with PRJ0020 for a code-conversion-only project. This check
        // runs before any file or registry access, so a rejected call has no side effects.
        if (!string.IsNullOrWhiteSpace(options.Where) &&
            projectMetadata.EffectiveProjectType == ProjectType.CodeConversionOnly)
        {
            return Result<DataValidationConfigGenerationResult>.Failure("PRJ0020");
        }

        // Extraction and sync are resolved before the registry is queried, so an invalid strategy
        // fails without touching the registry. Extraction resolution may read existing migration
        // configs to inherit a strategy.
        var extraction = ResolveExtraction(projectMetadata.SourceDialect, options, projectRoot);
        if (!extraction.Ok)
            return Result<DataValidationConfigGenerationResult>.Failure(extraction.Error!);

        var sync = ResolveSync(options);
        // Error is tested rather than Ok because a successful resolution can carry null Data when
        // no synchronization was asked for.
        if (sync.Error is { } syncError)
            return Result<DataValidationConfigGenerationResult>.Failure(syncError);

        // A null or blank filter is passed to the registry unchanged.
        var resolvedUnits = ResolveValidationUnits(projectRoot, options.Where);
        if (!resolvedUnits.Ok)
            return Result<DataValidationConfigGenerationResult>.Failure(resolvedUnits.Error!);

        var (resolvedTables, resolvedViews) = resolvedUnits.Data;
        // CDV0008 covers a filter or registry that yields neither tables nor views.
        if (resolvedTables.Count == 0 && resolvedViews.Count == 0)
            return Result<DataValidationConfigGenerationResult>.Failure("CDV0008");

        _logger.LogInformation(
            "Generating cloud data validation config for {TableCount} tables and {ViewCount} views",
            resolvedTables.Count,
            resolvedViews.Count);

        // Tables come first, then views. This combined list feeds only the unbound-token checks
        // below; the config itself builds the two groups separately.
        var allResolved = resolvedTables.Concat(resolvedViews).ToList();

        // Unbound target tokens matter only without a database override. With an override,
        // BuildConfig leaves every entry's TargetDatabase null, so per-object target databases are
        // never written.
        if (string.IsNullOrWhiteSpace(options.Database))
        {
            var unboundTargetTokens = TargetDatabaseBindingResolver.FindUnboundTokens(
                allResolved.Select(t => t.Target?.Database),
                options.TargetDatabaseBindings);
            if (unboundTargetTokens.Count > 0)
                return Result<DataValidationConfigGenerationResult>.Failure("CDV0018", ("Tokens", string.Join(", ", unboundTargetTokens)));
        }

        // The source-token check always runs. For each unit it inspects the part that holds the
        // source database, which is the schema part for dialects that omit the schema, and fails
        // with CDV0020 listing every unbound token.
        var unboundSourceTokens = TargetDatabaseBindingResolver.FindUnboundTokens(
            allResolved.Select(t => BoundSourcePart(t, projectMetadata.SourceDialect)),
            options.SourceDatabaseBindings);
        if (unboundSourceTokens.Count > 0)
            return Result<DataValidationConfigGenerationResult>.Failure("CDV0020", ("Tokens", string.Join(", ", unboundSourceTokens)));

        var sourcePlatform = projectMetadata.SourceDialect.ToOrchestratorSourceType();
        // The override, bindings and defaults passed here decide whether target database and
        // schema go on each entry or once at config level.
        var config = BuildConfig(resolvedTables, resolvedViews, sourcePlatform, options.Affinity, options.Database, options.Schema, options.TargetDatabaseBindings, options.SourceDatabaseBindings, projectMetadata.SourceDialect, options.DefaultTargetDatabase, options.DefaultTargetSchema);
        // Extraction is applied before iceberg and sync. Those two steps share
        // DefaultTableConfiguration, which BuildConfig may already have created to hold the
        // default target schema; each step only creates it when it is still null.
        ApplyExtraction(config, extraction.Data!, options.Output, projectRoot);
        ApplyIcebergProfile(config, options.Iceberg, options.Output, projectRoot);
        ApplySync(config, sync.Data, SyncStrategyRequested(options));
        // The returned path is the absolute path actually written, not the raw option value.
        var writtenPath = WriteConfig(config, options.Output);

        // TableCount excludes views, which are reported separately in ViewCount. A blank affinity
        // is reported as null, matching what the config holds.
        return Result<DataValidationConfigGenerationResult>.Success(new DataValidationConfigGenerationResult(
            OutputPath: writtenPath,
            TableCount: resolvedTables.Count,
            SourcePlatform: sourcePlatform,
            Affinity: string.IsNullOrWhiteSpace(options.Affinity) ? null : options.Affinity,
            ViewCount: resolvedViews.Count));
    }

    public Result<DataValidationConfigGenerationResult> GenerateTemplate(DataValidationConfigGenerationOptions options)
    {
        // A missing language leaves the dialect null, and extraction is then resolved without a
        // dialect.
        var dialect = string.IsNullOrWhiteSpace(options.SourceLanguage)
            ? null
            : SourceDialectExtensions.ParseDialect(options.SourceLanguage!);

        // In template mode ProjectRoot may be blank. The migration-config search then resolves a
        // relative output against the current directory and skips the project's own migration
        // config.
        var extraction = ResolveExtraction(dialect, options, options.ProjectRoot);
        if (!extraction.Ok)
            return Result<DataValidationConfigGenerationResult>.Failure(extraction.Error!);

        var sync = ResolveSync(options);
        if (sync.Error is { } syncError)
            return Result<DataValidationConfigGenerationResult>.Failure(syncError);

        var normalizedAffinity = string.IsNullOrWhiteSpace(options.Affinity) ? null : options.Affinity;
        // The language is parsed again here so that an unknown dialect becomes a placeholder
        // instead of a concrete platform name.
        var sourcePlatformChoices = ResolveTemplateSourcePlatform(options.SourceLanguage);

        var config = new CloudDataValidationConfigDto
        {
            // The source platform may be a placeholder the user fills in before running.
            SourcePlatform = sourcePlatformChoices,
            TargetPlatform = "Snowflake",
            Affinity = normalizedAffinity,
            ValidationConfiguration = CreateDefaultValidationConfiguration(),
            // A single placeholder table so the file is a valid schema; the user replaces it.
            Tables =
            [
                new TableValidationConfigDto
                {
                    // Each angle-bracket value marks a field the user must replace before the
                    // config can be run.
                    FullyQualifiedName = "<SOURCE_TABLE_FQN>",
                    TargetDatabase = "<TARGET_DATABASE>",
                    TargetSchema = "<TARGET_SCHEMA>",
                    TargetName = "<TARGET_TABLE>"
                }
            ]
        };
        // Inherited extraction, iceberg and sync settings are applied to the template just as in
        // the other modes, so a template can still pick up a stage or iceberg profile from an
        // existing migration config.
        ApplyExtraction(config, extraction.Data!, options.Output, options.ProjectRoot);
        ApplyIcebergProfile(config, options.Iceberg, options.Output, options.ProjectRoot);
        ApplySync(config, sync.Data, SyncStrategyRequested(options));
        var writtenPath = WriteConfig(config, options.Output);

        _logger.LogInformation("Generated cloud data validation config template at {OutputPath}", writtenPath);

        // TableCount is 1 for the single placeholder entry.
        return Result<DataValidationConfigGenerationResult>.Success(new DataValidationConfigGenerationResult(
            OutputPath: writtenPath,
            TableCount: 1,
            SourcePlatform: sourcePlatformChoices,
            Affinity: normalizedAffinity));
    }

    /// <summary>
    /// Turns the <c>--source-language</c> into a single concrete <c>sourcePlatform</c> or, when it is
    /// absent, unparseable or unknown, the <c>&lt;SOURCE_PLATFORM&gt;</c> placeholder.
    /// </summary>
    private static string ResolveTemplateSourcePlatform(string? sourceLanguage)
    {
        // No language given, so no platform can be chosen.
        if (string.IsNullOrWhiteSpace(sourceLanguage))
        {
            return "<SOURCE_PLATFORM>";
        }
        // ParseDialect can return null. A null result and SourceDialect.Unknown both fall back to
        // the same placeholder.
        var dialect = SourceDialectExtensions.ParseDialect(sourceLanguage!);
        return dialect is null || dialect == SourceDialect.Unknown
            ? "<SOURCE_PLATFORM>"
            : dialect.Value.ToOrchestratorSourceType();
    }

    /// <inheritdoc />
    public Result<DataValidationConfigGenerationResult> GenerateFromSource(
        IReadOnlyList<ObjectMetadataDto> tables,
        DataValidationConfigGenerationOptions options)
    {
        // The dialect is optional here as well. When it is null, the source platform below becomes
        // the placeholder.
        var dialect = string.IsNullOrWhiteSpace(options.SourceLanguage)
            ? null
            : SourceDialectExtensions.ParseDialect(options.SourceLanguage!);

        var extraction = ResolveExtraction(dialect, options, options.ProjectRoot);
        if (!extraction.Ok)
            return Result<DataValidationConfigGenerationResult>.Failure(extraction.Error!);

        var sync = ResolveSync(options);
        if (sync.Error is { } syncError)
            return Result<DataValidationConfigGenerationResult>.Failure(syncError);

        // An empty listing is checked after extraction and sync, so an invalid strategy is
        // reported ahead of CDV0008.
        if (tables.Count == 0)
            return Result<DataValidationConfigGenerationResult>.Failure("CDV0008");

        _logger.LogInformation(
            "Generating cloud data validation config from {TableCount} enumerated source tables",
            tables.Count);

        // Only a missing dialect gives the placeholder; a parsed dialect is mapped directly.
        var sourcePlatform = dialect is null ? "<SOURCE_PLATFORM>" : dialect.Value.ToOrchestratorSourceType();
        // Every target part is derived from the same source part as the FQN. For example, source
        // db SALES, schema dbo and table orders give a target of SALES / dbo / orders after
        // target-identifier normalization.
        var validationEntries = tables.Select(t => new TableValidationConfigDto
        {
            FullyQualifiedName = BuildFullyQualifiedName(
                CloudWorkflowTargetIdentifierNormalization.NormalizeQuotedPart(t.ParentDatabase),
                CloudWorkflowTargetIdentifierNormalization.NormalizeQuotedPart(t.ParentSchema),
                CloudWorkflowTargetIdentifierNormalization.NormalizeQuotedPart(t.Name)),
            TargetDatabase = CloudWorkflowTargetIdentifierNormalization.ToDataConfigTargetIdentifier(t.ParentDatabase),
            TargetSchema = CloudWorkflowTargetIdentifierNormalization.ToDataConfigTargetIdentifier(t.ParentSchema),
            TargetName = CloudWorkflowTargetIdentifierNormalization.ToDataConfigTargetIdentifier(t.Name),
            // No catalog to derive key columns from in live-source mode, so they must be authored manually.
            IndexColumnList = null
        }).ToArray();

        // Whitespace-only affinity and connection values are treated as absent.
        var normalizedAffinity = string.IsNullOrWhiteSpace(options.Affinity) ? null : options.Affinity;
        // The source connection is echoed in the result only; it is not written into the config.
        var sourceConnection = string.IsNullOrWhiteSpace(options.SourceConnection) ? null : options.SourceConnection;

        var config = new CloudDataValidationConfigDto
        {
            SourcePlatform = sourcePlatform,
            TargetPlatform = "Snowflake",
            Affinity = normalizedAffinity,
            ValidationConfiguration = CreateDefaultValidationConfiguration(),
            Tables = validationEntries
        };
        ApplyExtraction(config, extraction.Data!, options.Output, options.ProjectRoot);
        ApplyIcebergProfile(config, options.Iceberg, options.Output, options.ProjectRoot);
        ApplySync(config, sync.Data, SyncStrategyRequested(options));
        var writtenPath = WriteConfig(config, options.Output);

        return Result<DataValidationConfigGenerationResult>.Success(new DataValidationConfigGenerationResult(
            OutputPath: writtenPath,
            TableCount: tables.Count,
            SourcePlatform: sourcePlatform,
            Affinity: normalizedAffinity,
            SourceConnection: sourceConnection));
    }

    /// <summary>
    /// Resolves the requested tables and views from the code unit registry.
    /// </summary>
    private Result<(IReadOnlyList<CodeUnit> Tables, IReadOnlyList<CodeUnit> Views)> ResolveValidationUnits(
        string projectRoot,
        string? where)
    {
        // Without an initialized registry there are no code units to read, so this fails with
        // CRG1001 and includes the expected registry path in the error.
        if (!_registryProvider.IsRegistryInitialized(projectRoot))
        {
            var paths = _projectService.GetPaths(projectRoot);
            return Result<(IReadOnlyList<CodeUnit>, IReadOnlyList<CodeUnit>)>.Failure(
                "CRG1001",
                "The Code Unit Registry must be initialized. Run 'scai code add' or 'scai code convert' first.",
                ("registryPath", paths.Registry));
        }

        // The registry applies the filter itself; every unit it returns is then split into tables
        // and views here.
        var findResult = _registryProvider.FindAll(
            projectRoot,
            new FindOptions
            {
                Filter = where
            });

        if (!findResult.Ok)
            return Result<(IReadOnlyList<CodeUnit>, IReadOnlyList<CodeUnit>)>.Failure(findResult.Error!);

        // A unit that is both a table and a view counts as a table only.
        var tables = findResult.Data!.Where(cu => IsOfType(cu, ObjectType.Table)).ToList();
        // A unit counts as a view only if neither side is a table. A unit that is a table on one
        // side and a view on the other lands in tables alone, so nothing is listed twice.
        var views = findResult.Data!.Where(cu => !IsOfType(cu, ObjectType.Table) && IsOfType(cu, ObjectType.View)).ToList();
        _logger.LogInformation(
            "Registry returned {TotalCount} code units, {TableCount} tables and {ViewCount} views after filtering",
            findResult.Data!.Count,
            tables.Count,
            views.Count);
        return Result<(IReadOnlyList<CodeUnit>, IReadOnlyList<CodeUnit>)>.Success((tables, views));
    }

    private static bool IsOfType(CodeUnit codeUnit, ObjectType type)
    {
        // A match on either the source or the target object type is enough. Units with neither
        // side set match nothing.
        return codeUnit.Source?.ObjectType == type || codeUnit.Target?.ObjectType == type;
    }

    /// <summary>
    /// Builds the project-mode config. When an override is set, target database and schema are
    /// placed once at config level (database) or in the default table configuration (schema), and
    /// cleared on each entry. Otherwise each entry carries its own bound and normalized target
    /// names, and the config-level values fall back to the supplied defaults. Tables and views go
    /// through one entry builder, which differs only in key and partition handling.
    /// </summary>
    private CloudDataValidationConfigDto BuildConfig(
        IReadOnlyList<CodeUnit> tables,
        IReadOnlyList<CodeUnit> views,
        string sourcePlatform,
        string? affinity,
        string? databaseOverride,
        string? schemaOverride,
        IReadOnlyDictionary<string, string>? targetDatabaseBindings,
        IReadOnlyDictionary<string, string>? sourceDatabaseBindings,
        SourceDialect sourceDialect,
        string? defaultTargetDatabase,
        string? defaultTargetSchema)
    {
        // Only a real override is normalized; otherwise the per-object bindings applied below supply the names.
        var targetDatabaseOverride = string.IsNullOrWhiteSpace(databaseOverride)
            ? null
            : CloudWorkflowTargetIdentifierNormalization.ToDataConfigTargetIdentifier(databaseOverride);
        // Same rule as the database override: whitespace-only counts as no override.
        var targetSchemaOverride = string.IsNullOrWhiteSpace(schemaOverride)
            ? null
            : CloudWorkflowTargetIdentifierNormalization.ToDataConfigTargetIdentifier(schemaOverride);

        // Picks the config-level target database: the normalized override if present, else the
        // normalized default target database, else null. For example, with no override and default
        // "analytics", the config gets the normalized form of "analytics" and entries keep their
        // own bound databases.
        string? BuildEntryDefault(string? overrideValue) =>
            overrideValue
                ?? (string.IsNullOrWhiteSpace(defaultTargetDatabase) ? null : CloudWorkflowTargetIdentifierNormalization.ToDataConfigTargetIdentifier(defaultTargetDatabase));

        // Picks the schema for the default table configuration: override first, then the default
        // target schema. When both are absent, no default table configuration is created here.
        string? DefaultTableSchema() =>
            targetSchemaOverride
                ?? (string.IsNullOrWhiteSpace(defaultTargetSchema) ? null : CloudWorkflowTargetIdentifierNormalization.ToDataConfigTargetIdentifier(defaultTargetSchema));

        // Pairs each unit with its source FQN first, so a unit whose FQN cannot be built is
        // dropped before any key or partition lookup.
        TableValidationConfigDto[] BuildEntries(IReadOnlyList<CodeUnit> units, bool isView) =>
            units.Select(t => (Code: t, Fqn: BuildFullyQualifiedName(t, sourceDialect, sourceDatabaseBindings)))
                .Where(pair =>
                {
                    // An empty FQN means every source part was null or empty; such a unit cannot
                    // be addressed in the config.
                    if (!string.IsNullOrEmpty(pair.Fqn)) return true;
                    // The unit id is logged because no name is available for a unit that is
                    // skipped.
                    _logger.LogWarning("Skipping code unit with no resolvable fully qualified name: {Id}", pair.Code.Id);
                    return false;
                })
                .Select(pair =>
                {
                    // Views carry no primary keys, so their key columns stay unset.
                    var (indexColumnList, targetIndexColumnList) = isView
                        ? (null, null)
                        : ResolvePrimaryKeyColumns(pair.Code);
                    // This warning fires for views too, because their key columns are always null.
                    if (indexColumnList is null)
                    {
                        _logger.LogWarning(
                            "No primary-key columns found for {Fqn}; indexColumnList must be set manually before enabling rowValidation.",
                            pair.Fqn);
                    }
                    // Only tables get a suggested partition column.
                    var partitionColumn = isView ? null : _partitionSuggester.Suggest(pair.Code);
                    // Tables get a warning when no partition column was suggested; views are
                    // excluded because they never get one.
                    if (partitionColumn is null && !isView)
                    {
                        _logger.LogWarning(
                            "No partition-key column found for {Fqn}; columnNamesToPartitionBy must be set manually before enabling partitioned row validation.",
                            pair.Fqn);
                    }
                    // The target database goes through the target bindings before normalization,
                    // so a bound token is replaced by its configured database name.
                    return new TableValidationConfigDto
                    {
                        FullyQualifiedName = pair.Fqn,
                        // Left unset when a database override applies at config level.
                        TargetDatabase = targetDatabaseOverride is not null ? null
                            : CloudWorkflowTargetIdentifierNormalization.ToDataConfigTargetIdentifier(
                                TargetDatabaseBindingResolver.Resolve(pair.Code.Target?.Database, targetDatabaseBindings)),
                        // Left unset when a schema override applies through the default table configuration.
                        TargetSchema = targetSchemaOverride is not null ? null : CloudWorkflowTargetIdentifierNormalization.ToDataConfigTargetIdentifier(pair.Code.Target?.Schema),
                        TargetName = CloudWorkflowTargetIdentifierNormalization.ToDataConfigTargetIdentifier(pair.Code.Target?.Name),
                        IndexColumnList = indexColumnList,
                        TargetIndexColumnList = targetIndexColumnList,
                        ColumnNamesToPartitionBy = partitionColumn is null ? null : [partitionColumn]
                    };
                })
                .ToArray();

        // Views are set to null instead of an empty array when there are none. Tables always get
        // an array, possibly empty if every unit was skipped.
        return new CloudDataValidationConfigDto
        {
            SourcePlatform = sourcePlatform,
            TargetPlatform = "Snowflake",
            TargetDatabase = BuildEntryDefault(targetDatabaseOverride),
            DefaultTableConfiguration = DefaultTableSchema() is { } s ? new DefaultTableConfigurationDto { TargetSchema = s } : null,
            Affinity = string.IsNullOrWhiteSpace(affinity) ? null : affinity,
            ValidationConfiguration = CreateDefaultValidationConfiguration(),
            Tables = BuildEntries(tables, false),
            Views = BuildEntries(views, true) is { Length: > 0 } viewEntries ? viewEntries : null
        };
    }

    /// <summary>
    /// Default validation pipeline: schema and row validation on, metrics off, an early-stop check
    /// every 5 minutes, up to 1000 failed rows and continuing on failure.
    /// </summary>
    private static ValidationConfigurationDto CreateDefaultValidationConfiguration()
    {
        // Every config starts from these values. ApplyExtraction later adds an extraction block to
        // this same object when the strategy is not regular.
        return new ValidationConfigurationDto
        {
            SchemaValidation = true,
            MetricsValidation = false,
            RowValidation = true,
            EarlyStopCheckIntervalMinutes = 5,
            MaxFailedRowsNumber = 1000,
            ContinueOnFailure = true
        };
    }

    /// <summary>
    /// Resolves extraction options and reuses the source project's generated workflow options
    /// when the caller relies on its default values.
    /// </summary>
    private Result<ExtractionStrategyCatalog.Resolved> ResolveExtraction(
        SourceDialect? dialect,
        DataValidationConfigGenerationOptions options,
        string projectRoot)
    {
        // Tracks whether the strategy came from a migration config rather than from the caller.
        var inheritWorkflowDefaults = false;
        // An explicit strategy option always wins, and no migration config is read for it.
        var strategy = options.ExtractionStrategy;
        if (string.IsNullOrWhiteSpace(strategy))
        {
            // This returns a value only for a usable strategy with an external stage, as filtered
            // in ReadLatestMigrationExtraction.
            var migrationExtraction = ReadLatestMigrationExtraction(options.Output, projectRoot);
            if (migrationExtraction is { } inherited)
            {
                strategy = inherited.Strategy;
                inheritWorkflowDefaults = true;
            }
        }

        // The fifth argument is true unless a strategy was inherited, so inherited strategies
        // resolve with the migration workflow's defaults instead of the caller's.
        return ExtractionStrategyCatalog.Resolve(
            dialect,
            strategy,
            options.ObjectStore,
            null,
            !inheritWorkflowDefaults,
            false,
            false);
    }

    /// <summary>
    /// Writes a non-regular extraction strategy into the validation configuration, with the external
    /// stage copied from the latest data-migration config when one applies.
    /// </summary>
    private void ApplyExtraction(
        CloudDataValidationConfigDto config,
        ExtractionStrategyCatalog.Resolved extraction,
        string output,
        string projectRoot)
    {
        // A regular strategy leaves the validation configuration without an extraction block.
        if (extraction.IsRegular)
        {
            return;
        }

        // In every current entry point the validation configuration is already set; this only
        // guards a config built without one.
        config.ValidationConfiguration ??= CreateDefaultValidationConfiguration();
        config.ValidationConfiguration.Extraction = new ValidationExtractionDto
        {
            Strategy = extraction.Strategy,
            ExternalStage = ReadCopiedExternalStage(output, projectRoot, extraction.Strategy)
        };
    }

    private (string Strategy, string ExternalStage)? ReadLatestMigrationExtraction(string output, string projectRoot)
    {
        // The newest readable migration config is used, and only its default table extraction
        // block.
        var extraction = ReadLatestMigrationConfig(output, projectRoot)?
            .DefaultTableConfiguration?.Extraction;
        // Missing, blank, regular and prestaged strategies, and strategies with no external stage,
        // are not inherited. In those cases the caller falls back to the catalog's own resolution.
        if (extraction is null ||
            string.IsNullOrWhiteSpace(extraction.Strategy) ||
            string.IsNullOrWhiteSpace(extraction.ExternalStage) ||
            string.Equals(extraction.Strategy.Trim(), "regular", StringComparison.OrdinalIgnoreCase) ||
            ExtractionStrategyCatalog.IsPrestaged(extraction.Strategy))
        {
            return null;
        }
        // The strategy is trimmed; the external stage is returned as read.
        return (extraction.Strategy.Trim(), extraction.ExternalStage);
    }

    /// <summary>
    /// Derives the external stage for the given strategy from the latest data-migration config's extraction.
    /// </summary>
    private string ReadCopiedExternalStage(string output, string projectRoot, string strategy)
    {
        // The migration configs are read again here. The migration strategy and stage may both be
        // null when no readable config exists.
        var extraction = ReadLatestMigrationConfig(output, projectRoot)?
            .DefaultTableConfiguration?.Extraction;
        // The catalog decides from the resolved strategy and the migration's strategy whether the
        // migration's stage can be reused.
        return ExtractionStrategyCatalog.CopyExternalStage(
            strategy,
            extraction?.Strategy,
            extraction?.ExternalStage);
    }

    /// <summary>
    /// Returns the readable candidate with the newest last-write time, or null when none can be
    /// read. On a tie the earlier candidate in search order wins, because only a strictly newer
    /// time replaces it.
    /// </summary>
    private CloudDataMigrationConfigDto? ReadLatestMigrationConfig(string output, string projectRoot)
    {
        CloudDataMigrationConfigDto? latest = null;
        var latestWrite = DateTime.MinValue;
        // This flag lets the first readable candidate win even if its write time equals
        // DateTime.MinValue.
        var foundCandidate = false;

        foreach (var candidate in MigrationConfigCandidates(output, projectRoot))
        {
            // Missing files are skipped silently. Unreadable or empty ones are skipped after
            // TryReadMigrationConfig logs them.
            if (!_fileSystem.FileExists(candidate) ||
                !TryReadMigrationConfig(candidate, "extraction", out var migration) ||
                migration is null)
            {
                continue;
            }

            // Write times come from the file system service, so they are compared in UTC.
            var writeTime = _fileSystem.GetLastWriteTimeUtc(candidate);
            if (foundCandidate && writeTime <= latestWrite)
            {
                continue;
            }

            foundCandidate = true;
            latest = migration;
            latestWrite = writeTime;
        }

        return latest;
    }

    private bool TryReadMigrationConfig(
        string path,
        string copiedField,
        out CloudDataMigrationConfigDto? migration)
    {
        try
        {
            // Lines are joined with '\n' whatever line ending the file used.
            var yaml = string.Join('\n', _fileSystem.ReadAllLines(path));
            // Properties are matched in camelCase, and unknown keys are ignored, so migration-only
            // fields do not fail deserialization into the DTO.
            var deserializer = new DeserializerBuilder()
                .WithNamingConvention(CamelCaseNamingConvention.Instance)
                .IgnoreUnmatchedProperties()
                .Build();
            // The caller treats a null result the same as a failed read.
            migration = deserializer.Deserialize<CloudDataMigrationConfigDto>(yaml);
            return true;
        }
        catch (Exception error)
        {
            // Any read or parse exception is logged as a warning and treated as "no config".
            // copiedField only names the setting being sought in the log message.
            _logger.LogWarning(
                error,
                "Could not read migration config at {Path} to copy {Field}",
                path,
                copiedField);
            migration = null;
            return false;
        }
    }

    /// <summary>
    /// Returns success with null when nothing sync-related was asked for, success with the resolved
    /// settings, or the resolver's error.
    /// </summary>
    private static Result<ResolvedDataSync?> ResolveSync(DataValidationConfigGenerationOptions options)
    {
        // Only an explicit strategy or non-default sync options resolve a synchronization block.
        if (string.IsNullOrWhiteSpace(options.SyncStrategy) &&
            (options.Sync is null ||
             options.Sync == new DataSyncOptions()))
        {
            // Options equal to a default DataSyncOptions count as not requesting sync. The
            // comparison is by value, which is the behavior of a record type.
            return Result<ResolvedDataSync?>.Success(null);
        }

        // Only the validation strategy set is accepted here. CDV0022 and CDV0023 are the error
        // codes the resolver reports.
        var resolution = DataSyncOptionsResolver.Resolve(
            options.SyncStrategy,
            options.Sync,
            DataSyncOptionsResolver.ValidationStrategies,
            "CDV0022",
            "CDV0023");
        // The resolver's error, if any, is passed through unchanged.
        return resolution.Error is { } error
            ? Result<ResolvedDataSync?>.Failure(error)
            : Result<ResolvedDataSync?>.Success(resolution.Data);
    }

    /// <summary>
    /// A primary-key setting alone does not count as a synchronization request, even though it
    /// still resolves for indexColumnList.
    /// </summary>
    private static bool SyncStrategyRequested(DataValidationConfigGenerationOptions options) =>
        !string.IsNullOrWhiteSpace(options.SyncStrategy)
        || options.Sync is not null && options.Sync with { PrimaryKeyColumns = null } != new DataSyncOptions();

    /// <summary>
    /// Embeds the chosen synchronization strategy into the generated config's
    /// <c>defaultTableConfiguration</c> (inherited by every table), and presets indexColumnList from
    /// the primary keys. Left untouched when no synchronization was resolved.
    /// </summary>
    private static void ApplySync(
        CloudDataValidationConfigDto config,
        ResolvedDataSync? sync,
        bool writeSynchronization)
    {
        // A null sync means neither a strategy nor any non-default option was given.
        if (sync is null)
        {
            return;
        }

        // The default table configuration is shared with the schema default from BuildConfig and
        // with the iceberg profile, so it is reused rather than replaced.
        config.DefaultTableConfiguration ??= new DefaultTableConfigurationDto();
        // A synchronization block is written only when synchronization was explicitly requested;
        // primary keys alone only preset indexColumnList below.
        if (writeSynchronization)
        {
            // The whole synchronization block is replaced, and every field is copied from the
            // resolved options.
            config.DefaultTableConfiguration.Synchronization = new SynchronizationConfigDto
            {
                Strategy = sync.Strategy,
                ChecksumExpression = sync.ChecksumExpression,
                WatermarkColumn = sync.WatermarkColumn,
                TrackModifications = sync.TrackModifications,
                TrackDeletions = sync.TrackDeletions
            };
        }

        // Primary keys given as options set the default indexColumnList. Entries built by
        // BuildConfig still carry their own key lists from the registry.
        if (sync.PrimaryKeyColumns is { } primaryKeys)
        {
            config.DefaultTableConfiguration.IndexColumnList = primaryKeys.ToArray();
        }
    }

    /// <summary>
    /// Sets the config's default table type to iceberg. A generated data-migration config's iceberg
    /// profile (spec, storage and load mode) is carried over; absent one, placeholders mark the fields
    /// to replace.
    /// </summary>
    private void ApplyIcebergProfile(
        CloudDataValidationConfigDto config,
        bool iceberg,
        string output,
        string projectRoot)
    {
        // Without the iceberg flag the table type and iceberg settings are left unset.
        if (!iceberg)
        {
            return;
        }

        // The migration config is looked up before any change to the config, and each field that
        // is missing from it falls back to its own placeholder separately.
        var carryOver = ReadMigrationIcebergProfile(output, projectRoot);
        // This reuses a default table configuration already created by BuildConfig or left in
        // place by the extraction step.
        config.DefaultTableConfiguration ??= new DefaultTableConfigurationDto();
        config.DefaultTableConfiguration.TableType = "iceberg";
        config.DefaultTableConfiguration.IcebergConfig = new IcebergConfigDto
        {
            IcebergSpec = carryOver?.IcebergSpec ?? "<ICEBERG_SPEC>",
            StorageMode = carryOver?.StorageMode ?? "<STORAGE_MODE>",
            LoadMode = carryOver?.LoadMode ?? "<LOAD_MODE>"
        };
    }

    /// <summary>
    /// Reads the iceberg profile from the first generated data-migration config whose target table
    /// type is iceberg; unreadable candidates are skipped so the next can supply it.
    /// </summary>
    private Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration.IcebergConfigDto? ReadMigrationIcebergProfile(string output, string projectRoot)
    {
        // Unlike the extraction lookup, this search takes the first matching candidate in search
        // order, not the newest one.
        foreach (var candidate in MigrationConfigCandidates(output, projectRoot))
        {
            if (_fileSystem.FileExists(candidate) &&
                TryReadMigrationConfig(candidate, "icebergConfig", out var migration) &&
                migration?.DefaultTableConfiguration?.Target is { TableType: { } tableType } target &&
                tableType.Trim().Equals("iceberg", StringComparison.OrdinalIgnoreCase))
            {
                // The iceberg config may itself be null, in which case every field gets a
                // placeholder.
                return target.IcebergConfig;
            }
        }
        return null;
    }

    /// <summary>
    /// Locations where a generated data-migration config may sit: the data-migration counterpart of
    /// the validation output, the other YAML files in its folder, and the project's own config.
    /// </summary>
    private IEnumerable<string> MigrationConfigCandidates(string output, string projectRoot)
    {
        // A rooted output is used as is. A relative one is combined with projectRoot, or resolved
        // against the current directory when no root is given. For example, root /proj and output
        // data_validation/workflows/run1.yaml give /proj/data_validation/workflows/run1.yaml.
        var outputPath = Path.IsPathRooted(output)
            ? output
            : string.IsNullOrWhiteSpace(projectRoot)
                ? Path.GetFullPath(output)
                : Path.Combine(projectRoot, output);
        // Only outputs under the validation workflows folder have a migration sibling; other
        // outputs go straight to the project config candidate.
        if (outputPath.Contains(ValidationWorkflowsSegment, StringComparison.Ordinal))
        {
            // Every occurrence of the segment is replaced. The example above becomes
            // /proj/data_migration/workflows/run1.yaml.
            var sibling = outputPath.Replace(
                ValidationWorkflowsSegment,
                MigrationWorkflowsSegment,
                StringComparison.Ordinal);
            // The sibling is yielded even when it does not exist, and callers check existence
            // themselves.
            yield return sibling;
            var directory = _fileSystem.GetDirectoryName(sibling);
            // Skipping a missing directory avoids a listing error when no migration workflow has
            // been generated yet.
            if (directory is { } && _fileSystem.DirectoryExists(directory))
            {
                // Every other YAML file beside the sibling is a candidate too, in ordinal order.
                foreach (var candidate in _fileSystem.GetFiles(directory, "*.yaml").OrderBy(f => f, StringComparer.Ordinal))
                {
                    // The sibling was already yielded first, so it is not repeated.
                    if (!string.Equals(candidate, sibling, StringComparison.Ordinal))
                    {
                        yield return candidate;
                    }
                }
            }
        }
        // The project's own migration config is always the last candidate, so any workflow file
        // ahead of it is found first in the iceberg search.
        if (!string.IsNullOrWhiteSpace(projectRoot))
        {
            yield return Path.Combine(projectRoot, ProjectPaths.DataMigrationConfigYaml);
        }
    }

    private static string BuildFullyQualifiedName(
        CodeUnit codeUnit, SourceDialect sourceDialect, IReadOnlyDictionary<string, string>? sourceDatabaseBindings)
    {
        // For dialects that omit the schema, a unit with no source database holds the database
        // name in its schema part. That part then goes through the source bindings, and the empty
        // database part is dropped later.
        var databaseHoldsSource = SchemaHoldsSourceDatabase(codeUnit, sourceDialect);
        var database = databaseHoldsSource ? codeUnit.Source?.Database : TargetDatabaseBindingResolver.Resolve(codeUnit.Source?.Database, sourceDatabaseBindings);
        var schema = databaseHoldsSource
            ? TargetDatabaseBindingResolver.Resolve(codeUnit.Source?.Schema, sourceDatabaseBindings)
            : codeUnit.Source?.Schema;
        // Each part is normalized before joining, and empty parts disappear in the overload below.
        return BuildFullyQualifiedName(
            CloudWorkflowTargetIdentifierNormalization.NormalizeQuotedPart(database),
            CloudWorkflowTargetIdentifierNormalization.NormalizeQuotedPart(schema),
            CloudWorkflowTargetIdentifierNormalization.NormalizeQuotedPart(codeUnit.Source?.Name));
    }

    /// <summary>
    /// True when the source dialect omits the source schema and the code unit has no source database,
    /// so its schema part holds the source database.
    /// </summary>
    private static bool SchemaHoldsSourceDatabase(CodeUnit codeUnit, SourceDialect sourceDialect) =>
        DatabaseCapabilities.OmitsSourceSchema(sourceDialect) && string.IsNullOrWhiteSpace(codeUnit.Source?.Database);

    /// <summary>
    /// The source name part the unresolved-source-token check inspects: the schema part when it holds
    /// the database, otherwise the database part.
    /// </summary>
    private static string? BoundSourcePart(CodeUnit codeUnit, SourceDialect sourceDialect) =>
        SchemaHoldsSourceDatabase(codeUnit, sourceDialect) ? codeUnit.Source?.Schema : codeUnit.Source?.Database;

    /// <summary>
    /// Null and empty parts are dropped before joining. For example, database null, schema dbo and
    /// name a.b give dbo."a.b", while database x, schema y and name z give x.y.z.
    /// </summary>
    internal static string BuildFullyQualifiedName(string? database, string? schema, string? name)
    {
        var parts = new[] { database, schema, name }
            .OfType<string>()
            .Where(s => s.Length > 0)
            // Quote a part containing a dot unless it is already quoted, so it is not split on the dot.
            .Select(s => s.Contains('.') && !IsQuotedIdentifier(s) ? "\"" + s.Replace("\"", "\"\"") + "\"" : s);
        return string.Join(".", parts);
    }

    /// <summary>
    /// Both double-quoted and bracketed forms count as already quoted, but only when the part is at
    /// least two characters long.
    /// </summary>
    private static bool IsQuotedIdentifier(string part) =>
        part.Length >= 2 && ((part[0] == '"' && part[^1] == '"') || (part[0] == '[' && part[^1] == ']'));

    /// <summary>
    /// Resolves the source and target primary-key column names from a code unit's signature.
    /// Returns <c>(null, null)</c> when no columns are flagged as primary key, so the caller can
    /// warn rather than write an empty <c>indexColumnList</c>.
    /// </summary>
    internal static (string[]? Source, string[]? Target) ResolvePrimaryKeyColumns(CodeUnit codeUnit)
    {
        // Only columns explicitly flagged as primary key and having a non-blank name are kept. A
        // false or null flag excludes the column.
        var pairs = codeUnit.Signature?.Columns?
            .Where(c => c.IsPrimaryKey == true && !string.IsNullOrWhiteSpace(c.Name))
            .Select(c => (c.Name, c.TargetName))
            .ToArray();

        // A unit with no signature, no columns or no primary-key column returns (null, null).
        if (pairs is null || pairs.Length == 0)
            return (null, null);

        // Normalization strips identifier quoting; a missing target name falls back to the source name.
        var source = pairs.Select(p => CloudWorkflowTargetIdentifierNormalization.NormalizeQuotedPart(p.Name) ?? p.Name).ToArray();
        // The target name is used when it is non-blank and otherwise the source name, with the
        // same null fallback after normalization.
        var target = pairs
            .Select(p => CloudWorkflowTargetIdentifierNormalization.NormalizeQuotedPart(
                !string.IsNullOrWhiteSpace(p.TargetName) ? p.TargetName : p.Name)
                ?? (!string.IsNullOrWhiteSpace(p.TargetName) ? p.TargetName! : p.Name))
            .ToArray();
        // The target list is returned only when it differs from the source list, in content or in
        // order; otherwise it is null.
        return (source, source.SequenceEqual(target) ? null : target);
    }

    private static string SerializeToYaml(CloudDataValidationConfigDto config) =>
        DataConfigYamlSerializer.Serialize(config);

    private string WriteConfig(CloudDataValidationConfigDto config, string output)
    {
        var content = SerializeToYaml(config);

        // The output is resolved against the process working directory here; projectRoot is not
        // applied when writing.
        var outputPath = Path.GetFullPath(output);
        var outputDir = Path.GetDirectoryName(outputPath);
        // The parent directory is created first, so the write succeeds even when the workflows
        // folder does not exist yet.
        if (!string.IsNullOrEmpty(outputDir))
            _fileSystem.CreateDirectory(outputDir);

        // Any existing file at this path is replaced.
        _fileSystem.WriteAllText(outputPath, content);
        return outputPath;
    }
}
