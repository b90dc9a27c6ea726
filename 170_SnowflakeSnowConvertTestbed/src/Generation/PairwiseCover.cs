namespace Snowflake.SnowConvert.Testbed.Generation;

using System;
using System.Collections.Generic;
using System.Linq;
using Emit;

/// <summary>
/// One candidate pair over the base call's slots: axis <c>AxisA</c> takes its candidate
/// <c>ValueA</c> while axis <c>AxisB</c> takes <c>ValueB</c>.
/// </summary>
/// <param name="AxisA">Axis index of the first member of the pair.</param>
/// <param name="ValueA">Candidate index on that axis.</param>
/// <param name="AxisB">Axis index of the second member of the pair.</param>
/// <param name="ValueB">Candidate index on that axis.</param>
internal readonly record struct CandidatePair(int AxisA, int ValueA, int AxisB, int ValueB);

/// <summary>
/// Prices the parameter cross per SP instead of one call per combination: a greedy cover of
/// the base call's pair space with a small number of calls, each arity <c>k</c> constraint
/// yielding a certificate only when all <c>k</c> of its bindings occur in the same call.
/// The cover is kept or dropped as a whole, against the same cap the single-axis columns
/// spend from.
/// </summary>
internal sealed class PairwiseCover
{
    /// <summary>Smallest base call (axes) worth pair-covering.</summary>
    private const int MinAxes = 2;

    /// <summary>Largest base call the greedy cover is priced over.</summary>
    private const int MaxAxes = 4;

    /// <summary>
    /// Combinations a search "call" is allowed to examine, per call of single-axis headroom.
    /// Once the space breaks this budget the calls cannot pay for the cover, so it is priced
    /// as empty instead of materialised.
    /// </summary>
    private const long SearchWidthPerCall = 100;

    private readonly BaseCall _baseCall;
    private readonly int _cap;
    private readonly bool[][] _distinct;

    private PairwiseCover(BaseCall baseCall, int cap)
    {
        _baseCall = baseCall;
        _cap = cap;
        // An axis's candidate is flagged distinct when no earlier candidate on that axis passes
        // the same value; index 0 is always distinct, so the flags for candidates that pass A, A,
        // B are true, false, true.
        _distinct = baseCall.Axes
            .Select(axis => axis.Candidates
                .Select((candidate, k) => k == 0
                    || !axis.Candidates.Take(k).Any(candidate.PassesSameValueAs))
                .ToArray())
            .ToArray();
    }

    /// <summary>
    /// The extra call vectors covering the base call's candidate pairs, or none when the
    /// cover would not fit in what is left of the cap — then the single-axis walk is left
    /// exactly as it stands.
    /// </summary>
    public static IReadOnlyList<IReadOnlyList<ExecArg>> Plan(
        BaseCall baseCall,
        int cap,
        Func<IReadOnlyList<ExecArg>, bool> admissible)
    {
        var axes = baseCall.Axes.Count;
        if (axes < MinAxes || axes > MaxAxes)
        {
            return [];
        }

        var cover = new PairwiseCover(baseCall, cap);
        // One base call plus one call per further distinct candidate on each axis: two axes with
        // three distinct candidates each price at 1 + 2 + 2 = 5 calls.
        var singleAxisCalls = 1 + cover._distinct.Sum(flags => flags.Skip(1).Count(distinct => distinct));
        // The cover only spends what the single-axis walk leaves, so with no headroom, or a space
        // too wide to search, nothing is planned.
        if (singleAxisCalls >= cap || cover.SearchIsTooWide())
        {
            return [];
        }

        var combinations = cover.GreedyCover(singleAxisCalls, admissible);
        return combinations == null
            ? []
            : [.. combinations.Select(combination => (IReadOnlyList<ExecArg>)cover.Vector(combination))];
    }

    /// <summary>The base call with every axis at one of its candidates at once.</summary>
    private List<ExecArg> Vector(int[] combination)
    {
        // The vector starts as a copy of the base call's slots, so every slot that is not an axis
        // keeps its base value.
        var vector = new List<ExecArg>(_baseCall.Slots);
        for (var a = 0; a < _baseCall.Axes.Count; a++)
        {
            vector[_baseCall.Axes[a].Axis] = _baseCall.Axes[a].Candidates[combination[a]];
        }

        return vector;
    }

