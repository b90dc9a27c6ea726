/*
 * Retention period units DAYS, HOURS and MINUTES, valued as Keyword members.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlRetentionPeriodEnum
    {
        Days = Keyword.Days,
        Hours = Keyword.Hours,
        Minutes = Keyword.Minutes
    }
}
