/*
 * Order used to measure a column's extent: numeric or chronological.
 */
namespace Snowflake.SnowConvert.Testbed.Generation;

internal enum ColumnExtentOrder
{
    Numeric = 0,
    Chronological = 1,
}
