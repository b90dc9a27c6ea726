/*
 * Builds an interval value expression by pairing a required primary expression with an interval
 * qualifier.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlValueExpressionInterval ValueExpressionInterval(SqlExpr valueExpressionPrimary, SqlIntervalQualifier intervalQualifier = null)
    {
        // When no qualifier is given, a default one is taken from Instance.IntervalQualifier().
        return CreateValueExpressionInterval(valueExpressionPrimary, intervalQualifier ?? Instance.IntervalQualifier());
    }

    [ExcludeFromCodeCoverage]
    internal SqlValueExpressionInterval CreateValueExpressionInterval(SqlExpr valueExpressionPrimary, SqlIntervalQualifier intervalQualifier)
    {
        return new SqlValueExpressionInterval(valueExpressionPrimary, intervalQualifier);
    }
}
