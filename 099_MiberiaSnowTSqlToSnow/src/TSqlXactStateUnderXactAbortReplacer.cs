/*
 * Rewrites a zero-argument XACT_STATE() call into a parenthesized CASE over CURRENT_TRANSACTION().
 * This happens only where the function was decorated as running under XACT_ABORT and the context
 * is not an embedded-statement context. The decoration lookup and the migration-status mark both
 * use the context's original node when it is a function call, so they see the tree node the
 * decorations were recorded on.
 */
#nullable enable
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlXactStateUnderXactAbortReplacer : TSqlSingleReplaceAstDelegate<
        SqlFunctionExpr,
        SqlExpr,
        TSqlToSnowContext>
    {
        private const int NoTransactionState = 0;
        private const int UncommittableStateMagnitude = 1;

        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override object SelectionKey => "XACT_STATE";

        /// <summary>
        /// IsApplicable never compares the function name; it relies on SelectionKey and on the
        /// decoration being present. context is dereferenced first, for OriginalNode, so the
        /// IEmbeddedStatementContext test does not guard against a null context.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            var logicalNode = node;
            if (context.OriginalNode is SqlFunctionExpr originalFunction)
            {
                logicalNode = originalFunction;
            }
            return context is not IEmbeddedStatementContext
                && node.ArgumentList.Arguments.Count == 0
                && TSqlDecorations.IsXactStateUnderXactAbort(logicalNode, context.ItemInstance);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            if (ctx.OriginalNode is SqlFunctionExpr originalFunction)
            {
                // This records the Transformation status on the original call for assessment, and
                // only when that node is a function expression.
                AssessmentDecorations.SetMigrationStatus(originalFunction, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
            }

            var currentTransactionFunctionCall = Sql.FunctionExpr(Sql.SingleNameExpr("CURRENT_TRANSACTION"), null);
            // The expression built is CASE WHEN CURRENT_TRANSACTION() IS NOT NULL THEN 0 ELSE -1
            // END. The -1 comes from the magnitude 1 with a minus operator applied.
            var caseNode = Sql.CaseExpr(null, Sequence.Create<SqlCaseOption>(
                Sql.CaseWhen(
                    Sql.NullPredicate(currentTransactionFunctionCall, Sql.NullPredicateIsNotNull()),
                    Sql.SignedNumericLiteral(NoTransactionState)),
                Sql.CaseElse(Sql.SignedNumericLiteral(UncommittableStateMagnitude, Sql.MinusOperator()))));
            // The parentheses keep the CASE a single operand wherever the original call sat inside
            // a larger expression.
            var newNode = Sql.ParenthesizedExpr(new List<SqlExpr> { caseNode });

            return newNode;
        }
    }
}
