using JetBrains.Annotations;

namespace Snowflake.SnowConvert.Cli.Commands.Data;

/// <summary>
/// Machine-readable success result for `data cloud generate-config`.
/// </summary>
[PublicAPI]
public sealed record CloudGenerateMigrationConfigJsonResult(
    string OutputPath,
    int TableCount,
    string Affinity,
    string SyncStrategy,
    string ExtractionStrategy,
    int TablesWithPartitionColumn,
    bool IsTemplate = false,
    string? SourceConnection = null,
    bool IsSource = false
);
