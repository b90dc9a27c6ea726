/*
 * Binds each of a set of Spark AST node types to hook methods on the enclosing
 * SparkDelegateProvider. For each node type there is a small private AstDelegate subclass. It
 * keeps a reference to the provider that built it. Each overridden traversal hook calls the
 * provider method whose name is the hook name followed by the node type name without its Spark
 * prefix, and passes the same node and context on unchanged. The delegates hold no state beyond
 * that reference, so whatever a traversal computes has to be kept in the provider or in the
 * TContext value. Each delegate is constructed from a provider and the VisitorRequest that its
 * AstDelegate base takes.
 */
namespace Miberia.Spark.Sql.Ast
{
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using Miberia.Hv.Sql.Ast;
    using System.Diagnostics.CodeAnalysis;

    [DelegateProviderBase.DelegateProviderRoot(2, 101)]
    public abstract partial class SparkDelegateProvider<TContext> : HvDelegateProvider<TContext>
    {
        /// <summary>
        /// Routes SparkDropPartition nodes to the provider. Each of the five overridden hooks makes
        /// one call to the provider method named after that hook plus DropPartition. Because the
        /// generic argument of the base is SparkDropPartition, the node arrives already typed and
        /// needs no cast.
        /// </summary>
        private class DropPartitionDelegate : AstDelegate<SparkDropPartition, TContext>
        {
            /// <summary>
            /// Set once by the constructor and never reassigned. Every hook dereferences it, so a
            /// null provider shows up as a NullReferenceException on the first hook call, not at
            /// construction.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// The VisitorRequest goes straight to the AstDelegate base constructor; this class
            /// does not read it itself.
            /// </summary>
            public DropPartitionDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Nothing runs before or after the forward, so the provider's VisitDropPartition alone
            /// decides what visiting this node does.
            /// </summary>
            protected override void Visit(SparkDropPartition node, TContext ctx)
            {
                this.owner.VisitDropPartition(node, ctx);
            }

            /// <summary>
            /// Being nested inside SparkDelegateProvider, the delegate can call the provider's hook
            /// methods whatever access level they are declared with.
            /// </summary>
            protected override void BeforeChildren(SparkDropPartition node, TContext ctx)
            {
                this.owner.BeforeChildrenDropPartition(node, ctx);
            }

            protected override void AfterChildren(SparkDropPartition node, TContext ctx)
            {
                this.owner.AfterChildrenDropPartition(node, ctx);
            }

            protected override void EnterNode(SparkDropPartition node, TContext ctx)
            {
                this.owner.EnterNodeDropPartition(node, ctx);
            }

            protected override void ExitNode(SparkDropPartition node, TContext ctx)
            {
                this.owner.ExitNodeDropPartition(node, ctx);
            }
        }

        /// <summary>
        /// Forwards the five hooks for SparkDropPrimaryKey nodes to VisitDropPrimaryKey,
        /// BeforeChildrenDropPrimaryKey, AfterChildrenDropPrimaryKey, EnterNodeDropPrimaryKey and
        /// ExitNodeDropPrimaryKey on the provider, one call each.
        /// </summary>
        private class DropPrimaryKeyDelegate : AstDelegate<SparkDropPrimaryKey, TContext>
        {
            /// <summary>
            /// The only state this delegate has; the DropPrimaryKey hooks below reach the provider
            /// through it.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Takes the provider that will receive the calls. Nothing else about the provider is
            /// checked or cached here.
            /// </summary>
            public DropPrimaryKeyDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SparkDropPrimaryKey node, TContext ctx)
            {
                this.owner.VisitDropPrimaryKey(node, ctx);
            }

            protected override void BeforeChildren(SparkDropPrimaryKey node, TContext ctx)
            {
                this.owner.BeforeChildrenDropPrimaryKey(node, ctx);
            }

            protected override void AfterChildren(SparkDropPrimaryKey node, TContext ctx)
            {
                this.owner.AfterChildrenDropPrimaryKey(node, ctx);
            }

            protected override void EnterNode(SparkDropPrimaryKey node, TContext ctx)
            {
                this.owner.EnterNodeDropPrimaryKey(node, ctx);
            }

            protected override void ExitNode(SparkDropPrimaryKey node, TContext ctx)
            {
                this.owner.ExitNodeDropPrimaryKey(node, ctx);
            }
        }

