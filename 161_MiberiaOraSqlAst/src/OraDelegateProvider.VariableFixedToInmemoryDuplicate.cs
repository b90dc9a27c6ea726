/*
 * Routes every visitor phase of a set of Oracle-dialect SQL syntax nodes to the handler of the
 * same phase for a broader node kind, so these node kinds reuse that broader behaviour unless a
 * subclass overrides them. Each handler is virtual and tagged with a numeric node id and one
 * VisitorRequest phase. Each passes its node and the TContext value through unchanged, so any
 * state the context carries is shared with the broader handler. Most handlers forward straight to
 * the Compound handlers. The id 338 handlers forward to the StartingPhysicalProperty ones, and the
 * id 339 handlers forward through the id 338 handlers, forming a two-step chain.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Id 333 is paired with OraUsingClob; the EnterNode tag matches the EnterNodeCompound call
    /// below, so the broader enter logic runs at the same point of the walk as it would for any
    /// compound node.
    /// </summary>
    [DelegateRequest(333, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUsingClob(OraUsingClob node, TContext ctx)
    {
        // Passing ctx unchanged keeps whatever the context has gathered visible to the Compound
        // handler; an override that drops this call also drops the Compound enter step for this
        // node.
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Mirrors the EnterNode handler above, so enter and exit work done by the Compound handlers
    /// stays paired for each OraUsingClob node.
    /// </summary>
    [DelegateRequest(333, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUsingClob(OraUsingClob node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Id 334 ties these five handlers to OraVariableFixed; each keeps its phase when forwarding,
    /// so Visit goes only to VisitCompound and never to another phase's handler.
    /// </summary>
    [DelegateRequest(334, VisitorRequest.Visit)]
    protected virtual void VisitVariableFixed(OraVariableFixed node, TContext ctx)
    {
        // The node is handed over as its broader kind, so VisitCompound works with only what that
        // kind exposes.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Forwarding in the same phase keeps the Compound work that belongs before the children in
    /// that slot rather than moving it to Visit or EnterNode.
    /// </summary>
    [DelegateRequest(334, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenVariableFixed(OraVariableFixed node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Pairs with the BeforeChildren handler above; overriding one of the two without the other
    /// leaves the Compound before and after steps unbalanced for this node.
    /// </summary>
    [DelegateRequest(334, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenVariableFixed(OraVariableFixed node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Overriding this alone changes only how OraVariableFixed is entered; the other node kinds
    /// here still reach EnterNodeCompound through their own handlers.
    /// </summary>
    [DelegateRequest(334, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeVariableFixed(OraVariableFixed node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Same forwarding as the other 334 handlers, closing the node with the Compound exit logic.
    /// </summary>
    [DelegateRequest(334, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeVariableFixed(OraVariableFixed node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Id 335 serves OraVirtualColumnOption with the same one-line Compound forwarding per phase,
    /// so it behaves like any compound node until overridden.
    /// </summary>
    [DelegateRequest(335, VisitorRequest.Visit)]
    protected virtual void VisitVirtualColumnOption(OraVirtualColumnOption node, TContext ctx)
    {
        // A subclass that replaces this with its own logic but still wants the default should call
        // the base method, which reaches VisitCompound.
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// Keeps the BeforeChildren phase of this node aligned with the Compound handler of that phase.
    /// </summary>
    [DelegateRequest(335, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenVirtualColumnOption(OraVirtualColumnOption node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(335, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenVirtualColumnOption(OraVirtualColumnOption node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(335, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeVirtualColumnOption(OraVirtualColumnOption node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(335, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeVirtualColumnOption(OraVirtualColumnOption node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Id 336 serves OraVisibleOrInvisibleColumnOption; each of its phases forwards to the Compound
    /// handler of the same name prefix, for example AfterChildren to AfterChildrenCompound.
    /// </summary>
    [DelegateRequest(336, VisitorRequest.Visit)]
    protected virtual void VisitVisibleOrInvisibleColumnOption(OraVisibleOrInvisibleColumnOption node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(336, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenVisibleOrInvisibleColumnOption(OraVisibleOrInvisibleColumnOption node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(336, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenVisibleOrInvisibleColumnOption(OraVisibleOrInvisibleColumnOption node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Enter and exit for this node both land in the Compound handlers, so any pairing those
    /// handlers keep on the context holds here too.
    /// </summary>
    [DelegateRequest(336, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeVisibleOrInvisibleColumnOption(OraVisibleOrInvisibleColumnOption node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(336, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeVisibleOrInvisibleColumnOption(OraVisibleOrInvisibleColumnOption node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Id 337 serves OraXMLTypeVirtualColumns with the plain Compound forwarding; nothing in these
    /// handlers depends on the node's own members.
    /// </summary>
    [DelegateRequest(337, VisitorRequest.Visit)]
    protected virtual void VisitXMLTypeVirtualColumns(OraXMLTypeVirtualColumns node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(337, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenXMLTypeVirtualColumns(OraXMLTypeVirtualColumns node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(337, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenXMLTypeVirtualColumns(OraXMLTypeVirtualColumns node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(337, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeXMLTypeVirtualColumns(OraXMLTypeVirtualColumns node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(337, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeXMLTypeVirtualColumns(OraXMLTypeVirtualColumns node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Id 338 differs from its neighbours: OraDeferredSegmentPhysicalPropertyStart is routed to the
    /// StartingPhysicalProperty handlers instead of the Compound ones, so it takes on the behaviour
    /// of that broader property kind.
    /// </summary>
    [DelegateRequest(338, VisitorRequest.Visit)]
    protected virtual void VisitDeferredSegmentPhysicalPropertyStart(OraDeferredSegmentPhysicalPropertyStart node, TContext ctx)
    {
        // This call is also the path the id 339 Visit handler takes, so changing or overriding it
        // changes what OraExternalPartitionAttributesPhysicalPropertyStart nodes get as well.
        VisitStartingPhysicalProperty(node, ctx);
    }

    [DelegateRequest(338, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDeferredSegmentPhysicalPropertyStart(OraDeferredSegmentPhysicalPropertyStart node, TContext ctx)
    {
        // As with Visit, the 339 BeforeChildren handler goes through here, so both node kinds end
        // in BeforeChildrenStartingPhysicalProperty by default.
        BeforeChildrenStartingPhysicalProperty(node, ctx);
    }

    [DelegateRequest(338, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDeferredSegmentPhysicalPropertyStart(OraDeferredSegmentPhysicalPropertyStart node, TContext ctx)
    {
        AfterChildrenStartingPhysicalProperty(node, ctx);
    }

    [DelegateRequest(338, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDeferredSegmentPhysicalPropertyStart(OraDeferredSegmentPhysicalPropertyStart node, TContext ctx)
    {
        // Enter for id 338 and, by way of the 339 handler, for id 339 both reach
        // EnterNodeStartingPhysicalProperty.
        EnterNodeStartingPhysicalProperty(node, ctx);
    }

    [DelegateRequest(338, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDeferredSegmentPhysicalPropertyStart(OraDeferredSegmentPhysicalPropertyStart node, TContext ctx)
    {
        ExitNodeStartingPhysicalProperty(node, ctx);
    }

    /// <summary>
    /// Id 339 forwards to the id 338 handlers rather than straight to StartingPhysicalProperty;
    /// because those are virtual, an override of a 338 handler in a subclass is picked up here too.
    /// </summary>
    [DelegateRequest(339, VisitorRequest.Visit)]
    protected virtual void VisitExternalPartitionAttributesPhysicalPropertyStart(OraExternalPartitionAttributesPhysicalPropertyStart node, TContext ctx)
    {
        // Trace: visiting an OraExternalPartitionAttributesPhysicalPropertyStart calls
        // VisitDeferredSegmentPhysicalPropertyStart, which in turn calls
        // VisitStartingPhysicalProperty, two hops for the same node and ctx.
        VisitDeferredSegmentPhysicalPropertyStart(node, ctx);
    }

    [DelegateRequest(339, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExternalPartitionAttributesPhysicalPropertyStart(OraExternalPartitionAttributesPhysicalPropertyStart node, TContext ctx)
    {
        // Same two-hop route for BeforeChildren: 339 to 338 to
        // BeforeChildrenStartingPhysicalProperty.
        BeforeChildrenDeferredSegmentPhysicalPropertyStart(node, ctx);
    }

    [DelegateRequest(339, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExternalPartitionAttributesPhysicalPropertyStart(OraExternalPartitionAttributesPhysicalPropertyStart node, TContext ctx)
    {
        AfterChildrenDeferredSegmentPhysicalPropertyStart(node, ctx);
    }

    [DelegateRequest(339, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExternalPartitionAttributesPhysicalPropertyStart(OraExternalPartitionAttributesPhysicalPropertyStart node, TContext ctx)
    {
        // Calling the 338 handler with a 339 node compiles only because the node is accepted where
        // an OraDeferredSegmentPhysicalPropertyStart is expected.
        EnterNodeDeferredSegmentPhysicalPropertyStart(node, ctx);
    }

    [DelegateRequest(339, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExternalPartitionAttributesPhysicalPropertyStart(OraExternalPartitionAttributesPhysicalPropertyStart node, TContext ctx)
    {
        // Ends the chain for exit; to give 339 its own exit logic without touching 338, override
        // this method rather than the 338 one.
        ExitNodeDeferredSegmentPhysicalPropertyStart(node, ctx);
    }

    /// <summary>
    /// Ids 340 to 342 cover table clause nodes, each forwarding every phase to the Compound handler
    /// of that phase.
    /// </summary>
    [DelegateRequest(340, VisitorRequest.Visit)]
    protected virtual void VisitHeapOrgTableClause(OraHeapOrgTableClause node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(340, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenHeapOrgTableClause(OraHeapOrgTableClause node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(340, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenHeapOrgTableClause(OraHeapOrgTableClause node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(340, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeHeapOrgTableClause(OraHeapOrgTableClause node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(340, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeHeapOrgTableClause(OraHeapOrgTableClause node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// OraIndexOrgOverflowClause gets no extra handling here; all five of its phases go to the
    /// Compound handlers.
    /// </summary>
    [DelegateRequest(341, VisitorRequest.Visit)]
    protected virtual void VisitIndexOrgOverflowClause(OraIndexOrgOverflowClause node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(341, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIndexOrgOverflowClause(OraIndexOrgOverflowClause node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(341, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIndexOrgOverflowClause(OraIndexOrgOverflowClause node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(341, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIndexOrgOverflowClause(OraIndexOrgOverflowClause node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(341, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIndexOrgOverflowClause(OraIndexOrgOverflowClause node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Same Compound forwarding for OraIndexOrgTableClause under id 342.
    /// </summary>
    [DelegateRequest(342, VisitorRequest.Visit)]
    protected virtual void VisitIndexOrgTableClause(OraIndexOrgTableClause node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(342, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIndexOrgTableClause(OraIndexOrgTableClause node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(342, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIndexOrgTableClause(OraIndexOrgTableClause node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(342, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIndexOrgTableClause(OraIndexOrgTableClause node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(342, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIndexOrgTableClause(OraIndexOrgTableClause node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Ids 343 to 351 cover the in-memory attribute nodes; like most ids here, their handlers carry
    /// no logic of their own beyond the Compound call.
    /// </summary>
    [DelegateRequest(343, VisitorRequest.Visit)]
    protected virtual void VisitInmemoryAttributes(OraInmemoryAttributes node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(343, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInmemoryAttributes(OraInmemoryAttributes node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(343, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInmemoryAttributes(OraInmemoryAttributes node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(343, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInmemoryAttributes(OraInmemoryAttributes node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(343, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInmemoryAttributes(OraInmemoryAttributes node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// OraInmemoryAttributesOptions is routed phase for phase to the Compound handlers under id
    /// 344.
    /// </summary>
    [DelegateRequest(344, VisitorRequest.Visit)]
    protected virtual void VisitInmemoryAttributesOptions(OraInmemoryAttributesOptions node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(344, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInmemoryAttributesOptions(OraInmemoryAttributesOptions node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(344, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInmemoryAttributesOptions(OraInmemoryAttributesOptions node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(344, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInmemoryAttributesOptions(OraInmemoryAttributesOptions node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(344, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInmemoryAttributesOptions(OraInmemoryAttributesOptions node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Id 345 is bound to OraInmemoryColumItem; the spelling of the type and method names must
    /// match the node type as declared, since the parameter type must name it exactly.
    /// </summary>
    [DelegateRequest(345, VisitorRequest.Visit)]
    protected virtual void VisitInmemoryColumItem(OraInmemoryColumItem node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(345, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInmemoryColumItem(OraInmemoryColumItem node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(345, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInmemoryColumItem(OraInmemoryColumItem node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(345, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInmemoryColumItem(OraInmemoryColumItem node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(345, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInmemoryColumItem(OraInmemoryColumItem node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Id 346 for OraInmemoryColumns forwards each phase to the Compound handler of that phase.
    /// </summary>
    [DelegateRequest(346, VisitorRequest.Visit)]
    protected virtual void VisitInmemoryColumns(OraInmemoryColumns node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(346, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInmemoryColumns(OraInmemoryColumns node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(346, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInmemoryColumns(OraInmemoryColumns node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(346, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInmemoryColumns(OraInmemoryColumns node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(346, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInmemoryColumns(OraInmemoryColumns node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Ids 347 to 350 cover the distribute node kinds; each keeps the same phase-for-phase Compound
    /// forwarding, so they are handled alike unless a subclass tells them apart.
    /// </summary>
    [DelegateRequest(347, VisitorRequest.Visit)]
    protected virtual void VisitInmemoryDistribute(OraInmemoryDistribute node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(347, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInmemoryDistribute(OraInmemoryDistribute node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(347, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInmemoryDistribute(OraInmemoryDistribute node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(347, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInmemoryDistribute(OraInmemoryDistribute node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(347, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInmemoryDistribute(OraInmemoryDistribute node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// OraInmemoryDistributeAutoOrBy under id 348 forwards to the Compound handlers with no
    /// branching on its content.
    /// </summary>
    [DelegateRequest(348, VisitorRequest.Visit)]
    protected virtual void VisitInmemoryDistributeAutoOrBy(OraInmemoryDistributeAutoOrBy node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(348, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInmemoryDistributeAutoOrBy(OraInmemoryDistributeAutoOrBy node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(348, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInmemoryDistributeAutoOrBy(OraInmemoryDistributeAutoOrBy node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(348, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInmemoryDistributeAutoOrBy(OraInmemoryDistributeAutoOrBy node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(348, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInmemoryDistributeAutoOrBy(OraInmemoryDistributeAutoOrBy node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Id 349 for OraInmemoryDistributeBy, handled the same as its neighbours.
    /// </summary>
    [DelegateRequest(349, VisitorRequest.Visit)]
    protected virtual void VisitInmemoryDistributeBy(OraInmemoryDistributeBy node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(349, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInmemoryDistributeBy(OraInmemoryDistributeBy node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(349, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInmemoryDistributeBy(OraInmemoryDistributeBy node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(349, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInmemoryDistributeBy(OraInmemoryDistributeBy node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(349, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInmemoryDistributeBy(OraInmemoryDistributeBy node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Id 350 for OraInmemoryDistributeForService, forwarding each phase unchanged with the same
    /// ctx.
    /// </summary>
    [DelegateRequest(350, VisitorRequest.Visit)]
    protected virtual void VisitInmemoryDistributeForService(OraInmemoryDistributeForService node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(350, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInmemoryDistributeForService(OraInmemoryDistributeForService node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(350, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInmemoryDistributeForService(OraInmemoryDistributeForService node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(350, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInmemoryDistributeForService(OraInmemoryDistributeForService node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(350, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInmemoryDistributeForService(OraInmemoryDistributeForService node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Id 351 binds OraInmemoryDuplicate; Visit forwards to VisitCompound like the other
    /// compound-style nodes.
    /// </summary>
    [DelegateRequest(351, VisitorRequest.Visit)]
    protected virtual void VisitInmemoryDuplicate(OraInmemoryDuplicate node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    /// <summary>
    /// BeforeChildren for OraInmemoryDuplicate stays in the same phase when forwarding, so the
    /// Compound setup for its children runs in that slot.
    /// </summary>
    [DelegateRequest(351, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInmemoryDuplicate(OraInmemoryDuplicate node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
}
}
