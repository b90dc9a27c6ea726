/*
 * Builds a FOR period BETWEEN clause. It consists of FOR, the period keyword node built from the
 * enum, BETWEEN, an optional ASYMMETRIC or SYMMETRIC keyword, and then a single required
 * expression. All tokens share the given comments.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlForKeywordPeriodBetween ForKeywordPeriodBetween(SystemBusinessTimeKeyword systemTime, SqlExpr expression, AsymmetricSymmetricKeyword? keyword = null, Comments comments = default)
    {
        // A null keyword argument yields an empty Option; otherwise Instance builds the keyword
        // node, which converts to the Option. For example, passing no keyword gives FOR, the
        // period keyword, BETWEEN and the expression.
        return CreateForKeywordPeriodBetween(
            Instance.Keyword(AST.Keyword.For, comments),
            Instance.SystemBusinessTimeKeyword(systemTime, comments),
            Instance.Keyword(AST.Keyword.Between, comments),
            keyword is null ? Option<SqlAsymmetricSymmetricKeyword>.Empty : Instance.AsymmetricSymmetricKeyword(keyword.Value, comments),
            expression
        );
    }

    [ExcludeFromCodeCoverage]
    internal SqlForKeywordPeriodBetween CreateForKeywordPeriodBetween(SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword between, Option<SqlAsymmetricSymmetricKeyword> keyword, SqlExpr expression)
    {
        return new SqlForKeywordPeriodBetween(@for, systemTime, between, keyword, expression);
    }
}
