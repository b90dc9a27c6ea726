using System.Text.Json;
using System.Text.Json.Serialization;
using Serilog.Events;
using Snowflake.SnowConvert.Cli.Services.Telemetry;

namespace Snowflake.SnowConvert.Cli.Services.Settings;

/// <summary>
/// A resolved setting: the effective value plus where it came from.
/// </summary>
public sealed record ResolvedSetting(
    string Key,
    object? EffectiveValue,
    SettingSource Source,
    string SourceLocation,
    object? SettingsFileValue);

/// <summary>
/// Typed model for ~/.scai/settings.json.
/// Unknown keys are captured by UnknownKeys; per-key validation is the resolver's responsibility.
/// </summary>
public class ScaiSettings
{
    /// <summary>
    /// Null means the key was absent, letting the resolver tell "unset" from an explicit false.
    /// </summary>
    public bool? AutoUpdate { get; set; }
    public string? Channel { get; set; }

    /// <summary>
    /// Keys not matching a property are kept here instead of being dropped, so they can be reported
    /// or preserved.
    /// </summary>
    [JsonExtensionData]
    public Dictionary<string, JsonElement>? UnknownKeys { get; set; }
}
