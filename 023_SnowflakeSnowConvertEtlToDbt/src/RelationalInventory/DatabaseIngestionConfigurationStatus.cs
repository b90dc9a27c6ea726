
namespace Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

/// <summary>
/// Status for the optional database ingestion YAML configuration; preserves the manifest-facing validation result.
/// </summary>
public sealed record DatabaseIngestionConfigurationStatus(
    string FilePath,
    DatabaseIngestionConfigurationState State,
    IReadOnlyList<string> ValidationErrors);
