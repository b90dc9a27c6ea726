/*
 * Marks a SELECT body under a FOR XML clause as a flat-variant document, but only when
 * TSqlForXmlFlatVariantMatcher recognizes the shape and can classify the rendering of every
 * column. The shared helper supplies the applicability check, the body cast and the type resolver
 * used by both matcher calls.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class TSqlForXmlFlatVariantPreprocess : BaseSearchAstDelegate<TSqlForClause, TSqlPreProcessContext>
	{
		protected override bool IsApplicable(TSqlForClause node, TSqlPreProcessContext ctx)
		{
			return TSqlForXmlPreprocessHelper.IsApplicable(node, ctx);
		}

		protected override void EnterNodeLogic(TSqlForClause node, TSqlPreProcessContext ctx)
		{
			TSqlSelectBody body = TSqlForXmlPreprocessHelper.GetSelectBody(ctx);
			// One resolver, backed by the context's TypeSolver and SymbolResolver, types
			// expressions for both the shape match and the rendering read.
			System.Func<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlType?> typeOf =
				TSqlForXmlPreprocessHelper.CreateTypeResolver(ctx);
			if (!TSqlForXmlFlatVariantMatcher.IsFlatVariantDocument(node, body, ctx.GetParents(), typeOf, out string root))
			{
				return;
			}

			string renderings = TSqlForXmlFlatVariantMatcher.TryReadRenderings(body, typeOf);
			if (renderings is null)
			{
				// The document shape was recognized but a column's rendering could not be
				// classified.
				return;
			}

			// Decorations are written only after both checks pass. The root decoration is added
			// only when the matcher returned a non-empty root name.
			TSqlDecorations.SetForXmlFlatVariant(body, ctx.ItemInstance);
			TSqlDecorations.SetForXmlValueRenderings(body, ctx.ItemInstance, renderings);
			if (!string.IsNullOrEmpty(root))
			{
				TSqlDecorations.SetForXmlFlatVariantRoot(body, ctx.ItemInstance, root);
			}
		}
	}
}
