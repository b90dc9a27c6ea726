/*
 * ADD or DROP choice, each valued as its Keyword member.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlAddDropKeywordEnum
    {
        Add = Keyword.Add,
        Drop = Keyword.Drop
    }
}
