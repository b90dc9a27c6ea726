/*
 * Substitutes a single-name reference with the inlined picture projection operand that its
 * decoration records, then passes that operand on to the other replacers.
 */
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export(T12ToSnowChain.TdTransformations, typeof(IExtensibleAstDelegate))]
public class TdPictureProjectionReferenceReplacer
	: TdSingleReplaceAstDelegate<SqlSingleNameExpr, SqlExpr> {
	public override PriorityLevel SCPriority => PriorityLevel.High;

	protected override object SelectionKey => AnyKey;

	protected override bool IsApplicable(SqlSingleNameExpr node, T12ToSnowReplacerContext context)
		=> base.IsApplicable(node, context)
		&& TdDecorations.GetInlinedPictureProjectionOperand(node, context.ItemInstance) != null;

	protected override SqlExpr NewNode(SqlSingleNameExpr node, T12ToSnowReplacerContext ctx) {
		var replacement = TdDecorations.GetInlinedPictureProjectionOperand(node, ctx.ItemInstance)!;
		// A null result means no other replacer changed the operand, so the operand itself is
		// returned.
		var replacedProjection = ctx.ContinueReplacing<SqlExpr>(replacement);
		return replacedProjection ?? replacement;
	}
}
