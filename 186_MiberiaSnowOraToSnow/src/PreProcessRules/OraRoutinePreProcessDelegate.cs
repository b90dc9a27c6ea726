using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

/// <summary>
/// Base delegate for Oracle routine nodes (Procedure, Function) that track nested routines.
/// Handles the Before/After lifecycle for nesting level management.
/// </summary>
public abstract class OraRoutinePreProcessDelegate<TDelegator> : Common.BaseSearchAstDelegate<TDelegator, OraPreprocessContext>
    where TDelegator : class, IAst, ISqlCompound
{
    /// <summary>
    /// The routine type name (e.g., "procedure", "function") used for tracking.
    /// </summary>
    protected abstract string RoutineType { get; }

    /// <summary>
    /// Tracking is set up before the children are walked, so nested procedures and functions found
    /// inside this routine are counted against it.
    /// </summary>
    protected sealed override void BeforeChildren(TDelegator node, OraPreprocessContext ctx)
    {
        // A node with parse errors is not tracked, though Visit and ExitNode still run for it.
        if (node.IsError)
        {
            return;
        }

        ctx.OraNestedRoutineTracker.InitializeTracking(RoutineType);
        ExtendedBeforeChildren(node, ctx);
    }

    /// <summary>
    /// Override to perform additional logic in BeforeChildren.
    /// Called after nesting level tracking is initialized.
    /// </summary>
    protected virtual void ExtendedBeforeChildren(TDelegator node, OraPreprocessContext context) { }

    /// <summary>
    /// Runs after the children (the pre-processing walk visits a node before its children), so the
    /// tracker already reflects every nested routine found in the body.
    /// </summary>
    protected sealed override void AfterChildren(TDelegator node, OraPreprocessContext ctx)
    {
        if (ctx.OraNestedRoutineTracker.HasNestedRoutines)
        {
            node.SetIsRoutineWithNestedRoutines(ctx.ItemInstance);

            // The unconvertible flag is only recorded on a routine that also has nested routines.
            if (ctx.OraNestedRoutineTracker.HasUnconvertibleNestedRoutines)
            {
                node.SetHasUnconvertedNestedRoutines(ctx.ItemInstance);
            }
        }

        VisitRoutineNode(node, ctx);
    }

    /// <summary>
    /// Override to perform additional logic in Visit.
    /// Called after nested routine tracking decorations are set.
    /// </summary>
    protected virtual void VisitRoutineNode(TDelegator node, OraPreprocessContext context) { }

    protected sealed override void ExitNode(TDelegator node, OraPreprocessContext ctx)
    {
        // Nesting levels are reset on exit so the next top-level routine starts from a clean
        // count.
        ctx.OraNestedRoutineTracker.ResetNestingLevels();
        ExtendedExitNode(node, ctx);
    }

    /// <summary>
    /// Override to perform additional logic in ExitNode.
    /// Called after nesting level tracking is reset.
    /// </summary>
    protected virtual void ExtendedExitNode(TDelegator node, OraPreprocessContext context) { }
}
