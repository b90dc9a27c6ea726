using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec;

/// <summary>
/// Serves the read-only roster of a workspace's branch-carrying objects from the persisted testbed state. Each object's branches are
/// projected with their obligation keys and a solution status taken from the persisted predicate fills: "enriched" for a verified fill,
/// "enriched_unverified" for an unverified fill, "non_coverable" for a non-coverable verdict, and "unsolved" when no fill addresses the branch.
/// It computes nothing and never runs SQL; it only reads the stored state.
/// </summary>
/// <remarks>
/// A request matching no object fails with an error that names the objects that are available.
/// </remarks>
public sealed class BranchInspector
{
    /// <summary>The version of the result's shape, carried in every result so the consumer can check it.</summary>
    public const int SchemaVersion = 4;

    /// <summary>A projected branch that no fill addresses.</summary>
    public const string UnsolvedStatus = "unsolved";

    /// <summary>A projected branch addressed by a fill that was verified — the highest-ranked status.</summary>
    public const string EnrichedStatus = "enriched";

    /// <summary>A projected branch addressed by a fill that has not been verified.</summary>
    public const string EnrichedUnverifiedStatus = "enriched_unverified";

    /// <summary>A projected branch whose only recorded verdicts are non-coverable.</summary>
    public const string NonCoverableStatus = "non_coverable";

    private readonly IStateStore _store;

    /// <summary>
    /// With no file system supplied, the null is handed on to the default state store.
    /// </summary>
    public BranchInspector(IFileSystem? fileSystem = null) : this(fileSystem, new TestbedStateStore(fileSystem)) { }

    /// <summary>The seam: a supplied store reads one workspace's state.</summary>
    internal BranchInspector(IFileSystem fileSystem, IStateStore store)
        => _store = store;

    /// <summary>
    /// Serves one object's branch inspection, the object being resolved by the state's constraint-source lookup: its branches, each carrying
    /// its obligation keys and the solution status the persisted fills give the branch.
    /// </summary>
    public async Task<Result<InspectBranchesResult>> InspectAsync(string workspace, string objectRequest, CancellationToken cancellationToken = default)
    {
        var loaded = await _store.ReadAsync(workspace, cancellationToken);
        // A state that fails to load is passed back with its own error, and nothing else is read.
        if (!loaded.Ok) return Result<InspectBranchesResult>.Failure(loaded.Error!);

        var source = loaded.Data!.FindConstraintSource(objectRequest);
        if (source is null) return Result<InspectBranchesResult>.Failure("TBD0017", ObjectNotFoundMessage(objectRequest, loaded.Data));

        // The status index is built from every persisted fill, even when only one object is being
        // inspected.
        var projected = Project(source, BuildStatusIndex(loaded.Data.PredicateFills));

        return Result<InspectBranchesResult>.Success(new InspectBranchesResult(SchemaVersion, projected.Object, projected.Branches));
    }

    /// <summary>
    /// Serves the workload-wide baseline: the same branch inspection for every branch-carrying object the workspace's state holds.
    /// </summary>
    public async Task<Result<InspectBranchesWorkloadResult>> InspectWorkloadAsync(string workspace, CancellationToken cancellationToken = default)
    {
        var loaded = await _store.ReadAsync(workspace, cancellationToken);
        if (!loaded.Ok) return Result<InspectBranchesWorkloadResult>.Failure(loaded.Error!);

        var statusByBranch = BuildStatusIndex(loaded.Data!.PredicateFills);
        // Only objects that carry branches are projected; other object kinds in the state are
        // skipped without any error.
        var objects = loaded.Data.GetObjects().OfType<ITestbedBranchSource>()
            .Select(source => Project(source, statusByBranch)).ToList();

        return Result<InspectBranchesWorkloadResult>.Success(new InspectBranchesWorkloadResult(SchemaVersion, objects));
    }

    /// <summary>The unmatched-object message, listing the available objects so the agent retries rather than fails.</summary>
    private static string ObjectNotFoundMessage(string request, TestbedState state)
    {
        // The listed names come from the constraint sources, the same set the lookup above
        // searches.
        var available = state.ConstraintSources.Select(source => source.Object).ToList();
        return available.Count > 0
            ? $"No object '{request}' found in the testbed state. Available objects (pass one as <object>, or its " +
              $"code_unit_id): {string.Join(", ", available)}."
            : $"No object '{request}' found in the testbed state. No branch-carrying objects were persisted by 'scai testbed init'.";
    }

    private static BranchObjectView Project(ITestbedBranchSource source, IReadOnlyDictionary<string, string> statusByBranch)
    {
        // Obligation keys are grouped under the branch id they carry, and that id must match the
        // global id built below.
        var obligationsByBranch = source.Obligations.ToLookup(key => key.BranchId);
        var branches = source.Branches.SelectMany(branch =>
        {
            // Fills and obligations are keyed by the global branch id, not the source-local one,
            // so the status lookup has to use this id.
            var branchId = source.BranchGlobalId(branch.BranchId);
            var columns = branch.Columns
                .Select(c => new ColumnRef(c.Table, c.Column, c.Type, c.ViaVariable, c.Source)).ToList();
            // A branch without any recorded fill is unsolved.
            var solutionStatus = statusByBranch.TryGetValue(branchId, out var status) ? status : UnsolvedStatus;
            // Each obligation key yields its own row, so a branch with two arms becomes two views
            // sharing one status, and a branch with no obligation keys yields no row at all.
            return obligationsByBranch[branchId].Select(key =>
                new BranchView(branchId, BranchArmText.ToToken(key.Arm), branch.ConstructKind, branch.Line,
                    branch.PredicateText, columns, solutionStatus));
        }).ToList();

        return new BranchObjectView(source.Object, branches);
    }

    /// <summary>
    /// Maps each filled branch to its highest-ranked solution status across the fills reading it — "enriched" when any fill is verified,
    /// else "enriched_unverified" when any fill is unverified, else "non_coverable" when only non-coverable verdicts reference it.
    /// </summary>
    private static Dictionary<string, string> BuildStatusIndex(IReadOnlyList<PredicateFillState> fills)
    {
        // Branch ids are matched case-insensitively, so fills whose ids differ only in letter case
        // fold into one entry and compete on rank.
        var index = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var fill in fills)
        {
            // A fill that is not a fill is a non-coverable verdict; any real fill counts as
            // enriched, verified or not.
            var status = !fill.IsFill ? NonCoverableStatus : fill.Verified ? EnrichedStatus : EnrichedUnverifiedStatus;
            // A status replaces the stored one only when it ranks strictly higher, so with equal
            // ranks the first fill seen wins. Example: unverified, verified, non-coverable gives
            // "enriched".
            if (!index.TryGetValue(fill.BranchId, out var existing) || Rank(status) > Rank(existing))
                index[fill.BranchId] = status;
        }
        return index;
    }

    private static int Rank(string status) => status switch
    {
        EnrichedStatus => 3,
        EnrichedUnverifiedStatus => 2,
        NonCoverableStatus => 1,
        _ => 0
    };
}
