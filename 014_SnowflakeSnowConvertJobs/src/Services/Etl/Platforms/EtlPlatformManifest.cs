using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Jobs.Services.Etl.Platforms;

/// <summary>The static description of one ETL platform.</summary>
/// <remarks>
/// SC launches the generic runner package with
/// <c>--source edh --source-type &lt;sourceTypes[0]&gt;</c>; <paramref name="SourceTypes" /> is
/// how a platform declares which ones map to it. The repository holds all of this data — it
/// belongs in version control with the platform, not embedded in a launcher binary.
/// </remarks>
/// <param name="Name">Registry name (also its directory name).</param>
/// <param name="DisplayName">Human-readable name — also what it registers as in EDH Studio.</param>
/// <param name="UnitNoun">What one unit of work is on this platform ("project", "flow", …).</param>
/// <param name="SourceTypes">Runner source types routed to this platform.</param>
/// <param name="ConfigKey">
/// The connection's <c>EDH_RUNNER_CONFIG_&lt;ConfigKey&gt;</c> env var in the generated
/// <c>.env.local</c>.
/// </param>
public sealed record EtlPlatformManifest(
    string Name,
    string DisplayName,
    string UnitNoun,
    IReadOnlyList<string> SourceTypes,
    string ConfigKey,
    EtlConnectionSchema Connection,
    bool RunsAnyPlatform = false)
{
    /// <summary>
    /// Lowercase ASCII only, starting with a letter, then letters, digits or underscores, so
    /// "my_tool2" passes while "2tool", "My_Tool" and "my-tool" fail. Because underscore is allowed
    /// anywhere after the first letter, "a__b" and "a_" also pass; the label builder below drops
    /// the empty segments such names produce. Because the names are fixed lowercase, they compare
    /// cleanly as directory names on case-insensitive file systems too.
    /// </summary>
    private static readonly Regex NamePattern = new("^[a-z][a-z0-9_]*$", RegexOptions.Compiled);

    /// <summary>Whether <paramref name="name" /> is safe to use as a registry directory name.</summary>
    public static bool IsValidName(string name) =>
        !string.IsNullOrEmpty(name) && NamePattern.IsMatch(name);

    /// <summary>The "Connection type" label EDH Studio shows — <see cref="Name" /> title-cased.</summary>
    [JsonIgnore]
    public string ConnectionTypeLabel =>
        string.Concat(Name
            .Split('_', StringSplitOptions.RemoveEmptyEntries)
            .Select(part => char.ToUpperInvariant(part[0]) + part[1..]));

    /// <summary>The comma-separated platform names, for error and help text.</summary>
    public static string JoinNames(IReadOnlyList<EtlPlatformManifest> platforms) =>
        platforms.Count == 0 ? "(none)" : string.Join(", ", platforms.Select(p => p.Name));
}
