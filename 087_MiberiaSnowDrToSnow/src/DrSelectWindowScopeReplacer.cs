/*
 * Keeps the context's stack of window clauses in step with SELECT nesting. Each select pushes its
 * body's window clause before its children are visited and pops it afterwards, so nested code sees
 * the innermost enclosing clause. The node itself is returned unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.DrToSnow
{
	[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
	public class DrSelectWindowScopeReplacer : SingleReplaceAstDelegate<SqlSelect, SqlSelect, DrToSnowContext>
	{
		protected override void BeforeChildren(SqlSelect node, DrToSnowContext ctx)
		{
			ctx.WindowClauses.Push(node.SelectBody.WindowsClause);
			base.BeforeChildren(node, ctx);
		}

		protected override void AfterChildren(SqlSelect node, DrToSnowContext ctx)
		{
			ctx.WindowClauses.Pop();
			base.AfterChildren(node, ctx);
		}

		protected override SqlSelect NewNode(SqlSelect node, DrToSnowContext ctx)
		{
			return node;
		}
	}
}
