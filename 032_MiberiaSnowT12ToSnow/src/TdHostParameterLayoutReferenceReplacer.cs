/*
 * Turns a host parameter whose identifier is a single name listed among the script layout field
 * names into a reference qualified by SRC.
 */
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export(T12ToSnowChain.TdTransformations, typeof(IExtensibleAstDelegate))]
public class TdHostParameterLayoutReferenceReplacer
	: TdSingleReplaceAstDelegate<SqlHostParameterName, SqlExprName> {
	protected override void BeforeChildren(SqlHostParameterName node, T12ToSnowReplacerContext ctx)
		=> ctx.Visitor.SkipChildren(false);

	protected override bool IsApplicable(SqlHostParameterName node, T12ToSnowReplacerContext context) {
		if (node.Identifier is not SqlSingleNameExpr layoutFieldName)
			return false;

		// When ScriptLayoutFieldNames is null, no host parameter is rewritten. Matching uses the
		// normalized name.
		return context.ScriptLayoutFieldNames is not null
			&& context.ScriptLayoutFieldNames.Contains(layoutFieldName.GetName(NameFormat.Normalized));
	}

	/// <summary>
	/// The cast holds because IsApplicable accepts only SqlSingleNameExpr identifiers, and the
	/// identifier node is reused as is. Example: a host parameter with identifier CustId, where
	/// CustId is a layout field, becomes SRC.CustId.
	/// </summary>
	protected override SqlExprName NewNode(SqlHostParameterName node, T12ToSnowReplacerContext ctx)
		=> Sql.QualifiedNameExpr(
            Sql.SingleNameExpr("SRC"),
            (SqlSingleNameExpr)node.Identifier);
}
