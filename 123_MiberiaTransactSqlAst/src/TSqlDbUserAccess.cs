/*
 * User access modes SINGLE_USER, RESTRICTED_USER and MULTI_USER, each valued by its corresponding
 * Keyword member.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlDbUserAccess
    {
        SingleUser = Keyword.Single_User,
        RestrictedUser = Keyword.Restricted_user,
        MultiUser = Keyword.Multi_User
    }
}
