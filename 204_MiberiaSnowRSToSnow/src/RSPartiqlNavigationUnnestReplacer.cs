/*
 * Turns a FROM-clause table reference that is marked for a PartiQL unpivot rewrite into a lateral
 * flatten. The flatten runs over a navigation path built from the reference's dotted name and is
 * given the reference's correlation name.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow;

#pragma warning disable RST0001 // Missing XML comment for publicly visible type or member
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSPartiqlNavigationUnnestReplacer
	: SingleReplaceAstDelegate<SqlTableOrQueryFactor, SqlTableFactor, RSToSnowContext>
#pragma warning restore RST0001 // Missing XML comment for publicly visible type or member
{
	protected override bool IsApplicable(SqlTableOrQueryFactor node, RSToSnowContext context)
	{
		return RSDecorations.HasPartiqlUnpivotRewrite(node, context.ItemInstance);
	}

	protected override SqlTableFactor NewNode(SqlTableOrQueryFactor node, RSToSnowContext ctx)
	{
		// Reads the names from the context's OriginalNode when that is a table factor, and
		// otherwise falls back to the current node.
		SqlTableOrQueryFactor original = ctx.OriginalNode as SqlTableOrQueryFactor ?? node;
		var names = original.TableOrQuery.Names.ToList();
		// At least two names are required. For t.col.k1, names is [t, col, k1], which gives t.col
		// as the base with k1 appended through AppendLowerCaseKeys.
		SqlQualifiedNameExpr value = Sql.QualifiedNameExpr(Sql.SingleNameExpr(names[0]), Sql.SingleNameExpr(names[1]));
		SqlExpr path = RSPartiqlPathUtils.AppendLowerCaseKeys(value, names.Skip(2));
		// A reference without a correlation name passes an empty string instead.
		return RSPartiqlPathUtils.CreateLateralFlatten(path, RSTableReference.GetCorrelationName(original) ?? string.Empty);
	}
}
