using System.Globalization;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>Makes the latest row of a selected set fall on the run date.
///
/// <para>A procedure predicate may assert that the latest row of a set, which is the whole
/// table or a conjunction of <c>column = literal</c> terms, lies on the run date. When the
/// run date is known, one free row of each such set is moved onto it. Its timestamp is
/// written, its set's literals are written, and any literal that another equality test
/// on the table compares a column with is swapped out. Every other row of the set that
/// lies on or after the run date is then pulled one day before it.</para>
/// </summary>
internal sealed class LatestRunWitness
{
    private const string IsoDate = "yyyy-MM-dd";
    private const string Midnight = " 00:00:00";

    private readonly DateOnly? _runDate;
    private readonly Dictionary<string, SortedDictionary<string, LatestRunGate>> _gatesByTable =
        new(StringComparer.Ordinal);

    public LatestRunWitness(TestbedState state, DateOnly? runDate)
    {
        _runDate = runDate;

        // Every constraint whose set asserts its latest row is the run date. One set
        // served by several statements is one gate.
        foreach (var constraints in state.GetObjects().OfType<ITestbedConstraintSource>())
        {
            foreach (var predicate in constraints.Predicates)
            {
                if (predicate.IsLatestRunDate && !string.IsNullOrEmpty(predicate.Table))
                {
                    AddGate(predicate, constraints.Predicates);
                }
            }
        }
    }

    public void Apply(
        TestbedTableState table,
        int rowCount,
        GenerationBuffers buffers,
        bool[] keyColumn,
        List<string> warnings)
    {
        // Without a run date, with no rows, or when no gate names this table, nothing is written
        // and no warning is raised.
        if (_runDate is not { } runDate
            || rowCount <= 0
            || !_gatesByTable.TryGetValue(IdentifierNormalizer.NormalizeForComparison(table.Object), out var gates))
        {
            return;
        }

        // Shared by every gate of the table, so no two gates claim the same row and no gate pulls
        // another gate's witness back a day.
        var witnessRows = new HashSet<int>();
        foreach (var gate in gates.Values)
        {
            var failure = Witness(
                new GateTarget(table, rowCount, buffers, keyColumn, runDate),
                gate,
                witnessRows);
            if (failure is not null)
            {
                warnings.Add(
                    $"{table.Object}: the latest {gate.Column} of {gate.Text} must be on the run " +
                    $"date {runDate.ToString(IsoDate, CultureInfo.InvariantCulture)}, but {failure}; " +
                    "no run-date witness was emitted.");
            }
        }
    }

    /// <summary>Whether the cell at <paramref name="column"/> and <paramref name="row"/>
    /// lies on or after the run date while the row belongs to a gated set whose timestamp
    /// column it is.
    ///
    /// <para>A row belongs to a set when every selection term matches its written value,
    /// case-insensitively for text. A set that selects the whole table holds every
    /// row.</para>
    /// </summary>
    public bool WouldCompeteWithWitness(
        TestbedTableState table,
        int column,
        object?[][] cells,
        int row)
    {
        if (_runDate is not { } runDate
            || !_gatesByTable.TryGetValue(IdentifierNormalizer.NormalizeForComparison(table.Object), out var gates)
            || !IsOnOrAfter(cells[column][row], runDate))
        {
            return false;
        }

        var columnKey = ColumnKey(table.Columns[column].Name);
        // Only gates whose timestamp column is this column count. A gate with an unsupported set
        // never matches.
        return gates.Values.Any(gate =>
            ColumnKey(gate.Column) == columnKey
            && gate.Terms is not null
            && gate.Terms.All(term => MatchesTerm(table, cells, row, term)));
    }

    private static bool MatchesTerm(
        TestbedTableState table,
        object?[][] cells,
        int row,
        (string Column, string Literal) term)
    {
        var termColumn = IndexOf(table, term.Column);
        if (termColumn < 0)
        {
            return false;
        }

        // The demand here is built with the column's buffer length, whereas GateTarget.Demand uses
        // RowCount.
        var value = RunDateCoverageSource.HeldValue(
            ColumnDemandBuilder.Build(table, table.Columns[termColumn], cells[termColumn].Length, table.Seed),
            term.Literal);
        return value is not null && SameValue(cells[termColumn][row], value);
    }

