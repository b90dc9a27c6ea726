/*
 * Marks a parenthesized SELECT inside a function for rewriting as an assignment, but only when it
 * unwraps to an inner SELECT that the assignment-select utilities accept as value-preserving and
 * assignment-only.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Marks a parenthesized, value-preserving assignment-only SELECT inside a
/// function so the visitor transforms it to an assignment.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public sealed class TSqlParenthesizedSelectSsUdfPreProcess : BaseSearchAstDelegate<TSqlParenthesizedSelect, TSqlPreProcessContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Priority10;

    protected override bool IsApplicable(TSqlParenthesizedSelect node, TSqlPreProcessContext ctx)
    {
        // The checks short-circuit in order, so a null context is rejected before any member is
        // read, and the inner SELECT is tested only when unwrapping succeeded.
        return ctx != null
            && ctx.IsInsideFunction
            && TSqlAssignmentSelectUtils.TryUnwrapSelect(node, out SqlSelect inner)
            && TSqlAssignmentSelectUtils.IsValuePreservingAssignmentOnlySelect(inner, ctx);
    }

    protected override void EnterNodeLogic(TSqlParenthesizedSelect node, TSqlPreProcessContext ctx)
    {
        // The decoration goes on the parenthesized node itself, not on the unwrapped inner SELECT
        // that passed the checks.
        Decorations.SetShouldTransformISqlSelectToAssign(node, ctx.ItemInstance);
        base.EnterNodeLogic(node, ctx);
    }
}
