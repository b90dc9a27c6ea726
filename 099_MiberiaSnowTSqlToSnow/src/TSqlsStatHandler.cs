/*
 * Base class for handlers that work on TSqlsStat nodes and produce ITSqlsStatement arrays as
 * replacements. Unlike the TSqlStat handler base, IsApplicable here is virtual with a default, and
 * a default SCPriority is exposed.
 */
using System;

using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates.DynamicSqlAnalysis;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.TSqlToSnow
{
	public abstract class TSqlsStatHandler : ITSqlsStatHandler
	{
		[Import]
		protected IEwiProcessor ewiProcessor;
		protected static SqlEmit Sql { get => SqlEmit.Instance; }
		protected static TSqlEmit TSql { get => TSqlEmit.Instance; }
		protected static SfEmit Sf { get => SfEmit.Instance; }
		protected static TSqlsEmit TSqls { get => TSqlsEmit.Instance; }

		public virtual PriorityLevel SCPriority => PriorityLevel.Default;

		/// <summary>
		/// By default every node is accepted, so a subclass that does not override this applies to
		/// all TSqlsStat nodes.
		/// </summary>
		public virtual bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
		{
			return true;
		}

		/// <summary>
		/// A null from NewNodes gives an empty array and false; any non-null array gives true.
		/// </summary>
		public virtual bool ReplaceNode(TSqlsStat node, TSqlToSnowContext ctx, out ITSqlsStatement[] result)
		{
			var results = NewNodes(node, ctx);
			result = results ?? Array.Empty<ITSqlsStatement>();
			return results != null;
		}

		protected virtual ITSqlsStatement[] NewNodes(TSqlsStat node, TSqlToSnowContext ctx) => null;

		public virtual void BeforeChildren(TSqlsStat node, TSqlToSnowContext context)
		{
		}

		public virtual void AfterChildren(TSqlsStat node, TSqlToSnowContext context)
		{
		}

		public virtual void EnterNode(TSqlsStat node, TSqlToSnowContext context)
		{
		}

		public virtual void ExitNode(TSqlsStat node, TSqlToSnowContext context)
		{
		}

		public virtual bool AutoPreserveComment { get; set; } = true;
	}
}
