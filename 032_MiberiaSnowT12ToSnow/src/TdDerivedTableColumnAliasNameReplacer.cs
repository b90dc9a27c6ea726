/*
 * Replaces a derived-table column alias name with its canonical identifier when the canonicalizer
 * reports that the text needs it and the node's decoration asks for it.
 */
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export(T12ToSnowChain.TdTransformations, typeof(IExtensibleAstDelegate))]
public class TdDerivedTableColumnAliasNameReplacer
	: TdSingleReplaceAstDelegate<SqlSimpleName, SqlName> {
	protected override bool IsApplicable(SqlSimpleName node, T12ToSnowReplacerContext context)
		=> TdDerivedTableColumnAliasCanonicalizer.NeedsCanonicalization(node.Name?.Text)
			&& TdDecorations.ShouldCanonicalizeDerivedTableColumnAlias(node, context.ItemInstance);

	/// <summary>
	/// Name is dereferenced with ! here, while IsApplicable passes a null Name through ?. to
	/// NeedsCanonicalization, so that check has to reject a missing name before this runs.
	/// </summary>
	protected override SqlName NewNode(SqlSimpleName node, T12ToSnowReplacerContext ctx)
		=> Sql.SimpleName(Sql.Ident(TdDerivedTableColumnAliasCanonicalizer.Canonicalize(node.Name!.Text)));
}
