/*
 * Sends each TSqlStat node to the first imported ITSqlStatHandler that says it applies, then
 * passes the traversal hooks, the replacement and the comment-preservation flag on to that
 * handler. IsApplicable must run first for a node, because it stores the chosen handler in the
 * local context that every later hook reads. The class is exported under two contract names, so
 * both conversion paths use the same handler list.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow
{
	[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
	[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
	public class TSqlStatReplacer : TSqlMultiReplaceAstDelegate<TSqlStat, SqlStat, TSqlToSnowContext, TSqlStatReplacerContext>
	{
		/// <summary>
		/// Handlers are kept in the order the import supplies them, and that order decides which
		/// handler wins when several apply.
		/// </summary>
		private readonly List<ITSqlStatHandler> StatsHandler;

		public override bool AutoPreserveComments(TSqlStatReplacerContext localCtx) => localCtx.HandlerFound.AutoPreserveComment;

		public override PriorityLevel SCPriority => PriorityLevel.SemiFinal;

		[ImportingConstructor]
		public TSqlStatReplacer([ImportMany] IEnumerable<ITSqlStatHandler> statsHandler)
		{
			this.StatsHandler = statsHandler.ToList();
		}

		protected override void BeforeChildren(TSqlStat node, TSqlToSnowContext ctx, ref TSqlStatReplacerContext localCtx)
		{
			localCtx.HandlerFound.BeforeChildren(node, ctx);
		}

		protected override void AfterChildren(TSqlStat node, TSqlToSnowContext ctx, ref TSqlStatReplacerContext localCtx)
		{
			localCtx.HandlerFound.AfterChildren(node, ctx);
		}

		protected override void EnterNode(TSqlStat node, TSqlToSnowContext ctx, ref TSqlStatReplacerContext localCtx)
		{
			localCtx.HandlerFound.EnterNode(node, ctx);
		}

		protected override bool IsApplicable(TSqlStat node, TSqlToSnowContext context, out TSqlStatReplacerContext localCtx)
		{
			localCtx = default;
			// FirstOrDefault stops at the first match, so handlers after it are never asked; if
			// none applies, HandlerFound stays null and the method returns false.
			localCtx.HandlerFound = this.StatsHandler.FirstOrDefault(handler => handler.IsApplicable(node, context));
			return (localCtx.HandlerFound != null);
		}

		protected override bool ReplaceNode(TSqlStat node, TSqlToSnowContext ctx, ref TSqlStatReplacerContext localCtx, out SqlStat[] result)
		{
			return localCtx.HandlerFound.ReplaceNode(node, ctx, out result);
		}

		protected override void ExitNode(TSqlStat node, TSqlToSnowContext ctx, ref TSqlStatReplacerContext localCtx)
		{
			localCtx.HandlerFound.ExitNode(node, ctx);
		}
	}
}
