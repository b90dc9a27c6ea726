/*
 * Replaces a named parameter whose name is an expression name with a placeholder identifier
 * wrapping that name, and marks the placeholder with the TdNamedParameter issue.
 */
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export(T12ToSnowChain.TdTransformations, typeof(IExtensibleAstDelegate))]
public class TdNamedParameterReplacer
	: TdSingleReplaceAstDelegate<TdNamedParameter, SqlExpr> {
	protected override bool IsApplicable(TdNamedParameter node, T12ToSnowReplacerContext context)
		=> base.IsApplicable(node, context)
		&& node.Name is SqlExprName;

	protected override SqlExpr NewNode(TdNamedParameter node, T12ToSnowReplacerContext ctx) {
		var name = ((SqlExprName)node.Name!).GetName(NameFormat.Normalized);
		// The normalized name is wrapped in angle-percent markers. Example: a parameter named p1
		// becomes the single name <%p1%>.
		var placeholder = Sql.SingleNameExpr(Sql.Ident($"<%{name}%>"));

		// The issue goes on the placeholder because that node replaces the parameter in the tree.
		EwiProcessor.AddEwiDecoration(placeholder, ctx, IssueName.TdNamedParameter);

		return placeholder;
	}
}
