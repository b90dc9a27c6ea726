/*
 * Holds per-kind counts of extracted objects as a metadata extraction job's state data.
 * Newtonsoft.Json serializes each count under a fixed camelCase key, and Clone produces an
 * independent copy.
 */
using Newtonsoft.Json;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.MetadataExtraction.Models;

/// <summary>
///     Represents the state data for a metadata extraction job.
/// </summary>
public class MetadataExtractionStateData
    : ICloneable<MetadataExtractionStateData>
{
    /// <summary>
    /// Each JsonProperty name fixes the serialized key whatever the C# name. Because every property
    /// is required, each construction must set all seven.
    /// </summary>
    [JsonProperty("extractedDatabases")]
    public required int ExtractedDatabases { get; set; }

    [JsonProperty("extractedSchemas")]
    public required int ExtractedSchemas { get; set; }

    [JsonProperty("extractedTables")]
    public required int ExtractedTables { get; set; }

    [JsonProperty("extractedViews")]
    public required int ExtractedViews { get; set; }

    [JsonProperty("extractedMaterializedViews")]
    public required int ExtractedMaterializedViews { get; set; }

    [JsonProperty("extractedProcedures")]
    public required int ExtractedProcedures { get; set; }

    [JsonProperty("extractedFunctions")]
    public required int ExtractedFunctions { get; set; }

    /// <summary>
    /// Copies all seven integer counters into a new instance, so changing the copy leaves the
    /// original unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public MetadataExtractionStateData Clone()
    {
        return new()
        {
            ExtractedDatabases = ExtractedDatabases,
            ExtractedSchemas = ExtractedSchemas,
            ExtractedTables = ExtractedTables,
            ExtractedViews = ExtractedViews,
            ExtractedMaterializedViews = ExtractedMaterializedViews,
            ExtractedProcedures = ExtractedProcedures,
            ExtractedFunctions = ExtractedFunctions
        };
    }

}
