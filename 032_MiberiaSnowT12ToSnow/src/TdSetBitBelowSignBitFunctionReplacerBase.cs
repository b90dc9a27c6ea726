/*
 * Handles SETBIT calls whose position is an integer literal below the target's sign bit. There the
 * bit update stays within the type's range, so the result is returned unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

public abstract class TdSetBitBelowSignBitFunctionReplacerBase : TdSetBitFunctionReplacerBase
{
    protected override bool IsWidthFitApplicable(SqlFunctionExpr typing, int width)
    {
        return IsLiteralPositionBelowSignBit(typing, width);
    }

    protected override SqlExpr FitToWidth(SqlExpr update, int width)
    {
        return update;
    }
}
