using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Turns a table's CHECK constraints into per-column <see cref="CheckHint"/>s, so the value drawn for a
/// constrained column satisfies the constraint by construction instead of being retried until it happens
/// to. A check the folder cannot fully account for contributes nothing rather than a wrong bound.
/// </summary>
internal static class CheckHintFolder
{
    public static CheckHint Fold(CheckConstraintState check, string columnName)
    {
        // A check without an expression tree places no constraint on the column.
        if (check?.Root == null)
        {
            return CheckHint.Empty;
        }

        return Normalize(FoldNode(check.Root, columnName));
    }

    /// <summary>
    /// Whether an already-formatted value sits inside <paramref name="hint"/>'s window. A hint that forces
    /// NULL admits no value.
    /// </summary>
    internal static bool Allows(CheckHint hint, string value)
    {
        if (hint.ForceNull)
        {
            return false;
        }

        var domain = hint.InDomain;
        // An empty domain is treated as no restriction here; Normalize has already turned an empty
        // intersection into NOT NULL only.
        if (domain != null && domain.Count > 0 && !domain.Contains(value, System.StringComparer.Ordinal))
        {
            return false;
        }

        if (hint.Low != null && CompareBound(value, hint.Low) < 0)
        {
            return false;
        }

        return hint.High == null || CompareBound(value, hint.High) <= 0;
    }

    private static CheckHint FoldNode(ExprState node, string columnName) =>
        node.GetCategory() switch
        {
            ExprCategory.And => FoldAnd(node, columnName),
            ExprCategory.Comparison => FoldAtom(node, columnName),
            _ => CheckHint.Empty
        };

    /// <summary>
    /// An AND keeps its constrained children AND-merged; children it cannot fold are simply ignored.
    /// Dropping one only loosens the bound - the value is still drawn to satisfy the remaining conjuncts.
    /// </summary>
    private static CheckHint FoldAnd(ExprState node, string columnName)
    {
        var hint = CheckHint.Empty;
        // A null argument list folds to an empty hint.
        foreach (var child in node.Args ?? [])
        {
            hint = Combine(hint, FoldNode(child, columnName));
        }

        return hint;
    }

    private static CheckHint FoldAtom(ExprState node, string columnName)
    {
        var atom = ExprAtoms.View(node);
        // Only a plain comparison of this one column against literals folds; parameters or a
        // second column leave the atom unconstrained.
        if (!atom.IsPlain || atom.Parameters.Count != 0 || atom.Columns.Count != 1 || !SameColumn(atom.Columns[0], columnName))
        {
            return CheckHint.Empty;
        }

        var values = atom.Values;
        return atom.Operator switch
        {
            "IN" when values.Count > 0 => new CheckHint { InDomain = values.ToArray() },
            "BETWEEN" when values.Count >= 2 => new CheckHint { Low = values[0], High = values[1] },
            ">=" when values.Count >= 1 => new CheckHint { Low = values[0] },
            ">" when values.Count >= 1 => new CheckHint { Low = StrictBound(values[0], 1) },
            "<=" when values.Count >= 1 => new CheckHint { High = values[0] },
            "<" when values.Count >= 1 => new CheckHint { High = StrictBound(values[0], -1) },
            "==" or "=" when values.Count >= 1 => new CheckHint { Low = values[0], High = values[0] },
            "IS NULL" => new CheckHint { ForceNull = true },
            "IS NOT NULL" => new CheckHint { ForceNotNull = true },
            _ => CheckHint.Empty
        };
    }

    /// <summary>
    /// A strict bound on an integer literal steps one past it ("> 5" admits 6 up); any other literal
    /// stays an inclusive bound, the nearest the folder can state without the column's scale.
    /// </summary>
    private static string StrictBound(string value, int step) =>
        long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var bound)
        && bound != (step > 0 ? long.MaxValue : long.MinValue)
            ? (bound + step).ToString(CultureInfo.InvariantCulture)
            : value;

    /// <summary>
    /// Conjunctive merge: value sets intersect, bounds tighten, NULL rules accumulate.
    /// </summary>
    private static CheckHint Combine(CheckHint a, CheckHint b)
    {
        IReadOnlyList<string> inDomain;
        // Two IN lists keep only the values in both, in the order of the first, matched ordinally.
        if (a.InDomain != null && b.InDomain != null)
        {
            var set = new List<string>();
            set.AddRange(a.InDomain.Where(v => b.InDomain.Contains(v, System.StringComparer.Ordinal)));
            inDomain = set;
        }
        else
        {
            inDomain = a.InDomain ?? b.InDomain;
        }

        return new CheckHint
        {
            InDomain = inDomain,
            Low = TighterLow(a.Low, b.Low),
            High = TighterHigh(a.High, b.High),
            ForceNull = a.ForceNull || b.ForceNull,
            ForceNotNull = a.ForceNotNull || b.ForceNotNull
        };
    }

    /// <summary>
    /// A lower bound tightens to the larger of the two; a missing side leaves the other unchanged.
    /// </summary>
    private static string TighterLow(string a, string b) => a == null ? b : b == null ? a : CompareBound(a, b) >= 0 ? a : b;

    /// <summary>
    /// An upper bound tightens to the smaller of the two.
    /// </summary>
    private static string TighterHigh(string a, string b) => a == null ? b : b == null ? a : CompareBound(a, b) <= 0 ? a : b;

    /// <summary>
    /// Orders two target-dialect literals: as integers (digits with an optional sign) when both parse,
    /// else as numbers, else as dates, else as text.
    /// </summary>
    internal static int CompareBound(string a, string b)
    {
        // Integers compare as long first, so "9" sorts below "10"; a double would round beyond
        // about 2^53.
        if (long.TryParse(a, NumberStyles.Integer, CultureInfo.InvariantCulture, out var la) &&
            long.TryParse(b, NumberStyles.Integer, CultureInfo.InvariantCulture, out var lb))
        {
            return la.CompareTo(lb);
        }

        if (double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out var da) &&
            double.TryParse(b, NumberStyles.Float, CultureInfo.InvariantCulture, out var db))
        {
            return da.CompareTo(db);
        }

        if (System.DateOnly.TryParse(a, CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var dda) &&
            System.DateOnly.TryParse(b, CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var ddb))
        {
            return dda.CompareTo(ddb);
        }

        // Ordinal text order is the last resort, so "10" sorts before "9" only when neither side
        // parses as a number or date.
        return string.CompareOrdinal(a, b);
    }

    private static CheckHint Normalize(CheckHint hint)
    {
        // The hint is contradictory when NULL is both forced and forbidden, when the allowed
        // values no longer overlap, or when Low exceeds High; "IN ('a')" AND "IN ('b')" leaves an
        // empty domain.
        var contradiction = (hint.ForceNull && hint.ForceNotNull) ||
                            hint.InDomain is { Count: 0 } ||
                            hint.Low != null && hint.High != null && CompareBound(hint.Low, hint.High) > 0;

        // A contradictory check becomes a plain NOT NULL hint, so no value window is placed on the
        // column.
        return contradiction
            ? new CheckHint
            {
                ForceNotNull = true
            }
            : hint;
    }

    private static bool SameColumn(string left, string right) =>
        string.Equals(Snowflake.SnowConvert.Testbed.Emit.IdentifierNormalizer.StripPart(left),
            Snowflake.SnowConvert.Testbed.Emit.IdentifierNormalizer.StripPart(right),
            System.StringComparison.OrdinalIgnoreCase);
}
