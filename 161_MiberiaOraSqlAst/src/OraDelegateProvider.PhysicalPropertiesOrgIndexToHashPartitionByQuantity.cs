/*
 * Routes visitor callbacks for a range of Oracle SQL syntax-tree node kinds to the handlers of
 * broader node categories, so that each kind gets its category's behaviour by default. Each method
 * carries a DelegateRequest attribute that pairs a numeric node id with one visitor phase: Visit,
 * BeforeChildren, AfterChildren, EnterNode or ExitNode. The methods sharing an id all take the
 * same node type. Every method is protected virtual and only passes the node and the unchanged
 * context to the same-phase handler of its category. A subclass changes one kind by overriding
 * that kind's method.
 */
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast {
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext> {
        /// <summary>
        /// Ids 369 and 370 both fall back to the physical-property organization body handlers, so
        /// heap and index organization nodes are treated alike until a subclass overrides one of
        /// them. The phase named in each attribute matches the phase of the handler the method
        /// calls. Pairing BeforeChildren with an AfterChildren handler would run the category logic
        /// at the wrong point of the walk.
        /// </summary>
        [DelegateRequest(369, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPhysicalPropertiesOrgHeap(OraPhysicalPropertiesOrgHeap node, TContext ctx) {
            // The context is forwarded exactly as received. Any state a traversal builds up lives
            // in TContext, and these methods neither read it nor replace it.
            this.BeforeChildrenPhysicalPropertyOrganizationBody(node, ctx);
        }
        /// <summary>
        /// After the heap node's children are done, the organization-body handler for that phase
        /// runs. Overriding only this method changes heap nodes in this phase and leaves index
        /// organization nodes (id 370) on the shared handler.
        /// </summary>
        [DelegateRequest(369, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPhysicalPropertiesOrgHeap(OraPhysicalPropertiesOrgHeap node, TContext ctx) {
            this.AfterChildrenPhysicalPropertyOrganizationBody(node, ctx);
        }
        /// <summary>
        /// Override this method, not the category handler, to react only to heap organization nodes
        /// on entry. The category handler then still serves index organization nodes through id
        /// 370.
        /// </summary>
        [DelegateRequest(369, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePhysicalPropertiesOrgHeap(OraPhysicalPropertiesOrgHeap node, TContext ctx) {
            this.EnterNodePhysicalPropertyOrganizationBody(node, ctx);
        }
        /// <summary>
        /// An override that leaves out the call to ExitNodePhysicalPropertyOrganizationBody drops
        /// the category's exit handling for heap nodes only; other node kinds keep it.
        /// </summary>
        [DelegateRequest(369, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePhysicalPropertiesOrgHeap(OraPhysicalPropertiesOrgHeap node, TContext ctx) {
            this.ExitNodePhysicalPropertyOrganizationBody(node, ctx);
        }
        /// <summary>
        /// Id 370 gives index organization nodes the same set of phase methods as heap nodes, each
        /// with its own override point. Here the Visit phase forwards to
        /// VisitPhysicalPropertyOrganizationBody, as the other phases forward to their
        /// counterparts.
        /// </summary>
        [DelegateRequest(370, VisitorRequest.Visit)]
        protected virtual void VisitPhysicalPropertiesOrgIndex(OraPhysicalPropertiesOrgIndex node, TContext ctx) {
            this.VisitPhysicalPropertyOrganizationBody(node, ctx);
        }
        /// <summary>
        /// The node is passed on as its concrete type, so the shared handler can still test whether
        /// it received an index or a heap organization node if the two must be told apart.
        /// </summary>
        [DelegateRequest(370, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPhysicalPropertiesOrgIndex(OraPhysicalPropertiesOrgIndex node, TContext ctx) {
            this.BeforeChildrenPhysicalPropertyOrganizationBody(node, ctx);
        }
        [DelegateRequest(370, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPhysicalPropertiesOrgIndex(OraPhysicalPropertiesOrgIndex node, TContext ctx) {
            this.AfterChildrenPhysicalPropertyOrganizationBody(node, ctx);
        }
        [DelegateRequest(370, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePhysicalPropertiesOrgIndex(OraPhysicalPropertiesOrgIndex node, TContext ctx) {
            this.EnterNodePhysicalPropertyOrganizationBody(node, ctx);
        }
        [DelegateRequest(370, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePhysicalPropertiesOrgIndex(OraPhysicalPropertiesOrgIndex node, TContext ctx) {
            this.ExitNodePhysicalPropertyOrganizationBody(node, ctx);
        }
        /// <summary>
        /// Ids 371 and 372 map the compress and no-compress forms of prefix compression onto one
        /// shared set of PrefixCompression handlers. Code that only needs to know that prefix
        /// compression is present can override the category handler once instead of ten methods.
        /// </summary>
        [DelegateRequest(371, VisitorRequest.Visit)]
        protected virtual void VisitPrefixCompressionCompress(OraPrefixCompressionCompress node, TContext ctx) {
            // For a compress node the Visit phase ends in the category handler unless this method
            // is overridden. Any difference between the two forms has to come either from an
            // override here or from a type test inside the category handler.
            this.VisitPrefixCompression(node, ctx);
        }
        [DelegateRequest(371, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPrefixCompressionCompress(OraPrefixCompressionCompress node, TContext ctx) {
            this.BeforeChildrenPrefixCompression(node, ctx);
        }
        /// <summary>
        /// The after-children step for id 371 mirrors the before-children step. An override that
        /// changes one of these two phases for the same node usually has to change the other as
        /// well, so that paired work stays balanced.
        /// </summary>
        [DelegateRequest(371, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPrefixCompressionCompress(OraPrefixCompressionCompress node, TContext ctx) {
            this.AfterChildrenPrefixCompression(node, ctx);
        }
        [DelegateRequest(371, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePrefixCompressionCompress(OraPrefixCompressionCompress node, TContext ctx) {
            this.EnterNodePrefixCompression(node, ctx);
        }
        [DelegateRequest(371, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePrefixCompressionCompress(OraPrefixCompressionCompress node, TContext ctx) {
            this.ExitNodePrefixCompression(node, ctx);
        }
        /// <summary>
        /// Id 372 takes the same phases as 371 under its own id. Keeping the ids separate lets a
        /// subclass treat the no-compress form differently, for example by skipping its output,
        /// through overrides of these methods alone.
        /// </summary>
        [DelegateRequest(372, VisitorRequest.Visit)]
        protected virtual void VisitPrefixCompressionNoCompress(OraPrefixCompressionNoCompress node, TContext ctx) {
            this.VisitPrefixCompression(node, ctx);
        }
        [DelegateRequest(372, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPrefixCompressionNoCompress(OraPrefixCompressionNoCompress node, TContext ctx) {
            this.BeforeChildrenPrefixCompression(node, ctx);
        }
        [DelegateRequest(372, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPrefixCompressionNoCompress(OraPrefixCompressionNoCompress node, TContext ctx) {
            this.AfterChildrenPrefixCompression(node, ctx);
        }
        [DelegateRequest(372, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePrefixCompressionNoCompress(OraPrefixCompressionNoCompress node, TContext ctx) {
            this.EnterNodePrefixCompression(node, ctx);
        }
        [DelegateRequest(372, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePrefixCompressionNoCompress(OraPrefixCompressionNoCompress node, TContext ctx) {
            this.ExitNodePrefixCompression(node, ctx);
        }
        /// <summary>
        /// Ids 373 and 374 send the two column-name USING node kinds to the generic Compound
        /// handlers. Compound is the most general fallback in this file and is also used by ids 376
        /// to 378, 383, 384, 386 and 387.
        /// </summary>
        [DelegateRequest(373, VisitorRequest.Visit)]
        protected virtual void VisitColumnNameUsingItem(OraColumnNameUsingItem node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        /// <summary>
        /// Because BeforeChildrenCompound serves many node types, any change made there for
        /// column-name items also reaches every other Compound-based kind. To affect only this
        /// kind, override this method instead.
        /// </summary>
        [DelegateRequest(373, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnNameUsingItem(OraColumnNameUsingItem node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(373, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnNameUsingItem(OraColumnNameUsingItem node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(373, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnNameUsingItem(OraColumnNameUsingItem node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(373, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnNameUsingItem(OraColumnNameUsingItem node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The sequence form under id 374 uses the same Compound fallbacks as the item form under
        /// id 373, so without overrides the two produce identical visitor behaviour.
        /// </summary>
        [DelegateRequest(374, VisitorRequest.Visit)]
        protected virtual void VisitColumnNameUsingSequence(OraColumnNameUsingSequence node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(374, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnNameUsingSequence(OraColumnNameUsingSequence node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(374, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnNameUsingSequence(OraColumnNameUsingSequence node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        /// <summary>
        /// Entering a sequence node runs EnterNodeCompound. A subclass that tracks nesting on entry
        /// and exit should override this method and ExitNodeColumnNameUsingSequence together, so
        /// that the two stay paired.
        /// </summary>
        [DelegateRequest(374, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnNameUsingSequence(OraColumnNameUsingSequence node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(374, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnNameUsingSequence(OraColumnNameUsingSequence node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Ids 375 and 385 are the only ids here that fall back to the Clause handlers instead of
        /// Compound. Changes to Clause handling therefore reach in-memory clauses and global
        /// partitioned indexes, but none of the Compound-based kinds.
        /// </summary>
        [DelegateRequest(375, VisitorRequest.Visit)]
        protected virtual void VisitInmemoryClause(OraInmemoryClause node, TContext ctx) {
            this.VisitClause(node, ctx);
        }
        [DelegateRequest(375, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInmemoryClause(OraInmemoryClause node, TContext ctx) {
            this.BeforeChildrenClause(node, ctx);
        }
        /// <summary>
        /// AfterChildrenClause runs once the in-memory clause's children, including any child node
        /// of id 376, have been walked. Those children go through Compound rather than Clause, so
        /// Clause logic applies only to the outer clause.
        /// </summary>
        [DelegateRequest(375, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInmemoryClause(OraInmemoryClause node, TContext ctx) {
            this.AfterChildrenClause(node, ctx);
        }
        [DelegateRequest(375, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInmemoryClause(OraInmemoryClause node, TContext ctx) {
            this.EnterNodeClause(node, ctx);
        }
        [DelegateRequest(375, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInmemoryClause(OraInmemoryClause node, TContext ctx) {
            this.ExitNodeClause(node, ctx);
        }
        /// <summary>
        /// The in-memory clause child under id 376 falls back to Compound, not Clause. Overriding
        /// the Clause handlers changes the parent clause (id 375) but leaves this child on the
        /// generic path.
        /// </summary>
        [DelegateRequest(376, VisitorRequest.Visit)]
        protected virtual void VisitInmemoryClauseChild(OraInmemoryClauseChild node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(376, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInmemoryClauseChild(OraInmemoryClauseChild node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(376, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInmemoryClauseChild(OraInmemoryClauseChild node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(376, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInmemoryClauseChild(OraInmemoryClauseChild node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(376, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInmemoryClauseChild(OraInmemoryClauseChild node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// In-memory text (id 377) and automatic store-in (id 378) also use the Compound fallback,
        /// so their default handling matches the other generic kinds in every phase.
        /// </summary>
        [DelegateRequest(377, VisitorRequest.Visit)]
        protected virtual void VisitInmemoryText(OraInmemoryText node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(377, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInmemoryText(OraInmemoryText node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(377, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInmemoryText(OraInmemoryText node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(377, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInmemoryText(OraInmemoryText node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(377, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInmemoryText(OraInmemoryText node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The automatic store-in node under id 378 gets no handling of its own at this level. A
        /// behaviour specific to it needs overrides of these methods, because any change to the
        /// Compound handlers would affect every Compound-based kind.
        /// </summary>
        [DelegateRequest(378, VisitorRequest.Visit)]
        protected virtual void VisitAutomaticStoreIn(OraAutomaticStoreIn node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(378, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAutomaticStoreIn(OraAutomaticStoreIn node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(378, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAutomaticStoreIn(OraAutomaticStoreIn node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(378, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAutomaticStoreIn(OraAutomaticStoreIn node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(378, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAutomaticStoreIn(OraAutomaticStoreIn node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Ids 379 to 382 place four partitioning forms (common list, composite hash, composite
        /// list and composite range) under the TablePartitioningClause handlers. A subclass that
        /// handles partitioning generically can override those handlers and leave these methods
        /// alone.
        /// </summary>
        [DelegateRequest(379, VisitorRequest.Visit)]
        protected virtual void VisitCommonListPartition(OraCommonListPartition node, TContext ctx) {
            this.VisitTablePartitioningClause(node, ctx);
        }
        [DelegateRequest(379, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommonListPartition(OraCommonListPartition node, TContext ctx) {
            this.BeforeChildrenTablePartitioningClause(node, ctx);
        }
        /// <summary>
        /// AfterChildrenTablePartitioningClause receives the common list node after its children.
        /// Logic that depends on all partitions having been walked belongs in this phase rather
        /// than in BeforeChildren.
        /// </summary>
        [DelegateRequest(379, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommonListPartition(OraCommonListPartition node, TContext ctx) {
            this.AfterChildrenTablePartitioningClause(node, ctx);
        }
        [DelegateRequest(379, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommonListPartition(OraCommonListPartition node, TContext ctx) {
            this.EnterNodeTablePartitioningClause(node, ctx);
        }
        [DelegateRequest(379, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommonListPartition(OraCommonListPartition node, TContext ctx) {
            this.ExitNodeTablePartitioningClause(node, ctx);
        }
        /// <summary>
        /// Composite hash partitioning (id 380) shares the table-partitioning fallback with the
        /// list and range forms. To give it its own behaviour in one phase, override only that
        /// phase's method and keep the others forwarding.
        /// </summary>
        [DelegateRequest(380, VisitorRequest.Visit)]
        protected virtual void VisitCompositeHashPartition(OraCompositeHashPartition node, TContext ctx) {
            this.VisitTablePartitioningClause(node, ctx);
        }
        [DelegateRequest(380, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompositeHashPartition(OraCompositeHashPartition node, TContext ctx) {
            this.BeforeChildrenTablePartitioningClause(node, ctx);
        }
        [DelegateRequest(380, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompositeHashPartition(OraCompositeHashPartition node, TContext ctx) {
            this.AfterChildrenTablePartitioningClause(node, ctx);
        }
        [DelegateRequest(380, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompositeHashPartition(OraCompositeHashPartition node, TContext ctx) {
            this.EnterNodeTablePartitioningClause(node, ctx);
        }
        [DelegateRequest(380, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompositeHashPartition(OraCompositeHashPartition node, TContext ctx) {
            this.ExitNodeTablePartitioningClause(node, ctx);
        }
        /// <summary>
        /// Composite list (id 381) and composite range (id 382) follow the same routing as id 380,
        /// so all four partitioning kinds behave identically until a subclass separates them.
        /// </summary>
        [DelegateRequest(381, VisitorRequest.Visit)]
        protected virtual void VisitCompositeListPartitions(OraCompositeListPartitions node, TContext ctx) {
            this.VisitTablePartitioningClause(node, ctx);
        }
        [DelegateRequest(381, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompositeListPartitions(OraCompositeListPartitions node, TContext ctx) {
            this.BeforeChildrenTablePartitioningClause(node, ctx);
        }
        [DelegateRequest(381, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompositeListPartitions(OraCompositeListPartitions node, TContext ctx) {
            this.AfterChildrenTablePartitioningClause(node, ctx);
        }
        [DelegateRequest(381, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompositeListPartitions(OraCompositeListPartitions node, TContext ctx) {
            this.EnterNodeTablePartitioningClause(node, ctx);
        }
        [DelegateRequest(381, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompositeListPartitions(OraCompositeListPartitions node, TContext ctx) {
            this.ExitNodeTablePartitioningClause(node, ctx);
        }
        /// <summary>
        /// For composite range partitions, the Visit phase reaches VisitTablePartitioningClause
        /// with the node unchanged. A handler that must tell range from list or hash has to test
        /// the concrete node type itself.
        /// </summary>
        [DelegateRequest(382, VisitorRequest.Visit)]
        protected virtual void VisitCompositeRangePartitions(OraCompositeRangePartitions node, TContext ctx) {
            this.VisitTablePartitioningClause(node, ctx);
        }
        [DelegateRequest(382, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompositeRangePartitions(OraCompositeRangePartitions node, TContext ctx) {
            this.BeforeChildrenTablePartitioningClause(node, ctx);
        }
        [DelegateRequest(382, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompositeRangePartitions(OraCompositeRangePartitions node, TContext ctx) {
            this.AfterChildrenTablePartitioningClause(node, ctx);
        }
        [DelegateRequest(382, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompositeRangePartitions(OraCompositeRangePartitions node, TContext ctx) {
            this.EnterNodeTablePartitioningClause(node, ctx);
        }
        [DelegateRequest(382, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompositeRangePartitions(OraCompositeRangePartitions node, TContext ctx) {
            this.ExitNodeTablePartitioningClause(node, ctx);
        }
        /// <summary>
        /// Ids 383 and 384 send default-directory and directory-location-specifier nodes to
        /// Compound. They share no handler with the partitioning or clause kinds nearby.
        /// </summary>
        [DelegateRequest(383, VisitorRequest.Visit)]
        protected virtual void VisitDefaultDirectory(OraDefaultDirectory node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(383, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefaultDirectory(OraDefaultDirectory node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(383, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefaultDirectory(OraDefaultDirectory node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(383, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefaultDirectory(OraDefaultDirectory node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(383, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefaultDirectory(OraDefaultDirectory node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The directory location specifier is treated like any generic compound node in every
        /// phase. Overriding one phase here, such as Visit, does not change how its other phases
        /// are handled.
        /// </summary>
        [DelegateRequest(384, VisitorRequest.Visit)]
        protected virtual void VisitDirectoryLocationSpecifier(OraDirectoryLocationSpecifier node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(384, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDirectoryLocationSpecifier(OraDirectoryLocationSpecifier node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(384, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDirectoryLocationSpecifier(OraDirectoryLocationSpecifier node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(384, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDirectoryLocationSpecifier(OraDirectoryLocationSpecifier node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(384, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDirectoryLocationSpecifier(OraDirectoryLocationSpecifier node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The global partitioned index under id 385 falls back to Clause, the same category as the
        /// in-memory clause under id 375.
        /// </summary>
        [DelegateRequest(385, VisitorRequest.Visit)]
        protected virtual void VisitGlobalPartitionedIndex(OraGlobalPartitionedIndex node, TContext ctx) {
            this.VisitClause(node, ctx);
        }
        [DelegateRequest(385, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGlobalPartitionedIndex(OraGlobalPartitionedIndex node, TContext ctx) {
            this.BeforeChildrenClause(node, ctx);
        }
        [DelegateRequest(385, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGlobalPartitionedIndex(OraGlobalPartitionedIndex node, TContext ctx) {
            this.AfterChildrenClause(node, ctx);
        }
        [DelegateRequest(385, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGlobalPartitionedIndex(OraGlobalPartitionedIndex node, TContext ctx) {
            this.EnterNodeClause(node, ctx);
        }
        [DelegateRequest(385, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGlobalPartitionedIndex(OraGlobalPartitionedIndex node, TContext ctx) {
            this.ExitNodeClause(node, ctx);
        }
        /// <summary>
        /// The global partitioned range node under id 386 falls back to Compound, while the global
        /// partitioned index under id 385 falls back to Clause. Overriding the Clause handlers
        /// therefore does not reach this node kind.
        /// </summary>
        [DelegateRequest(386, VisitorRequest.Visit)]
        protected virtual void VisitGlobalPartitionedRange(OraGlobalPartitionedRange node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(386, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGlobalPartitionedRange(OraGlobalPartitionedRange node, TContext ctx) {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(386, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGlobalPartitionedRange(OraGlobalPartitionedRange node, TContext ctx) {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(386, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGlobalPartitionedRange(OraGlobalPartitionedRange node, TContext ctx) {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(386, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGlobalPartitionedRange(OraGlobalPartitionedRange node, TContext ctx) {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Hash partitioning by quantity (id 387) is routed to VisitCompound, not to the
        /// TablePartitioningClause handlers used by ids 379 to 382. Generic partitioning overrides
        /// do not reach this kind unless this method is overridden as well.
        /// </summary>
        [DelegateRequest(387, VisitorRequest.Visit)]
        protected virtual void VisitHashPartitionByQuantity(OraHashPartitionByQuantity node, TContext ctx) {
            this.VisitCompound(node, ctx);
        }
    }
}
