/*
 * Snake-case JSON form of a table's synchronization settings, with keys such as watermark_column
 * and track_deletions. The migration namespace has a class of the same name with camelCase keys,
 * so JSON written by one does not bind to the other.
 */
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;

public class SynchronizationConfigDto
{
    [JsonProperty(PropertyName = "strategy")]
    public string? Strategy { get; set; }

    [JsonProperty(PropertyName = "watermark_column")]
    public string? WatermarkColumn { get; set; }

    [JsonProperty(PropertyName = "checksum_expression")]
    public string? ChecksumExpression { get; set; }

    [JsonProperty(PropertyName = "track_modifications")]
    public bool? TrackModifications { get; set; }

    [JsonProperty(PropertyName = "track_deletions")]
    public bool? TrackDeletions { get; set; }
}
