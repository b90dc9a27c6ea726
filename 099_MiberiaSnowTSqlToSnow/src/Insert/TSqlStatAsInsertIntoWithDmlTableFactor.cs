/*
 * Replaces an INSERT whose source is the output of a MERGE with several statements. The shared
 * insert-with-DML-factor utilities decide whether the rule applies. The rewrite first tries a
 * composable lowering built from the statement as it was before other rewrites. It falls back to
 * the injected merge-output rewriter only when that lowering is not admitted or cannot be built;
 * the fallback yields a temporary table, the merge and an insert, in that order.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Insert
{
    [Export("TSql->Snow",typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlStatAsInsertIntoWithDmlTableFactor : TSqlMultiReplaceAstDelegate<TSqlStat, ISqlStatement, TSqlToSnowContext>
    {
        private readonly ITSqlMergeOutputRewriter mergeOutput;

        [ImportingConstructor]
        public TSqlStatAsInsertIntoWithDmlTableFactor(ITSqlMergeOutputRewriter mergeOutput)
        {
            this.mergeOutput = mergeOutput;
        }

        public override PriorityLevel SCPriority => PriorityLevel.HRG;

        protected override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
        {
            var insertStatement = node.Stat as SqlInsertStatement;
            return insertStatement is not null && TSqlInsertIntoWithDmlFactorUtilities.IsApplicable(insertStatement);
        }

        protected override ISqlStatement[] NewNodes(TSqlStat node, TSqlToSnowContext ctx)
        {
            var insertStatement = (SqlInsertStatement)node.Stat;
            var mergeStatement = TSqlInsertIntoWithDmlFactorUtilities.GetMergeStatement(insertStatement);
            // With no merge to extract, the statement is returned unchanged as a one-element
            // array.
            if (mergeStatement is null)
            {
                return [node];
            }

            // The admission check reads the untransformed insert from the context, and the builder
            // receives both that insert and the current one.
            var originalInsertStatement = (ctx.OriginalNode as TSqlStat)?.Stat as SqlInsertStatement;
            if (originalInsertStatement is not null
                && TSqlMergeOutputLowerer.IsComposableAdmitted(originalInsertStatement, ctx))
            {
                var statements = TSqlMergeOutputLowerer.BuildComposableStatements(originalInsertStatement, insertStatement);
                if (statements is not null)
                {
                    return statements.Select(static statement => TSql.Stat(statement)).ToArray();
                }

                // When an admitted composable build returns null, a warning is left on the merge's
                // OUTPUT clause and the code continues to the three-statement fallback.
                TSqlMergeOutputLowerer.MarkOutputClauseUnsupported(mergeStatement, ctx, EwiProcessor);
            }

            var lowerOutPut = mergeOutput.RewriteInsertFromMergeOutput(insertStatement, mergeStatement, ctx);
            return
            [
                TSql.Stat(lowerOutPut.TemporaryTable),
                TSql.Stat(lowerOutPut.Merge),
                TSql.Stat(lowerOutPut.Insert)
            ];
        }
    }
}
