/*
 * FILE or FILEGROUP target, valued identically to the matching Keyword members.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlFileFilegroup
    {
        File = Keyword.File,
        Filegroup = Keyword.Filegroup
    }
}
