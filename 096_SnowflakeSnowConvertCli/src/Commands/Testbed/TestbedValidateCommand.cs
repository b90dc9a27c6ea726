/*
 * Runs workspace validation in one of three modes picked from the settings: a WHERE-filtered batch
 * of tables, one object, or the whole workload. Each mode calls the injected validator and turns a
 * failed outcome into a failed Result carrying its error. A successful report goes to
 * TestbedJsonWriter.WriteOrSet with the JSON envelope. The object and workload modes also store
 * compact figures in CompletedMetrics and, given a project root, write a readiness view artifact.
 * The batch mode writes one view per table and lists the tables whose view it could not write.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.Spec.Validation;
using Spectre.Console;
using Spectre.Console.Cli;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;

namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

/// <summary>
/// Slice 2(d): cross-checks the conversion workspace. Workload-wide (no <c>[object]</c>) or scoped to one
/// object. The scoped form anchors on <c>[object]</c> and narrows the existing workload validators to that
/// table's related set. Pure read-side; needs the traceability graph built (run <c>testbed populate</c> and
/// <c>extract</c> first) and errors clearly when it is missing.
/// </summary>
public sealed class TestbedValidateCommand : TestbedCommandBase<ValidateSettings>
{
    private readonly ITestbedValidator _validator;
    private readonly ICodeUnitRegistryProvider _registryProvider;

    public TestbedValidateCommand(CommandDependencies dependencies, ITestbedValidator validator, ICodeUnitRegistryProvider registryProvider)
        : base(dependencies)
    {
        _validator = validator;
        _registryProvider = registryProvider;
    }

    protected override string CommandName => "validate";

    protected override async Task<Result> ExecuteCommandAsync(CommandContext context, ValidateSettings settings, CancellationToken cancellationToken)
    {
        // Where is checked before Object, so if both reach this point the batch path runs and
        // Object is ignored.
        if (!string.IsNullOrWhiteSpace(settings.Where))
        {
            return await ValidateEachAsync(settings.Where, cancellationToken);
        }

        if (!string.IsNullOrWhiteSpace(settings.Object))
        {
            var scoped = await _validator.ValidateScopedAsync(Workspace, settings.Object, cancellationToken);
            if (!scoped.Ok) return Result.Failure(scoped.Error);

            var s = scoped.Data;
            // The object view is written only when a project root exists and the validator
            // returned a non-empty artifacts path. The write's return value is discarded, so a
            // failed write never fails the command.
            if (ProjectRoot is { } scopedRoot && s.ArtifactsPath is { Length: > 0 } artifactsPath)
                TestbedArtifactWriter.TryWriteObjectReadinessView(scopedRoot, artifactsPath,
                    TestbedJsonWriter.Serialize(ReadinessView.From(s.Report, s.Scope)), Logger);
            CompletedMetrics = MetricsFor(s.Report);

            TestbedJsonWriter.WriteOrSet(JsonEnvelope, s.Report);
            return Result.Success();
        }

        var outcome = await _validator.ValidateAsync(Workspace, cancellationToken);
        if (!outcome.Ok) return Result.Failure(outcome.Error);

        var workloadReport = outcome.Data;
        // Unlike the scoped path, the workload view needs only a project root. Without one, the
        // report still reaches the JSON output and the metrics.
        if (ProjectRoot is { } workloadRoot)
            TestbedArtifactWriter.TryWriteReadinessView(workloadRoot, TestbedJsonWriter.Serialize(ReadinessView.From(workloadReport, null)), Logger);
        CompletedMetrics = MetricsFor(workloadReport);

        TestbedJsonWriter.WriteOrSet(JsonEnvelope, workloadReport);
        return Result.Success();
    }

    /// <summary>
    /// The compact traceability figures of a validation report (<see cref="ValidateMetrics" />),
    /// same for the workload and a per-object scope.
    /// </summary>
    private static ValidateMetrics MetricsFor(ValidationReport report) => new(
        Ready: report.Ready,
        Total: report.Counts.Total,
        Blocking: report.Counts.Blocking,
        Advisory: report.Counts.Advisory,
        EnrichmentFixable: report.Counts.EnrichmentFixable,
        Structural: report.Counts.Structural,
        FkGaps: report.Counts.FkGaps,
        TypeConflicts: report.Counts.TypeConflicts,
        UnsatisfiedConstraints: report.Counts.UnsatisfiedConstraints,
        Overlaps: report.Counts.Overlaps,
        FkGapCheckSuppressed: report.FkGapCheckSuppressed);

    /// <summary>
    /// Needs a project root, because the WHERE clause is resolved against the code unit registry
    /// under that root. Every resolved table is validated in a single validator call.
    /// </summary>
    private async Task<Result> ValidateEachAsync(string where, CancellationToken cancellationToken)
    {
        var root = RequiredProjectRoot;

        var tables = new TestbedTableFilter(_registryProvider).ResolveTables(root, where);
        if (!tables.Ok) return Result.Failure(tables.Error);

        var batch = await _validator.ValidateEachAsync(Workspace, tables.Data, cancellationToken);
        if (!batch.Ok) return Result.Failure(batch.Error);

        var verdicts = new List<ReadinessVerdict>();
        var writeFailed = new List<string>();
        foreach (var scoped in batch.Data.Validations)
        {
            // The && short-circuits, so a null or empty artifacts path counts as a failed write
            // and no write is attempted. Each validation lands in exactly one list. For example,
            // three validations with one empty path give two verdicts and one writeFailed entry.
            var wrote = scoped.ArtifactsPath is { Length: > 0 } path &&
                        TestbedArtifactWriter.TryWriteObjectReadinessView(root, path,
                            TestbedJsonWriter.Serialize(ReadinessView.From(scoped.Report, scoped.Scope)), Logger);
            if (!wrote)
                writeFailed.Add(scoped.Scope.ObjectId ?? scoped.Scope.ObjectName);
            else
                verdicts.Add(new ReadinessVerdict(scoped.Scope.ObjectId, scoped.Scope.ObjectName, scoped.Report.Ready,
                    scoped.Report.Counts.Blocking, scoped.ParentTables ?? Array.Empty<string>()));
        }

        // Tables the batch reported as Missing are passed through unchanged. CompletedMetrics is
        // not set on this path, and the command succeeds even when every write failed.
        TestbedJsonWriter.WriteOrSet(JsonEnvelope, new ValidateBatchResult(
            3, verdicts, batch.Data.Missing, writeFailed));
        return Result.Success();
    }
}
