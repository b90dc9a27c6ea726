/*
 * Routes traversal hooks for a run of SQL syntax-tree node types to the matching hooks of broader
 * node categories, so a visitor built on this provider can handle period comparisons, pattern
 * operators, set and type predicates, type lists and exception-handler constructs without writing
 * code for each type. Every method here is a protected virtual hook tagged with a DelegateRequest
 * attribute. The attribute carries a leading 0, a number shared by all hooks of one node type, and
 * the VisitorRequest kind the hook answers. Each body calls the same-kind hook of a more general
 * category (period expression, compound, calculation operation, predicate, expression, exception
 * condition or statement), passing node and ctx through unchanged. Overriding a general hook
 * changes behaviour for every type routed to it here, while overriding a specific hook changes
 * only that type. This part declares no fields, so anything a hook records has to go through ctx
 * or through the general hooks it calls.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST;

public abstract partial class SqlDelegateProvider<TContext>
    : DelegateProviderBase<TContext>
{

    /// <summary>
    /// Sends the ExitNode event of SqlPeriodImPrecedesExpression to the general period-expression
    /// exit hook. The 522 follows the pattern of the later groups: all hooks of one node type share
    /// one number and differ only in their VisitorRequest kind.
    /// </summary>
    [DelegateRequest(0, 522, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePeriodImPrecedesExpression(SqlPeriodImPrecedesExpression node, TContext ctx)
    {
        // There is no null check on node or ctx here, so a null argument gets whatever handling
        // ExitNodePeriodExpression gives it.
        this.ExitNodePeriodExpression(node, ctx);
    }

    /// <summary>
    /// All five hooks for SqlPeriodImSucceedsExpression carry 523, and each forwards to the
    /// period-expression hook of the same kind. The period comparison types in this file therefore
    /// behave alike until one of them is overridden.
    /// </summary>
    [DelegateRequest(0, 523, VisitorRequest.Visit)]
    protected virtual void VisitPeriodImSucceedsExpression(SqlPeriodImSucceedsExpression node, TContext ctx)
    {
        // The node is handed over as the period-expression hook's argument, so this line compiles
        // only while SqlPeriodImSucceedsExpression is accepted there. Changing the node type's
        // hierarchy shows up here as a build error.
        this.VisitPeriodExpression(node, ctx);
    }

    [DelegateRequest(0, 523, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPeriodImSucceedsExpression(SqlPeriodImSucceedsExpression node, TContext ctx)
    {
        this.BeforeChildrenPeriodExpression(node, ctx);
    }

    [DelegateRequest(0, 523, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPeriodImSucceedsExpression(SqlPeriodImSucceedsExpression node, TContext ctx)
    {
        this.AfterChildrenPeriodExpression(node, ctx);
    }

    [DelegateRequest(0, 523, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePeriodImSucceedsExpression(SqlPeriodImSucceedsExpression node, TContext ctx)
    {
        this.EnterNodePeriodExpression(node, ctx);
    }

    /// <summary>
    /// An override of this hook that does not call base skips ExitNodePeriodExpression for this
    /// node type only. The other period types still reach it.
    /// </summary>
    [DelegateRequest(0, 523, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePeriodImSucceedsExpression(SqlPeriodImSucceedsExpression node, TContext ctx)
    {
        this.ExitNodePeriodExpression(node, ctx);
    }

    /// <summary>
    /// SqlPeriodPrecedesExpression uses number 524 and the same period-expression fallback as the
    /// two "Im" variants.
    /// </summary>
    [DelegateRequest(0, 524, VisitorRequest.Visit)]
    protected virtual void VisitPeriodPrecedesExpression(SqlPeriodPrecedesExpression node, TContext ctx)
    {
        this.VisitPeriodExpression(node, ctx);
    }

    [DelegateRequest(0, 524, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPeriodPrecedesExpression(SqlPeriodPrecedesExpression node, TContext ctx)
    {
        this.BeforeChildrenPeriodExpression(node, ctx);
    }

    [DelegateRequest(0, 524, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPeriodPrecedesExpression(SqlPeriodPrecedesExpression node, TContext ctx)
    {
        this.AfterChildrenPeriodExpression(node, ctx);
    }

    [DelegateRequest(0, 524, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePeriodPrecedesExpression(SqlPeriodPrecedesExpression node, TContext ctx)
    {
        this.EnterNodePeriodExpression(node, ctx);
    }

    [DelegateRequest(0, 524, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePeriodPrecedesExpression(SqlPeriodPrecedesExpression node, TContext ctx)
    {
        this.ExitNodePeriodExpression(node, ctx);
    }

    /// <summary>
    /// SqlPeriodSucceedsExpression also reaches VisitPeriodExpression. A handler written there
    /// cannot tell precedes from succeeds by which method was called, only by the runtime type of
    /// the node it receives.
    /// </summary>
    [DelegateRequest(0, 525, VisitorRequest.Visit)]
    protected virtual void VisitPeriodSucceedsExpression(SqlPeriodSucceedsExpression node, TContext ctx)
    {
        this.VisitPeriodExpression(node, ctx);
    }

    [DelegateRequest(0, 525, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPeriodSucceedsExpression(SqlPeriodSucceedsExpression node, TContext ctx)
    {
        this.BeforeChildrenPeriodExpression(node, ctx);
    }

    [DelegateRequest(0, 525, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPeriodSucceedsExpression(SqlPeriodSucceedsExpression node, TContext ctx)
    {
        this.AfterChildrenPeriodExpression(node, ctx);
    }

    [DelegateRequest(0, 525, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePeriodSucceedsExpression(SqlPeriodSucceedsExpression node, TContext ctx)
    {
        this.EnterNodePeriodExpression(node, ctx);
    }

    [DelegateRequest(0, 525, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePeriodSucceedsExpression(SqlPeriodSucceedsExpression node, TContext ctx)
    {
        this.ExitNodePeriodExpression(node, ctx);
    }

    /// <summary>
    /// SqlRegexFlag falls back to the compound hooks, not to the calculation-operation hooks used
    /// by SqlRlike. Compound-level handling, rather than operator handling, applies to it.
    /// </summary>
    [DelegateRequest(0, 526, VisitorRequest.Visit)]
    protected virtual void VisitRegexFlag(SqlRegexFlag node, TContext ctx)
    {
        // The node and ctx pass through untouched. Whatever VisitCompound does with them is the
        // whole effect of visiting a regex flag, unless this method is overridden.
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 526, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRegexFlag(SqlRegexFlag node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 526, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRegexFlag(SqlRegexFlag node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 526, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRegexFlag(SqlRegexFlag node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 526, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRegexFlag(SqlRegexFlag node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// SqlRlike, SqlSimilarExpression and SqlSubmultisetExpression all route to the
    /// calculation-operation hooks. One override there covers the three of them.
    /// </summary>
    [DelegateRequest(0, 527, VisitorRequest.Visit)]
    protected virtual void VisitRlike(SqlRlike node, TContext ctx)
    {
        this.VisitCalculationOperation(node, ctx);
    }

    [DelegateRequest(0, 527, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRlike(SqlRlike node, TContext ctx)
    {
        this.BeforeChildrenCalculationOperation(node, ctx);
    }

    [DelegateRequest(0, 527, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRlike(SqlRlike node, TContext ctx)
    {
        this.AfterChildrenCalculationOperation(node, ctx);
    }

    [DelegateRequest(0, 527, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRlike(SqlRlike node, TContext ctx)
    {
        this.EnterNodeCalculationOperation(node, ctx);
    }

    [DelegateRequest(0, 527, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRlike(SqlRlike node, TContext ctx)
    {
        // Keeps ExitNode paired with the EnterNode hook above, so both ends of an SqlRlike node
        // reach the same category.
        this.ExitNodeCalculationOperation(node, ctx);
    }

    /// <summary>
    /// SqlSetExpression goes to the predicate hooks, unlike the pattern operators around it, which
    /// go to calculation-operation hooks. Code that must see every comparison-like node here has to
    /// hook both categories.
    /// </summary>
    [DelegateRequest(0, 528, VisitorRequest.Visit)]
    protected virtual void VisitSetExpression(SqlSetExpression node, TContext ctx)
    {
        this.VisitPredicate(node, ctx);
    }

    [DelegateRequest(0, 528, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetExpression(SqlSetExpression node, TContext ctx)
    {
        this.BeforeChildrenPredicate(node, ctx);
    }

    [DelegateRequest(0, 528, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetExpression(SqlSetExpression node, TContext ctx)
    {
        this.AfterChildrenPredicate(node, ctx);
    }

    [DelegateRequest(0, 528, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSetExpression(SqlSetExpression node, TContext ctx)
    {
        this.EnterNodePredicate(node, ctx);
    }

    [DelegateRequest(0, 528, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSetExpression(SqlSetExpression node, TContext ctx)
    {
        this.ExitNodePredicate(node, ctx);
    }

    /// <summary>
    /// Numbered 529, after SqlSetExpression's 528, yet routed like SqlRlike rather than like its
    /// numeric neighbour. The number says nothing about which category a type falls back to.
    /// </summary>
    [DelegateRequest(0, 529, VisitorRequest.Visit)]
    protected virtual void VisitSimilarExpression(SqlSimilarExpression node, TContext ctx)
    {
        this.VisitCalculationOperation(node, ctx);
    }

    [DelegateRequest(0, 529, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSimilarExpression(SqlSimilarExpression node, TContext ctx)
    {
        this.BeforeChildrenCalculationOperation(node, ctx);
    }

    [DelegateRequest(0, 529, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSimilarExpression(SqlSimilarExpression node, TContext ctx)
    {
        this.AfterChildrenCalculationOperation(node, ctx);
    }

    [DelegateRequest(0, 529, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSimilarExpression(SqlSimilarExpression node, TContext ctx)
    {
        this.EnterNodeCalculationOperation(node, ctx);
    }

    [DelegateRequest(0, 529, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSimilarExpression(SqlSimilarExpression node, TContext ctx)
    {
        this.ExitNodeCalculationOperation(node, ctx);
    }

    /// <summary>
    /// SqlSubmultisetExpression uses 530 and the calculation-operation fallback, the same as
    /// SqlRlike.
    /// </summary>
    [DelegateRequest(0, 530, VisitorRequest.Visit)]
    protected virtual void VisitSubmultisetExpression(SqlSubmultisetExpression node, TContext ctx)
    {
        this.VisitCalculationOperation(node, ctx);
    }

    [DelegateRequest(0, 530, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSubmultisetExpression(SqlSubmultisetExpression node, TContext ctx)
    {
        this.BeforeChildrenCalculationOperation(node, ctx);
    }

    [DelegateRequest(0, 530, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSubmultisetExpression(SqlSubmultisetExpression node, TContext ctx)
    {
        this.AfterChildrenCalculationOperation(node, ctx);
    }

    [DelegateRequest(0, 530, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSubmultisetExpression(SqlSubmultisetExpression node, TContext ctx)
    {
        this.EnterNodeCalculationOperation(node, ctx);
    }

    [DelegateRequest(0, 530, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSubmultisetExpression(SqlSubmultisetExpression node, TContext ctx)
    {
        this.ExitNodeCalculationOperation(node, ctx);
    }

    /// <summary>
    /// SqlTypeExpression shares the predicate fallback with SqlSetExpression.
    /// </summary>
    [DelegateRequest(0, 531, VisitorRequest.Visit)]
    protected virtual void VisitTypeExpression(SqlTypeExpression node, TContext ctx)
    {
        this.VisitPredicate(node, ctx);
    }

    [DelegateRequest(0, 531, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTypeExpression(SqlTypeExpression node, TContext ctx)
    {
        this.BeforeChildrenPredicate(node, ctx);
    }

    [DelegateRequest(0, 531, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTypeExpression(SqlTypeExpression node, TContext ctx)
    {
        this.AfterChildrenPredicate(node, ctx);
    }

    [DelegateRequest(0, 531, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTypeExpression(SqlTypeExpression node, TContext ctx)
    {
        this.EnterNodePredicate(node, ctx);
    }

    [DelegateRequest(0, 531, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTypeExpression(SqlTypeExpression node, TContext ctx)
    {
        this.ExitNodePredicate(node, ctx);
    }

    /// <summary>
    /// SqlTypeList and SqlTypeListItem both land on the compound hooks. A compound handler that
    /// must treat a list differently from its items has to check the node's runtime type, or these
    /// two groups should be overridden instead.
    /// </summary>
    [DelegateRequest(0, 532, VisitorRequest.Visit)]
    protected virtual void VisitTypeList(SqlTypeList node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 532, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTypeList(SqlTypeList node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 532, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTypeList(SqlTypeList node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 532, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTypeList(SqlTypeList node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 532, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTypeList(SqlTypeList node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// The item type has its own number, 533, distinct from the list's 532, so the list and its
    /// items can be overridden separately.
    /// </summary>
    [DelegateRequest(0, 533, VisitorRequest.Visit)]
    protected virtual void VisitTypeListItem(SqlTypeListItem node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 533, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTypeListItem(SqlTypeListItem node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 533, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTypeListItem(SqlTypeListItem node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 533, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTypeListItem(SqlTypeListItem node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 533, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTypeListItem(SqlTypeListItem node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// SqlUniquePredicate falls back to the general expression hooks, not to the predicate hooks
    /// used by SqlSetExpression and SqlTypeExpression. An override of VisitPredicate is therefore
    /// not reached through this method.
    /// </summary>
    [DelegateRequest(0, 534, VisitorRequest.Visit)]
    protected virtual void VisitUniquePredicate(SqlUniquePredicate node, TContext ctx)
    {
        // The broadest category in this file. Everything VisitExpr does applies here without any
        // predicate-specific step in between.
        this.VisitExpr(node, ctx);
    }

    [DelegateRequest(0, 534, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUniquePredicate(SqlUniquePredicate node, TContext ctx)
    {
        this.BeforeChildrenExpr(node, ctx);
    }

    [DelegateRequest(0, 534, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUniquePredicate(SqlUniquePredicate node, TContext ctx)
    {
        this.AfterChildrenExpr(node, ctx);
    }

    [DelegateRequest(0, 534, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUniquePredicate(SqlUniquePredicate node, TContext ctx)
    {
        this.EnterNodeExpr(node, ctx);
    }

    [DelegateRequest(0, 534, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUniquePredicate(SqlUniquePredicate node, TContext ctx)
    {
        this.ExitNodeExpr(node, ctx);
    }

    /// <summary>
    /// SqlConditionHandlerValue, SqlExceptionNotFound and SqlExceptionOrSequence route to the
    /// exception-condition hooks, so these three share one fallback.
    /// </summary>
    [DelegateRequest(0, 535, VisitorRequest.Visit)]
    protected virtual void VisitConditionHandlerValue(SqlConditionHandlerValue node, TContext ctx)
    {
        this.VisitExceptionCondition(node, ctx);
    }

    [DelegateRequest(0, 535, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConditionHandlerValue(SqlConditionHandlerValue node, TContext ctx)
    {
        this.BeforeChildrenExceptionCondition(node, ctx);
    }

    [DelegateRequest(0, 535, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConditionHandlerValue(SqlConditionHandlerValue node, TContext ctx)
    {
        this.AfterChildrenExceptionCondition(node, ctx);
    }

    [DelegateRequest(0, 535, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConditionHandlerValue(SqlConditionHandlerValue node, TContext ctx)
    {
        this.EnterNodeExceptionCondition(node, ctx);
    }

    [DelegateRequest(0, 535, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConditionHandlerValue(SqlConditionHandlerValue node, TContext ctx)
    {
        this.ExitNodeExceptionCondition(node, ctx);
    }

    /// <summary>
    /// SqlContinueOrExitWithHandler is handled as a plain compound node. The exception-condition
    /// and statement hooks are not involved through this method.
    /// </summary>
    [DelegateRequest(0, 536, VisitorRequest.Visit)]
    protected virtual void VisitContinueOrExitWithHandler(SqlContinueOrExitWithHandler node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 536, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenContinueOrExitWithHandler(SqlContinueOrExitWithHandler node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 536, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenContinueOrExitWithHandler(SqlContinueOrExitWithHandler node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 536, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeContinueOrExitWithHandler(SqlContinueOrExitWithHandler node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 536, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeContinueOrExitWithHandler(SqlContinueOrExitWithHandler node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Although named as a condition, SqlErrorStateCondition routes to the compound hooks rather
    /// than the exception-condition hooks used by SqlConditionHandlerValue. An override of
    /// VisitExceptionCondition does not see it through this hook.
    /// </summary>
    [DelegateRequest(0, 537, VisitorRequest.Visit)]
    protected virtual void VisitErrorStateCondition(SqlErrorStateCondition node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 537, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenErrorStateCondition(SqlErrorStateCondition node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 537, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenErrorStateCondition(SqlErrorStateCondition node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 537, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeErrorStateCondition(SqlErrorStateCondition node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 537, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeErrorStateCondition(SqlErrorStateCondition node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// SqlExceptionHandler is also routed to the compound hooks, the same as
    /// SqlContinueOrExitWithHandler and SqlErrorStateCondition.
    /// </summary>
    [DelegateRequest(0, 538, VisitorRequest.Visit)]
    protected virtual void VisitExceptionHandler(SqlExceptionHandler node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 538, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExceptionHandler(SqlExceptionHandler node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 538, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExceptionHandler(SqlExceptionHandler node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 538, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExceptionHandler(SqlExceptionHandler node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 538, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExceptionHandler(SqlExceptionHandler node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// SqlExceptionHandlerSection is the only type in this file routed to the statement hooks. A
    /// statement-level handler receives the whole handler section through them.
    /// </summary>
    [DelegateRequest(0, 539, VisitorRequest.Visit)]
    protected virtual void VisitExceptionHandlerSection(SqlExceptionHandlerSection node, TContext ctx)
    {
        // VisitStat receives the section node itself; the handlers inside it reach their own hooks
        // only if the traversal visits them separately.
        this.VisitStat(node, ctx);
    }

    [DelegateRequest(0, 539, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExceptionHandlerSection(SqlExceptionHandlerSection node, TContext ctx)
    {
        this.BeforeChildrenStat(node, ctx);
    }

    [DelegateRequest(0, 539, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExceptionHandlerSection(SqlExceptionHandlerSection node, TContext ctx)
    {
        this.AfterChildrenStat(node, ctx);
    }

    [DelegateRequest(0, 539, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExceptionHandlerSection(SqlExceptionHandlerSection node, TContext ctx)
    {
        this.EnterNodeStat(node, ctx);
    }

    [DelegateRequest(0, 539, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExceptionHandlerSection(SqlExceptionHandlerSection node, TContext ctx)
    {
        this.ExitNodeStat(node, ctx);
    }

    /// <summary>
    /// SqlExceptionNotFound uses number 540 with the exception-condition fallback.
    /// </summary>
    [DelegateRequest(0, 540, VisitorRequest.Visit)]
    protected virtual void VisitExceptionNotFound(SqlExceptionNotFound node, TContext ctx)
    {
        this.VisitExceptionCondition(node, ctx);
    }

    [DelegateRequest(0, 540, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExceptionNotFound(SqlExceptionNotFound node, TContext ctx)
    {
        this.BeforeChildrenExceptionCondition(node, ctx);
    }

    [DelegateRequest(0, 540, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExceptionNotFound(SqlExceptionNotFound node, TContext ctx)
    {
        this.AfterChildrenExceptionCondition(node, ctx);
    }

    [DelegateRequest(0, 540, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExceptionNotFound(SqlExceptionNotFound node, TContext ctx)
    {
        this.EnterNodeExceptionCondition(node, ctx);
    }

    [DelegateRequest(0, 540, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExceptionNotFound(SqlExceptionNotFound node, TContext ctx)
    {
        this.ExitNodeExceptionCondition(node, ctx);
    }

    /// <summary>
    /// SqlExceptionOrSequence, number 541, also falls back to the exception-condition hooks.
    /// </summary>
    [DelegateRequest(0, 541, VisitorRequest.Visit)]
    protected virtual void VisitExceptionOrSequence(SqlExceptionOrSequence node, TContext ctx)
    {
        this.VisitExceptionCondition(node, ctx);
    }

    /// <summary>
    /// Mirrors the other BeforeChildren hooks: it forwards to BeforeChildrenExceptionCondition with
    /// the same node and ctx.
    /// </summary>
    [DelegateRequest(0, 541, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExceptionOrSequence(SqlExceptionOrSequence node, TContext ctx)
    {
        this.BeforeChildrenExceptionCondition(node, ctx);
    }

}
