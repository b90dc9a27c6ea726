using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.OraToSnow.Functions;

public static class OraUnistrFunctionReplacer
{
    public static bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
    {
        // The name is compared case-insensitively, and there must be exactly one argument, which
        // must be a plain literal.
        if (node.Name is SqlExprName { } name 
            && "unistr".Equals(name.GetName(), StringComparison.OrdinalIgnoreCase)
            && node.ArgumentList.Arguments.Count == 1
            && node.ArgumentList.Arguments.First is SqlArgument { Expr: SqlLiteralExpr})
        {
            return true;
        }

        return false;
    }

    public static SqlFunctionExpr Replace(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        // sample 'ABC\00e1D'
        var value = ((node.ArgumentList.Arguments.First as SqlArgument).Expr as SqlLiteralExpr).Literal.Text.Trim('\'')
            .Replace("\\", "\\u");
        
        return SqlEmit.Instance.FunctionExpr(
            name:SqlEmit.Instance.SingleNameExpr("TO_VARCHAR"),
            argumentList: SqlEmit.Instance.ArgumentList(
                new List<SqlArgumentBase>
                {
                    SqlEmit.Instance.Argument(SqlEmit.Instance.LiteralExpr(value))
                }));
    }
}
