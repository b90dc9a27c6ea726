using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>The value part of the <c>column OP literal</c> binder. It turns each operator's
/// literals into demands on the column: the satisfying demand for the true arm, the negating
/// demand for the false arm. Every literal is checked against the column's kind and its domain
/// (enumerated values or range); a literal that does not parse or lies outside the domain yields
/// no value, and a demand whose domain ends up empty is dropped (null).</summary>
internal static class BranchAtomBinder
{
    // How many sample values a LIKE pattern draws when the column has no enumerated domain.
    private const int LikeSampleCount = 8;

    public static string LastSegment(string qualifiedName)
    {
        if (string.IsNullOrEmpty(qualifiedName)) return string.Empty;
        return Snowflake.SnowConvert.Testbed.Emit.IdentifierNormalizer.LastPart(qualifiedName);
    }

    // The literal and the domain are both brought to the kind's canonical spelling before the
    // literal is checked against the domain and parsed.
    public static object? DomainValue(ValueDemand baseDemand, string literal)
    {
        var demand = CanonicalDomain(baseDemand);
        // The literal is canonicalized whether or not the kind respells literals, while the domain
        // is canonicalized only when it does.
        literal = baseDemand.Kind.Canonicalize(literal);
        return InDomain(demand, literal) && baseDemand.Kind.TryParse(literal, out var value)
            ? value
            : null;
    }

    /// <summary>The boundary literals of one comparison whose value lies in the column's domain,
    /// each paired with whether the comparison's satisfying region also holds it (always true when
    /// the comparison has no satisfying region).</summary>
    public static IReadOnlyList<BranchBoundaryValue> BoundaryValues(
        ValueDemand baseDemand, string @operator,
        IReadOnlyList<string> values, IReadOnlyList<string> boundaries)
    {
        (baseDemand, values, boundaries) = Canonical(baseDemand, values, boundaries);
        var satisfying = SatisfyingRegion(baseDemand, @operator, values, boundaries);
        var list = new List<BranchBoundaryValue>(boundaries.Count);
        foreach (var boundary in boundaries)
        {
            // A boundary is reported only if it parses and lies in the base domain.
            if (!InDomain(baseDemand, boundary) || !baseDemand.Kind.TryParse(boundary, out var parsed)) continue;
            list.Add(new BranchBoundaryValue(parsed,
                Satisfies: satisfying == null || InDomain(satisfying, boundary)));
        }
        return list;
    }

    /// <summary>The comparison's satisfying region: for = and IN the set of its literals, for an
    /// ordering relation or BETWEEN the value range the column must lie in. Null when there is
    /// no such region.</summary>
    private static ValueDemand SatisfyingRegion(ValueDemand demand, string @operator,
        IReadOnlyList<string> values, IReadOnlyList<string> boundaries)
    {
        var op = PredicateOperators.Normalize(@operator);
        if (op is "=" or "IN")
        {
            // With no literal there is no set to pin, so the region is absent and every boundary
            // counts as satisfying.
            if (values.Count <= 0) return null;
            return demand with
            {
                EnumDomain = values,
                RangeLow = null,
                RangeHigh = null
            };
        }

        var (low, high) = SatisfyingRange(op, values, boundaries);
        if (low == null && high == null) return null;
        return demand with { EnumDomain = null, RangeLow = low, RangeHigh = high };
    }

