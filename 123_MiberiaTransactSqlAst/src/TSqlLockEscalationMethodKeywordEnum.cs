/*
 * Lock escalation choices AUTO, TABLE and DISABLE, each carrying its Keyword value.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlLockEscalationMethodKeywordEnum
    {
        Auto = Keyword.Auto,
        Table = Keyword.Table,
        Disable = Keyword.Disable
    }
}
