using System.Text.Json;

namespace Snowflake.SnowConvert.Assessment.Services.DataLineage;

/// <summary>JSON serialization settings for the data-lineage report.</summary>
internal static class DataLineageJsonOptions
{
    /// <summary>
    /// One shared instance, so serializer metadata caches are reused; it must not be modified after
    /// first use.
    /// </summary>
    public static readonly JsonSerializerOptions Instance = new() { WriteIndented = true };
}
