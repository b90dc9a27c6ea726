/*
 * UNION or JOIN choice, each valued as its Keyword member.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlUnionJoin
    {
        Union = Keyword.Union,
        Join = Keyword.Join
    }
}
