/*
 * Marks dynamic SQL executions during the analysis pass without changing the tree. Entering an
 * applicable node flags its expression body and the source root, and opens a per-execution scope
 * in the analysis context. Exiting moves the findings the context collected for that node onto the
 * node as decorations. The Snow replacer reads these decorations later: it checks the root flag
 * before applying and uses the others to choose its diagnostics.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks.DynamicSqlAnalysis;

namespace Miberia.Snow.Common.Delegates.DynamicSqlAnalysis
{
    /// <summary>
    /// Exported only under the analysis contract, unlike the replacer's per-dialect contracts.
    /// </summary>
    [Export("DynamicSqlAnalysisContract", typeof(IExtensibleAstDelegate))]
    public class DynamicSqlExprMarker :
        SingleReplaceAstDelegate<ISqlDynamicSqlExecution, ISqlDynamicSqlExecution, DynamicSqlAnalysisContext>
    {
        protected override bool IsApplicable(ISqlDynamicSqlExecution node, DynamicSqlAnalysisContext context)
        {
            // Nodes without a dynamic SQL expression are skipped, since EnterNode decorates that
            // expression.
            if (node.GetDynamicSqlExpression() == null)
            {
                return false;
            }

            // For Oracle, only the EXECUTE IMMEDIATE start form of an execute statement is analyzed.
            if (context.SourceLanguage == SourceLanguage.Oracle &&
                node is SqlExecute execute &&
                execute.ExecuteStart is not SqlExecuteImmediate)
            {
                return false;
            }

            return true;
        }

        protected override void EnterNode(ISqlDynamicSqlExecution node, DynamicSqlAnalysisContext ctx)
        {
            // Record that the analyzer reached this node's expression body.
            Decorations.SetIsDynamicSqlExpression(node.GetDynamicSqlExpression(), ctx.ItemInstance);
            ctx.EnterDynamicSqlExecution(node);

            // Mark the source root so the replacer can tell that the analysis ran for it.
            var container = ctx.CurrentItem.SourceBuilder?.Origin?.Root;
            if (container != null)
            {
                Decorations.SetWasAnalyzedForDynamicSql(container, ctx.ItemInstance);
            }
        }

        protected override void ExitNode(ISqlDynamicSqlExecution node, DynamicSqlAnalysisContext ctx)
        {
            // Copy this node's recovery findings from the context into node decorations.
            if (ctx.TakeDynamicSqlTextNotRecovered())
            {
                Decorations.SetDynamicSqlTextNotRecovered(node, ctx.ItemInstance);
            }
            if (ctx.TakeDynamicSqlCommentOnly())
            {
                Decorations.SetDynamicSqlResolvesToCommentOnly(node, ctx.ItemInstance);
            }
            // A null result leaves the node undecorated, and the replacer then emits no
            // untranslated-assignment EWI for it.
            var abandonedBranchAssignmentIds = ctx.TakeDynamicSqlAbandonedBranchAssignmentIds();
            if (abandonedBranchAssignmentIds != null)
            {
                Decorations.SetDynamicSqlAbandonedBranchAssignmentIds(node, ctx.ItemInstance, abandonedBranchAssignmentIds);
            }
            if (ctx.TakeDynamicSqlUnparsedBranchDropped())
            {
                Decorations.SetDynamicSqlUnparsedBranchDropped(node, ctx.ItemInstance);
            }
            if (ctx.TakeDynamicSqlTextLeftUntranslated())
            {
                Decorations.SetDynamicSqlTextLeftUntranslated(node, ctx.ItemInstance);
            }

            // Close the per-node scope and flag the node when parsing failed.
            if (!ctx.ExitDynamicSqlExecution())
            {
                return;
            }

            // The replacer's not-parsed diagnostic starts only from this flag.
            Decorations.SetHasDynamicSqlParsingError(node, ctx.ItemInstance);
        }

        /// <summary>
        /// Returning the same node keeps the tree unchanged, so this delegate's effect comes only
        /// from decorations and context state.
        /// </summary>
        protected override ISqlDynamicSqlExecution NewNode(ISqlDynamicSqlExecution node, DynamicSqlAnalysisContext ctx)
        {
            return node;
        }
    }
}
