/*
 * Builds the YAML configuration read by the cloud-data-migration CLI, writes it to disk and
 * returns a summary of what was written. Three public entry points share one pipeline. Each
 * resolves the sync settings, the target type profile, the export-data options and the extraction
 * strategy, and returns the first failure as an error Result. It then assembles a
 * CloudDataMigrationConfigDto, fills its export-data fields and hands it to WriteConfig. Generate
 * reads tables from the code unit registry and adds partition-column and primary-key hints,
 * GenerateTemplate emits one placeholder table, and GenerateFromSource maps tables already listed
 * from a live catalog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;
using Snowflake.SnowConvert.Databases.Utils;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Doctor;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data
{
    /// <summary>
    /// Generates cloud data migration configuration files (YAML) from the Code Unit Registry.
    /// The generated config maps source tables to target tables for the cloud-data-migration CLI.
    /// </summary>
    public class DataMigrationConfigGenerator : IDataMigrationConfigGenerator
    {
        /// <summary>
        /// Injected collaborators. The registry provider and project service are used only by
        /// ResolveTables, the partition suggester only by Generate, and the file system only by
        /// WriteConfig.
        /// </summary>
        private readonly ICodeUnitRegistryProvider _registryProvider;
        private readonly IProjectService _projectService;
        private readonly IPartitionColumnSuggester _partitionSuggester;
        private readonly IFileSystemService _fileSystem;
        private readonly ILogger<DataMigrationConfigGenerator> _logger;

        /// <summary>
        /// Stores the services as given; no per-call state is kept, so all three entry points
        /// depend only on their arguments and these services.
        /// </summary>
        public DataMigrationConfigGenerator(
            ICodeUnitRegistryProvider registryProvider,
            IProjectService projectService,
            IPartitionColumnSuggester partitionSuggester,
            IFileSystemService fileSystem,
            ILogger<DataMigrationConfigGenerator> logger)
        {
            _registryProvider = registryProvider;
            _projectService = projectService;
            _partitionSuggester = partitionSuggester;
            _fileSystem = fileSystem;
            _logger = logger;
        }

        /// <summary>
        /// Registry-driven path. Every option check runs before the registry is opened, so bad
        /// options fail even on an uninitialized project. After that, tables are read and filtered,
        /// binding tokens and source databases are verified, and the file is written only once all
        /// checks have passed.
        /// </summary>
        public Result<DataMigrationConfigGenerationResult> Generate(
            string projectRoot,
            ProjectMetadata projectMetadata,
            DataMigrationConfigGenerationOptions options)
        {
            // A non-blank Where filter on a project whose effective type is CodeConversionOnly is
            // refused with PRJ0020 before any other option is resolved.
            if (!string.IsNullOrWhiteSpace(options.Where)
                && projectMetadata.EffectiveProjectType == ProjectType.CodeConversionOnly)
            {
                return Result<DataMigrationConfigGenerationResult>.Failure("PRJ0020");
            }

            // TryRead splits the Result into the resolved sync settings or its error. The sync
            // strategy is echoed back in the summary as the effective strategy.
            if (!ResolveSync(options).TryRead(out var sync, out var syncError))
            {
                return Result<DataMigrationConfigGenerationResult>.Failure(syncError);
            }
            string effectiveStrategy = sync.Strategy;
            var profile = ResolveTargetProfile(options);

            // The dialect recorded in the project metadata wins. The option value is used only
            // when the metadata says Unknown.
            var sourceDialect = projectMetadata.SourceDialect != SourceDialect.Unknown
                ? projectMetadata.SourceDialect
                : options.SourceDialect;

            var exportDataValidation = ValidateExportData(options, sourceDialect);
            if (!exportDataValidation.Ok)
            {
                return Result<DataMigrationConfigGenerationResult>.Failure(exportDataValidation.Error);
            }

            // The profile's RequiresTargetBlock is passed as the iceberg flag. The summary falls
            // back to "regular" when the resolved extraction is null.
            var extractionResult = ResolveExtraction(options, sourceDialect, profile.RequiresTargetBlock);
            if (!extractionResult.Ok)
            {
                return Result<DataMigrationConfigGenerationResult>.Failure(extractionResult.Error);
            }
            var extraction = extractionResult.Data;

            // An uninitialized registry or a failing filter comes back as the registry's own error
            // and is passed through unchanged.
            var tablesResult = ResolveTables(projectRoot, options.Where);
            if (!tablesResult.Ok)
            {
                return Result<DataMigrationConfigGenerationResult>.Failure(tablesResult.Error);
            }

            var tables = tablesResult.Data;
            // Filtering can leave nothing even when the registry has units, for example when only
            // views match. An empty list fails with DMG0010 instead of writing a config with no
            // tables.
            if (tables.Count == 0)
            {
                return Result<DataMigrationConfigGenerationResult>.Failure("DMG0010");
            }

            _logger.LogInformation("Generating cloud data migration config for {TableCount} tables", tables.Count);

            // 1:1 mapping — let the suggester propose partition columns, write only the clear ones.
            var suggestions = tables.Select(t => _partitionSuggester.Suggest(t, null, null)).ToList();

            // Per-table target databases are emitted only when no Database override is given, so
            // only then must every target database token have a binding. Unbound tokens are joined
            // into the DMG0040 error.
            if (string.IsNullOrWhiteSpace(options.Database))
            {
                var unboundTargets = TargetDatabaseBindingResolver.FindUnboundTokens(
                    tables.Select(t => t.Target?.Database), options.TargetDatabaseBindings);
                if (unboundTargets.Count > 0)
                {
                    return Result<DataMigrationConfigGenerationResult>.Failure(
                        "DMG0040", ("Tokens", string.Join(", ", unboundTargets)));
                }
            }

            // Source tokens are checked whether or not an override is set. The check uses the same
            // effective database that BuildSourceIdentifier will emit, so schema-omitting dialects
            // are checked against the schema name.
            var unboundSources = TargetDatabaseBindingResolver.FindUnboundTokens(
                tables.Select(t => EffectiveSourceDatabase(
                    t.Source?.Database, t.Source?.Schema, sourceDialect)),
                options.SourceDatabaseBindings);
            if (unboundSources.Count > 0)
            {
                return Result<DataMigrationConfigGenerationResult>.Failure(
                    "DMG0043", ("Tokens", string.Join(", ", unboundSources)));
            }

            // For dialects that omit the source schema, each table must end up with a source
            // database. The label falls back from source name to target name to the unit Id, so
            // DMG0072 can name a table that has no parsed source.
            var requiredSources = RequireSourceDatabases(sourceDialect, tables.Select(t => (
                EffectiveSourceDatabase(t.Source?.Database, t.Source?.Schema, sourceDialect),
                t.Source?.Name ?? t.Target?.Name ?? t.Id)), "DMG0072");
            if (!requiredSources.Ok)
            {
                return Result<DataMigrationConfigGenerationResult>.Failure(requiredSources.Error);
            }

            // suggestions is passed as the per-table partition list and read by position. This
            // lines up because it was built from tables in the same order.
            var config = BuildConfig(tables, options.Affinity, suggestions,
                options.Database, options.Schema, sourceDialect,
                options.TargetDatabaseBindings, options.SourceDatabaseBindings,
                options.DefaultTargetDatabase, options.DefaultTargetSchema,
                sync, profile, extraction);
            // WithExportData sets the export-data fields on the built config just before
            // serialization. WriteConfig returns the absolute path that the summary reports.
            var outputPath = WriteConfig(WithExportData(config, options), options.Output);

            // Counts tables for which the suggester returned a column. A null suggestion means
            // that table gets no ColumnNamesToPartitionBy entry.
            var suggestedCount = suggestions.Count(c => c is not null);

            // A blank affinity is reported as null, matching the null Affinity that BuildConfig
            // stores.
            return Result<DataMigrationConfigGenerationResult>.Success(
                new DataMigrationConfigGenerationResult(
                    outputPath,
                    tables.Count,
                    string.IsNullOrWhiteSpace(options.Affinity) ? null : options.Affinity,
                    effectiveStrategy,
                    extraction?.Strategy ?? "regular",
                    TablesWithPartitionColumn: suggestedCount));
        }

        /// <summary>
        /// Generates a template config with a single placeholder entry,
        /// intended for users to fill in before running CDM.
        /// </summary>
        public Result<DataMigrationConfigGenerationResult> GenerateTemplate(
            DataMigrationConfigGenerationOptions options)
        {
            // Runs the same option checks as Generate, except the PRJ0020, registry and binding
            // checks. It uses options.SourceDialect directly because there is no project metadata
            // here.
            if (!ResolveSync(options).TryRead(out var syncT, out var syncTError))
            {
                return Result<DataMigrationConfigGenerationResult>.Failure(syncTError);
            }
            var effectiveStrategy = syncT.Strategy;
            var profile = ResolveTargetProfile(options);
            var exportDataValidation = ValidateExportData(options, options.SourceDialect);
            if (!exportDataValidation.Ok)
            {
                return Result<DataMigrationConfigGenerationResult>.Failure(exportDataValidation.Error);
            }
            var extractionResult = ResolveExtraction(options, options.SourceDialect, profile.RequiresTargetBlock);
            if (!extractionResult.Ok)
            {
                return Result<DataMigrationConfigGenerationResult>.Failure(extractionResult.Error);
            }
            var extraction = extractionResult.Data;
            // Blank affinity becomes null both in the YAML object and in the summary.
            var affinity = string.IsNullOrWhiteSpace(options.Affinity) ? null : options.Affinity;

            // The placeholder source schema is dropped for dialects without a source schema,
            // matching what BuildSourceIdentifier does, so the template has the shape a real
            // config would.
            var omitsSourceSchema = DatabaseCapabilities.OmitsSourceSchema(options.SourceDialect);

            // No target overrides are passed to the default configuration, so its target block
            // appears only when the profile requires one.
            var config = new CloudDataMigrationConfigDto
            {
                Affinity = affinity,
                DefaultTableConfiguration = BuildDefaultTableConfiguration(syncT, null, null, extraction, profile),
                Tables = new[]
                {
                    new TableMigrationConfigDto
                    {
                        Source = new TableIdentifierDto
                        {
                            DatabaseName = "<SOURCE_DATABASE>",
                            SchemaName = omitsSourceSchema ? null : "<SOURCE_SCHEMA>",
                            TableName = "<SOURCE_TABLE>"
                        },
                        Target = new TableIdentifierDto
                        {
                            DatabaseName = "<TARGET_DATABASE>",
                            SchemaName = "<TARGET_SCHEMA>",
                            TableName = "<TARGET_TABLE>"
                        }
                    }
                }
            };

            var outputPath = WriteConfig(WithExportData(config, options), options.Output);

            _logger.LogInformation("Generated cloud data migration config template at {OutputPath}", outputPath);

            // Reports one table, the placeholder, and zero partition columns, since the template
            // carries no suggestions.
            return Result<DataMigrationConfigGenerationResult>.Success(
                new DataMigrationConfigGenerationResult(
                    outputPath,
                    TableCount: 1,
                    affinity,
                    effectiveStrategy,
                    extraction?.Strategy ?? "regular",
                    TablesWithPartitionColumn: 0));
        }

        /// <summary>
        /// Generates a cloud data migration config from tables already enumerated
        /// from a live source catalog, without reading the code unit registry. Produces the same
        /// YAML shape as <see cref="Generate"/> but without per-table partition column suggestions.
        ///
        /// When <see cref="DataMigrationConfigGenerationOptions.Database"/>/<see cref="DataMigrationConfigGenerationOptions.Schema"/>
        /// are set they go into the default table configuration and the per-table target database/schema
        /// is left empty; otherwise each table's target uses the source parent database/schema.
        /// </summary>
        public Result<DataMigrationConfigGenerationResult> GenerateFromSource(
            IReadOnlyList<Databases.Abstractions.Models.ObjectMetadataDto> tables,
            DataMigrationConfigGenerationOptions options)
        {
            // The empty check runs before any option is resolved, unlike Generate, where it
            // follows the registry lookup.
            if (tables.Count == 0)
            {
                return Result<DataMigrationConfigGenerationResult>.Failure("DMG0010");
            }
            if (!ResolveSync(options).TryRead(out var syncF, out var syncFError))
            {
                return Result<DataMigrationConfigGenerationResult>.Failure(syncFError);
            }
            var effectiveStrategy = syncF.Strategy;
            var profile = ResolveTargetProfile(options);
            var exportDataValidation = ValidateExportData(options, options.SourceDialect);
            if (!exportDataValidation.Ok)
            {
                return Result<DataMigrationConfigGenerationResult>.Failure(exportDataValidation.Error);
            }
            var extractionResult = ResolveExtraction(options, options.SourceDialect, profile.RequiresTargetBlock);
            if (!extractionResult.Ok)
            {
                return Result<DataMigrationConfigGenerationResult>.Failure(extractionResult.Error);
            }
            var extraction = extractionResult.Data;
            // Applies the same source-database requirement as Generate, labelled by catalog table
            // name and reported as DMG0073. No binding-token checks run on this path because no
            // source or target bindings are applied to these tables.
            var fromSourceRequiredSources = RequireSourceDatabases(options.SourceDialect,
                tables.Select(t => (
                    EffectiveSourceDatabase(t.ParentDatabase, t.ParentSchema, options.SourceDialect),
                    t.Name)),
                "DMG0073");
            if (!fromSourceRequiredSources.Ok)
            {
                return Result<DataMigrationConfigGenerationResult>.Failure(fromSourceRequiredSources.Error);
            }

            _logger.LogInformation(
                "Generating cloud data migration config from {TableCount} enumerated source tables", tables.Count);

            // Already-normalized override fragments — computed once (null when the override is unset) so the
            // per-table maps below can pass them straight through to the override-aware builders.
            var targetDatabaseOverride = string.IsNullOrWhiteSpace(options.Database)
                ? null
                : CloudWorkflowTargetIdentifierNormalization.ToDataConfigTargetIdentifier(options.Database);
            // Same normalization as the database override; a blank Schema leaves each table's own
            // parent schema in place.
            var targetSchemaOverride = string.IsNullOrWhiteSpace(options.Schema)
                ? null
                : CloudWorkflowTargetIdentifierNormalization.ToDataConfigTargetIdentifier(options.Schema);

            // 1:1 source→target mapping; no per-table partition column suggestions are emitted here.
            var tableConfigs = tables.Select(t => new TableMigrationConfigDto
            {
                Source = BuildSourceIdentifier(t.ParentDatabase, t.ParentSchema, t.Name, options.SourceDialect, null),
                Target = new TableIdentifierDto
                {
                    DatabaseName = targetDatabaseOverride is null
                        ? CloudWorkflowTargetIdentifierNormalization.ToDataConfigTargetIdentifier(t.ParentDatabase)
                        : null,
                    SchemaName = targetSchemaOverride is null
                        ? CloudWorkflowTargetIdentifierNormalization.ToDataConfigTargetIdentifier(t.ParentSchema)
                        : null,
                    TableName = CloudWorkflowTargetIdentifierNormalization.ToDataConfigTargetIdentifier(t.Name),
                },
                ColumnNamesToPartitionBy = null,
            }).ToArray();

            // An override is written once in the default configuration while the matching
            // per-table field is null. Without an override, each table keeps its catalog parent
            // database or schema, normalized.
            var config = new CloudDataMigrationConfigDto
            {
                Affinity = string.IsNullOrWhiteSpace(options.Affinity) ? null : options.Affinity,
                DefaultTableConfiguration = BuildDefaultTableConfiguration(
                    syncF, targetDatabaseOverride, targetSchemaOverride, extraction, profile),
                Tables = tableConfigs
            };

            // A blank SourceConnection is reported as null. It appears only in the summary and is
            // never set on the YAML config.
            var resolvedSourceConnection = string.IsNullOrWhiteSpace(options.SourceConnection)
                ? null
                : options.SourceConnection;

            var outputPath = WriteConfig(WithExportData(config, options), options.Output);

            return Result<DataMigrationConfigGenerationResult>.Success(
                new DataMigrationConfigGenerationResult(
                    outputPath,
                    tables.Count,
                    config.Affinity,
                    effectiveStrategy,
                    extraction?.Strategy ?? "regular",
                    TablesWithPartitionColumn: 0,
                    SourceConnection: resolvedSourceConnection));
        }

        /// <summary>
        /// Default-production recipe for the targets configuration block. Override
        /// fragments — already normalized to the data config's bare-identifier
        /// convention — produce a block that reroutes primary extraction; null
        /// fragments defer to the cloud-data-migration CLI's NULL-target default.
        /// </summary>
        private static TableMigrationConfigDto BuildDefaultTableConfiguration(
            ResolvedDataSync sync,
            string targetDatabaseOverride = null,
            string targetSchemaOverride = null,
            ExtractionConfigDto extraction = null,
            TargetTypeProfile profile = null)
        {
            // A null profile falls back to Native, and a null extraction falls back to an explicit
            // regular strategy. As a result, the default configuration built here always carries
            // an extraction block.
            var confProfile = profile ?? TargetTypeProfile.Native;
            return new TableMigrationConfigDto
            {
                Target = BuildDefaultTarget(targetDatabaseOverride, targetSchemaOverride, confProfile),
                Synchronization = BuildSynchronization(sync),
                PrimaryKeyColumns = sync.PrimaryKeyColumns?.ToArray(),
                Extraction = extraction ?? new ExtractionConfigDto { Strategy = "regular" }
            };
        }

        /// <summary>Emits the modeled target only when needed (target database/schema override or a profile that requires a target block); otherwise null lets the CDM CLI default apply.</summary>
        private static TableIdentifierDto BuildDefaultTarget(
            string targetDatabase, string targetSchema, TargetTypeProfile profile)
        {
            // With both overrides null, the block appears only when the profile requires it. A
            // schema override alone, say SALES, yields a block with a null database and SALES as
            // schema, with table type and Iceberg config taken from the profile.
            if (targetDatabase is null && targetSchema is null && !profile.RequiresTargetBlock)
            {
                return null;
            }

            return new TableIdentifierDto
            {
                DatabaseName = targetDatabase,
                SchemaName = targetSchema,
                TableType = profile.TableType,
                IcebergConfig = profile.BuildIcebergConfig()
            };
        }

        /// <summary>
        /// The Iceberg option selects the shared Iceberg profile instance; otherwise Native is
        /// used.
        /// </summary>
        private static TargetTypeProfile ResolveTargetProfile(DataMigrationConfigGenerationOptions options) =>
            options.Iceberg ? IcebergTargetProfile.Instance : TargetTypeProfile.Native;

        /// <summary>
        /// Checks initialization first so the error can point at the registry path taken from the
        /// project paths. The Where text is passed as the registry filter, and only units accepted
        /// by IsDataMigrationSource are kept.
        /// </summary>
        private Result<IReadOnlyList<CodeUnit>> ResolveTables(string projectRoot, string where)
        {
            if (!_registryProvider.IsRegistryInitialized(projectRoot))
            {
                var paths = _projectService.GetPaths(projectRoot);
                return Result<IReadOnlyList<CodeUnit>>.Failure(
                    "CRG1001",
                    "The Code Unit Registry must be initialized. Run 'scai code add' or 'scai code convert' first.",
                    ("registryPath", paths.Registry));
            }

            var result = _registryProvider.FindAll(
                projectRoot,
                new Snowflake.SnowConvert.CodeUnitRegistry.FindOptions { Filter = where });
            if (!result.Ok)
            {
                return Result<IReadOnlyList<CodeUnit>>.Failure(result.Error);
            }

            var tables = result.Data
                .Where(IsDataMigrationSource)
                .ToList();
            _logger.LogInformation(
                "Registry returned {TotalCount} code units, {TableCount} tables after filtering",
                result.Data.Count, tables.Count);
            return Result<IReadOnlyList<CodeUnit>>.Success(tables);
        }

        /// <summary>
        /// A code unit qualifies for data migration when its source or its target is a table;
        /// other code units (views, procedures, functions, …) are skipped, not errors. The
        /// target is included so a unit without a parsed source still produces an entry.
        /// </summary>
        private static bool IsDataMigrationSource(CodeUnit cu)
        {
            return cu.Source?.ObjectType == ObjectType.Table
                   || cu.Target?.ObjectType == ObjectType.Table;
        }

        /// <summary>
        /// Assembles the registry-based config. Overrides and default-target options are normalized
        /// once. Each table's target database or schema is emitted only when the matching override
        /// is absent, and primary keys come from the registry when needed.
        /// </summary>
        private static CloudDataMigrationConfigDto BuildConfig(
            IReadOnlyList<CodeUnit> tables,
            string affinity,
            IReadOnlyList<string> perTablePartitionColumns,
            string databaseOverride,
            string schemaOverride,
            SourceDialect? sourceDialect,
            IReadOnlyDictionary<string, string> targetDatabaseBindings,
            IReadOnlyDictionary<string, string> sourceDatabaseBindings,
            string defaultTargetDatabase,
            string defaultTargetSchema,
            ResolvedDataSync sync,
            TargetTypeProfile targetProfile,
            ExtractionConfigDto extraction)
        {
            var targetDatabaseOverride = string.IsNullOrWhiteSpace(databaseOverride)
                ? null
                : CloudWorkflowTargetIdentifierNormalization.ToDataConfigTargetIdentifier(databaseOverride);
            var targetSchemaOverride = string.IsNullOrWhiteSpace(schemaOverride)
                ? null
                : CloudWorkflowTargetIdentifierNormalization.ToDataConfigTargetIdentifier(schemaOverride);

            // The default target database is the override when set, else the normalized
            // DefaultTargetDatabase option. For example, no Database override with
            // DefaultTargetDatabase ANALYTICS puts the normalized ANALYTICS in the default block
            // while each table still carries its own bound database.
            var effectiveDefaultDatabase = targetDatabaseOverride
                ?? (string.IsNullOrWhiteSpace(defaultTargetDatabase)
                    ? null
                    : CloudWorkflowTargetIdentifierNormalization.ToDataConfigTargetIdentifier(defaultTargetDatabase));
            var effectiveDefaultSchema = targetSchemaOverride
                ?? (string.IsNullOrWhiteSpace(defaultTargetSchema)
                    ? null
                    : CloudWorkflowTargetIdentifierNormalization.ToDataConfigTargetIdentifier(defaultTargetSchema));

            var tableConfigs = tables.Select((t, i) =>
            {
                // Index i pairs each table with its suggestion. A shorter partition list would
                // throw an out-of-range exception here.
                var columns = perTablePartitionColumns[i];
                // The target database goes through the target bindings before normalization;
                // schema and table name are only normalized. Per-table primary keys come from the
                // registry only when the sync strategy needs a key and none was given explicitly.
                // Explicit keys go once into the default configuration instead.
                return new TableMigrationConfigDto
                {
                    Source = BuildSourceIdentifier(
                        t.Source?.Database, t.Source?.Schema, t.Source?.Name,
                        sourceDialect, sourceDatabaseBindings),

                    Target = new TableIdentifierDto
                    {
                        DatabaseName = targetDatabaseOverride is null
                            ? CloudWorkflowTargetIdentifierNormalization.ToDataConfigTargetIdentifier(
                                TargetDatabaseBindingResolver.Resolve(t.Target?.Database, targetDatabaseBindings))
                            : null,
                        SchemaName = targetSchemaOverride is null
                            ? CloudWorkflowTargetIdentifierNormalization.ToDataConfigTargetIdentifier(t.Target?.Schema)
                            : null,
                        TableName = CloudWorkflowTargetIdentifierNormalization.ToDataConfigTargetIdentifier(t.Target?.Name),
                    },
                    ColumnNamesToPartitionBy = columns != null ? new[] { columns } : null,
                    PrimaryKeyColumns = (sync.NeedsPrimaryKey && sync.PrimaryKeyColumns == null)
                        ? RegistryPrimaryKeyColumns(t)
                        : null
                };
            }).ToArray();

            // The default configuration is assembled inline here so its target can use the
            // effective defaults computed above rather than the raw overrides.
            return new CloudDataMigrationConfigDto
            {
                Affinity = string.IsNullOrWhiteSpace(affinity) ? null : affinity,
                DefaultTableConfiguration = new TableMigrationConfigDto
                {
                    Target = BuildDefaultTarget(effectiveDefaultDatabase, effectiveDefaultSchema, targetProfile),
                    Synchronization = BuildSynchronization(sync),
                    PrimaryKeyColumns = sync.PrimaryKeyColumns?.ToArray(),
                    Extraction = extraction
                },
                Tables = tableConfigs
            };
        }

        /// <summary>
        /// Builds the source identifier of a table. Each part is normalized so quoted names
        /// are emitted bare; the database may be remapped through the source database bindings,
        /// and the schema is omitted for dialects that do not use a source schema.
        /// </summary>
        private static TableIdentifierDto BuildSourceIdentifier(
            string database,
            string schema,
            string table,
            SourceDialect? dialect,
            IReadOnlyDictionary<string, string> sourceDatabaseBindings = null)
        {
            // Example for a dialect that omits the source schema: database null, schema HR and
            // table EMP give database HR (after bindings and normalization), no schema, and table
            // EMP.
            var omitsSourceSchema = DatabaseCapabilities.OmitsSourceSchema(dialect);
            var effectiveSourceDatabase = EffectiveSourceDatabase(database, schema, dialect);

            return new TableIdentifierDto
            {
                DatabaseName = CloudWorkflowTargetIdentifierNormalization.NormalizeQuotedPart(
                    TargetDatabaseBindingResolver.Resolve(effectiveSourceDatabase, sourceDatabaseBindings)),
                SchemaName = omitsSourceSchema
                    ? null
                    : CloudWorkflowTargetIdentifierNormalization.NormalizeQuotedPart(schema),
                TableName = CloudWorkflowTargetIdentifierNormalization.NormalizeQuotedPart(table)
            };
        }

        /// <summary>
        /// Only for a schema-omitting dialect with a blank database is the schema returned as the
        /// database. In every other case the database comes back unchanged, even when blank.
        /// </summary>
        private static string EffectiveSourceDatabase(
            string database,
            string schema,
            SourceDialect? dialect)
        {
            return DatabaseCapabilities.OmitsSourceSchema(dialect) && string.IsNullOrWhiteSpace(database)
                ? schema
                : database;
        }

        /// <summary>
        /// For dialects that keep a source schema this succeeds without looking at the tables.
        /// Otherwise it collects each table whose effective database is blank; for example, ORDERS
        /// and ITEMS give Tables = "ORDERS, ITEMS" under the given error code.
        /// </summary>
        private static Result RequireSourceDatabases(
            SourceDialect? dialect,
            IEnumerable<(string Database, string TableName)> sources,
            string errorCode)
        {
            if (!DatabaseCapabilities.OmitsSourceSchema(dialect))
            {
                return Result.Success();
            }

            var missingDatabases = sources
                .Where(source => string.IsNullOrWhiteSpace(source.Database))
                .Select(source => source.TableName)
                .ToList();
            if (missingDatabases.Count == 0)
            {
                return Result.Success();
            }

            return Result.Failure(
                errorCode,
                ("Tables", string.Join(", ", missingDatabases)));
        }

        /// <summary>
        /// With the iceberg flag set, three refusals run before the catalog is consulted. They
        /// cover an unsupported dialect (DMG0060, skipped when the dialect is null), a blank or
        /// regular strategy (DMG0059, listing the cloud strategies for the dialect), and a
        /// prestaged strategy. After that, the catalog resolves the strategy against the object
        /// store with no local store, prestaging and receipts allowed, and the result becomes the
        /// migration extraction block.
        /// </summary>
        private static Result<ExtractionConfigDto> ResolveExtraction(
            DataMigrationConfigGenerationOptions options, SourceDialect? dialect, bool iceberg)
        {
            if (iceberg && dialect.HasValue && !IcebergOfficialProfile.IsDialectSupported(dialect))
            {
                return Result<ExtractionConfigDto>.Failure(
                    "DMG0060", ("dialect", dialect.Value.ToString()));
            }
            if (iceberg && IsRegularExtraction(options.ExtractionStrategy))
            {
                return Result<ExtractionConfigDto>.Failure(
                    "DMG0059",
                    ("strategies", string.Join(", ", ExtractionStrategyCatalog.CloudStrategiesFor(dialect))));
            }
            // Prestaged extraction has no Iceberg path, so refuse it explicitly before Resolve.
            if (iceberg && ExtractionStrategyCatalog.IsPrestaged(options.ExtractionStrategy))
            {
                return Result<ExtractionConfigDto>.Failure(
                    ExtractionStrategyCatalog.PrestagedIcebergRefusal(dialect));
            }
            var resolution = ExtractionStrategyCatalog.Resolve(
                dialect, options.ExtractionStrategy, options.ObjectStore,
                localStore: null, canPrestage: true, producesReceipts: true, iceberg: iceberg);
            if (!resolution.Ok)
            {
                return Result<ExtractionConfigDto>.Failure(resolution.Error);
            }
            return Result<ExtractionConfigDto>.Success(
                ExtractionStrategyCatalog.ToMigrationExtraction(resolution.Data));
        }

        /// <summary>
        /// Blank counts as regular. For example, " Regular " is trimmed and compared
        /// case-insensitively, so it is regular too.
        /// </summary>
        private static bool IsRegularExtraction(string strategy) =>
            string.IsNullOrWhiteSpace(strategy)
            || strategy.Trim().Equals("regular", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Resolves SyncStrategy and Sync against the migration strategy set. DMG0052 and DMG0080
        /// are handed to the resolver as the error codes it reports.
        /// </summary>
        private static Result<ResolvedDataSync> ResolveSync(DataMigrationConfigGenerationOptions options) =>
            DataSyncOptionsResolver.Resolve(
                options.SyncStrategy, options.Sync,
                DataSyncOptionsResolver.MigrationStrategies,
                "DMG0052", "DMG0080");

        /// <summary>
        /// Copies the resolved sync fields one to one. Primary keys are placed separately by the
        /// callers, in the default or per-table configuration.
        /// </summary>
        private static SynchronizationConfigDto BuildSynchronization(ResolvedDataSync sync) => new()
        {
            Strategy = sync.Strategy,
            ChecksumExpression = sync.ChecksumExpression,
            WatermarkColumn = sync.WatermarkColumn,
            TrackModifications = sync.TrackModifications,
            TrackDeletions = sync.TrackDeletions
        };

        /// <summary>
        /// Returns the registry's primary-key column names for the table, normalized to bare
        /// identifiers. Null (omit the key) means no primary key is known.
        /// </summary>
        private static string[] RegistryPrimaryKeyColumns(CodeUnit table)
        {
            // IsPrimaryKey == true treats a null flag as not a key, and OfType drops null names. A
            // name whose normalization returns null is kept as written. An empty result becomes
            // null so no empty key list is emitted.
            var keys = (table.Signature?.Columns ?? new List<Columns>())
                .Where(c => c.IsPrimaryKey == true)
                .Select(c => c.Name)
                .OfType<string>()
                .Where(name => !string.IsNullOrWhiteSpace(name))
                .Select(name => CloudWorkflowTargetIdentifierNormalization.NormalizeQuotedPart(name) ?? name)
                .ToArray();
            return keys.Length == 0 ? null : keys;
        }

        private static string SerializeToYaml(CloudDataMigrationConfigDto config) =>
            DataConfigYamlSerializer.Serialize(config);

        /// <summary>
        /// With no bucket and no prefix there is nothing to check. A known dialect other than
        /// BigQuery or Unknown fails with DMG0054, while a null dialect passes. A prefix without a
        /// bucket then fails with DMG0055, for example BigQuery given only a prefix.
        /// </summary>
        private static Result ValidateExportData(
            DataMigrationConfigGenerationOptions options, SourceDialect? sourceDialect)
        {
            var hasBucket = !string.IsNullOrWhiteSpace(options.ExportDataGcsBucket);
            var hasPrefix = !string.IsNullOrWhiteSpace(options.ExportDataGcsPrefix);
            if (!hasBucket && !hasPrefix)
            {
                return Result.Success();
            }
            if (sourceDialect.HasValue
                && sourceDialect.Value is not (SourceDialect.BigQuery or SourceDialect.Unknown))
            {
                return Result.Failure(
                    "DMG0054", ("dialect", sourceDialect.Value.ToString()));
            }
            return hasBucket
                ? Result.Success()
                : Result.Failure("DMG0055");
        }

        /// <summary>
        /// Overwrites both export-data fields on config in place and returns the same instance. The
        /// settings are resolved through WorkerExportDataSettings.FromConfig from a temporary DTO
        /// holding only the two options, and a null result clears both fields.
        /// </summary>
        private static CloudDataMigrationConfigDto WithExportData(
            CloudDataMigrationConfigDto config, DataMigrationConfigGenerationOptions options)
        {
            var resolved = Orchestrators.DataExchangeAgent.WorkerExportDataSettings.FromConfig(new CloudDataMigrationConfigDto
            {
                ExportDataGcsBucket = options.ExportDataGcsBucket,
                ExportDataGcsPrefix = options.ExportDataGcsPrefix,
            });
            config.ExportDataGcsBucket = resolved?.Bucket;
            config.ExportDataGcsPrefix = resolved?.Prefix;
            return config;
        }

        /// <summary>
        /// Serializes first, then resolves output against the current working directory and creates
        /// the parent directory before writing. GetDirectoryName yields null for a root path, which
        /// skips the directory step. The absolute path is returned for the summary.
        /// </summary>
        private string WriteConfig(CloudDataMigrationConfigDto config, string output)
        {
            var yaml = SerializeToYaml(config);
            var absoluteOutput = Path.GetFullPath(output);
            var outputDir = Path.GetDirectoryName(absoluteOutput);

            if (!string.IsNullOrEmpty(outputDir))
            {
                _fileSystem.CreateDirectory(outputDir);
            }

            _fileSystem.WriteAllText(absoluteOutput, yaml);
            return absoluteOutput;
        }
    }
}
