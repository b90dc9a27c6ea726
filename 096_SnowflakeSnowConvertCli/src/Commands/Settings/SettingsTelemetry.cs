/*
 * Builds the anonymous telemetry payloads for the settings commands, with one started and one
 * completed shape per command. The completed builders take nullable counts or a nullable batch
 * result, so a command that never produced a result reports nulls instead of zeros. Payloads carry
 * flags, counts and setting keys, but no setting values.
 */
using System;
using System.Linq;

namespace Snowflake.SnowConvert.Cli.Commands.Settings;

/// <summary>
/// Shared telemetry payload builders for the <c>settings</c> verbs. Keeps the started/completed event
/// shapes in one place so the <c>scai settings get|set|list</c> family stays aligned: counts and setting
/// keys only — never setting values.
/// </summary>
internal static class SettingsTelemetry
{
    public static object Started(bool jsonOutput) => new
    {
        jsonOutput,
    };

    public static object BatchStarted(bool jsonOutput, int requestedCount) => new
    {
        jsonOutput,
        requested_count = requestedCount,
    };

    public static object ListCompleted(bool jsonOutput, int? settingsCount, int? envOverrideCount) => new
    {
        jsonOutput,
        settings_count = settingsCount,
        env_override_count = envOverrideCount,
    };

    public static object GetCompleted(bool jsonOutput, string key, string source) => new
    {
        jsonOutput,
        key,
        source,
    };

    public static object BatchCompleted(
        bool jsonOutput,
        int requestedCount,
        SettingsBatchResult? result)
        => new
        {
            jsonOutput,
            requested_count = requestedCount,
            changed_keys = JoinKeys(result),
            applied_count = AppliedCount(result),
            no_op_count = NoOpCount(result),
        };

    /// <summary>
    /// Sorts keys ordinally so the same set gives the same string whatever the argument order. For
    /// example, changes "b" and "a" give "a,b". No-op keys are included too.
    /// </summary>
    private static string? JoinKeys(SettingsBatchResult? result)
        => result == null
            ? null
            : string.Join(",", result.Changes.Select(c => c.Key).OrderBy(k => k, StringComparer.Ordinal));

    /// <summary>
    /// AppliedCount and NoOpCount partition Changes, so together they always sum to its count, and
    /// both are null when the result is null.
    /// </summary>
    private static int? AppliedCount(SettingsBatchResult? result)
        => result == null ? null : result.Changes.Count(c => !c.NoOp);

    private static int? NoOpCount(SettingsBatchResult? result)
        => result == null ? null : result.Changes.Count(c => c.NoOp);
}
