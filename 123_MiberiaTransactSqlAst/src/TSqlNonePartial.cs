/*
 * NONE or PARTIAL choice, each numerically identical to its Keyword member.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlNonePartial
    {
        None = Keyword.None,
        Partial = Keyword.Partial
    }
}
