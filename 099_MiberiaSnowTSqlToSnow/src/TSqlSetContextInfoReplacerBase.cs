using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
	/// <summary>
	/// Shared gate for <c>SET CONTEXT_INFO</c> conversions. CONTEXT_INFO is session-scoped, so
	/// it only carries meaning when the caller session equals the target session: safe contexts
	/// are direct caller SQL execution and plain Snow procedures/scripts that migrate and run
	/// with the caller's session (no <c>EXECUTE AS</c> clause or <c>EXECUTE AS CALLER</c>).
	/// Handlers take the whole statement so they may return an expression rewrite or a lossless
	/// session-carrier statement.
	/// </summary>
	public abstract class TSqlSetContextInfoReplacerBase : BaseTopLevelReplaceAstDelegate<TSqlSimpleSetStatement, SqlStat, TSqlToSnowContext>
	{
		/// <inheritdoc/>
		public override PriorityLevel SCPriority => PriorityLevel.Lowest;

		/// <inheritdoc/>
		protected override void BeforeChildren(TSqlSimpleSetStatement node, TSqlToSnowContext ctx)
		{
			// Children are always visited, even when this statement is later replaced.
			ctx.Visitor.SkipChildren(false);
		}

		/// <inheritdoc/>
		protected sealed override bool IsApplicable(TSqlSimpleSetStatement node, TSqlToSnowContext context)
			=> TSqlSimpleSetStatementUtils.IsOption(node, "CONTEXT_INFO")
				&& RunsWithCallerSession(context)
				&& IsConvertibleValue(node.Argument, context);

		/// <summary>Returns true when the statement's own SET... argument has a usable native form.</summary>
		protected abstract bool IsConvertibleValue(SqlExpr argument, TSqlToSnowContext context);

		/// <summary>
		/// Direct caller SQL always qualifies. Plain procedure/function/script contexts qualify
		/// when they migrate and run without an EXECUTE AS switch, so the callee session equals
		/// the caller session. CLR or explicitly non-migrated objects do not qualify.
		/// </summary>
		private static bool RunsWithCallerSession(TSqlToSnowContext context)
		{
			// Dynamic SQL and embedded procedural blocks are rejected first, because the session
			// they run in is not known at conversion time.
			if (context.IsInsideDynamicSqlBlock || context.IsEmbeddedInProceduralBlock)
			{
				return false;
			}

			// Statements outside any procedural object run in the caller's own session.
			if (!context.IsInsideProceduralObject)
			{
				return true;
			}

			// Only procedures that are not functions, migrate to Snow script, and have no EXECUTE
			// AS clause or EXECUTE AS CALLER qualify.
			return context is { IsInsideProcedure: true, IsInsideFunction: false }
				&& context.ShouldMigrateToSnowScript
				&& (!context.ProcedureHasExecuteAsClause || context.ProcedureExecutedAsCaller);
		}
	}
}
