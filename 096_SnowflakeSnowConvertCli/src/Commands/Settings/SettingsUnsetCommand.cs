/*
 * Clears one or more settings from the settings file as a single batch. Every key is first
 * resolved against the registry into a mutation. An empty, unknown or repeated key yields a
 * failure before ApplyAndPersist runs, so nothing is written. The mutations then reset their
 * descriptors on one snapshot, which is persisted through SettingsBatch. The resulting batch
 * record is shown as JSON or console lines and kept in _telemetryBatchResult for the completed
 * telemetry event.
 */
using Snowflake.SnowConvert.Cli.Services.Settings;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Settings
{
    public sealed class SettingsUnsetCommand : SimpleCommandBase<SettingsUnsetSettings>
    {
        private readonly SettingsRegistry _registry;
        private readonly IScaiSettingsService _settingsService;
        /// <summary>
        /// Set only after a successful persist, so the completed event for a failed run reports
        /// null here.
        /// </summary>
        private SettingsBatchResult? _telemetryBatchResult;

        public SettingsUnsetCommand(
            CommandDependencies dependencies,
            SettingsRegistry registry,
            IScaiSettingsService settingsService)
            : base(dependencies)
        {
            _registry = registry;
            _settingsService = settingsService;
        }

        protected override string CommandName => "SettingsUnset";

        protected override bool RequiresProject => false;

        protected override bool SupportsOfflineMode => true;

        protected override bool HandleOfflineMode() => true;

        protected override SnowflakeResolutionPolicy SnowflakePolicy =>
            SnowflakeResolutionPolicy.MetadataPreferred;

        protected override object? GetTelemetryPayloadForStartedEvent(SettingsUnsetSettings settings)
        {
            // The count uses the raw arguments, so empty, unknown and duplicate keys are included.
            return SettingsTelemetry.BatchStarted(JsonEnvelope.IsActive, settings.Keys.Length);
        }

        protected override object? GetTelemetryPayloadForCompletedEvent(SettingsUnsetSettings settings, Result result)
        {
            return SettingsTelemetry.BatchCompleted(
                JsonEnvelope.IsActive,
                settings.Keys.Length,
                _telemetryBatchResult);
        }

        protected override Task<Result> ExecuteCommandAsync(
            CommandContext context,
            SettingsUnsetSettings settings,
            CancellationToken cancellationToken)
        {
            // The positional KEY argument is a string[] with no MinimumValues, but a bare
            // `unset` is still a usage error.
            if (settings.Keys.Length == 0)
            {
                return Task.FromResult(Result.Failure(
                    "SET0008",
                    ("command", "unset"),
                    ("expected", "KEY")));
            }

            // One snapshot serves both validation, which captures previous values, and the reset,
            // so the previous values reported match the state that was cleared.
            var snapshot = _settingsService.GetSettings();

            if (!ValidateRequestedUnsets(settings.Keys, snapshot).TryRead(out var mutations, out var error))
            {
                return Task.FromResult(Result.Failure(error!));
            }

            // Each mutation resets its descriptor on the snapshot. A persist failure is returned
            // before any result is built, stored or emitted.
            var result = SettingsBatch.ApplyAndPersist(
                _settingsService,
                mutations!,
                snapshot,
                (m, snap) => m.Descriptor.Reset(snap));

            if (!result.Ok)
            {
                return Task.FromResult(Result.Failure(result.Error!));
            }

            // The batch result is built only after persisting succeeds.
            var batchResult = SettingsBatch.BuildResult(_settingsService, mutations!);
            _telemetryBatchResult = batchResult;

            SettingsBatch.EmitResult(JsonEnvelope, batchResult, RenderConsole);
            return Task.FromResult(Result.Success());
        }

        private Result<IReadOnlyList<SettingsMutation>> ValidateRequestedUnsets(
            string[] rawKeys,
            ScaiSettings snapshot)
        {
            return SettingsBatch.BuildMutations(rawKeys, (raw, seen) => ResolveRequestedUnset(raw, snapshot, seen));
        }

        private Result<SettingsMutation> ResolveRequestedUnset(
            string rawKey,
            ScaiSettings snapshot,
            HashSet<string> seenKeys)
        {
            // A key that is only whitespace fails with SET0001 reporting the raw key, while an
            // unknown key is reported trimmed.
            var trimmed = rawKey.Trim();

            if (trimmed.Length == 0)
            {
                return Result<SettingsMutation>.Failure("SET0001", ("key", rawKey));
            }

            if (!_registry.TryGet(trimmed, out var descriptor))
            {
                return Result<SettingsMutation>.Failure("SET0001", ("key", trimmed));
            }

            // Duplicates are detected by descriptor.Key, so two raw keys that resolve to the same
            // descriptor fail with SET0007.
            if (!seenKeys.Add(descriptor.Key))
            {
                return Result<SettingsMutation>.Failure("SET0007", ("key", descriptor.Key));
            }

            var previousValue = descriptor.GetValue(snapshot);
            // A setting with no value in the file still becomes a mutation, flagged as a no-op, so
            // it is reported as "not set" rather than rejected.
            var noOp = previousValue == null;
            return Result<SettingsMutation>.Success(
                new SettingsMutation(descriptor, previousValue, null, noOp));
        }

        private void RenderConsole(SettingsBatchResult result)
        {
            // Each change prints one line, followed by any environment override note for that key.
            foreach (var entry in result.Changes)
            {
                if (entry.NoOp)
                {
                    Console.WriteLine($"Setting '{entry.Key}' was not set in the file; no change.");
                }
                else
                {
                    Console.WriteLine(
                        $"Cleared '{entry.Key}' (was {SettingValueFormatter.ForConfirmation(entry.PreviousFileValue)}).");
                }

                SettingsBatch.WriteEnvironmentOverrideNote(Console, entry);
            }
        }
    }
}
