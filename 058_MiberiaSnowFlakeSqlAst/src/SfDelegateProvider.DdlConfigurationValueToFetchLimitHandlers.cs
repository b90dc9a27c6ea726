/*
 * Routes visitor events for a set of Snowflake AST node types to more general handlers, so a
 * subclass can override the handling of one node type or of a whole family of node types. Every
 * method carries DelegateRequest: the second argument is shared by the handlers of one node type,
 * and the VisitorRequest value names the traversal event (Visit, BeforeChildren, AfterChildren,
 * EnterNode or ExitNode). Most node types forward through this to the virtual SfCompound handlers,
 * which then call the SqlDelegateProvider implementation. Column and constraint actions forward to
 * the SfAlterTableAction handlers. Fetch limits and base transactions are cast to their ANSI SQL
 * types, and a few handlers call base directly, which bypasses the SfCompound handlers.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{

    /// <summary>
    /// The first attribute argument is 1 on every handler in this file. The second is 340 on all
    /// handlers for SfDdlConfigurationValue and a different value for each other node type. The
    /// third registers this method for the BeforeChildren event.
    /// </summary>
    [DelegateRequest(1, 340, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDdlConfigurationValue(SfDdlConfigurationValue node, TContext ctx)
    {
        // Calling through this is a virtual call, so a subclass override of
        // BeforeChildrenCompound(SfCompound) also runs for configuration values. Switching to
        // base. would bypass that override for this node type.
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 340, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDdlConfigurationValue(SfDdlConfigurationValue node, TContext ctx)
    {
        // Like the other three handlers for this node type, this only forwards. Its behaviour is
        // therefore whatever the SfCompound handler for the same event does.
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 340, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDdlConfigurationValue(SfDdlConfigurationValue node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 340, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDdlConfigurationValue(SfDdlConfigurationValue node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// SfDataType is not routed through the SfCompound handlers. Each of its five events goes
    /// straight to the ANSI SQL data-type handler instead.
    /// </summary>
    [DelegateRequest(1, 341, VisitorRequest.Visit)]
    protected virtual void VisitDataType(SfDataType node, TContext ctx)
    {
        // base. is a non-virtual call to SqlDelegateProvider's implementation. A subclass override
        // of the base class's data-type handler therefore does not run from here; overriding this
        // method is the hook for Snowflake data types.
        base.VisitDataType(node, ctx);
    }

    [DelegateRequest(1, 341, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDataType(SfDataType node, TContext ctx)
    {
        base.BeforeChildrenDataType(node, ctx);
    }

    [DelegateRequest(1, 341, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDataType(SfDataType node, TContext ctx)
    {
        base.AfterChildrenDataType(node, ctx);
    }

    [DelegateRequest(1, 341, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDataType(SfDataType node, TContext ctx)
    {
        base.EnterNodeDataType(node, ctx);
    }

    [DelegateRequest(1, 341, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDataType(SfDataType node, TContext ctx)
    {
        // The exit event uses the same direct base call as the other four data-type events, so all
        // five stay consistent.
        base.ExitNodeDataType(node, ctx);
    }

    /// <summary>
    /// Scope types are treated as plain compound nodes.
    /// </summary>
    [DelegateRequest(1, 342, VisitorRequest.Visit)]
    protected virtual void VisitScopeType(SfScopeType node, TContext ctx)
    {
        // Trace for a scope type n: VisitScopeType(n, ctx) calls the virtual
        // VisitCompound(SfCompound), and that calls base.VisitCompound. A subclass can intercept
        // either at the scope-type level or at the compound level.
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 342, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenScopeType(SfScopeType node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 342, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenScopeType(SfScopeType node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 342, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeScopeType(SfScopeType node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 342, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeScopeType(SfScopeType node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Session set or unset nodes share the compound path, identical in shape to scope types.
    /// </summary>
    [DelegateRequest(1, 343, VisitorRequest.Visit)]
    protected virtual void VisitAlterSessionSetOrUnset(SfAlterSessionSetOrUnset node, TContext ctx)
    {
        // Overload resolution binds this call to the SfCompound handler declared in this class. In
        // C#, an applicable method in the derived class wins over base-class overloads.
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 343, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterSessionSetOrUnset(SfAlterSessionSetOrUnset node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 343, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterSessionSetOrUnset(SfAlterSessionSetOrUnset node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 343, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterSessionSetOrUnset(SfAlterSessionSetOrUnset node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 343, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterSessionSetOrUnset(SfAlterSessionSetOrUnset node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Stream sources are likewise forwarded unchanged to the compound handlers for every event.
    /// </summary>
    [DelegateRequest(1, 344, VisitorRequest.Visit)]
    protected virtual void VisitCreateStreamSource(SfCreateStreamSource node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 344, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateStreamSource(SfCreateStreamSource node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 344, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateStreamSource(SfCreateStreamSource node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 344, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateStreamSource(SfCreateStreamSource node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 344, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateStreamSource(SfCreateStreamSource node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// SfAlterTableAction is the shared target of the column-action and constraint-action handlers
    /// below. Changing these five methods changes how all three node types are handled.
    /// </summary>
    [DelegateRequest(1, 345, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableAction(SfAlterTableAction node, TContext ctx)
    {
        // This is a direct base call, so the chain for alter-table actions ends in
        // SqlDelegateProvider's implementation without passing through the SfCompound handlers.
        base.VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 345, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterTableAction(SfAlterTableAction node, TContext ctx)
    {
        base.BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 345, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterTableAction(SfAlterTableAction node, TContext ctx)
    {
        base.AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 345, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterTableAction(SfAlterTableAction node, TContext ctx)
    {
        base.EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 345, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterTableAction(SfAlterTableAction node, TContext ctx)
    {
        base.ExitNodeAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Column actions are handled as alter-table actions, not as generic compound nodes.
    /// </summary>
    [DelegateRequest(1, 346, VisitorRequest.Visit)]
    protected virtual void VisitColumnAction(SfColumnAction node, TContext ctx)
    {
        // Trace for a column action c: VisitColumnAction(c, ctx) calls the virtual
        // VisitAlterTableAction, which calls base.VisitAlterTableAction. An override of either
        // Snowflake method sees c.
        this.VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 346, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenColumnAction(SfColumnAction node, TContext ctx)
    {
        // The same pairing of event to event holds here. BeforeChildren forwards only to
        // BeforeChildren, so the order of events the traversal raises is kept intact.
        this.BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 346, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenColumnAction(SfColumnAction node, TContext ctx)
    {
        this.AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 346, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeColumnAction(SfColumnAction node, TContext ctx)
    {
        this.EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 346, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeColumnAction(SfColumnAction node, TContext ctx)
    {
        this.ExitNodeAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Constraint actions follow the same two-step chain as column actions.
    /// </summary>
    [DelegateRequest(1, 347, VisitorRequest.Visit)]
    protected virtual void VisitConstraintAction(SfConstraintAction node, TContext ctx)
    {
        // Goes through this rather than base so that a subclass override of the alter-table action
        // handler also covers constraint actions.
        this.VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 347, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConstraintAction(SfConstraintAction node, TContext ctx)
    {
        this.BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 347, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConstraintAction(SfConstraintAction node, TContext ctx)
    {
        this.AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 347, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConstraintAction(SfConstraintAction node, TContext ctx)
    {
        this.EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(1, 347, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConstraintAction(SfConstraintAction node, TContext ctx)
    {
        this.ExitNodeAlterTableAction(node, ctx);
    }

    /// <summary>
    /// Inline view constraints are forwarded to the compound handlers, not to the alter-table
    /// action handlers used by the constraint actions above.
    /// </summary>
    [DelegateRequest(1, 348, VisitorRequest.Visit)]
    protected virtual void VisitInlineViewConstraint(SfInlineViewConstraint node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 348, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInlineViewConstraint(SfInlineViewConstraint node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 348, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInlineViewConstraint(SfInlineViewConstraint node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 348, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInlineViewConstraint(SfInlineViewConstraint node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 348, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInlineViewConstraint(SfInlineViewConstraint node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Each COPY INTO source element goes through the compound handlers for all five events.
    /// </summary>
    [DelegateRequest(1, 349, VisitorRequest.Visit)]
    protected virtual void VisitCopyIntoSourceElement(SfCopyIntoSourceElement node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 349, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCopyIntoSourceElement(SfCopyIntoSourceElement node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 349, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCopyIntoSourceElement(SfCopyIntoSourceElement node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 349, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCopyIntoSourceElement(SfCopyIntoSourceElement node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 349, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCopyIntoSourceElement(SfCopyIntoSourceElement node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Multi-table insert values follow the same compound routing.
    /// </summary>
    [DelegateRequest(1, 350, VisitorRequest.Visit)]
    protected virtual void VisitMultiTableInsertValues(SfMultiTableInsertValues node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 350, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMultiTableInsertValues(SfMultiTableInsertValues node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 350, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMultiTableInsertValues(SfMultiTableInsertValues node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 350, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMultiTableInsertValues(SfMultiTableInsertValues node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 350, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMultiTableInsertValues(SfMultiTableInsertValues node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// This is the common landing point for most node types in this file. An override here affects
    /// every type that forwards through this, but not the types that call base.VisitCompound
    /// directly.
    /// </summary>
    [DelegateRequest(1, 351, VisitorRequest.Visit)]
    protected virtual void VisitCompound(SfCompound node, TContext ctx)
    {
        // Hands the node to the ANSI SQL provider's compound handling. This is where the
        // Snowflake-specific forwarding chain ends for compound nodes.
        base.VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 351, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCompound(SfCompound node, TContext ctx)
    {
        base.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 351, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCompound(SfCompound node, TContext ctx)
    {
        base.AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Enter and exit events for compound nodes end in the base class in the same way as Visit and
    /// the children events.
    /// </summary>
    [DelegateRequest(1, 351, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCompound(SfCompound node, TContext ctx)
    {
        base.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 351, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCompound(SfCompound node, TContext ctx)
    {
        base.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Fetch limits are routed into the ANSI SQL select-body-clause handlers, not into the compound
    /// handlers.
    /// </summary>
    [DelegateRequest(1, 352, VisitorRequest.Visit)]
    protected virtual void VisitFetchLimit(SfFetchLimit node, TContext ctx)
    {
        // The explicit cast to SqlSelectBodyClause binds the call to the handler declared for that
        // parameter type.
        this.VisitSelectBodyClause((SqlSelectBodyClause)node, ctx);
    }

    [DelegateRequest(1, 352, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFetchLimit(SfFetchLimit node, TContext ctx)
    {
        // Each of the five fetch-limit events uses the same cast, so all events for a fetch limit
        // reach handlers of one parameter type.
        this.BeforeChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
    }

    [DelegateRequest(1, 352, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFetchLimit(SfFetchLimit node, TContext ctx)
    {
        this.AfterChildrenSelectBodyClause((SqlSelectBodyClause)node, ctx);
    }

    [DelegateRequest(1, 352, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFetchLimit(SfFetchLimit node, TContext ctx)
    {
        this.EnterNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
    }

    [DelegateRequest(1, 352, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFetchLimit(SfFetchLimit node, TContext ctx)
    {
        this.ExitNodeSelectBodyClause((SqlSelectBodyClause)node, ctx);
    }

    /// <summary>
    /// Base transactions are routed into the ANSI SQL transaction-control-language handlers.
    /// </summary>
    [DelegateRequest(1, 353, VisitorRequest.Visit)]
    protected virtual void VisitBaseTransaction(SfBaseTransaction node, TContext ctx)
    {
        // Casting to SqlTransactionControlLanguage fixes which overload the call binds to, just as
        // the fetch-limit handlers do for select-body clauses.
        this.VisitTransactionControlLanguage((SqlTransactionControlLanguage)node, ctx);
    }

    [DelegateRequest(1, 353, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBaseTransaction(SfBaseTransaction node, TContext ctx)
    {
        this.BeforeChildrenTransactionControlLanguage((SqlTransactionControlLanguage)node, ctx);
    }

    [DelegateRequest(1, 353, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBaseTransaction(SfBaseTransaction node, TContext ctx)
    {
        this.AfterChildrenTransactionControlLanguage((SqlTransactionControlLanguage)node, ctx);
    }

    [DelegateRequest(1, 353, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBaseTransaction(SfBaseTransaction node, TContext ctx)
    {
        this.EnterNodeTransactionControlLanguage((SqlTransactionControlLanguage)node, ctx);
    }

    [DelegateRequest(1, 353, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBaseTransaction(SfBaseTransaction node, TContext ctx)
    {
        this.ExitNodeTransactionControlLanguage((SqlTransactionControlLanguage)node, ctx);
    }

    /// <summary>
    /// Unlike get options, caller-or-owner nodes call base directly. The SfCompound handlers in
    /// this class and their overrides are not called from here.
    /// </summary>
    [DelegateRequest(1, 354, VisitorRequest.Visit)]
    protected virtual void VisitCallerOrOwner(SfCallerOrOwner node, TContext ctx)
    {
        // Only SqlDelegateProvider's compound implementation is reached from this call. Overriding
        // VisitCompound(SfCompound) alone will not change how these nodes are visited.
        base.VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 354, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCallerOrOwner(SfCallerOrOwner node, TContext ctx)
    {
        base.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 354, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCallerOrOwner(SfCallerOrOwner node, TContext ctx)
    {
        base.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 354, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCallerOrOwner(SfCallerOrOwner node, TContext ctx)
    {
        base.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 354, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCallerOrOwner(SfCallerOrOwner node, TContext ctx)
    {
        base.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Get options use this, so they pass through the virtual SfCompound handlers before reaching
    /// the base class.
    /// </summary>
    [DelegateRequest(1, 355, VisitorRequest.Visit)]
    protected virtual void VisitGetOption(SfGetOption node, TContext ctx)
    {
        // Compare with VisitCallerOrOwner: the extra virtual hop here is the only difference in
        // routing between the two node types.
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 355, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenGetOption(SfGetOption node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 355, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenGetOption(SfGetOption node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 355, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeGetOption(SfGetOption node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 355, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeGetOption(SfGetOption node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Global-or-local nodes use the direct base route, the same as caller-or-owner nodes.
    /// </summary>
    [DelegateRequest(1, 356, VisitorRequest.Visit)]
    protected virtual void VisitGlobalOrLocal(SfGlobalOrLocal node, TContext ctx)
    {
        // The SfCompound handler is not called from here, so any change to compound handling in
        // this class leaves these nodes unaffected.
        base.VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 356, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenGlobalOrLocal(SfGlobalOrLocal node, TContext ctx)
    {
        base.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 356, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenGlobalOrLocal(SfGlobalOrLocal node, TContext ctx)
    {
        // Each handler shown for global-or-local nodes ends in the base class, not in this class's
        // compound handlers.
        base.AfterChildrenCompound(node, ctx);
    }
}
