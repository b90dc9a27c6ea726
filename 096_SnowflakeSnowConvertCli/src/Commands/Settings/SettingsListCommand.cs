/*
 * Resolves every registered setting against one snapshot of the current settings and reports each
 * one's effective value and where that value came from. ExecuteCommandAsync builds the entries and
 * stores two counts in fields, which GetTelemetryPayloadForCompletedEvent reads later, so those
 * counts are only filled once execution has reached them. Output goes one of two ways: into the
 * JSON envelope when it is active, or into a console table otherwise.
 */
using Snowflake.SnowConvert.Cli.Commands.Shared;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Services.Settings;
using Snowflake.SnowConvert.Core;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Snowflake.SnowConvert.Cli.Commands.Settings;

/// <summary>
/// <c>scai settings list</c> — shows all known settings and their merged values. NO-OP snow paths: these
/// reads never require a project.
/// </summary>
/// <remarks>
/// Works offline.
/// </remarks>
public sealed class SettingsListCommand : SimpleCommandBase<SettingsListSettings>
{
    private readonly SettingsRegistry _registry;
    private readonly IScaiSettingsService _settingsService;

    /// <summary>
    /// Null until ExecuteCommandAsync counts the entries, so the completed-event payload carries
    /// null rather than zero when counting never happened.
    /// </summary>
    private int? _telemetrySettingsCount;
    private int? _telemetryEnvOverrideCount;

    public SettingsListCommand(
        CommandDependencies dependencies,
        SettingsRegistry registry,
        IScaiSettingsService settingsService)
        : base(dependencies)
    {
        _registry = registry;
        _settingsService = settingsService;
    }

    protected override string CommandName => "SettingsList";
    protected override bool RequiresProject => false;   // NO-OP snow path
    protected override bool SupportsOfflineMode => true;
    protected override bool HandleOfflineMode() => true;
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.MetadataPreferred;

    protected override object GetTelemetryPayloadForStartedEvent(SettingsListSettings settings)
        => SettingsTelemetry.Started(JsonEnvelope.IsActive);

    protected override object GetTelemetryPayloadForCompletedEvent(
        SettingsListSettings settings,
        Results.Result result)
        => SettingsTelemetry.ListCompleted(JsonEnvelope.IsActive, _telemetrySettingsCount, _telemetryEnvOverrideCount);

    protected override Task<Results.Result> ExecuteCommandAsync(
        CommandContext context,
        SettingsListSettings settings,
        CancellationToken cancellationToken)
    {
        // A single snapshot read is shared by every descriptor, so all entries are resolved
        // against the same settings state.
        var snapshot = _settingsService.GetSettings();

        // ToArray materializes the entries once, so Length and Count below do not run Resolve
        // again for each descriptor.
        var entries = _registry.All.Select(d =>
        {
            var resolved = d.Resolve(snapshot);
            return new SettingsListEntry(
                Key: d.Key,
                EffectiveValue: resolved.EffectiveValue,
                Source: resolved.Source.ToCanonicalString(),
                SourceLocation: resolved.SourceLocation,
                SettingsFileValue: resolved.SettingsFileValue,
                ValueSyntax: d.ValueSyntax,
                EnvironmentVariable: d.EnvironmentVariableName,
                Description: d.Description);
        }).ToArray();

        _telemetrySettingsCount = entries.Length;
        // Matches on canonical strings because entries store the source as text. For example, 10
        // registered settings with 2 resolved from environment variables give settings_count 10
        // and env_override_count 2.
        _telemetryEnvOverrideCount = entries.Count(e => e.Source == SettingSource.Env.ToCanonicalString());

        var result = new SettingsListResult(
            SettingsFilePath: _settingsService.SettingsFilePath,
            Settings: entries);

        // Exactly one output path runs: JSON mode hands the structured result to the envelope and
        // prints no table.
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(result);
        }
        else
        {
            RenderConsole(result);
        }

        // The command has no failure branch, so it reports success whether or not any settings are
        // registered.
        return Task.FromResult(Results.Result.Success());
    }

    private void RenderConsole(SettingsListResult result)
    {
        Console.WriteLine();

        var table = ConsoleFormatters.CreateTable()
            .AddColumn("NAME")
            .AddColumn("VALUE")
            .AddColumn("SOURCE")
            .AddColumn("ENV VAR")
            .AddColumn("DESCRIPTION");

        foreach (var entry in result.Settings)
        {
            // The source column carries the canonical source plus the exact location (env var name or settings
            // file path) so provenance is never ambiguous. row cells are user/env supplied, so every value
            // goes through AddSafeRow rather than Table.AddRow's markup parsing.
            string sourceCell = string.IsNullOrEmpty(entry.SourceLocation)
                ? entry.Source
                : $"{entry.Source}\n{entry.SourceLocation}";

            ConsoleFormatters.AddSafeRow(
                table,
                entry.Key,
                SettingValueFormatter.ForDisplay(entry.EffectiveValue),
                sourceCell,
                entry.EnvironmentVariable ?? string.Empty,
                entry.Description);
        }

        Console.Write(table);
        Console.WriteLine();
        // The settings file path is printed after the table, so it appears even when no rows were
        // added.
        Console.DimLine($"Settings file: {result.SettingsFilePath}");
    }

    /// <summary>Structured <c>result</c> payload of <c>scai settings list</c> in JSON output.</summary>
    internal sealed record SettingsListResult(
        string SettingsFilePath,
        IReadOnlyList<SettingsListEntry> Settings);

    /// <summary>
    /// SettingsFileValue and ValueSyntax appear only in JSON output, because the console table does
    /// not show them.
    /// </summary>
    internal sealed record SettingsListEntry(
        string Key,
        object? EffectiveValue,
        string Source,
        string? SourceLocation,
        object? SettingsFileValue,
        string ValueSyntax,
        string? EnvironmentVariable,
        string Description);
}
