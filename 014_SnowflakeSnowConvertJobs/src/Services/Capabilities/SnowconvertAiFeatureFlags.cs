using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Jobs.Services.Capabilities;

/// <summary>
/// Feature flags currently exposed by SnowConvert AI.
/// </summary>
[Serializable]
[ExcludeFromCodeCoverage]
public record SnowconvertAiFeatureFlags
{
    /// <summary>
    /// Gets whether the estimation report capability is enabled.
    /// </summary>
    [JsonPropertyName("estimation_reports")]
    public bool EstimationReports { get; init; }

    /// <summary>
    /// Gets whether the cloud data migration capability is enabled.
    /// </summary>
    [JsonPropertyName("cloud_data_migration")]
    public bool CloudDataMigration { get; init; }
}
