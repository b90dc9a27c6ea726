/*
 * Turns a STRING_AGG call into LISTAGG with a WITHIN GROUP clause that orders by the first
 * argument, and attaches the StringAggOrderNotGuaranteed issue to the result. The class is
 * exported through MEF under the "Dr->Snow" contract.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.DrToSnow;

/// <summary>
/// Rewrites Druid <c>STRING_AGG(value, separator)</c> into the Snowflake
/// <c>LISTAGG(value, separator) WITHIN GROUP (ORDER BY value)</c> idiom.
/// </summary>
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
public class DrStringAggReplacer : SingleReplaceAstDelegate<
    SqlFunctionExpr, SqlExpr, DrToSnowContext>
{
    protected override object[] GetSelectionKeys() => new object[] { "STRING_AGG" };

    protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
    {
        // With no arguments, or with a first argument that yields no expression, there is nothing
        // to aggregate or order by, so the call is left as is.
        if (node.ArgumentList.Arguments.Count == 0
            || FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[0]) is not { } firstArg)
        {
            return node;
        }

        // LISTAGG accepts at most two arguments (value, separator); any
        // further arguments are dropped.
        var argumentsBuilder = node.ArgumentList.Arguments.ToBuilder();
        // For STRING_AGG(x, ',', 100) this loop removes 100, giving LISTAGG(x, ','); a
        // one-argument call keeps its single argument and has no separator.
        while (argumentsBuilder.Count > 2)
        {
            argumentsBuilder.RemoveAt(argumentsBuilder.Count - 1);
        }

        // The null-forgiving operator depends on the check above, which found an expression at
        // index 0.
        var orderByExpr = FunctionArgumentUtils.GetExpression(
            node.ArgumentList.Copy(null, ctx).Arguments[0])!;

        var orderBy = Sql.OrderBy(new SqlOrderByValue[]
        {
            Sql.OrderDirection(orderByExpr, null, null)
        });

        var funcExpr = Sql.CompositeFunction(
            Sql.SingleNameExpr("LISTAGG"),
            Sql.ArgumentList(argumentsBuilder.Build()),
            new List<ISqlPostFunction>
            {
                Sql.WithinGroup(
                    true,
                    true,
                    orderBy)
            })
        ;

        // The issue is attached to the new LISTAGG node, not to the original call.
        EwiProcessor.AddEwiDecoration(funcExpr, ctx, IssueName.StringAggOrderNotGuaranteed);

        return funcExpr;
    }
}
