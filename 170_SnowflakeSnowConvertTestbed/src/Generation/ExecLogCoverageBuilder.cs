using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>Builds per-procedure branch-arm coverage from the replayed exec log using logged arguments, generated-row witnesses, or a predictable reason.</summary>
internal sealed class ExecLogCoverageBuilder
{
    /// <summary>The per-procedure call volume a covered procedure draws: a few by-argument calls plus a generated data set of rows, each ordinary and its boundary counterpart, per reachable arm.</summary>
    internal const int TargetCallsPerProcedure = 15;

    private readonly LikeSyntax _likeSyntax;

    private static readonly BranchArm[] BothArms = [BranchArm.Satisfying, BranchArm.Negating];
    private static readonly ArmReach[] ReachOrder = [ArmReach.Arguments, ArmReach.Data];

    public ExecLogCoverageBuilder(LikeSyntax likeSyntax) => _likeSyntax = likeSyntax;

    public ProcedureCoverage Build(
        TestbedConstraintSourceState procedure,
        string target,
        IReadOnlyList<PlannedCall> calls,
        string shortfallReason)
    {
        var argsByCall = calls.Select(c => ArgsByName(c.Statement)).ToList<IReadOnlyDictionary<string, ExecArg>>();

        // One CallSet (and its evaluator) serves every (slot, call) cell of the inverted loop.
        var set = new CallSet(calls, argsByCall, new ParameterPredicateEvaluator(procedure.Parameters, _likeSyntax));

        // Slots carry no reach — the (slot, call) reach matrix is computed once below.
        var slots = new List<ArmSlot>();
        foreach (var branch in procedure.Branches)
        {
            var branchId = ((ITestbedObjectState)procedure).BranchGlobalId(branch.BranchId);
            // Every branch yields two slots, satisfying then negating, so each arm is credited or
            // given a reason separately.
            foreach (var arm in BothArms)
            {
                slots.Add(new ArmSlot(branch, branchId, new BranchArmId(branchId, branch.Line, branch.PredicateText, arm)));
            }
        }

        // The (slot, call) reach matrix, one row per call, computed once.
        var reach = Enumerable.Range(0, calls.Count)
            .Select(call => slots.Select(slot => Reach(slot, set, call)).ToArray())
            .ToArray();

        var coverage = slots.Select((slot, slotIndex) => ArmCoverage(slot, slotIndex, set, reach)).ToList();

        // Below the target, for example 9 calls against 15, the shortfall reads "9 distinct
        // call(s): " followed by the caller's reason; with 15 or more there is none.
        string? coverageShortfall = calls.Count < TargetCallsPerProcedure
            ? $"{calls.Count} distinct call(s): {shortfallReason}"
            : null;

        return new ProcedureCoverage(target, calls.Count, coverage, coverageShortfall, CallReaches(slots, set, reach));
    }

    public ProcedureCoverage Skipped(TestbedConstraintSourceState procedure, string target, string reason)
    {
        // With no calls, every arm of every branch is reported unreached under a single shared
        // reason.
        var uncovered = procedure.Branches
            .SelectMany(b => BothArms.Select(arm => BranchArmCoverage.Unreached(
                new BranchArmId(((ITestbedObjectState)procedure).BranchGlobalId(b.BranchId), b.Line, b.PredicateText, arm),
                "the procedure is not logged")))
            .ToList();
        return new ProcedureCoverage(target, 0, uncovered, $"0 calls: {reason}");
    }

    /// <summary>Credits a branch arm by the strongest reach any call achieved: a call whose logged arguments exercise it, else a call the generated row data exercises.</summary>
    private static BranchArmCoverage ArmCoverage(ArmSlot slot, int slotIndex, CallSet set, ArmReach?[][] reach)
    {
        // Reach kinds are scanned in ReachOrder first and calls second, so any by-argument call
        // wins over an earlier by-data call; among equal kinds the lowest call index is credited.
        foreach (var order in ReachOrder)
        {
            for (var call = 0; call < set.Calls.Count; call++)
            {
                if (reach[call][slotIndex] == order)
                {
                    return BranchArmCoverage.Reached(
                        slot.Id,
                        new ArmHit(set.Calls[call].Statement, order));
                }
            }
        }

        return BranchArmCoverage.Unreached(slot.Id, UncoveredReason(slot.Branch));
    }

    /// <summary>The strongest reach of one call on one arm: <see cref="ArmReach.Arguments"/> when its logged arguments decide the decomposed clause with the arm's polarity, else <see cref="ArmReach.Data"/> when its generated row carries the arm's recorded mask bit without opposing the decision, else none.</summary>
    private static ArmReach? Reach(ArmSlot slot, CallSet set, int call)
    {
        var satisfies = slot.Id.Arm == BranchArm.Satisfying ? PredicateResult.Satisfied : PredicateResult.Violated;
        // The opposite result: an arm only earns Data credit when the arguments do not decide the
        // clause against it, so Indeterminate still admits the generated row.
        var absence = slot.Id.Arm == BranchArm.Satisfying ? PredicateResult.Violated : PredicateResult.Satisfied;
        // A condition that mining did not decompose has no predicate and evaluates as
        // Indeterminate, leaving only the data witness to reach it.
        var byArguments = slot.Branch.Predicate is { } predicate
            ? set.Evaluator.Evaluate(predicate, set.ArgsByCall[call])
            : PredicateResult.Undecidable;

        // Arguments outrank Data, so a call whose arguments decide the arm never falls through to
        // the row witness.
        if (byArguments == satisfies)
            return ArmReach.Arguments;
        var data = set.Calls[call].Source;
        return data is not null && data.Arms.Contains(new WitnessArm(slot.BranchId, slot.Id.Arm)) && byArguments != absence
            ? ArmReach.Data
            : null;
    }

    /// <summary>The per-call breakdown, carrying each branch arm a call passed rather than only how many.</summary>
    private static List<CallCoverage> CallReaches(List<ArmSlot> slots, CallSet set, ArmReach?[][] reach) =>
        set.Calls.Select((call, i) =>
        {
            var statement = call.Statement;
            return new CallCoverage(
                statement,
                [.. slots.Where((_, slotIndex) => reach[i][slotIndex] is not null).Select(slot => slot.Id)]);
        }).ToList();

    /// <summary>
    /// The reason follows the same order as the checks: no predicate first, then no columns, then a
    /// missing row witness.
    /// </summary>
    private static string UncoveredReason(ProcedureBranchState branch) =>
        branch.Predicate is null
            ? "mining did not decompose the condition"
            : branch.Columns.Count == 0
                ? "no call's arguments reach this arm"
                : "no generated row reached by a call exercises this arm";

    private static Dictionary<string, ExecArg> ArgsByName(ExecStatement statement)
    {
        // Names match case-insensitively and trimmed; on a duplicate name TryAdd keeps the first
        // logged argument instead of throwing.
        var byName = new Dictionary<string, ExecArg>(StringComparer.OrdinalIgnoreCase);
        foreach (var arg in statement.Args)
            byName.TryAdd(arg.Name.Trim(), arg);
        return byName;
    }

    /// <summary>The inputs every (slot, call) cell of the reach computation reads: the planned calls, their arguments keyed by the target's own spelling, and the evaluator over the procedure's statically known parameters.</summary>
    private sealed record CallSet(
        IReadOnlyList<PlannedCall> Calls,
        IReadOnlyList<IReadOnlyDictionary<string, ExecArg>> ArgsByCall,
        ParameterPredicateEvaluator Evaluator);

    private sealed record ArmSlot(ProcedureBranchState Branch, string BranchId, BranchArmId Id);
}
