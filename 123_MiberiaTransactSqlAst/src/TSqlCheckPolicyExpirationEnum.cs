/*
 * CHECK_POLICY or CHECK_EXPIRATION option, each valued as its Keyword member.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlCheckPolicyExpirationEnum
    {
        Check_policy = Keyword.Check_policy,
        Check_expiration = Keyword.Check_expiration
    }
}
