/*
 * Maps STRPOS(haystack, needle) to POSITION(needle, haystack) by swapping the two arguments. The
 * class is exported through MEF under the "Dr->Snow" contract.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.DrToSnow;

/// <summary>
/// Rewrites Druid <c>STRPOS(haystack, needle)</c> into Snowflake's
/// <c>POSITION(needle, haystack)</c>. The argument order is reversed because
/// Snowflake's <c>POSITION(pattern, haystack)</c> expects the haystack second.
/// </summary>
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
public class DrStrposReplacer : SingleReplaceAstDelegate<
    SqlFunctionExpr, SqlExpr, DrToSnowContext>
{
    protected override object[] GetSelectionKeys() => new object[] { "STRPOS" };

    protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
    {
        // Exactly two arguments that both yield expressions are required; any other shape returns
        // the original node untouched, so no partial rewrite happens.
        if (node.ArgumentList.Arguments.Count != 2
            || FunctionArgumentUtils.GetArgumentAt(node, 0) is not { } firstArg
            || FunctionArgumentUtils.GetExpression(firstArg) is not { } haystack
            || FunctionArgumentUtils.GetArgumentAt(node, 1) is not { } secondArg
            || FunctionArgumentUtils.GetExpression(secondArg) is not { } needle)
        {
            return node;
        }

        // The needle goes first, so STRPOS(name, 'ab') becomes POSITION('ab', name); keeping the
        // original order would search the wrong string.
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("POSITION"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(needle),
                Sql.Argument(haystack)
            }));
    }
}
