/*
 * Kinds of spreadsheet cell value: text, number, boolean, date and date-time.
 */
namespace Snowflake.SnowConvert.Testbed.Emit;

internal enum ExcelCellKind
{
    Text = 0,
    Number = 1,
    Boolean = 2,
    Date = 3,
    Datetime = 4,
}
