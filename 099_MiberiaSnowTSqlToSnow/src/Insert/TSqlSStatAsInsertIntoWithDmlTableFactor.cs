/*
 * Two handlers lower MERGE ... OUTPUT patterns at the TSqlsStat level using an injected
 * ITSqlMergeOutputRewriter. One handles an INSERT whose source
 * TSqlInsertIntoWithDmlFactorUtilities can resolve to a merge statement. It first tries
 * TSqlMergeOutputLowerer's composable lowering, judged on the original node. Otherwise it falls
 * back to the rewriter, which yields a temporary table, the merge and an insert as three
 * statements. The other handles a MERGE with legacy positional OUTPUT INTO and emits the same
 * three-statement shape.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using System.Linq;
using Transact = Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Insert
{
    [Export(typeof(ITSqlsStatHandler))]
    public class TSqlSStatAsInsertIntoWithDmlTableFactor : TSqlsStatHandler
    {
        /// <summary>
        /// Supplied through the importing constructor; the second handler in this file takes the
        /// same rewriter contract.
        /// </summary>
        private readonly ITSqlMergeOutputRewriter mergeOutput;

        [ImportingConstructor]
        public TSqlSStatAsInsertIntoWithDmlTableFactor(ITSqlMergeOutputRewriter mergeOutput)
        {
            this.mergeOutput = mergeOutput;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
        {
            return node.Statement is SqlInsertStatement insert &&
                TSqlInsertIntoWithDmlFactorUtilities.IsApplicable(insert);
        }

        public override bool ReplaceNode(TSqlsStat node, TSqlToSnowContext ctx, out ITSqlsStatement[] result)
        {
            var insert = (SqlInsertStatement)node.Statement;
            // Without an extractable merge, the statement is returned as it is, and false reports
            // that nothing was replaced.
            if (TSqlInsertIntoWithDmlFactorUtilities.GetMergeStatement(insert) is not { } merge)
            {
                result = [node];
                return false;
            }

            // Admission is judged on the original insert from ctx.OriginalNode. If that node is
            // missing or not an insert, the composable path is skipped and the rewriter fallback
            // runs directly.
            if (ctx.OriginalNode is TSqlsStat originalNode &&
                originalNode.Statement is SqlInsertStatement originalInsert &&
                TSqlMergeOutputLowerer.IsComposableAdmitted(originalInsert, ctx))
            {
                // The composable result is used only if every statement in it is an
                // IScriptTopLevelElement, because each one becomes its own TSqls statement with
                // null termination. For example, three such elements give three statements.
                if (TSqlMergeOutputLowerer.BuildComposableStatements(originalInsert, insert) is { } composable &&
                    composable.All(statement => statement is IScriptTopLevelElement))
                {
                    result = [.. composable.OfType<IScriptTopLevelElement>()
                        .Select(statement => TSqls.Stat(statement, null))];
                    return true;
                }

                // Reached when the insert was admitted but the composable build returned null or
                // included a statement that is not top level. The merge's OUTPUT clause is marked
                // unsupported, and the rewriter fallback below still runs.
                TSqlMergeOutputLowerer.MarkOutputClauseUnsupported(merge, ctx, ewiProcessor);
            }

            var rewrite = mergeOutput.RewriteInsertFromMergeOutput(insert, merge, ctx);
            // A typed null, so none of the three statements gets a terminator. They are emitted in
            // the order temporary table, merge, insert.
            var termination = (TSqlsStatementTermination)null;

            result =
            [
                TSqls.Stat(rewrite.TemporaryTable, termination),
                TSqls.Stat(rewrite.Merge, termination),
                TSqls.Stat(rewrite.Insert, termination),
            ];
            return true;
        }
    }

    [Export(typeof(ITSqlsStatHandler))]
    public class TSqlSStatAsMergeOutputIntoTableVariable : TSqlsStatHandler
    {
        private readonly ITSqlMergeOutputRewriter mergeOutput;

        [ImportingConstructor]
        public TSqlSStatAsMergeOutputIntoTableVariable(ITSqlMergeOutputRewriter mergeOutput)
        {
            this.mergeOutput = mergeOutput;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
        {
            // Only merges whose OUTPUT INTO the lowerer classifies as legacy positional are taken.
            // NewNodes relies on this and casts without checking again.
            return node.Statement is TSqlMergeStatement merge &&
                TSqlMergeOutputLowerer.IsLegacyPositionalOutputInto(merge, context);
        }

        protected override ITSqlsStatement[] NewNodes(TSqlsStat node, TSqlToSnowContext ctx)
        {
            var merge = (TSqlMergeStatement)node.Statement;
            // Unlike the insert handler above, there is no composable attempt here; the rewriter's
            // result is always split into three statements.
            var rewrite = mergeOutput.RewriteMergeOutputInto(merge, ctx);

            var termination = (TSqlsStatementTermination)null;
            return
            [
                TSqls.Stat(rewrite.TemporaryTable, termination),
                TSqls.Stat(rewrite.Merge, termination),
                TSqls.Stat(rewrite.Insert, termination),
            ];
        }
    }
}
