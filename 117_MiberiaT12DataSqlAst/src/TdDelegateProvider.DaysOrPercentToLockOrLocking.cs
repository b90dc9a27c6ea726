using System;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;


namespace Miberia.T12Data.Sql.Ast;
[DelegateProviderRoot(1, 871)]
public abstract partial class TdDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Delegate for requesting <c>BeforeChildrenDaysOrPercent</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 921, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDaysOrPercent(TdDaysOrPercent node, TContext ctx)
    {
        // Calls the virtual TdCompound handler without "base.", so a subclass that overrides
        // BeforeChildrenCompound also changes how DaysOrPercent nodes are handled, unless it
        // overrides this method too. This class shows no Visit delegate for DaysOrPercent; only
        // the before, after, enter and exit steps are routed here.
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>AfterChildrenDaysOrPercent</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 921, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDaysOrPercent(TdDaysOrPercent node, TContext ctx)
    {
        // Routes through the overridable TdCompound handler, the same as the before-children step,
        // so that all steps of one node reach the same general handler.
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>EnterNodeDaysOrPercent</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 921, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDaysOrPercent(TdDaysOrPercent node, TContext ctx)
    {
        // Enter is routed to the same general kind as the other steps. If one step of this node
        // skipped the Compound handler, its enter and exit handling could become unbalanced.
        EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Delegate for requesting <c>ExitNodeDaysOrPercent</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 921, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDaysOrPercent(TdDaysOrPercent node, TContext ctx)
    {
        // Pairs with EnterNodeDaysOrPercent, and both go to the Compound handler. Keep them routed
        // to the same kind.
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>VisitColumnOrRowKeyword</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 922, VisitorRequest.Visit)]
    protected virtual void VisitColumnOrRowKeyword(TdColumnOrRowKeyword node, TContext ctx)
    {
        // Passes a TdColumnOrRowKeyword to the ColumnRowSystemKeyword handler, which takes a
        // TdColumnRowSystemKeyword. The routing therefore depends on that type being assignable to
        // it. If the node hierarchy changes, this call and the four below it must be changed
        // together.
        VisitColumnRowSystemKeyword(node, ctx);
    }
    /// <summary>
    /// Delegate for requesting <c>BeforeChildrenColumnOrRowKeyword</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 922, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenColumnOrRowKeyword(TdColumnOrRowKeyword node, TContext ctx)
    {
        // Goes one level up, to ColumnRowSystemKeyword, and not straight to Compound. An override
        // of the ColumnRowSystemKeyword handlers then covers this keyword as well.
        BeforeChildrenColumnRowSystemKeyword(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>AfterChildrenColumnOrRowKeyword</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 922, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenColumnOrRowKeyword(TdColumnOrRowKeyword node, TContext ctx)
    {
        // Same one-level routing as the other ColumnOrRowKeyword steps. Keep all five on the same
        // parent handler.
        AfterChildrenColumnRowSystemKeyword(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>EnterNodeColumnOrRowKeyword</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 922, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeColumnOrRowKeyword(TdColumnOrRowKeyword node, TContext ctx)
    {
        // Enter is routed to the same parent handler as exit, so that paired steps stay symmetric.
        EnterNodeColumnRowSystemKeyword(node, ctx);
    }
    /// <summary>
    /// Delegate for requesting <c>ExitNodeColumnOrRowKeyword</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 922, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeColumnOrRowKeyword(TdColumnOrRowKeyword node, TContext ctx)
    {
        // Exit is routed to the same parent handler as enter.
        ExitNodeColumnRowSystemKeyword(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>VisitColumnRowSystemKeyword</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 923, VisitorRequest.Visit)]
    protected virtual void VisitColumnRowSystemKeyword(TdColumnRowSystemKeyword node, TContext ctx)
    {
        // The "base." prefix calls the inherited SqlDelegateProvider handler directly. It skips
        // this class's own overridable VisitCompound. As a result, an override of the TdCompound
        // handler in a subclass does not run for ColumnRowSystemKeyword nodes, or for
        // ColumnOrRowKeyword nodes routed here.
        base.VisitCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>BeforeChildrenColumnRowSystemKeyword</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 923, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenColumnRowSystemKeyword(TdColumnRowSystemKeyword node, TContext ctx)
    {
        // Calls the inherited handler directly, as VisitColumnRowSystemKeyword does, so this
        // class's BeforeChildrenCompound override is never reached for this kind. Adding or
        // removing "base." here changes which override runs.
        base.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>AfterChildrenColumnRowSystemKeyword</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 923, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenColumnRowSystemKeyword(TdColumnRowSystemKeyword node, TContext ctx)
    {
        // Calls the inherited handler directly, skipping this class's overridable
        // AfterChildrenCompound, to match the other steps of this kind.
        base.AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>EnterNodeColumnRowSystemKeyword</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 923, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeColumnRowSystemKeyword(TdColumnRowSystemKeyword node, TContext ctx)
    {
        // Calls the inherited handler directly. All five steps of this kind must use the same
        // target, or an enter and its exit could reach different handlers.
        base.EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Delegate for requesting <c>ExitNodeColumnRowSystemKeyword</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 923, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeColumnRowSystemKeyword(TdColumnRowSystemKeyword node, TContext ctx)
    {
        // Calls the inherited handler directly, pairing with EnterNodeColumnRowSystemKeyword.
        base.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>VisitColumnsPartitioning</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 924, VisitorRequest.Visit)]
    protected virtual void VisitColumnsPartitioning(TdColumnsPartitioning node, TContext ctx)
    {
        // Unlike the ColumnRowSystemKeyword handlers, this has no "base." prefix. It calls this
        // class's virtual VisitCompound, so subclass overrides of the Compound handler apply to
        // ColumnsPartitioning nodes.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>BeforeChildrenColumnsPartitioning</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 924, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenColumnsPartitioning(TdColumnsPartitioning node, TContext ctx)
    {
        // Routes to the overridable Compound handler, like the Visit step of this kind.
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>AfterChildrenColumnsPartitioning</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 924, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenColumnsPartitioning(TdColumnsPartitioning node, TContext ctx)
    {
        // Routes to the overridable Compound handler, like the other steps of this kind.
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>EnterNodeColumnsPartitioning</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 924, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeColumnsPartitioning(TdColumnsPartitioning node, TContext ctx)
    {
        // Enter goes to the Compound handler, which matches the exit step below.
        EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Delegate for requesting <c>ExitNodeColumnsPartitioning</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 924, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeColumnsPartitioning(TdColumnsPartitioning node, TContext ctx)
    {
        // Exit goes to the Compound handler, which matches the enter step above.
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>VisitCompound</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 925, VisitorRequest.Visit)]
    protected virtual void VisitCompound(TdCompound node, TContext ctx)
    {
        // TdCompound is the general kind that most handlers in this class fall back to. This
        // method passes the node on to the inherited SqlDelegateProvider handler. Every
        // non-"base." Compound call in this class passes through here, so an override of this
        // method affects all of those node kinds at once.
        base.VisitCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>BeforeChildrenCompound</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 925, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCompound(TdCompound node, TContext ctx)
    {
        // The shared end point for the before-children step of every kind routed to Compound
        // without "base.". Overriding it changes all of those kinds together.
        base.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>AfterChildrenCompound</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 925, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCompound(TdCompound node, TContext ctx)
    {
        // The shared end point for the after-children step of Compound-routed kinds. It forwards
        // to the inherited handler.
        base.AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>EnterNodeCompound</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 925, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCompound(TdCompound node, TContext ctx)
    {
        // The shared end point for the enter step. It should stay consistent with
        // ExitNodeCompound, because every routed kind enters and exits through this pair.
        base.EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Delegate for requesting <c>ExitNodeCompound</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 925, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCompound(TdCompound node, TContext ctx)
    {
        // The shared end point for the exit step. It forwards to the inherited handler, pairing
        // with EnterNodeCompound.
        base.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>VisitCursorReturnDestination</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 926, VisitorRequest.Visit)]
    protected virtual void VisitCursorReturnDestination(TdCursorReturnDestination node, TContext ctx)
    {
        // Falls back to the overridable Compound handler, so CursorReturnDestination has no
        // special handling unless a subclass overrides this method.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>BeforeChildrenCursorReturnDestination</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 926, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCursorReturnDestination(TdCursorReturnDestination node, TContext ctx)
    {
        // Falls back to the overridable Compound handler, like the Visit step of this kind.
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>AfterChildrenCursorReturnDestination</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 926, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCursorReturnDestination(TdCursorReturnDestination node, TContext ctx)
    {
        // Falls back to the overridable Compound handler, like the other steps of this kind.
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>EnterNodeCursorReturnDestination</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 926, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCursorReturnDestination(TdCursorReturnDestination node, TContext ctx)
    {
        // Enter and exit of this kind both use the Compound handler.
        EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Delegate for requesting <c>ExitNodeCursorReturnDestination</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 926, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCursorReturnDestination(TdCursorReturnDestination node, TContext ctx)
    {
        // Pairs with EnterNodeCursorReturnDestination through the Compound handler.
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>VisitEndIsFunction</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 927, VisitorRequest.Visit)]
    protected virtual void VisitEndIsFunction(TdEndIsFunction node, TContext ctx)
    {
        // Falls back to the overridable Compound handler, so an EndIsFunction node is treated as a
        // generic compound unless this method is overridden.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>BeforeChildrenEndIsFunction</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 927, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEndIsFunction(TdEndIsFunction node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>AfterChildrenEndIsFunction</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 927, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEndIsFunction(TdEndIsFunction node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>EnterNodeEndIsFunction</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 927, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEndIsFunction(TdEndIsFunction node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Delegate for requesting <c>ExitNodeEndIsFunction</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 927, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEndIsFunction(TdEndIsFunction node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>VisitExpandIntervalExpression</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 928, VisitorRequest.Visit)]
    protected virtual void VisitExpandIntervalExpression(TdExpandIntervalExpression node, TContext ctx)
    {
        // Falls back to the overridable Compound handler, so ExpandIntervalExpression gets generic
        // compound handling by default.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>BeforeChildrenExpandIntervalExpression</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 928, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExpandIntervalExpression(TdExpandIntervalExpression node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>AfterChildrenExpandIntervalExpression</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 928, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExpandIntervalExpression(TdExpandIntervalExpression node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>EnterNodeExpandIntervalExpression</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 928, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExpandIntervalExpression(TdExpandIntervalExpression node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Delegate for requesting <c>ExitNodeExpandIntervalExpression</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 928, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExpandIntervalExpression(TdExpandIntervalExpression node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>VisitExprOrNameAsterisk</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 929, VisitorRequest.Visit)]
    protected virtual void VisitExprOrNameAsterisk(TdExprOrNameAsterisk node, TContext ctx)
    {
        // Falls back to the overridable Compound handler, so ExprOrNameAsterisk gets generic
        // compound handling by default.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>BeforeChildrenExprOrNameAsterisk</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 929, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExprOrNameAsterisk(TdExprOrNameAsterisk node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>AfterChildrenExprOrNameAsterisk</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 929, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExprOrNameAsterisk(TdExprOrNameAsterisk node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>EnterNodeExprOrNameAsterisk</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 929, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExprOrNameAsterisk(TdExprOrNameAsterisk node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Delegate for requesting <c>ExitNodeExprOrNameAsterisk</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 929, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExprOrNameAsterisk(TdExprOrNameAsterisk node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>VisitFromHelpTable</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 930, VisitorRequest.Visit)]
    protected virtual void VisitFromHelpTable(TdFromHelpTable node, TContext ctx)
    {
        // Falls back to the overridable Compound handler, so FromHelpTable gets generic compound
        // handling by default.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>BeforeChildrenFromHelpTable</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 930, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFromHelpTable(TdFromHelpTable node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>AfterChildrenFromHelpTable</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 930, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFromHelpTable(TdFromHelpTable node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>EnterNodeFromHelpTable</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 930, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFromHelpTable(TdFromHelpTable node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Delegate for requesting <c>ExitNodeFromHelpTable</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 930, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFromHelpTable(TdFromHelpTable node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>VisitIncludeOrExcludeKeyword</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 931, VisitorRequest.Visit)]
    protected virtual void VisitIncludeOrExcludeKeyword(TdIncludeOrExcludeKeyword node, TContext ctx)
    {
        // Falls back to the overridable Compound handler, so IncludeOrExcludeKeyword gets generic
        // compound handling by default.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>BeforeChildrenIncludeOrExcludeKeyword</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 931, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIncludeOrExcludeKeyword(TdIncludeOrExcludeKeyword node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>AfterChildrenIncludeOrExcludeKeyword</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 931, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIncludeOrExcludeKeyword(TdIncludeOrExcludeKeyword node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>EnterNodeIncludeOrExcludeKeyword</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 931, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIncludeOrExcludeKeyword(TdIncludeOrExcludeKeyword node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Delegate for requesting <c>ExitNodeIncludeOrExcludeKeyword</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 931, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIncludeOrExcludeKeyword(TdIncludeOrExcludeKeyword node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>VisitBaseOrPrimaryIndex</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 932, VisitorRequest.Visit)]
    protected virtual void VisitBaseOrPrimaryIndex(TdBaseOrPrimaryIndex node, TContext ctx)
    {
        // Routes to IndexDefinition rather than Compound. The chain runs BaseOrPrimaryIndex, then
        // IndexDefinition, then IndexDefinitionOrPartition, then the inherited Stat handler. An
        // override at any of these levels covers every kind below it.
        VisitIndexDefinition(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>BeforeChildrenBaseOrPrimaryIndex</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 932, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBaseOrPrimaryIndex(TdBaseOrPrimaryIndex node, TContext ctx)
    {
        // First step of the index chain for before-children. It relies on TdBaseOrPrimaryIndex
        // being usable as a TdIndexDefinition.
        BeforeChildrenIndexDefinition(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>AfterChildrenBaseOrPrimaryIndex</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 932, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBaseOrPrimaryIndex(TdBaseOrPrimaryIndex node, TContext ctx)
    {
        // Routes to IndexDefinition, like the other BaseOrPrimaryIndex steps.
        AfterChildrenIndexDefinition(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>EnterNodeBaseOrPrimaryIndex</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 932, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBaseOrPrimaryIndex(TdBaseOrPrimaryIndex node, TContext ctx)
    {
        // Enter is routed along the same index chain as exit.
        EnterNodeIndexDefinition(node, ctx);
    }
    /// <summary>
    /// Delegate for requesting <c>ExitNodeBaseOrPrimaryIndex</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 932, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBaseOrPrimaryIndex(TdBaseOrPrimaryIndex node, TContext ctx)
    {
        // Exit is routed along the same index chain as enter.
        ExitNodeIndexDefinition(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>VisitIndexDefinition</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 933, VisitorRequest.Visit)]
    protected virtual void VisitIndexDefinition(TdIndexDefinition node, TContext ctx)
    {
        // Routes to IndexDefinitionOrPartition, one level up. This also carries BaseOrPrimaryIndex
        // nodes passed in from above.
        VisitIndexDefinitionOrPartition(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>BeforeChildrenIndexDefinition</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 933, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIndexDefinition(TdIndexDefinition node, TContext ctx)
    {
        // One level up the index chain, which also carries BaseOrPrimaryIndex nodes.
        BeforeChildrenIndexDefinitionOrPartition(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>AfterChildrenIndexDefinition</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 933, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIndexDefinition(TdIndexDefinition node, TContext ctx)
    {
        // One level up the index chain, like the other IndexDefinition steps.
        AfterChildrenIndexDefinitionOrPartition(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>EnterNodeIndexDefinition</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 933, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIndexDefinition(TdIndexDefinition node, TContext ctx)
    {
        // Enter is routed to the same parent as exit.
        EnterNodeIndexDefinitionOrPartition(node, ctx);
    }
    /// <summary>
    /// Delegate for requesting <c>ExitNodeIndexDefinition</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 933, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIndexDefinition(TdIndexDefinition node, TContext ctx)
    {
        // Exit is routed to the same parent as enter.
        ExitNodeIndexDefinitionOrPartition(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>VisitIndexDefinitionOrPartition</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 934, VisitorRequest.Visit)]
    protected virtual void VisitIndexDefinitionOrPartition(TdIndexDefinitionOrPartition node, TContext ctx)
    {
        // This is where the index chain leaves this class. It calls the inherited Stat handler
        // with "base.", so index nodes are handled as statements, not as compounds. No Compound
        // override here reaches them.
        base.VisitStat(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>BeforeChildrenIndexDefinitionOrPartition</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 934, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIndexDefinitionOrPartition(TdIndexDefinitionOrPartition node, TContext ctx)
    {
        // Calls the inherited Stat handler directly, which ends the index chain for
        // before-children.
        base.BeforeChildrenStat(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>AfterChildrenIndexDefinitionOrPartition</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 934, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIndexDefinitionOrPartition(TdIndexDefinitionOrPartition node, TContext ctx)
    {
        // Calls the inherited Stat handler directly, which ends the index chain for
        // after-children.
        base.AfterChildrenStat(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>EnterNodeIndexDefinitionOrPartition</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 934, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIndexDefinitionOrPartition(TdIndexDefinitionOrPartition node, TContext ctx)
    {
        // Calls the inherited Stat handler directly. Keep it matched with the exit step.
        base.EnterNodeStat(node, ctx);
    }
    /// <summary>
    /// Delegate for requesting <c>ExitNodeIndexDefinitionOrPartition</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 934, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIndexDefinitionOrPartition(TdIndexDefinitionOrPartition node, TContext ctx)
    {
        // Calls the inherited Stat handler directly, pairing with
        // EnterNodeIndexDefinitionOrPartition.
        base.ExitNodeStat(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>VisitLockingConfig</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 935, VisitorRequest.Visit)]
    protected virtual void VisitLockingConfig(TdLockingConfig node, TContext ctx)
    {
        // Falls back to the overridable Compound handler, so LockingConfig gets generic compound
        // handling by default.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>BeforeChildrenLockingConfig</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 935, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLockingConfig(TdLockingConfig node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>AfterChildrenLockingConfig</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 935, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLockingConfig(TdLockingConfig node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>EnterNodeLockingConfig</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 935, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLockingConfig(TdLockingConfig node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Delegate for requesting <c>ExitNodeLockingConfig</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 935, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLockingConfig(TdLockingConfig node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>VisitLockingPreposition</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 936, VisitorRequest.Visit)]
    protected virtual void VisitLockingPreposition(TdLockingPreposition node, TContext ctx)
    {
        // Falls back to the overridable Compound handler, so LockingPreposition gets generic
        // compound handling by default.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>BeforeChildrenLockingPreposition</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 936, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLockingPreposition(TdLockingPreposition node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>AfterChildrenLockingPreposition</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 936, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLockingPreposition(TdLockingPreposition node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>EnterNodeLockingPreposition</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 936, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLockingPreposition(TdLockingPreposition node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Delegate for requesting <c>ExitNodeLockingPreposition</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 936, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLockingPreposition(TdLockingPreposition node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>VisitLockingType</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 937, VisitorRequest.Visit)]
    protected virtual void VisitLockingType(TdLockingType node, TContext ctx)
    {
        // Falls back to the overridable Compound handler, so LockingType gets generic compound
        // handling by default.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>BeforeChildrenLockingType</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 937, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLockingType(TdLockingType node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>AfterChildrenLockingType</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 937, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLockingType(TdLockingType node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>EnterNodeLockingType</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 937, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLockingType(TdLockingType node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Delegate for requesting <c>ExitNodeLockingType</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 937, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLockingType(TdLockingType node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>VisitLockOrLocking</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 938, VisitorRequest.Visit)]
    protected virtual void VisitLockOrLocking(TdLockOrLocking node, TContext ctx)
    {
        // Unlike the other locking kinds above, this uses "base." and skips this class's
        // VisitCompound override. A subclass's Compound override therefore does not reach
        // LockOrLocking nodes.
        base.VisitCompound(node, ctx);
    }

    /// <summary>
    /// Delegate for requesting <c>BeforeChildrenLockOrLocking</c>.
    /// </summary>
    /// <param name="node">Current node</param>
    /// <param name="ctx">Conversion context objects</param>
    [DelegateRequest(1, 938, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLockOrLocking(TdLockOrLocking node, TContext ctx)
    {
        // Calls the inherited handler directly, the same as VisitLockOrLocking. Only the Visit and
        // before-children steps of this kind are routed in this class.
        base.BeforeChildrenCompound(node, ctx);
    }
}
