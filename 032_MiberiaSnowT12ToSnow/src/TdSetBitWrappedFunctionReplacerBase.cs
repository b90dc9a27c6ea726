/*
 * Takes the SETBIT calls that the below-sign-bit variants refuse, those with a non-literal or
 * top-bit position, and wraps each result back into the target's signed range.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

public abstract class TdSetBitWrappedFunctionReplacerBase : TdSetBitFunctionReplacerBase
{
    protected override bool IsWidthFitApplicable(SqlFunctionExpr typing, int width)
    {
        return !IsLiteralPositionBelowSignBit(typing, width);
    }

    protected override SqlExpr FitToWidth(SqlExpr update, int width)
    {
        return WrapToWidth(update, width);
    }
}
