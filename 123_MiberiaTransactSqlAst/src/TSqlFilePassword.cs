/*
 * FILE or PASSWORD choice, each numerically equal to its Keyword member.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlFilePassword
    {
        File = Keyword.File,
        Password = Keyword.Password
    }
}
