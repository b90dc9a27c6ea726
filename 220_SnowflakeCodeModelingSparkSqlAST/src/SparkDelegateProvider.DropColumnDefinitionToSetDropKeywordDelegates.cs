/*
 * Routes tree-walk callbacks for Spark SQL syntax nodes to handler methods on the enclosing
 * SparkDelegateProvider. Each nested class is an AstDelegate bound to one Spark node type. For
 * every hook it overrides (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode), it calls
 * the provider method named after that hook plus the node kind, passing the node and the caller's
 * context on unchanged. The delegates hold nothing but the provider reference, so per-walk data
 * travels only in TContext, and the order in which hooks fire is set by the AstDelegate machinery,
 * not here. The drop-column and identifier delegates cast the node to an Sql type before
 * forwarding, so the provider's SQL-level handler receives it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Snowflake.CodeModeling.Spark.Sql.AST
{

        public abstract partial class SparkDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        private partial class DropColumnDefinitionDelegate : AstDelegate<SparkDropColumnDefinition, TContext>
        {
            /// <summary>
            /// This partial delegate forwards drop-column-definition hooks. Unlike the sibling
            /// delegates, it declares no owner field or constructor in the code below, yet reads
            /// this.owner. AfterChildren routes to the provider's AfterChildrenDropColumnDefinition
            /// after casting the node to SqlDropColumnDefinition.
            /// </summary>
            protected override void AfterChildren(SparkDropColumnDefinition node, TContext ctx)
            {
                // The cast selects the provider overload that takes SqlDropColumnDefinition, so
                // one SQL-level handler serves Spark drop-column nodes. Removing the cast would
                // change which overload the compiler binds, or fail to compile if no Spark-typed
                // overload exists.
                this.owner.AfterChildrenDropColumnDefinition((SqlDropColumnDefinition)node, ctx);
            }
            /// <summary>
            /// EnterNode follows the same pattern. It hands the node, viewed as
            /// SqlDropColumnDefinition, to the provider's EnterNode handler without inspecting or
            /// altering it.
            /// </summary>
            protected override void EnterNode(SparkDropColumnDefinition node, TContext ctx)
            {
                // Same cast as in AfterChildren, so both hooks reach handlers that take the same
                // SQL-level parameter type.
                this.owner.EnterNodeDropColumnDefinition((SqlDropColumnDefinition)node, ctx);
            }
            /// <summary>
            /// ExitNode completes the three hooks this delegate overrides here. Hooks it does not
            /// override fall back to whatever AstDelegate defines for them.
            /// </summary>
            protected override void ExitNode(SparkDropColumnDefinition node, TContext ctx)
            {
                // The context object is passed through as received. Any state the handler needs
                // must already be in ctx, because the delegate adds nothing.
                this.owner.ExitNodeDropColumnDefinition((SqlDropColumnDefinition)node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkPartitionSetLocation nodes. This is the template every following delegate
        /// repeats: keep the provider, then forward all five hooks by name with the node and
        /// context untouched.
        /// </summary>
        private class PartitionSetLocationDelegate : AstDelegate<SparkPartitionSetLocation, TContext>
        {
            /// <summary>
            /// The provider that built this delegate. It is readonly and assigned only in the
            /// constructor, so every hook call on this instance reaches the same provider.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;


            /// <summary>
            /// The request is handed to the AstDelegate base constructor before the owner is
            /// stored. How the request is used is decided by the base class, not by this delegate.
            /// </summary>
            public PartitionSetLocationDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards to VisitPartitionSetLocation. The node keeps its Spark type, so the
            /// provider method receives the concrete SparkPartitionSetLocation.
            /// </summary>
            protected override void Visit(SparkPartitionSetLocation node, TContext ctx)
            {
                owner.VisitPartitionSetLocation(node, ctx);
            }

            /// <summary>
            /// BeforeChildren forwards with no condition or filtering. Any decision about whether
            /// to descend into children rests with the provider method or the base walk.
            /// </summary>
            protected override void BeforeChildren(SparkPartitionSetLocation node, TContext ctx)
            {
                owner.BeforeChildrenPartitionSetLocation(node, ctx);
            }

            /// <summary>
            /// AfterChildren is the counterpart of BeforeChildren. The delegate does not track
            /// whether BeforeChildren ran for this node, so pairing these calls is left to the
            /// caller.
            /// </summary>
            protected override void AfterChildren(SparkPartitionSetLocation node, TContext ctx)
            {
                owner.AfterChildrenPartitionSetLocation(node, ctx);
            }

            /// <summary>
            /// EnterNode forwards to EnterNodePartitionSetLocation. Nothing is returned, so any
            /// effect must happen through the provider or through ctx.
            /// </summary>
            protected override void EnterNode(SparkPartitionSetLocation node, TContext ctx)
            {
                owner.EnterNodePartitionSetLocation(node, ctx);
            }

            /// <summary>
            /// ExitNode is the last of the five forwards. Each forward is a single call, so an
            /// exception from the provider handler propagates straight out to the walker.
            /// </summary>
            protected override void ExitNode(SparkPartitionSetLocation node, TContext ctx)
            {
                owner.ExitNodePartitionSetLocation(node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkRecoverPartitions nodes and routes each of the five hooks to the provider's
        /// matching RecoverPartitions method.
        /// </summary>
        private class RecoverPartitionsDelegate : AstDelegate<SparkRecoverPartitions, TContext>
        {
            /// <summary>
            /// Stores the provider passed to the constructor. The field is never reassigned.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;


            /// <summary>
            /// Passes the request to the base and keeps the provider for later forwarding.
            /// </summary>
            public RecoverPartitionsDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards to VisitRecoverPartitions with the node and context as given.
            /// </summary>
            protected override void Visit(SparkRecoverPartitions node, TContext ctx)
            {
                owner.VisitRecoverPartitions(node, ctx);
            }

            protected override void BeforeChildren(SparkRecoverPartitions node, TContext ctx)
            {
                owner.BeforeChildrenRecoverPartitions(node, ctx);
            }

            protected override void AfterChildren(SparkRecoverPartitions node, TContext ctx)
            {
                owner.AfterChildrenRecoverPartitions(node, ctx);
            }

            protected override void EnterNode(SparkRecoverPartitions node, TContext ctx)
            {
                owner.EnterNodeRecoverPartitions(node, ctx);
            }

            protected override void ExitNode(SparkRecoverPartitions node, TContext ctx)
            {
                owner.ExitNodeRecoverPartitions(node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkRenamePartition nodes. Its structure matches the other delegates: one
        /// stored provider and five hook overrides, each a single call.
        /// </summary>
        private class RenamePartitionDelegate : AstDelegate<SparkRenamePartition, TContext>
        {
            /// <summary>
            /// The owning provider. Every RenamePartition hook is answered by this instance.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;


            /// <summary>
            /// Hands the request to the base constructor, then records the owner.
            /// </summary>
            public RenamePartitionDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit routes to VisitRenamePartition without a cast, so the handler sees the Spark
            /// node type.
            /// </summary>
            protected override void Visit(SparkRenamePartition node, TContext ctx)
            {
                owner.VisitRenamePartition(node, ctx);
            }

            protected override void BeforeChildren(SparkRenamePartition node, TContext ctx)
            {
                owner.BeforeChildrenRenamePartition(node, ctx);
            }

            protected override void AfterChildren(SparkRenamePartition node, TContext ctx)
            {
                owner.AfterChildrenRenamePartition(node, ctx);
            }

            protected override void EnterNode(SparkRenamePartition node, TContext ctx)
            {
                owner.EnterNodeRenamePartition(node, ctx);
            }

            protected override void ExitNode(SparkRenamePartition node, TContext ctx)
            {
                owner.ExitNodeRenamePartition(node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkSetLocation nodes, which are distinct from SparkPartitionSetLocation above.
        /// Each type has its own delegate and its own set of provider methods.
        /// </summary>
        private class SetLocationDelegate : AstDelegate<SparkSetLocation, TContext>
        {
            /// <summary>
            /// The provider reference used by every hook below. It is set once in the constructor.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;


            /// <summary>
            /// Stores the owner after the base constructor has taken the request.
            /// </summary>
            public SetLocationDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit routes to VisitSetLocation. The other hooks follow with the matching prefixes.
            /// </summary>
            protected override void Visit(SparkSetLocation node, TContext ctx)
            {
                owner.VisitSetLocation(node, ctx);
            }

            protected override void BeforeChildren(SparkSetLocation node, TContext ctx)
            {
                owner.BeforeChildrenSetLocation(node, ctx);
            }

            protected override void AfterChildren(SparkSetLocation node, TContext ctx)
            {
                owner.AfterChildrenSetLocation(node, ctx);
            }

            protected override void EnterNode(SparkSetLocation node, TContext ctx)
            {
                owner.EnterNodeSetLocation(node, ctx);
            }

            protected override void ExitNode(SparkSetLocation node, TContext ctx)
            {
                owner.ExitNodeSetLocation(node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkSetOwnerTo nodes. It is kept separate from SparkAlterViewOwnerTo further
        /// down, so the two node types reach different provider handlers.
        /// </summary>
        private class SetOwnerToDelegate : AstDelegate<SparkSetOwnerTo, TContext>
        {
            /// <summary>
            /// The provider used to answer hooks for this node type.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;


            /// <summary>
            /// Base construction with the request comes first, then the owner is captured.
            /// </summary>
            public SetOwnerToDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit routes to VisitSetOwnerTo. Node and context pass through unchanged.
            /// </summary>
            protected override void Visit(SparkSetOwnerTo node, TContext ctx)
            {
                owner.VisitSetOwnerTo(node, ctx);
            }

            protected override void BeforeChildren(SparkSetOwnerTo node, TContext ctx)
            {
                owner.BeforeChildrenSetOwnerTo(node, ctx);
            }

            protected override void AfterChildren(SparkSetOwnerTo node, TContext ctx)
            {
                owner.AfterChildrenSetOwnerTo(node, ctx);
            }

            protected override void EnterNode(SparkSetOwnerTo node, TContext ctx)
            {
                owner.EnterNodeSetOwnerTo(node, ctx);
            }

            protected override void ExitNode(SparkSetOwnerTo node, TContext ctx)
            {
                owner.ExitNodeSetOwnerTo(node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkSetRowFilter nodes by forwarding each of the five hooks to the SetRowFilter
        /// methods on the provider.
        /// </summary>
        private class SetRowFilterDelegate : AstDelegate<SparkSetRowFilter, TContext>
        {
            /// <summary>
            /// The owning provider, fixed at construction.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;


            /// <summary>
            /// Records the provider after passing the request to the base.
            /// </summary>
            public SetRowFilterDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit routes to VisitSetRowFilter.
            /// </summary>
            protected override void Visit(SparkSetRowFilter node, TContext ctx)
            {
                owner.VisitSetRowFilter(node, ctx);
            }

            protected override void BeforeChildren(SparkSetRowFilter node, TContext ctx)
            {
                owner.BeforeChildrenSetRowFilter(node, ctx);
            }

            protected override void AfterChildren(SparkSetRowFilter node, TContext ctx)
            {
                owner.AfterChildrenSetRowFilter(node, ctx);
            }

            protected override void EnterNode(SparkSetRowFilter node, TContext ctx)
            {
                owner.EnterNodeSetRowFilter(node, ctx);
            }

            protected override void ExitNode(SparkSetRowFilter node, TContext ctx)
            {
                owner.ExitNodeSetRowFilter(node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkSetSerde nodes. SparkWithSerdeProperties has its own delegate below, so the
        /// two reach separate handlers.
        /// </summary>
        private class SetSerdeDelegate : AstDelegate<SparkSetSerde, TContext>
        {
            /// <summary>
            /// The provider that receives this delegate's forwarded calls.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner once the base has received the request.
            /// </summary>
            public SetSerdeDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit routes to VisitSetSerde with the Spark node unchanged.
            /// </summary>
            protected override void Visit(SparkSetSerde node, TContext ctx)
            {
                owner.VisitSetSerde(node, ctx);
            }

            protected override void BeforeChildren(SparkSetSerde node, TContext ctx)
            {
                owner.BeforeChildrenSetSerde(node, ctx);
            }

            protected override void AfterChildren(SparkSetSerde node, TContext ctx)
            {
                owner.AfterChildrenSetSerde(node, ctx);
            }

            protected override void EnterNode(SparkSetSerde node, TContext ctx)
            {
                owner.EnterNodeSetSerde(node, ctx);
            }

            protected override void ExitNode(SparkSetSerde node, TContext ctx)
            {
                owner.ExitNodeSetSerde(node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkSetUnsetTags nodes, forwarding all five hooks to the matching SetUnsetTags
        /// methods.
        /// </summary>
        private class SetUnsetTagsDelegate : AstDelegate<SparkSetUnsetTags, TContext>
        {
            /// <summary>
            /// Owner reference, assigned only in the constructor.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;


            /// <summary>
            /// The request goes to the base. The owner is kept for forwarding.
            /// </summary>
            public SetUnsetTagsDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit routes to VisitSetUnsetTags.
            /// </summary>
            protected override void Visit(SparkSetUnsetTags node, TContext ctx)
            {
                owner.VisitSetUnsetTags(node, ctx);
            }

            protected override void BeforeChildren(SparkSetUnsetTags node, TContext ctx)
            {
                owner.BeforeChildrenSetUnsetTags(node, ctx);
            }

            protected override void AfterChildren(SparkSetUnsetTags node, TContext ctx)
            {
                owner.AfterChildrenSetUnsetTags(node, ctx);
            }

            protected override void EnterNode(SparkSetUnsetTags node, TContext ctx)
            {
                owner.EnterNodeSetUnsetTags(node, ctx);
            }

            protected override void ExitNode(SparkSetUnsetTags node, TContext ctx)
            {
                owner.ExitNodeSetUnsetTags(node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkWithSerdeProperties nodes with the same five-hook forwarding as the rest.
        /// </summary>
        private class WithSerdePropertiesDelegate : AstDelegate<SparkWithSerdeProperties, TContext>
        {
            /// <summary>
            /// The provider reference for this delegate.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;


            /// <summary>
            /// Captures the owner after base construction.
            /// </summary>
            public WithSerdePropertiesDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit routes to VisitWithSerdeProperties.
            /// </summary>
            protected override void Visit(SparkWithSerdeProperties node, TContext ctx)
            {
                owner.VisitWithSerdeProperties(node, ctx);
            }

            protected override void BeforeChildren(SparkWithSerdeProperties node, TContext ctx)
            {
                owner.BeforeChildrenWithSerdeProperties(node, ctx);
            }

            protected override void AfterChildren(SparkWithSerdeProperties node, TContext ctx)
            {
                owner.AfterChildrenWithSerdeProperties(node, ctx);
            }

            protected override void EnterNode(SparkWithSerdeProperties node, TContext ctx)
            {
                owner.EnterNodeWithSerdeProperties(node, ctx);
            }

            protected override void ExitNode(SparkWithSerdeProperties node, TContext ctx)
            {
                owner.ExitNodeWithSerdeProperties(node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkAlterViewOwnerTo nodes. It routes to AlterViewOwnerTo handlers, separately
        /// from SetOwnerTo.
        /// </summary>
        private class AlterViewOwnerToDelegate : AstDelegate<SparkAlterViewOwnerTo, TContext>
        {
            /// <summary>
            /// The owning provider, never reassigned.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Passes the request to the base and stores the owner.
            /// </summary>
            public AlterViewOwnerToDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit routes to VisitAlterViewOwnerTo.
            /// </summary>
            protected override void Visit(SparkAlterViewOwnerTo node, TContext ctx)
            {
                owner.VisitAlterViewOwnerTo(node, ctx);
            }

            protected override void BeforeChildren(SparkAlterViewOwnerTo node, TContext ctx)
            {
                owner.BeforeChildrenAlterViewOwnerTo(node, ctx);
            }

            protected override void AfterChildren(SparkAlterViewOwnerTo node, TContext ctx)
            {
                owner.AfterChildrenAlterViewOwnerTo(node, ctx);
            }

            protected override void EnterNode(SparkAlterViewOwnerTo node, TContext ctx)
            {
                owner.EnterNodeAlterViewOwnerTo(node, ctx);
            }

            protected override void ExitNode(SparkAlterViewOwnerTo node, TContext ctx)
            {
                owner.ExitNodeAlterViewOwnerTo(node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkAnalyzeTable nodes and forwards every hook to the AnalyzeTable methods on
        /// the provider.
        /// </summary>
        private class AnalyzeTableDelegate : AstDelegate<SparkAnalyzeTable, TContext>
        {
            /// <summary>
            /// Provider reference used by all five hooks.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner after the base constructor runs.
            /// </summary>
            public AnalyzeTableDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit routes to VisitAnalyzeTable.
            /// </summary>
            protected override void Visit(SparkAnalyzeTable node, TContext ctx)
            {
                owner.VisitAnalyzeTable(node, ctx);
            }

            protected override void BeforeChildren(SparkAnalyzeTable node, TContext ctx)
            {
                owner.BeforeChildrenAnalyzeTable(node, ctx);
            }

            protected override void AfterChildren(SparkAnalyzeTable node, TContext ctx)
            {
                owner.AfterChildrenAnalyzeTable(node, ctx);
            }

            protected override void EnterNode(SparkAnalyzeTable node, TContext ctx)
            {
                owner.EnterNodeAnalyzeTable(node, ctx);
            }

            protected override void ExitNode(SparkAnalyzeTable node, TContext ctx)
            {
                owner.ExitNodeAnalyzeTable(node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkComputeStatistics nodes. SparkComputeStatisticsOptions is a separate type
        /// with its own delegate next.
        /// </summary>
        private class ComputeStatisticsDelegate : AstDelegate<SparkComputeStatistics, TContext>
        {
            /// <summary>
            /// Owner reference, set once.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// The base gets the request, then the owner is recorded.
            /// </summary>
            public ComputeStatisticsDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit routes to VisitComputeStatistics.
            /// </summary>
            protected override void Visit(SparkComputeStatistics node, TContext ctx)
            {
                owner.VisitComputeStatistics(node, ctx);
            }

            protected override void BeforeChildren(SparkComputeStatistics node, TContext ctx)
            {
                owner.BeforeChildrenComputeStatistics(node, ctx);
            }

            protected override void AfterChildren(SparkComputeStatistics node, TContext ctx)
            {
                owner.AfterChildrenComputeStatistics(node, ctx);
            }

            protected override void EnterNode(SparkComputeStatistics node, TContext ctx)
            {
                owner.EnterNodeComputeStatistics(node, ctx);
            }

            protected override void ExitNode(SparkComputeStatistics node, TContext ctx)
            {
                owner.ExitNodeComputeStatistics(node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkComputeStatisticsOptions nodes, forwarding to the ComputeStatisticsOptions
        /// handlers.
        /// </summary>
        private class ComputeStatisticsOptionsDelegate : AstDelegate<SparkComputeStatisticsOptions, TContext>
        {
            /// <summary>
            /// Provider reference for forwarding.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Captures the owner after base construction.
            /// </summary>
            public ComputeStatisticsOptionsDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit routes to VisitComputeStatisticsOptions.
            /// </summary>
            protected override void Visit(SparkComputeStatisticsOptions node, TContext ctx)
            {
                owner.VisitComputeStatisticsOptions(node, ctx);
            }

            protected override void BeforeChildren(SparkComputeStatisticsOptions node, TContext ctx)
            {
                owner.BeforeChildrenComputeStatisticsOptions(node, ctx);
            }

            protected override void AfterChildren(SparkComputeStatisticsOptions node, TContext ctx)
            {
                owner.AfterChildrenComputeStatisticsOptions(node, ctx);
            }

            protected override void EnterNode(SparkComputeStatisticsOptions node, TContext ctx)
            {
                owner.EnterNodeComputeStatisticsOptions(node, ctx);
            }

            protected override void ExitNode(SparkComputeStatisticsOptions node, TContext ctx)
            {
                owner.ExitNodeComputeStatisticsOptions(node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkForClause nodes with the standard five forwards.
        /// </summary>
        private class ForClauseDelegate : AstDelegate<SparkForClause, TContext>
        {
            /// <summary>
            /// The owning provider.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Passes the request to the base, then keeps the owner.
            /// </summary>
            public ForClauseDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit routes to VisitForClause.
            /// </summary>
            protected override void Visit(SparkForClause node, TContext ctx)
            {
                owner.VisitForClause(node, ctx);
            }

            protected override void BeforeChildren(SparkForClause node, TContext ctx)
            {
                owner.BeforeChildrenForClause(node, ctx);
            }

            protected override void AfterChildren(SparkForClause node, TContext ctx)
            {
                owner.AfterChildrenForClause(node, ctx);
            }

            protected override void EnterNode(SparkForClause node, TContext ctx)
            {
                owner.EnterNodeForClause(node, ctx);
            }

            protected override void ExitNode(SparkForClause node, TContext ctx)
            {
                owner.ExitNodeForClause(node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkPartitionClause nodes, forwarding each hook to the PartitionClause methods.
        /// </summary>
        private class PartitionClauseDelegate : AstDelegate<SparkPartitionClause, TContext>
        {
            /// <summary>
            /// Owner reference, readonly.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider after base construction.
            /// </summary>
            public PartitionClauseDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit routes to VisitPartitionClause.
            /// </summary>
            protected override void Visit(SparkPartitionClause node, TContext ctx)
            {
                owner.VisitPartitionClause(node, ctx);
            }

            protected override void BeforeChildren(SparkPartitionClause node, TContext ctx)
            {
                owner.BeforeChildrenPartitionClause(node, ctx);
            }

            protected override void AfterChildren(SparkPartitionClause node, TContext ctx)
            {
                owner.AfterChildrenPartitionClause(node, ctx);
            }

            protected override void EnterNode(SparkPartitionClause node, TContext ctx)
            {
                owner.EnterNodePartitionClause(node, ctx);
            }

            protected override void ExitNode(SparkPartitionClause node, TContext ctx)
            {
                owner.ExitNodePartitionClause(node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkAlterChangeKeyword nodes. Like the other keyword delegates below, it
        /// forwards the node without reading its contents.
        /// </summary>
        private class AlterChangeKeywordDelegate : AstDelegate<SparkAlterChangeKeyword, TContext>
        {
            /// <summary>
            /// The provider these hooks call into.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes to the base, and the owner is kept.
            /// </summary>
            public AlterChangeKeywordDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit routes to VisitAlterChangeKeyword.
            /// </summary>
            protected override void Visit(SparkAlterChangeKeyword node, TContext ctx)
            {
                owner.VisitAlterChangeKeyword(node, ctx);
            }

            protected override void BeforeChildren(SparkAlterChangeKeyword node, TContext ctx)
            {
                owner.BeforeChildrenAlterChangeKeyword(node, ctx);
            }

            protected override void AfterChildren(SparkAlterChangeKeyword node, TContext ctx)
            {
                owner.AfterChildrenAlterChangeKeyword(node, ctx);
            }

            protected override void EnterNode(SparkAlterChangeKeyword node, TContext ctx)
            {
                owner.EnterNodeAlterChangeKeyword(node, ctx);
            }

            protected override void ExitNode(SparkAlterChangeKeyword node, TContext ctx)
            {
                owner.ExitNodeAlterChangeKeyword(node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkBinaryOperator nodes. SparkOperator has its own delegate further down, so
        /// the two reach different handler sets.
        /// </summary>
        private class BinaryOperatorDelegate : AstDelegate<SparkBinaryOperator, TContext>
        {
            /// <summary>
            /// Owner reference used by every hook.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Records the owner after base construction.
            /// </summary>
            public BinaryOperatorDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit routes to VisitBinaryOperator.
            /// </summary>
            protected override void Visit(SparkBinaryOperator node, TContext ctx)
            {
                owner.VisitBinaryOperator(node, ctx);
            }

            protected override void BeforeChildren(SparkBinaryOperator node, TContext ctx)
            {
                owner.BeforeChildrenBinaryOperator(node, ctx);
            }

            protected override void AfterChildren(SparkBinaryOperator node, TContext ctx)
            {
                owner.AfterChildrenBinaryOperator(node, ctx);
            }

            protected override void EnterNode(SparkBinaryOperator node, TContext ctx)
            {
                owner.EnterNodeBinaryOperator(node, ctx);
            }

            protected override void ExitNode(SparkBinaryOperator node, TContext ctx)
            {
                owner.ExitNodeBinaryOperator(node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkDatabaseSchemaKeyword nodes with the usual five forwards.
        /// </summary>
        private class DatabaseSchemaKeywordDelegate : AstDelegate<SparkDatabaseSchemaKeyword, TContext>
        {
            /// <summary>
            /// The owning provider.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Passes the request on and stores the owner.
            /// </summary>
            public DatabaseSchemaKeywordDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit routes to VisitDatabaseSchemaKeyword.
            /// </summary>
            protected override void Visit(SparkDatabaseSchemaKeyword node, TContext ctx)
            {
                owner.VisitDatabaseSchemaKeyword(node, ctx);
            }

            protected override void BeforeChildren(SparkDatabaseSchemaKeyword node, TContext ctx)
            {
                owner.BeforeChildrenDatabaseSchemaKeyword(node, ctx);
            }

            protected override void AfterChildren(SparkDatabaseSchemaKeyword node, TContext ctx)
            {
                owner.AfterChildrenDatabaseSchemaKeyword(node, ctx);
            }

            protected override void EnterNode(SparkDatabaseSchemaKeyword node, TContext ctx)
            {
                owner.EnterNodeDatabaseSchemaKeyword(node, ctx);
            }

            protected override void ExitNode(SparkDatabaseSchemaKeyword node, TContext ctx)
            {
                owner.ExitNodeDatabaseSchemaKeyword(node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkDelimitedIdent nodes. Unlike SparkIdent below, these are forwarded without
        /// a cast, so they reach the DelimitedIdent handlers with their Spark type.
        /// </summary>
        private class DelimitedIdentDelegate : AstDelegate<SparkDelimitedIdent, TContext>
        {
            /// <summary>
            /// Provider reference, assigned once.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// The base receives the request, and the owner is kept.
            /// </summary>
            public DelimitedIdentDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit routes to VisitDelimitedIdent with no type conversion.
            /// </summary>
            protected override void Visit(SparkDelimitedIdent node, TContext ctx)
            {
                owner.VisitDelimitedIdent(node, ctx);
            }

            protected override void BeforeChildren(SparkDelimitedIdent node, TContext ctx)
            {
                owner.BeforeChildrenDelimitedIdent(node, ctx);
            }

            protected override void AfterChildren(SparkDelimitedIdent node, TContext ctx)
            {
                owner.AfterChildrenDelimitedIdent(node, ctx);
            }

            protected override void EnterNode(SparkDelimitedIdent node, TContext ctx)
            {
                owner.EnterNodeDelimitedIdent(node, ctx);
            }

            protected override void ExitNode(SparkDelimitedIdent node, TContext ctx)
            {
                owner.ExitNodeDelimitedIdent(node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkDescOrDescribeKeyword nodes and forwards all five hooks.
        /// </summary>
        private class DescOrDescribeKeywordDelegate : AstDelegate<SparkDescOrDescribeKeyword, TContext>
        {
            /// <summary>
            /// The owner reference.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider after base construction.
            /// </summary>
            public DescOrDescribeKeywordDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit routes to VisitDescOrDescribeKeyword.
            /// </summary>
            protected override void Visit(SparkDescOrDescribeKeyword node, TContext ctx)
            {
                owner.VisitDescOrDescribeKeyword(node, ctx);
            }

            protected override void BeforeChildren(SparkDescOrDescribeKeyword node, TContext ctx)
            {
                owner.BeforeChildrenDescOrDescribeKeyword(node, ctx);
            }

            protected override void AfterChildren(SparkDescOrDescribeKeyword node, TContext ctx)
            {
                owner.AfterChildrenDescOrDescribeKeyword(node, ctx);
            }

            protected override void EnterNode(SparkDescOrDescribeKeyword node, TContext ctx)
            {
                owner.EnterNodeDescOrDescribeKeyword(node, ctx);
            }

            protected override void ExitNode(SparkDescOrDescribeKeyword node, TContext ctx)
            {
                owner.ExitNodeDescOrDescribeKeyword(node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkFunctionKindKeyword nodes, routing to the FunctionKindKeyword methods.
        /// </summary>
        private class FunctionKindKeywordDelegate : AstDelegate<SparkFunctionKindKeyword, TContext>
        {
            /// <summary>
            /// Provider reference for forwarding.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Captures the owner after passing the request to the base.
            /// </summary>
            public FunctionKindKeywordDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit routes to VisitFunctionKindKeyword.
            /// </summary>
            protected override void Visit(SparkFunctionKindKeyword node, TContext ctx)
            {
                owner.VisitFunctionKindKeyword(node, ctx);
            }

            protected override void BeforeChildren(SparkFunctionKindKeyword node, TContext ctx)
            {
                owner.BeforeChildrenFunctionKindKeyword(node, ctx);
            }

            protected override void AfterChildren(SparkFunctionKindKeyword node, TContext ctx)
            {
                owner.AfterChildrenFunctionKindKeyword(node, ctx);
            }

            protected override void EnterNode(SparkFunctionKindKeyword node, TContext ctx)
            {
                owner.EnterNodeFunctionKindKeyword(node, ctx);
            }

            protected override void ExitNode(SparkFunctionKindKeyword node, TContext ctx)
            {
                owner.ExitNodeFunctionKindKeyword(node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkIdent nodes. It is the only delegate in this class whose five hooks all
        /// cast the node, to SqlIdent, so identifiers reach the provider's SQL-level Ident
        /// handlers.
        /// </summary>
        private class IdentDelegate : AstDelegate<SparkIdent, TContext>
        {
            /// <summary>
            /// The owning provider.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner after base construction.
            /// </summary>
            public IdentDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The SqlIdent cast picks the provider overload for the SQL identifier type. Removing
            /// it would change overload resolution for every Ident hook.
            /// </summary>
            protected override void Visit(SparkIdent node, TContext ctx)
            {
                owner.VisitIdent((SqlIdent)node, ctx);
            }

            /// <summary>
            /// Same cast as in Visit. All five Ident hooks must agree so that one set of handlers
            /// sees each identifier.
            /// </summary>
            protected override void BeforeChildren(SparkIdent node, TContext ctx)
            {
                owner.BeforeChildrenIdent((SqlIdent)node, ctx);
            }

            /// <summary>
            /// AfterChildren also casts before forwarding.
            /// </summary>
            protected override void AfterChildren(SparkIdent node, TContext ctx)
            {
                owner.AfterChildrenIdent((SqlIdent)node, ctx);
            }

            /// <summary>
            /// EnterNode casts to SqlIdent as well.
            /// </summary>
            protected override void EnterNode(SparkIdent node, TContext ctx)
            {
                owner.EnterNodeIdent((SqlIdent)node, ctx);
            }

            /// <summary>
            /// ExitNode closes the Ident hooks with the same cast.
            /// </summary>
            protected override void ExitNode(SparkIdent node, TContext ctx)
            {
                owner.ExitNodeIdent((SqlIdent)node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkKeyword nodes generically. The specific keyword types above have their own
        /// delegates and handlers.
        /// </summary>
        private class KeywordDelegate : AstDelegate<SparkKeyword, TContext>
        {
            /// <summary>
            /// Owner reference, readonly.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes to the base, then the owner is stored.
            /// </summary>
            public KeywordDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit routes to VisitKeyword with the Spark node.
            /// </summary>
            protected override void Visit(SparkKeyword node, TContext ctx)
            {
                owner.VisitKeyword(node, ctx);
            }

            protected override void BeforeChildren(SparkKeyword node, TContext ctx)
            {
                owner.BeforeChildrenKeyword(node, ctx);
            }

            protected override void AfterChildren(SparkKeyword node, TContext ctx)
            {
                owner.AfterChildrenKeyword(node, ctx);
            }

            protected override void EnterNode(SparkKeyword node, TContext ctx)
            {
                owner.EnterNodeKeyword(node, ctx);
            }

            protected override void ExitNode(SparkKeyword node, TContext ctx)
            {
                owner.ExitNodeKeyword(node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkOperator nodes, forwarding each hook to the Operator methods.
        /// </summary>
        private class OperatorDelegate : AstDelegate<SparkOperator, TContext>
        {
            /// <summary>
            /// The provider reference.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Records the owner after base construction.
            /// </summary>
            public OperatorDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit routes to VisitOperator.
            /// </summary>
            protected override void Visit(SparkOperator node, TContext ctx)
            {
                owner.VisitOperator(node, ctx);
            }

            protected override void BeforeChildren(SparkOperator node, TContext ctx)
            {
                owner.BeforeChildrenOperator(node, ctx);
            }

            protected override void AfterChildren(SparkOperator node, TContext ctx)
            {
                owner.AfterChildrenOperator(node, ctx);
            }

            protected override void EnterNode(SparkOperator node, TContext ctx)
            {
                owner.EnterNodeOperator(node, ctx);
            }

            protected override void ExitNode(SparkOperator node, TContext ctx)
            {
                owner.ExitNodeOperator(node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkOverwriteIntoKeyword nodes with the standard forwarding.
        /// </summary>
        private class OverwriteIntoKeywordDelegate : AstDelegate<SparkOverwriteIntoKeyword, TContext>
        {
            /// <summary>
            /// The owning provider.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Passes the request on and keeps the owner.
            /// </summary>
            public OverwriteIntoKeywordDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit routes to VisitOverwriteIntoKeyword.
            /// </summary>
            protected override void Visit(SparkOverwriteIntoKeyword node, TContext ctx)
            {
                owner.VisitOverwriteIntoKeyword(node, ctx);
            }

            protected override void BeforeChildren(SparkOverwriteIntoKeyword node, TContext ctx)
            {
                owner.BeforeChildrenOverwriteIntoKeyword(node, ctx);
            }

            protected override void AfterChildren(SparkOverwriteIntoKeyword node, TContext ctx)
            {
                owner.AfterChildrenOverwriteIntoKeyword(node, ctx);
            }

            protected override void EnterNode(SparkOverwriteIntoKeyword node, TContext ctx)
            {
                owner.EnterNodeOverwriteIntoKeyword(node, ctx);
            }

            protected override void ExitNode(SparkOverwriteIntoKeyword node, TContext ctx)
            {
                owner.ExitNodeOverwriteIntoKeyword(node, ctx);
            }
        }
        /// <summary>
        /// Handles SparkPunctuator nodes, forwarding all five hooks to the Punctuator methods.
        /// </summary>
        private class PunctuatorDelegate : AstDelegate<SparkPunctuator, TContext>
        {
            /// <summary>
            /// Owner reference, fixed at construction.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider after the base takes the request.
            /// </summary>
            public PunctuatorDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit routes to VisitPunctuator.
            /// </summary>
            protected override void Visit(SparkPunctuator node, TContext ctx)
            {
                owner.VisitPunctuator(node, ctx);
            }

            protected override void BeforeChildren(SparkPunctuator node, TContext ctx)
            {
                owner.BeforeChildrenPunctuator(node, ctx);
            }

            protected override void AfterChildren(SparkPunctuator node, TContext ctx)
            {
                owner.AfterChildrenPunctuator(node, ctx);
            }

            protected override void EnterNode(SparkPunctuator node, TContext ctx)
            {
                owner.EnterNodePunctuator(node, ctx);
            }

            protected override void ExitNode(SparkPunctuator node, TContext ctx)
            {
                owner.ExitNodePunctuator(node, ctx);
            }
        }
        private partial class SetDropKeywordDelegate : AstDelegate<SparkSetDropKeyword, TContext>
        {
            /// <summary>
            /// Provider reference for this partial delegate. It is the same readonly owner pattern
            /// as the non-partial classes.
            /// </summary>
            readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Passes the request to the base and records the owner, as the other constructors do.
            /// </summary>
            public SetDropKeywordDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit routes to VisitSetDropKeyword with the Spark node unchanged.
            /// </summary>
            protected override void Visit(SparkSetDropKeyword node, TContext ctx)
            {
                owner.VisitSetDropKeyword(node, ctx);
            }

            /// <summary>
            /// BeforeChildren is the second of only two hooks this partial class overrides in the
            /// code shown. AfterChildren, EnterNode and ExitNode for this node type fall back to
            /// AstDelegate unless overridden elsewhere in the partial class.
            /// </summary>
            protected override void BeforeChildren(SparkSetDropKeyword node, TContext ctx)
            {
                owner.BeforeChildrenSetDropKeyword(node, ctx);
            }
        }
    }
}
