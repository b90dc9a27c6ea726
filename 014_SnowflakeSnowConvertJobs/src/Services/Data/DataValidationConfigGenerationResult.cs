namespace Snowflake.SnowConvert.Jobs.Services.Data;
/// <summary>
/// Result of DEW config generation.
/// </summary>
/// <param name="OutputPath">Path to the generated dew_config.yaml.</param>
/// <param name="TableCount">Number of tables discovered.</param>
/// <param name="SourcePlatform">Source engine type (e.g. "sqlserver", "teradata").</param>
/// <param name="Affinity">Resolved affinity for the extraction pipeline.</param>
/// <param name="SourceConnection">Nullable. The environment variable name for source connection.</param>
/// <param name="ViewCount">Number of tabular views discovered.</param>
public sealed record DataValidationConfigGenerationResult(
    string OutputPath,
    int TableCount,
    string SourcePlatform,
    string Affinity,
    string? SourceConnection = null,
    int ViewCount = 0);
