/*
 * Initializes the testbed from Code Unit Registry objects. It reads the app version and loads the
 * code units, optionally narrowed by a --where selector, then passes them to the initializer. On
 * success it records the persisted table and procedure counts and the diagnostic count as metrics
 * and writes the summary. A failure while loading or initializing is returned as a failed command
 * result before any metrics are set.
 */
using Microsoft.Extensions.Logging;
using Miberia.Common.Controller.Interfaces;
using Snowflake.SnowConvert.Cli.Console.Writers.Json;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Init;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

/// <summary>
/// <c>snowConvert testbed init</c> — loads the code units from the Code Unit Registry and hands them
/// to the testbed initializer, then reports the initialization summary.
/// </summary>
public sealed class TestbedInitCommand : TestbedCommandBase<InitSettings>
{
    private readonly TestbedInitializer _initializer;
    private readonly IVersionInfoProvider _versionInfoProvider;
    private readonly ICodeUnitRegistryProvider _registryProvider;

    public TestbedInitCommand(
        CommandDependencies dependencies,
        TestbedInitializer initializer,
        IVersionInfoProvider versionInfoProvider,
        ICodeUnitRegistryProvider registryProvider)
        : base(dependencies)
    {
        _initializer = initializer;
        _versionInfoProvider = versionInfoProvider;
        _registryProvider = registryProvider;
    }

    protected override string CommandName => "init";

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        InitSettings settings,
        CancellationToken cancellationToken)
    {
        var appVersion = _versionInfoProvider.GetVersionInfo().AppVersion;

        var codeUnits = LoadCodeUnits(settings.Where, settings.AllowEmpty);
        if (!codeUnits.Ok)
        {
            return Result.Failure(codeUnits.Error);
        }

        // mergeExisting is true only when a non-blank --where selector was given, since the units
        // passed in are then a filtered subset; without a selector it is false.
        var outcome = await _initializer.InitializeAsync(
            ProjectRoot, Workspace, appVersion, codeUnits.Data, cancellationToken, mergeExisting: !string.IsNullOrWhiteSpace(settings.Where));
        if (!outcome.Ok)
        {
            return Result.Failure(outcome.Error);
        }

        var summary = outcome.Data;
        CompletedMetrics = new InitMetrics(
            summary.TablesPersisted, summary.ProceduresPersisted, summary.Diagnostics.Count);
        TestbedJsonWriter.WriteOrSet(JsonEnvelope, summary);
        return Result.Success();
    }

    /// <summary>
    /// Reads the Code Unit Registry. A missing registry means the project has no indexed source: a
    /// warning is logged and an empty set of code units is returned instead of failing.
    /// </summary>
    private Result<IReadOnlyList<CodeUnit>> LoadCodeUnits(
        string? where,
        bool allowEmpty)
    {
        // This returns before allowEmpty or the filter is looked at, so an uninitialized registry
        // never makes the command fail.
        if (!_registryProvider.IsRegistryInitialized(ProjectRoot))
        {
            Logger.LogWarning(
                "Code Unit Registry not initialized at '{ProjectRoot}'; testbed init has no objects to assemble.",
                ProjectRoot);
            return Result<IReadOnlyList<CodeUnit>>.Success(
                Array.Empty<CodeUnit>());
        }

        // Only the listed fields are requested, and a blank or whitespace selector becomes a null
        // Filter, so no filtering is applied.
        var units = _registryProvider.FindAll(
            ProjectRoot,
            new FindOptions
            {
                Fields = new[] { "id", "kind", "source", "target", "files", "dependencies", "parts", "signature" },
                Filter = string.IsNullOrWhiteSpace(where) ? null : where,
            });

        // An empty result counts as a problem only when a filter was given; an unfiltered registry
        // with no units still succeeds.
        var emptyFilteredSelection = units.Ok
            && !string.IsNullOrWhiteSpace(where)
            && units.Data.Count == 0;
        // Trace: FindAll succeeds, a non-blank where matches 0 units and allowEmpty is false, so
        // all three conditions are false and TBD0017 is returned. A failed FindAll is returned
        // unchanged.
        return !units.Ok || !emptyFilteredSelection || allowEmpty
            ? units
            : Result<IReadOnlyList<CodeUnit>>.Failure(
                "TBD0017",
                "--where matched no Code Unit Registry objects: " + where);
    }
}
