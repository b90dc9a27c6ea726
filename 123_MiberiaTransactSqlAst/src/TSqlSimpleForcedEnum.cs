/*
 * SIMPLE or FORCED choice, each valued as its Keyword member.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlSimpleForcedEnum
    {
        Simple = Keyword.Simple,
        Forced = Keyword.Forced
    }
}