    /// <summary>Writes one gate's witness row on the run date. Returns <c>null</c> on
    /// success, otherwise the reason it could not be written.</summary>
    private static string? Witness(GateTarget target, LatestRunGate gate, HashSet<int> witnessRows)
    {
        if (gate.Terms is null)
        {
            return "its set is not a conjunction of column = literal terms";
        }

        var table = target.Table;
        var columnIndex = IndexOf(table, gate.Column);
        if (columnIndex < 0)
        {
            return $"the table declares no column '{gate.Column}'";
        }

        var demand = target.Demand(columnIndex);
        // DateTime columns get a midnight suffix, so the text reads "yyyy-MM-dd 00:00:00". Other
        // kinds get only the date.
        var text = target.RunDate.ToString(IsoDate, CultureInfo.InvariantCulture)
            + (demand.Kind == ValueKind.DateTime ? Midnight : string.Empty);
        if (RunDateCoverageSource.HeldValue(demand, text) is not { } timestamp)
        {
            return $"{gate.Column} cannot hold {text}";
        }

        // The timestamp must stay at index 0. MoveLaterRowsBeforeTheRunDate reads written[0] as
        // the timestamp, and InSet skips it to compare only the set's terms.
        var written = new List<(int Column, object Value)> { (columnIndex, timestamp) };
        foreach (var (column, literal) in gate.Terms)
        {
            var termColumn = IndexOf(table, column);
            var value = termColumn >= 0
                ? RunDateCoverageSource.HeldValue(target.Demand(termColumn), literal)
                : null;
            if (value is null)
            {
                return $"its set's column '{column}' cannot hold '{literal}'";
            }

            written.Add((termColumn, value));
        }

        // Key and foreign-key columns keep their drawn values and cannot be written.
        if (written.Any(cell => target.Buffers.FkColumn[cell.Column] || target.KeyColumn[cell.Column]))
        {
            return "its set or timestamp is a key or foreign-key column, which keeps its draw";
        }

        if (FreeRow(target, gate, written, witnessRows) is not { } free)
        {
            return "every row holds a key, a foreign key, a pin or a rejected literal it cannot "
                + "swap out in its columns";
        }

        var (witnessRow, replacements) = free;
        // The row is claimed before anything is written. That keeps it out of the shift below and
        // out of later gates' searches.
        witnessRows.Add(witnessRow);
        foreach (var cell in written.Concat(replacements))
        {
            target.Write(cell.Column, witnessRow, cell.Value);
        }

        // When this fails, the witness stays written and marked, but a warning is still raised.
        if (MoveLaterRowsBeforeTheRunDate(target, written, witnessRows) is { } rejected)
        {
            return rejected;
        }

        return null;
    }

    /// <summary>The row the witness is written to, searched from the last row upward.
    /// Rows that are already another gate's witness, or whose <paramref name="written"/>
    /// cells are held, are skipped. A row needing no replacements is returned at once;
    /// otherwise the latest row whose rejected literals can all be replaced, together with
    /// those replacements, or <c>null</c> when there is none.</summary>
    private static (int Row, IReadOnlyList<(int Column, object Value)> Replacements)?
        FreeRow(
            GateTarget target,
            LatestRunGate gate,
            IReadOnlyList<(int Column, object Value)> written,
            HashSet<int> witnessRows)
    {
        (int Row, IReadOnlyList<(int Column, object Value)> Replacements)? serviceable = null;
        // The search runs from the last row upward, so the witness lands as late in the table as
        // possible.
        for (var row = target.RowCount - 1; row >= 0; row--)
        {
            if (witnessRows.Contains(row) || written.Any(cell => target.IsHeld(cell.Column, row)))
            {
                continue;
            }

            if (Replacements(target, gate, row) is not { } rejected)
            {
                continue;
            }

            if (rejected.Count == 0)
            {
                // A row needing no swaps wins at once, even if a later row needing swaps was seen
                // first.
                return (row, rejected);
            }

            // Keeps the first serviceable row found, which is the latest one, as a fallback.
            serviceable ??= (row, rejected);
        }

        return serviceable;
    }

    /// <summary>The values that replace each rejected literal the row holds: the first
    /// value of the column's enumerated domain that is not rejected and that the column can
    /// hold. Columns the table does not declare are skipped. <c>null</c> when a column
    /// holding a rejected literal is held, a key or a foreign key, or no such value
    /// exists.</summary>
    private static IReadOnlyList<(int Column, object Value)>? Replacements(
        GateTarget target,
        LatestRunGate gate,
        int row)
    {
        var replacements = new List<(int Column, object Value)>();
        foreach (var (column, rejected) in gate.Rejected)
        {
            var columnIndex = IndexOf(target.Table, column);
            if (columnIndex < 0)
            {
                // A column the table does not declare cannot hold a rejected literal, so it is
                // skipped.
                continue;
            }

            var cell = ValueStringifier.Stringify(target.Buffers.Cells[columnIndex][row]);
            // Only cells that currently hold a rejected literal need replacing. Null cells never
            // do.
            if (cell is null || !rejected.Contains(cell))
            {
                continue;
            }

            if (target.IsHeld(columnIndex, row)
                || target.Buffers.FkColumn[columnIndex]
                || target.KeyColumn[columnIndex])
            {
                return null;
            }

            var demand = target.Demand(columnIndex);
            // With no enumerated domain, or no allowed value the column can hold, this row cannot
            // serve as the witness.
            if (demand.EnumDomain?.Where(candidate => !rejected.Contains(candidate))
                .Select(candidate => RunDateCoverageSource.HeldValue(demand, candidate))
                .FirstOrDefault(value => value is not null) is not { } value)
            {
                return null;
            }

            replacements.Add((columnIndex, value));
        }

        return replacements;
    }

