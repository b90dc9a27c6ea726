/*
 * Builds the base call from which every invocation is varied. Each declared parameter gets one
 * slot in order: output parameters get an output slot, and the others get candidates from
 * ResolveCandidates, with the first witness's value offered first. When a parameter has no
 * candidates, a forwarding placeholder is tried, then supplied values; if neither exists, the
 * whole base call fails and reports the parameter and reason. Window calls are then built from the
 * column samples for unpinned windows.
 */
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

internal sealed partial class ExecLogPlanner
{
    /// <summary>
    /// One slot per parameter in declaration order, each parameter's further candidates as a
    /// variation axis, and the window calls; null, naming the parameter, when one has no value.
    /// </summary>
    private BaseCall? BaseSlots(
        ProcedureInputs inputs,
        IReadOnlyList<(IReadOnlyDictionary<string, ExecArg> Args, WitnessRow Source)> witnessCalls,
        List<string> notes,
        out string? underivable,
        out string? underivableReason)
    {
        // The out values are set first so that every return path leaves them defined.
        underivable = null;
        underivableReason = null;
        var slots = new List<ExecArg>();
        var axes = new List<(int Index, IReadOnlyList<ExecArg> Candidates)>();
        // Notes are held back and added only once every parameter resolves, so a skipped procedure
        // carries none of them.
        var slotNotes = new List<string>();
        foreach (var parameter in inputs.Procedure.Parameters)
        {
            if (ProcedureBindingShape.IsOutput(parameter))
            {
                slots.Add(new ExecArg(
                    parameter.Name,
                    ExecArgKind.Output,
                    null,
                    ExecArgCategory.Quoted,
                    ExecCaseCategory.Typical,
                    ExecCandidateSource.Data));
                continue;
            }

            // Only the first witness seeds each parameter's leading candidate, looked up by
            // trimmed name.
            var witnessed = witnessCalls.Count > 0 &&
                            witnessCalls[0].Args.TryGetValue(parameter.Name.Trim(), out var fromWitness)
                ? fromWitness
                : null;
            IReadOnlyList<ExecArg> candidates = ResolveCandidates(parameter, inputs, witnessed);
            if (candidates.Count == 0)
            {
                // A placeholder for a parameter that is only forwarded is preferred over supplied
                // values.
                var forwarded = ForwardedArgument(parameter, out var forwardBlocked);
                if (forwarded != null)
                {
                    candidates = [forwarded];
                    var forwardedNote = SuppliedParameterValues.IgnoredNote(
                        CallTarget(inputs.Procedure.Object), parameter, forwarded);
                    if (forwardedNote != null)
                    {
                        slotNotes.Add(forwardedNote);
                    }
                }
                else if (SuppliedParameterValues.Admitted(parameter, MapCategory(parameter.TypeCategory)) is
                         { Count: > 0 } admitted)
                {
                    candidates = [.. admitted];
                }
                else
                {
                    // The reason can be null; the caller then reports a generic "no derivable
                    // value" message.
                    underivable = parameter.Name;
                    underivableReason = forwardBlocked ?? SuppliedParameterValues.RejectedReason(parameter);
                    return null;
                }
            }
            else
            {
                // The note concerns only the first candidate, since that is the value the base
                // slot uses.
                var note = SuppliedParameterValues.IgnoredNote(
                    CallTarget(inputs.Procedure.Object), parameter, candidates[0]);
                if (note != null)
                {
                    slotNotes.Add(note);
                }
            }

            // Each parameter, including output ones, adds exactly one slot, so slot positions
            // match declaration order.
            slots.Add(candidates[0]);
            if (candidates.Count > 1)
            {
                // An axis records the slot position and all candidates; the first candidate is the
                // base value and is skipped by AxisVariations.
                axes.Add((slots.Count - 1, candidates));
            }
        }

        notes.AddRange(slotNotes);
        return new BaseCall(slots, axes, PairCalls(inputs, slots));
    }

    /// <summary>
    /// For each unpinned window, the base slots with its two bounds drawn from the column's samples,
    /// when both bounds are admissible.
    /// </summary>
    private static List<(BetweenPair Pair, IReadOnlyList<ExecArg> Slots)> PairCalls(
        ProcedureInputs inputs,
        IReadOnlyList<ExecArg> slots)
    {
        var pairCalls = new List<(BetweenPair Pair, IReadOnlyList<ExecArg> Slots)>();
        var parameters = inputs.Procedure.Parameters.ToList();
        // Pinned windows are excluded here because ResolveCandidates already sets their bounds.
        foreach (var pair in inputs.Shape.Pairs.Except(inputs.Shape.PinnedPairs))
        {
            // Windows whose bounds cannot be drawn from the samples give no call.
            if (BetweenPairWindow.Window(pair, inputs.Samples.Samples(pair.Table, pair.Column)) is not (var lowValue, var highValue))
            {
                continue;
            }

            // These indices rely on slots being aligned with declaration order, as BaseSlots
            // builds them.
            var lowIndex = parameters.IndexOf(pair.Low);
            var highIndex = parameters.IndexOf(pair.High);
            var pairSlots = new List<ExecArg>(slots)
            {
                [lowIndex] = new ExecArg(
                    pair.Low.Name,
                    ExecArgKind.Value,
                    lowValue,
                    MapCategory(pair.Low.TypeCategory),
                    ExecCaseCategory.Typical,
                    ExecCandidateSource.Data),
                [highIndex] = new ExecArg(
                    pair.High.Name,
                    ExecArgKind.Value,
                    highValue,
                    MapCategory(pair.High.TypeCategory),
                    ExecCaseCategory.Typical,
                    ExecCandidateSource.Data),
            };
            // The window call is kept only when both drawn bounds are admitted for their
            // parameters.
            if (ParameterBoundChecker.Admits(pair.Low, pairSlots[lowIndex]) &&
                ParameterBoundChecker.Admits(pair.High, pairSlots[highIndex]))
            {
                pairCalls.Add((pair, pairSlots));
            }
        }

        return pairCalls;
    }
}
