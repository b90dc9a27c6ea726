/*
 * Exported as a T12->SqlSnow delegate, it handles SETBIT whose bit is a non-literal integer
 * expression and whose position is non-literal or the top bit. It emits a CASE that sets the bit
 * on 1 and clears it on 0, then wraps the CASE result into the target's signed range.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdSetBitValueExpressionWrappedFunctionReplacer : TdSetBitWrappedFunctionReplacerBase
{
    protected override bool IsValueApplicable(SqlFunctionExpr typing, T12ToSnowReplacerContext context)
    {
        return IsValueExpression(typing, context);
    }

    protected override SqlExpr BuildBitUpdate(SqlFunctionExpr node, SqlExpr target, SqlExpr mask)
    {
        return SetOrClearBitExpression(
            FunctionArgumentUtils.GetArgumentAt(node, ValueIndex).GetExpression(),
            target,
            mask);
    }
}
