/*
 * Replaces SCALAR_IN_ARRAY(value, array) with ARRAY_CONTAINS(value::VARIANT, array), and leaves
 * the call unchanged when its shape does not fit. The class is exported through MEF under the
 * "Dr->Snow" contract.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.DrToSnow;

/// <summary>
/// Rewrites Druid <c>SCALAR_IN_ARRAY(value, array)</c> to Snowflake's
/// <c>ARRAY_CONTAINS(value::VARIANT, array)</c>. The first argument is cast
/// to <c>::VARIANT</c>; the second argument is forwarded unchanged.
/// </summary>
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
public class DrScalarInArrayReplacer : SingleReplaceAstDelegate<
    SqlFunctionExpr, SqlExpr, DrToSnowContext>
{
    protected override object[] GetSelectionKeys() => new object[] { "SCALAR_IN_ARRAY" };

    protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
    {
        // Every check must pass: there must be exactly two arguments, and each must yield an
        // expression. Otherwise the original node is returned as is.
        if (node.ArgumentList.Arguments.Count != 2
            || FunctionArgumentUtils.GetArgumentAt(node, 0) is not { } firstArg
            || FunctionArgumentUtils.GetExpression(firstArg) is not { } value
            || FunctionArgumentUtils.GetArgumentAt(node, 1) is not { } secondArg
            || FunctionArgumentUtils.GetExpression(secondArg) is not { } arrayValue)
        {
            return node;
        }

        // For SCALAR_IN_ARRAY(id, tags) the result is ARRAY_CONTAINS(id::VARIANT, tags); only the
        // value is cast, and the array expression is reused as given.
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("ARRAY_CONTAINS"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.ExplicitCast(value, Sql.VariantType())),
                Sql.Argument(arrayValue)
            }));
    }
}
