using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Stage 2 of computed columns: fills a target column's generated values from its own DDL
/// derivation once every leaf that derivation reads holds one per row. A derivation is only
/// evaluated when every function it uses is known and every column it reads is a plain,
/// non-computed column of the same table.
/// </summary>
internal sealed class ComputedColumnValues
{
    public bool IsEvaluable(TestbedTableState table, ColumnState column)
    {
        ExprState? derivation = column.ComputedValue;
        // A derivation with any function the evaluability check does not know is never evaluated,
        // so the column keeps whatever values it already had.
        if (column.IsComputed is not true
            || derivation is null
            || _evaluability.FirstUnknown(derivation) is not null)
        {
            return false;
        }

        var inputs = InputsOf(column);

        // A derivation that reads no column is rejected, and so is one reading a computed peer or
        // a name the table does not declare, since such a peer's cells may not be final yet.
        return inputs.Count > 0
            && inputs.All(input =>
            {
                ColumnState? peer = table.FindColumnIgnoringQuotes(input);
                return peer is { IsComputed: not true };
            });
    }

    /// <summary>
    /// The column names a derivation reads, bare and order-preserving: a DDL table
    /// qualifier is a namespace, never a row of the target's own table.
    /// </summary>
    public static IReadOnlyList<string> InputsOf(ColumnState column)
    {
        ExprState? derivation = column.ComputedValue;

        // Duplicate reads collapse case-insensitively, so "A + a" yields one input.
        return derivation is null
            ? []
            : DerivationEvaluability.ColumnLeaves(derivation)
                .Distinct(StringComparer.OrdinalIgnoreCase).ToList();
    }

    private readonly ScalarFunctionEvaluator _evaluator
        = new(ScalarFunctionCatalog.Derivation);

    private readonly DerivationEvaluability _evaluability = new();

    /// <summary>
    /// Each read computed column's cells for every row.
    /// </summary>
    public void AddValues(
        TestbedTableState table,
        IDictionary<string, object?[]> columnsByName,
        int rowCount,
        Func<string, bool> isRead)
    {
        // Columns are filled in table order, but no derivation reading a computed column passes
        // IsEvaluable, so the order never changes a result.
        foreach (ColumnState candidate in table.ComputedColumns)
        {
            ExprState? derivation = candidate.ComputedValue;

            if (derivation is not null
                && isRead(candidate.Name)
                && IsEvaluable(table, candidate))
            {
                // Replaces any cells the column already had; a row whose evaluation fails gets
                // null rather than stopping the column.
                columnsByName[candidate.Name] =
                    Evaluate(derivation, columnsByName, rowCount);
            }
        }
    }

    private object?[] Evaluate(
        ExprState tree,
        IDictionary<string, object?[]> columnsByName,
        int rowCount)
    {
        var values = new object?[rowCount];
        var cells = new RowCells(columnsByName);

        for (var row = 0; row < rowCount; row++)
        {
            // One RowCells instance is reused across rows; moving Index is what points every leaf
            // lookup at the current row.
            cells.Index = row;
            values[row] = _evaluator
                .TryEvaluate(tree, cells, out ScalarValue result)
                    ? result.AsCell()
                    : null;
        }

        return values;
    }

    /// <summary>
    /// Resolves a derivation's column leaves against each row's finalized cells, matching
    /// on the bare name the way <see cref="DerivationEvaluability"/> writes them.
    /// </summary>
    [SuppressMessage("Style", "IDE0060",
        Justification = "Every parameter is required by the leaf-source contract.")]
    private sealed class RowCells : IScalarLeafSource
    {
        private readonly Dictionary<string, object?[]> _byBareName =
            new(StringComparer.OrdinalIgnoreCase);

        public RowCells(IEnumerable<KeyValuePair<string, object?[]>> columnsByName)
        {
            foreach ((string name, object?[] cells) in columnsByName)
            {
                // TryAdd keeps the first column whose stripped name collides, so a later qualified
                // duplicate never overrides it.
                _byBareName.TryAdd(IdentifierNormalizer.StripPart(name), cells);
            }
        }

        public int Index { get; set; }

        public bool TryParameter(string parameter, out ScalarValue value)
        {
            // Derivations read only columns, so any parameter leaf fails and its row evaluates to
            // null.
            value = ScalarValue.Null;
            return false;
        }

        public bool TryColumn(string column, out ScalarValue value)
        {
            value = ScalarValue.Null;

            // An unknown column or a cell TryOfCell cannot convert both fail the whole row's
            // evaluation.
            return _byBareName.TryGetValue(IdentifierNormalizer.StripPart(column), out object?[]? cells)
                   && ScalarValue.TryOfCell(cells[Index], out value);
        }
    }
}
