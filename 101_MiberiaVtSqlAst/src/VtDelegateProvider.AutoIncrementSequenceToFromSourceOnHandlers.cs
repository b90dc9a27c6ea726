/*
 * Maps visitor callbacks for a run of SQL syntax-tree node types onto handlers that already exist
 * for more general node kinds. As a result, walking these nodes behaves like walking their general
 * counterparts unless a subclass overrides a specific method. Each handler carries a
 * DelegateRequest attribute whose first number is 1 throughout. Its second number is shared by
 * every handler of one node type and rises by one from type to type, and its VisitorRequest names
 * the phase: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Every method is a
 * one-line forward that passes the node and context through unchanged, and the class keeps no
 * state of its own.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast {
    public abstract partial class VtDelegateProvider<TContext> : SqlDelegateProvider<TContext> {
        /// <summary>
        /// Ends an auto-increment sequence node through the compound exit handler under pair (1,
        /// 16). The call has no base qualifier, so it binds like any call on this instance. If
        /// ExitNodeCompound is virtual and overridden in this class or a subclass, the override
        /// runs for this node too.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(1, 16, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAutoIncrementSequence(VtAutoIncrementSequence node, TContext ctx) => ExitNodeCompound(node, ctx);
  
        /// <summary>
        /// Default-using clauses are routed to the default-option handlers, not the compound ones,
        /// so each of the five phases below behaves exactly as it does for a plain default option.
        /// All five carry (1, 17), and each phase forwards to the default-option method of the same
        /// phase.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(1, 17, VisitorRequest.Visit)]
        protected virtual void VisitDefaultUsingClause(VtDefaultUsingClause node, TContext ctx) => VisitDefaultOption(node, ctx);
      
        /// <summary>
        /// Keeps the phase pairing one to one: BeforeChildren goes to BeforeChildrenDefaultOption.
        /// Pointing one phase at a different kind than the others would split the handling of a
        /// single node between two node kinds.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(1, 17, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefaultUsingClause(VtDefaultUsingClause node, TContext ctx) => BeforeChildrenDefaultOption(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 17, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefaultUsingClause(VtDefaultUsingClause node, TContext ctx) => AfterChildrenDefaultOption(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 17, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefaultUsingClause(VtDefaultUsingClause node, TContext ctx) => EnterNodeDefaultOption(node, ctx);
        
        /// <summary>
        /// The exit phase mirrors the enter phase above, so both ends of the node go through the
        /// default-option path.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(1, 17, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefaultUsingClause(VtDefaultUsingClause node, TContext ctx) => ExitNodeDefaultOption(node, ctx);
        
        /// <summary>
        /// Set-using clauses go straight to SqlDelegateProvider's compound handlers. The base
        /// qualifier binds each call to the base implementation at compile time. An override of the
        /// compound handlers in this class or a subclass is therefore skipped for this node, unlike
        /// the unqualified compound calls used for auto-increment sequences, copy columns,
        /// copy-from sources and from-source-on nodes.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(1, 18, VisitorRequest.Visit)]
        protected virtual void VisitSetUsingClause(VtSetUsingClause node, TContext ctx) => base.VisitCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 18, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetUsingClause(VtSetUsingClause node, TContext ctx) => base.BeforeChildrenCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 18, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetUsingClause(VtSetUsingClause node, TContext ctx) => base.AfterChildrenCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 18, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetUsingClause(VtSetUsingClause node, TContext ctx) => base.EnterNodeCompound(node, ctx);
        
        /// <summary>
        /// The same base binding holds on exit, so enter and exit for a set-using clause both come
        /// from the base class.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(1, 18, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetUsingClause(VtSetUsingClause node, TContext ctx) => base.ExitNodeCompound(node, ctx);
        
        /// <summary>
        /// A set-using column constraint is handled as an ordinary column constraint under (1, 19).
        /// The unqualified calls reach whatever column-constraint handlers this class or a subclass
        /// resolves to, so customising column constraints also changes this node.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(1, 19, VisitorRequest.Visit)]
        protected virtual void VisitSetUsingColumnConstraint(VtSetUsingColumnConstraint node, TContext ctx) => VisitColumnConstraint(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 19, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetUsingColumnConstraint(VtSetUsingColumnConstraint node, TContext ctx) => BeforeChildrenColumnConstraint(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 19, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetUsingColumnConstraint(VtSetUsingColumnConstraint node, TContext ctx) => AfterChildrenColumnConstraint(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 19, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetUsingColumnConstraint(VtSetUsingColumnConstraint node, TContext ctx) => EnterNodeColumnConstraint(node, ctx);
        
        [DelegateProviderBase.DelegateRequest(1, 19, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetUsingColumnConstraint(VtSetUsingColumnConstraint node, TContext ctx) => ExitNodeColumnConstraint(node, ctx);
        
        /// <summary>
        /// Inherited-privileges options use the base compound handlers under (1, 20), with the same
        /// bypass of any local compound override as the set-using clause.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(1, 20, VisitorRequest.Visit)]
        protected virtual void VisitInheritedPrivilegesOption(VtInheritedPrivilegesOption node, TContext ctx) => base.VisitCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 20, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInheritedPrivilegesOption(VtInheritedPrivilegesOption node, TContext ctx) => base.BeforeChildrenCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 20, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInheritedPrivilegesOption(VtInheritedPrivilegesOption node, TContext ctx) => base.AfterChildrenCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 20, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInheritedPrivilegesOption(VtInheritedPrivilegesOption node, TContext ctx) => base.EnterNodeCompound(node, ctx);
        
        [DelegateProviderBase.DelegateRequest(1, 20, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInheritedPrivilegesOption(VtInheritedPrivilegesOption node, TContext ctx) => base.ExitNodeCompound(node, ctx);
        
        /// <summary>
        /// Ksafe options follow the same pattern under (1, 21). For example, visiting a
        /// VtKsafeOption lands in SqlDelegateProvider.VisitCompound, and leaving it lands in
        /// SqlDelegateProvider.ExitNodeCompound.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(1, 21, VisitorRequest.Visit)]
        protected virtual void VisitKsafeOption(VtKsafeOption node, TContext ctx) => base.VisitCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 21, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKsafeOption(VtKsafeOption node, TContext ctx) => base.BeforeChildrenCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 21, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKsafeOption(VtKsafeOption node, TContext ctx) => base.AfterChildrenCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 21, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKsafeOption(VtKsafeOption node, TContext ctx) => base.EnterNodeCompound(node, ctx);
        
        [DelegateProviderBase.DelegateRequest(1, 21, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKsafeOption(VtKsafeOption node, TContext ctx) => base.ExitNodeCompound(node, ctx);
        
        /// <summary>
        /// Partition-clause options are treated as base compounds under (1, 22). To give them their
        /// own behaviour, override these five methods rather than the compound handlers, which are
        /// never reached from here.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(1, 22, VisitorRequest.Visit)]
        protected virtual void VisitPartitionClauseOption(VtPartitionClauseOption node, TContext ctx) => base.VisitCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 22, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionClauseOption(VtPartitionClauseOption node, TContext ctx) => base.BeforeChildrenCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 22, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionClauseOption(VtPartitionClauseOption node, TContext ctx) => base.AfterChildrenCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 22, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionClauseOption(VtPartitionClauseOption node, TContext ctx) => base.EnterNodeCompound(node, ctx);
        
        [DelegateProviderBase.DelegateRequest(1, 22, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionClauseOption(VtPartitionClauseOption node, TContext ctx) => base.ExitNodeCompound(node, ctx);
        
        /// <summary>
        /// Segmentation-spec options are also routed to the base compound handlers, under (1, 23).
        /// </summary>
        [DelegateProviderBase.DelegateRequest(1, 23, VisitorRequest.Visit)]
        protected virtual void VisitSegmentationSpecOption(VtSegmentationSpecOption node, TContext ctx) => base.VisitCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 23, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSegmentationSpecOption(VtSegmentationSpecOption node, TContext ctx) => base.BeforeChildrenCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 23, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSegmentationSpecOption(VtSegmentationSpecOption node, TContext ctx) => base.AfterChildrenCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 23, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSegmentationSpecOption(VtSegmentationSpecOption node, TContext ctx) => base.EnterNodeCompound(node, ctx);
        
        [DelegateProviderBase.DelegateRequest(1, 23, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSegmentationSpecOption(VtSegmentationSpecOption node, TContext ctx) => base.ExitNodeCompound(node, ctx);
        
        /// <summary>
        /// Copy-columns nodes call the compound handlers without the base qualifier under (1, 24).
        /// Unlike the base-qualified nodes around them, they pick up any compound override visible
        /// on this instance.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(1, 24, VisitorRequest.Visit)]
        protected virtual void VisitAsCopyColumns(VtAsCopyColumns node, TContext ctx) => VisitCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 24, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsCopyColumns(VtAsCopyColumns node, TContext ctx) => BeforeChildrenCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 24, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsCopyColumns(VtAsCopyColumns node, TContext ctx) => AfterChildrenCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 24, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsCopyColumns(VtAsCopyColumns node, TContext ctx) => EnterNodeCompound(node, ctx);
        
        [DelegateProviderBase.DelegateRequest(1, 24, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsCopyColumns(VtAsCopyColumns node, TContext ctx) => ExitNodeCompound(node, ctx);
        
        /// <summary>
        /// Copy-from nodes use base-qualified compound calls under (1, 25). Their child, the
        /// copy-from source below, uses unqualified calls. A compound override therefore affects
        /// the source node but not this one.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(1, 25, VisitorRequest.Visit)]
        protected virtual void VisitAsCopyFrom(VtAsCopyFrom node, TContext ctx) => base.VisitCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 25, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsCopyFrom(VtAsCopyFrom node, TContext ctx) => base.BeforeChildrenCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 25, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsCopyFrom(VtAsCopyFrom node, TContext ctx) => base.AfterChildrenCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 25, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsCopyFrom(VtAsCopyFrom node, TContext ctx) => base.EnterNodeCompound(node, ctx);
        
        [DelegateProviderBase.DelegateRequest(1, 25, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsCopyFrom(VtAsCopyFrom node, TContext ctx) => base.ExitNodeCompound(node, ctx);
        
        /// <summary>
        /// Copy-from source nodes, under (1, 26), resolve the compound handlers through this
        /// instance, so overrides apply.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(1, 26, VisitorRequest.Visit)]
        protected virtual void VisitAsCopyFromSource(VtAsCopyFromSource node, TContext ctx) => VisitCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 26, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsCopyFromSource(VtAsCopyFromSource node, TContext ctx) => BeforeChildrenCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 26, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsCopyFromSource(VtAsCopyFromSource node, TContext ctx) => AfterChildrenCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 26, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsCopyFromSource(VtAsCopyFromSource node, TContext ctx) => EnterNodeCompound(node, ctx);
        
        [DelegateProviderBase.DelegateRequest(1, 26, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsCopyFromSource(VtAsCopyFromSource node, TContext ctx) => ExitNodeCompound(node, ctx);
        
        /// <summary>
        /// These five forward to base-class methods of the same name. The base qualifier is what
        /// prevents recursion. Without it, a call passing a VtCreateExternalTableStart would bind
        /// to the most derived applicable overload, which is this very method, and would recurse
        /// until the stack overflows.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(1, 27, VisitorRequest.Visit)]
        protected virtual void VisitCreateExternalTableStart(VtCreateExternalTableStart node, TContext ctx) => base.VisitCreateExternalTableStart(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 27, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateExternalTableStart(VtCreateExternalTableStart node, TContext ctx) => base.BeforeChildrenCreateExternalTableStart(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 27, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateExternalTableStart(VtCreateExternalTableStart node, TContext ctx) => base.AfterChildrenCreateExternalTableStart(node, ctx);
      
        /// <summary>
        /// As with the other phases of this node, enter and exit stay on the same-named base
        /// methods under (1, 27).
        /// </summary>
        [DelegateProviderBase.DelegateRequest(1, 27, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateExternalTableStart(VtCreateExternalTableStart node, TContext ctx) => base.EnterNodeCreateExternalTableStart(node, ctx);
        
        [DelegateProviderBase.DelegateRequest(1, 27, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateExternalTableStart(VtCreateExternalTableStart node, TContext ctx) => base.ExitNodeCreateExternalTableStart(node, ctx);
        
        /// <summary>
        /// From-source-on nodes, under (1, 28), use unqualified compound calls. They follow any
        /// compound override in the same way as the copy-columns and copy-from source nodes.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(1, 28, VisitorRequest.Visit)]
        protected virtual void VisitFromSourceOn(VtFromSourceOn node, TContext ctx) => VisitCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 28, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFromSourceOn(VtFromSourceOn node, TContext ctx) => BeforeChildrenCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 28, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFromSourceOn(VtFromSourceOn node, TContext ctx) => AfterChildrenCompound(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 28, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFromSourceOn(VtFromSourceOn node, TContext ctx) => EnterNodeCompound(node, ctx);
        
        [DelegateProviderBase.DelegateRequest(1, 28, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFromSourceOn(VtFromSourceOn node, TContext ctx) => ExitNodeCompound(node, ctx);
        
        
        /// <summary>
        /// Subquery clauses reuse the base class's own subquery-clause handlers under (1, 29). The
        /// base qualifier is required for the same reason as with the external-table start: an
        /// unqualified call would select these methods again and never return.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(1, 29, VisitorRequest.Visit)]
        protected virtual void VisitAsSubqueryClause(VtAsSubqueryClause node, TContext ctx) => base.VisitAsSubqueryClause(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 29, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsSubqueryClause(VtAsSubqueryClause node, TContext ctx) => base.BeforeChildrenAsSubqueryClause(node, ctx);
      
        [DelegateProviderBase.DelegateRequest(1, 29, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsSubqueryClause(VtAsSubqueryClause node, TContext ctx) => base.AfterChildrenAsSubqueryClause(node, ctx);
      
        /// <summary>
        /// The entry and exit phases keep the base binding too, so every phase of a subquery clause
        /// is handled by one implementation.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(1, 29, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsSubqueryClause(VtAsSubqueryClause node, TContext ctx) => base.EnterNodeAsSubqueryClause(node, ctx);
        
        [DelegateProviderBase.DelegateRequest(1, 29, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsSubqueryClause(VtAsSubqueryClause node, TContext ctx) => base.ExitNodeAsSubqueryClause(node, ctx);
        
        /// <summary>
        /// A like-table source is handled as a table-like clause under (1, 30). The unqualified
        /// calls reach the table-like handlers as this instance resolves them, so changes there
        /// carry over to this node.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(1, 30, VisitorRequest.Visit)]
        protected virtual void VisitLikeTableSource(VtLikeTableSource node, TContext ctx) => VisitTableLikeClause(node, ctx);
        
        [DelegateProviderBase.DelegateRequest(1, 30, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLikeTableSource(VtLikeTableSource node, TContext ctx) => BeforeChildrenTableLikeClause(node, ctx);
        
        [DelegateProviderBase.DelegateRequest(1, 30, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLikeTableSource(VtLikeTableSource node, TContext ctx) => AfterChildrenTableLikeClause(node, ctx);
        
        /// <summary>
        /// Enter and exit follow the same mapping as the other phases, with no special handling for
        /// this node.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(1, 30, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLikeTableSource(VtLikeTableSource node, TContext ctx) => EnterNodeTableLikeClause(node, ctx);
          
        [DelegateProviderBase.DelegateRequest(1, 30, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLikeTableSource(VtLikeTableSource node, TContext ctx) => ExitNodeTableLikeClause(node, ctx);
        
        /// <summary>
        /// The no-projection node is declared here only for the Visit phase, under (1, 31). It goes
        /// to the base compound visit, so an override of VisitCompound in this class or a subclass
        /// is not used for it.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(1, 31, VisitorRequest.Visit)]
        protected virtual void VisitNoProjection(VtNoProjection node, TContext ctx) => base.VisitCompound(node, ctx);

    }
}
