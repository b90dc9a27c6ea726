/*
 * Reports pairs of same-kind DATE or DATETIME columns in TABLE objects as unsolved "date_pair"
 * constraints whose stored order random generation cannot infer. Candidate pairs come from two
 * sources that merge under an order-independent index key. The first is column names that differ
 * only by a start/end marker token. The second is code reads from DatePairCodeEvidence, and the
 * first read sets the pair's direction. A pair is dropped when a table CHECK compares the two
 * columns directly or a TemporalAlignments entry names them. The remaining pairs become rows with
 * a readable detail string.
 */
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec;

/// Unsolved paired DATE/TIMESTAMP columns: stored value ORDER cannot be inferred by RANDOM.
internal sealed partial class DatePairConstraints
{
    private readonly IReadOnlyList<TestbedTableState> _tables;
    /// <summary>
    /// Keyed by table reference rather than equality, so each table only sees its own reads; a
    /// table with no reads gets an empty sequence.
    /// </summary>
    private readonly ILookup<TestbedTableState, DatePairRead> _reads;

    public DatePairConstraints(TestbedState state)
    {
        _tables = state.Tables;
        // The reads are collected once, when the object is constructed, and reused by every later
        // call to Rows.
        _reads = new DatePairCodeEvidence(state).Reads()
            .ToLookup<DatePairRead, TestbedTableState>(read => read.Table, ReferenceEqualityComparer.Instance);
    }

    internal static bool IsTemporal(ColumnState column)
    {
        var kind = ColumnDemandBuilder.Classify(column);
        return kind == ValueKind.Date || kind == ValueKind.DateTime;
    }

    public IEnumerable<UnsolvedConstraint> Rows()
    {
        // Rows come out table by table in the order of state.Tables, and objects whose ObjectType
        // is not TABLE are skipped.
        return _tables.Where(IsTable).SelectMany(RowsOf);
    }

    private IEnumerable<UnsolvedConstraint> RowsOf(TestbedTableState table)
    {
        // Sorting by Deb and then Fin makes the output order independent of dictionary order;
        // after a code read, Deb can be the higher index.
        return PairsOf(table)
            .Where(pair => !IsOrderedByCheck(table, pair) && !IsAccepted(table, pair))
            .OrderBy(pair => pair.Deb)
            .ThenBy(pair => pair.Fin)
            .Select(pair => Row(table, pair));
    }

    /// Named start/end pairs first (their names are authored intent); then code-read pairs
    /// filling in bounds without any name ("StartDate/EndDate" style code still spans).
    private IEnumerable<Pair> PairsOf(TestbedTableState table)
    {
        // Keyed by the unordered index pair, so a named pair and a code read of the same two
        // columns, in either direction, merge into one Pair.
        var pairs = new Dictionary<(int, int), Pair>();
        foreach (var (start, end) in NamedPairs(table))
        {
            pairs[Key(start, end)] = new Pair(start, end, named: true)
            {
                Evidence = { $"columns[{start}]", $"columns[{end}]" }
            };
        }

        foreach (var read in _reads[table])
        {
            if (!pairs.TryGetValue(Key(read.Start, read.End), out var pair))
            {
                // A pair found only by code is unnamed; AddRead below gives it its direction.
                pairs[Key(read.Start, read.End)] = pair = new Pair(read.Start, read.End, named: false);
            }

            // On a named pair, the first read replaces the direction taken from the names.
            pair.AddRead(read);
        }

        return pairs.Values;
    }

    /// <summary>
    /// Key(5, 2) and Key(2, 5) both give (2, 5).
    /// </summary>
    private static (int, int) Key(int a, int b) => (Math.Min(a, b), Math.Max(a, b));

    private static readonly HashSet<string> StartMarkers = new(["START", "BEGIN", "FROM", "EFFECTIVE"], StringComparer.OrdinalIgnoreCase);
    private static readonly HashSet<string> EndMarkers = new(["END", "FINISH", "UNTIL", "TO", "EXPIRY"], StringComparer.OrdinalIgnoreCase);

