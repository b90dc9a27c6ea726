/*
 * Sends visitor callbacks for Oracle storage-clause and column-property nodes on to the handlers
 * for broader node categories. Each method carries a DelegateRequest attribute with two numbers
 * and one VisitorRequest phase: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Its
 * body passes the same node and context, unchanged, to the same-phase handler of a wider category:
 * StorageClauseItem, PhysicalAttributesItem, ColumnProperty or Compound. Nothing is stored here,
 * so anything shared between calls has to travel in the TContext argument. Every method is
 * protected virtual, so a subclass can override one node kind in one phase, or override a category
 * handler to change every node kind that forwards to it.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        // FlashCache
        [DelegateRequest(1, 120, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFlashCache(OraFlashCache node, TContext ctx)
        {
            // FlashCache nodes are handled as storage clause items here. A subclass that overrides
            // BeforeChildrenStorageClauseItem therefore also sees FlashCache nodes in this phase,
            // unless it overrides this method as well.
            this.BeforeChildrenStorageClauseItem(node, ctx);
        }

        /// <summary>
        /// The first attribute argument is 1 everywhere in the file. The second argument is 120 for
        /// every FlashCache handler, and each later node type takes the next value, up to 138.
        /// Under this pattern, all phase handlers of one node type share a value and no two node
        /// types share one.
        /// </summary>
        [DelegateRequest(1, 120, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFlashCache(OraFlashCache node, TContext ctx)
        {
            // If an override skips the base call, FlashCache nodes stop reaching
            // AfterChildrenStorageClauseItem in this phase. Other storage clause items still reach
            // it.
            this.AfterChildrenStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 120, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFlashCache(OraFlashCache node, TContext ctx)
        {
            // Enter and exit are forwarded separately from the before- and after-children phases,
            // so each of the four can be overridden on its own.
            this.EnterNodeStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 120, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFlashCache(OraFlashCache node, TContext ctx)
        {
            // Each handler keeps its phase when forwarding. ExitNode goes only to
            // ExitNodeStorageClauseItem, never to a handler for another phase.
            this.ExitNodeStorageClauseItem(node, ctx);
        }

        // FreeList
        [DelegateRequest(1, 121, VisitorRequest.Visit)]
        protected virtual void VisitFreeList(OraFreeList node, TContext ctx)
        {
            // FreeList forwards in all five phases, starting with Visit. The node is passed as is,
            // so it must be usable as the argument type that VisitStorageClauseItem declares.
            this.VisitStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 121, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFreeList(OraFreeList node, TContext ctx)
        {
            // The context object is handed on untouched. Any state the category handler needs
            // comes from ctx, not from this method.
            this.BeforeChildrenStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 121, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFreeList(OraFreeList node, TContext ctx)
        {
            // Replacing this forward leaves FreeList out of the common after-children handling,
            // while its other four phases keep forwarding.
            this.AfterChildrenStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 121, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFreeList(OraFreeList node, TContext ctx)
        {
            // Enter handling for a free list goes through the shared storage clause item logic,
            // with no steps of its own.
            this.EnterNodeStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 121, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFreeList(OraFreeList node, TContext ctx)
        {
            // This is the exit counterpart of the enter forward above and is routed the same way.
            this.ExitNodeStorageClauseItem(node, ctx);
        }

        // FreeLists
        [DelegateRequest(1, 122, VisitorRequest.Visit)]
        protected virtual void VisitFreeLists(OraFreeLists node, TContext ctx)
        {
            // FreeLists (122) and FreeList (121) are separate node types with separate numbers.
            // Both land in the same StorageClauseItem handlers, so code there can only tell them
            // apart by looking at the node itself, not by which handler ran.
            this.VisitStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 122, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFreeLists(OraFreeLists node, TContext ctx)
        {
            // This mirrors BeforeChildrenFreeList. Overriding one of them leaves the other
            // forwarding.
            this.BeforeChildrenStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 122, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFreeLists(OraFreeLists node, TContext ctx)
        {
            this.AfterChildrenStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 122, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFreeLists(OraFreeLists node, TContext ctx)
        {
            // The forward adds nothing before or after the call. A base call in an override
            // therefore gives exactly the category behaviour.
            this.EnterNodeStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 122, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFreeLists(OraFreeLists node, TContext ctx)
        {
            this.ExitNodeStorageClauseItem(node, ctx);
        }

        // Initial
        [DelegateRequest(1, 123, VisitorRequest.Visit)]
        protected virtual void VisitInitial(OraInitial node, TContext ctx)
        {
            // Initial nodes share the storage clause item handlers with FreeList, Maxextents,
            // Minextents, Next, Optimal, PctIncrease and StorageMaxSize.
            this.VisitStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 123, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInitial(OraInitial node, TContext ctx)
        {
            // Before-children work for Initial is done entirely by the shared handler.
            this.BeforeChildrenStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 123, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInitial(OraInitial node, TContext ctx)
        {
            this.AfterChildrenStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 123, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInitial(OraInitial node, TContext ctx)
        {
            // An override that still wants the common enter logic can call base.EnterNodeInitial
            // or EnterNodeStorageClauseItem. Both reach the same code.
            this.EnterNodeStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 123, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInitial(OraInitial node, TContext ctx)
        {
            this.ExitNodeStorageClauseItem(node, ctx);
        }

        // Maxextents
        [DelegateRequest(1, 124, VisitorRequest.Visit)]
        protected virtual void VisitMaxextents(OraMaxextents node, TContext ctx)
        {
            // Maxextents (124) and Minextents (125) are routed the same way. Only their node types
            // and second attribute numbers differ.
            this.VisitStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 124, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMaxextents(OraMaxextents node, TContext ctx)
        {
            this.BeforeChildrenStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 124, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMaxextents(OraMaxextents node, TContext ctx)
        {
            // No node-specific step sits between the children and the common after-children
            // handling.
            this.AfterChildrenStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 124, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMaxextents(OraMaxextents node, TContext ctx)
        {
            this.EnterNodeStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 124, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMaxextents(OraMaxextents node, TContext ctx)
        {
            // Exit for Maxextents ends in ExitNodeStorageClauseItem, like its enter handler.
            this.ExitNodeStorageClauseItem(node, ctx);
        }

        // Minextents
        [DelegateRequest(1, 125, VisitorRequest.Visit)]
        protected virtual void VisitMinextents(OraMinextents node, TContext ctx)
        {
            // Minextents forwards on the same five-phase pattern as Maxextents above.
            this.VisitStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 125, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMinextents(OraMinextents node, TContext ctx)
        {
            this.BeforeChildrenStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 125, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMinextents(OraMinextents node, TContext ctx)
        {
            // The after-children forward returns nothing, so any result has to be recorded through
            // ctx or the node.
            this.AfterChildrenStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 125, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMinextents(OraMinextents node, TContext ctx)
        {
            this.EnterNodeStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 125, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMinextents(OraMinextents node, TContext ctx)
        {
            this.ExitNodeStorageClauseItem(node, ctx);
        }

        // Next
        [DelegateRequest(1, 126, VisitorRequest.Visit)]
        protected virtual void VisitNext(OraNext node, TContext ctx)
        {
            // Next nodes follow the same storage clause item routing, numbered 126.
            this.VisitStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 126, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNext(OraNext node, TContext ctx)
        {
            this.BeforeChildrenStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 126, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNext(OraNext node, TContext ctx)
        {
            // An override that returns without calling base skips the shared after-children
            // handling for Next nodes only.
            this.AfterChildrenStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 126, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNext(OraNext node, TContext ctx)
        {
            this.EnterNodeStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 126, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNext(OraNext node, TContext ctx)
        {
            this.ExitNodeStorageClauseItem(node, ctx);
        }

        // Optimal
        [DelegateRequest(1, 127, VisitorRequest.Visit)]
        protected virtual void VisitOptimal(OraOptimal node, TContext ctx)
        {
            // Optimal, numbered 127, forwards to the storage clause item handlers in every phase
            // shown.
            this.VisitStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 127, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOptimal(OraOptimal node, TContext ctx)
        {
            this.BeforeChildrenStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 127, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOptimal(OraOptimal node, TContext ctx)
        {
            // Nothing here changes the node before handing it on.
            this.AfterChildrenStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 127, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOptimal(OraOptimal node, TContext ctx)
        {
            this.EnterNodeStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 127, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOptimal(OraOptimal node, TContext ctx)
        {
            this.ExitNodeStorageClauseItem(node, ctx);
        }

        // PctIncrease
        [DelegateRequest(1, 128, VisitorRequest.Visit)]
        protected virtual void VisitPctIncrease(OraPctIncrease node, TContext ctx)
        {
            // PctIncrease, numbered 128, is one of the storage clause items forwarded in this
            // file.
            this.VisitStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 128, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPctIncrease(OraPctIncrease node, TContext ctx)
        {
            this.BeforeChildrenStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 128, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPctIncrease(OraPctIncrease node, TContext ctx)
        {
            // After-children handling for PctIncrease is entirely inherited from the storage
            // clause item handler.
            this.AfterChildrenStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 128, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePctIncrease(OraPctIncrease node, TContext ctx)
        {
            this.EnterNodeStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 128, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePctIncrease(OraPctIncrease node, TContext ctx)
        {
            this.ExitNodeStorageClauseItem(node, ctx);
        }

        // StorageClause
        [DelegateRequest(1, 129, VisitorRequest.Visit)]
        protected virtual void VisitStorageClause(OraStorageClause node, TContext ctx)
        {
            // The StorageClause node forwards one level higher than the nodes above, to the
            // PhysicalAttributesItem handlers. Overrides of the StorageClauseItem handlers
            // therefore never see this node, only the node types that forward to them.
            this.VisitPhysicalAttributesItem(node, ctx);
        }

        [DelegateRequest(1, 129, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStorageClause(OraStorageClause node, TContext ctx)
        {
            // The before-children phase keeps the same category as Visit: a storage clause is
            // treated as a physical attributes item in every phase.
            this.BeforeChildrenPhysicalAttributesItem(node, ctx);
        }

        [DelegateRequest(1, 129, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStorageClause(OraStorageClause node, TContext ctx)
        {
            this.AfterChildrenPhysicalAttributesItem(node, ctx);
        }

        [DelegateRequest(1, 129, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStorageClause(OraStorageClause node, TContext ctx)
        {
            // Enter handling for a storage clause comes entirely from
            // EnterNodePhysicalAttributesItem.
            this.EnterNodePhysicalAttributesItem(node, ctx);
        }

        [DelegateRequest(1, 129, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStorageClause(OraStorageClause node, TContext ctx)
        {
            // Overriding this alone changes only how a storage clause is left. Its items still go
            // through their own exit forwards.
            this.ExitNodePhysicalAttributesItem(node, ctx);
        }

        // StorageMaxSize
        [DelegateRequest(1, 130, VisitorRequest.Visit)]
        protected virtual void VisitStorageMaxSize(OraStorageMaxSize node, TContext ctx)
        {
            // StorageMaxSize appears after StorageClause in the file but forwards to
            // StorageClauseItem, like FlashCache through PctIncrease. Routing depends only on the
            // method called, not on position in the file.
            this.VisitStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 130, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStorageMaxSize(OraStorageMaxSize node, TContext ctx)
        {
            this.BeforeChildrenStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 130, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStorageMaxSize(OraStorageMaxSize node, TContext ctx)
        {
            // Like every storage clause item forward, this passes node and ctx straight through.
            this.AfterChildrenStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 130, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStorageMaxSize(OraStorageMaxSize node, TContext ctx)
        {
            this.EnterNodeStorageClauseItem(node, ctx);
        }

        [DelegateRequest(1, 130, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStorageMaxSize(OraStorageMaxSize node, TContext ctx)
        {
            this.ExitNodeStorageClauseItem(node, ctx);
        }

        // JsonStorageClause
        [DelegateRequest(1, 131, VisitorRequest.Visit)]
        protected virtual void VisitJsonStorageClause(OraJsonStorageClause node, TContext ctx)
        {
            // From JsonStorageClause on, forwards go to the ColumnProperty or Compound handlers
            // instead of the storage clause categories.
            this.VisitColumnProperty(node, ctx);
        }

        [DelegateRequest(1, 131, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonStorageClause(OraJsonStorageClause node, TContext ctx)
        {
            this.BeforeChildrenColumnProperty(node, ctx);
        }

        [DelegateRequest(1, 131, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonStorageClause(OraJsonStorageClause node, TContext ctx)
        {
            // An override of AfterChildrenColumnProperty also covers this node, unless this method
            // is overridden too.
            this.AfterChildrenColumnProperty(node, ctx);
        }

        [DelegateRequest(1, 131, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonStorageClause(OraJsonStorageClause node, TContext ctx)
        {
            this.EnterNodeColumnProperty(node, ctx);
        }

        [DelegateRequest(1, 131, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonStorageClause(OraJsonStorageClause node, TContext ctx)
        {
            this.ExitNodeColumnProperty(node, ctx);
        }

        // ObjectTypeColProperties
        [DelegateRequest(1, 132, VisitorRequest.Visit)]
        protected virtual void VisitObjectTypeColProperties(OraObjectTypeColProperties node, TContext ctx)
        {
            // ObjectTypeColProperties shares the ColumnProperty handlers with JsonStorageClause,
            // VarrayLobStorage and XMLTypeColumnProperties.
            this.VisitColumnProperty(node, ctx);
        }

        [DelegateRequest(1, 132, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenObjectTypeColProperties(OraObjectTypeColProperties node, TContext ctx)
        {
            this.BeforeChildrenColumnProperty(node, ctx);
        }

        [DelegateRequest(1, 132, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenObjectTypeColProperties(OraObjectTypeColProperties node, TContext ctx)
        {
            // After-children work for this node is only the shared column property step.
            this.AfterChildrenColumnProperty(node, ctx);
        }

        [DelegateRequest(1, 132, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeObjectTypeColProperties(OraObjectTypeColProperties node, TContext ctx)
        {
            this.EnterNodeColumnProperty(node, ctx);
        }

        [DelegateRequest(1, 132, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeObjectTypeColProperties(OraObjectTypeColProperties node, TContext ctx)
        {
            this.ExitNodeColumnProperty(node, ctx);
        }

        // VarrayColProperties
        [DelegateRequest(1, 133, VisitorRequest.Visit)]
        protected virtual void VisitVarrayColProperties(OraVarrayColProperties node, TContext ctx)
        {
            // VarrayColProperties forwards to the Compound handlers, not to ColumnProperty.
            // Changes made through the ColumnProperty handlers do not reach it.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 133, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenVarrayColProperties(OraVarrayColProperties node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 133, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenVarrayColProperties(OraVarrayColProperties node, TContext ctx)
        {
            // Overriding AfterChildrenCompound affects this node along with the other
            // Compound-routed types in this file.
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 133, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeVarrayColProperties(OraVarrayColProperties node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 133, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeVarrayColProperties(OraVarrayColProperties node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        // VarrayColumnPropertyDescription
        [DelegateRequest(1, 134, VisitorRequest.Visit)]
        protected virtual void VisitVarrayColumnPropertyDescription(OraVarrayColumnPropertyDescription node, TContext ctx)
        {
            // The varray column property description is also routed to the generic Compound
            // handlers, numbered 134.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 134, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenVarrayColumnPropertyDescription(OraVarrayColumnPropertyDescription node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 134, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenVarrayColumnPropertyDescription(OraVarrayColumnPropertyDescription node, TContext ctx)
        {
            // After-children work here is whatever AfterChildrenCompound does.
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 134, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeVarrayColumnPropertyDescription(OraVarrayColumnPropertyDescription node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 134, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeVarrayColumnPropertyDescription(OraVarrayColumnPropertyDescription node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        // VarrayLobStorage
        [DelegateRequest(1, 135, VisitorRequest.Visit)]
        protected virtual void VisitVarrayLobStorage(OraVarrayLobStorage node, TContext ctx)
        {
            // VarrayLobStorage goes to ColumnProperty although the neighbouring varray types go to
            // Compound. Code that must handle all varray nodes needs overrides in both categories.
            this.VisitColumnProperty(node, ctx);
        }

        [DelegateRequest(1, 135, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenVarrayLobStorage(OraVarrayLobStorage node, TContext ctx)
        {
            this.BeforeChildrenColumnProperty(node, ctx);
        }

        [DelegateRequest(1, 135, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenVarrayLobStorage(OraVarrayLobStorage node, TContext ctx)
        {
            // This passes straight through to the column property after-children handler.
            this.AfterChildrenColumnProperty(node, ctx);
        }

        [DelegateRequest(1, 135, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeVarrayLobStorage(OraVarrayLobStorage node, TContext ctx)
        {
            this.EnterNodeColumnProperty(node, ctx);
        }

        [DelegateRequest(1, 135, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeVarrayLobStorage(OraVarrayLobStorage node, TContext ctx)
        {
            this.ExitNodeColumnProperty(node, ctx);
        }

        // VarrayStorageClause
        [DelegateRequest(1, 136, VisitorRequest.Visit)]
        protected virtual void VisitVarrayStorageClause(OraVarrayStorageClause node, TContext ctx)
        {
            // VarrayStorageClause, numbered 136, is handled as a Compound node in every phase
            // below.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 136, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenVarrayStorageClause(OraVarrayStorageClause node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 136, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenVarrayStorageClause(OraVarrayStorageClause node, TContext ctx)
        {
            // After-children forwarding keeps the Compound category used by the Visit handler.
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 136, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeVarrayStorageClause(OraVarrayStorageClause node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 136, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeVarrayStorageClause(OraVarrayStorageClause node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        // VarrayStorageLobSegment
        [DelegateRequest(1, 137, VisitorRequest.Visit)]
        protected virtual void VisitVarrayStorageLobSegment(OraVarrayStorageLobSegment node, TContext ctx)
        {
            // VarrayStorageLobSegment, numbered 137, is the last Compound-routed type in the file.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 137, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenVarrayStorageLobSegment(OraVarrayStorageLobSegment node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 137, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenVarrayStorageLobSegment(OraVarrayStorageLobSegment node, TContext ctx)
        {
            // Overriding this without a base call removes the common Compound after-children step
            // for LOB segment nodes only.
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 137, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeVarrayStorageLobSegment(OraVarrayStorageLobSegment node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 137, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeVarrayStorageLobSegment(OraVarrayStorageLobSegment node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        // XMLTypeColumnProperties
        [DelegateRequest(1, 138, VisitorRequest.Visit)]
        protected virtual void VisitXMLTypeColumnProperties(OraXMLTypeColumnProperties node, TContext ctx)
        {
            // XMLTypeColumnProperties, numbered 138, uses the ColumnProperty handlers like
            // JsonStorageClause.
            this.VisitColumnProperty(node, ctx);
        }

        [DelegateRequest(1, 138, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXMLTypeColumnProperties(OraXMLTypeColumnProperties node, TContext ctx)
        {
            this.BeforeChildrenColumnProperty(node, ctx);
        }

        [DelegateRequest(1, 138, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXMLTypeColumnProperties(OraXMLTypeColumnProperties node, TContext ctx)
        {
            // After-children handling for XML type column properties is shared with the other
            // ColumnProperty-routed nodes.
            this.AfterChildrenColumnProperty(node, ctx);
        }

        [DelegateRequest(1, 138, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXMLTypeColumnProperties(OraXMLTypeColumnProperties node, TContext ctx)
        {
            // Enter handling is forwarded the same way, so ctx reaches EnterNodeColumnProperty
            // unchanged.
            this.EnterNodeColumnProperty(node, ctx);
        }
    }
}
