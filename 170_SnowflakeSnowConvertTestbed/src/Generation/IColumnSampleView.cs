/*
 * Read-only view of generated column values. It gives samples for one column, witness rows across
 * several columns, the row that holds one value, and a column's extent in numeric or chronological
 * order.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Generation;

internal interface IColumnSampleView
{
    IReadOnlyList<string> Samples(string table, string column);

    IReadOnlyList<WitnessRow> Witnesses(string table, IReadOnlyList<string> columns);

    WitnessRow Find(string table, string column, string value);

    ColumnExtent Extent(string table, string column, ColumnExtentOrder order);
}
