using System.Collections.Generic;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Input options for generating a data-migration configuration file.
/// </summary>
public sealed record DataMigrationConfigGenerationOptions(
    string Where,
    string Output,
    string Affinity,
    string? Database = null,
    string? Schema = null,
    string? SourceConnection = null,
    SourceDialect? SourceDialect = null,
    IReadOnlyDictionary<string, string>? TargetDatabaseBindings = null,
    IReadOnlyDictionary<string, string>? SourceDatabaseBindings = null,
    string? DefaultTargetDatabase = null,
    string? DefaultTargetSchema = null,
    string? SyncStrategy = null,
    string? ExportDataGcsBucket = null,
    string? ExportDataGcsPrefix = null,
    string? ExtractionStrategy = null,
    string? ObjectStore = null,
    bool Iceberg = false,
    DataSyncOptions? Sync = null);

/// <summary>
/// Output produced by a successful data-migration configuration generation.
/// </summary>
public sealed record DataMigrationConfigGenerationResult(
    string OutputPath,
    int TableCount,
    string Affinity,
    string SyncStrategy,
    string ExtractionStrategy,
    int TablesWithPartitionColumn,
    string? SourceConnection = null);
