/*
 * Rewrites a two-argument SAFE_DIVIDE call into a division whose denominator passes through
 * NULLIF(denom, 0), so a zero denominator gives NULL. The class is exported through MEF under the
 * "Dr->Snow" contract as an IExtensibleAstDelegate.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.DrToSnow;

/// <summary>
/// Rewrites Druid <c>SAFE_DIVIDE(num, denom)</c> into the standard
/// <c>num / NULLIF(denom, 0)</c> Snowflake expression. Any non-binary call
/// shape is left untouched.
/// </summary>
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
public class DrSafeDivideReplacer : SingleReplaceAstDelegate<
    SqlFunctionExpr, SqlExpr, DrToSnowContext>
{
    protected override object SelectionKey => "SAFE_DIVIDE";

    /// <summary>
    /// Calls with any other argument count are not rewritten.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, DrToSnowContext context) =>
        node.ArgumentList.Arguments.Count == 2;

    protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
    {
        var numerator = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[0]);
        var denominator = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[1]);
        // If either argument has no expression, the original call is kept unchanged.
        if (numerator is null || denominator is null)
        {
            return node;
        }

        // Only a calculation numerator is parenthesized, to keep precedence: SAFE_DIVIDE(a + b, c)
        // becomes (a + b) / NULLIF(c, 0), not a + b / NULLIF(c, 0).
        var replacement = Sql.Div(
            DrSqlHelper.Parenthesize(numerator),
            Sql.FunctionExpr(
                Sql.SingleNameExpr("NULLIF"),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(denominator),
                    Sql.Argument(Sql.SignedNumericLiteral((Miberia.AnsiSql.AST.SqlLiteral)0))
                })))
        ;

        return replacement;
    }
}
