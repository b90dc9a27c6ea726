/*
 * Routes Snowflake-specific AST nodes to the visitor handlers of the more general node kinds they
 * are passed to, so a node with no override is processed exactly like that general kind. Each
 * handler is protected, virtual and tagged with a DelegateRequest attribute naming one
 * VisitorRequest stage (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode), and the
 * handlers for one node type share the attribute's two numbers. The methods keep no state of their
 * own: each passes the node and the caller's context unchanged to one general handler and returns.
 * A subclass changes behaviour for one node type and stage by overriding that single method,
 * calling base if the general handling should still run.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Downstream configuration values are handled as DDL configuration values. The node is passed
    /// without a cast, which compiles only because its type converts implicitly to that handler's
    /// parameter type, so the general handler sees it through that wider type.
    /// </summary>
    [DelegateRequest(1, 89, VisitorRequest.Visit)]
    protected virtual void VisitDownstreamConfigurationValue(SfDownstreamConfigurationValue node, TContext ctx)
    {
        // Overriding this method without calling base drops the DDL configuration value handling
        // for downstream values only; other node types routed to the same general handler are not
        // affected.
        VisitDdlConfigurationValue(node, ctx);
    }

    /// <summary>
    /// Each stage forwards to the general handler of the same stage, never to a different one, so
    /// the general code runs at the same point of the walk for this node as for its general kind.
    /// </summary>
    [DelegateRequest(1, 89, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDownstreamConfigurationValue(SfDownstreamConfigurationValue node,
        TContext ctx)
    {
        BeforeChildrenDdlConfigurationValue(node, ctx);
    }

    /// <summary>
    /// Like the other stages, this one adds nothing before or after the forwarded call, so ordering
    /// between the node's own work and the general work only arises once an override adds code
    /// around base.
    /// </summary>
    [DelegateRequest(1, 89, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDownstreamConfigurationValue(SfDownstreamConfigurationValue node, TContext ctx)
    {
        AfterChildrenDdlConfigurationValue(node, ctx);
    }

    [DelegateRequest(1, 89, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDownstreamConfigurationValue(SfDownstreamConfigurationValue node, TContext ctx)
    {
        EnterNodeDdlConfigurationValue(node, ctx);
    }

    [DelegateRequest(1, 89, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDownstreamConfigurationValue(SfDownstreamConfigurationValue node, TContext ctx)
    {
        ExitNodeDdlConfigurationValue(node, ctx);
    }

    /// <summary>
    /// Refresh mode values take the same DDL configuration value path as downstream values, so the
    /// two node types behave identically until one of them gets an override here; only the second
    /// attribute number differs between the two groups.
    /// </summary>
    [DelegateRequest(1, 90, VisitorRequest.Visit)]
    protected virtual void VisitRefreshModeConfigurationValue(SfRefreshModeConfigurationValue node, TContext ctx)
    {
        VisitDdlConfigurationValue(node, ctx);
    }

    /// <summary>
    /// Forwards to the same general BeforeChildren handler as the downstream value group above.
    /// </summary>
    [DelegateRequest(1, 90, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRefreshModeConfigurationValue(SfRefreshModeConfigurationValue node,
        TContext ctx)
    {
        BeforeChildrenDdlConfigurationValue(node, ctx);
    }

    [DelegateRequest(1, 90, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRefreshModeConfigurationValue(SfRefreshModeConfigurationValue node,
        TContext ctx)
    {
        // Passes ctx through untouched, so any state the general AfterChildren handler keeps in
        // the context is shared with every other node type routed to it.
        AfterChildrenDdlConfigurationValue(node, ctx);
    }

    [DelegateRequest(1, 90, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRefreshModeConfigurationValue(SfRefreshModeConfigurationValue node, TContext ctx)
    {
        EnterNodeDdlConfigurationValue(node, ctx);
    }

    [DelegateRequest(1, 90, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRefreshModeConfigurationValue(SfRefreshModeConfigurationValue node, TContext ctx)
    {
        ExitNodeDdlConfigurationValue(node, ctx);
    }

    /// <summary>
    /// Creating a file format is treated as generic data definition language; nothing here inspects
    /// members specific to file formats, so such handling has to be added by overriding these
    /// methods.
    /// </summary>
    [DelegateRequest(1, 91, VisitorRequest.Visit)]
    protected virtual void VisitCreateFileFormat(SfCreateFileFormat node, TContext ctx)
    {
        VisitDataDefinitionLanguage(node, ctx);
    }

    [DelegateRequest(1, 91, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateFileFormat(SfCreateFileFormat node, TContext ctx)
    {
        BeforeChildrenDataDefinitionLanguage(node, ctx);
    }

    [DelegateRequest(1, 91, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateFileFormat(SfCreateFileFormat node, TContext ctx)
    {
        // The general DDL AfterChildren handler receives the file format node through its wider
        // type, so any work that needs the file format type itself belongs in an override of this
        // method.
        AfterChildrenDataDefinitionLanguage(node, ctx);
    }

    [DelegateRequest(1, 91, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateFileFormat(SfCreateFileFormat node, TContext ctx)
    {
        EnterNodeDataDefinitionLanguage(node, ctx);
    }

    [DelegateRequest(1, 91, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateFileFormat(SfCreateFileFormat node, TContext ctx)
    {
        ExitNodeDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Aggregate options are handled as start options, a path shared with the data metric, external
    /// and inline options further down; an override of the general start option handlers therefore
    /// changes all four unless one of them is overridden here as well.
    /// </summary>
    [DelegateRequest(1, 92, VisitorRequest.Visit)]
    protected virtual void VisitAggregateOption(SfAggregateOption node, TContext ctx)
    {
        VisitStartOption(node, ctx);
    }

    [DelegateRequest(1, 92, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAggregateOption(SfAggregateOption node, TContext ctx)
    {
        BeforeChildrenStartOption(node, ctx);
    }

    [DelegateRequest(1, 92, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAggregateOption(SfAggregateOption node, TContext ctx)
    {
        AfterChildrenStartOption(node, ctx);
    }

    [DelegateRequest(1, 92, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAggregateOption(SfAggregateOption node, TContext ctx)
    {
        EnterNodeStartOption(node, ctx);
    }

    [DelegateRequest(1, 92, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAggregateOption(SfAggregateOption node, TContext ctx)
    {
        ExitNodeStartOption(node, ctx);
    }

    /// <summary>
    /// Call nodes reuse the method names of the general SqlCall handlers, so each method here is an
    /// overload told apart only by its parameter type.
    /// </summary>
    [DelegateRequest(1, 93, VisitorRequest.Visit)]
    protected virtual void VisitCall(SfCall node, TContext ctx)
    {
        // The explicit cast to SqlCall makes overload resolution pick the general handler; without
        // it the call binds to this same SfCall overload, the more specific match, and recurses
        // until the stack overflows.
        VisitCall((SqlCall) node, ctx);
    }

    [DelegateRequest(1, 93, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCall(SfCall node, TContext ctx)
    {
        // Same cast rule as the Visit stage: the SqlCall cast is what keeps this from calling
        // itself.
        BeforeChildrenCall((SqlCall) node, ctx);
    }

    [DelegateRequest(1, 93, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCall(SfCall node, TContext ctx)
    {
        AfterChildrenCall((SqlCall) node, ctx);
    }

    [DelegateRequest(1, 93, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCall(SfCall node, TContext ctx)
    {
        EnterNodeCall((SqlCall) node, ctx);
    }

    [DelegateRequest(1, 93, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCall(SfCall node, TContext ctx)
    {
        ExitNodeCall((SqlCall) node, ctx);
    }

    /// <summary>
    /// Called-on-null-input markers are handled as compound nodes, as are the execute-as clause,
    /// memoizable marker, memoizable option, not-null and null-input nodes below, so six node types
    /// in this file share the Compound handlers.
    /// </summary>
    [DelegateRequest(1, 94, VisitorRequest.Visit)]
    protected virtual void VisitCalledOnNullInput(SfCalledOnNullInput node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 94, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCalledOnNullInput(SfCalledOnNullInput node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 94, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCalledOnNullInput(SfCalledOnNullInput node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 94, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCalledOnNullInput(SfCalledOnNullInput node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 94, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCalledOnNullInput(SfCalledOnNullInput node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Function creation follows the same overload pattern as calls: these methods share their
    /// names with the SqlCreateFunction handlers.
    /// </summary>
    [DelegateRequest(1, 95, VisitorRequest.Visit)]
    protected virtual void VisitCreateFunction(SfCreateFunction node, TContext ctx)
    {
        // Casting to SqlCreateFunction is what selects the general handler; without the cast the
        // method would resolve to itself and never return.
        VisitCreateFunction((SqlCreateFunction) node, ctx);
    }

    [DelegateRequest(1, 95, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateFunction(SfCreateFunction node, TContext ctx)
    {
        BeforeChildrenCreateFunction((SqlCreateFunction) node, ctx);
    }

    [DelegateRequest(1, 95, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateFunction(SfCreateFunction node, TContext ctx)
    {
        // Keeps the cast for the same reason as the Visit stage; every stage of this group depends
        // on it.
        AfterChildrenCreateFunction((SqlCreateFunction) node, ctx);
    }

    [DelegateRequest(1, 95, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateFunction(SfCreateFunction node, TContext ctx)
    {
        EnterNodeCreateFunction((SqlCreateFunction) node, ctx);
    }

    [DelegateRequest(1, 95, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateFunction(SfCreateFunction node, TContext ctx)
    {
        ExitNodeCreateFunction((SqlCreateFunction) node, ctx);
    }

    /// <summary>
    /// Procedure creation uses the same overload pattern, sharing method names with the
    /// SqlCreateProcedure handlers.
    /// </summary>
    [DelegateRequest(1, 96, VisitorRequest.Visit)]
    protected virtual void VisitCreateProcedure(SfCreateProcedure node, TContext ctx)
    {
        // The cast to SqlCreateProcedure routes to the general overload; dropping it turns this
        // into unbounded self-recursion.
        VisitCreateProcedure((SqlCreateProcedure) node, ctx);
    }

    [DelegateRequest(1, 96, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateProcedure(SfCreateProcedure node, TContext ctx)
    {
        BeforeChildrenCreateProcedure((SqlCreateProcedure) node, ctx);
    }

    [DelegateRequest(1, 96, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateProcedure(SfCreateProcedure node, TContext ctx)
    {
        AfterChildrenCreateProcedure((SqlCreateProcedure) node, ctx);
    }

    [DelegateRequest(1, 96, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateProcedure(SfCreateProcedure node, TContext ctx)
    {
        EnterNodeCreateProcedure((SqlCreateProcedure) node, ctx);
    }

    [DelegateRequest(1, 96, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateProcedure(SfCreateProcedure node, TContext ctx)
    {
        ExitNodeCreateProcedure((SqlCreateProcedure) node, ctx);
    }

    /// <summary>
    /// Data metric options join the start option path shared with the aggregate, external and
    /// inline options.
    /// </summary>
    [DelegateRequest(1, 97, VisitorRequest.Visit)]
    protected virtual void VisitDataMetricOption(SfDataMetricOption node, TContext ctx)
    {
        VisitStartOption(node, ctx);
    }

    [DelegateRequest(1, 97, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDataMetricOption(SfDataMetricOption node, TContext ctx)
    {
        BeforeChildrenStartOption(node, ctx);
    }

    [DelegateRequest(1, 97, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDataMetricOption(SfDataMetricOption node, TContext ctx)
    {
        AfterChildrenStartOption(node, ctx);
    }

    [DelegateRequest(1, 97, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDataMetricOption(SfDataMetricOption node, TContext ctx)
    {
        EnterNodeStartOption(node, ctx);
    }

    [DelegateRequest(1, 97, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDataMetricOption(SfDataMetricOption node, TContext ctx)
    {
        ExitNodeStartOption(node, ctx);
    }

    /// <summary>
    /// Execute-as clauses get no clause-specific handling here; they are walked as plain compound
    /// nodes.
    /// </summary>
    [DelegateRequest(1, 98, VisitorRequest.Visit)]
    protected virtual void VisitExecuteAsClause(SfExecuteAsClause node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 98, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExecuteAsClause(SfExecuteAsClause node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 98, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExecuteAsClause(SfExecuteAsClause node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 98, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExecuteAsClause(SfExecuteAsClause node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 98, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExecuteAsClause(SfExecuteAsClause node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// External options forward to the start option handlers, like the aggregate and data metric
    /// options.
    /// </summary>
    [DelegateRequest(1, 99, VisitorRequest.Visit)]
    protected virtual void VisitExternalOption(SfExternalOption node, TContext ctx)
    {
        VisitStartOption(node, ctx);
    }

    [DelegateRequest(1, 99, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExternalOption(SfExternalOption node, TContext ctx)
    {
        BeforeChildrenStartOption(node, ctx);
    }

    [DelegateRequest(1, 99, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExternalOption(SfExternalOption node, TContext ctx)
    {
        AfterChildrenStartOption(node, ctx);
    }

    [DelegateRequest(1, 99, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExternalOption(SfExternalOption node, TContext ctx)
    {
        EnterNodeStartOption(node, ctx);
    }

    [DelegateRequest(1, 99, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExternalOption(SfExternalOption node, TContext ctx)
    {
        ExitNodeStartOption(node, ctx);
    }

    /// <summary>
    /// Inline options are the last of the four node types in this file sent to the start option
    /// handlers.
    /// </summary>
    [DelegateRequest(1, 100, VisitorRequest.Visit)]
    protected virtual void VisitInlineOption(SfInlineOption node, TContext ctx)
    {
        VisitStartOption(node, ctx);
    }

    [DelegateRequest(1, 100, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInlineOption(SfInlineOption node, TContext ctx)
    {
        BeforeChildrenStartOption(node, ctx);
    }

    [DelegateRequest(1, 100, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInlineOption(SfInlineOption node, TContext ctx)
    {
        AfterChildrenStartOption(node, ctx);
    }

    [DelegateRequest(1, 100, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInlineOption(SfInlineOption node, TContext ctx)
    {
        EnterNodeStartOption(node, ctx);
    }

    [DelegateRequest(1, 100, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInlineOption(SfInlineOption node, TContext ctx)
    {
        ExitNodeStartOption(node, ctx);
    }

    /// <summary>
    /// Memoizable markers are handled as compound nodes, with no handling of their own at this
    /// level.
    /// </summary>
    [DelegateRequest(1, 101, VisitorRequest.Visit)]
    protected virtual void VisitMemoizable(SfMemoizable node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 101, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMemoizable(SfMemoizable node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 101, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMemoizable(SfMemoizable node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 101, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMemoizable(SfMemoizable node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 101, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMemoizable(SfMemoizable node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Memoizable options are routed to the compound handlers, exactly like the memoizable marker
    /// above, so both behave identically unless one of them is overridden.
    /// </summary>
    [DelegateRequest(1, 102, VisitorRequest.Visit)]
    protected virtual void VisitMemoizableOption(SfMemoizableOption node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 102, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMemoizableOption(SfMemoizableOption node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 102, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMemoizableOption(SfMemoizableOption node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 102, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMemoizableOption(SfMemoizableOption node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 102, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMemoizableOption(SfMemoizableOption node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Not-null nodes are handled as compound nodes through every stage.
    /// </summary>
    [DelegateRequest(1, 103, VisitorRequest.Visit)]
    protected virtual void VisitNotNull(SfNotNull node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 103, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNotNull(SfNotNull node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 103, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNotNull(SfNotNull node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 103, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNotNull(SfNotNull node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 103, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNotNull(SfNotNull node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Null-input nodes go to the compound handlers, like the called-on-null-input markers above.
    /// </summary>
    [DelegateRequest(1, 104, VisitorRequest.Visit)]
    protected virtual void VisitNullInput(SfNullInput node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// As with the other compound-routed nodes, an override here that skips base leaves out the
    /// general compound work for this node type only.
    /// </summary>
    [DelegateRequest(1, 104, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNullInput(SfNullInput node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
}
