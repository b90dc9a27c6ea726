/*
 * RECOVERY, NORECOVERY or PARTIAL choice, each taking its Keyword value.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlRecoveryNorecoveryPartial
    {
        Recovery = Keyword.Recovery,
        Norecovery = Keyword.Norecovery,
        Partial = Keyword.Partial
    }
}