        /// <summary>
        /// Handles SparkDropRowFilter nodes by the same one-call forwarding. The node and context
        /// given to the provider are the very arguments this hook received.
        /// </summary>
        private class DropRowFilterDelegate : AstDelegate<SparkDropRowFilter, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public DropRowFilterDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SparkDropRowFilter node, TContext ctx)
            {
                this.owner.VisitDropRowFilter(node, ctx);
            }

            /// <summary>
            /// BeforeChildren and AfterChildren are forwarded as separate calls, so the provider
            /// can do per-node work on either side of the children. When each of them fires is
            /// decided by the caller of these overrides, not here.
            /// </summary>
            protected override void BeforeChildren(SparkDropRowFilter node, TContext ctx)
            {
                this.owner.BeforeChildrenDropRowFilter(node, ctx);
            }

            protected override void AfterChildren(SparkDropRowFilter node, TContext ctx)
            {
                this.owner.AfterChildrenDropRowFilter(node, ctx);
            }

            protected override void EnterNode(SparkDropRowFilter node, TContext ctx)
            {
                this.owner.EnterNodeDropRowFilter(node, ctx);
            }

            protected override void ExitNode(SparkDropRowFilter node, TContext ctx)
            {
                this.owner.ExitNodeDropRowFilter(node, ctx);
            }
        }

        /// <summary>
        /// Binds SparkAddPartition to the provider's AddPartition hook methods. Handling for
        /// another hook on this node would need a new override here and a matching provider method.
        /// </summary>
        private class AddPartitionDelegate : AstDelegate<SparkAddPartition, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public AddPartitionDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SparkAddPartition node, TContext ctx)
            {
                // The node is already typed as SparkAddPartition, so VisitAddPartition on the
                // provider receives it without a cast.
                this.owner.VisitAddPartition(node, ctx);
            }

            protected override void BeforeChildren(SparkAddPartition node, TContext ctx)
            {
                this.owner.BeforeChildrenAddPartition(node, ctx);
            }

            protected override void AfterChildren(SparkAddPartition node, TContext ctx)
            {
                this.owner.AfterChildrenAddPartition(node, ctx);
            }

            protected override void EnterNode(SparkAddPartition node, TContext ctx)
            {
                this.owner.EnterNodeAddPartition(node, ctx);
            }

            protected override void ExitNode(SparkAddPartition node, TContext ctx)
            {
                this.owner.ExitNodeAddPartition(node, ctx);
            }
        }

        /// <summary>
        /// Forwards SparkDropColumnDefinition hooks to the provider's DropColumnDefinition methods.
        /// It changes no state of its own, so repeated hook calls on one instance behave the same
        /// each time as far as this class is concerned.
        /// </summary>
        private class DropColumnDefinitionDelegate : AstDelegate<SparkDropColumnDefinition, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public DropColumnDefinitionDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SparkDropColumnDefinition node, TContext ctx)
            {
                this.owner.VisitDropColumnDefinition(node, ctx);
            }

            protected override void BeforeChildren(SparkDropColumnDefinition node, TContext ctx)
            {
                this.owner.BeforeChildrenDropColumnDefinition(node, ctx);
            }

            protected override void AfterChildren(SparkDropColumnDefinition node, TContext ctx)
            {
                this.owner.AfterChildrenDropColumnDefinition(node, ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode are forwarded apart from BeforeChildren and AfterChildren.
            /// The provider therefore sees all four, plus Visit, under five distinct method names
            /// for this node type.
            /// </summary>
            protected override void EnterNode(SparkDropColumnDefinition node, TContext ctx)
            {
                this.owner.EnterNodeDropColumnDefinition(node, ctx);
            }

            protected override void ExitNode(SparkDropColumnDefinition node, TContext ctx)
            {
                this.owner.ExitNodeDropColumnDefinition(node, ctx);
            }
        }

        /// <summary>
        /// Routes SparkPartitionSetLocation nodes. The provider methods it calls end in
        /// PartitionSetLocation, which keeps them apart from the SetLocation family that the
        /// SetLocation delegate calls.
        /// </summary>
        private class PartitionSetLocationDelegate : AstDelegate<SparkPartitionSetLocation, TContext>
        {
            /// <summary>
            /// Readonly, so the link between this delegate and its provider cannot change after
            /// construction.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner;

            public PartitionSetLocationDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SparkPartitionSetLocation node, TContext ctx)
            {
                this.owner.VisitPartitionSetLocation(node, ctx);
            }

            protected override void BeforeChildren(SparkPartitionSetLocation node, TContext ctx)
            {
                this.owner.BeforeChildrenPartitionSetLocation(node, ctx);
            }

            protected override void AfterChildren(SparkPartitionSetLocation node, TContext ctx)
            {
                this.owner.AfterChildrenPartitionSetLocation(node, ctx);
            }

            protected override void EnterNode(SparkPartitionSetLocation node, TContext ctx)
            {
                this.owner.EnterNodePartitionSetLocation(node, ctx);
            }

            protected override void ExitNode(SparkPartitionSetLocation node, TContext ctx)
            {
                this.owner.ExitNodePartitionSetLocation(node, ctx);
            }
        }

        /// <summary>
        /// Forwards each hook for SparkRecoverPartitions one-for-one. Every hook returns void, so
        /// any result the provider produces has to be written into the context or into the provider
        /// itself.
        /// </summary>
        private class RecoverPartitionsDelegate : AstDelegate<SparkRecoverPartitions, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public RecoverPartitionsDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SparkRecoverPartitions node, TContext ctx)
            {
                this.owner.VisitRecoverPartitions(node, ctx);
            }

            protected override void BeforeChildren(SparkRecoverPartitions node, TContext ctx)
            {
                this.owner.BeforeChildrenRecoverPartitions(node, ctx);
            }

            protected override void AfterChildren(SparkRecoverPartitions node, TContext ctx)
            {
                this.owner.AfterChildrenRecoverPartitions(node, ctx);
            }

            protected override void EnterNode(SparkRecoverPartitions node, TContext ctx)
            {
                this.owner.EnterNodeRecoverPartitions(node, ctx);
            }

            /// <summary>
            /// Nothing here catches exceptions, so if ExitNodeRecoverPartitions throws, the
            /// exception passes through this override to its caller.
            /// </summary>
            protected override void ExitNode(SparkRecoverPartitions node, TContext ctx)
            {
                this.owner.ExitNodeRecoverPartitions(node, ctx);
            }
        }

        /// <summary>
        /// Binds SparkRenamePartition to the provider's RenamePartition methods with the same five
        /// forwarding overrides as the delegates above.
        /// </summary>
        private class RenamePartitionDelegate : AstDelegate<SparkRenamePartition, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// The constructor only stores the provider. The base(request) call runs before this
            /// body, because C# always runs the base constructor first.
            /// </summary>
            public RenamePartitionDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SparkRenamePartition node, TContext ctx)
            {
                this.owner.VisitRenamePartition(node, ctx);
            }

            protected override void BeforeChildren(SparkRenamePartition node, TContext ctx)
            {
                this.owner.BeforeChildrenRenamePartition(node, ctx);
            }

            protected override void AfterChildren(SparkRenamePartition node, TContext ctx)
            {
                this.owner.AfterChildrenRenamePartition(node, ctx);
            }

            protected override void EnterNode(SparkRenamePartition node, TContext ctx)
            {
                this.owner.EnterNodeRenamePartition(node, ctx);
            }

            protected override void ExitNode(SparkRenamePartition node, TContext ctx)
            {
                this.owner.ExitNodeRenamePartition(node, ctx);
            }
        }

        /// <summary>
        /// Sends SparkSetLocation hooks to the provider's SetLocation methods. This family is
        /// distinct from PartitionSetLocation even though both names contain SetLocation.
        /// </summary>
        private class SetLocationDelegate : AstDelegate<SparkSetLocation, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public SetLocationDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit is forwarded the same way as the other four hooks. Nothing in this delegate
            /// decides whether the other hooks run.
            /// </summary>
            protected override void Visit(SparkSetLocation node, TContext ctx)
            {
                this.owner.VisitSetLocation(node, ctx);
            }

            protected override void BeforeChildren(SparkSetLocation node, TContext ctx)
            {
                this.owner.BeforeChildrenSetLocation(node, ctx);
            }

            protected override void AfterChildren(SparkSetLocation node, TContext ctx)
            {
                this.owner.AfterChildrenSetLocation(node, ctx);
            }

            protected override void EnterNode(SparkSetLocation node, TContext ctx)
            {
                this.owner.EnterNodeSetLocation(node, ctx);
            }

            protected override void ExitNode(SparkSetLocation node, TContext ctx)
            {
                this.owner.ExitNodeSetLocation(node, ctx);
            }
        }

        /// <summary>
        /// Forwards SparkSetOwnerTo hooks to the provider's SetOwnerTo methods.
        /// SparkAlterViewOwnerTo has its own delegate and its own provider methods, so the two are
        /// never mixed here.
        /// </summary>
        private class SetOwnerToDelegate : AstDelegate<SparkSetOwnerTo, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public SetOwnerToDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SparkSetOwnerTo node, TContext ctx)
            {
                // A single forwarding call; a change in how SparkSetOwnerTo is visited belongs in
                // the provider's VisitSetOwnerTo.
                this.owner.VisitSetOwnerTo(node, ctx);
            }

            protected override void BeforeChildren(SparkSetOwnerTo node, TContext ctx)
            {
                this.owner.BeforeChildrenSetOwnerTo(node, ctx);
            }

            protected override void AfterChildren(SparkSetOwnerTo node, TContext ctx)
            {
                this.owner.AfterChildrenSetOwnerTo(node, ctx);
            }

            protected override void EnterNode(SparkSetOwnerTo node, TContext ctx)
            {
                this.owner.EnterNodeSetOwnerTo(node, ctx);
            }

            protected override void ExitNode(SparkSetOwnerTo node, TContext ctx)
            {
                this.owner.ExitNodeSetOwnerTo(node, ctx);
            }
        }

        /// <summary>
        /// Shares only its shape with the DropRowFilter delegate. SparkSetRowFilter nodes go to the
        /// provider's SetRowFilter methods, and neither delegate calls the other's family.
        /// </summary>
        private class SetRowFilterDelegate : AstDelegate<SparkSetRowFilter, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public SetRowFilterDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SparkSetRowFilter node, TContext ctx)
            {
                this.owner.VisitSetRowFilter(node, ctx);
            }

            protected override void BeforeChildren(SparkSetRowFilter node, TContext ctx)
            {
                this.owner.BeforeChildrenSetRowFilter(node, ctx);
            }

            protected override void AfterChildren(SparkSetRowFilter node, TContext ctx)
            {
                this.owner.AfterChildrenSetRowFilter(node, ctx);
            }

            /// <summary>
            /// The context is handed on as it was received. This override neither inspects it nor
            /// substitutes another.
            /// </summary>
            protected override void EnterNode(SparkSetRowFilter node, TContext ctx)
            {
                this.owner.EnterNodeSetRowFilter(node, ctx);
            }

            protected override void ExitNode(SparkSetRowFilter node, TContext ctx)
            {
                this.owner.ExitNodeSetRowFilter(node, ctx);
            }
        }

        /// <summary>
        /// Forwards SparkSetSerde hooks to the provider's SetSerde methods.
        /// SparkWithSerdeProperties is routed by a separate delegate with its own method names.
        /// </summary>
        private class SetSerdeDelegate : AstDelegate<SparkSetSerde, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public SetSerdeDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SparkSetSerde node, TContext ctx)
            {
                this.owner.VisitSetSerde(node, ctx);
            }

            protected override void BeforeChildren(SparkSetSerde node, TContext ctx)
            {
                // Before-children work for SparkSetSerde lives entirely in the provider's
                // BeforeChildrenSetSerde; this override adds nothing around the call.
                this.owner.BeforeChildrenSetSerde(node, ctx);
            }

            protected override void AfterChildren(SparkSetSerde node, TContext ctx)
            {
                this.owner.AfterChildrenSetSerde(node, ctx);
            }

            protected override void EnterNode(SparkSetSerde node, TContext ctx)
            {
                this.owner.EnterNodeSetSerde(node, ctx);
            }

            protected override void ExitNode(SparkSetSerde node, TContext ctx)
            {
                this.owner.ExitNodeSetSerde(node, ctx);
            }
        }

        /// <summary>
        /// Routes SparkSetUnsetTags nodes to the provider's SetUnsetTags hook methods, with one
        /// call per overridden hook.
        /// </summary>
        private class SetUnsetTagsDelegate : AstDelegate<SparkSetUnsetTags, TContext>
        {
            /// <summary>
            /// Holds the provider so the five overrides can reach its SetUnsetTags methods. The
            /// class stores nothing else.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner;

            public SetUnsetTagsDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SparkSetUnsetTags node, TContext ctx)
            {
                this.owner.VisitSetUnsetTags(node, ctx);
            }

            protected override void BeforeChildren(SparkSetUnsetTags node, TContext ctx)
            {
                this.owner.BeforeChildrenSetUnsetTags(node, ctx);
            }

            protected override void AfterChildren(SparkSetUnsetTags node, TContext ctx)
            {
                this.owner.AfterChildrenSetUnsetTags(node, ctx);
            }

            protected override void EnterNode(SparkSetUnsetTags node, TContext ctx)
            {
                this.owner.EnterNodeSetUnsetTags(node, ctx);
            }

            protected override void ExitNode(SparkSetUnsetTags node, TContext ctx)
            {
                this.owner.ExitNodeSetUnsetTags(node, ctx);
            }
        }

        /// <summary>
        /// Binds SparkWithSerdeProperties to the provider's WithSerdeProperties methods. Because
        /// this class only forwards, any handling that differs from SparkSetSerde has to be written
        /// in those provider methods.
        /// </summary>
        private class WithSerdePropertiesDelegate : AstDelegate<SparkWithSerdeProperties, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public WithSerdePropertiesDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SparkWithSerdeProperties node, TContext ctx)
            {
                this.owner.VisitWithSerdeProperties(node, ctx);
            }

            protected override void BeforeChildren(SparkWithSerdeProperties node, TContext ctx)
            {
                this.owner.BeforeChildrenWithSerdeProperties(node, ctx);
            }

            protected override void AfterChildren(SparkWithSerdeProperties node, TContext ctx)
            {
                // The same node and context flow through unchanged, so
                // AfterChildrenWithSerdeProperties sees exactly what the base passed in.
                this.owner.AfterChildrenWithSerdeProperties(node, ctx);
            }

            protected override void EnterNode(SparkWithSerdeProperties node, TContext ctx)
            {
                this.owner.EnterNodeWithSerdeProperties(node, ctx);
            }

            protected override void ExitNode(SparkWithSerdeProperties node, TContext ctx)
            {
                this.owner.ExitNodeWithSerdeProperties(node, ctx);
            }
        }

        /// <summary>
        /// Forwards SparkAlterViewOwnerTo hooks to the provider's AlterViewOwnerTo methods, not the
        /// SetOwnerTo ones, so the two node types can be handled differently.
        /// </summary>
        private class AlterViewOwnerToDelegate : AstDelegate<SparkAlterViewOwnerTo, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public AlterViewOwnerToDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SparkAlterViewOwnerTo node, TContext ctx)
            {
                this.owner.VisitAlterViewOwnerTo(node, ctx);
            }

            protected override void BeforeChildren(SparkAlterViewOwnerTo node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterViewOwnerTo(node, ctx);
            }

            protected override void AfterChildren(SparkAlterViewOwnerTo node, TContext ctx)
            {
                this.owner.AfterChildrenAlterViewOwnerTo(node, ctx);
            }

            protected override void EnterNode(SparkAlterViewOwnerTo node, TContext ctx)
            {
                this.owner.EnterNodeAlterViewOwnerTo(node, ctx);
            }

            /// <summary>
            /// As with every exit hook in this class, the call is the override's whole body, so the
            /// provider controls all exit behaviour for this node type.
            /// </summary>
            protected override void ExitNode(SparkAlterViewOwnerTo node, TContext ctx)
            {
                this.owner.ExitNodeAlterViewOwnerTo(node, ctx);
            }
        }

        /// <summary>
        /// Routes SparkAnalyzeTable nodes to the provider's AnalyzeTable methods through the
        /// standard five forwarding overrides.
        /// </summary>
        private class AnalyzeTableDelegate : AstDelegate<SparkAnalyzeTable, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public AnalyzeTableDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// A null node is passed to VisitAnalyzeTable as it is. This override makes no check of
            /// its own.
            /// </summary>
            protected override void Visit(SparkAnalyzeTable node, TContext ctx)
            {
                this.owner.VisitAnalyzeTable(node, ctx);
            }

            protected override void BeforeChildren(SparkAnalyzeTable node, TContext ctx)
            {
                this.owner.BeforeChildrenAnalyzeTable(node, ctx);
            }

            protected override void AfterChildren(SparkAnalyzeTable node, TContext ctx)
            {
                this.owner.AfterChildrenAnalyzeTable(node, ctx);
            }

            protected override void EnterNode(SparkAnalyzeTable node, TContext ctx)
            {
                this.owner.EnterNodeAnalyzeTable(node, ctx);
            }

            protected override void ExitNode(SparkAnalyzeTable node, TContext ctx)
            {
                this.owner.ExitNodeAnalyzeTable(node, ctx);
            }
        }

        /// <summary>
        /// Forwards SparkComputeStatistics hooks to the provider's ComputeStatistics methods.
        /// SparkComputeStatisticsOptions nodes go through the next delegate and its own method
        /// names.
        /// </summary>
        private class ComputeStatisticsDelegate : AstDelegate<SparkComputeStatistics, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public ComputeStatisticsDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Only the provider's VisitComputeStatistics runs here; this call does not involve the
            /// ComputeStatisticsOptions delegate.
            /// </summary>
            protected override void Visit(SparkComputeStatistics node, TContext ctx)
            {
                this.owner.VisitComputeStatistics(node, ctx);
            }

            protected override void BeforeChildren(SparkComputeStatistics node, TContext ctx)
            {
                this.owner.BeforeChildrenComputeStatistics(node, ctx);
            }

            protected override void AfterChildren(SparkComputeStatistics node, TContext ctx)
            {
                this.owner.AfterChildrenComputeStatistics(node, ctx);
            }

            protected override void EnterNode(SparkComputeStatistics node, TContext ctx)
            {
                this.owner.EnterNodeComputeStatistics(node, ctx);
            }

            protected override void ExitNode(SparkComputeStatistics node, TContext ctx)
            {
                this.owner.ExitNodeComputeStatistics(node, ctx);
            }
        }

        /// <summary>
        /// Binds SparkComputeStatisticsOptions to the provider's ComputeStatisticsOptions methods.
        /// The longer name suffix keeps them apart from the ComputeStatistics family.
        /// </summary>
        private class ComputeStatisticsOptionsDelegate : AstDelegate<SparkComputeStatisticsOptions, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public ComputeStatisticsOptionsDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SparkComputeStatisticsOptions node, TContext ctx)
            {
                this.owner.VisitComputeStatisticsOptions(node, ctx);
            }

            protected override void BeforeChildren(SparkComputeStatisticsOptions node, TContext ctx)
            {
                this.owner.BeforeChildrenComputeStatisticsOptions(node, ctx);
            }

            protected override void AfterChildren(SparkComputeStatisticsOptions node, TContext ctx)
            {
                this.owner.AfterChildrenComputeStatisticsOptions(node, ctx);
            }

            protected override void EnterNode(SparkComputeStatisticsOptions node, TContext ctx)
            {
                this.owner.EnterNodeComputeStatisticsOptions(node, ctx);
            }

            protected override void ExitNode(SparkComputeStatisticsOptions node, TContext ctx)
            {
                this.owner.ExitNodeComputeStatisticsOptions(node, ctx);
            }
        }

        /// <summary>
        /// Routes SparkForClause nodes to the provider's ForClause methods, with one forwarding
        /// call per overridden hook.
        /// </summary>
        private class ForClauseDelegate : AstDelegate<SparkForClause, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public ForClauseDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SparkForClause node, TContext ctx)
            {
                this.owner.VisitForClause(node, ctx);
            }

            protected override void BeforeChildren(SparkForClause node, TContext ctx)
            {
                this.owner.BeforeChildrenForClause(node, ctx);
            }

            protected override void AfterChildren(SparkForClause node, TContext ctx)
            {
                this.owner.AfterChildrenForClause(node, ctx);
            }

            protected override void EnterNode(SparkForClause node, TContext ctx)
            {
                // The entry hook for SparkForClause goes to EnterNodeForClause, and the matching
                // exit hook below goes to ExitNodeForClause, so the provider can pair them.
                this.owner.EnterNodeForClause(node, ctx);
            }

            protected override void ExitNode(SparkForClause node, TContext ctx)
            {
                this.owner.ExitNodeForClause(node, ctx);
            }
        }

        /// <summary>
        /// Forwards SparkAlterChangeKeyword hooks to the provider's AlterChangeKeyword methods
        /// without changing the node or the context.
        /// </summary>
        private class AlterChangeKeywordDelegate : AstDelegate<SparkAlterChangeKeyword, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public AlterChangeKeywordDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SparkAlterChangeKeyword node, TContext ctx)
            {
                this.owner.VisitAlterChangeKeyword(node, ctx);
            }

            protected override void BeforeChildren(SparkAlterChangeKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenAlterChangeKeyword(node, ctx);
            }

            protected override void AfterChildren(SparkAlterChangeKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenAlterChangeKeyword(node, ctx);
            }

            protected override void EnterNode(SparkAlterChangeKeyword node, TContext ctx)
            {
                this.owner.EnterNodeAlterChangeKeyword(node, ctx);
            }

            protected override void ExitNode(SparkAlterChangeKeyword node, TContext ctx)
            {
                this.owner.ExitNodeAlterChangeKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Sends SparkBinaryOperator hooks to the provider's BinaryOperator methods. For example,
        /// the BeforeChildren hook of this delegate calls BeforeChildrenBinaryOperator, which is
        /// the hook name followed by the node type name with Spark dropped.
        /// </summary>
        private class BinaryOperatorDelegate : AstDelegate<SparkBinaryOperator, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public BinaryOperatorDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SparkBinaryOperator node, TContext ctx)
            {
                this.owner.VisitBinaryOperator(node, ctx);
            }

            protected override void BeforeChildren(SparkBinaryOperator node, TContext ctx)
            {
                this.owner.BeforeChildrenBinaryOperator(node, ctx);
            }

            protected override void AfterChildren(SparkBinaryOperator node, TContext ctx)
            {
                this.owner.AfterChildrenBinaryOperator(node, ctx);
            }

            protected override void EnterNode(SparkBinaryOperator node, TContext ctx)
            {
                this.owner.EnterNodeBinaryOperator(node, ctx);
            }

            protected override void ExitNode(SparkBinaryOperator node, TContext ctx)
            {
                this.owner.ExitNodeBinaryOperator(node, ctx);
            }
        }

        /// <summary>
        /// Routes SparkDatabaseSchemaKeyword nodes to the provider's DatabaseSchemaKeyword methods,
        /// one call per overridden hook.
        /// </summary>
        private class DatabaseSchemaKeywordDelegate : AstDelegate<SparkDatabaseSchemaKeyword, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public DatabaseSchemaKeywordDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SparkDatabaseSchemaKeyword node, TContext ctx)
            {
                this.owner.VisitDatabaseSchemaKeyword(node, ctx);
            }

            protected override void BeforeChildren(SparkDatabaseSchemaKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenDatabaseSchemaKeyword(node, ctx);
            }

            protected override void AfterChildren(SparkDatabaseSchemaKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenDatabaseSchemaKeyword(node, ctx);
            }

            protected override void EnterNode(SparkDatabaseSchemaKeyword node, TContext ctx)
            {
                this.owner.EnterNodeDatabaseSchemaKeyword(node, ctx);
            }

            protected override void ExitNode(SparkDatabaseSchemaKeyword node, TContext ctx)
            {
                this.owner.ExitNodeDatabaseSchemaKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Forwards SparkDelimitedIdent hooks to the provider's DelimitedIdent methods. SparkIdent
        /// nodes are routed by a different delegate and reach different provider methods.
        /// </summary>
        private class DelimitedIdentDelegate : AstDelegate<SparkDelimitedIdent, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public DelimitedIdentDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SparkDelimitedIdent node, TContext ctx)
            {
                this.owner.VisitDelimitedIdent(node, ctx);
            }

            protected override void BeforeChildren(SparkDelimitedIdent node, TContext ctx)
            {
                this.owner.BeforeChildrenDelimitedIdent(node, ctx);
            }

            protected override void AfterChildren(SparkDelimitedIdent node, TContext ctx)
            {
                this.owner.AfterChildrenDelimitedIdent(node, ctx);
            }

            protected override void EnterNode(SparkDelimitedIdent node, TContext ctx)
            {
                this.owner.EnterNodeDelimitedIdent(node, ctx);
            }

            protected override void ExitNode(SparkDelimitedIdent node, TContext ctx)
            {
                this.owner.ExitNodeDelimitedIdent(node, ctx);
            }
        }

        /// <summary>
        /// Binds SparkDescOrDescribeKeyword to the provider's DescOrDescribeKeyword hook methods
        /// with the usual five overrides.
        /// </summary>
        private class DescOrDescribeKeywordDelegate : AstDelegate<SparkDescOrDescribeKeyword, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public DescOrDescribeKeywordDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SparkDescOrDescribeKeyword node, TContext ctx)
            {
                this.owner.VisitDescOrDescribeKeyword(node, ctx);
            }

            protected override void BeforeChildren(SparkDescOrDescribeKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenDescOrDescribeKeyword(node, ctx);
            }

            protected override void AfterChildren(SparkDescOrDescribeKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenDescOrDescribeKeyword(node, ctx);
            }

            protected override void EnterNode(SparkDescOrDescribeKeyword node, TContext ctx)
            {
                this.owner.EnterNodeDescOrDescribeKeyword(node, ctx);
            }

            protected override void ExitNode(SparkDescOrDescribeKeyword node, TContext ctx)
            {
                this.owner.ExitNodeDescOrDescribeKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Sends SparkFileFormatKeyword hooks to the provider's FileFormatKeyword methods and keeps
        /// no state of its own.
        /// </summary>
        private class FileFormatKeywordDelegate : AstDelegate<SparkFileFormatKeyword, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public FileFormatKeywordDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SparkFileFormatKeyword node, TContext ctx)
            {
                this.owner.VisitFileFormatKeyword(node, ctx);
            }

            protected override void BeforeChildren(SparkFileFormatKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenFileFormatKeyword(node, ctx);
            }

            protected override void AfterChildren(SparkFileFormatKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenFileFormatKeyword(node, ctx);
            }

            protected override void EnterNode(SparkFileFormatKeyword node, TContext ctx)
            {
                this.owner.EnterNodeFileFormatKeyword(node, ctx);
            }

            protected override void ExitNode(SparkFileFormatKeyword node, TContext ctx)
            {
                this.owner.ExitNodeFileFormatKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Routes SparkFunctionKindKeyword nodes to the provider's FunctionKindKeyword methods,
        /// forwarding each of the five hooks.
        /// </summary>
        private class FunctionKindKeywordDelegate : AstDelegate<SparkFunctionKindKeyword, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public FunctionKindKeywordDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SparkFunctionKindKeyword node, TContext ctx)
            {
                this.owner.VisitFunctionKindKeyword(node, ctx);
            }

            protected override void BeforeChildren(SparkFunctionKindKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenFunctionKindKeyword(node, ctx);
            }

            protected override void AfterChildren(SparkFunctionKindKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenFunctionKindKeyword(node, ctx);
            }

            protected override void EnterNode(SparkFunctionKindKeyword node, TContext ctx)
            {
                this.owner.EnterNodeFunctionKindKeyword(node, ctx);
            }

            protected override void ExitNode(SparkFunctionKindKeyword node, TContext ctx)
            {
                this.owner.ExitNodeFunctionKindKeyword(node, ctx);
            }
        }

        private partial class IdentDelegate : AstDelegate<SparkIdent, TContext>
        {
            /// <summary>
            /// Holds the provider for the Ident calls below. Unlike the delegates above, this class
            /// overrides only Visit, BeforeChildren and AfterChildren, so the provider's Ident
            /// methods receive just those three hooks from here.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner;

            public IdentDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SparkIdent node, TContext ctx)
            {
                // SparkIdent nodes reach VisitIdent on the provider as they are; the
                // DelimitedIdent methods are never called from this delegate.
                this.owner.VisitIdent(node, ctx);
            }

            protected override void BeforeChildren(SparkIdent node, TContext ctx)
            {
                this.owner.BeforeChildrenIdent(node, ctx);
            }

            protected override void AfterChildren(SparkIdent node, TContext ctx)
            {
                this.owner.AfterChildrenIdent(node, ctx);
            }
        }
    }
}
