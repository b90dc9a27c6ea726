using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Cli.Services.Updates.Models;

/// <summary>
/// Represents the VERSIONS catalog fetched from GitHub Releases.
/// </summary>
public sealed class VersionsCatalog
{
    /// <summary>All available versions (JSON array property we care about).</summary>
    public IReadOnlyList<string> Versions { get; set; } = Array.Empty<string>();

    /// <summary>The latest version marker.</summary>
    public string? Latest { get; set; }
}
