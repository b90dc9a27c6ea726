using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.CodeUnitRegistry;

/// <summary>
/// The lists default to empty, so a key absent from the engine's JSON yields an empty list rather
/// than null.
/// </summary>
public sealed class BindingDiff
{
    [JsonPropertyName("missing")]
    public List<string> Missing { get; init; } = [];

    [JsonPropertyName("extra")]
    public List<string> Extra { get; init; } = [];

    [JsonPropertyName("empty")]
    public List<string> Empty { get; init; } = [];
}

/// <summary>A path a host adapter (e.g. the VS Code extension) can satisfy for a managed script.</summary>
public sealed class ProvidedIo
{
    [JsonPropertyName("direction")]
    public ScriptIoDirection Direction { get; init; }

    /// <summary>
    /// Defaults to an empty path object, never null. Direction goes through JsonOptions.Default and
    /// so is written as a camelCase enum string.
    /// </summary>
    [JsonPropertyName("path")]
    public ScriptIoPath Path { get; init; } = new();
}

/// <summary>Result of comparing a script's <c>Io</c> against a set of provided IO entries.</summary>
public sealed class ScriptIoDiff
{
    [JsonPropertyName("missing")]
    public List<string> Missing { get; init; } = [];

    [JsonPropertyName("extra")]
    public List<string> Extra { get; init; } = [];

    [JsonPropertyName("direction_mismatch")]
    public List<string> DirectionMismatch { get; init; } = [];
}
