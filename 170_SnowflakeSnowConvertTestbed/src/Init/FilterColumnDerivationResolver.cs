/*
 * Derives column values for tables from procedure filters that set a column equal to an expression
 * over one other column of the same row. Apply builds two indexes from the procedures once: the
 * mined predicates per column, and the columns that branches and semi/anti probes read. It then
 * walks each TABLE's columns. Stated turns a column's filters into either one derivation or a
 * refusal, and Derived writes any refusal to diagnostics. A column keeps its derivation unless
 * that derivation is proposed, and objects of other types pass through unchanged.
 */
namespace Snowflake.SnowConvert.Testbed.Init;

using Snowflake.SnowConvert.Testbed.State;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.Spec;
using Snowflake.SnowConvert.Testbed.Generation;

internal sealed class FilterColumnDerivationResolver
{
    /// <summary>
    /// When Obstacle returns a non-null text, Stated appends it to the refusal reason instead of
    /// taking the derivation.
    /// </summary>
    private readonly DerivationEvaluability _evaluability = new();
    /// <summary>
    /// Of gives each renamed expression a string key, and Stated compares these keys ordinally to
    /// tell whether routines filter on the same expression.
    /// </summary>
    private readonly DerivationExpressionKey _keys = new();

    internal IReadOnlyList<TestbedTableState> Apply(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<TestbedConstraintSourceState> procedures,
        ICollection<string> diagnostics)
    {
        // Both indexes are built once per call and shared by every table.
        var predicates = new ColumnPredicateIndex(procedures);
        var reads = new ArmReads(procedures);
        return tables
            .Select(table => IsTable(table) ? WithFilterDerivations(table, predicates, reads, diagnostics) : table)
            .ToArray();
    }

    private TestbedTableState WithFilterDerivations(
        TestbedTableState table,
        ColumnPredicateIndex predicates,
        ArmReads reads,
        ICollection<string> diagnostics)
    {
        var columns = table.Columns
            .Select(column =>
            {
                var derivation = Derived(
                    table,
                    column,
                    predicates.On(table.Object, column.Name),
                    reads,
                    diagnostics);
                return derivation is null ? column : column with { Derivation = derivation };
            })
            .ToArray();
        // Unchanged columns are passed through as the same objects, so a reference check tells
        // whether any were replaced; if none were, the original table instance is returned.
        return Enumerable.Range(0, columns.Length).Any(index => !ReferenceEquals(columns[index], table.Columns[index]))
            ? table with { Columns = columns }
            : table;
    }

    private ColumnDerivationState? Derived(
        TestbedTableState table,
        ColumnState column,
        IReadOnlyList<MinedPredicate> filters,
        ArmReads reads,
        ICollection<string> diagnostics)
    {
        // Skips columns with no column_expression filter, and columns whose derivation is non-null
        // with IsProposed false; a null or proposed derivation may still be replaced.
        if (!filters.Any(filter => IsColumnExpression(filter.Predicate))
            || column.Derivation is { IsProposed: false })
        {
            return null;
        }

        var (derivation, refusal) = Stated(table, column, filters, reads);
        // A refusal is only reported; Derived then returns null, so the column keeps whatever
        // derivation it already had.
        if (refusal is not null)
        {
            diagnostics.Add($"{table.Object}.{column.Name}: a filter equates it to an expression, but {refusal}, "
                + "so no derivation is taken from its filters.");
        }

        return derivation;
    }

    private (ColumnDerivationState? Derivation, string? Refusal) Stated(
        TestbedTableState table,
        ColumnState column,
        IReadOnlyList<MinedPredicate> filters,
        ArmReads reads)
    {
        if (Refusal(table, column, filters, reads) is { } refusal)
        {
            return (null, refusal);
        }

        // Refusal has already required every filter's Value to be non-null, which the
        // null-forgiving access relies on.
        var expressions = filters.Select(filter => OnTheRow(table, column, filter.Predicate.Value!))
            .OfType<RowExpression>()
            .ToArray();
        // Every filter must yield a row expression; a filter reading no column, another table's
        // column, two columns or the filtered column itself drops out of the OfType step and
        // lowers the count.
        if (expressions.Length < filters.Count)
        {
            return (null, "a filter reads no single other column of the same row");
        }

        // For example, B = UPPER(A) in one routine and B = LOWER(A) in another give two keys and
        // are refused, while the same expression mined twice gives one key.
        if (expressions.Select(expression => expression.Key).Distinct(StringComparer.Ordinal).Count() > 1)
        {
            return (null, "routines filter it on different expressions");
        }

        var expression = expressions[0];
        return _evaluability.Obstacle(expression.Expression, expression.FromColumn)
            is { } obstacle
            ? (null, $"its filter's expression {obstacle}")
            : (new ColumnDerivationState
            {
                FromColumn = expression.FromColumn,
                Expression = expression.Expression,
                MinedIn = filters[0].Object,
                Source = "filter"
            }, null);
    }

