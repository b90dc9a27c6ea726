/*
 * Exported as a T12->SqlSnow delegate, it turns SETBIT with a literal 0 bit into BITAND(target,
 * BITNOT(mask)) wrapped to width. It is used when the position is non-literal or is the top bit.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdSetBitZeroWrappedFunctionReplacer : TdSetBitWrappedFunctionReplacerBase
{
    protected override bool IsValueApplicable(SqlFunctionExpr typing, T12ToSnowReplacerContext context)
    {
        return IsClearValue(typing);
    }

    protected override SqlExpr BuildBitUpdate(SqlFunctionExpr node, SqlExpr target, SqlExpr mask)
    {
        return ClearBitExpression(target, mask);
    }
}