    /// <summary>
    /// The demand a column gets where its comparison holds, or null when that domain is empty:
    /// - =, IN pin the column to the literals that lie in the domain.
    /// - &lt;&gt;, !=, NOT IN leave the domain's other values.
    /// - LIKE keeps the values the pattern matches.
    /// - An ordering relation or BETWEEN narrows the range, combining its bound with the base
    ///   demand's own bound on that side; an enumerated domain cannot be narrowed this way.
    /// </summary>
    public static ValueDemand NarrowDemand(ValueDemand baseDemand, string @operator,
        IReadOnlyList<string> values, IReadOnlyList<string> boundaries,
        LikeSyntax? likeSyntax = null, LikePatternState? like = null)
    {
        (baseDemand, values, boundaries) = Canonical(baseDemand, values, boundaries);
        var op = PredicateOperators.Normalize(@operator);
        // Each branch needs at least one literal. With none, the code goes on to the
        // enumerated-domain and range checks below.
        if (op is "=" or "IN" && values.Count >= 1) return Pin(baseDemand, values);
        if (op is "<>" or "!=" or "NOT IN" && values.Count >= 1) return Complement(baseDemand, values);
        if (op == "LIKE" && values.Count >= 1)
            return LikeRegion(baseDemand, values[0], likeSyntax ?? LikeSyntax.Standard, matching: true, like);
        // An enumerated domain cannot be narrowed by a range, so the comparison gives no demand at
        // all.
        if (baseDemand.EnumDomain is { Count: > 0 }) return null;

        var (low, high) = SatisfyingRange(op, values, boundaries);
        if (low == null && high == null) return null;
        var rangeLow = Tighter(baseDemand.Kind, baseDemand.RangeLow, low, low: true);
        var rangeHigh = Tighter(baseDemand.Kind, baseDemand.RangeHigh, high, low: false);
        // Once both sides are combined, a low bound above the high bound means no value can
        // satisfy the demand. If the bounds cannot be compared, the demand is kept.
        if (rangeLow != null && rangeHigh != null &&
            baseDemand.Kind.TryCompare(rangeLow, rangeHigh, out var order) && order > 0)
            return null;
        return baseDemand with { EnumDomain = null, RangeLow = rangeLow, RangeHigh = rangeHigh };
    }

    /// <summary>
    /// The opposite of NarrowDemand: the demand a column gets where its comparison does not hold,
    /// or null when that domain is empty:
    /// - =, IN leave the domain's other values.
    /// - &lt;&gt;, !=, NOT IN pin the column to the literals.
    /// - LIKE keeps the values the pattern does not match.
    /// - An ordering relation or BETWEEN takes the range past the bound, combined with the base
    ///   demand's own bound on that side; an enumerated domain cannot be narrowed this way.
    /// </summary>
    public static ValueDemand NegateDemand(ValueDemand baseDemand, string @operator,
        IReadOnlyList<string> values, IReadOnlyList<string> boundaries,
        LikeSyntax? likeSyntax = null, LikePatternState? like = null)
    {
        (baseDemand, values, boundaries) = Canonical(baseDemand, values, boundaries);
        var op = PredicateOperators.Normalize(@operator);
        // Unlike NarrowDemand, these run even with no literals. Complement then keeps the whole
        // candidate set, and Pin finds nothing and returns null.
        if (op is "=" or "IN") return Complement(baseDemand, values);
        if (op is "<>" or "!=" or "NOT IN") return Pin(baseDemand, values);
        if (op == "LIKE" && values.Count >= 1)
            return LikeRegion(baseDemand, values[0], likeSyntax ?? LikeSyntax.Standard, matching: false, like);
        if (baseDemand.EnumDomain is { Count: > 0 }) return null;

        var (low, high) = NegatingRange(op, values, boundaries);
        if (low == null && high == null) return null;
        var rangeLow = Tighter(baseDemand.Kind, baseDemand.RangeLow, low, low: true);
        var rangeHigh = Tighter(baseDemand.Kind, baseDemand.RangeHigh, high, low: false);
        if (rangeLow != null && rangeHigh != null &&
            baseDemand.Kind.TryCompare(rangeLow, rangeHigh, out var order) && order > 0)
            return null;
        return baseDemand with { EnumDomain = null, RangeLow = rangeLow, RangeHigh = rangeHigh };
    }

    /// <summary>The false arm's row count: a tenth of the rows, at least one.</summary>
    public static int FalseArmRowCount(int rowCount)
    {
        // This rounds 0.1 × rowCount to even: 25 rows gives 2, 15 rows gives 2, and 3 rows gives 1
        // rather than 0.
        return Math.Max(1, (int)Math.Round(0.1 * rowCount));
    }