    /// <summary>Moves every other row of the set whose timestamp lies on or after the run
    /// date to one day before it. Rows whose timestamp is held, or whose value
    /// cannot be shifted, are counted and reported.</summary>
    private static string? MoveLaterRowsBeforeTheRunDate(
        GateTarget target,
        IReadOnlyList<(int Column, object Value)> written,
        HashSet<int> witnessRows)
    {
        var firstColumn = written[0].Column;
        var rejected = 0;
        for (var row = 0; row < target.RowCount; row++)
        {
            var current = target.Buffers.Cells[firstColumn][row];
            if (current is null
                || witnessRows.Contains(row)
                || !InSet(target.Buffers.Cells, written, row)
                || !IsOnOrAfter(current, target.RunDate))
            {
                continue;
            }

            // A held timestamp, foreign-key or branch bound, must keep its value. It is counted
            // instead of moved.
            if (!target.IsHeld(firstColumn, row)
                && DayBefore(current, target.RunDate) is { } earlier)
            {
                target.Buffers.Cells[firstColumn][row] = earlier;
            }
            else
            {
                rejected++;
            }
        }

        return rejected == 0 ? null : $"{rejected} other row(s) of the set are held on or after it";
    }

    private static bool InSet(object?[][] cells, IReadOnlyList<(int Column, object Value)> written, int row)
        => written.Skip(1).All(term => SameValue(cells[term.Column][row], term.Value));

    private static bool SameValue(object? cell, object value)
    {
        // Text is compared case-insensitively. Everything else goes through Equals, so values of
        // different types, such as a DateTime and a DateOnly, never match.
        return cell is string left && value is string right
            ? string.Equals(left, right, StringComparison.OrdinalIgnoreCase)
            : Equals(cell, value);
    }

