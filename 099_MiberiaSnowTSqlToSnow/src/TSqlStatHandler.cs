/*
 * Base class for handlers that turn one TSqlStat node into zero or more SqlStat nodes. A subclass
 * decides whether it applies in IsApplicable and supplies replacements by overriding NewNodes. The
 * traversal hooks do nothing by default, so a subclass overrides only the ones it needs.
 */
using System;

using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates.DynamicSqlAnalysis;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
	public abstract class TSqlStatHandler : ITSqlStatHandler
	{
		[Import]
		protected IEwiProcessor ewiProcessor;
		public abstract bool IsApplicable(TSqlStat node, TSqlToSnowContext context);
		protected static SqlEmit Sql { get => SqlEmit.Instance; }
		protected static TSqlEmit TSql { get => TSqlEmit.Instance; }
		protected static SfEmit Sf { get => SfEmit.Instance; }

		/// <summary>
		/// When NewNodes returns null there is no replacement: result becomes an empty array rather
		/// than null, and the method returns false. Any non-null array, even an empty one, returns
		/// true.
		/// </summary>
		public virtual bool ReplaceNode(TSqlStat node, TSqlToSnowContext ctx, out SqlStat[] result)
		{
			var results = NewNodes(node, ctx);
			result = results ?? Array.Empty<SqlStat>();
			return results != null;
		}

		protected virtual SqlStat[] NewNodes(TSqlStat node, TSqlToSnowContext ctx) => null;

		public virtual void BeforeChildren(TSqlStat node, TSqlToSnowContext context)
		{
		}

		public virtual void AfterChildren(TSqlStat node, TSqlToSnowContext context)
		{
		}

		public virtual void EnterNode(TSqlStat node, TSqlToSnowContext context)
		{
		}

		public virtual void ExitNode(TSqlStat node, TSqlToSnowContext context)
		{
		}

		public virtual bool AutoPreserveComment { get; set; } = true;
	}
}
