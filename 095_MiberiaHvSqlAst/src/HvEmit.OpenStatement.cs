/*
 * Builds an OPEN cursor statement: OPEN, the cursor name, FOR, a query or expression and an
 * optional USING part. OPEN is an ANSI keyword from SqlEmit, while FOR here is a dialect keyword
 * from Instance.Keyword, because CreateOpenStatement takes a SqlKeyword and an HvKeyword. Both
 * keywords get the same comments.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvOpenStatement OpenStatement(SqlName cursorName, HvQueryOrExpression queryOrExpr, SqlUsing? @using = null, Comments comments = default)
        {
            return CreateOpenStatement
            (
                open: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Open, comments),
                cursorName: cursorName,
                @for: Instance.Keyword(Ast.Keyword.For, comments),
                queryOrExpr: queryOrExpr,
                @using: Option.New(@using)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvOpenStatement CreateOpenStatement(SqlKeyword open, SqlName cursorName, HvKeyword @for, HvQueryOrExpression queryOrExpr, Option<SqlUsing> @using)
        {
            return new HvOpenStatement
            (
                open: open,
                cursorName: cursorName,
                @for: @for,
                queryOrExpr: queryOrExpr,
                @using: @using
            );
        }
    }
}
