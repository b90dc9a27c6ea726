/*
 * Parses configuration text into a cloud data validation config, copies default table settings
 * into each table, view and object entry, then requires every row validation mode to be hybrid.
 * Parse and mode errors share one list, and any entry makes the result a CDV0004 failure carrying
 * them all as one bulleted string. Merging runs first, so a non-hybrid default mode is reported
 * for the defaults section and again for each entry that inherits it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

public static class DataValidationConfigValidations
{
    public static Result<CloudDataValidationConfigDto> ValidateConfigContent(string configContent)
    {
        // Collects messages from parsing and from the mode checks so every problem is reported at
        // once rather than stopping at the first.
        var validationErrors = new List<string>();

        CloudDataValidationConfigDto? config = null;

        try
        {
            // Only YAML exceptions are caught below; any other exception thrown while parsing
            // leaves this method uncaught.
            config = WorkflowConfigSnowflakeJson.Parse<CloudDataValidationConfigDto>(configContent);
        }
        catch (YamlDotNet.Core.YamlException yamlEx)
        {
            // Prefers the inner exception's message when one exists and falls back to the outer
            // message otherwise.
            validationErrors.Add(yamlEx.InnerException?.Message ?? yamlEx.Message);
        }

        // A null config with no recorded error still has to fail, since the success path below
        // would otherwise wrap null.
        if (config == null && validationErrors.Count == 0)
        {
            validationErrors.Add("Configuration file is empty or could not be parsed");
        }
        else if (config?.DefaultTableConfiguration is not null)
        {
            // Reached only when a config parsed and has a default section; each non-null section
            // is replaced by a new merged array, and null sections stay null.
            if (config.Tables is not null)
                config.Tables = MergeDefaultsIntoTables(config.Tables, config.DefaultTableConfiguration);
            if (config.Views is not null)
                config.Views = MergeDefaultsIntoTables(config.Views, config.DefaultTableConfiguration);
            if (config.Objects is not null)
                config.Objects = MergeDefaultsIntoTables(config.Objects, config.DefaultTableConfiguration);
        }

        // The config is non-null only when parsing succeeded, so the mode check never runs
        // alongside a parse error.
        if (config is not null)
        {
            ValidateHybridOnlyRowValidationModes(config, validationErrors);
        }

        if (validationErrors.Count > 0)
        {
            // Each error becomes its own indented bullet line; for example errors "a" and "b" give
            // "\n  - a\n  - b".
            var errorMessages = string.Join("", validationErrors.Select(error => $"\n  - {error}"));
            return Result<CloudDataValidationConfigDto>.Failure("CDV0004", ("errors", errorMessages));
        }

        // The null-forgiving operator holds because a null config always adds an error and returns
        // Failure above.
        return Result<CloudDataValidationConfigDto>.Success(config!);
    }

    /// <summary>
    /// Checks the top-level section, the defaults, then tables, views and objects in that order,
    /// which is the order the messages appear in.
    /// </summary>
    private static void ValidateHybridOnlyRowValidationModes(
        CloudDataValidationConfigDto config,
        List<string> errors)
    {
        ValidateRowValidationMode(config.ValidationConfiguration, "validationConfiguration", errors);
        ValidateRowValidationMode(config.DefaultTableConfiguration?.ValidationConfiguration, "defaultTableConfiguration.validationConfiguration", errors);

        ValidateEntryRowValidationModes(config.Tables, "tables", errors);
        ValidateEntryRowValidationModes(config.Views, "views", errors);
        ValidateEntryRowValidationModes(config.Objects, "objects", errors);
    }

    private static void ValidateEntryRowValidationModes(
        TableValidationConfigDto[]? entries,
        string section,
        List<string> errors)
    {
        if (entries is null)
        {
            return;
        }

        // The index goes into the message path, so entry 2 of tables is reported as
        // "tables[2].validationConfiguration.rowValidationMode".
        for (var index = 0; index < entries.Length; index++)
        {
            ValidateRowValidationMode(
                entries[index].ValidationConfiguration,
                $"{section}[{index}].validationConfiguration",
                errors);
        }
    }

    private static void ValidateRowValidationMode(
        ValidationConfigurationDto? validation,
        string path,
        List<string> errors)
    {
        // A missing validation section or missing mode passes; otherwise the value must equal
        // "hybrid" ignoring case, so "Hybrid" passes and "row" or "cell" fails.
        var configuredMode = validation?.RowValidationMode;
        if (configuredMode is null ||
            string.Equals(configuredMode, "hybrid", StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        errors.Add($"{path}.rowValidationMode must be 'hybrid', got '{configuredMode}'; 'row' and 'cell' are deprecated and no longer supported");
    }

    /// <summary>
    /// Builds a new array of the same length and order instead of editing the input;
    /// ValidateConfigContent assigns it back over the section.
    /// </summary>
    internal static TableValidationConfigDto[] MergeDefaultsIntoTables(
        TableValidationConfigDto[] tables,
        DefaultTableConfigurationDto defaults)
    {
        var merged = new TableValidationConfigDto[tables.Length];
        for (var i = 0; i < tables.Length; i++)
        {
            merged[i] = MergeTableConfig(defaults, tables[i]);
        }
        return merged;
    }

    private static TableValidationConfigDto MergeTableConfig(
        DefaultTableConfigurationDto defaults,
        TableValidationConfigDto table)
    {
        // The column selection flag and list go as a pair: if the entry specified selection, both
        // come from it, a null flag becoming false and a null list empty; otherwise both come from
        // the defaults.
        var columnSelectionSpecified = table.ColumnSelectionSpecified;
        var effectiveTableType = table.TableType ?? defaults.TableType;
        // Example: defaults with tableType "iceberg" and a catalog, plus an entry with tableType
        // "native" and no icebergConfig, yield IcebergConfig null; an entry with its own
        // icebergConfig is still merged with the defaults.
        var suppressIcebergConfig = table.IcebergConfig is null &&
                                    string.Equals(effectiveTableType, "native", StringComparison.OrdinalIgnoreCase);
        // FullyQualifiedName and ObjectType come from the entry alone; every other field takes the
        // entry's value unless it is null, then the default's.
        var merged = new TableValidationConfigDto
        {
            FullyQualifiedName = table.FullyQualifiedName,
            ObjectType = table.ObjectType,
            UseColumnSelectionAsExcludeList = columnSelectionSpecified
                ? table.UseColumnSelectionAsExcludeList == true
                : defaults.UseColumnSelectionAsExcludeList,
            ColumnSelectionList = columnSelectionSpecified
                ? table.ColumnSelectionList ?? Array.Empty<string>()
                : defaults.ColumnSelectionList,
            TargetName = table.TargetName ?? defaults.TargetName,
            TargetDatabase = table.TargetDatabase ?? defaults.TargetDatabase,
            TargetSchema = table.TargetSchema ?? defaults.TargetSchema,
            WhereClause = table.WhereClause ?? defaults.WhereClause,
            TargetWhereClause = table.TargetWhereClause ?? defaults.TargetWhereClause,
            IndexColumnList = table.IndexColumnList ?? defaults.IndexColumnList,
            TargetIndexColumnList = table.TargetIndexColumnList ?? defaults.TargetIndexColumnList,
            ChunkNumber = table.ChunkNumber ?? defaults.ChunkNumber,
            MaxFailedRowsNumber = table.MaxFailedRowsNumber ?? defaults.MaxFailedRowsNumber,
            ColumnNamesToPartitionBy = table.ColumnNamesToPartitionBy ?? defaults.ColumnNamesToPartitionBy,
            PartitionByDate = table.PartitionByDate ?? defaults.PartitionByDate,
            ValidationConfiguration = MergeValidationConfiguration(defaults.ValidationConfiguration, table.ValidationConfiguration),
            TableType = effectiveTableType,
            IcebergConfig = suppressIcebergConfig ? null : MergeIcebergConfig(defaults.IcebergConfig, table.IcebergConfig),
            Synchronization = MergeSynchronization(defaults.Synchronization, table.Synchronization)
        };
        return merged;
    }

    private static ValidationConfigurationDto? MergeValidationConfiguration(
        ValidationConfigurationDto? defaults,
        ValidationConfigurationDto? table)
    {
        // When one side is missing the other object is returned as it is, not copied, so several
        // merged entries can share one instance with the defaults.
        if (defaults is null) return table;
        if (table is null) return defaults;

        // Example: defaults RowValidation true and MetricsValidation false, entry
        // MetricsValidation true only, gives RowValidation true and MetricsValidation true;
        // Extraction is merged one level deeper by the same rule.
        var merged = new ValidationConfigurationDto
        {
            SchemaValidation = table.SchemaValidation ?? defaults.SchemaValidation,
            MetricsValidation = table.MetricsValidation ?? defaults.MetricsValidation,
            RowValidation = table.RowValidation ?? defaults.RowValidation,
            RowValidationMode = table.RowValidationMode ?? defaults.RowValidationMode,
            ContinueOnFailure = table.ContinueOnFailure ?? defaults.ContinueOnFailure,
            MaxFailedRowsNumber = table.MaxFailedRowsNumber ?? defaults.MaxFailedRowsNumber,
            EarlyStopCheckIntervalMinutes = table.EarlyStopCheckIntervalMinutes ?? defaults.EarlyStopCheckIntervalMinutes,
            IncludeLobColumnsInRowValidation = table.IncludeLobColumnsInRowValidation ?? defaults.IncludeLobColumnsInRowValidation,
            Extraction = MergeExtraction(defaults.Extraction, table.Extraction)
        };
        return merged;
    }

    private static ValidationExtractionDto? MergeExtraction(
        ValidationExtractionDto? defaults,
        ValidationExtractionDto? table)
    {
        if (defaults is null) return table;
        if (table is null) return defaults;

        var merged = new ValidationExtractionDto
        {
            Strategy = table.Strategy ?? defaults.Strategy,
            ExternalStage = table.ExternalStage ?? defaults.ExternalStage,
        };
        return merged;
    }

    private static IcebergConfigDto? MergeIcebergConfig(
        IcebergConfigDto? defaults,
        IcebergConfigDto? table)
    {
        if (defaults is null) return table;
        if (table is null) return defaults;

        var merged = new IcebergConfigDto
        {
            Catalog = table.Catalog ?? defaults.Catalog,
            ExternalVolume = table.ExternalVolume ?? defaults.ExternalVolume,
            BaseLocationPrefix = table.BaseLocationPrefix ?? defaults.BaseLocationPrefix,
            CatalogTableName = table.CatalogTableName ?? defaults.CatalogTableName,
            CatalogSync = table.CatalogSync ?? defaults.CatalogSync,
            SourceDataStage = table.SourceDataStage ?? defaults.SourceDataStage,
            MigrationStrategy = table.MigrationStrategy ?? defaults.MigrationStrategy,
            IcebergSpec = table.IcebergSpec ?? defaults.IcebergSpec,
            StorageMode = table.StorageMode ?? defaults.StorageMode,
            ExternalEngineAccess = table.ExternalEngineAccess ?? defaults.ExternalEngineAccess,
            LoadMode = table.LoadMode ?? defaults.LoadMode,
            PostLoadOptimize = table.PostLoadOptimize ?? defaults.PostLoadOptimize
        };
        return merged;
    }

    private static SynchronizationConfigDto? MergeSynchronization(
        SynchronizationConfigDto? defaults,
        SynchronizationConfigDto? table)
    {
        if (defaults is null) return table;
        if (table is null) return defaults;

        // Synchronization follows the same entry-over-default rule, so an entry giving only
        // WatermarkColumn keeps the default Strategy and tracking flags.
        var merged = new SynchronizationConfigDto
        {
            Strategy = table.Strategy ?? defaults.Strategy,
            WatermarkColumn = table.WatermarkColumn ?? defaults.WatermarkColumn,
            TrackModifications = table.TrackModifications ?? defaults.TrackModifications,
            TrackDeletions = table.TrackDeletions ?? defaults.TrackDeletions,
            ChecksumExpression = table.ChecksumExpression ?? defaults.ChecksumExpression
        };
        return merged;
    }
}