    /// <summary>
    /// The false arm's column plan, or the reason there is none: a unique column is suppressed,
    /// and a comparison whose negating demand is empty is unsatisfiable. Otherwise the plan is the
    /// true arm's, without boundary values, with the negating demand as its fraction demand under
    /// its own seed.
    /// </summary>
    public static (BranchColumnPlan Plan, ObligationDropReason? Reason) FalseArmPlan(
        BranchColumnPlan trueArm, ValueDemand baseDemand, string @operator,
        IReadOnlyList<string> values, IReadOnlyList<string> boundaries,
        bool unique, int fractionCount, int baseSeed, string table, string seedStem, LikeSyntax? likeSyntax, LikePatternState? like = null)
    {
        // A unique column gets no false-arm plan. Repeating the negating values across rows could
        // produce duplicates.
        if (unique) return (null, ObligationDropReason.UniqueColumnSuppressed);
        var negating = NegateDemand(baseDemand, @operator, values, boundaries, likeSyntax, like);
        if (negating == null) return (null, ObligationDropReason.DomainUnsatisfiable);
        return (trueArm with { BoundaryValues = Array.Empty<BranchBoundaryValue>(),
            FractionDemand = negating with { Count = fractionCount, Seed = Seeding.SeedFor(baseSeed, table, seedStem + "#not") },
            Arm = BranchArm.Negating, ConjunctionId = null }, null);
    }

    private static (string Low, string High) SatisfyingRange(string op,
        IReadOnlyList<string> values, IReadOnlyList<string> boundaries)
    {
        if (values.Count == 0) return (null, null);
        switch (op)
        {
            // For >, the second boundary is used as the low bound: with boundaries [4, 6] for ">
            // 5", the column must be at least 6. This assumes boundaries hold the values just
            // below and just above the literal, in that order.
            case ">" when boundaries.Count >= 2: return (boundaries[1], null);
            case ">=": return (values[0], null);
            // For <, the first boundary is the upper bound: with boundaries [4, 6] for "< 5", the
            // column may be at most 4.
            case "<" when boundaries.Count >= 1: return (null, boundaries[0]);
            case "<=": return (null, values[0]);
            case "BETWEEN" when values.Count >= 2: return (values[0], values[1]);
            default: return (null, null);
        }
    }

    private static (string Low, string High) NegatingRange(string op,
        IReadOnlyList<string> values, IReadOnlyList<string> boundaries)
    {
        string? inverse = op switch
        {
            ">" => "<=", ">=" => "<", "<" => ">=", "<=" => ">", _ => null
        };
        // An ordering relation is negated by its inverse: NOT (x > 5) becomes x <= 5, which reuses
        // the satisfying range.
        if (inverse != null) return SatisfyingRange(inverse, values, boundaries);
        // The false arm of BETWEEN takes only the side below the low literal, ending at the first
        // boundary; values above the high literal are never demanded.
        return op == "BETWEEN" && values.Count >= 2 && boundaries.Count >= 1
            ? (null, boundaries[0])
            : (null, null);
    }

    private static (ValueDemand Demand, IReadOnlyList<string> Values, IReadOnlyList<string> Boundaries) Canonical(
        ValueDemand demand, IReadOnlyList<string> values, IReadOnlyList<string> boundaries)
    {
        if (!demand.Kind.RespellsLiterals())
            return (demand, values, boundaries);
        return (CanonicalDomain(demand), Canonicalize(demand.Kind, values), Canonicalize(demand.Kind, boundaries));
    }

    private static ValueDemand CanonicalDomain(ValueDemand demand)
    {
        // Canonical spellings can collapse different domain values into one, so duplicates are
        // removed, keeping the first occurrence's order.
        if (demand is null || demand.EnumDomain is not { } domain || !demand.Kind.RespellsLiterals()) return demand;
        return demand with
        {
            EnumDomain = Canonicalize(demand.Kind, domain)
                .Distinct(StringComparer.Ordinal)
                .ToList()
        };
    }

    // Brings each literal to the kind's canonical spelling.
    private static IReadOnlyList<string> Canonicalize(ValueKind kind, IReadOnlyList<string> values) =>
        values.Select(v => kind.Canonicalize(v)).ToList();

