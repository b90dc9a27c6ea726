/*
 * Routes visitor callbacks for dialect-specific SQL syntax-tree nodes to the handlers the base
 * provider already has for broader node kinds. Each node kind gets one virtual method per visitor
 * phase: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. Each method is tagged with
 * an attribute that names the node-kind constant and the phase. Each body only forwards the same
 * node and the unchanged context to the matching general handler. So overriding a general handler
 * affects every variant routed to it, and overriding one method here changes just that variant. No
 * state is kept between calls.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

[Zenletia.Common.Tools.DelegateProviderBase.DelegateProviderRoot(1, 871)]
public abstract partial class TdDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{

    /// <summary>
    /// The attribute names the node-kind constant and the visitor phase this method answers. Keep
    /// both in step with the parameter type and the handler family the body forwards to; a
    /// mismatched phase would send an enter event to, say, an exit handler.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._InsertionTargetConnector, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInsertionTargetConnector(global::Miberia.T12Data.Sql.Ast.TdInsertionTargetConnector node, TContext ctx)
    {
        // The explicit cast fixes the argument's static type as SqlInsertionTarget. Overload
        // resolution therefore picks the general insertion-target handler rather than any overload
        // with a more specific parameter. The call goes through this, so a subclass override of
        // that handler is reached if the handler is virtual.
        this.EnterNodeInsertionTarget((SqlInsertionTarget)node, ctx);
    }

    /// <summary>
    /// Exit counterpart of the connector's EnterNode mapping above; the constant and request kind
    /// must match the one above except for the phase.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._InsertionTargetConnector, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInsertionTargetConnector(global::Miberia.T12Data.Sql.Ast.TdInsertionTargetConnector node, TContext ctx)
    {
        // Uses the same cast and handler family as the enter step, so a connector's enter and exit
        // both arrive as insertion-target events and paired bookkeeping in those handlers stays
        // balanced.
        this.ExitNodeInsertionTarget((SqlInsertionTarget)node, ctx);
    }

    /// <summary>
    /// Insert statements with isolated loading get no handling of their own. All five phases of
    /// this kind, this one included, go to the plain insert-statement handlers, so insert logic
    /// written there also covers this variant.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._InsertStatementWithIsolatedLoading, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitInsertStatementWithIsolatedLoading(global::Miberia.T12Data.Sql.Ast.TdInsertStatementWithIsolatedLoading node, TContext ctx)
    {
        // Unlike the connector mappings, there is no cast here. The node is passed with its own
        // static type, and overload resolution picks whichever insert-statement overload accepts
        // it.
        this.VisitInsertStatement(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._InsertStatementWithIsolatedLoading, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInsertStatementWithIsolatedLoading(global::Miberia.T12Data.Sql.Ast.TdInsertStatementWithIsolatedLoading node, TContext ctx)
    {
        // BeforeChildren maps to BeforeChildren. Each phase of a kind must forward to the same
        // phase of the general handler, or handlers that pair a before-step with an after-step
        // would see unmatched calls.
        this.BeforeChildrenInsertStatement(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._InsertStatementWithIsolatedLoading, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInsertStatementWithIsolatedLoading(global::Miberia.T12Data.Sql.Ast.TdInsertStatementWithIsolatedLoading node, TContext ctx)
    {
        // After-children step for the same variant, still routed to the plain insert-statement
        // family.
        this.AfterChildrenInsertStatement(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._InsertStatementWithIsolatedLoading, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInsertStatementWithIsolatedLoading(global::Miberia.T12Data.Sql.Ast.TdInsertStatementWithIsolatedLoading node, TContext ctx)
    {
        // Enter step; pairs with the exit mapping two methods below.
        this.EnterNodeInsertStatement(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._InsertStatementWithIsolatedLoading, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInsertStatementWithIsolatedLoading(global::Miberia.T12Data.Sql.Ast.TdInsertStatementWithIsolatedLoading node, TContext ctx)
    {
        this.ExitNodeInsertStatement(node, ctx);
    }

    /// <summary>
    /// Values-sequence nodes are routed to the handler family named IntoValues, not one named after
    /// the node. When tracing what runs for a values sequence, follow the IntoValues methods.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._InsertValuesSequence, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitInsertValuesSequence(global::Miberia.T12Data.Sql.Ast.TdInsertValuesSequence node, TContext ctx)
    {
        // Forwards without a cast, the same as the isolated-loading insert above.
        this.VisitInsertIntoValues(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._InsertValuesSequence, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInsertValuesSequence(global::Miberia.T12Data.Sql.Ast.TdInsertValuesSequence node, TContext ctx)
    {
        // Same values-insert family, before-children phase.
        this.BeforeChildrenInsertIntoValues(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._InsertValuesSequence, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInsertValuesSequence(global::Miberia.T12Data.Sql.Ast.TdInsertValuesSequence node, TContext ctx)
    {
        // After-children phase; the node still reaches the values-insert handlers in its dialect
        // type.
        this.AfterChildrenInsertIntoValues(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._InsertValuesSequence, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInsertValuesSequence(global::Miberia.T12Data.Sql.Ast.TdInsertValuesSequence node, TContext ctx)
    {
        // Enter phase, matched by the exit mapping below it.
        this.EnterNodeInsertIntoValues(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._InsertValuesSequence, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInsertValuesSequence(global::Miberia.T12Data.Sql.Ast.TdInsertValuesSequence node, TContext ctx)
    {
        // Last phase of the values-sequence kind; all five of its phases go to the IntoValues
        // family.
        this.ExitNodeInsertIntoValues(node, ctx);
    }

    /// <summary>
    /// The Stat kind forwards through base rather than this, unlike most kinds in this file. The
    /// next comment gives the reason.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._Stat, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitStat(global::Miberia.T12Data.Sql.Ast.TdStat node, TContext ctx)
    {
        // The base qualifier is needed here. With this, member lookup would prefer this class's
        // own VisitStat(TdStat), which accepts the node, and the method would call itself until
        // the stack overflowed. With base, the call binds straight to the base class's
        // implementation. As a result, a subclass that overrides the general Stat handler is not
        // reached from here; it has to override this method.
        base.VisitStat(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._Stat, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStat(global::Miberia.T12Data.Sql.Ast.TdStat node, TContext ctx)
    {
        // Same reasoning as the Visit mapping: a this call would select this class's
        // BeforeChildrenStat(TdStat) and recurse.
        base.BeforeChildrenStat(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._Stat, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStat(global::Miberia.T12Data.Sql.Ast.TdStat node, TContext ctx)
    {
        // Base-bound for the same reason; the base class's after-children handler runs directly.
        base.AfterChildrenStat(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._Stat, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStat(global::Miberia.T12Data.Sql.Ast.TdStat node, TContext ctx)
    {
        // The enter step is bound to the base class's implementation, not dispatched virtually.
        base.EnterNodeStat(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._Stat, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStat(global::Miberia.T12Data.Sql.Ast.TdStat node, TContext ctx)
    {
        // Exit step, base-bound like the other four Stat phases.
        base.ExitNodeStat(node, ctx);
    }

    /// <summary>
    /// Update-else-insert options are treated as ordinary update options in every phase.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._UpdateElseInsertOption, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitUpdateElseInsertOption(global::Miberia.T12Data.Sql.Ast.TdUpdateElseInsertOption node, TContext ctx)
    {
        // No cast. Overload resolution chooses the update-option handler from the node's static
        // type, so this variant and the where-or-all variant further down end up in the same
        // handler family.
        this.VisitUpdateOption(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._UpdateElseInsertOption, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUpdateElseInsertOption(global::Miberia.T12Data.Sql.Ast.TdUpdateElseInsertOption node, TContext ctx)
    {
        // Before-children step for this option, routed like its Visit mapping.
        this.BeforeChildrenUpdateOption(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._UpdateElseInsertOption, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUpdateElseInsertOption(global::Miberia.T12Data.Sql.Ast.TdUpdateElseInsertOption node, TContext ctx)
    {
        // After-children step; the same update-option family receives it.
        this.AfterChildrenUpdateOption(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._UpdateElseInsertOption, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUpdateElseInsertOption(global::Miberia.T12Data.Sql.Ast.TdUpdateElseInsertOption node, TContext ctx)
    {
        // Enter step; handlers that track nesting of update options will see this variant too.
        this.EnterNodeUpdateOption(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._UpdateElseInsertOption, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUpdateElseInsertOption(global::Miberia.T12Data.Sql.Ast.TdUpdateElseInsertOption node, TContext ctx)
    {
        // Exit step, closing the pair opened by the enter mapping above.
        this.ExitNodeUpdateOption(node, ctx);
    }

    /// <summary>
    /// Update statements, like Stat, forward through base. A this call could select this class's
    /// own TdUpdateStatement overload and recurse.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._UpdateStatement, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitUpdateStatement(global::Miberia.T12Data.Sql.Ast.TdUpdateStatement node, TContext ctx)
    {
        // Binds to the base class's update-statement handler directly. A subclass override of the
        // general update handler is therefore not reached for this node type, only an override of
        // this method.
        base.VisitUpdateStatement(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._UpdateStatement, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUpdateStatement(global::Miberia.T12Data.Sql.Ast.TdUpdateStatement node, TContext ctx)
    {
        // Base-bound before-children step, for the same reason as the Visit mapping.
        base.BeforeChildrenUpdateStatement(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._UpdateStatement, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUpdateStatement(global::Miberia.T12Data.Sql.Ast.TdUpdateStatement node, TContext ctx)
    {
        // Base-bound after-children step.
        base.AfterChildrenUpdateStatement(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._UpdateStatement, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUpdateStatement(global::Miberia.T12Data.Sql.Ast.TdUpdateStatement node, TContext ctx)
    {
        // Base-bound enter step.
        base.EnterNodeUpdateStatement(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._UpdateStatement, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUpdateStatement(global::Miberia.T12Data.Sql.Ast.TdUpdateStatement node, TContext ctx)
    {
        // Base-bound exit step; all five update-statement phases follow this pattern.
        base.ExitNodeUpdateStatement(node, ctx);
    }

    /// <summary>
    /// Where-or-all options share the update-option handlers with the update-else-insert option
    /// above. Logic written once there applies to both variants.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._UpdateWhereOrAllOption, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitUpdateWhereOrAllOption(global::Miberia.T12Data.Sql.Ast.TdUpdateWhereOrAllOption node, TContext ctx)
    {
        // Unlike the update-else-insert mapping, this one casts to SqlUpdateOption. The cast fixes
        // the overload chosen to the one taking that type, whatever other overloads accept the
        // dialect node.
        this.VisitUpdateOption((SqlUpdateOption)node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._UpdateWhereOrAllOption, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUpdateWhereOrAllOption(global::Miberia.T12Data.Sql.Ast.TdUpdateWhereOrAllOption node, TContext ctx)
    {
        // Same cast, same family, before-children phase.
        this.BeforeChildrenUpdateOption((SqlUpdateOption)node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._UpdateWhereOrAllOption, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUpdateWhereOrAllOption(global::Miberia.T12Data.Sql.Ast.TdUpdateWhereOrAllOption node, TContext ctx)
    {
        // After-children phase, again cast to the general option type.
        this.AfterChildrenUpdateOption((SqlUpdateOption)node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._UpdateWhereOrAllOption, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUpdateWhereOrAllOption(global::Miberia.T12Data.Sql.Ast.TdUpdateWhereOrAllOption node, TContext ctx)
    {
        // Enter phase; the cast keeps this on the SqlUpdateOption overload.
        this.EnterNodeUpdateOption((SqlUpdateOption)node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._UpdateWhereOrAllOption, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUpdateWhereOrAllOption(global::Miberia.T12Data.Sql.Ast.TdUpdateWhereOrAllOption node, TContext ctx)
    {
        // Exit phase, closing the enter step above.
        this.ExitNodeUpdateOption((SqlUpdateOption)node, ctx);
    }

    /// <summary>
    /// The update keyword-start node is handled as a general update start in every phase.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._UpdKeywordStart, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitUpdKeywordStart(global::Miberia.T12Data.Sql.Ast.TdUpdKeywordStart node, TContext ctx)
    {
        // The cast to SqlUpdateStart selects the general update-start overload. Handlers there
        // will see this node as the start of an update.
        this.VisitUpdateStart((SqlUpdateStart)node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._UpdKeywordStart, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUpdKeywordStart(global::Miberia.T12Data.Sql.Ast.TdUpdKeywordStart node, TContext ctx)
    {
        // Before-children step, routed with the same cast.
        this.BeforeChildrenUpdateStart((SqlUpdateStart)node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._UpdKeywordStart, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUpdKeywordStart(global::Miberia.T12Data.Sql.Ast.TdUpdKeywordStart node, TContext ctx)
    {
        // After-children step for the keyword-start node.
        this.AfterChildrenUpdateStart((SqlUpdateStart)node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._UpdKeywordStart, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUpdKeywordStart(global::Miberia.T12Data.Sql.Ast.TdUpdKeywordStart node, TContext ctx)
    {
        // Enter step; pairs with the exit mapping below.
        this.EnterNodeUpdateStart((SqlUpdateStart)node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._UpdKeywordStart, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUpdKeywordStart(global::Miberia.T12Data.Sql.Ast.TdUpdKeywordStart node, TContext ctx)
    {
        // Exit step; the five keyword-start phases all go to the update-start family.
        this.ExitNodeUpdateStart((SqlUpdateStart)node, ctx);
    }

    /// <summary>
    /// Batch references specifications reuse the general references-specification handlers, so they
    /// are processed like any other references clause.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._BatchReferencesSpecification, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitBatchReferencesSpecification(global::Miberia.T12Data.Sql.Ast.TdBatchReferencesSpecification node, TContext ctx)
    {
        // The cast to SqlReferencesSpecification selects the general overload; the node's runtime
        // type is unchanged.
        this.VisitReferencesSpecification((SqlReferencesSpecification)node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._BatchReferencesSpecification, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBatchReferencesSpecification(global::Miberia.T12Data.Sql.Ast.TdBatchReferencesSpecification node, TContext ctx)
    {
        // Before-children step, same target family and cast.
        this.BeforeChildrenReferencesSpecification((SqlReferencesSpecification)node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._BatchReferencesSpecification, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBatchReferencesSpecification(global::Miberia.T12Data.Sql.Ast.TdBatchReferencesSpecification node, TContext ctx)
    {
        // After-children step.
        this.AfterChildrenReferencesSpecification((SqlReferencesSpecification)node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._BatchReferencesSpecification, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBatchReferencesSpecification(global::Miberia.T12Data.Sql.Ast.TdBatchReferencesSpecification node, TContext ctx)
    {
        // Enter step, matched by the exit mapping below.
        this.EnterNodeReferencesSpecification((SqlReferencesSpecification)node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._BatchReferencesSpecification, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBatchReferencesSpecification(global::Miberia.T12Data.Sql.Ast.TdBatchReferencesSpecification node, TContext ctx)
    {
        // Exit step for the batch variant.
        this.ExitNodeReferencesSpecification((SqlReferencesSpecification)node, ctx);
    }

    /// <summary>
    /// The JSON-keys table operator is treated as a table reference in every phase. Code that
    /// gathers table references through the general handler also receives this operator.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._JsonKeysTableOperator, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitJsonKeysTableOperator(global::Miberia.T12Data.Sql.Ast.TdJsonKeysTableOperator node, TContext ctx)
    {
        // Forwards without a cast; overload resolution picks the table-reference handler that
        // accepts the node.
        this.VisitTableReference(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._JsonKeysTableOperator, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenJsonKeysTableOperator(global::Miberia.T12Data.Sql.Ast.TdJsonKeysTableOperator node, TContext ctx)
    {
        // Before-children step, routed to the table-reference family.
        this.BeforeChildrenTableReference(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._JsonKeysTableOperator, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenJsonKeysTableOperator(global::Miberia.T12Data.Sql.Ast.TdJsonKeysTableOperator node, TContext ctx)
    {
        // After-children step for the same operator.
        this.AfterChildrenTableReference(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._JsonKeysTableOperator, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeJsonKeysTableOperator(global::Miberia.T12Data.Sql.Ast.TdJsonKeysTableOperator node, TContext ctx)
    {
        // Enter step; pairs with the exit mapping below.
        this.EnterNodeTableReference(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._JsonKeysTableOperator, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeJsonKeysTableOperator(global::Miberia.T12Data.Sql.Ast.TdJsonKeysTableOperator node, TContext ctx)
    {
        // Exit step; this closes the table-reference events for this operator.
        this.ExitNodeTableReference(node, ctx);
    }

    /// <summary>
    /// The JSON-keys using clause has no dedicated general handler and falls back to the generic
    /// Compound handlers.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._JsonKeysUsingClause, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitJsonKeysUsingClause(global::Miberia.T12Data.Sql.Ast.TdJsonKeysUsingClause node, TContext ctx)
    {
        // Compound is the catch-all family used by several kinds in this file. Overriding it
        // affects the using clause, name-value pairs, add-constant and all-but nodes together.
        this.VisitCompound(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._JsonKeysUsingClause, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenJsonKeysUsingClause(global::Miberia.T12Data.Sql.Ast.TdJsonKeysUsingClause node, TContext ctx)
    {
        // Before-children step, Compound family.
        this.BeforeChildrenCompound(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._JsonKeysUsingClause, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenJsonKeysUsingClause(global::Miberia.T12Data.Sql.Ast.TdJsonKeysUsingClause node, TContext ctx)
    {
        // After-children step, Compound family.
        this.AfterChildrenCompound(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._JsonKeysUsingClause, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeJsonKeysUsingClause(global::Miberia.T12Data.Sql.Ast.TdJsonKeysUsingClause node, TContext ctx)
    {
        // Enter step; pairs with the exit mapping below.
        this.EnterNodeCompound(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._JsonKeysUsingClause, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeJsonKeysUsingClause(global::Miberia.T12Data.Sql.Ast.TdJsonKeysUsingClause node, TContext ctx)
    {
        // Exit step for the using clause.
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Name-value pairs also fall back to the Compound handlers. A subclass that must tell them
    /// apart from other compound nodes has to override these specific methods.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._NameValuePair, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitNameValuePair(global::Miberia.T12Data.Sql.Ast.TdNameValuePair node, TContext ctx)
    {
        // Forwards the node with its own static type to the compound Visit handler.
        this.VisitCompound(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._NameValuePair, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNameValuePair(global::Miberia.T12Data.Sql.Ast.TdNameValuePair node, TContext ctx)
    {
        // Before-children step for name-value pairs.
        this.BeforeChildrenCompound(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._NameValuePair, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNameValuePair(global::Miberia.T12Data.Sql.Ast.TdNameValuePair node, TContext ctx)
    {
        // After-children step.
        this.AfterChildrenCompound(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._NameValuePair, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNameValuePair(global::Miberia.T12Data.Sql.Ast.TdNameValuePair node, TContext ctx)
    {
        // Enter step; pairs with the exit mapping below.
        this.EnterNodeCompound(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._NameValuePair, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNameValuePair(global::Miberia.T12Data.Sql.Ast.TdNameValuePair node, TContext ctx)
    {
        // Exit step for name-value pairs.
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// The JSON-publish table operator is routed like the JSON-keys operator: it appears to the
    /// general code as a table reference.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._JsonPublishTableOperator, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitJsonPublishTableOperator(global::Miberia.T12Data.Sql.Ast.TdJsonPublishTableOperator node, TContext ctx)
    {
        // Forwarded without a cast to the table-reference Visit handler.
        this.VisitTableReference(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._JsonPublishTableOperator, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenJsonPublishTableOperator(global::Miberia.T12Data.Sql.Ast.TdJsonPublishTableOperator node, TContext ctx)
    {
        // Before-children step, table-reference family.
        this.BeforeChildrenTableReference(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._JsonPublishTableOperator, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenJsonPublishTableOperator(global::Miberia.T12Data.Sql.Ast.TdJsonPublishTableOperator node, TContext ctx)
    {
        // After-children step.
        this.AfterChildrenTableReference(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._JsonPublishTableOperator, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeJsonPublishTableOperator(global::Miberia.T12Data.Sql.Ast.TdJsonPublishTableOperator node, TContext ctx)
    {
        // Enter step; pairs with the exit mapping below.
        this.EnterNodeTableReference(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._JsonPublishTableOperator, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeJsonPublishTableOperator(global::Miberia.T12Data.Sql.Ast.TdJsonPublishTableOperator node, TContext ctx)
    {
        // Exit step for the publish operator.
        this.ExitNodeTableReference(node, ctx);
    }

    /// <summary>
    /// Abort nodes are treated as general statements and go through the base Stat handlers.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._Abort, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitAbort(global::Miberia.T12Data.Sql.Ast.TdAbort node, TContext ctx)
    {
        // This is a base-bound call, so it skips this class's VisitStat(TdStat) mapping and any
        // subclass override of it. It runs the base class's Stat handler directly, so overriding
        // VisitStat here does not change how abort is handled.
        base.VisitStat(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._Abort, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAbort(global::Miberia.T12Data.Sql.Ast.TdAbort node, TContext ctx)
    {
        // Base-bound before-children step, as for Stat itself.
        base.BeforeChildrenStat(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._Abort, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAbort(global::Miberia.T12Data.Sql.Ast.TdAbort node, TContext ctx)
    {
        // Base-bound after-children step.
        base.AfterChildrenStat(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._Abort, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAbort(global::Miberia.T12Data.Sql.Ast.TdAbort node, TContext ctx)
    {
        // Base-bound enter step.
        base.EnterNodeStat(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._Abort, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAbort(global::Miberia.T12Data.Sql.Ast.TdAbort node, TContext ctx)
    {
        // Base-bound exit step; all five abort phases bypass this class's Stat mappings.
        base.ExitNodeStat(node, ctx);
    }

    /// <summary>
    /// Add-constant nodes fall back to the generic Compound handlers.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._AddConstant, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitAddConstant(global::Miberia.T12Data.Sql.Ast.TdAddConstant node, TContext ctx)
    {
        // Forwards to the compound Visit handler with the node's own static type.
        this.VisitCompound(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._AddConstant, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAddConstant(global::Miberia.T12Data.Sql.Ast.TdAddConstant node, TContext ctx)
    {
        // Before-children step, Compound family.
        this.BeforeChildrenCompound(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._AddConstant, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAddConstant(global::Miberia.T12Data.Sql.Ast.TdAddConstant node, TContext ctx)
    {
        // After-children step.
        this.AfterChildrenCompound(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._AddConstant, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAddConstant(global::Miberia.T12Data.Sql.Ast.TdAddConstant node, TContext ctx)
    {
        // Enter step; pairs with the exit mapping below.
        this.EnterNodeCompound(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._AddConstant, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAddConstant(global::Miberia.T12Data.Sql.Ast.TdAddConstant node, TContext ctx)
    {
        // Exit step for add-constant nodes.
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// All-but nodes are another Compound fallback and share handlers with the other
    /// compound-routed kinds above.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._AllBut, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitAllBut(global::Miberia.T12Data.Sql.Ast.TdAllBut node, TContext ctx)
    {
        // Forwards to the compound Visit handler.
        this.VisitCompound(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._AllBut, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAllBut(global::Miberia.T12Data.Sql.Ast.TdAllBut node, TContext ctx)
    {
        // Before-children step for all-but nodes.
        this.BeforeChildrenCompound(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._AllBut, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAllBut(global::Miberia.T12Data.Sql.Ast.TdAllBut node, TContext ctx)
    {
        // After-children step.
        this.AfterChildrenCompound(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._AllBut, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAllBut(global::Miberia.T12Data.Sql.Ast.TdAllBut node, TContext ctx)
    {
        // Enter step; pairs with the exit mapping below.
        this.EnterNodeCompound(node, ctx);
    }

    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._AllBut, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAllBut(global::Miberia.T12Data.Sql.Ast.TdAllBut node, TContext ctx)
    {
        // Exit step for all-but nodes.
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Alter hash index statements are handled as general ALTER statements.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._AlterHashIndex, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitAlterHashIndex(global::Miberia.T12Data.Sql.Ast.TdAlterHashIndex node, TContext ctx)
    {
        // The cast to SqlAlterStatement selects the general alter-statement overload, so alter
        // logic in that handler also covers hash-index alters.
        this.VisitAlterStatement((SqlAlterStatement)node, ctx);
    }

    /// <summary>
    /// Before-children step for the alter hash index kind, using the same attribute pattern as
    /// every other mapping.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, TdConstants._AlterHashIndex, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterHashIndex(global::Miberia.T12Data.Sql.Ast.TdAlterHashIndex node, TContext ctx)
    {
        // Uses the same cast as the Visit mapping, so both phases reach the SqlAlterStatement
        // overloads of their handler family.
        this.BeforeChildrenAlterStatement((SqlAlterStatement)node, ctx);
    }
}
