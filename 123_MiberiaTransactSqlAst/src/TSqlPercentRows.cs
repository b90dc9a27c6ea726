/*
 * PERCENT or ROWS unit, each equal to its Keyword member.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlPercentRows
    {
        Percent = Keyword.Percent,
        Rows = Keyword.Rows
    }
}
