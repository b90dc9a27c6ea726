/*
 * Builds the size attribute nodes of a tablespace. CreateSizeAttributes groups four already built
 * parts. CreateAutoresize maps its second token through CreateYesNoKeywordAST. CreateInitialSize
 * pairs a size expression with a unit token; if that token is null, the size-kind keyword is null.
 */
using Zenletia.Common.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;
using Db2Keyword = Miberia.DB2.Sql.Ast.Keyword;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser
    {
        #region SizeAttributes
        protected virtual Db2SizeAttributes CreateSizeAttributes(
            Db2Autoresize autoresize, Db2InitialSize initialSize, Db2IncreaseSize increaseSize, Db2Maxsize maxsize)
        {
            return new Db2SizeAttributes(autoresize, initialSize, increaseSize, maxsize);
        }

        protected virtual Db2Autoresize CreateAutoresize(Token autoresize, Token keyword)
        {
            return new Db2Autoresize(ToAtom(autoresize, Ast.Keyword.AUTORESIZE), CreateYesNoKeywordAST(keyword));
        }

        protected virtual Db2InitialSize CreateInitialSize(Token initialsize, SqlExpr size, Token sizekind)
        {
            return new Db2InitialSize(ToAtom(initialsize, Ast.Keyword.INITIALSIZE), size, CreateSizeKindKeyword(sizekind));
        }
        #endregion SizeAttributes
    }
}
