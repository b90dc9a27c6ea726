/*
 * Converts a RedShift UNPIVOT object clause into a lateral flatten over its expression, named
 * after the clause's AS name. RewritePath walks the expression recursively: it rebuilds array
 * accesses around rewritten inner expressions, and it turns member accesses and names with three
 * or more parts into key paths built by AppendLowerCaseKeys.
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
public class RSPartiqlUnpivotReplacer : SingleReplaceAstDelegate<RSUnpivotObjectClause, SqlTableFactor, RSToSnowContext>
#pragma warning restore RST0001 // Missing XML comment for publicly visible type or member
{
	protected override bool IsApplicable(RSUnpivotObjectClause node, RSToSnowContext context)
	{
		return RSDecorations.HasPartiqlUnpivotRewrite(node, context.ItemInstance);
	}

	protected override SqlTableFactor NewNode(RSUnpivotObjectClause node, RSToSnowContext ctx)
	{
		SqlExpr expression = node.Expression;
		// Prefers the expression of the original clause when the context holds one; otherwise it
		// uses the expression of the current node.
		if (ctx.OriginalNode is RSUnpivotObjectClause original)
		{
			expression = original.Expression;
		}
		return RSPartiqlPathUtils.CreateLateralFlatten(RewritePath(expression), node.AsClause.Name.GetName(NameFormat.SimpleQualified));
	}

	private static SqlExpr RewritePath(SqlExpr expression)
	{
		switch (expression)
		{
			// Only the accessed expression is rewritten, and DimsExpr is kept as it is.
			case SqlArrayAccess arrayAccess:
				return Sql.ArrayAccess(RewritePath(arrayAccess.Expr), arrayAccess.DimsExpr);
			// The owner is rewritten first and the member name is appended as a key, so a.b.c
			// nested this way becomes a path on a rewritten a.b.
			case SqlQualifiedExpression { Member: SqlSingleNameExpr memberName } qualified:
				return RSPartiqlPathUtils.AppendLowerCaseKeys(RewritePath(qualified.Owner), [memberName.GetName(NameFormat.SimpleQualified)]);
			// For s.col.k1.k2, s.col becomes the base and k1 and k2 are appended. Names with fewer
			// than three parts fall through to the default case and are returned unchanged.
			case SqlQualifiedNameExpr qualifiedName when qualifiedName.Names.Count() >= 3:
				var names = qualifiedName.Names.ToList();
				SqlQualifiedNameExpr value = Sql.QualifiedNameExpr(Sql.SingleNameExpr(names[0]), Sql.SingleNameExpr(names[1]));
				return RSPartiqlPathUtils.AppendLowerCaseKeys(value, names.Skip(2));
			default:
				return expression;
		}
	}
}
