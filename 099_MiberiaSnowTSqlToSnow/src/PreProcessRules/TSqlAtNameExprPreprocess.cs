/*
 * Runs at the highest priority level on every at-name expression and records facts about it in the
 * preprocess context. Each reference is passed to the WAITFOR DELAY analysis. Assignment targets
 * are marked and checked for self-assignment, and any @@RowCount reference sets HasRowCount.
 * Table-variable and user-defined-type variable references get their own marks before the base
 * visit.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.Common;
using System;
using System.ComponentModel.Composition;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlAtNameExprPreprocess : BaseSearchAstDelegate<TSqlAtNameExpr, TSqlPreProcessContext>
    {
        const string RowCount = "@@RowCount";
        public override PriorityLevel SCPriority => PriorityLevel.Highest;
        protected override void Visit(TSqlAtNameExpr node, TSqlPreProcessContext ctx)
        {
            // True only when the direct parent is WAITFOR DELAY and this node is its whole
            // expression, as in WAITFOR DELAY @d. A variable nested inside a larger delay
            // expression gives false.
            var waitForDelayAtom = ctx.Parent is TSqlWaitForTimeOrDelay waitForDelay
                && waitForDelay.TimeOrDelay.Kind == Miberia.Transact.Sql.Ast.Keyword.Delay
                && ReferenceEquals(waitForDelay.Expression, node);
            // When no analysis is attached, nothing is recorded.
            ctx.WaitForDelayAnalysis?.RecordReference(node, waitForDelayAtom);

            // Decorate the lvalue
            if (ctx.IsCurrentAssignment)
            {
                TSqlDecorations.MarkAtNameAsReference(node, ctx.ItemInstance);

                // Check for self-assignment in a SELECT with a FROM clause
                if (ctx.AssignedVariableName.Equals(node.Name.GetText(), StringComparison.OrdinalIgnoreCase)
                    && ctx.HasSelectWithFromClause)
                {
                    ctx.HasSelfAssignment = true;
                }
            }

            // Detect @@ROWCOUNT anywhere in the source statement tree.
            if (node.Name.Text.Equals(RowCount, StringComparison.OrdinalIgnoreCase))
            {
                ctx.HasRowCount = true;
            }

            // The table-variable test runs first, so a reference that matches both tests is marked
            // only as a table variable.
            if (ctx.IsTableVariableReference(node))
            {
                TSqlDecorations.MarkAsTableVariableReference(node, ctx);
            }
            else if (ctx.IsUserDefinedTypeVariableReference(node))
            {
                TSqlDecorations.MarkAsUserDefinedTypeVariableReference(node, ctx);
            }

            base.Visit(node, ctx);
        }
    }
}