    /// <summary>Whether <paramref name="cell"/> lies on or after <paramref name="runDate"/>,
    /// comparing by date only. Text is read by its leading ISO date.</summary>
    private static bool IsOnOrAfter(object? cell, DateOnly runDate)
    {
        return cell switch
        {
            DateTime timestamp => DateOnly.FromDateTime(timestamp) >= runDate,
            DateOnly date => date >= runDate,
            string text when text.Length >= IsoDate.Length
                && DateOnly.TryParseExact(text[..IsoDate.Length], IsoDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
                => date >= runDate,
            _ => false,
        };
    }

    /// <summary>The cell's value one day before the run date, keeping its shape: a
    /// <c>DateTime</c> keeps its time of day, a <c>DateOnly</c> stays a date and text keeps
    /// everything after its date.</summary>
    private static object? DayBefore(object? cell, DateOnly runDate)
    {
        var earlier = runDate.AddDays(-1);
        return cell switch
        {
            DateTime timestamp => earlier.ToDateTime(TimeOnly.FromDateTime(timestamp)),
            DateOnly => earlier,
            string text => earlier.ToString(IsoDate, CultureInfo.InvariantCulture) + text[IsoDate.Length..],
            _ => null,
        };
    }

    private void AddGate(ProcedurePredicateState predicate, IReadOnlyList<ProcedurePredicateState> sourcePredicates)
    {
        var tableKey = IdentifierNormalizer.NormalizeForComparison(predicate.Table);
        var terms = SetTerms(predicate.LatestOf);
        var text = terms is null
            ? "an unsupported set"
            : terms.Count == 0
                ? "the whole table"
                : string.Join(" AND ", terms.Select(term => $"{term.Column} = '{term.Literal}'"));
        // The key is the normalized timestamp column plus the set's text. Statements naming the
        // same set share one gate, but terms listed in another order produce different text and so
        // a separate gate.
        var gateKey = $"{ColumnKey(predicate.Column)}|{text}";
        if (!_gatesByTable.TryGetValue(tableKey, out var gates))
        {
            // Ordinal sorted order fixes the order gates run in. Earlier gates claim the later
            // rows first, so the same input always yields the same witnesses.
            gates = new SortedDictionary<string, LatestRunGate>(StringComparer.Ordinal);
            _gatesByTable[tableKey] = gates;
        }

        if (!gates.TryGetValue(gateKey, out var gate))
        {
            gate = new LatestRunGate(predicate.Column, terms, text);
            gates[gateKey] = gate;
        }

        // Runs for every predicate that maps to this gate, so rejected literals build up across
        // all the constraint sources that share it.
        gate.AddRejected(tableKey, sourcePredicates);
    }

    /// <summary>The conjuncts of a set that is a conjunction of column-equals-literal
    /// terms: empty for the whole table, <c>null</c> for any other shape.</summary>
    private static IReadOnlyList<(string Column, string Literal)>? SetTerms(ExprState? filter)
    {
        if (filter is null)
        {
            // A missing filter means the whole table. An empty term list makes every term check
            // pass, so every row belongs to the set.
            return [];
        }

        if (filter.Op == "and")
        {
            var terms = new List<(string, string)>();
            // An "and" with no arguments also gives an empty list, which means the whole table.
            foreach (var argument in filter.Args ?? [])
            {
                if (SetTerms(argument) is not { } sub)
                {
                    return null;
                }

                terms.AddRange(sub);
            }

            return terms;
        }

        if (PredicateOperators.Normalize(filter.Op) == "="
            && filter.Args is [{ Op: "col", Column: { } column }, { Op: "lit", Literal: { } literal }])
        {
            // Only the last part of a qualified column name is kept, to match how table columns
            // are looked up.
            return [(IdentifierNormalizer.LastPart(column), literal)];
        }

        // Any other shape makes the set unsupported. Such a gate is reported by Witness and never
        // competes in WouldCompeteWithWitness.
        return null;
    }

    private static string ColumnKey(string column) => IdentifierNormalizer.NormalizeForComparison(IdentifierNormalizer.LastPart(column));

    /// <summary>The index of the column a predicate compares, matched by its normalized
    /// name, or -1 when the table does not declare it.</summary>
    private static int IndexOf(TestbedTableState table, string column)
    {
        var wanted = ColumnKey(column);
        for (var index = 0; index < table.Columns.Count; index++)
        {
            if (ColumnKey(table.Columns[index].Name) == wanted)
            {
                return index;
            }
        }

        return -1;
    }

    private sealed class LatestRunGate
    {
        public LatestRunGate(
            string column,
            IReadOnlyList<(string Column, string Literal)>? terms,
            string text)
        {
            Column = column;
            Terms = terms;
            Text = text;
            Rejected = new SortedDictionary<string, HashSet<string>>(StringComparer.Ordinal);
        }

        public string Column { get; }

        public IReadOnlyList<(string Column, string Literal)>? Terms { get; }

        public string Text { get; }

        /// <summary>The literals, by column key, that other equality tests on the table
        /// compare columns outside this gate with, matched case-insensitively.</summary>
        public SortedDictionary<string, HashSet<string>> Rejected { get; }

        /// <summary>Collects the literals of every literal-equality predicate on the same
        /// table whose column is neither the gate's timestamp column nor one of its set's
        /// columns.</summary>
        public void AddRejected(string tableKey, IReadOnlyList<ProcedurePredicateState> sourcePredicates)
        {
            // The gate's own set and timestamp columns are left out, so its own literals are never
            // rejected.
            var own = new HashSet<string>(
                (Terms ?? []).Select(term => ColumnKey(term.Column)),
                StringComparer.Ordinal);
            own.Add(ColumnKey(Column));
            foreach (var predicate in sourcePredicates)
            {
                if (!predicate.IsLiteralEqualityTest
                    || IdentifierNormalizer.NormalizeForComparison(predicate.Table) != tableKey
                    || own.Contains(ColumnKey(predicate.Column)))
                {
                    continue;
                }

                var key = ColumnKey(predicate.Column);
                if (!Rejected.TryGetValue(key, out var rejected))
                {
                    // Case-insensitive to match SameValue, which compares text the same way.
                    rejected = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    Rejected[key] = rejected;
                }

                rejected.UnionWith(predicate.LiteralValues);
            }
        }
    }

    /// <summary>One table and the buffers a witness is written into, with the run
    /// date.</summary>
    private readonly record struct GateTarget(
        TestbedTableState Table,
        int RowCount,
        GenerationBuffers Buffers,
        bool[] KeyColumn,
        DateOnly RunDate)
    {
        public ValueDemand Demand(int column)
            => ColumnDemandBuilder.Build(Table, Table.Columns[column], RowCount, Table.Seed);

        public bool IsHeld(int column, int row) => Buffers.FkBound[column][row] || Buffers.BranchBound[column][row];

        /// <summary>Sets a cell and marks it branch-bound, so a later repair or recount
        /// leaves the witness untouched.</summary>
        public void Write(int column, int row, object value)
        {
            Buffers.Cells[column][row] = value;
            // A branch-bound cell counts as held in IsHeld, so later gates skip this row and later
            // repairs or recounts leave it alone.
            Buffers.BranchBound[column][row] = true;
        }
    }
}
