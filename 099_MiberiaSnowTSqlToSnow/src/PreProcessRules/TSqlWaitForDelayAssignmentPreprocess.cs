/*
 * Feeds variable assignments to the optional wait-for-delay analysis held on the preprocess
 * context. Each assignment is announced before its children are visited, together with a flag
 * saying whether a declaration initializer may be hoisted. It is recorded again after its
 * children. When the context carries no analysis, both hooks do nothing.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlWaitForDelayAssignmentPreprocess : BaseSearchAstDelegate<ISqlVariableAssignment, TSqlPreProcessContext>
    {
        /// <summary>
        /// Runs before the assignment's subtree is visited, so the analysis has the hoist decision
        /// before any nested node is reached.
        /// </summary>
        protected override void BeforeChildren(ISqlVariableAssignment node, TSqlPreProcessContext ctx)
        {
            ctx.WaitForDelayAnalysis?.BeginAssignment(node, CanHoistDeclarationInitializer(node, ctx));
        }

        protected override void AfterChildren(ISqlVariableAssignment node, TSqlPreProcessContext ctx)
        {
            ctx.WaitForDelayAnalysis?.RecordAssignment(node);
        }

        /// <summary>
        /// Returns true for anything that is not a declaration with an initializer. Returns false
        /// for an initializer under a control-of-flow ancestor, or when there is no analysis.
        /// Otherwise it returns true only when the declaration itself, or some ancestor statement,
        /// is hoist-safe at top level.
        /// </summary>
        private static bool CanHoistDeclarationInitializer(
            ISqlVariableAssignment assignment,
            TSqlPreProcessContext ctx)
        {
            if (assignment is not TSqlLocalVariableDeclare { AssignExpression.HasValue: true })
            {
                return true;
            }

            // A declaration initializer nested under a control-of-flow statement must not be hoisted.
            if (ctx.GetParents().HasOfType<ISqlControlOfFlowStatement>(ctx))
            {
                return false;
            }

            var analysis = ctx.WaitForDelayAnalysis;
            if (analysis is null)
            {
                return false;
            }

            // Hoist handling applies only when the initializer is, or sits in, a hoist-safe
            // top-level statement.
            if (assignment is ISqlStatement assignmentStatement &&
                analysis.IsHoistSafeTopLevelStatement(assignmentStatement))
            {
                return true;
            }

            // The walk stops at the first hoist-safe ancestor; if none is found the initializer
            // stays in place.
            foreach (var parent in ctx.GetParents())
            {
                if (parent is ISqlStatement statement && analysis.IsHoistSafeTopLevelStatement(statement))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
