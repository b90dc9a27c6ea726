/*
 * Builds tablespace mode nodes: a large-or-regular keyword, or a system-or-user keyword followed
 * by TEMPORARY. The first token goes through the typed keyword factories, so a null token yields a
 * null inner keyword.
 */
using Miberia.DB2.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser
    {
        protected virtual Db2LargeOrRegularMode CreateLargeOrRegularMode(Token keyword)
        {
            return new Db2LargeOrRegularMode(CreateLargeRegularKeyword(keyword));
        }

        protected virtual Db2SystemUserTemporary CreateSystemUserTemporary(Token keyword, Token temporary)
        {
            return new Db2SystemUserTemporary(CreateSystemUserKeyword(keyword), ToAtom(temporary, Keyword.Temporary));
        }
    }
}
