/*
 * Decides whether a single comparison holds for a value, giving Satisfied, Violated or
 * Undecidable, and folds such verdicts through AND/OR. CompareAtom dispatches on the operator text
 * to equality, membership, range, ordering or LIKE checks. All value comparisons delegate to
 * ValueKindExtensions under the supplied ValueKind. CompareLiteralAtom handles atoms with no field
 * by inferring the kind from the literals and then reusing CompareAtom. Connective combines the
 * resulting verdicts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.Testbed.Generation;

using Snowflake.SnowConvert.Testbed.State;

/// <summary>Decides one derived atom, or <see cref="PredicateResult.Undecidable"/> for operators it does not cover.</summary>
internal static class PredicateValueComparer
{
    /// <summary>Decides one derived atom's truth under an admissible row's field value.</summary>
    internal static PredicateResult CompareAtom(
        ValueKind kind, string left, string op, IReadOnlyList<string> rhs, LikeRule like)
    {
        // Each arm requires enough right-hand values, so "IN" with an empty list or "BETWEEN" with
        // one bound falls to Undecidable rather than throwing. Any operator spelled otherwise is
        // also Undecidable.
        return op switch
        {
            "IN" when rhs.Count > 0 => Verdict(Contains(kind, left, rhs)),
            "NOT IN" when rhs.Count > 0 => Verdict(!Contains(kind, left, rhs)),
            "BETWEEN" when rhs.Count >= 2 => Between(kind, left, rhs[0], rhs[1]),
            "==" or "=" when rhs.Count >= 1 => Verdict(Equal(kind, left, rhs[0])),
            "<>" or "!=" when rhs.Count >= 1 => Verdict(!Equal(kind, left, rhs[0])),
            "<=" or ">=" or "<" or ">" when rhs.Count >= 1 => Compare(kind, left, rhs[0], op),
            "LIKE" when rhs.Count >= 1 => Verdict(LikePattern.Matches(left, rhs[0], like.Syntax, like.Resolved, like.CaseInsensitive)),
            _ => PredicateResult.Undecidable,
        };
    }

    /// <summary>Decides a literal-literal atom with no field: the kind is inferred from the literal values.</summary>
    internal static PredicateResult CompareLiteralAtom(
        string op, IReadOnlyList<string> values, LikeSyntax likeSyntax,
        Snowflake.SnowConvert.Testbed.State.LikePatternState? like = null)
    {
        // Requires at least two values. The first is the left operand and the rest become the
        // right-hand list. The kind comes from the first two only, so "3" < "10" compares as
        // numbers and holds.
        ValueKind kind = InferLiteralKind(values[0], values[1]);
        return CompareAtom(kind, values[0], op, new List<string>(values.Skip(1)), new LikeRule(likeSyntax, false, like));
    }

    internal static bool Equal(ValueKind kind, string a, string b) =>
        ValueKindExtensions.ValuesEqual(kind, a, b);

    // value ⋈ bound is value - bound <⋈> 0; equality is zero difference.
    internal static PredicateResult Compare(ValueKind kind, string value, string bound, string op)
    {
        if (!ValueKindExtensions.TryCompare(kind, value, bound, out int difference))
            return PredicateResult.Undecidable;
        // Only the four ordering operators reach this from CompareAtom. A failed TryCompare has
        // already returned Undecidable.
        bool holds = op switch
        {
            ">" => difference > 0,
            ">=" => difference >= 0,
            "<" => difference < 0,
            "<=" => difference <= 0,
            _ => false,
        };
        return Verdict(holds);
    }

    internal static PredicateResult Verdict(bool ok) =>
        ok ? PredicateResult.Satisfied : PredicateResult.Violated;

    /// <summary>Combines child verdicts under AND/OR three-valued semantics.</summary>
    internal static PredicateResult Connective(IEnumerable<PredicateResult> children, bool isAnd)
    {
        // AND stops at the first Violated and OR at the first Satisfied. Otherwise any Undecidable
        // child makes the result Undecidable. For example, AND(Satisfied, Undecidable) is
        // Undecidable, while AND(Undecidable, Violated) is Violated.
        bool any = false, unknown = false;
        foreach (PredicateResult child in children)
        {
            any = true;
            if (isAnd && child == PredicateResult.Violated) return PredicateResult.Violated;
            if (!isAnd && child == PredicateResult.Satisfied) return PredicateResult.Satisfied;
            unknown |= child == PredicateResult.Undecidable;
        }
        // An empty child list gives Undecidable, not the usual identity of true for AND or false
        // for OR.
        if (!any || unknown) return PredicateResult.Undecidable;
        return isAnd ? PredicateResult.Satisfied : PredicateResult.Violated;
    }

    // Numbers first, then dates, else string order.
    private static ValueKind InferLiteralKind(string left, string right)
    {
        // Both literals must parse as the kind. "5" against "abc" falls through to string order.
        if (ValueKindExtensions.TryParse(ValueKind.Number, left, out _) && ValueKindExtensions.TryParse(ValueKind.Number, right, out _))
            return ValueKind.Number;
        if (ValueKindExtensions.TryParse(ValueKind.Date, left, out _) && ValueKindExtensions.TryParse(ValueKind.Date, right, out _))
            return ValueKind.Date;
        return ValueKind.String;
    }

    // IN is exact equality over the candidate set, not matching.
    private static bool Contains(ValueKind kind, string left, IReadOnlyList<string> candidates)
    {
        foreach (string candidate in candidates)
            if (Equal(kind, left, candidate)) return true;
        return false;
    }

    // Inclusive on both ends.
    private static PredicateResult Between(ValueKind kind, string value, string lo, string hi)
    {
        // Either bound failing to compare makes the whole range Undecidable. Value 5 with bounds 1
        // and 5 gives afterLo > 0 and beforeHi = 0, so it is Satisfied.
        if (!ValueKindExtensions.TryCompare(kind, value, lo, out int afterLo) ||
            !ValueKindExtensions.TryCompare(kind, value, hi, out int beforeHi))
            return PredicateResult.Undecidable;
        return Verdict(afterLo >= 0 && beforeHi <= 0);
    }
}
