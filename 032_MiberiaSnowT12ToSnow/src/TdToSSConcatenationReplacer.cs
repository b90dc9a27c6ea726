/*
 * Rewrites an SqlConcatenation used as dynamic SQL when Snow-script migration is on. The node
 * qualifies if its parent is a TdAssignmentStat or SqlExecuteBodyExpr, or if it carries the
 * IsInsideCallSysExecSql decoration. ConcatenationUtils builds the replacement, and the
 * replacement together with its success flag is passed to KeepRewrittenDynamicSql.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
	[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
	public class TdToSSConcatenationReplacer : TdSingleReplaceAstDelegate<SqlConcatenation, SqlExpr, T12ToSnowReplacerContext>
	{
		public override PriorityLevel SCPriority => PriorityLevel.Medium;

		private readonly ConcatenationUtils ConcatenationUtils;

		[ImportingConstructor]
		public TdToSSConcatenationReplacer([Import(AllowDefault = true)] ConcatenationUtils concatenationUtils)
		{
			ConcatenationUtils = concatenationUtils;
		}

		protected override bool IsApplicable(SqlConcatenation node, T12ToSnowReplacerContext context)
		{
            // Either the direct parent or the decoration is enough, so a concatenation nested
            // deeper inside such a call still qualifies through its decoration.
            var isParentAssignmentStatOrSqlExecute = context.Parent is TdAssignmentStat || context.Parent is SqlExecuteBodyExpr;
            var isInsideCallSysExecSql = Decorations.GetDecorationIsInsideCallSysExecSql(node, context.ItemInstance);
            return context.ShouldMigrateToSnowScript && (isParentAssignmentStatOrSqlExecute || isInsideCallSysExecSql);
		}

		protected override bool ReplaceNode(SqlConcatenation node, T12ToSnowReplacerContext ctx, out SqlExpr result)
		{
            // When ShouldSkipLegacyEmbeddedTransform returns true, the node stays as it is; this
            // is the only path that returns false.
            if (Common.Delegates.DynamicSqlAnalysis.DynamicSqlAnalyzerCoverage
                .ShouldSkipLegacyEmbeddedTransform(node, ctx))
            {
                result = node;
                return false;
            }

			var value = ConcatenationUtils.TransformConcatenation(node, ctx, out bool isConcatSuccessfull);
			Snow.T12ToSnow.ConcatenationUtils.KeepRewrittenDynamicSql(node, value, isConcatSuccessfull, ctx);

			// A null transform result keeps the original node, yet true is still returned.
			result = value ?? node;
			return true;
		}
	}
}
