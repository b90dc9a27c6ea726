/*
 * Rewrites the bitwise NOT operator into a call to Snowflake's BITNOT function for the source
 * dialects named in the exports.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.AnsiToSnow;

/// <summary>
/// Replaces BitwiseNot node for SnowFlake node
/// </summary>
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class SqlBitwiseNotReplacer : SingleReplaceAstDelegate<SqlBitwiseNot, SqlFunctionExpr, ToSnowContext>
{
    /// <summary>
    /// Public and static, so it can be called without an instance. It wraps the operand as the
    /// single argument, so ~flags becomes BITNOT(flags).
    /// </summary>
    public static SqlFunctionExpr BuildBitNot(SqlExpr operand)
    {
        var funcName = Sql.SingleNameExpr((SqlIdent)"BITNOT");
        var funcArgs = new List<SqlArgumentBase>(1) { Sql.Argument(operand) };
        return Sql.FunctionExpr(funcName, Sql.ArgumentList(funcArgs));
    }

    protected override SqlFunctionExpr NewNode(SqlBitwiseNot node, ToSnowContext ctx)
    {
        // Only the operand is carried over, and the result is a plain function expression.
        return BuildBitNot(node.Expr);
    }
}