    /// Same-typed temporal columns whose normalized name differs in exactly one token, and
    /// that token is a START marker on one side and an END marker on the other.
    /// DateOfBirth/DateOfDeath differs in "Birth"/"Death"; CreateDate/UpdateDate in "Create"/"Update".
    private static IEnumerable<(int Start, int End)> NamedPairs(TestbedTableState table)
    {
        var temporal = table.Columns
            .Select((column, index) => (index, column))
            .Where(entry => IsTemporal(entry.column))
            .Select(entry => (entry.index, kind: ColumnDemandBuilder.Classify(entry.column),
                              tokens: Tokens(entry.column.Name)))
            .ToList();
        foreach (var start in temporal)
        {
            // Columns pair only with the same kind, so a Date never pairs with a DateTime; both
            // orders are visited, and the marker test keeps at most one.
            foreach (var end in temporal.Where(candidate => candidate.index != start.index && candidate.kind == start.kind))
            {
                var position = MarkerIndex(start.tokens, end.tokens);
                if (!position.HasValue)
                {
                    continue;
                }

                // For example, EffectiveDate and ExpiryDate give [Effective, Date] and [Expiry,
                // Date], which differ only at 0; EFFECTIVE is a start marker and EXPIRY an end
                // marker, so (start, end) is yielded.
                var (first, second) = (start.tokens[position.Value], end.tokens[position.Value]);
                if (StartMarkers.Contains(first) && EndMarkers.Contains(second))
                {
                    yield return (start.index, end.index);
                }
            }
        }
    }

    private static int? MarkerIndex(string[] left, string[] right)
    {
        // Names with different token counts never pair, even when they share a marker.
        if (left.Length != right.Length)
        {
            return null;
        }

        var differing = Enumerable.Range(0, left.Length)
            .Where(i => !string.Equals(left[i], right[i], StringComparison.OrdinalIgnoreCase))
            .ToArray();
        // Both zero differences and two or more differences give null.
        return differing.Length == 1 ? differing[0] : null;
    }

    /// <summary>
    /// The name is first passed through StripPart and then split at lower-to-upper boundaries and
    /// at underscores, and empty pieces are dropped.
    /// </summary>
    private static string[] Tokens(string name) =>
        CamelBoundary().Split(IdentifierNormalizer.StripPart(name))
            .SelectMany(part => part.Split('_'))
            .Where(token => token.Length > 0)
            .ToArray();

    /// <summary>
    /// The split is zero-width, so no characters are lost; "validFrom" gives "valid" and "From",
    /// but runs of capitals stay whole, so "UTCDate" remains one token.
    /// </summary>
    [GeneratedRegex(@"(?<=[a-z0-9])(?=[A-Z])")]
    private static partial Regex CamelBoundary();

    private static bool IsTable(TestbedTableState table) =>
        string.Equals(table.ObjectType, "TABLE", StringComparison.OrdinalIgnoreCase);

    /// An authored acceptance of this pair, matched by name (SC_ alias-stripped, either order).
    private static bool IsAccepted(TestbedTableState table, Pair pair) =>
        table.TemporalAlignments.Any(alignment => NamesPair(table, pair, alignment.ColumnDeb, alignment.ColumnFin));

    private static bool NamesPair(TestbedTableState table, Pair pair, string first, string second)
    {
        // Both sides go through LastPart and StripPart before the case-insensitive compare, so a
        // qualified or aliased name still matches the declared column.
        var (deb, fin) = (Bare(table.Columns[pair.Deb].Name), Bare(table.Columns[pair.Fin].Name));
        var (a, b) = (Bare(first), Bare(second));
        // Either assignment of the two names is accepted, so which name sits on which side does
        // not matter.
        return Same(deb, a) && Same(fin, b) || Same(deb, b) && Same(fin, a);
    }

    private static string Bare(string name) => IdentifierNormalizer.StripPart(IdentifierNormalizer.LastPart(name));

    private static bool Same(string left, string right) => string.Equals(left, right, StringComparison.OrdinalIgnoreCase);

    /// CHECK (dCol &lt;= fCol): a direct comparison of the two columns (case-insensitively,
    /// any qualifier) proves the order. Derived bounds (interval arithmetic) are unprovable.
    private static bool IsOrderedByCheck(TestbedTableState table, Pair pair) =>
        table.TableChecks.Any(check => check.Root is { } root && ProvesOrder(table, pair, root));

    private static bool ProvesOrder(TestbedTableState table, Pair pair, ExprState node)
    {
        if (IsOrderingAtom(table, pair, node))
        {
            return true;
        }

        // When Args is null it counts as empty, so an "and" or "or" node with no children proves
        // nothing.
        var args = node.Args ?? Array.Empty<ExprState>();
        // For example, (Fin IS NULL OR Deb <= Fin) proves order, but (Deb <= Fin OR Qty > 0) does
        // not, because one branch neither orders nor tests a pair column.
        return node.Op switch
        {
            // A conjunction proves whichever conjunct orders.
            "and" => args.Any(child => ProvesOrder(table, pair, child)),
            // A disjunction proves order only when some branch orders and every branch orders
            // or is a null test on one of the pair's columns.
            "or" => args.Any(child => ProvesOrder(table, pair, child))
                    && args.All(child => ProvesOrder(table, pair, child) || IsNullTest(table, pair, child)),
            _ => false,
        };
    }

