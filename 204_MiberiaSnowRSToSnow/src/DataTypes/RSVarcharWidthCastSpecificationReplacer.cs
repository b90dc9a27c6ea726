/*
 * Wraps the operand of CAST(x AS VARCHAR(n)) in a cut from RSVarcharWidthCutBuilder when x may not
 * fit in n. IsApplicable and NewNode both run TryGetCut on the context's original cast, or on the
 * node itself if there is none. The cut is built around the current node's operand. Cuts whose
 * kind may differ outside ASCII get an RS_RST_8008 EWI on the right.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow.DataTypes;

/// <summary>
/// Cuts the operand of <c>CAST(&lt;operand&gt; AS VARCHAR(n))</c> to the declared width when the operand
/// may not fit in it, using <see cref="RSVarcharWidthCutBuilder"/>.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSVarcharWidthCastSpecificationReplacer : SingleReplaceAstDelegate<SqlCastSpecification, SqlExpr, RSToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override bool IsApplicable(SqlCastSpecification node, RSToSnowContext context)
    {
        // Reading the original node keeps the decision tied to the source cast even if the operand
        // has since been replaced.
        var original = context.OriginalNode as SqlCastSpecification ?? node;

        // The current node must still hold a first-form operand, because NewNode reads Value1 from
        // it.
        return node.CastOperand.Operand.HasValue1 && TryGetCut(original, context, out _, out _);
    }

    protected override SqlExpr NewNode(SqlCastSpecification node, RSToSnowContext ctx)
    {
        var original = ctx.OriginalNode as SqlCastSpecification ?? node;
        // The result is not checked because IsApplicable already returned true for the same
        // original node.
        TryGetCut(original, ctx, out var kind, out var width);
        var cut = RSVarcharWidthCutBuilder.CreateCut(kind, node.CastOperand.Operand.Value1, width);
        // Only the operand changes; the cast target stays, so the cut value is still cast to
        // VARCHAR(n).
        var copy = node.Copy(Sql.CastOperand(cut), null, ctx);

        if (RSVarcharWidthCutBuilder.MayDifferForNonAscii(kind))
        {
            EwiProcessor.AddEwiDecoration(copy, ctx, IssueName.RS_RST_8008_VARCHAR_WIDTH_CUT_OUTSIDE_ASCII, CommentPos.Right);
        }

        return copy;
    }

    private static bool TryGetCut(SqlCastSpecification node, RSToSnowContext ctx, out RSVarcharWidthCutKind kind, out int width)
    {
        kind = RSVarcharWidthCutKind.None;
        width = 0;

        if (node.CastOperand.Operand.HasValue1
            && node.Target is SqlCastTargetType target
            && RSVarcharWidthCutBuilder.TryGetWidth(target.TypeTarget, out width))
        {
            kind = RSVarcharWidthCutBuilder.Classify(node.CastOperand.Operand.Value1, width, ctx);
        }

        // Kind stays None when there is no usable width, when the operand is NULL, or when a
        // literal fits, for example 'abc' in VARCHAR(5).
        return kind != RSVarcharWidthCutKind.None;
    }
}
