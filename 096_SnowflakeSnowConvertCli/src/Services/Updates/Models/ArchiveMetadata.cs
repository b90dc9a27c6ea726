using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Cli.Services.Updates.Models;

/// <summary>
/// Represents the metadata of an archive.
/// </summary>
public class ArchiveMetadata
{
    /// <summary>
    /// Version associated with the archive. Should follow versioning.yaml format.
    /// </summary>
    [JsonProperty("version")]
    public string? Version { get; set; }

    /// <summary>
    /// The archive name.
    /// </summary>
    [JsonProperty("archive")]
    public string? Archive { get; set; }

    /// <summary>
    /// A SHA256 hash for the archive. For checking it's okay.
    /// </summary>
    [JsonProperty("sha256")]
    public string? Sha256 { get; set; }
}
