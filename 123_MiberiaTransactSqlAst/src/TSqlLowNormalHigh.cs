/*
 * Three-level LOW, NORMAL, HIGH scale, valued by the matching Keyword members.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlLowNormalHigh
    {
        Low = Keyword.Low,
        Normal = Keyword.Normal,
        High = Keyword.High
    }
}
