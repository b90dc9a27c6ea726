/*
 * Finds pairs of temporal columns in one table that procedure code treats as the two ends of a
 * range, and reports each pair as a DatePairRead with references and a description of its source
 * text. Sources are visited in ordinal order of their object name. For each source, the branch
 * predicate trees are searched first, then the recorded flat predicates. Both paths recognise two
 * shapes: a BETWEEN whose two ends are columns, and a lower-bound comparison paired with an
 * upper-bound comparison against structurally identical values. Column references go through
 * Resolve, which accepts only temporal columns, and Reads drops pairs whose two columns
 * ColumnDemandBuilder classifies differently.
 */
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec;

/// <summary>
/// Reads the date ranges that code states over pairs of temporal columns, both from branch
/// predicates and from recorded predicates.
/// </summary>
internal sealed class DatePairCodeEvidence
{
    private readonly TableNameResolver _tables;
    /// <summary>
    /// Sorted by Object with an ordinal comparer, so reads come out in an order independent of the
    /// order in state.ConstraintSources and of culture.
    /// </summary>
    private readonly IReadOnlyList<TestbedConstraintSourceState> _sources;
    /// <summary>
    /// Used only by Read, to turn each recorded predicate into detail text.
    /// </summary>
    private readonly PredicateDetailRenderer _renderer = new();

    public DatePairCodeEvidence(TestbedState state)
    {
        _tables = new TableNameResolver(state.Tables);
        List<TestbedConstraintSourceState> sources = [];
        sources.AddRange(state.ConstraintSources.OrderBy(
            static source => source.Object,
            StringComparer.Ordinal));
        _sources = sources;
    }

    public IEnumerable<DatePairRead> Reads()
    {
        // Within each source, branch reads precede predicate reads. A pair survives only when
        // Classify gives the same result for the column at Start and the column at End.
        return _sources.SelectMany(source => BranchReads(source).Concat(PredicateReads(source)))
            .Where(read => ColumnDemandBuilder.Classify(read.Table.Columns[read.Start])
                == ColumnDemandBuilder.Classify(read.Table.Columns[read.End]));
    }

    private IEnumerable<DatePairRead> BranchReads(TestbedConstraintSourceState source)
    {
        // The index counts every branch, including those skipped for lacking a predicate, so
        // "branches[index]" matches the position in source.Branches.
        for (int index = 0; index < source.Branches.Count; index++)
        {
            ProcedureBranchState branch = source.Branches[index];
            if (branch.Predicate is null)
            {
                continue;
            }

            // One description is shared by every range found in this branch's predicate.
            string span = $"read as a range at {source.Object} line {branch.Line}: {branch.PredicateText}";
            foreach ((TestbedTableState table, int start, int end) in RangesIn(branch.Predicate))
            {
                yield return new DatePairRead(
                    table,
                    start,
                    end,
                    new[] { $"{source.Object}:branches[{index}]" },
                    span);
            }
        }
    }

    private static IEnumerable<ExprState> AndGroup(ExprState root)
    {
        // Flattens nested and nodes into conjuncts without descending into or or not. For example,
        // a and (b and c) gives [a, b, c], while a or b stays one element, which BoundOf then
        // rejects.
        return root.Op == "and"
            ? (root.Args ?? Array.Empty<ExprState>()).SelectMany(AndGroup)
            : [root];
    }

    private IEnumerable<(TestbedTableState Table, int Start, int End)> RangesIn(ExprState root)
    {
        // BETWEEN atoms count wherever they sit under and, or or not.
        foreach (ExprState between in AllAtoms(root)
            .Where(atom => PredicateOperators.Normalize(atom.Op) == "BETWEEN"))
        {
            (TestbedTableState Table, int Start, int End)? pair = BetweenColumns(between);
            if (pair is not null)
            {
                yield return pair.Value;
            }
        }

        // Bounds are combined only among top-level conjuncts, so a lower bound in one
        // or-alternative never pairs with an upper bound in another.
        foreach ((TestbedTableState Table, int Start, int End) range
            in BoundedRanges(AndGroup(root).Select(BoundOf).OfType<Bound>()))
        {
            yield return range;
        }
    }

    /// <summary>
    /// Every leaf of an expression, looking through <c>and</c>, <c>or</c> and <c>not</c>.
    /// An <c>or</c>'s alternatives and a <c>not</c>'s operand are ranges exactly like
    /// conjuncts, so an inverted or optional window is seen rather than dropped.
    /// </summary>
    private static IEnumerable<ExprState> AllAtoms(ExprState node)
    {
        return node.Op is "and" or "or" or "not"
            ? (node.Args ?? Array.Empty<ExprState>()).SelectMany(AllAtoms)
            : [node];
    }

