using System.Collections.Generic;

namespace Snowflake.SnowConvert.Jobs.Services.Data;
/// <summary>
/// Options for generating DEW config and pipeline from source metadata.
/// </summary>
/// <param name="Where">Project root directory containing Sources/.</param>
/// <param name="Output">Output directory for generated files.</param>
/// <param name="Affinity">Global fallback compute pool.</param>
/// <param name="Database">Filter to specific source database.</param>
/// <param name="Schema">Filter to specific source schema.</param>
/// <param name="SourceConnection">Environment variable name for source connection string.</param>
/// <param name="SourceDatabaseBindings">Source database → connection variable bindings.</param>
/// <param name="TargetDatabaseBindings">Source database → target Snowflake database bindings.</param>
/// <param name="DefaultTargetDatabase">Fallback target database.</param>
/// <param name="DefaultTargetSchema">Fallback target schema.</param>
/// <param name="ExtractionStrategy">Extraction method: s3_direct or jdbc_staged.</param>
/// <param name="ObjectStore">Iceberg export location template.</param>
/// <param name="ProjectRoot">Project root for discovering Sources/.</param>
/// <param name="Iceberg">Whether source uses Iceberg format.</param>
/// <param name="SyncStrategy">Delta sync strategy from CAST changedtracking/incremental option.</param>
/// <param name="Sync">Delta sync configuration from source objects.</param>
/// <param name="SourceLanguage">The source language (e.g. "tsql", "teradata").</param>
public sealed record DataValidationConfigGenerationOptions(
    string Where,
    string Output,
    string Affinity,
    string? Database = null,
    string? Schema = null,
    string? SourceConnection = null,
    string? SourceLanguage = null,
    IReadOnlyDictionary<string, string>? TargetDatabaseBindings = null,
    IReadOnlyDictionary<string, string>? SourceDatabaseBindings = null,
    string? DefaultTargetDatabase = null,
    string? DefaultTargetSchema = null,
    string? ExtractionStrategy = null,
    string? ObjectStore = null,
    string? ProjectRoot = null,
    bool Iceberg = false,
    string? SyncStrategy = null,
    DataSyncOptions? Sync = null);
