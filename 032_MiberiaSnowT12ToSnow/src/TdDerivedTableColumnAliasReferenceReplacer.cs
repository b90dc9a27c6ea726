/*
 * Rewrites single-name references to derived-table column aliases into their canonical form, under
 * the same two conditions the alias name replacer uses.
 */
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export(T12ToSnowChain.TdTransformations, typeof(IExtensibleAstDelegate))]
public class TdDerivedTableColumnAliasReferenceReplacer
	: TdSingleReplaceAstDelegate<SqlSingleNameExpr, SqlExprName> {
	protected override bool IsApplicable(SqlSingleNameExpr node, T12ToSnowReplacerContext context)
		=> TdDerivedTableColumnAliasCanonicalizer.NeedsCanonicalization(node.Name?.Text)
			&& TdDecorations.ShouldCanonicalizeDerivedTableColumnAlias(node, context.ItemInstance);

	/// <summary>
	/// The same Canonicalize call as the alias name replacer is used, so an alias and every
	/// reference to it end up with identical text.
	/// </summary>
	protected override SqlExprName NewNode(SqlSingleNameExpr node, T12ToSnowReplacerContext ctx)
		=> Sql.SingleNameExpr(Sql.Ident(TdDerivedTableColumnAliasCanonicalizer.Canonicalize(node.Name!.Text)));
}
