namespace Miberia.Pg.Sql.Ast;

using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

/// <summary>
/// A.U.T.O.G.E.N.E.R.A.T.E.D.     
/// 
/// This class must be implemented as partial
/// to fill in the delegated function for every
/// node by extending the DelegateProvider class
/// </summary>
public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    // Node: aggregate_option_clause

    [DelegateRequest(1, 118, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAggregateOptionClause(PgAggregateOptionClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        ExitNodeCompound(node, ctx);
    }

    // Node: aggregate_order_by

    [DelegateRequest(1, 119, VisitorRequest.Visit)]
    protected virtual void VisitAggregateOrderBy(PgAggregateOrderBy node, TContext ctx)
    {
        // Implement delegate action using the Data
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// No cast is needed here, because no overload in this class takes a compound node, so the call
    /// binds to the base compound hook.
    /// </summary>
    [DelegateRequest(1, 119, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAggregateOrderBy(PgAggregateOrderBy node, TContext ctx)
    {
        // Implement delegate action using the Data
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Falls back to the compound hook after the children are walked.
    /// </summary>
    [DelegateRequest(1, 119, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAggregateOrderBy(PgAggregateOrderBy node, TContext ctx)
    {
        // Implement delegate action using the Data
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Entry falls back to the compound hook. The attribute number is shared with the other hooks
    /// of this node.
    /// </summary>
    [DelegateRequest(1, 119, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAggregateOrderBy(PgAggregateOrderBy node, TContext ctx)
    {
        // Implement delegate action using the Data
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Exit falls back to the compound hook, matching entry.
    /// </summary>
    [DelegateRequest(1, 119, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAggregateOrderBy(PgAggregateOrderBy node, TContext ctx)
    {
        // Implement delegate action using the Data
        ExitNodeCompound(node, ctx);
    }

    // Node: create_aggregate_statement

    [DelegateRequest(1, 120, VisitorRequest.Visit)]
    protected virtual void VisitCreateAggregateStatement(PgCreateAggregateStatement node, TContext ctx)
    {
        // Implement delegate action using the Data
        VisitDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);
    }

    /// <summary>
    /// The node is cast to SqlDataDefinitionLanguage, so this node falls back to the data
    /// definition hook and not to the compound hook its siblings use. Overriding the data
    /// definition hooks therefore also affects CREATE AGGREGATE.
    /// </summary>
    [DelegateRequest(1, 120, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateAggregateStatement(PgCreateAggregateStatement node, TContext ctx)
    {
        // Implement delegate action using the Data
        BeforeChildrenDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Like the other hooks for this node, it falls back to the data definition hook. Keep all five
    /// hooks of a node on the same fallback so that the enter, visit and exit steps stay paired.
    /// </summary>
    [DelegateRequest(1, 120, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateAggregateStatement(PgCreateAggregateStatement node, TContext ctx)
    {
        // Implement delegate action using the Data
        AfterChildrenDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Falls back to the data definition hook. A subclass that overrides only the general data
    /// definition hooks still sees this node.
    /// </summary>
    [DelegateRequest(1, 120, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateAggregateStatement(PgCreateAggregateStatement node, TContext ctx)
    {
        // Implement delegate action using the Data
        EnterNodeDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Keep this fallback on the same base hook as EnterNode for this node, so that per-node state
    /// opened on entry is closed on exit.
    /// </summary>
    [DelegateRequest(1, 120, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateAggregateStatement(PgCreateAggregateStatement node, TContext ctx)
    {
        // Implement delegate action using the Data
        ExitNodeDataDefinitionLanguage(node, ctx);
    }

    // Node: encoding_attribute

    [DelegateRequest(1, 121, VisitorRequest.Visit)]
    protected virtual void VisitEncodingAttribute(PgEncodingAttribute node, TContext ctx)
    {
        // Implement delegate action using the Data
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Forwards to the compound hook before the children are walked.
    /// </summary>
    [DelegateRequest(1, 121, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEncodingAttribute(PgEncodingAttribute node, TContext ctx)
    {
        // Implement delegate action using the Data
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Forwards to the compound hook after the children are walked.
    /// </summary>
    [DelegateRequest(1, 121, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEncodingAttribute(PgEncodingAttribute node, TContext ctx)
    {
        // Implement delegate action using the Data
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Entry falls back to the compound hook.
    /// </summary>
    [DelegateRequest(1, 121, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEncodingAttribute(PgEncodingAttribute node, TContext ctx)
    {
        // Implement delegate action using the Data
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Exit falls back to the compound hook.
    /// </summary>
    [DelegateRequest(1, 121, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEncodingAttribute(PgEncodingAttribute node, TContext ctx)
    {
        // Implement delegate action using the Data
        ExitNodeCompound(node, ctx);
    }

    // Node: owner_attribute

    [DelegateRequest(1, 122, VisitorRequest.Visit)]
    protected virtual void VisitOwnerAttribute(PgOwnerAttribute node, TContext ctx)
    {
        // Implement delegate action using the Data
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Forwards to the compound hook before the children are walked.
    /// </summary>
    [DelegateRequest(1, 122, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOwnerAttribute(PgOwnerAttribute node, TContext ctx)
    {
        // Implement delegate action using the Data
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Forwards to the compound hook after the children are walked.
    /// </summary>
    [DelegateRequest(1, 122, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOwnerAttribute(PgOwnerAttribute node, TContext ctx)
    {
        // Implement delegate action using the Data
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Entry falls back to the compound hook.
    /// </summary>
    [DelegateRequest(1, 122, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOwnerAttribute(PgOwnerAttribute node, TContext ctx)
    {
        // Implement delegate action using the Data
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Exit falls back to the compound hook.
    /// </summary>
    [DelegateRequest(1, 122, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOwnerAttribute(PgOwnerAttribute node, TContext ctx)
    {
        // Implement delegate action using the Data
        ExitNodeCompound(node, ctx);
    }

    // Node: PgCostClause

    [DelegateRequest(1, 123, VisitorRequest.Visit)]
    protected virtual void VisitCostClause(PgCostClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.VisitCompound((SqlCompound)node, ctx);
    }

    /// <summary>
    /// The cast to the base provider and to SqlCompound reaches the general compound hook directly.
    /// An override of the compound hook in a subclass still runs, because the call stays virtual.
    /// </summary>
    [DelegateRequest(1, 123, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCostClause(PgCostClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Forwards to the compound hook. Every node of this kind ends up in the same handler unless
    /// this method is overridden.
    /// </summary>
    [DelegateRequest(1, 123, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCostClause(PgCostClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Each of the five hooks for a node carries the same pair of numbers in its attribute and
    /// differs only in the request kind. A new hook for this node must reuse that pair.
    /// </summary>
    [DelegateRequest(1, 123, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCostClause(PgCostClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Exit falls back to the compound hook, like entry, so the two stay symmetric.
    /// </summary>
    [DelegateRequest(1, 123, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCostClause(PgCostClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.ExitNodeCompound(node, ctx);
    }

    // Node: PgCreateFunction

    [DelegateRequest(1, 124, VisitorRequest.Visit)]
    protected virtual void VisitCreateFunction(PgCreateFunction node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.VisitCreateFunction((SqlCreateFunction)node, ctx);
    }

    /// <summary>
    /// The casts pick the SqlCreateFunction overload in the base class. Without them, overload
    /// resolution would choose this class's PgCreateFunction overload and call itself until the
    /// stack overflows.
    /// </summary>
    [DelegateRequest(1, 124, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateFunction(PgCreateFunction node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.BeforeChildrenCreateFunction((SqlCreateFunction)node, ctx);
    }

    /// <summary>
    /// The cast to SqlCreateFunction must stay. A PgCreateFunction argument would bind back to this
    /// method instead of the base hook.
    /// </summary>
    [DelegateRequest(1, 124, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateFunction(PgCreateFunction node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.AfterChildrenCreateFunction((SqlCreateFunction)node, ctx);
    }

    /// <summary>
    /// Casting the node to SqlCreateFunction is what sends the call to the base EnterNode hook
    /// rather than back into this one.
    /// </summary>
    [DelegateRequest(1, 124, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateFunction(PgCreateFunction node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.EnterNodeCreateFunction((SqlCreateFunction)node, ctx);
    }

    /// <summary>
    /// The cast to SqlCreateFunction ends the chain at the base ExitNode hook. Removing it would
    /// make this method call itself.
    /// </summary>
    [DelegateRequest(1, 124, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateFunction(PgCreateFunction node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.ExitNodeCreateFunction((SqlCreateFunction)node, ctx);
    }

    // Node: PgLeakProofClause

    [DelegateRequest(1, 125, VisitorRequest.Visit)]
    protected virtual void VisitLeakproofClause(PgLeakproofClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.VisitCompound((SqlCompound)node, ctx);
    }

    /// <summary>
    /// Forwards to the general compound hook. The casts only choose the base overload and do not
    /// change how the node is dispatched.
    /// </summary>
    [DelegateRequest(1, 125, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLeakproofClause(PgLeakproofClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Falls back to the compound hook after the children have been walked.
    /// </summary>
    [DelegateRequest(1, 125, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLeakproofClause(PgLeakproofClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Entry falls back to the compound hook.
    /// </summary>
    [DelegateRequest(1, 125, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLeakproofClause(PgLeakproofClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Exit falls back to the compound hook. Override this method together with EnterNode to keep
    /// the two paired.
    /// </summary>
    [DelegateRequest(1, 125, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLeakproofClause(PgLeakproofClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.ExitNodeCompound(node, ctx);
    }

    // Node: PgParallelClause

    [DelegateRequest(1, 126, VisitorRequest.Visit)]
    protected virtual void VisitParallelClause(PgParallelClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.VisitCompound(node, ctx);
    }

    /// <summary>
    /// Forwards to the compound hook before the children are walked.
    /// </summary>
    [DelegateRequest(1, 126, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenParallelClause(PgParallelClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Forwards to the compound hook after the children are walked.
    /// </summary>
    [DelegateRequest(1, 126, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParallelClause(PgParallelClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Entry falls back to the compound hook.
    /// </summary>
    [DelegateRequest(1, 126, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParallelClause(PgParallelClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Exit falls back to the compound hook.
    /// </summary>
    [DelegateRequest(1, 126, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParallelClause(PgParallelClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.ExitNodeCompound(node, ctx);
    }

    // Node: PgReturnBehaviorClause

    [DelegateRequest(1, 127, VisitorRequest.Visit)]
    protected virtual void VisitReturnBehaviorClause(PgReturnBehaviorClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.VisitCompound(node, ctx);
    }

    /// <summary>
    /// Forwards to the compound hook before the children are walked.
    /// </summary>
    [DelegateRequest(1, 127, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenReturnBehaviorClause(PgReturnBehaviorClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Forwards to the compound hook after the children are walked.
    /// </summary>
    [DelegateRequest(1, 127, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenReturnBehaviorClause(PgReturnBehaviorClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Entry falls back to the compound hook.
    /// </summary>
    [DelegateRequest(1, 127, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeReturnBehaviorClause(PgReturnBehaviorClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Exit falls back to the compound hook.
    /// </summary>
    [DelegateRequest(1, 127, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeReturnBehaviorClause(PgReturnBehaviorClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.ExitNodeCompound((SqlCompound)node, ctx);
    }

    // Node: PgRoutineBodyDollarTag

    [DelegateRequest(1, 128, VisitorRequest.Visit)]
    protected virtual void VisitRoutineBodyDollarTag(PgRoutineBodyDollarTag node, TContext ctx)
    {
        // Implement delegate action using the Data
        VisitRoutineBodyOptions((SqlRoutineBodyOptions)node, ctx);
    }

    /// <summary>
    /// The node is cast to SqlRoutineBodyOptions, so dollar-tag bodies reach the routine body
    /// options hooks rather than the compound hooks.
    /// </summary>
    [DelegateRequest(1, 128, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRoutineBodyDollarTag(PgRoutineBodyDollarTag node, TContext ctx)
    {
        // Implement delegate action using the Data
        BeforeChildrenRoutineBodyOptions(node, ctx);
    }

    /// <summary>
    /// Falls back to the routine body options hook, matching the other hooks of this node.
    /// </summary>
    [DelegateRequest(1, 128, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRoutineBodyDollarTag(PgRoutineBodyDollarTag node, TContext ctx)
    {
        // Implement delegate action using the Data
        AfterChildrenRoutineBodyOptions(node, ctx);
    }

    /// <summary>
    /// Entry is routed to the routine body options hook, so overriding that hook also covers this
    /// node.
    /// </summary>
    [DelegateRequest(1, 128, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRoutineBodyDollarTag(PgRoutineBodyDollarTag node, TContext ctx)
    {
        // Implement delegate action using the Data
        EnterNodeRoutineBodyOptions(node, ctx);
    }

    /// <summary>
    /// Exit is routed to the same base hook family as entry, which keeps enter and exit paired for
    /// this node.
    /// </summary>
    [DelegateRequest(1, 128, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRoutineBodyDollarTag(PgRoutineBodyDollarTag node, TContext ctx)
    {
        // Implement delegate action using the Data
        ExitNodeRoutineBodyOptions(node, ctx);
    }

    // Node: PgRowsClause

    [DelegateRequest(1, 129, VisitorRequest.Visit)]
    protected virtual void VisitRowsClause(PgRowsClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.VisitCompound(node, ctx);
    }

    /// <summary>
    /// Forwards to the compound hook before the children are walked.
    /// </summary>
    [DelegateRequest(1, 129, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRowsClause(PgRowsClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Forwards to the compound hook after the children are walked.
    /// </summary>
    [DelegateRequest(1, 129, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRowsClause(PgRowsClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Entry falls back to the compound hook.
    /// </summary>
    [DelegateRequest(1, 129, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRowsClause(PgRowsClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Exit falls back to the compound hook.
    /// </summary>
    [DelegateRequest(1, 129, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRowsClause(PgRowsClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.ExitNodeCompound(node, ctx);
    }

    // Node: PgSupportFunctionClause

    [DelegateRequest(1, 130, VisitorRequest.Visit)]
    protected virtual void VisitSupportFunctionClause(PgSupportFunctionClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.VisitCompound(node, ctx);
    }

    /// <summary>
    /// Forwards to the compound hook before the children are walked.
    /// </summary>
    [DelegateRequest(1, 130, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSupportFunctionClause(PgSupportFunctionClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Forwards to the compound hook after the children are walked.
    /// </summary>
    [DelegateRequest(1, 130, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSupportFunctionClause(PgSupportFunctionClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Entry falls back to the compound hook.
    /// </summary>
    [DelegateRequest(1, 130, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSupportFunctionClause(PgSupportFunctionClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Exit falls back to the compound hook.
    /// </summary>
    [DelegateRequest(1, 130, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSupportFunctionClause(PgSupportFunctionClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.ExitNodeCompound(node, ctx);
    }

    // Node: PgWindowRoutineClause

    [DelegateRequest(1, 131, VisitorRequest.Visit)]
    protected virtual void VisitWindowRoutineClause(PgWindowRoutineClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.VisitCompound(node, ctx);
    }

    /// <summary>
    /// Forwards to the compound hook before the children are walked.
    /// </summary>
    [DelegateRequest(1, 131, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWindowRoutineClause(PgWindowRoutineClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Forwards to the compound hook after the children are walked.
    /// </summary>
    [DelegateRequest(1, 131, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWindowRoutineClause(PgWindowRoutineClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Entry falls back to the compound hook.
    /// </summary>
    [DelegateRequest(1, 131, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWindowRoutineClause(PgWindowRoutineClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Exit falls back to the compound hook.
    /// </summary>
    [DelegateRequest(1, 131, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWindowRoutineClause(PgWindowRoutineClause node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.ExitNodeCompound(node, ctx);
    }

    // Node: create_group

    [DelegateRequest(1, 132, VisitorRequest.Visit)]
    protected virtual void VisitCreateGroup(PgCreateGroup node, TContext ctx)
    {
        // Implement delegate action using the Data
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Forwards to the compound hook before the children are walked.
    /// </summary>
    [DelegateRequest(1, 132, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateGroup(PgCreateGroup node, TContext ctx)
    {
        // Implement delegate action using the Data
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Forwards to the compound hook after the children are walked.
    /// </summary>
    [DelegateRequest(1, 132, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateGroup(PgCreateGroup node, TContext ctx)
    {
        // Implement delegate action using the Data
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Entry falls back to the compound hook.
    /// </summary>
    [DelegateRequest(1, 132, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateGroup(PgCreateGroup node, TContext ctx)
    {
        // Implement delegate action using the Data
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Exit falls back to the compound hook.
    /// </summary>
    [DelegateRequest(1, 132, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateGroup(PgCreateGroup node, TContext ctx)
    {
        // Implement delegate action using the Data
        ExitNodeCompound(node, ctx);
    }

    // Node: PgCreateIndex

    [DelegateRequest(1, 133, VisitorRequest.Visit)]
    protected virtual void VisitCreateIndex(PgCreateIndex node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.VisitCreateIndex((SqlCreateIndex)node, ctx);
    }

    /// <summary>
    /// The casts select the SqlCreateIndex overload in the base class. With a PgCreateIndex
    /// argument the call would bind back to this method and never return.
    /// </summary>
    [DelegateRequest(1, 133, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateIndex(PgCreateIndex node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.BeforeChildrenCreateIndex((SqlCreateIndex)node, ctx);
    }

    /// <summary>
    /// Casting the node to SqlCreateIndex sends the call to the base AfterChildren hook rather than
    /// to this method.
    /// </summary>
    [DelegateRequest(1, 133, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateIndex(PgCreateIndex node, TContext ctx)
    {
        // Implement delegate action using the Data
        this.AfterChildrenCreateIndex((SqlCreateIndex)node, ctx);
    }

}
