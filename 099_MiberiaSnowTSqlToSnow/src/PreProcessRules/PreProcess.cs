/*
 * Two preprocess delegates, both registered under the PreProcessContract export, mark T-SQL
 * SELECT-assignment shapes for later rewriting. The first runs on each routine body. It hands the
 * body to TSqlRowDependentSelectAssignDecorator together with the parameters of the enclosing
 * function or procedure, unless the enclosing function is already claimed by another rewrite. The
 * second runs on each SELECT inside a procedural object outside functions. It flags the SELECT to
 * become a plain assignment and tells the binding manager to skip single-access binding for each
 * assigned variable. Both call the base EnterNodeLogic after decorating, so the search continues
 * into the node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Operator = Miberia.Transact.Sql.Ast.Operator;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public sealed class TSqlRowDependentSelectAssignPreProcess : BaseSearchAstDelegate<TSqlRoutineBody, TSqlPreProcessContext>
    {
        /// <summary>
        /// Outside any function the body always qualifies. Inside one, it is skipped when the
        /// enclosing CREATE FUNCTION is a supported source for TSqlSelfAddAssignmentUdf or
        /// TSqlCounterLoopReplaceFoldUdf, or when its recorded patterns mark it as a string
        /// accumulator. If no CREATE FUNCTION parent is found, it still qualifies.
        /// </summary>
        protected override bool IsApplicable(TSqlRoutineBody node, TSqlPreProcessContext ctx)
        {
            if (!ctx.IsInsideFunction)
                return true;

            if (ctx.GetParents().FirstOfType<SqlCreateFunction>(ctx) is SqlCreateFunction udf)
            {
                if (TSqlSelfAddAssignmentUdf.IsSupportedSource(udf)
                    || TSqlCounterLoopReplaceFoldUdf.IsSupportedSource(udf))
                {
                    return false;
                }

                var pattern = TSqlDecorations.GetFunctionPatterns(udf, ctx.ItemInstance);
                // True when no pattern is recorded, or when one is recorded with
                // IsStringAccumulatorFunction false.
                return pattern is not { IsStringAccumulatorFunction: true };
            }

            return true;
        }

        protected override void EnterNodeLogic(TSqlRoutineBody node, TSqlPreProcessContext ctx)
        {
            TSqlRowDependentSelectAssignDecorator.Decorate(
                node,
                EnclosingParameters(ctx),
                ctx.ItemInstance,
                ctx.TypeSolver,
                ctx.SymbolResolver,
                ctx.AggregateFunctionsInventory);
            base.EnterNodeLogic(node, ctx);
        }

        static SqlParameterList EnclosingParameters(TSqlPreProcessContext ctx)
        {
            var parents = ctx.GetParents();
            // A function's parameter list wins over a procedure's. Null is returned when neither
            // parent exists or neither has a parameter list.
            return parents.FirstOfType<SqlCreateFunction>(ctx) is { ParameterList: { HasValue: true } } function
                ? function.ParameterList.Value
                : parents.FirstOfType<SqlCreateProcedure>(ctx) is { ParameterList: { HasValue: true } } procedure
                    ? procedure.ParameterList.Value
                    : null;
        }
    }

    /// <summary>
    /// Marks a <c>SELECT @v = e</c> inside a procedural object, outside functions, to be
    /// transformed into an assignment when it is exactly equivalent to one and assigns a
    /// nested query, reads the identity value, or plainly assigns <c>@@ROWCOUNT</c>.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public sealed class TSqlSelectAssignNestedQueryPreProcess : BaseSearchAstDelegate<SqlSelect, TSqlPreProcessContext>
    {
        protected override bool IsApplicable(SqlSelect node, TSqlPreProcessContext ctx)
        {
            if (ctx.IsInsideFunction || !ctx.IsInsideProceduralObject()) return false;

            var selectBody = node.SelectBody;

            // Exact equivalence is required first; after that, any one of the three triggers is
            // enough.
            return TSqlSelectAssignmentIntoSupport.IsExactAssignmentEquivalent(selectBody)
                && (TSqlSelectAssignmentIntoSupport.HasNestedQueryInAssignments(selectBody)
                || TSqlSelectAssignmentIntoSupport.ReadsIdentityInAssignments(selectBody, ctx)
                || PlainlyAssignsRowCount(selectBody, ctx));
        }

        protected override void EnterNodeLogic(SqlSelect node, TSqlPreProcessContext ctx)
        {
            Decorations.SetShouldTransformISqlSelectToAssign(node, ctx.ItemInstance);

            foreach (var column in node.SelectBody.Columns)
            {
                if (column is TSqlLocalVariableAssignExpression { Variable: var target })
                {
                    // Each plain variable target loses single-access binding. When the context has
                    // no binding manager, this step does nothing.
                    ctx.BindingManager?.IgnoreSingleAccessBinding(target, ctx.ItemInstance);
                }
            }

            base.EnterNodeLogic(node, ctx);
        }

        static bool PlainlyAssignsRowCount(SqlSelectBody selectBody, TSqlPreProcessContext ctx)
        {
            var assignments = selectBody.Columns
                .OfType<TSqlLocalVariableAssignExpression>()
                .ToList();

            // Every assignment must use the plain assignment operator, at least one must read a
            // session-global name matched by IsRowCount, and none may read one matched by IsError.
            // With no assignment columns, All is true but Any is false, so the result is false.
            return assignments.All(assignment => assignment.Operator.Kind == Operator.Assignment) &&
                assignments.Any(assignment => ReadsGlobal(assignment.Expression, TSqlToSSAtNameBinding.IsRowCount, ctx)) &&
                !assignments.Any(assignment => ReadsGlobal(assignment.Expression, TSqlToSSAtNameBinding.IsError, ctx));
        }

        /// <summary>
        /// Matches when the expression itself, or any at-name expression among its descendants, is
        /// a session-global read accepted by the predicate.
        /// </summary>
        static bool ReadsGlobal(SqlExpr expression, System.Func<TSqlAtNameExpr, bool> names, TSqlPreProcessContext ctx)
            => IsGlobalRead(expression, names, ctx) ||
               expression.Descendants(false).OfType<TSqlAtNameExpr>()
                   .Any(read => IsGlobalRead(read, names, ctx));

        /// <summary>
        /// Both the name predicate and the session-global check must pass.
        /// </summary>
        static bool IsGlobalRead(SqlExpr expression, System.Func<TSqlAtNameExpr, bool> names, TSqlPreProcessContext ctx)
            => expression is TSqlAtNameExpr read && names(read) && TSqlSystemVariableUtils.IsSessionGlobal(read, ctx);
    }
}
