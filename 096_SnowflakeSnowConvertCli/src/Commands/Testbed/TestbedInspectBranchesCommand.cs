using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Spec;
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

/// <summary>
/// Reports one object version's branch topology, or with --object omitted the whole workload's:
/// branch graph, per-branch status, master status, and blocking codes for each blocked branch.
///
/// Args can ride stdin:
///   cat <<'EOF' | sc testbed inspect-branches
///   { "object": "DIM_DATE" }
///   EOF
/// </summary>
public sealed class TestbedInspectBranchesCommand : TestbedCommandBase<InspectBranchesSettings>
{
    private readonly BranchInspector _inspector;

    public TestbedInspectBranchesCommand(CommandDependencies dependencies, BranchInspector inspector) : base(dependencies)
    {
        _inspector = inspector;
    }

    /// <inheritdoc/>
    protected override string CommandName => "inspect-branches";

    /// <inheritdoc/>
    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        InspectBranchesSettings settings,
        CancellationToken cancellationToken)
    {
        // A blank or whitespace-only --object counts as omitted, so the whole workload is
        // inspected instead of looking up an empty name.
        if (string.IsNullOrWhiteSpace(settings.Object))
        {
            var workloadResult = await _inspector.InspectWorkloadAsync(Workspace, cancellationToken);
            if (!workloadResult.Ok)
            {
                return Result.Failure(workloadResult.Error);
            }

            var workload = workloadResult.Data;
            // The workload metrics count every object and the sum of their branches; a workload
            // with no objects reports zero and zero.
            CompletedMetrics = new BranchMetrics(
                workload.Objects.Count,
                workload.Objects.Sum(o => o.Branches.Count));

            TestbedJsonWriter.WriteOrSet(JsonEnvelope, workload);
            return Result.Success();
        }

        // The null-forgiving operator is sound here because the whitespace check above returned
        // for null.
        var inspection = await _inspector.InspectAsync(Workspace, settings.Object!, cancellationToken);
        if (!inspection.Ok)
        {
            return Result.Failure(inspection.Error);
        }

        var data = inspection.Data;
        // A single inspection always reports exactly one object, with its own branch count.
        CompletedMetrics = new BranchMetrics(1, data.Branches.Count);

        TestbedJsonWriter.WriteOrSet(JsonEnvelope, data);
        return Result.Success();
    }
}
