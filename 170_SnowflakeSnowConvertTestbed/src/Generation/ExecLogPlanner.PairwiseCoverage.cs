/*
 * Expands one procedure's base call into a lazily yielded, ordered sequence of planned calls, each
 * tied to the witness row whose values it reproduces. The order is: the base call, then window
 * calls, then typical variations, then a budgeted run of not-found and boundary probes, then
 * pairwise vectors redrawn from witnesses, then the leftover witness argument sets. Witness 0
 * backs the base call, and witnesses 1 to the pairwise count feed the redraws. BuildProcedure
 * stops enumerating at its statement cap, so this order decides which calls survive truncation.
 */
using Snowflake.SnowConvert.Testbed.Emit;

namespace Snowflake.SnowConvert.Testbed.Generation;

internal sealed partial class ExecLogPlanner
{
    /// <summary>
    /// The base call, its window calls, its typical variations, a budget of not-found and boundary
    /// probes, the pairwise vectors redrawn from witnesses, and the remaining witness calls.
    /// </summary>
    private static IEnumerable<PlannedCall> ExpandCalls(
        string target,
        ExecCallShape callShape,
        BaseCall baseCall,
        WitnessCalls witnessCalls,
        Func<IReadOnlyList<ExecArg>, bool> admissible)
    {
        var calls = witnessCalls.Calls;
        // Calls that match no specific witness are credited to the first witness row; this is null
        // when there are no witnesses.
        var baseSource = calls.Count > 0 ? calls[0].Source : null;

        // A variation copies the base slots and replaces one. It is matched against the witnesses
        // only when the first witness supplied that parameter; otherwise it is credited to the
        // base source.
        PlannedCall Variation(int index, ExecArg candidate)
        {
            var witnessed = calls.Count > 0 && calls[0].Args.ContainsKey(baseCall.Slots[index].Name.Trim());
            var slots = new List<ExecArg>(baseCall.Slots) { [index] = candidate };
            return new PlannedCall(
                new ExecStatement(target, slots, callShape) { Kind = VariationKind(candidate) },
                witnessed ? WitnessRead(slots, calls) : baseSource);
        }

        yield return new PlannedCall(
            new ExecStatement(target, [.. baseCall.Slots], callShape) { Kind = BaseKind(baseCall.Slots) },
            baseSource);

        foreach (var (pair, pairSlots) in baseCall.PairCalls)
        {
            // A window call counts as witnessed when the first witness supplies either of its two
            // bounds.
            var witnessed = calls.Count > 0 &&
                            (calls[0].Args.ContainsKey(pair.Low.Name.Trim()) ||
                             calls[0].Args.ContainsKey(pair.High.Name.Trim()));
            yield return new PlannedCall(
                new ExecStatement(target, pairSlots, callShape) { Kind = ExecCallKind.PairWindow },
                witnessed ? WitnessRead(pairSlots, calls) : baseSource);
        }

        // The typical variations are materialized because their count feeds the probe budget
        // below.
        var typical = AxisVariations(baseCall, ExecCaseCategory.Typical).ToArray();
        foreach (var (index, candidate) in typical)
        {
            yield return Variation(index, candidate);
        }

        var pairwise = PairwiseCover.Plan(baseCall, MaxStatementsPerProcedure, admissible);
        // All not-found probes come before any boundary probe, and both kinds are cut off at the
        // budget.
        var probes = AxisVariations(baseCall, ExecCaseCategory.NotFound, ExecCaseCategory.Boundary)
            .Take(ProbeBudget(typical.Length + baseCall.PairCalls.Count, pairwise.Count, witnessCalls.Credited));
        foreach (var (index, candidate) in probes)
        {
            yield return Variation(index, candidate);
        }

        for (var i = 0; i < pairwise.Count; i++)
        {
            // Pairwise vector i draws from witness i + 1, because witness 0 is already used for
            // the base call.
            var vector = RedrawnFromWitness(pairwise[i], baseCall, calls, i + 1, admissible);
            yield return new PlannedCall(
                new ExecStatement(target, vector, callShape) { Kind = ExecCallKind.Pairwise },
                WitnessRead(vector, calls));
        }

        // Witnesses not used by the base call or by the redraws each become a call: the witness
        // overrides base slots by trimmed name and keeps the base slot wherever it names nothing.
        foreach (var (args, source) in calls.Skip(1 + pairwise.Count))
        {
            yield return new PlannedCall(
                new ExecStatement(
                    target,
                    [.. baseCall.Slots.Select(slot => args.TryGetValue(slot.Name.Trim(), out var fromWitness) ? fromWitness : slot)],
                    callShape) { Kind = ExecCallKind.Witness },
                source);
        }
    }