    private static bool IsOrderingAtom(TestbedTableState table, Pair pair, ExprState node)
    {
        // Only a comparison whose two operands are both bare column nodes counts, so a check such
        // as Deb + 1 <= Fin is never an ordering atom.
        if (PredicateOperators.Normalize(node.Op) is "<" or "<=" or ">" or ">=" &&
            node.Args is [{ Op: "col" } left, { Op: "col" } right])
        {
            return NamesPair(table, pair, left.Column ?? string.Empty, right.Column ?? string.Empty);
        }

        return false;
    }

    /// <summary>
    /// This is true only for an IS NULL with a single column operand that names the pair's Deb or
    /// Fin column.
    /// </summary>
    private static bool IsNullTest(TestbedTableState table, Pair pair, ExprState node) =>
        PredicateOperators.Normalize(node.Op) == "IS NULL" &&
        node.Args is [{ Op: "col" } operand] &&
        (Same(Bare(operand.Column ?? string.Empty), Bare(table.Columns[pair.Deb].Name))
         || Same(Bare(operand.Column ?? string.Empty), Bare(table.Columns[pair.Fin].Name)));

    private static UnsolvedConstraint Row(TestbedTableState table, Pair pair)
    {
        var deb = table.Columns[pair.Deb];
        var fin = table.Columns[pair.Fin];
        // Deb is placed on the left of "<=" and Fin on the right, so for a code-directed pair the
        // row follows the code's order rather than the names.
        return new UnsolvedConstraint(
            table.Object,
            table.Object,
            deb.Name,
            Kind: "date_pair",
            Detail(table, pair),
            pair.Evidence.ToArray(),
            null,
            null,
            new[] { new ConstraintColumn(table.Object, deb.Name), new ConstraintColumn(table.Object, fin.Name) },
            new UnsolvedOperand("column", Value: null, deb.Name),
            "<=",
            new[] { new UnsolvedOperand("column", Value: null, fin.Name) });
    }

    private static string Detail(TestbedTableState table, Pair pair)
    {
        var deb = table.Columns[pair.Deb];
        var fin = table.Columns[pair.Fin];
        var parts = new List<string> { $"{deb.Name} {deb.Type} <= {fin.Name} {fin.Type}" };
        if (pair.Named)
        {
            // NamedStart and NamedEnd are used because a code read may have swapped Deb and Fin;
            // the marker token is replaced by "*", so EffectiveDate/ExpiryDate gives the stem
            // "*_Date".
            var tokens = Tokens(table.Columns[pair.NamedStart].Name);
            var position = MarkerIndex(tokens, Tokens(table.Columns[pair.NamedEnd].Name)).GetValueOrDefault();
            tokens[position] = "*";
            // The "reverse" wording appears only when a code read put the named end column first.
            var reversed = pair.CodeDirected && pair.NamedStart != pair.Deb
                ? "the names read the reverse"
                : "named as a start/end pair";
            parts.Add($"{reversed} (stem {string.Join("_", tokens)})");
        }

        parts.AddRange(pair.Spans);
        // Only the end column's nullability is reported.
        if (fin.Nullable)
        {
            parts.Add($"{fin.Name} is nullable: a NULL end is an open span");
        }

        return string.Join("; ", parts);
    }

    private sealed class Pair
    {
        public Pair(int start, int end, bool named)
        {
            Deb = start;
            Fin = end;
            Named = named;
            // -1 marks an unnamed pair; these values are read only when Named is true.
            NamedStart = named ? start : -1;
            NamedEnd = named ? end : -1;
        }

        public int Deb { get; private set; }

        public int Fin { get; private set; }

        /// Found by the column names; code-read pairs take Deb/Fin from the first code read.
        public bool Named { get; }

        public int NamedStart { get; }

        public int NamedEnd { get; }

        public bool CodeDirected { get; private set; }

        public List<string> Evidence { get; } = new();

        public List<string> Spans { get; } = new();

        public void AddRead(DatePairRead read)
        {
            // The first read fixes the direction; later reads in either direction only add
            // evidence and spans.
            if (!CodeDirected)
            {
                (Deb, Fin) = (read.Start, read.End);
                CodeDirected = true;
            }

            // Duplicates are skipped while the first-seen order is kept, so the evidence array in
            // each row is stable.
            foreach (var pointer in read.Evidence.Where(pointer => !Evidence.Contains(pointer)))
            {
                Evidence.Add(pointer);
            }

            if (!Spans.Contains(read.Span))
            {
                Spans.Add(read.Span);
            }
        }
    }
}
