using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// Exposes one source row's cell to the scalar evaluator under its column name, compared as
/// normalized identifiers; parameters never resolve.
internal sealed class RowCellSource : IScalarLeafSource
{
    /// <summary>
    /// Set once in the constructor; every lookup reads the same cell.
    /// </summary>
    private object? _cell;
    private readonly string _fromColumn;

    public RowCellSource(string fromColumn, object? cell)
    {
        _cell = cell;
        // Normalized once here so each lookup compares normalized names with plain string
        // equality.
        _fromColumn = IdentifierNormalizer.NormalizeForComparison(fromColumn);
    }

    public bool TryParameter(string parameter, out ScalarValue value)
    {
        value = ScalarValue.Null;
        return false;
    }

    public bool TryColumn(string column, out ScalarValue value)
    {
        value = ScalarValue.Null;
        // A name match still fails when the cell cannot be converted to a scalar value, leaving
        // value as Null.
        return IdentifierNormalizer.NormalizeForComparison(column) == _fromColumn &&
               ScalarValue.TryOfCell(_cell, out value);
    }
}
