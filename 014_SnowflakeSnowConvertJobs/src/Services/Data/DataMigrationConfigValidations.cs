/*
 * Turns workflow-config text into a CloudDataMigrationConfigDto and applies the config's default
 * table block to each table. Parse catches the parser's YamlException, or a null parse result, and
 * returns a DMG0006 failure whose errors entry lists each message. ValidateConfigContent calls
 * Parse first and merges only if parsing succeeded. The merge helpers build new DTOs in which each
 * table value that is not null beats the default. When one side of a nested block is null, they
 * return the other side's instance as is.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
    /// Validation and merging logic for CloudDataMigration JSON configs.
    /// JSON is the canonical format for all SnowConvert data migration configs.
    /// 
    /// Validation is intentionally minimal (parse + structural checks).
    /// Most field validation (enum values, required fields, catalog-specific rules) is left
    /// to the Python orchestrator, which has the full source of truth.
    /// </summary>
    public static class DataMigrationConfigValidations
    {
        /// <summary>
        /// Parses JSON content into a config DTO.
        /// Minimal validation: just ensures it parses and returns the DTO.
        /// </summary>
        public static Result<CloudDataMigrationConfigDto> Parse(string configContent)
        {
            var errors = new List<string>();
            CloudDataMigrationConfigDto? config = null;

            try
            {
                config = WorkflowConfigSnowflakeJson.Parse<CloudDataMigrationConfigDto>(configContent);
            }
            catch (YamlDotNet.Core.YamlException ex)
            {
                // Prefers the inner exception's message when there is one and falls back to the
                // outer message, so only one line is recorded per failure.
                errors.Add(ex.InnerException?.Message ?? ex.Message);
            }

            // Covers a parse that returns null without throwing, so a failure is never returned
            // with an empty error list.
            if (config is null && errors.Count == 0)
            {
                errors.Add("Configuration file is empty or could not be parsed");
            }

            if (errors.Count > 0)
            {
                // Each error goes on its own indented bullet line: one error "x" becomes "\n  -
                // x".
                var errorMessage = string.Join("", errors.Select(error => $"\n  - {error}"));
                return Result<CloudDataMigrationConfigDto>.Failure("DMG0006", ("errors", errorMessage));
            }

            // Reaching this line means errors is empty, and the null check above guarantees that
            // config was set.
            return Result<CloudDataMigrationConfigDto>.Success(config!);
        }

        /// <summary>
        /// Validates config content and merges defaultTableConfiguration into tables.
        /// Thin wrapper around Parse() + merge. All field validation is left to the orchestrator.
        /// </summary>
        public static Result<CloudDataMigrationConfigDto> ValidateConfigContent(
            string configContent,
            SourceDialect? sourceDialect = null)
        {
            var parseResult = Parse(configContent);
            if (!parseResult.Ok)
            {
                // The parse failure is passed back unchanged, so callers see the same DMG0006 code
                // and errors value as from Parse.
                return parseResult;
            }

            var config = parseResult.Data!;

            // Defaults are applied only when both blocks exist. With no tables, or no default
            // block, the parsed config comes back untouched, and DefaultTableConfiguration stays
            // on the returned object in either case.
            if (config.DefaultTableConfiguration != null && config.Tables != null)
            {
                // Replaces the array with newly built table DTOs instead of editing the parsed
                // ones in place.
                config.Tables = MergeDefaultsIntoTables(config.Tables, config.DefaultTableConfiguration);
            }

            return Result<CloudDataMigrationConfigDto>.Success(config);
        }

        /// <summary>
        /// Merges default table configuration into individual table configurations.
        /// Table-specific values override defaults; null values fall back to defaults.
        /// </summary>
        internal static TableMigrationConfigDto[] MergeDefaultsIntoTables(
            TableMigrationConfigDto[] tables,
            TableMigrationConfigDto defaults)
        {
            // The result keeps the input's length and order, so merged[i] always matches
            // tables[i].
            var merged = new TableMigrationConfigDto[tables.Length];
            for (var i = 0; i < tables.Length; i++)
            {
                merged[i] = MergeTableConfig(defaults, tables[i]);
            }

            return merged;
        }

        private static TableMigrationConfigDto MergeTableConfig(
            TableMigrationConfigDto defaults,
            TableMigrationConfigDto table)
        {
            // Only the properties named here are set on the merged DTO. Any other property gets
            // its default, so a new DTO property must be added here to survive merging.
            // Collection-valued settings are chosen whole, never combined: a table key list of
            // ["id"] replaces a default list of ["a","b"].
            return new TableMigrationConfigDto
            {
                Source = MergeTableIdentifier(defaults.Source, table.Source),
                Target = MergeTableIdentifier(defaults.Target, table.Target),
                Synchronization = MergeSynchronization(defaults.Synchronization, table.Synchronization),
                Extraction = MergeExtraction(defaults.Extraction, table.Extraction),
                ColumnNamesToPartitionBy = table.ColumnNamesToPartitionBy ?? defaults.ColumnNamesToPartitionBy,
                ColumnTypeMappings = table.ColumnTypeMappings ?? defaults.ColumnTypeMappings,
                CustomColumnTransforms = table.CustomColumnTransforms ?? defaults.CustomColumnTransforms,
                PrimaryKeyColumns = table.PrimaryKeyColumns ?? defaults.PrimaryKeyColumns,
                PartitionByDate = table.PartitionByDate ?? defaults.PartitionByDate,
            };
        }

        /// <summary>
        /// If both sides are null, the result is null. If only one side is null, the other side's
        /// existing instance is returned as is, so it may be the same object the default block
        /// holds.
        /// </summary>
        private static TableIdentifierDto? MergeTableIdentifier(TableIdentifierDto? defaults, TableIdentifierDto? table)
        {
            if (defaults is null)
            {
                return table;
            }
            if (table is null)
            {
                return defaults;
            }

            // Example: defaults {DatabaseName "db", SchemaName "s"} and table {TableName "t"}
            // merge to db, s, t. IcebergConfig is merged recursively by the same rules.
            return new TableIdentifierDto
            {
                DatabaseName = table.DatabaseName ?? defaults.DatabaseName,
                SchemaName = table.SchemaName ?? defaults.SchemaName,
                TableName = table.TableName ?? defaults.TableName,
                TableType = table.TableType ?? defaults.TableType,
                IcebergConfig = MergeIcebergConfig(defaults.IcebergConfig, table.IcebergConfig),
            };
        }

        private static SynchronizationConfigDto? MergeSynchronization(
            SynchronizationConfigDto? defaults,
            SynchronizationConfigDto? table)
        {
            if (defaults is null)
            {
                return table;
            }
            if (table is null)
            {
                return defaults;
            }

            // The ?? operator tests only for null, so an empty string or an explicit false in the
            // table block still overrides the default.
            return new SynchronizationConfigDto
            {
                Strategy = table.Strategy ?? defaults.Strategy,
                WatermarkColumn = table.WatermarkColumn ?? defaults.WatermarkColumn,
                TrackModifications = table.TrackModifications ?? defaults.TrackModifications,
                TrackDeletions = table.TrackDeletions ?? defaults.TrackDeletions,
                ChecksumExpression = table.ChecksumExpression ?? defaults.ChecksumExpression,
                Adoption = table.Adoption ?? defaults.Adoption,
            };
        }

        private static ExtractionConfigDto? MergeExtraction(ExtractionConfigDto? defaults, ExtractionConfigDto? table)
        {
            if (defaults is null)
            {
                return table;
            }
            if (table is null)
            {
                return defaults;
            }

            // Uses the same rule as the other helpers: a null field in the table block takes the
            // default, and a null block on either side returns the other block.
            return new ExtractionConfigDto
            {
                Strategy = table.Strategy ?? defaults.Strategy,
                ExternalStage = table.ExternalStage ?? defaults.ExternalStage,
                Path = table.Path ?? defaults.Path,
            };
        }

        private static IcebergConfigDto? MergeIcebergConfig(IcebergConfigDto? defaults, IcebergConfigDto? table)
        {
            if (defaults is null)
            {
                return table;
            }
            if (table is null)
            {
                return defaults;
            }

            // Each Iceberg field falls back on its own, so a table can override only Catalog and
            // still inherit ExternalVolume and the rest from the defaults.
            return new IcebergConfigDto
            {
                Catalog = table.Catalog ?? defaults.Catalog,
                ExternalVolume = table.ExternalVolume ?? defaults.ExternalVolume,
                BaseLocationPrefix = table.BaseLocationPrefix ?? defaults.BaseLocationPrefix,
                CatalogTableName = table.CatalogTableName ?? defaults.CatalogTableName,
                CatalogSync = table.CatalogSync ?? defaults.CatalogSync,
                SourceDataStage = table.SourceDataStage ?? defaults.SourceDataStage,
                MigrationStrategy = table.MigrationStrategy ?? defaults.MigrationStrategy,
                PostLoadOptimize = table.PostLoadOptimize ?? defaults.PostLoadOptimize,
                IcebergSpec = table.IcebergSpec ?? defaults.IcebergSpec,
                StorageMode = table.StorageMode ?? defaults.StorageMode,
                LoadMode = table.LoadMode ?? defaults.LoadMode,
            };
        }
    }
