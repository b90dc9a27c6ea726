/*
 * MUST_CHANGE or UNLOCK option, each valued as its Keyword member.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlMustChangeUnlockEnum
    {
        Must_change = Keyword.Must_change,
        Unlock = Keyword.Unlock
    }
}
