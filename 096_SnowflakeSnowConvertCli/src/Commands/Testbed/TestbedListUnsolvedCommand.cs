using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Spec;
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

/// <summary>
/// Builds the unsolved-constraint list of every object version: the code units the object's
/// codebase reached but produced no executable code for. The oracle computes it (it owns the
/// registry and the client model); the harness only relays.
///
/// Args can ride stdin:
///   cat <<'EOF' | sc testbed list-unsolved
///   { "object": "SP_BENCH_EXEC_SELECT_IN" }
///   EOF
/// </summary>
public sealed class TestbedListUnsolvedCommand : TestbedCommandBase<ListUnsolvedSettings>
{
    private readonly IUnsolvedConstraintLister _constraintLister;
    private readonly ICodeUnitRegistryProvider? _registryProvider;

    public TestbedListUnsolvedCommand(
        CommandDependencies dependencies,
        IUnsolvedConstraintLister constraintLister,
        ICodeUnitRegistryProvider? registryProvider) : base(dependencies)
    {
        _constraintLister = constraintLister;
        _registryProvider = registryProvider;
    }

    /// <inheritdoc/>
    protected override string CommandName => "list-unsolved";

    /// <inheritdoc/>
    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        ListUnsolvedSettings settings,
        CancellationToken cancellationToken)
    {
        // --where walks the project's tables rather than reaching one object: the to_do_list is
        // per table and the flags rode the project file that table named.
        if (!string.IsNullOrWhiteSpace(settings.Where))
        {
            // When --where is given, --object is never consulted.
            return await ListEachAsync(settings, settings.Where!, cancellationToken);
        }

        var snapshotResult = await _constraintLister.ListSnapshotAsync(
            Workspace, settings.Object, settings.IncludeNonCoverable, settings.Fillable, cancellationToken);
        if (!snapshotResult.Ok)
        {
            return Result.Failure(snapshotResult.Error);
        }

        var snapshot = snapshotResult.Data;
        CompletedMetrics = new UnsolvedMetrics(snapshot.Constraints.Count);

        var view = snapshot.View;
        // The same numeric first argument is passed in the batch result below, so both results
        // keep the same value.
        var result = new ListUnsolvedResult(7, snapshot.Constraints);
        // The result goes out before any artifact is written, so a failed artifact write never
        // withholds or changes the output.
        TestbedJsonWriter.WriteOrSet(JsonEnvelope, result);

        // Artifacts are written only when a project root is known; without one the listing is
        // output only.
        if (ProjectRoot is { } projectRoot)
        {
            var viewJson = TestbedJsonWriter.Serialize(view);
            // A snapshot with its own artifacts path writes beside that object; with no path, only
            // a whole-workload listing (no --object) writes the project-level view.
            if (snapshot.ArtifactsPath is { Length: > 0 } artifactsPath)
            {
                TestbedArtifactWriter.TryWriteObjectUnsolvedView(
                    projectRoot, artifactsPath, viewJson, Logger);
            }
            else if (string.IsNullOrWhiteSpace(settings.Object))
            {
                TestbedArtifactWriter.TryWriteUnsolvedView(projectRoot, viewJson, Logger);
            }
        }

        return Result.Success();
    }

    /// <summary>One object table's list per object the tables bind, each written beside its own flags.</summary>
    private async Task<Result> ListEachAsync(
        ListUnsolvedSettings settings, string where, CancellationToken cancellationToken)
    {
        // Unlike the single listing, --where needs a project root, because the tables are resolved
        // from the project.
        var projectRoot = RequiredProjectRoot;
        // The registry provider may be null; it is handed to the filter as is.
        var tablesResult = new TestbedTableFilter(_registryProvider).ResolveTables(projectRoot, where);
        if (!tablesResult.Ok)
        {
            return Result.Failure(tablesResult.Error);
        }

        var batchResult = await _constraintLister.ListSnapshotsAsync(
            Workspace, tablesResult.Data, settings.IncludeNonCoverable, settings.Fillable, cancellationToken);
        if (!batchResult.Ok)
        {
            return Result.Failure(batchResult.Error);
        }

        var objects = new List<UnsolvedObjectCount>();
        var entryless = new List<string>();
        foreach (var snapshot in batchResult.Data.Snapshots)
        {
            // A --where listing is built one table at a time, so every view it returns is scoped.
            var scope = snapshot.View.Scope
                ?? throw new InvalidOperationException("A --where listing is built one table at a time, so every view it returns is scoped.");
            // An object is counted only when its view has an artifacts path and the write reports
            // success; otherwise it falls into the entryless list.
            if (snapshot.ArtifactsPath is { Length: > 0 } artifactsPath
                && TestbedArtifactWriter.TryWriteObjectUnsolvedView(
                    projectRoot,
                    artifactsPath,
                    TestbedJsonWriter.Serialize(snapshot.View),
                    Logger))
            {
                objects.Add(new UnsolvedObjectCount(scope.ObjectId, scope.ObjectName, snapshot.View.Total));
            }
            else
            {
                // Entryless objects are named by id, or by name when the id is null.
                entryless.Add(scope.ObjectId ?? scope.ObjectName);
            }
        }

        // Missing comes from the lister as is; entryless is built here from snapshots whose view
        // was not written.
        var result = new ListUnsolvedBatchResult(7, objects, batchResult.Data.Missing, entryless);
        TestbedJsonWriter.WriteOrSet(JsonEnvelope, result);
        return Result.Success();
    }
}
