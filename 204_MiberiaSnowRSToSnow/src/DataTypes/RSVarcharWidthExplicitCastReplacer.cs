/*
 * Does the same as RSVarcharWidthCastSpecificationReplacer, but for the explicit-cast node. The
 * width comes from DataType, and the operand comes from Expr. Both methods classify using the
 * context's original cast when there is one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow.DataTypes;

/// <summary>
/// The explicit-cast form of <see cref="RSVarcharWidthCastSpecificationReplacer"/>.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSVarcharWidthExplicitCastReplacer : SingleReplaceAstDelegate<SqlExplicitCast, SqlExpr, RSToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override bool IsApplicable(SqlExplicitCast node, RSToSnowContext context)
    {
        // Using the original cast means an operand rewritten earlier does not change whether a cut
        // applies.
        var original = context.OriginalNode as SqlExplicitCast ?? node;

        return TryGetCut(original, context, out _, out _);
    }

    protected override SqlExpr NewNode(SqlExplicitCast node, RSToSnowContext ctx)
    {
        var original = ctx.OriginalNode as SqlExplicitCast ?? node;
        // The result is ignored because IsApplicable has already accepted the same original node.
        TryGetCut(original, ctx, out var kind, out var width);
        var cut = RSVarcharWidthCutBuilder.CreateCut(kind, node.Expr, width);
        // The copy keeps the cast's data type, so the cut value is still cast to the declared
        // VARCHAR width.
        var copy = node.Copy(cut, null, ctx);

        if (RSVarcharWidthCutBuilder.MayDifferForNonAscii(kind))
        {
            EwiProcessor.AddEwiDecoration(copy, ctx, IssueName.RS_RST_8008_VARCHAR_WIDTH_CUT_OUTSIDE_ASCII, CommentPos.Right);
        }

        return copy;
    }

    private static bool TryGetCut(SqlExplicitCast node, RSToSnowContext ctx, out RSVarcharWidthCutKind kind, out int width)
    {
        kind = RSVarcharWidthCutKind.None;

        // TryGetWidth sets width on every path, so width is defined here even when no width is
        // found.
        if (RSVarcharWidthCutBuilder.TryGetWidth(node.DataType, out width))
        {
            kind = RSVarcharWidthCutBuilder.Classify(node.Expr, width, ctx);
        }

        // None means no positive declared width, a NULL operand, or a literal whose UTF-8 byte
        // count fits the width.
        return kind != RSVarcharWidthCutKind.None;
    }
}
