using Snowflake.SnowConvert.Cli.Services.Settings;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Cli.Commands.Settings;

/// <summary>
/// Records a single setting that is about to be written: which setting, what was
/// in the file before (null if the key was absent), what we're about to write,
/// and whether that's a no-op (value already matches).
/// </summary>
internal sealed record SettingsMutation(
    SettingDescriptor Descriptor,
    object? PreviousFileValue,
    object? NewValue,
    bool IsNoOp);

/// <summary>
/// Aggregates every change applied to the settings file.
/// </summary>
internal sealed record SettingsBatchResult(
    string SettingsFilePath,
    IReadOnlyList<SettingsBatchEntry> Changes);

/// <summary>
/// A single change record carrying the previous value, the new value, the effective
/// value, the source, and the environment variable of the setting.
/// </summary>
internal sealed record SettingsBatchEntry(
    string Key,
    [property: JsonInclude]
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    object? PreviousFileValue,
    [property: JsonInclude]
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    object? NewFileValue,
    [property: JsonInclude]
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    object? EffectiveValue,
    string Source,
    string? EnvironmentVariable,
    bool NoOp);
