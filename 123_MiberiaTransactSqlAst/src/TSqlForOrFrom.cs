/*
 * FOR or FROM choice, each valued as the matching Keyword member.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlForOrFrom
    {
        For = Keyword.For,
        From = Keyword.From
    }
}
