/*
 * Calendar units in singular and plural spellings, each bound to the Keyword member with the same
 * spelling.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlDayWeekMonthYear
    {
        Day = Keyword.Day,
        Days = Keyword.Days,
        Week = Keyword.Week,
        Weeks = Keyword.Weeks,
        Month = Keyword.Month,
        Months = Keyword.Months,
        Year = Keyword.Year,
        Years = Keyword.Years
    }
}
