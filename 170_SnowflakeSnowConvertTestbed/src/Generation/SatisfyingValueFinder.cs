using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Picks a value that satisfies the conjunction of a run of predicate atoms on
/// one column, or concedes by returning null.
/// </summary>
/// <remarks>
/// A candidate is proposed from the atoms and then checked against every atom,
/// the column's domain and its value kind; a candidate that fails any of them
/// is rejected so the caller can fall back to its own path.
/// </remarks>
internal sealed class SatisfyingValueFinder
{
    private readonly ColumnDomain _domain;

    private readonly LikeSyntax _likeSyntax;

    public SatisfyingValueFinder(ColumnDomain domain, LikeSyntax likeSyntax)
    {
        _domain = domain;
        _likeSyntax = likeSyntax;
    }

    /// <summary>
    /// Sets <paramref name="cell"/> to a value satisfying every atom, or returns
    /// false. Returning false leaves <paramref name="cell"/> null.
    /// </summary>
    public bool TryFind(int idx, IReadOnlyList<ExprState> atoms, out object? cell)
    {
        cell = null;
        ValueKind kind = _domain.Kind(idx);
        if (!TryCandidate(idx, atoms, kind, out string? candidate, out bool isNull))
        {
            return false;
        }

        if (isNull)
        {
            return _domain.Columns[idx].Nullable;
        }

        // Every atom is rechecked, because the candidate was proposed from just one of them.
        if (candidate is null || atoms.Any(atom => !Satisfies(kind, candidate, atom)))
        {
            return false;
        }

        // The domain and coercion checks come last, so a candidate that satisfies the atoms can
        // still be rejected here.
        if (!_domain.IsAllowed(idx, candidate) || !kind.TryCoerce(candidate, out object? value))
        {
            return false;
        }

        cell = value;
        return true;
    }

    /// <summary>
    /// Proposes a candidate. An IS NULL atom, an equality or in-list term, or a
    /// LIKE pattern sample wins first. Otherwise the first range bound is used,
    /// stepped by one past a strict bound. Failing that, an enum domain picks a
    /// declared member all atoms accept, and a type default is the last resort.
    /// </summary>
    private bool TryCandidate(int idx, IReadOnlyList<ExprState> atoms, ValueKind kind, out string? candidate, out bool isNull)
    {
        candidate = null;
        isNull = false;

        // Equality, IN and LIKE atoms pin an exact value, so they take priority over range bounds
        // wherever they appear in the run.
        foreach (ExprState atom in atoms)
        {
            var view = ExprAtoms.View(atom);
            string op = view.Operator;
            string? operand = view.Values.Count > 0 ? view.Values[0] : null;
            switch (op)
            {
                // IS NULL wins at once, even when a later atom would exclude null.
                case "IS NULL":
                    isNull = true;
                    return true;
                // For IN only the first listed term is proposed.
                case "=" or "==" or "IN":
                    if (operand is not null)
                    {
                        candidate = operand;
                        return true;
                    }
                    break;
                case "LIKE":
                    if (operand is not null)
                    {
                        candidate = LikePattern.Sample(operand, _likeSyntax, atom.Like);
                        return true;
                    }
                    break;
            }
        }

        // Only the first atom carrying a usable bound supplies the candidate; with "> 5" and "< 3"
        // the candidate is the value stepped one past 5, and the recheck then rejects it.
        foreach (ExprState atom in atoms)
        {
            var view = ExprAtoms.View(atom);
            string? operand = view.Values.Count > 0 ? view.Values[0] : null;
            // BETWEEN proposes its lower bound.
            candidate = view.Operator switch
            {
                ">=" or "BETWEEN" when operand is not null => operand,
                "<=" when operand is not null => operand,
                ">" when operand is not null => ColumnDomain.Step(kind, operand, +1),
                "<" when operand is not null => ColumnDomain.Step(kind, operand, -1),
                _ => candidate,
            };

            if (candidate is not null)
            {
                return true;
            }
        }

        // The enum member is the first one in declared order that every atom accepts; if none
        // does, or there is no enum, the kind's default is tried.
        candidate = _domain.Columns[idx].EffectiveEnum?
                        .FirstOrDefault(member => atoms.All(atom => Satisfies(kind, member, atom)))
                    ?? DefaultFor(kind);
        return candidate is not null;
    }

    /// <summary>
    /// Whether <paramref name="value"/> satisfies <paramref name="atom"/> under
    /// SQL comparison semantics for the value kind.
    /// </summary>
    private bool Satisfies(ValueKind kind, string value, ExprState atom)
    {
        var view = ExprAtoms.View(atom);
        string op = view.Operator;
        IReadOnlyList<string> operands = view.Values;
        return op switch
        {
            "IS NULL" => false,
            "IS NOT NULL" => true,
            "==" or "=" => operands.Count >= 1 && Equal(kind, value, operands[0]),
            "<>" or "!=" => operands.Count >= 1 && !Equal(kind, value, operands[0]),
            "IN" => operands.Any(v => Equal(kind, value, v)),
            "NOT IN" => !operands.Any(v => Equal(kind, value, v)),
            "LIKE" => operands.Count >= 1 && LikePattern.MatchesUnderEitherCase(
                value, operands[0], _likeSyntax, atom.Like),
            "BETWEEN" => operands.Count >= 2
                         && kind.TryCompare(value, operands[0], out int lo) && lo >= 0
                         && kind.TryCompare(value, operands[1], out int hi) && hi <= 0,
            "<=" or ">=" or "<" or ">" => operands.Count >= 1
                                          && kind.TryCompare(value, operands[0], out int cmp)
                                          && Ordered(op, cmp),
            _ => false,
        };
    }

    private static bool Ordered(string op, int cmp) => op switch
    {
        ">" => cmp > 0,
        ">=" => cmp >= 0,
        "<" => cmp < 0,
        "<=" => cmp <= 0,
        _ => false,
    };

    /// <summary>
    /// When the kind cannot compare the two texts, equality falls back to exact ordinal text.
    /// </summary>
    private static bool Equal(ValueKind kind, string a, string b)
        => kind.TryCompare(a, b, out int cmp) ? cmp == 0 : string.Equals(a, b, StringComparison.Ordinal);

    /// <summary>
    /// A default value for the kind, or <c>null</c> when the kind has none.
    /// </summary>
    private static string? DefaultFor(ValueKind kind) => kind switch
    {
        ValueKind.Integer or ValueKind.Number => "1",
        ValueKind.Date => "2020-01-01",
        ValueKind.DateTime => "2020-01-01 00:00:00",
        ValueKind.Time => "00:00:00",
        ValueKind.String => "X",
        _ => null,
    };
}
