/*
 * Builds the USING STOGROUP clause: USING is tagged with the ANSI keyword, STOGROUP with the DB2
 * one, and the parsed group name is kept as given.
 */
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Db2Keyword = Miberia.DB2.Sql.Ast.Keyword;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser
    {
        protected virtual Db2StorageGroup CreateStorageGroup(Token @using, Token stogroup, SqlName name)
        {
            return new Db2StorageGroup(ToAtom(@using, Keyword.Using), ToAtom(stogroup, Ast.Keyword.STOGROUP), name);
        }
    }
}
