/*
 * Rewrites a column reference that carries a derived picture reader format into the expression
 * built by TdNumericPictureEmitter. IsApplicable accepts only qualified or single names whose
 * format is non-empty and parses. NewNode reads and parses the format again, rebuilds the name as
 * a new node, and lets the other replacers rewrite it through ContinueReplacing. It then wraps the
 * result with fixed width kept.
 */
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow;

[Export(T12ToSnowChain.TdTransformations, typeof(IExtensibleAstDelegate))]
public class TdDerivedPictureColumnReaderReplacer
	: TdSingleReplaceAstDelegate<SqlExprName, SqlExpr> {
	public override PriorityLevel SCPriority => PriorityLevel.High;

	protected override object SelectionKey => AnyKey;

	protected override bool IsApplicable(SqlExprName node, T12ToSnowReplacerContext context) {
		if (!base.IsApplicable(node, context))
			return false;

		// Only the two name forms that UndecoratedReference can rebuild get through; any other
		// SqlExprName returns false here, so the null-forgiving use in NewNode is never reached
		// for them.
		if (node is not SqlQualifiedNameExpr and not SqlSingleNameExpr)
			return false;

		var pictureFormat = TdDecorations.GetDerivedPictureReaderFormat(node, context.ItemInstance);
		// A null or empty format returns false before Parse runs. NewNode repeats both calls with
		// the null-forgiving operator, so these two checks are its precondition.
		return pictureFormat is { Length: > 0 }
			&& TdNumericPicture.Parse(pictureFormat) is not null;
	}

	protected override SqlExpr NewNode(SqlExprName node, T12ToSnowReplacerContext ctx) {
		var reference = UndecoratedReference(node)!;
		var numericPicture = TdNumericPicture.Parse(
			TdDecorations.GetDerivedPictureReaderFormat(node, ctx.ItemInstance))!;

		// When no other replacer changes the rebuilt reference, ContinueReplacing yields null and
		// the rebuilt reference itself goes to the emitter.
		var replacedReference = ctx.ContinueReplacing<SqlExprName>(reference);

		return TdNumericPictureEmitter.Build(
			replacedReference ?? reference,
			numericPicture,
			keepFixedWidth: true);
	}

	/// <summary>
	/// A fresh node built from the same parts, not the decorated input node, is what reaches
	/// ContinueReplacing and the emitter.
	/// </summary>
	private static SqlExprName? UndecoratedReference(SqlExprName reference)
		=> reference switch {
			SqlQualifiedNameExpr qualifiedName => Sql.QualifiedNameExpr(qualifiedName.Left, qualifiedName.Right),
			SqlSingleNameExpr singleName => Sql.SingleNameExpr(singleName.Name),
			_ => null
		};
}
