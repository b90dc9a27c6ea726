/*
 * Builds a FOR period AS OF clause around a required point-in-time expression.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlForKeywordPeriodAs ForKeywordPeriodAs(SystemBusinessTimeKeyword systemTime, SqlExpr pointInTime, Comments comments = default)
    {
        // The FOR keyword, the period keyword node built from the SystemBusinessTimeKeyword enum,
        // the Aas keyword and the OF keyword all share the given comments. They are passed in
        // source order, followed by the expression.
        return CreateForKeywordPeriodAs(
            Instance.Keyword(AST.Keyword.For, comments),
            Instance.SystemBusinessTimeKeyword(systemTime, comments),
            Instance.Keyword(AST.Keyword.Aas, comments),
            Instance.Keyword(AST.Keyword.Of, comments),
            pointInTime
        );
    }

    [ExcludeFromCodeCoverage]
    internal SqlForKeywordPeriodAs CreateForKeywordPeriodAs(SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword aas, SqlKeyword of, SqlExpr pointInTime)
    {
        return new SqlForKeywordPeriodAs(@for, systemTime, aas, of, pointInTime);
    }
}
