/*
 * Builds a SqlIdentityColumnOption: an Identity keyword carrying the comments, followed by an
 * optional parenthesized expression. The public method wraps that expression with Option.New
 * before the internal creator calls the constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlIdentityColumnOption IdentityColumnOption(SqlParenthesizedExpr expr = null, Comments comments = default) => CreateIdentityColumnOption(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Identity, comments), Option.New<SqlParenthesizedExpr>(expr));

        [ExcludeFromCodeCoverage]
        internal SqlIdentityColumnOption CreateIdentityColumnOption(SqlKeyword identity, Option<SqlParenthesizedExpr> expr)
            => new SqlIdentityColumnOption(identity, expr);
    }
}