    /// <summary>
    /// A <c>BETWEEN</c> range. The range is the pair named by the last two column operands
    /// of the operator node.
    /// </summary>
    private (TestbedTableState Table, int Start, int End)? BetweenColumns(ExprState between)
    {
        // Only direct col operands are collected. For d BETWEEN s AND e with d a column this gives
        // [d, s, e], and the last two, s and e, become the range. Names are resolved with no
        // default table.
        List<string> references = [];
        references.AddRange((between.Args ?? Array.Empty<ExprState>())
            .Where(arg => arg.Op == "col")
            .Select(arg => arg.Column ?? string.Empty));
        IReadOnlyList<string> columns = references;
        // With fewer than two column operands there is no range.
        return columns.Count < 2
            ? null
            : Pair(Resolve(columns[^2], null), Resolve(columns[^1], null));
    }

    /// <summary>
    /// A range spelled as two ordinary comparisons, one lower bound and one upper bound,
    /// against the same value, on two columns of the same table.
    /// </summary>
    private IEnumerable<(TestbedTableState Table, int Start, int End)> BoundedRanges(IEnumerable<Bound> bounds)
    {
        // Materialised because the list is enumerated again for every lower bound.
        List<Bound> combined = [];
        combined.AddRange(bounds);
        IReadOnlyList<Bound> all = combined;
        // Each lower bound pairs with every upper bound of equal signature on the same table, so
        // two lowers and two uppers can yield up to four ranges.
        foreach (Bound lower in all.Where(static bound => bound.IsLower))
        {
            foreach (Bound upper in all.Where(bound =>
                !bound.IsLower && bound.Signature == lower.Signature && ReferenceEquals(bound.Table, lower.Table)))
            {
                // A column cannot be both ends of its own range.
                if (lower.Column != upper.Column)
                {
                    yield return (lower.Table, lower.Column, upper.Column);
                }
            }
        }
    }

    /// <summary>An upper or lower bound on a temporal column.</summary>
    private sealed record Bound(TestbedTableState Table, int Column, bool IsLower, string Signature);

    /// <summary>
    /// The bound an atom states on a temporal column, when it is one of the four
    /// comparisons of an ordinary value against one (<c>col &lt; value</c>, its mirror,
    /// and the same two with an equal sign) and the value names no column of its own table.
    /// Which side the column is on is preserved: the sign at that side is what makes the
    /// bound a lower or an upper bound, and the other side is an identity.
    /// </summary>
    private Bound? BoundOf(ExprState atom)
    {
        string op = PredicateOperators.Normalize(atom.Op);
        // Requires exactly two non-null operands and one of the four comparisons; BETWEEN,
        // equality and everything else give no bound.
        if (atom.Args is not [{ } a, { } b]
            || op is not ("<" or "<=" or ">" or ">="))
        {
            return null;
        }

        // When the first operand is not a column, the second is taken as the column; if neither
        // is, the check below returns null.
        bool columnFirst = a.Op == "col";
        ExprState column = columnFirst ? a : b;
        ExprState value = columnFirst ? b : a;
        // A value that is itself a column of the same table makes this a column-to-column
        // comparison rather than a bound.
        if (column.Op != "col"
            || Resolve(column.Column ?? string.Empty, null) is not (TestbedTableState table, int index)
            || IsColumnOf(value, table))
        {
            return null;
        }

        // Example: col < v has columnFirst true and a less-than sign, so it is a lower bound. v >
        // col has columnFirst false and a greater-than sign, so false == false also makes it
        // lower. col >= v is upper.
        bool isLower = (op is "<" or "<=") == columnFirst;
        return new Bound(table, index, isLower, Signature(value));
    }

    private bool IsColumnOf(ExprState value, TestbedTableState table)
    {
        // Resolve yields null for non-temporal columns, so only a temporal column of this table
        // counts here.
        return value.Op == "col"
            && Resolve(value.Column ?? string.Empty, null) is (TestbedTableState valueTable, _)
            && ReferenceEquals(valueTable, table);
    }

    private IEnumerable<DatePairRead> PredicateReads(TestbedConstraintSourceState source)
    {
        // The index is the predicate's position in source.Predicates and appears in the
        // references.
        List<(int Index, ProcedurePredicateState Predicate)> entries = [];
        entries.AddRange(source.Predicates
            .Select((predicate, index) => (Index: index, Predicate: predicate)));
        IReadOnlyList<(int Index, ProcedurePredicateState Predicate)> predicates = entries;
        List<(int Index, ProcedurePredicateState Predicate, Bound Bound)> bounds = [];
        foreach ((int index, ProcedurePredicateState predicate) in predicates)
        {
            // A BETWEEN predicate yields a read by itself, referencing only its own index.
            if (PredicateOperators.Normalize(predicate.Operator) == "BETWEEN"
                && BetweenValues(predicate) is (TestbedTableState, int, int) range)
            {
                yield return Read(source, range, [(index, predicate)]);
            }

            // Comparison bounds are held back until all predicates are seen, since lower and upper
            // may appear in either order.
            if (PredicateBound(predicate) is Bound bound)
            {
                bounds.Add((index, predicate, bound));
            }
        }

        // Uses the same matching rule as BoundedRanges. Each read references both predicates,
        // lower first.
        foreach ((int lowerIndex, ProcedurePredicateState lowerPredicate, Bound lower)
            in bounds.Where(static entry => entry.Bound.IsLower))
        {
            foreach ((int upperIndex, ProcedurePredicateState upperPredicate, Bound upper)
                in bounds.Where(entry => !entry.Bound.IsLower
                    && entry.Bound.Signature == lower.Signature
                    && ReferenceEquals(entry.Bound.Table, lower.Table)
                    && entry.Bound.Column != lower.Column))
            {
                yield return Read(
                    source,
                    (lower.Table, lower.Column, upper.Column),
                    [(lowerIndex, lowerPredicate), (upperIndex, upperPredicate)]);
            }
        }
    }

