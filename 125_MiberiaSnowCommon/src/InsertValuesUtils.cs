/*
 * Decides whether an inserted value expression needs the SELECT form, by searching it for a call
 * to a function the UDF manager reports as one of its helpers.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

public static class InsertValuesUtils
{
    /// <summary>
    /// Recurses through both binary operands, every element of a parenthesized list and cast
    /// operands; a call's own arguments are not searched, and with no udfManager the result is
    /// always false. E.g. 1 + HELPER(x) is true when HELPER is a known helper.
    /// </summary>
    public static bool ShouldInsertWithSelectClause(SqlExpr expr, UdfManager? udfManager = null)
    {
        if (expr is SqlFunctionExpr funcExpr
            && udfManager != null
            && udfManager.IsSnowConvertUdfHelper(funcExpr.GetFunctionName()))
        {
            return true;
        }

        if (expr is SqlBinaryOperation binaryOperation)
        {
            return ShouldInsertWithSelectClause(binaryOperation.Left, udfManager) ||
                   ShouldInsertWithSelectClause(binaryOperation.Right, udfManager);
        }

        if (expr is SqlParenthesizedExpr sqlParenthesizedExpr)
        {
            foreach (var parenthesizedExpr in sqlParenthesizedExpr.Expr)
            {
                if (ShouldInsertWithSelectClause(parenthesizedExpr, udfManager))
                {
                    return true;
                }
            }
        }

        if (expr is SqlExplicitCast sqlCast)
        {
            return ShouldInsertWithSelectClause(sqlCast.Expr, udfManager);
        }

        return false;
    }
}
