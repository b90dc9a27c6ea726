using Snowflake.SnowConvert.Cli.Commands.Shared;
using Snowflake.SnowConvert.Cli.Services.Settings;
using Snowflake.SnowConvert.Core;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Snowflake.SnowConvert.Cli.Commands.Settings;

/// <summary>
/// <c>scai settings set KEY=VALUE [KEY2=VALUE2]...</c> — batch write of settings. NO-OP snow path.
/// </summary>
/// <remarks>
/// The whole argument list is validated first — an unknown key, a duplicate key or an unparseable value
/// rejects the batch before anything is written — then the changes are applied to the snapshot and persisted
/// together. Keys whose value is unchanged receive a no-op confirmation.
/// </remarks>
public sealed class SettingsSetCommand : SimpleCommandBase<SettingsSetSettings>
{
    private readonly SettingsRegistry _registry;
    private readonly IScaiSettingsService _settingsService;

    /// <summary>
    /// Set only after a successful apply; on any failure it stays null and the completed telemetry
    /// reports null applied and no-op counts.
    /// </summary>
    private SettingsBatchResult? _telemetryBatchResult;

    public SettingsSetCommand(
        CommandDependencies dependencies,
        SettingsRegistry registry,
        IScaiSettingsService settingsService)
        : base(dependencies)
    {
        _registry = registry;
        _settingsService = settingsService;
    }

    protected override string CommandName => "SettingsSet";
    protected override bool RequiresProject => false;   // NO-OP snow path
    protected override bool SupportsOfflineMode => true;
    protected override bool HandleOfflineMode() => true;
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.MetadataPreferred;

    protected override object GetTelemetryPayloadForStartedEvent(SettingsSetSettings settings)
        => SettingsTelemetry.BatchStarted(JsonEnvelope.IsActive, settings.Pairs.Length);

    protected override object GetTelemetryPayloadForCompletedEvent(
        SettingsSetSettings settings,
        Results.Result result)
        => SettingsTelemetry.BatchCompleted(JsonEnvelope.IsActive, settings.Pairs.Length, _telemetryBatchResult);

    protected override Task<Results.Result> ExecuteCommandAsync(
        CommandContext context,
        SettingsSetSettings settings,
        CancellationToken cancellationToken)
    {
        // An empty argument list fails with SET0008 before the settings file is read, so nothing
        // is loaded or written.
        if (settings.Pairs.Length == 0)
        {
            return Task.FromResult(Results.Result.Failure(
                "SET0008",
                ("command", "set"),
                ("expected", "KEY=VALUE")));
        }

        // Every requested assignment must validate before the settings file is touched.
        var snapshot = _settingsService.GetSettings();

        if (!ValidateRequestedChanges(settings.Pairs, snapshot).TryRead(out var mutations, out var validationError))
        {
            return Task.FromResult(Results.Result.Failure(validationError));
        }

        // Mutations are applied to the same snapshot they were validated against, and the batch is
        // persisted together, so a failure here writes nothing further through this path.
        var applyResult = SettingsBatch.ApplyAndPersist(
            _settingsService,
            mutations,
            snapshot,
            (mutation, snap) => mutation.Descriptor.Apply(mutation.NewValue, snap));

        if (!applyResult.Ok)
        {
            return Task.FromResult(Results.Result.Failure(applyResult.Error));
        }

        // The result is built from the validated mutations, so no-op keys show up in the output
        // alongside the changed ones.
        var batch = SettingsBatch.BuildResult(_settingsService, mutations);
        _telemetryBatchResult = batch;

        SettingsBatch.EmitResult(JsonEnvelope, batch, RenderConsole);

        return Task.FromResult(Results.Result.Success());
    }

    private Results.Result<IReadOnlyList<SettingsMutation>> ValidateRequestedChanges(
        string[] pairs,
        ScaiSettings snapshot)
        => SettingsBatch.BuildMutations(pairs, (raw, seenKeys) => ParseRequestedChange(raw, snapshot, seenKeys));

    /// <summary>
    /// Parses one <c>KEY=VALUE</c> argument, returning the requested mutation with the current
    /// value. Structured failures: <c>SET0001</c> unknown key, <c>SET0002</c> malformed argument,
    /// <c>SET0007</c> duplicate key; a value the descriptor cannot parse returns the descriptor's error.
    /// </summary>
    private Results.Result<SettingsMutation> ParseRequestedChange(
        string raw,
        ScaiSettings snapshot,
        HashSet<string> seenKeys)
    {
        int separatorIndex = raw.IndexOf('=');
        if (separatorIndex < 0)
        {
            return Results.Result<SettingsMutation>.Failure("SET0002", ("argument", raw));
        }

        // Only the key is trimmed; the value keeps its whitespace and any later '=' characters, so
        // "a= x=y" gives key "a" and value " x=y".
        var key = raw.Substring(0, separatorIndex).Trim();
        var valueText = raw.Substring(separatorIndex + 1);

        if (key.Length == 0)
        {
            return Results.Result<SettingsMutation>.Failure("SET0002", ("argument", raw));
        }

        if (!_registry.TryGet(key, out var descriptor))
        {
            return Results.Result<SettingsMutation>.Failure("SET0001", ("key", key));
        }

        // Duplicates are checked on the descriptor's key rather than the raw text, so two
        // spellings that the registry resolves to one setting still count as a duplicate.
        if (!seenKeys.Add(descriptor.Key))
        {
            return Results.Result<SettingsMutation>.Failure(
                "SET0007",
                ("key", descriptor.Key));
        }

        // Unknown and duplicate keys are rejected before parsing, so a bad value is reported only
        // for a key that is valid and first seen.
        if (!descriptor.Parse(valueText).TryRead(out var newValue, out var parseError))
        {
            return Results.Result<SettingsMutation>.Failure(parseError);
        }

        object? current = descriptor.GetValue(snapshot);
        // Object.Equals compares the boxed values, so the same parsed value counts as a no-op and
        // is confirmed without being reported as an update.
        var isNoOp = Equals(current, newValue);

        return Results.Result<SettingsMutation>.Success(
            new SettingsMutation(descriptor, current, newValue, isNoOp));
    }

    private void RenderConsole(SettingsBatchResult result)
    {
        foreach (var change in result.Changes)
        {
            Console.WriteLine(
                change.NoOp
                    ? SettingsBatch.FormatAlreadySetConfirmation(change.Key, change.NewFileValue)
                    : SettingsBatch.FormatUpdatedConfirmation(change.Key, change.PreviousFileValue, change.NewFileValue));

            // The note is written after every confirmation, no-op or not, since an env var can
            // still mask the value stored in the file.
            SettingsBatch.WriteEnvironmentOverrideNote(Console, change);
        }
    }
}
