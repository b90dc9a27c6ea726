/*
 * Builds a FOR period FROM ... TO ... clause bounded by two point-in-time expressions.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlForKeywordPeriodFrom ForKeywordPeriodFrom(SystemBusinessTimeKeyword systemTime, SqlExpr pointInTime1, SqlExpr pointInTime2, Comments comments = default)
    {
        // Tokens and expressions are interleaved in source order: FOR, the period keyword, FROM,
        // the first point in time, TO, then the second. Every keyword node gets the same comments,
        // and both expressions are required and passed through as given.
        return CreateForKeywordPeriodFrom(
            Instance.Keyword(AST.Keyword.For, comments),
            Instance.SystemBusinessTimeKeyword(systemTime, comments),
            Instance.Keyword(AST.Keyword.From, comments),
            pointInTime1,
            Instance.Keyword(AST.Keyword.To, comments),
            pointInTime2
        );
    }

    [ExcludeFromCodeCoverage]
    internal SqlForKeywordPeriodFrom CreateForKeywordPeriodFrom(SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword from, SqlExpr pointInTime1, SqlKeyword to, SqlExpr pointInTime2)
    {
        return new SqlForKeywordPeriodFrom(@for, systemTime, from, pointInTime1, to, pointInTime2);
    }
}
