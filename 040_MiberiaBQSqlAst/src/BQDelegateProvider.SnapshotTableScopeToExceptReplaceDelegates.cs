/*
 * Connects a set of node types (snapshot table scopes, clone and copy clauses, table options,
 * partitioning, type nodes, literals, named parameters and except/replace expressions) to per-type
 * handler methods on the enclosing provider. For each node type, a small nested class derived from
 * AstDelegate overrides the traversal hooks Visit, BeforeChildren, AfterChildren, EnterNode and
 * ExitNode, and passes each one on, with the same node and context, to the provider method named
 * after the hook and the node type. Each adapter hands its VisitorRequest to the base class and
 * keeps a reference to the provider that created it. The base class decides when and whether a
 * hook runs, and the provider decides what the hook does. The members shown here keep no state
 * besides that reference, so anything gathered during a traversal lives in the provider or in the
 * TContext value passed along.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast
{
    public abstract partial class BQDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// SnapshotTableScopeDelegate implementation
        /// </summary>
        private partial class SnapshotTableScopeDelegate : AstDelegate<BQSnapshotTableScope, TContext>
        {
            /// <summary>
            /// Passes the main visit of a snapshot table scope node to the provider with node and
            /// ctx unchanged. To change how these nodes are handled, edit the provider's method,
            /// not this adapter.
            /// </summary>
            protected override void Visit(BQSnapshotTableScope node, TContext ctx)
            {
                owner.VisitSnapshotTableScope(node, ctx);
            }

            /// <summary>
            /// BeforeChildren and AfterChildren are passed on as two separate calls with nothing in
            /// between. Any pairing between them, such as setting and then clearing something in
            /// ctx, has to be kept by the provider methods.
            /// </summary>
            protected override void BeforeChildren(BQSnapshotTableScope node, TContext ctx)
            {
                owner.BeforeChildrenSnapshotTableScope(node, ctx);
            }

            protected override void AfterChildren(BQSnapshotTableScope node, TContext ctx)
            {
                owner.AfterChildrenSnapshotTableScope(node, ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode are passed on independently. Whether both run for a given
            /// node depends on AstDelegate and the request, not on this class.
            /// </summary>
            protected override void EnterNode(BQSnapshotTableScope node, TContext ctx)
            {
                owner.EnterNodeSnapshotTableScope(node, ctx);
            }

            protected override void ExitNode(BQSnapshotTableScope node, TContext ctx)
            {
                owner.ExitNodeSnapshotTableScope(node, ctx);
            }
        }
        /// <summary>
        /// TableCloneClauseDelegate implementation
        /// </summary>
        private class TableCloneClauseDelegate : AstDelegate<BQTableCloneClause, TContext>
        {
            /// <summary>
            /// Readonly and assigned only in the constructor, so every hook of this adapter reaches
            /// the same provider for the adapter's whole lifetime.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to AstDelegate unread. A null owner is not rejected here; it would
            /// only fail, with a NullReferenceException, at the first hook that is passed on.
            /// </summary>
            public TableCloneClauseDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Each hook below calls the provider method named after the hook followed by
            /// TableCloneClause. If either side is renamed, the code no longer compiles, so the
            /// names must be kept in step.
            /// </summary>
            protected override void Visit(BQTableCloneClause node, TContext ctx)
            {
                owner.VisitTableCloneClause(node, ctx);
            }

            protected override void BeforeChildren(BQTableCloneClause node, TContext ctx)
            {
                owner.BeforeChildrenTableCloneClause(node, ctx);
            }

            protected override void AfterChildren(BQTableCloneClause node, TContext ctx)
            {
                owner.AfterChildrenTableCloneClause(node, ctx);
            }

            protected override void EnterNode(BQTableCloneClause node, TContext ctx)
            {
                owner.EnterNodeTableCloneClause(node, ctx);
            }

            protected override void ExitNode(BQTableCloneClause node, TContext ctx)
            {
                owner.ExitNodeTableCloneClause(node, ctx);
            }
        }
        /// <summary>
        /// TableCopyClauseDelegate implementation
        /// </summary>
        private class TableCopyClauseDelegate : AstDelegate<BQTableCopyClause, TContext>
        {
            /// <summary>
            /// The only field this adapter declares. Copy-clause handling therefore depends
            /// entirely on the provider instance stored here.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public TableCopyClauseDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                // Storing the owner after the base constructor has taken the request means both
                // are set before any hook can be called on this instance.
                this.owner = owner;
            }

            protected override void Visit(BQTableCopyClause node, TContext ctx)
            {
                owner.VisitTableCopyClause(node, ctx);
            }

            /// <summary>
            /// Passes on the children phase for copy clauses without inspecting the node. Whether
            /// the node has children at all makes no difference to this call.
            /// </summary>
            protected override void BeforeChildren(BQTableCopyClause node, TContext ctx)
            {
                owner.BeforeChildrenTableCopyClause(node, ctx);
            }

            protected override void AfterChildren(BQTableCopyClause node, TContext ctx)
            {
                owner.AfterChildrenTableCopyClause(node, ctx);
            }

            protected override void EnterNode(BQTableCopyClause node, TContext ctx)
            {
                owner.EnterNodeTableCopyClause(node, ctx);
            }

            protected override void ExitNode(BQTableCopyClause node, TContext ctx)
            {
                owner.ExitNodeTableCopyClause(node, ctx);
            }
        }
        /// <summary>
        /// WithConnectionTableOptionDelegate implementation
        /// </summary>
        private class WithConnectionTableOptionDelegate : AstDelegate<BQWithConnectionTableOption, TContext>
        {
            /// <summary>
            /// Holds the provider whose WithConnectionTableOption methods receive every hook for
            /// this option node.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public WithConnectionTableOptionDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit, like the other four hooks, is a single pass-through call. It returns nothing,
            /// so any result must be written into ctx or into the provider's own state.
            /// </summary>
            protected override void Visit(BQWithConnectionTableOption node, TContext ctx)
            {
                owner.VisitWithConnectionTableOption(node, ctx);
            }

            protected override void BeforeChildren(BQWithConnectionTableOption node, TContext ctx)
            {
                owner.BeforeChildrenWithConnectionTableOption(node, ctx);
            }

            protected override void AfterChildren(BQWithConnectionTableOption node, TContext ctx)
            {
                owner.AfterChildrenWithConnectionTableOption(node, ctx);
            }

            /// <summary>
            /// EnterNode passes on to a different provider method than Visit, so a provider can
            /// treat entering and visiting this option as separate steps.
            /// </summary>
            protected override void EnterNode(BQWithConnectionTableOption node, TContext ctx)
            {
                owner.EnterNodeWithConnectionTableOption(node, ctx);
            }

            protected override void ExitNode(BQWithConnectionTableOption node, TContext ctx)
            {
                owner.ExitNodeWithConnectionTableOption(node, ctx);
            }
        }
        /// <summary>
        /// WithPartitionColumnsTableOptionDelegate implementation
        /// </summary>
        private class WithPartitionColumnsTableOptionDelegate : AstDelegate<BQWithPartitionColumnsTableOption, TContext>
        {
            /// <summary>
            /// Readonly, so the adapter cannot be pointed at another provider; routing
            /// partition-column options elsewhere needs a new adapter instance.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public WithPartitionColumnsTableOptionDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node arrives already typed as a WithPartitionColumnsTableOption by AstDelegate,
            /// so no cast or type check is needed before passing it on.
            /// </summary>
            protected override void Visit(BQWithPartitionColumnsTableOption node, TContext ctx)
            {
                owner.VisitWithPartitionColumnsTableOption(node, ctx);
            }

            protected override void BeforeChildren(BQWithPartitionColumnsTableOption node, TContext ctx)
            {
                owner.BeforeChildrenWithPartitionColumnsTableOption(node, ctx);
            }

            protected override void AfterChildren(BQWithPartitionColumnsTableOption node, TContext ctx)
            {
                owner.AfterChildrenWithPartitionColumnsTableOption(node, ctx);
            }

            /// <summary>
            /// Passes on EnterNode unchanged. Any exception thrown by the provider method
            /// propagates straight out, because this override does not catch it.
            /// </summary>
            protected override void EnterNode(BQWithPartitionColumnsTableOption node, TContext ctx)
            {
                owner.EnterNodeWithPartitionColumnsTableOption(node, ctx);
            }

            protected override void ExitNode(BQWithPartitionColumnsTableOption node, TContext ctx)
            {
                owner.ExitNodeWithPartitionColumnsTableOption(node, ctx);
            }
        }
        /// <summary>
        /// DatePartitionDelegate implementation
        /// </summary>
        private class DatePartitionDelegate : AstDelegate<BQDatePartition, TContext>
        {
            /// <summary>
            /// Provider reference used by all five DatePartition hooks. It is never reassigned
            /// after construction.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public DatePartitionDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes on the visit of a date partition node. The context value reaches the provider
            /// as received, with nothing added or wrapped.
            /// </summary>
            protected override void Visit(BQDatePartition node, TContext ctx)
            {
                owner.VisitDatePartition(node, ctx);
            }

            protected override void BeforeChildren(BQDatePartition node, TContext ctx)
            {
                owner.BeforeChildrenDatePartition(node, ctx);
            }

            /// <summary>
            /// AfterChildren for date partitions. Work that needs the child nodes to have been
            /// processed belongs in the provider method this calls, not in Visit.
            /// </summary>
            protected override void AfterChildren(BQDatePartition node, TContext ctx)
            {
                owner.AfterChildrenDatePartition(node, ctx);
            }

            protected override void EnterNode(BQDatePartition node, TContext ctx)
            {
                owner.EnterNodeDatePartition(node, ctx);
            }

            protected override void ExitNode(BQDatePartition node, TContext ctx)
            {
                owner.ExitNodeDatePartition(node, ctx);
            }
        }
        /// <summary>
        /// PartitionByDelegate implementation
        /// </summary>
        private class PartitionByDelegate : AstDelegate<BQPartitionBy, TContext>
        {
            /// <summary>
            /// Same owner pattern as the other adapters: one readonly provider reference, set by
            /// the constructor.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public PartitionByDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Partition-by nodes are passed to VisitPartitionBy. Other partition node types here
            /// have their own adapters and methods, so changes to this one do not affect them.
            /// </summary>
            protected override void Visit(BQPartitionBy node, TContext ctx)
            {
                owner.VisitPartitionBy(node, ctx);
            }

            protected override void BeforeChildren(BQPartitionBy node, TContext ctx)
            {
                owner.BeforeChildrenPartitionBy(node, ctx);
            }

            protected override void AfterChildren(BQPartitionBy node, TContext ctx)
            {
                owner.AfterChildrenPartitionBy(node, ctx);
            }

            /// <summary>
            /// Passes on EnterNode for partition-by. Pairing it with ExitNode is left to the
            /// provider and the base traversal.
            /// </summary>
            protected override void EnterNode(BQPartitionBy node, TContext ctx)
            {
                owner.EnterNodePartitionBy(node, ctx);
            }

            protected override void ExitNode(BQPartitionBy node, TContext ctx)
            {
                owner.ExitNodePartitionBy(node, ctx);
            }
        }
        /// <summary>
        /// PartitionColumnDelegate implementation
        /// </summary>
        private class PartitionColumnDelegate : AstDelegate<BQPartitionColumn, TContext>
        {
            /// <summary>
            /// Provider that receives the hooks for each partition column node handled by this
            /// adapter.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public PartitionColumnDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the node on unchanged, so the provider can read the column node's own members
            /// directly.
            /// </summary>
            protected override void Visit(BQPartitionColumn node, TContext ctx)
            {
                owner.VisitPartitionColumn(node, ctx);
            }

            protected override void BeforeChildren(BQPartitionColumn node, TContext ctx)
            {
                owner.BeforeChildrenPartitionColumn(node, ctx);
            }

            protected override void AfterChildren(BQPartitionColumn node, TContext ctx)
            {
                owner.AfterChildrenPartitionColumn(node, ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode below go to two distinct provider methods, so either can be
            /// changed without touching the other.
            /// </summary>
            protected override void EnterNode(BQPartitionColumn node, TContext ctx)
            {
                owner.EnterNodePartitionColumn(node, ctx);
            }

            protected override void ExitNode(BQPartitionColumn node, TContext ctx)
            {
                owner.ExitNodePartitionColumn(node, ctx);
            }
        }
        /// <summary>
        /// PartitionDateDelegate implementation
        /// </summary>
        private class PartitionDateDelegate : AstDelegate<BQPartitionDate, TContext>
        {
            /// <summary>
            /// Readonly provider reference for date-typed partition nodes. It is separate from the
            /// one in DatePartitionDelegate, although both adapters may be built with the same
            /// provider.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public PartitionDateDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Sends partition date nodes to VisitPartitionDate rather than VisitDatePartition. The
            /// two node types are handled by different provider methods.
            /// </summary>
            protected override void Visit(BQPartitionDate node, TContext ctx)
            {
                owner.VisitPartitionDate(node, ctx);
            }

            protected override void BeforeChildren(BQPartitionDate node, TContext ctx)
            {
                owner.BeforeChildrenPartitionDate(node, ctx);
            }

            protected override void AfterChildren(BQPartitionDate node, TContext ctx)
            {
                owner.AfterChildrenPartitionDate(node, ctx);
            }

            /// <summary>
            /// Passes on EnterNode with no extra step, so entry and visit order for this node comes
            /// only from AstDelegate.
            /// </summary>
            protected override void EnterNode(BQPartitionDate node, TContext ctx)
            {
                owner.EnterNodePartitionDate(node, ctx);
            }

            protected override void ExitNode(BQPartitionDate node, TContext ctx)
            {
                owner.ExitNodePartitionDate(node, ctx);
            }
        }
        /// <summary>
        /// PartitionTimeDelegate implementation
        /// </summary>
        private class PartitionTimeDelegate : AstDelegate<BQPartitionTime, TContext>
        {
            /// <summary>
            /// Provider that receives the hooks for partition time nodes. It is set once, when the
            /// adapter is created.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public PartitionTimeDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Pass-through of the visit. The adapter does not look at the node's time value; any
            /// checking happens in the provider.
            /// </summary>
            protected override void Visit(BQPartitionTime node, TContext ctx)
            {
                owner.VisitPartitionTime(node, ctx);
            }

            protected override void BeforeChildren(BQPartitionTime node, TContext ctx)
            {
                owner.BeforeChildrenPartitionTime(node, ctx);
            }

            /// <summary>
            /// Passes on AfterChildren unchanged. It has no return value, so nothing here can stop
            /// the traversal except an exception from the provider.
            /// </summary>
            protected override void AfterChildren(BQPartitionTime node, TContext ctx)
            {
                owner.AfterChildrenPartitionTime(node, ctx);
            }

            protected override void EnterNode(BQPartitionTime node, TContext ctx)
            {
                owner.EnterNodePartitionTime(node, ctx);
            }

            protected override void ExitNode(BQPartitionTime node, TContext ctx)
            {
                owner.ExitNodePartitionTime(node, ctx);
            }
        }
        /// <summary>
        /// RangeBucketPartitionDelegate implementation
        /// </summary>
        private class RangeBucketPartitionDelegate : AstDelegate<BQRangeBucketPartition, TContext>
        {
            /// <summary>
            /// Provider reference for range bucket partition nodes. It is readonly, so it is fixed
            /// for the adapter's lifetime.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public RangeBucketPartitionDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the range bucket node on whole. Any limits on its bounds are not checked
            /// here, only in code that reads the node.
            /// </summary>
            protected override void Visit(BQRangeBucketPartition node, TContext ctx)
            {
                owner.VisitRangeBucketPartition(node, ctx);
            }

            protected override void BeforeChildren(BQRangeBucketPartition node, TContext ctx)
            {
                owner.BeforeChildrenRangeBucketPartition(node, ctx);
            }

            protected override void AfterChildren(BQRangeBucketPartition node, TContext ctx)
            {
                owner.AfterChildrenRangeBucketPartition(node, ctx);
            }

            /// <summary>
            /// EnterNode goes to its own provider method, separate from BeforeChildren, so setup
            /// for this node can be placed in either step.
            /// </summary>
            protected override void EnterNode(BQRangeBucketPartition node, TContext ctx)
            {
                owner.EnterNodeRangeBucketPartition(node, ctx);
            }

            protected override void ExitNode(BQRangeBucketPartition node, TContext ctx)
            {
                owner.ExitNodeRangeBucketPartition(node, ctx);
            }
        }
        /// <summary>
        /// TruncPartitionDelegate implementation
        /// </summary>
        private class TruncPartitionDelegate : AstDelegate<BQTruncPartition, TContext>
        {
            /// <summary>
            /// Holds the provider whose TruncPartition methods receive all five hooks.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public TruncPartitionDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The visit is passed on as is. The adapter adds no default behaviour, so an empty
            /// provider method means truncation partitions are simply passed over.
            /// </summary>
            protected override void Visit(BQTruncPartition node, TContext ctx)
            {
                owner.VisitTruncPartition(node, ctx);
            }

            protected override void BeforeChildren(BQTruncPartition node, TContext ctx)
            {
                owner.BeforeChildrenTruncPartition(node, ctx);
            }

            protected override void AfterChildren(BQTruncPartition node, TContext ctx)
            {
                owner.AfterChildrenTruncPartition(node, ctx);
            }

            /// <summary>
            /// Passes on EnterNode. This call and ExitNode do not share any local state here;
            /// whatever they share lives in ctx or the provider.
            /// </summary>
            protected override void EnterNode(BQTruncPartition node, TContext ctx)
            {
                owner.EnterNodeTruncPartition(node, ctx);
            }

            protected override void ExitNode(BQTruncPartition node, TContext ctx)
            {
                owner.ExitNodeTruncPartition(node, ctx);
            }
        }
        /// <summary>
        /// AnyTypeDelegate implementation
        /// </summary>
        private class AnyTypeDelegate : AstDelegate<BQAnyType, TContext>
        {
            /// <summary>
            /// Readonly provider reference for the AnyType node adapter.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public AnyTypeDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes on the visit of an AnyType node. No type resolution happens in this adapter.
            /// </summary>
            protected override void Visit(BQAnyType node, TContext ctx)
            {
                owner.VisitAnyType(node, ctx);
            }

            protected override void BeforeChildren(BQAnyType node, TContext ctx)
            {
                owner.BeforeChildrenAnyType(node, ctx);
            }

            /// <summary>
            /// AfterChildren goes to the provider unchanged, after AstDelegate has handled whatever
            /// children the node has.
            /// </summary>
            protected override void AfterChildren(BQAnyType node, TContext ctx)
            {
                owner.AfterChildrenAnyType(node, ctx);
            }

            protected override void EnterNode(BQAnyType node, TContext ctx)
            {
                owner.EnterNodeAnyType(node, ctx);
            }

            protected override void ExitNode(BQAnyType node, TContext ctx)
            {
                owner.ExitNodeAnyType(node, ctx);
            }
        }
        /// <summary>
        /// RangeTypeDelegate implementation
        /// </summary>
        private class RangeTypeDelegate : AstDelegate<BQRangeType, TContext>
        {
            /// <summary>
            /// Provider that receives the range type hooks, set once when the adapter is
            /// constructed.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public RangeTypeDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Range type nodes are passed to VisitRangeType. The node's element type, if any, is
            /// not inspected here.
            /// </summary>
            protected override void Visit(BQRangeType node, TContext ctx)
            {
                owner.VisitRangeType(node, ctx);
            }

            protected override void BeforeChildren(BQRangeType node, TContext ctx)
            {
                owner.BeforeChildrenRangeType(node, ctx);
            }

            protected override void AfterChildren(BQRangeType node, TContext ctx)
            {
                owner.AfterChildrenRangeType(node, ctx);
            }

            /// <summary>
            /// Passes on EnterNode for range types with the same node and ctx.
            /// </summary>
            protected override void EnterNode(BQRangeType node, TContext ctx)
            {
                owner.EnterNodeRangeType(node, ctx);
            }

            protected override void ExitNode(BQRangeType node, TContext ctx)
            {
                owner.ExitNodeRangeType(node, ctx);
            }
        }
        /// <summary>
        /// TableTypeDelegate implementation
        /// </summary>
        private class TableTypeDelegate : AstDelegate<BQTableType, TContext>
        {
            /// <summary>
            /// Provider reference for table type nodes, readonly after construction.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public TableTypeDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes on the visit of a table type node. Any column definitions it contains are
            /// reached through the traversal, not through this method.
            /// </summary>
            protected override void Visit(BQTableType node, TContext ctx)
            {
                owner.VisitTableType(node, ctx);
            }

            protected override void BeforeChildren(BQTableType node, TContext ctx)
            {
                owner.BeforeChildrenTableType(node, ctx);
            }

            /// <summary>
            /// AfterChildren for table types, passed on so the provider can act once nested nodes
            /// have been handled.
            /// </summary>
            protected override void AfterChildren(BQTableType node, TContext ctx)
            {
                owner.AfterChildrenTableType(node, ctx);
            }

            protected override void EnterNode(BQTableType node, TContext ctx)
            {
                owner.EnterNodeTableType(node, ctx);
            }

            protected override void ExitNode(BQTableType node, TContext ctx)
            {
                owner.ExitNodeTableType(node, ctx);
            }
        }
        /// <summary>
        /// DropTableFunctionDelegate implementation
        /// </summary>
        private class DropTableFunctionDelegate : AstDelegate<BQDropTableFunction, TContext>
        {
            /// <summary>
            /// Holds the provider that handles drop table function nodes.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public DropTableFunctionDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit is passed on unchanged. This adapter only routes the statement node; it does
            /// not carry it out.
            /// </summary>
            protected override void Visit(BQDropTableFunction node, TContext ctx)
            {
                owner.VisitDropTableFunction(node, ctx);
            }

            protected override void BeforeChildren(BQDropTableFunction node, TContext ctx)
            {
                owner.BeforeChildrenDropTableFunction(node, ctx);
            }

            protected override void AfterChildren(BQDropTableFunction node, TContext ctx)
            {
                owner.AfterChildrenDropTableFunction(node, ctx);
            }

            /// <summary>
            /// EnterNode goes to its own provider method, so entering and visiting can be handled
            /// differently for this statement node.
            /// </summary>
            protected override void EnterNode(BQDropTableFunction node, TContext ctx)
            {
                owner.EnterNodeDropTableFunction(node, ctx);
            }

            protected override void ExitNode(BQDropTableFunction node, TContext ctx)
            {
                owner.ExitNodeDropTableFunction(node, ctx);
            }
        }
        /// <summary>
        /// ArrayLiteralExprDelegate implementation
        /// </summary>
        private class ArrayLiteralExprDelegate : AstDelegate<BQArrayLiteralExpr, TContext>
        {
            /// <summary>
            /// Readonly provider reference for array literal expressions.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public ArrayLiteralExprDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the array literal on whole. An empty literal is passed on the same way as a
            /// non-empty one, because nothing here inspects the elements.
            /// </summary>
            protected override void Visit(BQArrayLiteralExpr node, TContext ctx)
            {
                owner.VisitArrayLiteralExpr(node, ctx);
            }

            protected override void BeforeChildren(BQArrayLiteralExpr node, TContext ctx)
            {
                owner.BeforeChildrenArrayLiteralExpr(node, ctx);
            }

            /// <summary>
            /// AfterChildren for array literals. This is the point at which every element node the
            /// traversal visits has already been through its own hooks.
            /// </summary>
            protected override void AfterChildren(BQArrayLiteralExpr node, TContext ctx)
            {
                owner.AfterChildrenArrayLiteralExpr(node, ctx);
            }

            protected override void EnterNode(BQArrayLiteralExpr node, TContext ctx)
            {
                owner.EnterNodeArrayLiteralExpr(node, ctx);
            }

            protected override void ExitNode(BQArrayLiteralExpr node, TContext ctx)
            {
                owner.ExitNodeArrayLiteralExpr(node, ctx);
            }
        }
        /// <summary>
        /// BitStringLiteralExprDelegate implementation
        /// </summary>
        private class BitStringLiteralExprDelegate : AstDelegate<BQBitStringLiteralExpr, TContext>
        {
            /// <summary>
            /// Provider that receives the bit string literal hooks, fixed at construction.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public BitStringLiteralExprDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the literal node on. The text of the literal is not parsed or checked in this
            /// adapter.
            /// </summary>
            protected override void Visit(BQBitStringLiteralExpr node, TContext ctx)
            {
                owner.VisitBitStringLiteralExpr(node, ctx);
            }

            protected override void BeforeChildren(BQBitStringLiteralExpr node, TContext ctx)
            {
                owner.BeforeChildrenBitStringLiteralExpr(node, ctx);
            }

            protected override void AfterChildren(BQBitStringLiteralExpr node, TContext ctx)
            {
                owner.AfterChildrenBitStringLiteralExpr(node, ctx);
            }

            /// <summary>
            /// Passes on EnterNode for bit string literals without changing node or ctx.
            /// </summary>
            protected override void EnterNode(BQBitStringLiteralExpr node, TContext ctx)
            {
                owner.EnterNodeBitStringLiteralExpr(node, ctx);
            }

            protected override void ExitNode(BQBitStringLiteralExpr node, TContext ctx)
            {
                owner.ExitNodeBitStringLiteralExpr(node, ctx);
            }
        }
        /// <summary>
        /// BytesLiteralExprDelegate implementation
        /// </summary>
        private class BytesLiteralExprDelegate : AstDelegate<BQBytesLiteralExpr, TContext>
        {
            /// <summary>
            /// Readonly provider reference for bytes literal expressions.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public BytesLiteralExprDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit is passed on as is. Any escape handling in the literal is left to the
            /// provider.
            /// </summary>
            protected override void Visit(BQBytesLiteralExpr node, TContext ctx)
            {
                owner.VisitBytesLiteralExpr(node, ctx);
            }

            protected override void BeforeChildren(BQBytesLiteralExpr node, TContext ctx)
            {
                owner.BeforeChildrenBytesLiteralExpr(node, ctx);
            }

            protected override void AfterChildren(BQBytesLiteralExpr node, TContext ctx)
            {
                owner.AfterChildrenBytesLiteralExpr(node, ctx);
            }

            /// <summary>
            /// EnterNode is passed on with the same arguments, separately from Visit.
            /// </summary>
            protected override void EnterNode(BQBytesLiteralExpr node, TContext ctx)
            {
                owner.EnterNodeBytesLiteralExpr(node, ctx);
            }

            protected override void ExitNode(BQBytesLiteralExpr node, TContext ctx)
            {
                owner.ExitNodeBytesLiteralExpr(node, ctx);
            }
        }
        /// <summary>
        /// CollateExprDelegate implementation
        /// </summary>
        private class CollateExprDelegate : AstDelegate<BQCollateExpr, TContext>
        {
            /// <summary>
            /// Holds the provider for collate expressions.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public CollateExprDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the collate expression node on whole. Its collation value and the expression
            /// it wraps are not read here.
            /// </summary>
            protected override void Visit(BQCollateExpr node, TContext ctx)
            {
                owner.VisitCollateExpr(node, ctx);
            }

            protected override void BeforeChildren(BQCollateExpr node, TContext ctx)
            {
                owner.BeforeChildrenCollateExpr(node, ctx);
            }

            /// <summary>
            /// AfterChildren for collate expressions, called through the provider once AstDelegate
            /// has finished the children.
            /// </summary>
            protected override void AfterChildren(BQCollateExpr node, TContext ctx)
            {
                owner.AfterChildrenCollateExpr(node, ctx);
            }

            protected override void EnterNode(BQCollateExpr node, TContext ctx)
            {
                owner.EnterNodeCollateExpr(node, ctx);
            }

            protected override void ExitNode(BQCollateExpr node, TContext ctx)
            {
                owner.ExitNodeCollateExpr(node, ctx);
            }
        }
        /// <summary>
        /// DatetimeLiteralDelegate implementation
        /// </summary>
        private class DatetimeLiteralDelegate : AstDelegate<BQDatetimeLiteral, TContext>
        {
            /// <summary>
            /// Provider reference for datetime literals, readonly.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public DatetimeLiteralDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the datetime literal node on. No date or time parsing happens in this class.
            /// </summary>
            protected override void Visit(BQDatetimeLiteral node, TContext ctx)
            {
                owner.VisitDatetimeLiteral(node, ctx);
            }

            protected override void BeforeChildren(BQDatetimeLiteral node, TContext ctx)
            {
                owner.BeforeChildrenDatetimeLiteral(node, ctx);
            }

            protected override void AfterChildren(BQDatetimeLiteral node, TContext ctx)
            {
                owner.AfterChildrenDatetimeLiteral(node, ctx);
            }

            /// <summary>
            /// EnterNode is passed on with no change to node or ctx.
            /// </summary>
            protected override void EnterNode(BQDatetimeLiteral node, TContext ctx)
            {
                owner.EnterNodeDatetimeLiteral(node, ctx);
            }

            protected override void ExitNode(BQDatetimeLiteral node, TContext ctx)
            {
                owner.ExitNodeDatetimeLiteral(node, ctx);
            }
        }
        /// <summary>
        /// IntervalExprDelegate implementation
        /// </summary>
        private class IntervalExprDelegate : AstDelegate<BQIntervalExpr, TContext>
        {
            /// <summary>
            /// Provider that receives the hooks for interval expressions.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public IntervalExprDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The interval node is passed on whole. Its parts are not split or checked here.
            /// </summary>
            protected override void Visit(BQIntervalExpr node, TContext ctx)
            {
                owner.VisitIntervalExpr(node, ctx);
            }

            protected override void BeforeChildren(BQIntervalExpr node, TContext ctx)
            {
                owner.BeforeChildrenIntervalExpr(node, ctx);
            }

            protected override void AfterChildren(BQIntervalExpr node, TContext ctx)
            {
                owner.AfterChildrenIntervalExpr(node, ctx);
            }

            /// <summary>
            /// Passes on EnterNode for interval expressions. The matching ExitNode goes to a
            /// separate provider method.
            /// </summary>
            protected override void EnterNode(BQIntervalExpr node, TContext ctx)
            {
                owner.EnterNodeIntervalExpr(node, ctx);
            }

            protected override void ExitNode(BQIntervalExpr node, TContext ctx)
            {
                owner.ExitNodeIntervalExpr(node, ctx);
            }
        }
        /// <summary>
        /// LiteralDataTypeExpressionDelegate implementation
        /// </summary>
        private class LiteralDataTypeExpressionDelegate : AstDelegate<BQLiteralDataTypeExpression, TContext>
        {
            /// <summary>
            /// Readonly provider reference for literal data type expressions.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public LiteralDataTypeExpressionDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit is passed on with the node already typed by AstDelegate, so the provider
            /// receives a LiteralDataTypeExpression directly.
            /// </summary>
            protected override void Visit(BQLiteralDataTypeExpression node, TContext ctx)
            {
                owner.VisitLiteralDataTypeExpression(node, ctx);
            }

            protected override void BeforeChildren(BQLiteralDataTypeExpression node, TContext ctx)
            {
                owner.BeforeChildrenLiteralDataTypeExpression(node, ctx);
            }

            protected override void AfterChildren(BQLiteralDataTypeExpression node, TContext ctx)
            {
                owner.AfterChildrenLiteralDataTypeExpression(node, ctx);
            }

            /// <summary>
            /// Passes on EnterNode unchanged for this node type.
            /// </summary>
            protected override void EnterNode(BQLiteralDataTypeExpression node, TContext ctx)
            {
                owner.EnterNodeLiteralDataTypeExpression(node, ctx);
            }

            protected override void ExitNode(BQLiteralDataTypeExpression node, TContext ctx)
            {
                owner.ExitNodeLiteralDataTypeExpression(node, ctx);
            }
        }
        /// <summary>
        /// MultipleQuotesLiteralExprDelegate implementation
        /// </summary>
        private class MultipleQuotesLiteralExprDelegate : AstDelegate<BQMultipleQuotesLiteralExpr, TContext>
        {
            /// <summary>
            /// Holds the provider for multiple-quotes literal expressions.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public MultipleQuotesLiteralExprDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the literal on as is. The quoting form is not examined in this adapter.
            /// </summary>
            protected override void Visit(BQMultipleQuotesLiteralExpr node, TContext ctx)
            {
                owner.VisitMultipleQuotesLiteralExpr(node, ctx);
            }

            protected override void BeforeChildren(BQMultipleQuotesLiteralExpr node, TContext ctx)
            {
                owner.BeforeChildrenMultipleQuotesLiteralExpr(node, ctx);
            }

            protected override void AfterChildren(BQMultipleQuotesLiteralExpr node, TContext ctx)
            {
                owner.AfterChildrenMultipleQuotesLiteralExpr(node, ctx);
            }

            /// <summary>
            /// EnterNode goes to its own provider method with the same node and context.
            /// </summary>
            protected override void EnterNode(BQMultipleQuotesLiteralExpr node, TContext ctx)
            {
                owner.EnterNodeMultipleQuotesLiteralExpr(node, ctx);
            }

            protected override void ExitNode(BQMultipleQuotesLiteralExpr node, TContext ctx)
            {
                owner.ExitNodeMultipleQuotesLiteralExpr(node, ctx);
            }
        }
        /// <summary>
        /// NamedParameterDelegate implementation
        /// </summary>
        private class NamedParameterDelegate : AstDelegate<BQNamedParameter, TContext>
        {
            /// <summary>
            /// Readonly provider reference for named parameters.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public NamedParameterDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the named parameter node on. Looking up or binding its name is left to the
            /// provider method.
            /// </summary>
            protected override void Visit(BQNamedParameter node, TContext ctx)
            {
                owner.VisitNamedParameter(node, ctx);
            }

            protected override void BeforeChildren(BQNamedParameter node, TContext ctx)
            {
                owner.BeforeChildrenNamedParameter(node, ctx);
            }

            /// <summary>
            /// AfterChildren for named parameters is passed on even when the node has nothing
            /// nested, since this override does not check.
            /// </summary>
            protected override void AfterChildren(BQNamedParameter node, TContext ctx)
            {
                owner.AfterChildrenNamedParameter(node, ctx);
            }

            protected override void EnterNode(BQNamedParameter node, TContext ctx)
            {
                owner.EnterNodeNamedParameter(node, ctx);
            }

            protected override void ExitNode(BQNamedParameter node, TContext ctx)
            {
                owner.ExitNodeNamedParameter(node, ctx);
            }
        }
        /// <summary>
        /// RawBytesLiteralExprDelegate implementation
        /// </summary>
        private class RawBytesLiteralExprDelegate : AstDelegate<BQRawBytesLiteralExpr, TContext>
        {
            /// <summary>
            /// Provider reference for raw bytes literals, set once.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public RawBytesLiteralExprDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit is passed on with the raw bytes literal unchanged. Its content is not decoded
            /// here.
            /// </summary>
            protected override void Visit(BQRawBytesLiteralExpr node, TContext ctx)
            {
                owner.VisitRawBytesLiteralExpr(node, ctx);
            }

            protected override void BeforeChildren(BQRawBytesLiteralExpr node, TContext ctx)
            {
                owner.BeforeChildrenRawBytesLiteralExpr(node, ctx);
            }

            protected override void AfterChildren(BQRawBytesLiteralExpr node, TContext ctx)
            {
                owner.AfterChildrenRawBytesLiteralExpr(node, ctx);
            }

            /// <summary>
            /// Passes on EnterNode for raw bytes literals.
            /// </summary>
            protected override void EnterNode(BQRawBytesLiteralExpr node, TContext ctx)
            {
                owner.EnterNodeRawBytesLiteralExpr(node, ctx);
            }

            protected override void ExitNode(BQRawBytesLiteralExpr node, TContext ctx)
            {
                owner.ExitNodeRawBytesLiteralExpr(node, ctx);
            }
        }
        /// <summary>
        /// RawStringLiteralExprDelegate implementation
        /// </summary>
        private class RawStringLiteralExprDelegate : AstDelegate<BQRawStringLiteralExpr, TContext>
        {
            /// <summary>
            /// Holds the provider for raw string literals.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public RawStringLiteralExprDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the raw string literal on whole. Escape sequences in it are not processed in
            /// this class.
            /// </summary>
            protected override void Visit(BQRawStringLiteralExpr node, TContext ctx)
            {
                owner.VisitRawStringLiteralExpr(node, ctx);
            }

            protected override void BeforeChildren(BQRawStringLiteralExpr node, TContext ctx)
            {
                owner.BeforeChildrenRawStringLiteralExpr(node, ctx);
            }

            protected override void AfterChildren(BQRawStringLiteralExpr node, TContext ctx)
            {
                owner.AfterChildrenRawStringLiteralExpr(node, ctx);
            }

            /// <summary>
            /// EnterNode goes to the provider method for raw string literals without extra steps.
            /// </summary>
            protected override void EnterNode(BQRawStringLiteralExpr node, TContext ctx)
            {
                owner.EnterNodeRawStringLiteralExpr(node, ctx);
            }

            protected override void ExitNode(BQRawStringLiteralExpr node, TContext ctx)
            {
                owner.ExitNodeRawStringLiteralExpr(node, ctx);
            }
        }
        /// <summary>
        /// ExceptReplaceNameExprDelegate implementation
        /// </summary>
        private class ExceptReplaceNameExprDelegate : AstDelegate<BQExceptReplaceNameExpr, TContext>
        {
            /// <summary>
            /// Readonly provider reference for except/replace name expressions.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public ExceptReplaceNameExprDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the name expression on. Matching its names against any column list happens,
            /// if at all, in the provider.
            /// </summary>
            protected override void Visit(BQExceptReplaceNameExpr node, TContext ctx)
            {
                owner.VisitExceptReplaceNameExpr(node, ctx);
            }

            protected override void BeforeChildren(BQExceptReplaceNameExpr node, TContext ctx)
            {
                owner.BeforeChildrenExceptReplaceNameExpr(node, ctx);
            }

            protected override void AfterChildren(BQExceptReplaceNameExpr node, TContext ctx)
            {
                owner.AfterChildrenExceptReplaceNameExpr(node, ctx);
            }

            /// <summary>
            /// Passes on EnterNode unchanged. ExitNode below goes to a separate method, so entering
            /// and leaving can be handled independently.
            /// </summary>
            protected override void EnterNode(BQExceptReplaceNameExpr node, TContext ctx)
            {
                owner.EnterNodeExceptReplaceNameExpr(node, ctx);
            }

            protected override void ExitNode(BQExceptReplaceNameExpr node, TContext ctx)
            {
                owner.ExitNodeExceptReplaceNameExpr(node, ctx);
            }
        }
        /// <summary>
        /// ExceptReplaceOperatorDelegate implementation
        /// </summary>
        private partial class ExceptReplaceOperatorDelegate : AstDelegate<BQExceptReplaceOperator, TContext>
        {
            /// <summary>
            /// Provider reference for except/replace operator nodes, readonly and set by the
            /// constructor below.
            /// </summary>
            private readonly BQDelegateProvider<TContext> owner;
            public ExceptReplaceOperatorDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }
        }
    }
}
