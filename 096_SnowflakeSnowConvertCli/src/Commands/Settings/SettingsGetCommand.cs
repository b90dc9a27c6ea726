using Snowflake.SnowConvert.Cli.Services.Settings;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;

namespace Snowflake.SnowConvert.Cli.Commands.Settings;

/// <summary>
/// Implementation of the settings get command. Reads the effective value of a
/// migration setting through the resolver and renders it.
/// </summary>
public sealed class SettingsGetCommand : SimpleCommandBase<SettingsGetSettings>
{
    private readonly SettingsRegistry _registry;
    private readonly IScaiSettingsService _settingsService;
    private string? _telemetryResolvedKey;
    private string? _telemetryResolvedSource;

    public SettingsGetCommand(
        CommandDependencies dependencies,
        SettingsRegistry registry,
        IScaiSettingsService settingsService)
        : base(dependencies)
    {
        _registry = registry;
        _settingsService = settingsService;
    }

    protected override string CommandName => "SettingsGet";

    // Reading a setting doesn't require an open migration project.
    protected override bool RequiresProject => false;

    // Reading settings is a purely local operation, so it keeps working offline.
    protected override bool SupportsOfflineMode => true;

    protected override bool HandleOfflineMode() => true;

    protected override SnowflakeResolutionPolicy SnowflakePolicy =>
        SnowflakeResolutionPolicy.MetadataPreferred;

    protected override object? GetTelemetryPayloadForStartedEvent(SettingsGetSettings settings)
        => SettingsTelemetry.Started(JsonEnvelope.IsActive);

    protected override object? GetTelemetryPayloadForCompletedEvent(SettingsGetSettings settings, Result result)
        => SettingsTelemetry.GetCompleted(JsonEnvelope.IsActive, _telemetryResolvedKey, _telemetryResolvedSource);

    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        SettingsGetSettings settings,
        CancellationToken cancellationToken)
    {
        // An unknown key fails with SET0001 and carries the key as given. Nothing is rendered and
        // the settings file is never read.
        if (!_registry.TryGet(settings.Key, out var descriptor))
        {
            return Task.FromResult(Result.Failure(
                "SET0001",
                ("key", settings.Key)));
        }

        // The settings file is read only after the key has been validated.
        var effective = _settingsService.GetSettings();
        var resolved = descriptor.Resolve(effective);
        // The telemetry fields are set only once the key is known. For an unknown key they stay
        // null in the completed event.
        _telemetryResolvedKey = descriptor.Key;
        _telemetryResolvedSource = resolved.Source.ToCanonicalString();

        var result = new SettingsGetResult(
            _settingsService.SettingsFilePath,
            descriptor.Key,
            resolved.EffectiveValue,
            resolved.Source.ToCanonicalString(),
            resolved.SourceLocation,
            resolved.SettingsFileValue,
            descriptor.EnvironmentVariableName);

        // Under --output json the result goes to the JSON envelope instead of the console.
        if (JsonEnvelope.IsActive)
        {
            // In JSON mode nothing is written to the console, so stdout holds only the envelope.
            JsonEnvelope.SetResult(result);
        }
        else
        {
            RenderConsole(result);
        }

        // Success is returned even when no source supplies a value.
        return Task.FromResult(Result.Success());
    }

    /// <summary>
    /// Renders a resolved setting value to the console. Only invoked when the JSON
    /// envelope is inactive.
    /// </summary>
    private void RenderConsole(SettingsGetResult result)
    {
        switch (result.EffectiveValue)
        {
            // A null effective value prints nothing at all, so plain-text output is empty rather
            // than a placeholder.
            case null:
                break;
            // Strings must be matched before IEnumerable, because a string is itself enumerable
            // and would otherwise print one character per line.
            case string s:
                Console.WriteLine(s);
                break;
            case bool b:
                // Written in lowercase on purpose, since bool.ToString() would give "True" or
                // "False".
                Console.WriteLine(b ? "true" : "false");
                break;
            // Each element goes on its own line. For example, a list of ["a", "b"] prints "a" and
            // then "b", with no brackets or separators.
            case System.Collections.IEnumerable enumerable:
                foreach (var item in enumerable)
                {
                    Console.WriteLine(SettingValueFormatter.ForDisplay(item));
                }
                break;
            default:
                Console.WriteLine(SettingValueFormatter.ForDisplay(result.EffectiveValue));
                break;
        }
    }

    /// <summary>
    /// Structured payload carried by the settings get command. EffectiveValue is
    /// the resolved winning value, Source is the canonical source string, and
    /// SettingsFileValue is the settings file entry.
    /// </summary>
    internal sealed record SettingsGetResult(
        string SettingsFilePath,
        string Key,
        [property: JsonInclude]
        [property: JsonPropertyName("effectiveValue")]
        [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        object? EffectiveValue,
        string Source,
        string? SourceLocation,
        object? SettingsFileValue,
        string EnvironmentVariable);
}
