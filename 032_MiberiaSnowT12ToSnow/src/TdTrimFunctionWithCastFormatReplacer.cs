/*
 * Rewrites a TRIM whose source is a CAST to a numeric format into LPAD(operand, padLength, 0). The
 * pad length is read from a decoration on the node, and when that length is 0 the node is left as
 * it is.
 */
namespace Miberia.Snow.T12ToSnow;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]

/// <summary>
/// Handles TRIM functions with CAST expressions containing numeric formats (PadLength arguments).
/// </summary>
public class TdTrimFunctionWithCastFormatReplacer : TdSingleReplaceAstDelegate<SqlTrimFunction, SqlExpr, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(SqlTrimFunction node, T12ToSnowReplacerContext context)
    {
        if (node.Operands.Source is not SqlCastSpecification cast)
        {
            return false;
        }

        return CastSpecificationUtils.IsTargetNumericFormat(cast.Target);
    }

    /// <summary>
    /// A positive pad length means the node will be replaced, so the visitor skips its children.
    /// </summary>
    protected override void EnterNode(SqlTrimFunction node, T12ToSnowReplacerContext ctx)
    {
        int padLength = TdDecorations.GetDecorationLPadLengthArgument(node, ctx.ItemInstance);
        if (padLength > 0)
        {
            ctx.Visitor.SkipChildren();
        }
    }

    protected override bool ReplaceNode(SqlTrimFunction node, T12ToSnowReplacerContext ctx, out SqlExpr result)
    {
        int padLength = TdDecorations.GetDecorationLPadLengthArgument(node, ctx.ItemInstance);
        // Only a length of exactly 0 leaves the node unchanged and reports no replacement.
        if (padLength == 0)
        {
            result = node;
            return false;
        }
        // The cast is taken from the context's original node, and its inner operand becomes the
        // padded value; for example, a pad length of 5 yields LPAD(operand, 5, 0).
        var cast = (SqlCastSpecification)((SqlTrimFunction)ctx.OriginalNode).Operands.Source;
        var castOperand = CastSpecificationUtils.ObtainCastOperandExpr(cast);

        var args = new List<SqlArgumentBase> {
                Sql.Argument(castOperand),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(padLength))),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(0)))
            };

        result = Sql.FunctionExpr(
            Sql.SingleNameExpr("LPAD"), Sql.ArgumentList(args)
        );
        return true;
    }
}
