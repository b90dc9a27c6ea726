/*
 * Exported as a T12->SqlSnow delegate, it turns a SETBIT that sets a bit into BITOR(target, mask),
 * wrapped to width. Setting is given by literal 1 or an omitted argument, and the position is
 * non-literal or the top bit.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdSetBitOneWrappedFunctionReplacer : TdSetBitWrappedFunctionReplacerBase
{
    protected override bool IsValueApplicable(SqlFunctionExpr typing, T12ToSnowReplacerContext context)
    {
        return IsSetValue(typing);
    }

    protected override SqlExpr BuildBitUpdate(SqlFunctionExpr node, SqlExpr target, SqlExpr mask)
    {
        return SetBitExpression(target, mask);
    }
}