    /// <summary>
    /// Whether the greedy search over the combinations is past what the call budget can
    /// price. Checked up front, because the search materialises one candidate vector per
    /// admissible combination and the cover then visits each once per call: above the
    /// budget the calls are spent building a cover the single-axis walk cannot afford.
    /// </summary>
    private bool SearchIsTooWide()
    {
        long width = 1;
        foreach (var axis in _baseCall.Axes)
        {
            // The product is checked after each axis so the loop stops as soon as the bound is
            // passed; with a cap of 10 the bound is 1,000, so axes of 10, 10 and 11 candidates are
            // too wide.
            width *= axis.Candidates.Count;
            if (width > _cap * SearchWidthPerCall)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// A minimal-ish set of combinations covering every correctness pair, or <c>null</c>
    /// when it needs more calls than the cap leaves.
    /// </summary>
    private List<int[]> GreedyCover(
        int singleAxisCalls,
        Func<IReadOnlyList<ExecArg>, bool> admissible)
    {
        var candidates = AdmissibleCombinations(admissible).ToList();
        var open = new HashSet<CandidatePair>(OpenPairs());
        var chosen = new List<int[]>();
        while (open.Count > 0)
        {
            var best = Best(candidates, open);
            if (best == null)
            {
                // No remaining combination covers an open pair (the admissibility filters can
                // exclude them all), so the cover ends with those pairs left open rather than
                // looping forever.
                break;
            }

            chosen.Add(best.Values);
            open.ExceptWith(best.Pairs);
            // The cap is checked after each pick, so the cover is refused as a whole as soon as it
            // would overrun, never cut short.
            if (singleAxisCalls + chosen.Count > _cap)
            {
                return null;
            }
        }

        return chosen;
    }

    /// <summary>The combination covering the most pairs still open.</summary>
    private static Combination Best(List<Combination> candidates, HashSet<CandidatePair> open)
    {
        Combination best = null;
        var bestGain = 0;
        foreach (var combination in candidates)
        {
            var gain = combination.Pairs.Count(open.Contains);
            // Strictly greater keeps the earliest combination on a tie, which makes the pick
            // deterministic for a given counter order.
            if (gain > bestGain)
            {
                best = combination;
                bestGain = gain;
            }
        }

        return best;
    }

    /// <summary>
    /// Every combination of one distinctly-signed candidate per axis with at most one
    /// non-typical candidate that the caller admits — the only ones a call vector may be
    /// priced from.
    /// </summary>
    private IEnumerable<Combination> AdmissibleCombinations(
        Func<IReadOnlyList<ExecArg>, bool> admissible)
        => Combinations()
            .Where(combination => !combination.Where((candidate, axis) =>
                !_distinct[axis][candidate]).Any())
            .Where(combination => combination.Where(
                (candidate, axis) => _baseCall.Axes[axis].Candidates[candidate].CaseCategory
                    != ExecCaseCategory.Typical).Count() <= 1)
            .Where(combination => admissible(Vector(combination)))
            .Select(combination => new Combination(
                combination,
                PassedPairs(combination).ToArray()));

    /// <summary>
    /// Every pair of distinctly-signed candidates on two axes the cover owes a call: at
    /// least one member is a typical candidate. Every other pair stays with the single-axis
    /// walk.
    /// </summary>
    private IEnumerable<CandidatePair> OpenPairs()
    {
        for (var i = 0; i < _baseCall.Axes.Count; i++)
        {
            for (var j = i + 1; j < _baseCall.Axes.Count; j++)
            {
                foreach (var a in FurtherDistinct(_distinct[i]))
                {
                    foreach (var b in FurtherDistinct(_distinct[j]))
                    {
                        // Pairs of two non-typical candidates are never owed, matching the
                        // admissibility rule that a combination holds at most one non-typical
                        // candidate.
                        if (_baseCall.Axes[i].Candidates[a].CaseCategory == ExecCaseCategory.Typical
                            || _baseCall.Axes[j].Candidates[b].CaseCategory
                                == ExecCaseCategory.Typical)
                        {
                            yield return new CandidatePair(i, a, j, b);
                        }
                    }
                }
            }
        }
    }

    /// <summary>Candidate indexes on an axis whose signature differs from every earlier one.</summary>
    private static IEnumerable<int> FurtherDistinct(bool[] distinct)
        => Enumerable.Range(1, Math.Max(0, distinct.Length - 1))
            .Where(k => distinct[k]);

    /// <summary>The pairs a combination's vector carries.</summary>
    private static IEnumerable<CandidatePair> PassedPairs(int[] combination)
        => Enumerable.Range(0, combination.Length)
            .SelectMany(i => Enumerable.Range(i + 1, combination.Length - i - 1)
                .Select(j => new CandidatePair(i, combination[i], j, combination[j])));

    /// <summary>
    /// Every combination, with the per-axis candidate lists treated as digits of a nested
    /// counter (the last axis is the least significant digit).
    /// </summary>
    private IEnumerable<int[]> Combinations()
    {
        var axes = _baseCall.Axes;
        var choice = new int[axes.Count];
        int a;
        do
        {
            yield return choice.ToArray();
            a = axes.Count - 1;
            // Axis a rolls over to 0 and carries into the axis before it; when the first axis
            // rolls over, a reaches -1 and the walk ends after yielding every combination once.
            while (a >= 0 && ++choice[a] == axes[a].Candidates.Count)
            {
                choice[a--] = 0;
            }
        }
        while (a >= 0);
    }

    /// <summary>One admissible call vector and the correctness pairs its vector carries.</summary>
    private sealed record Combination(int[] Values, CandidatePair[] Pairs);
}
