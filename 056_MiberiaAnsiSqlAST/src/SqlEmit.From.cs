/*
 * Builds a USING expression node by creating the USING keyword with the given comments and pairing
 * it with the required expression in the internal creator.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlUsingExpression UsingExpression(SqlExpr expr, Comments comments = default)
    {
        return CreateUsingExpression(Instance.Keyword(AST.Keyword.Using, comments), expr);
    }

    [ExcludeFromCodeCoverage]
    internal SqlUsingExpression CreateUsingExpression(SqlKeyword @using, SqlExpr expr)
    {
        return new SqlUsingExpression(@using, expr);
    }
}
