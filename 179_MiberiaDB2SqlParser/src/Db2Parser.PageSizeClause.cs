/*
 * Builds the PAGESIZE clause from its keyword token, the size expression and a unit token; a null
 * unit token gives a null size-kind keyword.
 */
using Zenletia.Parsers.Coco;
using Miberia.DB2.Sql.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Db2Keyword = Miberia.DB2.Sql.Ast.Keyword;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser
    {
        #region PageSizeClause
        protected virtual Db2PageSizeClause CreatePageSizeClause(Token pagesize, SqlExpr expr, Token sizeKind)
        {
            return new Db2PageSizeClause(ToAtom(pagesize, Ast.Keyword.PAGESIZE), expr, CreateSizeKindKeyword(sizeKind));
        }
        #endregion PageSizeClause
    }
}