    private DatePairRead Read(
        TestbedConstraintSourceState source,
        (TestbedTableState Table, int Start, int End) range,
        IEnumerable<(int Index, ProcedurePredicateState Predicate)> predicates)
    {
        List<(int Index, ProcedurePredicateState Predicate)> members = [];
        members.AddRange(predicates);
        IReadOnlyList<(int Index, ProcedurePredicateState Predicate)> entries = members;
        // Detail texts are joined with " and ", so a bound pair reads as "lower and upper".
        string rendered = string.Join(" and ", entries.Select(entry => _renderer.RenderPredicate(
            entry.Predicate.Column,
            entry.Predicate.Operator,
            entry.Predicate.Values,
            entry.Predicate.Value).Detail));
        List<string> references = [];
        references.AddRange(entries.Select(
            entry => $"{source.Object}:predicates[{entry.Index}]"));
        return new DatePairRead(
            range.Table,
            range.Start,
            range.End,
            references,
            $"read as a range by {source.Object}: {rendered}");
    }

    private Bound? PredicateBound(ProcedurePredicateState predicate)
    {
        string op = PredicateOperators.Normalize(predicate.Operator);
        // The predicate's column is always the left side, so < and <= make it a lower bound, as
        // with columnFirst in BoundOf.
        bool isLower = op is "<" or "<=";
        bool isUpper = op is ">" or ">=";
        // A predicate without a table gives no bound. The column is resolved with predicate.Table
        // as the default qualifier.
        if (!(isLower || isUpper)
            || string.IsNullOrEmpty(predicate.Table)
            || Resolve(predicate.Column, predicate.Table) is not (TestbedTableState table, int index))
        {
            return null;
        }

        // A non-empty Values list, joined with "|", takes precedence over the Value expression's
        // signature. An empty signature cannot be matched safely against another, so no bound is
        // made.
        string signature = predicate.Values.Count > 0
            ? string.Join("|", predicate.Values)
            : predicate.Value is null ? string.Empty : Signature(predicate.Value);
        return signature.Length == 0 ? null : new Bound(table, index, isLower, signature);
    }

    private (TestbedTableState Table, int Start, int End)? BetweenValues(ProcedurePredicateState predicate)
    {
        // Values are read as column references, the first as the start and the second as the end,
        // defaulting to predicate.Table.
        return string.IsNullOrEmpty(predicate.Table) || predicate.Values.Count < 2
            ? null
            : Pair(
                Resolve(predicate.Values[0], predicate.Table),
                Resolve(predicate.Values[1], predicate.Table));
    }

    private static (TestbedTableState Table, int Start, int End)? Pair(
        (TestbedTableState Table, int Index)? start,
        (TestbedTableState Table, int Index)? end)
    {
        // Both ends must resolve to the same table instance and to different column positions.
        return start is not null
            && end is not null
            && ReferenceEquals(start.Value.Table, end.Value.Table)
            && start.Value.Index != end.Value.Index
            ? (start.Value.Table, start.Value.Index, end.Value.Index)
            : null;
    }

    private (TestbedTableState Table, int Index)? Resolve(string reference, string? defaultTable)
    {
        (string Qualifier, string Name) = IdentifierNormalizer.SplitTableAndColumn(reference);
        // An unqualified reference uses defaultTable, or an empty string when there is none.
        TestbedTableState? table = _tables.Resolve(
            Qualifier.Length == 0 ? defaultTable ?? string.Empty : Qualifier).Table;
        ColumnState? column = table?.FindColumnIgnoringQuotes(Name);
        // Missing tables, missing columns and non-temporal columns all give null.
        if (table is null || column is null || !DatePairConstraints.IsTemporal(column))
        {
            return null;
        }

        // The position is found by reference identity, so it indexes the same entry in
        // table.Columns that Reads later classifies.
        for (int index = 0; index < table.Columns.Count; index++)
        {
            if (ReferenceEquals(table.Columns[index], column))
            {
                return (table, index);
            }
        }

        return null;
    }

    private static string Signature(ExprState value)
    {
        // Builds a structural key from every field and, recursively, the arguments in parentheses.
        // Fn and Column are upper-cased so their case is ignored, while the other fields must
        // match exactly.
        return $"{value.Op}:{value.Fn?.ToUpperInvariant()}:{value.Column?.ToUpperInvariant()}:" +
               $"{value.Literal}:{value.Parameter}:{value.TypeName}:{value.Table}:{value.Canonical}:" +
               $"{value.Raw}({string.Join(",", (value.Args ?? Array.Empty<ExprState>()).Select(Signature))})";
    }
}