    /// <summary>
    /// Every candidate after the first of each axis whose case category is one of the passes,
    /// pass by pass.
    /// </summary>
    private static IEnumerable<(int Index, ExecArg Candidate)> AxisVariations(
        BaseCall baseCall,
        params ExecCaseCategory[] passes) =>
        from pass in passes
        from axis in baseCall.Axes
        from candidate in axis.Candidates.Skip(1)
        where candidate.CaseCategory == pass
        select (axis.Axis, candidate);

    /// <summary>
    /// Returns the first witness whose every argument equals the same-named slot, compared
    /// case-insensitively with PassesSameValueAs. A witness with no arguments matches vacuously.
    /// Returns null when no witness matches.
    /// </summary>
    private static WitnessRow? WitnessRead(
        IReadOnlyList<ExecArg> vector,
        IReadOnlyList<(IReadOnlyDictionary<string, ExecArg> Args, WitnessRow Source)> witnessCalls)
    {
        var slotsByName = new Dictionary<string, ExecArg>(StringComparer.OrdinalIgnoreCase);
        foreach (var slot in vector)
        {
            // When two slots share a trimmed name, the first one is used.
            slotsByName.TryAdd(slot.Name.Trim(), slot);
        }

        foreach (var (args, source) in witnessCalls)
        {
            if (args.All(pair => slotsByName.TryGetValue(pair.Key, out var slot) && slot.PassesSameValueAs(pair.Value)))
            {
                return source;
            }
        }

        return null;
    }

    /// <summary>
    /// Takes the non-axis slots of a pairwise vector from a witness, when the result is admissible.
    /// </summary>
    private static IReadOnlyList<ExecArg> RedrawnFromWitness(
        IReadOnlyList<ExecArg> pair,
        BaseCall baseCall,
        IReadOnlyList<(IReadOnlyDictionary<string, ExecArg> Args, WitnessRow Source)> witnessCalls,
        int witness,
        Func<IReadOnlyList<ExecArg>, bool> admissible)
    {
        // When the witness index runs past the list, the vector is returned unchanged.
        if (witness >= witnessCalls.Count)
        {
            return pair;
        }

        var source = witnessCalls[witness];

        // Axis positions keep their pairwise values; every other slot takes the witness's value
        // when the witness names that parameter.
        var witnessClaimed = pair.Select((slot, index) =>
            !baseCall.Axes.Any(axis => axis.Axis == index) &&
            source.Args.TryGetValue(slot.Name.Trim(), out var fromWitness)
                ? fromWitness
                : slot).ToList();

        // When the redrawn vector breaks a joint constraint, the original pairwise vector is kept
        // instead.
        if (!admissible(witnessClaimed))
        {
            return pair;
        }

        var theWitness = witnessClaimed;

        return theWitness;
    }

    /// <summary>
    /// For example, 5 ordinary calls, 3 pairwise calls and 6 credited witnesses give 24 - 5 -
    /// max(3, 5) = 14 probes. The result never drops below 0.
    /// </summary>
    private static int ProbeBudget(int ordinaryCalls, int pairwiseCalls, int creditedWitnesses) =>
        Math.Max(0, 24 - ordinaryCalls - Math.Max(
            pairwiseCalls,
            Math.Max(0, creditedWitnesses - 1)));
}
