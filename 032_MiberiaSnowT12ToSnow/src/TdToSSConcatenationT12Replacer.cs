/*
 * Performs the same dynamic-SQL concatenation rewrite as TdToSSConcatenationReplacer, but for
 * TdConcatenation nodes. It applies only when Snow-script migration is on and the direct parent is
 * a TdAssignmentStat or SqlExecuteBodyExpr. There is no IsInsideCallSysExecSql decoration check,
 * so nesting deeper below such a parent does not qualify.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
	[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
	public class TdToSSConcatenationT12Replacer : TdSingleReplaceAstDelegate<TdConcatenation, SqlExpr, T12ToSnowReplacerContext>
	{
		public override PriorityLevel SCPriority => PriorityLevel.Medium;

		private readonly ConcatenationUtils ConcatenationUtils;

		[ImportingConstructor]
		public TdToSSConcatenationT12Replacer([Import(AllowDefault = true)] ConcatenationUtils concatenationUtils)
		{
			ConcatenationUtils = concatenationUtils;
		}

		protected override bool IsApplicable(TdConcatenation node, T12ToSnowReplacerContext context)
		{

            return context.ShouldMigrateToSnowScript && (context.Parent is TdAssignmentStat || context.Parent is SqlExecuteBodyExpr);
		}

		protected override bool ReplaceNode(TdConcatenation node, T12ToSnowReplacerContext ctx, out SqlExpr result)
		{
            // If the dynamic SQL analyzer asks to skip the embedded transform, the node is
            // returned unchanged, and this is the only false result.
            if (Common.Delegates.DynamicSqlAnalysis.DynamicSqlAnalyzerCoverage
                .ShouldSkipLegacyEmbeddedTransform(node, ctx))
            {
                result = node;
                return false;
            }

			var value = ConcatenationUtils.TransformConcatenation(node, ctx, out bool isConcatSuccessfull);
			Snow.T12ToSnow.ConcatenationUtils.KeepRewrittenDynamicSql(node, value, isConcatSuccessfull, ctx);

			// A null transform result falls back to the original node while still reporting true.
			result = value ?? node;
			return true;
		}
	}
}
