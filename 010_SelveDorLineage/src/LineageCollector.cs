/*
 * Base for lineage visitors that receive calculators, name configuration and a logger through
 * composition. When a delegate method throws, HandleException logs the node type, line, file and
 * stack trace. It then appends a shorter record, tagged with the concrete collector's type name,
 * to ctx.Exceptions and returns true.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;

namespace SelveDor.Lineage
{
	public abstract class LineageCollector<TNode, TContext> : SearchAstDelegate<TNode, TContext>
		where TNode : class, ICompound where TContext : ILineageContext
	{
		[ImportMany] protected IEnumerable<IDataLineageCalculator> Calculators { get; set; }
		[Import(AllowDefault = true)] protected IObjectNameConfiguration Configuration { get; set; }
		[Import(AllowDefault = true)] protected ILogger Logger { get; set; }

		protected override bool HandleException(IAst node, TContext ctx, string methodName, Exception exception)
		{
			var locationExists = node.GetLocation(ctx.Locator, out FullLocation location);
			// The line is -1 when the locator finds no location for the node.
			int line = locationExists ? location.Line : -1;
			var file = ctx.CurrentItem.SourceBuilder.Name;
			
			Logger?.LogError("EXCEPTION THROWN WHILE ANALYZING ITEM: {0}. LINE: {1} OF FILE: {2}. ERROR MESSAGE: {3}", node.GetType().ToString(), line, file, exception.Message);
			Logger?.LogError("Stack Trace: {0}", exception.StackTrace);

			string reportportalMessage = String.Format("EXCEPTION THROWN WHILE ANALYZING ITEM: {0}. LINE: {1}. ERROR MESSAGE: {2}", node.GetType().Name, line, exception.Message);
			// The record is added only when the context has an exception list; otherwise the error
			// reaches the logger alone.
			ctx.Exceptions?.Add(("Data lineage analysis - " + this.GetType().Name, file, reportportalMessage));

			return true;
		}
	}
}