    private static string? Refusal(
        TestbedTableState table,
        ColumnState column,
        IReadOnlyList<MinedPredicate> filters,
        ArmReads reads)
    {
        // One filter that is not an equality against a column expression, such as B > A + 1,
        // refuses the whole column.
        if (!filters.All(filter => IsEqualToColumnExpression(filter.Predicate)))
        {
            return "a routine also tests it another way";
        }

        // Reads by branches or probes are checked before key, FK and identity status, so that
        // reason wins when both apply.
        return reads.Read(table.Object, column.Name)
            ? "a branch or a semi/anti probe reads it, so a row may need a value its filter does not compute"
            : table.IsKeyForeignKeyOrIdentity(column) ? "it is a key, FK or identity column" : null;
    }

    private sealed record RowExpression(string FromColumn, ExprState Expression, string Key);

    private RowExpression? OnTheRow(TestbedTableState table, ColumnState column, ExprState value)
    {
        // Each col leaf resolves to this table's declared column, or to null when it names another
        // table. The list pattern then needs exactly one distinct, non-null column: B = A || A
        // passes with A, while B = A || C or B = A || T2.X fails.
        if ((value is { } whole ? ColumnLeaves(whole) : [])
            .Select(leaf => DeclaredColumn(table, leaf))
            .Distinct()
            .ToList() is [{ } other]
            && IdentifierNormalizer.NormalizeForComparison(other) != IdentifierNormalizer.NormalizeForComparison(column.Name)
            && Renamed(value, other) is { } expression)
        {
            return new RowExpression(other, expression, _keys.Of(expression));
        }

        return null;
    }

    // The column (of the filtered table) a referenced name refers to, or null when the reference
    // is named for a table or alias other than it.
    private static string? DeclaredColumn(TestbedTableState table, string leaf)
    {
        var (reference, expressionColumn) = IdentifierNormalizer.SplitTableAndColumn(leaf);
        return reference.Length == 0 || IdentifierNormalizer.SameTableBySuffix(reference, table.Object)
            ? table.FindColumn(DeclaredColumnBinder.Bind(table.Columns, expressionColumn))?.Name
            : null;
    }

    private static ExprState? Renamed(ExprState node, string column)
    {
        // Every col node is rewritten to the declared name, so differently spelled or qualified
        // references give one key; a null Args stays null.
        return node.Op is "col"
            ? node with { Column = column }
            : node with { Args = node.Args?.Select(arg => Renamed(arg, column)).ToArray() };
    }

    private static IEnumerable<string> ColumnLeaves(ExprState? node)
    {
        // A col node with no Column falls through to its Args.
        return node is null ? [] : node is { Op: "col", Column: { } column }
            ? [column]
            : node.Args is null ? [] : node.Args.SelectMany(ColumnLeaves);
    }

    private static bool IsColumnExpression(ProcedurePredicateState predicate)
    {
        return string.Equals(predicate.ValueKind, "column_expression", StringComparison.Ordinal);
    }

    private static bool IsEqualToColumnExpression(ProcedurePredicateState predicate)
    {
        return IsColumnExpression(predicate)
            && predicate.Value is not null
            && PredicateOperators.Normalize(predicate.Operator) is "=" or "==";
    }

    private static bool IsTable(TestbedTableState table)
    {
        return string.Equals(table.ObjectType, "TABLE", StringComparison.OrdinalIgnoreCase);
    }

    // The columns a branch or the build of a semi/anti join probes on each table: reading one
    // with a NULL value is the only way to tell its two true arms apart.
    private sealed class ArmReads
    {
        private readonly ILookup<string, string> _tablesByColumn;

        public ArmReads(IReadOnlyList<TestbedConstraintSourceState> procedures)
        {
            // Maps each normalized column name to the tables that read it; an unqualified read
            // carries an empty table name.
            _tablesByColumn = procedures
                .SelectMany(procedure => BranchReads(procedure).Concat(ProbeReads(procedure)))
                .ToLookup(read => IdentifierNormalizer.NormalizeForComparison(read.Column), read => read.Table,
                    StringComparer.Ordinal);
        }

        public bool Read(string table, string column)
        {
            // An unqualified read matches any table, so it counts against every table that has a
            // column of that name.
            return _tablesByColumn[IdentifierNormalizer.NormalizeForComparison(column)]
                .Any(reader => reader.Length == 0 || IdentifierNormalizer.SameTableBySuffix(reader, table));
        }

        private static IEnumerable<(string Table, string Column)> BranchReads(TestbedConstraintSourceState procedure)
        {
            return procedure.Branches.SelectMany(
                branch => branch.Columns.Select(read => (read.Table, read.Column))
                    .Concat(ColumnLeaves(branch.Predicate).Select(IdentifierNormalizer.SplitTableAndColumn)));
        }

        private static IEnumerable<(string Table, string Column)> ProbeReads(TestbedConstraintSourceState procedure)
        {
            return procedure.SemiAntiJoins.SelectMany(probe =>
            {
                // Null table slots are dropped, and each probe column is counted as read on every
                // remaining table.
                IReadOnlyList<string> tables = new[] { probe.Table, probe.ChildTable, probe.ParentTable }
                    .OfType<string>()
                    .ToArray();
                return probe.Columns.Concat(probe.ChildColumns ?? []).Concat(probe.ParentColumns ?? [])
                    .SelectMany(column => tables.Select(table => (table, column)));
            });
        }
    }
}
