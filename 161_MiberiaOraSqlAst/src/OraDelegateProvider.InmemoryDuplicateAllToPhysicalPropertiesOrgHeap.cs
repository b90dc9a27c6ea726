/*
 * Supplies default visitor hooks, one method per traversal phase, for a run of node types from the
 * in-memory and duplicate options through mapping tables, PCTTHRESHOLD values and organization
 * physical properties. Each hook is a protected virtual method tagged with a DelegateRequest
 * attribute whose enum argument names the phase it serves. Its body only passes the node and the
 * context to a broader handler for that same phase. Most node types here fall through to the
 * Compound handlers, while the table clause, organization start, cluster and organization body
 * types route to their own broader families. No hook keeps state of its own; the only thing
 * carried from call to call is the ctx argument each hook passes along as received.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext>
        : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// The attribute ties this method to the AfterChildren phase and to a numbered group. Its
        /// first argument is 1 on every attribute in this file. Its second is shared by exactly the
        /// hooks that take OraInmemoryDuplicate, so the number changes only when the node type
        /// changes, running from 351 to 369.
        /// </summary>
        [DelegateRequest(1, 351, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInmemoryDuplicate(OraInmemoryDuplicate node, TContext ctx)
        {
            // An override of AfterChildrenCompound reaches this node type through this call.
            // Overriding this virtual hook instead limits a change to OraInmemoryDuplicate alone,
            // and calling base from such an override keeps the Compound behaviour as well.
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 351, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInmemoryDuplicate(OraInmemoryDuplicate node, TContext ctx)
        {
            // The node is passed on as declared, with no cast. That compiles only while
            // OraInmemoryDuplicate converts implicitly to the first parameter type of
            // EnterNodeCompound, so changing the node's type hierarchy can break this call at
            // compile time rather than at run time.
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 351, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInmemoryDuplicate(OraInmemoryDuplicate node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// OraInmemoryDuplicateAll gets hooks for all five phases: Visit, BeforeChildren,
        /// AfterChildren, EnterNode and ExitNode. Each maps one-to-one onto the Compound handler
        /// whose name starts with the same phase word as the enum value in its attribute.
        /// </summary>
        [DelegateRequest(1, 352, VisitorRequest.Visit)]
        protected virtual void VisitInmemoryDuplicateAll(OraInmemoryDuplicateAll node, TContext ctx)
        {
            // Every hook is void and returns nothing to its caller, so its whole effect is
            // whatever the called handler does with node and ctx. Both arguments go on exactly as
            // received, with nothing inspected or altered first.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 352, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInmemoryDuplicateAll(OraInmemoryDuplicateAll node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 352, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInmemoryDuplicateAll(OraInmemoryDuplicateAll node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 352, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInmemoryDuplicateAll(OraInmemoryDuplicateAll node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 352, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInmemoryDuplicateAll(OraInmemoryDuplicateAll node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The group numbers rise in the same order as the node type names sorted alphabetically
        /// without the Ora prefix. For example, InmemoryDuplicateAll at 352 comes before
        /// InmemoryMemcompress at 353, which comes before MappingPctthresholdPrefix at 361.
        /// </summary>
        [DelegateRequest(1, 353, VisitorRequest.Visit)]
        protected virtual void VisitInmemoryMemcompress(OraInmemoryMemcompress node, TContext ctx)
        {
            // The method's name prefix, the enum value in its attribute and the phase of the
            // called handler all agree (here Visit, VisitorRequest.Visit and VisitCompound), and
            // every hook in this file keeps that three-way match.
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 353, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInmemoryMemcompress(OraInmemoryMemcompress node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 353, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInmemoryMemcompress(OraInmemoryMemcompress node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 353, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInmemoryMemcompress(OraInmemoryMemcompress node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 353, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInmemoryMemcompress(OraInmemoryMemcompress node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// OraInmemoryMemcompressAuto sits at 354, between OraInmemoryMemcompress at 353 and
        /// OraInmemoryMemcompressFor at 355, matching the alphabetical order of the three names.
        /// </summary>
        [DelegateRequest(1, 354, VisitorRequest.Visit)]
        protected virtual void VisitInmemoryMemcompressAuto(OraInmemoryMemcompressAuto node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 354, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInmemoryMemcompressAuto(OraInmemoryMemcompressAuto node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 354, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInmemoryMemcompressAuto(OraInmemoryMemcompressAuto node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 354, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInmemoryMemcompressAuto(OraInmemoryMemcompressAuto node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 354, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInmemoryMemcompressAuto(OraInmemoryMemcompressAuto node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The Memcompress variants at 353, 354 and 355 are separate node types with separate
        /// hooks, yet all three forward to the same Compound handlers. Without an override, they
        /// are handled identically in every phase.
        /// </summary>
        [DelegateRequest(1, 355, VisitorRequest.Visit)]
        protected virtual void VisitInmemoryMemcompressFor(OraInmemoryMemcompressFor node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 355, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInmemoryMemcompressFor(OraInmemoryMemcompressFor node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 355, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInmemoryMemcompressFor(OraInmemoryMemcompressFor node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 355, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInmemoryMemcompressFor(OraInmemoryMemcompressFor node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 355, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInmemoryMemcompressFor(OraInmemoryMemcompressFor node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// OraInmemoryNoDuplicate and OraInmemoryDuplicate both route to the Compound family. No
        /// hook here looks inside the node, so any difference in how the two are treated has to
        /// come from an override or from the Compound handlers themselves.
        /// </summary>
        [DelegateRequest(1, 356, VisitorRequest.Visit)]
        protected virtual void VisitInmemoryNoDuplicate(OraInmemoryNoDuplicate node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 356, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInmemoryNoDuplicate(OraInmemoryNoDuplicate node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 356, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInmemoryNoDuplicate(OraInmemoryNoDuplicate node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 356, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInmemoryNoDuplicate(OraInmemoryNoDuplicate node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 356, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInmemoryNoDuplicate(OraInmemoryNoDuplicate node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Like the other Inmemory types from 351 to 359, OraInmemoryNoMemcompress forwards every
        /// phase to Compound with the node unchanged.
        /// </summary>
        [DelegateRequest(1, 357, VisitorRequest.Visit)]
        protected virtual void VisitInmemoryNoMemcompress(OraInmemoryNoMemcompress node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 357, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInmemoryNoMemcompress(OraInmemoryNoMemcompress node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 357, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInmemoryNoMemcompress(OraInmemoryNoMemcompress node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 357, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInmemoryNoMemcompress(OraInmemoryNoMemcompress node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 357, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInmemoryNoMemcompress(OraInmemoryNoMemcompress node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// OraInmemoryOrNoInmemory at 358 is a node type distinct from OraNoInmemory at 364. Each
        /// has its own hooks, so overriding one leaves the other untouched.
        /// </summary>
        [DelegateRequest(1, 358, VisitorRequest.Visit)]
        protected virtual void VisitInmemoryOrNoInmemory(OraInmemoryOrNoInmemory node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 358, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInmemoryOrNoInmemory(OraInmemoryOrNoInmemory node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 358, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInmemoryOrNoInmemory(OraInmemoryOrNoInmemory node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 358, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInmemoryOrNoInmemory(OraInmemoryOrNoInmemory node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 358, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInmemoryOrNoInmemory(OraInmemoryOrNoInmemory node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// OraInmemoryPriority at 359 is the last of the in-memory types here that forward to
        /// Compound; the next group switches to a different family.
        /// </summary>
        [DelegateRequest(1, 359, VisitorRequest.Visit)]
        protected virtual void VisitInmemoryPriority(OraInmemoryPriority node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 359, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInmemoryPriority(OraInmemoryPriority node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 359, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInmemoryPriority(OraInmemoryPriority node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 359, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInmemoryPriority(OraInmemoryPriority node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 359, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInmemoryPriority(OraInmemoryPriority node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// OraInmemoryTableClause is the only type in this file routed to the Clause handlers
        /// instead of Compound. Overrides of the Compound family therefore do not reach it through
        /// these hooks; a change meant for it belongs in this hook or in the Clause family.
        /// </summary>
        [DelegateRequest(1, 360, VisitorRequest.Visit)]
        protected virtual void VisitInmemoryTableClause(OraInmemoryTableClause node, TContext ctx)
        {
            // VisitClause receives the node with ctx as received. The same pattern holds for the
            // other four phases of this group, each calling the Clause handler with the matching
            // phase name.
            VisitClause(node, ctx);
        }
        [DelegateRequest(1, 360, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInmemoryTableClause(OraInmemoryTableClause node, TContext ctx)
        {
            BeforeChildrenClause(node, ctx);
        }
        [DelegateRequest(1, 360, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInmemoryTableClause(OraInmemoryTableClause node, TContext ctx)
        {
            AfterChildrenClause(node, ctx);
        }
        [DelegateRequest(1, 360, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInmemoryTableClause(OraInmemoryTableClause node, TContext ctx)
        {
            EnterNodeClause(node, ctx);
        }
        [DelegateRequest(1, 360, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInmemoryTableClause(OraInmemoryTableClause node, TContext ctx)
        {
            ExitNodeClause(node, ctx);
        }
        /// <summary>
        /// The numbers go from 360 to 361 with no gap as the names move from the Inmemory types to
        /// the Mapping types. Within this file, each number from 351 to 369 is used by exactly one
        /// node type.
        /// </summary>
        [DelegateRequest(1, 361, VisitorRequest.Visit)]
        protected virtual void VisitMappingPctthresholdPrefix(OraMappingPctthresholdPrefix node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 361, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMappingPctthresholdPrefix(OraMappingPctthresholdPrefix node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 361, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMappingPctthresholdPrefix(OraMappingPctthresholdPrefix node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 361, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMappingPctthresholdPrefix(OraMappingPctthresholdPrefix node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 361, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMappingPctthresholdPrefix(OraMappingPctthresholdPrefix node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// OraMappingTable and OraMappingTableClause at 362 and 363 are separate node types with
        /// separate hooks, and both forward to the Compound family.
        /// </summary>
        [DelegateRequest(1, 362, VisitorRequest.Visit)]
        protected virtual void VisitMappingTable(OraMappingTable node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 362, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMappingTable(OraMappingTable node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 362, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMappingTable(OraMappingTable node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 362, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMappingTable(OraMappingTable node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 362, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMappingTable(OraMappingTable node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Despite the word Clause in its name, OraMappingTableClause forwards to Compound, not to
        /// the Clause handlers used at 360. Routing follows the call in the body, not the type
        /// name.
        /// </summary>
        [DelegateRequest(1, 363, VisitorRequest.Visit)]
        protected virtual void VisitMappingTableClause(OraMappingTableClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 363, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMappingTableClause(OraMappingTableClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 363, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMappingTableClause(OraMappingTableClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 363, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMappingTableClause(OraMappingTableClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 363, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMappingTableClause(OraMappingTableClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// OraNoInmemory at 364 returns to the Compound family after the two mapping groups,
        /// following the same five-phase pattern.
        /// </summary>
        [DelegateRequest(1, 364, VisitorRequest.Visit)]
        protected virtual void VisitNoInmemory(OraNoInmemory node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 364, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNoInmemory(OraNoInmemory node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 364, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNoInmemory(OraNoInmemory node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 364, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNoInmemory(OraNoInmemory node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 364, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNoInmemory(OraNoInmemory node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// OraOrganizationPhysicalPropertyStart is the only node type here routed to the
        /// DeferredSegmentPhysicalPropertyStart family. Each of its five phases calls the handler
        /// of that family whose name begins with the same phase word.
        /// </summary>
        [DelegateRequest(1, 365, VisitorRequest.Visit)]
        protected virtual void VisitOrganizationPhysicalPropertyStart(OraOrganizationPhysicalPropertyStart node, TContext ctx)
        {
            // An override of VisitDeferredSegmentPhysicalPropertyStart reaches this node type
            // through this call; overriding this hook restricts a change to
            // OraOrganizationPhysicalPropertyStart.
            VisitDeferredSegmentPhysicalPropertyStart(node, ctx);
        }
        [DelegateRequest(1, 365, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOrganizationPhysicalPropertyStart(OraOrganizationPhysicalPropertyStart node, TContext ctx)
        {
            BeforeChildrenDeferredSegmentPhysicalPropertyStart(node, ctx);
        }
        [DelegateRequest(1, 365, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOrganizationPhysicalPropertyStart(OraOrganizationPhysicalPropertyStart node, TContext ctx)
        {
            AfterChildrenDeferredSegmentPhysicalPropertyStart(node, ctx);
        }
        [DelegateRequest(1, 365, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOrganizationPhysicalPropertyStart(OraOrganizationPhysicalPropertyStart node, TContext ctx)
        {
            EnterNodeDeferredSegmentPhysicalPropertyStart(node, ctx);
        }
        [DelegateRequest(1, 365, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOrganizationPhysicalPropertyStart(OraOrganizationPhysicalPropertyStart node, TContext ctx)
        {
            ExitNodeDeferredSegmentPhysicalPropertyStart(node, ctx);
        }
        /// <summary>
        /// OraPctthresholdInteger at 366 goes back to the Compound family, as do the Mapping types
        /// and OraNoInmemory before it.
        /// </summary>
        [DelegateRequest(1, 366, VisitorRequest.Visit)]
        protected virtual void VisitPctthresholdInteger(OraPctthresholdInteger node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }
        [DelegateRequest(1, 366, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPctthresholdInteger(OraPctthresholdInteger node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 366, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPctthresholdInteger(OraPctthresholdInteger node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(1, 366, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePctthresholdInteger(OraPctthresholdInteger node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(1, 366, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePctthresholdInteger(OraPctthresholdInteger node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// OraPhysicalPropertiesCluster is the only type in this file routed to the
        /// StartingPhysicalProperty family, again with the phase of the call matching the phase in
        /// the attribute.
        /// </summary>
        [DelegateRequest(1, 367, VisitorRequest.Visit)]
        protected virtual void VisitPhysicalPropertiesCluster(OraPhysicalPropertiesCluster node, TContext ctx)
        {
            VisitStartingPhysicalProperty(node, ctx);
        }
        [DelegateRequest(1, 367, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPhysicalPropertiesCluster(OraPhysicalPropertiesCluster node, TContext ctx)
        {
            BeforeChildrenStartingPhysicalProperty(node, ctx);
        }
        [DelegateRequest(1, 367, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPhysicalPropertiesCluster(OraPhysicalPropertiesCluster node, TContext ctx)
        {
            AfterChildrenStartingPhysicalProperty(node, ctx);
        }
        [DelegateRequest(1, 367, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePhysicalPropertiesCluster(OraPhysicalPropertiesCluster node, TContext ctx)
        {
            EnterNodeStartingPhysicalProperty(node, ctx);
        }
        [DelegateRequest(1, 367, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePhysicalPropertiesCluster(OraPhysicalPropertiesCluster node, TContext ctx)
        {
            ExitNodeStartingPhysicalProperty(node, ctx);
        }
        /// <summary>
        /// OraPhysicalPropertiesOrgExternal and OraPhysicalPropertiesOrgHeap both forward to the
        /// PhysicalPropertyOrganizationBody family. A change made in that family reaches both node
        /// types, while a change to one of these hooks reaches only its own type.
        /// </summary>
        [DelegateRequest(1, 368, VisitorRequest.Visit)]
        protected virtual void VisitPhysicalPropertiesOrgExternal(OraPhysicalPropertiesOrgExternal node, TContext ctx)
        {
            VisitPhysicalPropertyOrganizationBody(node, ctx);
        }
        [DelegateRequest(1, 368, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPhysicalPropertiesOrgExternal(OraPhysicalPropertiesOrgExternal node, TContext ctx)
        {
            BeforeChildrenPhysicalPropertyOrganizationBody(node, ctx);
        }
        [DelegateRequest(1, 368, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPhysicalPropertiesOrgExternal(OraPhysicalPropertiesOrgExternal node, TContext ctx)
        {
            AfterChildrenPhysicalPropertyOrganizationBody(node, ctx);
        }
        [DelegateRequest(1, 368, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePhysicalPropertiesOrgExternal(OraPhysicalPropertiesOrgExternal node, TContext ctx)
        {
            EnterNodePhysicalPropertyOrganizationBody(node, ctx);
        }
        [DelegateRequest(1, 368, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePhysicalPropertiesOrgExternal(OraPhysicalPropertiesOrgExternal node, TContext ctx)
        {
            ExitNodePhysicalPropertyOrganizationBody(node, ctx);
        }
        /// <summary>
        /// The Visit phase of OraPhysicalPropertiesOrgHeap, at 369, calls the same
        /// VisitPhysicalPropertyOrganizationBody as OraPhysicalPropertiesOrgExternal at 368. The
        /// two types share one Visit path unless one of the two hooks is overridden.
        /// </summary>
        [DelegateRequest(1, 369, VisitorRequest.Visit)]
        protected virtual void VisitPhysicalPropertiesOrgHeap(OraPhysicalPropertiesOrgHeap node, TContext ctx)
        {
            VisitPhysicalPropertyOrganizationBody(node, ctx);
        }
    }
}
