/*
 * RAISERROR options LOG, NOWAIT and SETERROR, each valued as its Keyword member.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlRaiserrorOption
    {
        Log = Keyword.Log,
        Nowait = Keyword.Nowait,
        Seterror = Keyword.Seterror
    }
}
