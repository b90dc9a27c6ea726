namespace Snowflake.SnowConvert.Testbed.Generation;

using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// A baseline table whose data was frozen, as read from its refreshed CSV: the state
/// entry, the physical columns in CSV header order, and each record as an ordered
/// value list. Values retain their exact CSV text so validation can neither normalize
/// nor rewrite frozen data.
/// </summary>
internal sealed record FrozenTableData(
    TestbedTableState Table,
    IReadOnlyList<string> Header,
    IReadOnlyList<IReadOnlyList<string?>> Rows,
    IReadOnlyDictionary<string, object?[]> RawColumns)
{
    /// <summary>The frozen row count.</summary>
    public int RowCount => Rows.Count;

    /// <summary>The frozen values of each physical column, in <see cref="TestbedTableState.Columns"/> order.</summary>
    public object?[][] ColumnCells()
    {
        // Throws if RawColumns lacks a column, which ReadAsync prevents by failing on any missing
        // recorded column.
        return Table.Columns.Select(column => RawColumns[column.Name]).ToArray();
    }

    /// <summary>The frozen table as binding/branch-provenance-free <see cref="TableData"/>.</summary>
    public TableData AsTableData()
    {
        // Binding and branch-provenance arguments are null because frozen rows carry neither; the
        // rows are passed through as their CSV text.
        return new TableData(
            IdentifierNormalizer.StripQualifiedName(Table.Object),
            Header,
            Rows,
            null,
            Table.ArtifactsPath,
            null,
            null)
        {
            Object = Table.Object,
            WrittenByEtl = Table.WrittenByEtl,
            IsEtlLoadTarget = Table.IsEtlLoadTarget,
            UtcOffsetColumns = UtcOffsetCells.ColumnFlags(Header, Table.Columns)
        };
    }
}