    private static bool InDomain(ValueDemand demand, string value)
    {
        // String literals are not parsed. For every other kind, a literal that does not parse is
        // outside the domain.
        if (demand.Kind != ValueKind.String && !demand.Kind.TryParse(value, out _))
            return false;
        // An enumerated domain decides membership by ordinal match on the canonical spelling, and
        // any range is ignored.
        if (demand.EnumDomain is { Count: > 0 } values)
            return values.Contains(value, StringComparer.Ordinal);

        // A bound is enforced only when the comparison succeeds; an incomparable value passes.
        if (demand.RangeLow is { } low && demand.Kind.TryCompare(value, low, out var compareLow) && compareLow < 0)
            return false;
        if (demand.RangeHigh is { } high && demand.Kind.TryCompare(value, high, out var compareHigh) && compareHigh > 0)
            return false;
        return true;
    }

    // = / IN keep only the literals that lie in the column's domain.
    private static ValueDemand Pin(ValueDemand baseDemand, IReadOnlyList<string> values)
    {
        var keep = values.Where(v => InDomain(baseDemand, v)).ToList();
        if (keep.Count <= 0) return null;
        return baseDemand with { EnumDomain = keep, RangeLow = null, RangeHigh = null };
    }

    private static readonly string[] BooleanValues = { "false", "true" };

    private static ValueDemand Complement(ValueDemand baseDemand, IReadOnlyList<string> values)
    {
        // The candidates are the enumerated domain, or for a boolean column the in-domain values
        // of "false" and "true". Any other kind has no finite set to take a complement from.
        IReadOnlyList<string> candidates = baseDemand.EnumDomain is { Count: > 0 } domain
            ? domain
            : baseDemand.Kind == ValueKind.Boolean ? BooleanValues.Where(v => InDomain(baseDemand, v)).ToList() : null;
        if (candidates is null)
            return baseDemand is { RangeLow: null, RangeHigh: null } ? baseDemand : null;
        var keep = candidates.Where(m => !values.Contains(m, StringComparer.Ordinal)).ToList();
        if (keep.Count <= 0) return null;
        return baseDemand with { EnumDomain = keep, RangeLow = null, RangeHigh = null };
    }

    /// <summary>The demand a LIKE's pattern matches (or, negating, does not match). Only string
    /// columns qualify. An enumerated domain is filtered to its non-empty values the pattern
    /// decides the way needed; otherwise samples are drawn from the pattern. Returns null when
    /// no value remains.</summary>
    private static ValueDemand LikeRegion(ValueDemand baseDemand, string pattern, LikeSyntax syntax, bool matching, LikePatternState like)
    {
        if (baseDemand.Kind != ValueKind.String) return null;
        IReadOnlyList<string> candidates = baseDemand.EnumDomain is { } domain && domain.Count > 0
            ? domain.Where(m => m.Length > 0 && (matching
                ? LikePattern.MatchesUnderEitherCase(m, pattern, syntax, like)
                : LikePattern.FailsUnderEitherCase(m, pattern, syntax, like))).ToList()
            : matching
                ? LikePattern.Samples(pattern, LikeSampleCount, syntax, baseDemand.MaxLength, like)
                : LikePattern.NonMatchingSamples(pattern, LikeSampleCount, syntax, baseDemand.MaxLength, like);
        if (candidates.Count <= 0) return null;
        return baseDemand with { EnumDomain = candidates, RangeLow = null, RangeHigh = null };
    }

    private static string Tighter(ValueKind kind, string baseBound, string predBound, bool low)
    {
        // Without a base bound, a predicate bound that does not parse for the kind is dropped, so
        // the column is not left with a range it cannot compare. An absent predicate bound is
        // tried as an empty string.
        if (baseBound == null) return kind.TryParse(predBound ?? string.Empty, out _) ? predBound : null;
        if (predBound == null) return baseBound;
        // For a low bound the larger value wins, and for a high bound the smaller. If the two
        // bounds cannot be compared, a parsable predicate bound is kept over the base one.
        return kind.TryCompare(baseBound, predBound, out var c)
            ? low ? (c < 0 ? predBound : baseBound) : (c > 0 ? predBound : baseBound)
            : kind.TryParse(predBound, out _) ? predBound : baseBound;
    }
}
