/*
 * Connects a set of syntax-tree node types to per-node callbacks on the enclosing provider. Each
 * node type gets a small private class derived from AstDelegate, with that node type fixed as its
 * first type argument. Each wrapper stores the provider it was built with in a readonly field and
 * passes the VisitorRequest to the base constructor. Its hook overrides forward the same node and
 * context, unchanged, to the provider method whose name joins the hook name and the node name. A
 * wrapper keeps no state beyond that one reference and holds no logic that orders or filters the
 * hooks.
 */
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        partial class CollectUsingMaxIntervalsOptionDelegate : AstDelegate<TdCollectUsingMaxIntervalsOption, TContext>
        {
            /// <summary>
            /// Overrides the exit hook for max-intervals option nodes. Because the base class is
            /// closed over TdCollectUsingMaxIntervalsOption, the node arrives already typed and
            /// needs no cast or type test before it is forwarded.
            /// </summary>
            protected override void ExitNode(TdCollectUsingMaxIntervalsOption node, TContext ctx)
            {
                // Hands over node and ctx exactly as received. The wrapper adds no work of its
                // own, so any effect of leaving this node comes from the provider's
                // ExitNodeCollectUsingMaxIntervalsOption.
                owner.ExitNodeCollectUsingMaxIntervalsOption(node, ctx);
            }
        }


        /// <summary>
        /// Nested classes default to private, so only code inside TdDelegateProvider can create
        /// this wrapper. It routes all five hooks for max-value-length option nodes to the provider
        /// and decides nothing itself.
        /// </summary>
        class CollectUsingMaxValueLengthOptionDelegate : AstDelegate<TdCollectUsingMaxValueLengthOption, TContext>
        {
            /// <summary>
            /// This is the only field. It is set once in the constructor and is readonly
            /// afterwards, so every hook of one instance reaches the same provider for as long as
            /// the delegate lives.
            /// </summary>
            readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Takes the provider that will receive the calls and a VisitorRequest. The request
            /// goes only to base(request) and is not kept in a field of this class.
            /// </summary>
            public CollectUsingMaxValueLengthOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                // No null check is made here. A null owner is accepted, and it fails with a
                // NullReferenceException only when a hook first dereferences it.
                this.owner = owner;
            }


            /// <summary>
            /// The hook is protected, so only AstDelegate and classes derived from it can invoke
            /// it. The wrapper forwards every call it receives without filtering.
            /// </summary>
            protected override void Visit(TdCollectUsingMaxValueLengthOption node, TContext ctx)
            {
                owner.VisitCollectUsingMaxValueLengthOption(node, ctx);
            }

            /// <summary>
            /// Nothing here looks at the node's children. Whether this hook runs, and when it runs
            /// relative to the children, is decided outside this wrapper.
            /// </summary>
            protected override void BeforeChildren(TdCollectUsingMaxValueLengthOption node, TContext ctx)
            {
                owner.BeforeChildrenCollectUsingMaxValueLengthOption(node, ctx);
            }

            protected override void AfterChildren(TdCollectUsingMaxValueLengthOption node, TContext ctx)
            {
                owner.AfterChildrenCollectUsingMaxValueLengthOption(node, ctx);
            }

            protected override void EnterNode(TdCollectUsingMaxValueLengthOption node, TContext ctx)
            {
                owner.EnterNodeCollectUsingMaxValueLengthOption(node, ctx);
            }
            /// <summary>
            /// Each of the five calls passes the same (node, ctx) pair, so only the method name
            /// tells the stages apart. A name mixed up here would send one stage's work to a
            /// different provider method.
            /// </summary>
            protected override void ExitNode(TdCollectUsingMaxValueLengthOption node, TContext ctx)
            {
                owner.ExitNodeCollectUsingMaxValueLengthOption(node, ctx);
            }
        }


        /// <summary>
        /// Fixes the node type to TdCollectUsingSampleOption, so every hook receives a typed node.
        /// The provider's five sample-option methods get it directly, with no cast.
        /// </summary>
        class CollectUsingSampleOptionDelegate : AstDelegate<TdCollectUsingSampleOption, TContext>
        {
            /// <summary>
            /// Being readonly, the provider reference cannot be swapped after construction. The
            /// wrapper therefore carries no per-node or per-walk data of its own.
            /// </summary>
            readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// The base(request) call runs before the constructor body. The owner field is
            /// therefore still unassigned while the AstDelegate constructor executes.
            /// </summary>
            public CollectUsingSampleOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TdCollectUsingSampleOption node, TContext ctx)
            {
                owner.VisitCollectUsingSampleOption(node, ctx);
            }

            /// <summary>
            /// The hooks return void, so any result of handling a sample-option node must be
            /// recorded through ctx, the node itself or the provider's own state.
            /// </summary>
            protected override void BeforeChildren(TdCollectUsingSampleOption node, TContext ctx)
            {
                owner.BeforeChildrenCollectUsingSampleOption(node, ctx);
            }

            protected override void AfterChildren(TdCollectUsingSampleOption node, TContext ctx)
            {
                owner.AfterChildrenCollectUsingSampleOption(node, ctx);
            }

            protected override void EnterNode(TdCollectUsingSampleOption node, TContext ctx)
            {
                owner.EnterNodeCollectUsingSampleOption(node, ctx);
            }
            protected override void ExitNode(TdCollectUsingSampleOption node, TContext ctx)
            {
                owner.ExitNodeCollectUsingSampleOption(node, ctx);
            }
        }


        /// <summary>
        /// Routes threshold-option nodes to the provider in the same shape as its siblings: one
        /// owner reference, one base constructor call and five one-line overrides.
        /// </summary>
        class CollectUsingThresholdOptionDelegate : AstDelegate<TdCollectUsingThresholdOption, TContext>
        {
            readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// The VisitorRequest is not stored here; it reaches only the AstDelegate constructor.
            /// The owner is the sole value this class keeps for later.
            /// </summary>
            public CollectUsingThresholdOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TdCollectUsingThresholdOption node, TContext ctx)
            {
                owner.VisitCollectUsingThresholdOption(node, ctx);
            }

            protected override void BeforeChildren(TdCollectUsingThresholdOption node, TContext ctx)
            {
                owner.BeforeChildrenCollectUsingThresholdOption(node, ctx);
            }

            protected override void AfterChildren(TdCollectUsingThresholdOption node, TContext ctx)
            {
                owner.AfterChildrenCollectUsingThresholdOption(node, ctx);
            }

            /// <summary>
            /// Entering a TdCollectUsingThresholdOption node calls the owner's
            /// EnterNodeCollectUsingThresholdOption with that same node and ctx. Nothing else
            /// happens in this class for that step.
            /// </summary>
            protected override void EnterNode(TdCollectUsingThresholdOption node, TContext ctx)
            {
                owner.EnterNodeCollectUsingThresholdOption(node, ctx);
            }
            protected override void ExitNode(TdCollectUsingThresholdOption node, TContext ctx)
            {
                owner.ExitNodeCollectUsingThresholdOption(node, ctx);
            }
        }


        /// <summary>
        /// Wraps TdDaysKeyword nodes. Keyword nodes get the same five forwarding hooks as the
        /// option nodes above, so the provider can react to them at every stage it handles.
        /// </summary>
        class DaysKeywordDelegate : AstDelegate<TdDaysKeyword, TContext>
        {
            readonly TdDelegateProvider<TContext> owner;

            public DaysKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            /// <summary>
            /// Visit is forwarded on its own path, separate from EnterNode and ExitNode. This
            /// wrapper keeps the stages apart and maps each one to its own provider method.
            /// </summary>
            protected override void Visit(TdDaysKeyword node, TContext ctx)
            {
                owner.VisitDaysKeyword(node, ctx);
            }

            protected override void BeforeChildren(TdDaysKeyword node, TContext ctx)
            {
                owner.BeforeChildrenDaysKeyword(node, ctx);
            }

            protected override void AfterChildren(TdDaysKeyword node, TContext ctx)
            {
                owner.AfterChildrenDaysKeyword(node, ctx);
            }

            protected override void EnterNode(TdDaysKeyword node, TContext ctx)
            {
                owner.EnterNodeDaysKeyword(node, ctx);
            }
            /// <summary>
            /// Exit forwards to ExitNodeDaysKeyword with the arguments untouched. No state is
            /// cleared here, because this delegate holds none to clear.
            /// </summary>
            protected override void ExitNode(TdDaysKeyword node, TContext ctx)
            {
                owner.ExitNodeDaysKeyword(node, ctx);
            }
        }


        /// <summary>
        /// Routes TdPercentKeyword nodes. The provider passed in at construction is the only
        /// receiver of every callback this delegate makes.
        /// </summary>
        class PercentKeywordDelegate : AstDelegate<TdPercentKeyword, TContext>
        {
            readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Parameter order is owner, then request. Only the request travels to the base class;
            /// the owner is kept locally in the body that follows.
            /// </summary>
            public PercentKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TdPercentKeyword node, TContext ctx)
            {
                owner.VisitPercentKeyword(node, ctx);
            }

            protected override void BeforeChildren(TdPercentKeyword node, TContext ctx)
            {
                owner.BeforeChildrenPercentKeyword(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children stage unchanged. Any work that depends on the keyword's
            /// children having been handled belongs in AfterChildrenPercentKeyword, not here.
            /// </summary>
            protected override void AfterChildren(TdPercentKeyword node, TContext ctx)
            {
                owner.AfterChildrenPercentKeyword(node, ctx);
            }

            protected override void EnterNode(TdPercentKeyword node, TContext ctx)
            {
                owner.EnterNodePercentKeyword(node, ctx);
            }
            protected override void ExitNode(TdPercentKeyword node, TContext ctx)
            {
                owner.ExitNodePercentKeyword(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for TdColumnDefinitionDefault nodes. It reads nothing from the node and leaves
        /// every choice about its content to the provider's ColumnDefinitionDefault methods.
        /// </summary>
        class ColumnDefinitionDefaultDelegate : AstDelegate<TdColumnDefinitionDefault, TContext>
        {
            readonly TdDelegateProvider<TContext> owner;

            public ColumnDefinitionDefaultDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            /// <summary>
            /// Passes the node through by name only. No property of the node is inspected, so
            /// changes to the node type's members do not affect this wrapper.
            /// </summary>
            protected override void Visit(TdColumnDefinitionDefault node, TContext ctx)
            {
                owner.VisitColumnDefinitionDefault(node, ctx);
            }

            protected override void BeforeChildren(TdColumnDefinitionDefault node, TContext ctx)
            {
                owner.BeforeChildrenColumnDefinitionDefault(node, ctx);
            }

            protected override void AfterChildren(TdColumnDefinitionDefault node, TContext ctx)
            {
                owner.AfterChildrenColumnDefinitionDefault(node, ctx);
            }

            /// <summary>
            /// Enter and Visit are forwarded independently. A provider that overrides only one of
            /// them still receives the other call through its own matching method.
            /// </summary>
            protected override void EnterNode(TdColumnDefinitionDefault node, TContext ctx)
            {
                owner.EnterNodeColumnDefinitionDefault(node, ctx);
            }
            protected override void ExitNode(TdColumnDefinitionDefault node, TContext ctx)
            {
                owner.ExitNodeColumnDefinitionDefault(node, ctx);
            }
        }


        /// <summary>
        /// Maps TdColumnKeyword nodes to the provider's ColumnKeyword callbacks. It follows the
        /// same constructor and field pattern as every other wrapper here.
        /// </summary>
        class ColumnKeywordDelegate : AstDelegate<TdColumnKeyword, TContext>
        {
            /// <summary>
            /// Holds the receiving provider. It is the same type as the enclosing class, so the
            /// callbacks can reach that class's members, including its non-public ones.
            /// </summary>
            readonly TdDelegateProvider<TContext> owner;

            public ColumnKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TdColumnKeyword node, TContext ctx)
            {
                owner.VisitColumnKeyword(node, ctx);
            }

            protected override void BeforeChildren(TdColumnKeyword node, TContext ctx)
            {
                owner.BeforeChildrenColumnKeyword(node, ctx);
            }

            protected override void AfterChildren(TdColumnKeyword node, TContext ctx)
            {
                owner.AfterChildrenColumnKeyword(node, ctx);
            }

            protected override void EnterNode(TdColumnKeyword node, TContext ctx)
            {
                owner.EnterNodeColumnKeyword(node, ctx);
            }
            protected override void ExitNode(TdColumnKeyword node, TContext ctx)
            {
                owner.ExitNodeColumnKeyword(node, ctx);
            }
        }


        /// <summary>
        /// Bound to TdColumnPartition. Its hooks call only the provider's ColumnPartition methods,
        /// even though ColumnPartitionDefinitionDelegate below has a similar name.
        /// </summary>
        class ColumnPartitionDelegate : AstDelegate<TdColumnPartition, TContext>
        {
            readonly TdDelegateProvider<TContext> owner;

            public ColumnPartitionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TdColumnPartition node, TContext ctx)
            {
                owner.VisitColumnPartition(node, ctx);
            }

            /// <summary>
            /// Forwards before-children with the partition node unchanged, so the provider sees the
            /// same instance here as in its Visit and EnterNode callbacks.
            /// </summary>
            protected override void BeforeChildren(TdColumnPartition node, TContext ctx)
            {
                owner.BeforeChildrenColumnPartition(node, ctx);
            }

            protected override void AfterChildren(TdColumnPartition node, TContext ctx)
            {
                owner.AfterChildrenColumnPartition(node, ctx);
            }

            protected override void EnterNode(TdColumnPartition node, TContext ctx)
            {
                owner.EnterNodeColumnPartition(node, ctx);
            }
            protected override void ExitNode(TdColumnPartition node, TContext ctx)
            {
                owner.ExitNodeColumnPartition(node, ctx);
            }
        }


        /// <summary>
        /// Separate from ColumnPartitionDelegate: its hooks take TdColumnPartitionDefinition, so
        /// they call only the provider's ColumnPartitionDefinition methods.
        /// </summary>
        class ColumnPartitionDefinitionDelegate : AstDelegate<TdColumnPartitionDefinition, TContext>
        {
            readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// The constructor shape matches every sibling wrapper. A caller can therefore build
            /// any of these delegates with the same (provider, request) pair.
            /// </summary>
            public ColumnPartitionDefinitionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TdColumnPartitionDefinition node, TContext ctx)
            {
                owner.VisitColumnPartitionDefinition(node, ctx);
            }

            protected override void BeforeChildren(TdColumnPartitionDefinition node, TContext ctx)
            {
                owner.BeforeChildrenColumnPartitionDefinition(node, ctx);
            }

            protected override void AfterChildren(TdColumnPartitionDefinition node, TContext ctx)
            {
                owner.AfterChildrenColumnPartitionDefinition(node, ctx);
            }

            protected override void EnterNode(TdColumnPartitionDefinition node, TContext ctx)
            {
                owner.EnterNodeColumnPartitionDefinition(node, ctx);
            }
            protected override void ExitNode(TdColumnPartitionDefinition node, TContext ctx)
            {
                owner.ExitNodeColumnPartitionDefinition(node, ctx);
            }
        }


        /// <summary>
        /// Routes TdSystemKeyword nodes. Like the other keyword wrappers, it forwards all five
        /// hooks, including those about children.
        /// </summary>
        class SystemKeywordDelegate : AstDelegate<TdSystemKeyword, TContext>
        {
            readonly TdDelegateProvider<TContext> owner;

            public SystemKeywordDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            /// <summary>
            /// The Visit hook does nothing beyond forwarding. Any handling of this keyword lives in
            /// the provider's VisitSystemKeyword.
            /// </summary>
            protected override void Visit(TdSystemKeyword node, TContext ctx)
            {
                owner.VisitSystemKeyword(node, ctx);
            }

            protected override void BeforeChildren(TdSystemKeyword node, TContext ctx)
            {
                owner.BeforeChildrenSystemKeyword(node, ctx);
            }

            protected override void AfterChildren(TdSystemKeyword node, TContext ctx)
            {
                owner.AfterChildrenSystemKeyword(node, ctx);
            }

            protected override void EnterNode(TdSystemKeyword node, TContext ctx)
            {
                owner.EnterNodeSystemKeyword(node, ctx);
            }
            protected override void ExitNode(TdSystemKeyword node, TContext ctx)
            {
                owner.ExitNodeSystemKeyword(node, ctx);
            }
        }


        /// <summary>
        /// Wrapper for TdColumnsDefinitionPath nodes. Its type argument must match the node type
        /// named in every owner call, which the generic base enforces at compile time.
        /// </summary>
        class ColumnsDefinitionPathDelegate : AstDelegate<TdColumnsDefinitionPath, TContext>
        {
            readonly TdDelegateProvider<TContext> owner;

            public ColumnsDefinitionPathDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TdColumnsDefinitionPath node, TContext ctx)
            {
                owner.VisitColumnsDefinitionPath(node, ctx);
            }

            protected override void BeforeChildren(TdColumnsDefinitionPath node, TContext ctx)
            {
                owner.BeforeChildrenColumnsDefinitionPath(node, ctx);
            }

            /// <summary>
            /// Forwards after-children. The (node, ctx) pair is the same one passed to
            /// BeforeChildrenColumnsDefinitionPath, so the provider can pair the two calls.
            /// </summary>
            protected override void AfterChildren(TdColumnsDefinitionPath node, TContext ctx)
            {
                owner.AfterChildrenColumnsDefinitionPath(node, ctx);
            }

            protected override void EnterNode(TdColumnsDefinitionPath node, TContext ctx)
            {
                owner.EnterNodeColumnsDefinitionPath(node, ctx);
            }
            protected override void ExitNode(TdColumnsDefinitionPath node, TContext ctx)
            {
                owner.ExitNodeColumnsDefinitionPath(node, ctx);
            }
        }


        /// <summary>
        /// Routes TdColumnsForOrdinality nodes to the provider. It shares the owner, request and
        /// forwarding layout used throughout this class.
        /// </summary>
        class ColumnsForOrdinalityDelegate : AstDelegate<TdColumnsForOrdinality, TContext>
        {
            readonly TdDelegateProvider<TContext> owner;

            public ColumnsForOrdinalityDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TdColumnsForOrdinality node, TContext ctx)
            {
                owner.VisitColumnsForOrdinality(node, ctx);
            }

            protected override void BeforeChildren(TdColumnsForOrdinality node, TContext ctx)
            {
                owner.BeforeChildrenColumnsForOrdinality(node, ctx);
            }

            protected override void AfterChildren(TdColumnsForOrdinality node, TContext ctx)
            {
                owner.AfterChildrenColumnsForOrdinality(node, ctx);
            }

            /// <summary>
            /// Entering an ordinality node triggers exactly one owner call. The wrapper adds no
            /// logging, counting or guard before or after it.
            /// </summary>
            protected override void EnterNode(TdColumnsForOrdinality node, TContext ctx)
            {
                owner.EnterNodeColumnsForOrdinality(node, ctx);
            }
            protected override void ExitNode(TdColumnsForOrdinality node, TContext ctx)
            {
                owner.ExitNodeColumnsForOrdinality(node, ctx);
            }
        }


        /// <summary>
        /// Wrapper for TdCommentOnAlias nodes. The provider's five CommentOnAlias methods receive
        /// every call this delegate gets.
        /// </summary>
        class CommentOnAliasDelegate : AstDelegate<TdCommentOnAlias, TContext>
        {
            readonly TdDelegateProvider<TContext> owner;

            public CommentOnAliasDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TdCommentOnAlias node, TContext ctx)
            {
                // Forwards Visit with the node and context untouched, so a provider method that
                // returns early affects nothing else in this wrapper.
                owner.VisitCommentOnAlias(node, ctx);
            }

            protected override void BeforeChildren(TdCommentOnAlias node, TContext ctx)
            {
                owner.BeforeChildrenCommentOnAlias(node, ctx);
            }

            protected override void AfterChildren(TdCommentOnAlias node, TContext ctx)
            {
                owner.AfterChildrenCommentOnAlias(node, ctx);
            }

            protected override void EnterNode(TdCommentOnAlias node, TContext ctx)
            {
                owner.EnterNodeCommentOnAlias(node, ctx);
            }
            protected override void ExitNode(TdCommentOnAlias node, TContext ctx)
            {
                owner.ExitNodeCommentOnAlias(node, ctx);
            }
        }


        /// <summary>
        /// Maps TdCompoundName nodes to the provider's CompoundName callbacks. Because the owner
        /// field is readonly, the wrapper needs no synchronisation of its own.
        /// </summary>
        class CompoundNameDelegate : AstDelegate<TdCompoundName, TContext>
        {
            readonly TdDelegateProvider<TContext> owner;

            public CompoundNameDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TdCompoundName node, TContext ctx)
            {
                owner.VisitCompoundName(node, ctx);
            }

            protected override void BeforeChildren(TdCompoundName node, TContext ctx)
            {
                // Before-children is forwarded as is. A provider that leaves this method without
                // effect makes this hook have no effect.
                owner.BeforeChildrenCompoundName(node, ctx);
            }

            protected override void AfterChildren(TdCompoundName node, TContext ctx)
            {
                owner.AfterChildrenCompoundName(node, ctx);
            }

            protected override void EnterNode(TdCompoundName node, TContext ctx)
            {
                owner.EnterNodeCompoundName(node, ctx);
            }
            protected override void ExitNode(TdCompoundName node, TContext ctx)
            {
                owner.ExitNodeCompoundName(node, ctx);
            }
        }


        /// <summary>
        /// Routes TdConnector nodes. It is one of many delegates built around the same owner, and
        /// each one targets its own node type.
        /// </summary>
        class ConnectorDelegate : AstDelegate<TdConnector, TContext>
        {
            readonly TdDelegateProvider<TContext> owner;

            public ConnectorDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TdConnector node, TContext ctx)
            {
                owner.VisitConnector(node, ctx);
            }

            protected override void BeforeChildren(TdConnector node, TContext ctx)
            {
                owner.BeforeChildrenConnector(node, ctx);
            }

            protected override void AfterChildren(TdConnector node, TContext ctx)
            {
                owner.AfterChildrenConnector(node, ctx);
            }

            protected override void EnterNode(TdConnector node, TContext ctx)
            {
                owner.EnterNodeConnector(node, ctx);
            }
            protected override void ExitNode(TdConnector node, TContext ctx)
            {
                // Exit for connector nodes. Forwarding is the last and only statement, so nothing
                // runs here after the provider returns.
                owner.ExitNodeConnector(node, ctx);
            }
        }


        /// <summary>
        /// Wrapper for TdCreateDatasetSchema nodes. Its five hooks map one to one onto the
        /// provider's CreateDatasetSchema methods.
        /// </summary>
        class CreateDatasetSchemaDelegate : AstDelegate<TdCreateDatasetSchema, TContext>
        {
            readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes to base(request) unchanged. The same request object could be used
            /// to build several wrappers, because none of them stores it.
            /// </summary>
            public CreateDatasetSchemaDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TdCreateDatasetSchema node, TContext ctx)
            {
                owner.VisitCreateDatasetSchema(node, ctx);
            }

            protected override void BeforeChildren(TdCreateDatasetSchema node, TContext ctx)
            {
                owner.BeforeChildrenCreateDatasetSchema(node, ctx);
            }

            protected override void AfterChildren(TdCreateDatasetSchema node, TContext ctx)
            {
                owner.AfterChildrenCreateDatasetSchema(node, ctx);
            }

            protected override void EnterNode(TdCreateDatasetSchema node, TContext ctx)
            {
                owner.EnterNodeCreateDatasetSchema(node, ctx);
            }
            protected override void ExitNode(TdCreateDatasetSchema node, TContext ctx)
            {
                owner.ExitNodeCreateDatasetSchema(node, ctx);
            }
        }


        /// <summary>
        /// Routes TdCreateErrorTable nodes to the provider. There is no special case inside; every
        /// stage is a direct forward.
        /// </summary>
        class CreateErrorTableDelegate : AstDelegate<TdCreateErrorTable, TContext>
        {
            readonly TdDelegateProvider<TContext> owner;

            public CreateErrorTableDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TdCreateErrorTable node, TContext ctx)
            {
                owner.VisitCreateErrorTable(node, ctx);
            }

            /// <summary>
            /// Forwards before-children for the error-table node. The provider decides what, if
            /// anything, to prepare before the children are handled.
            /// </summary>
            protected override void BeforeChildren(TdCreateErrorTable node, TContext ctx)
            {
                owner.BeforeChildrenCreateErrorTable(node, ctx);
            }

            protected override void AfterChildren(TdCreateErrorTable node, TContext ctx)
            {
                owner.AfterChildrenCreateErrorTable(node, ctx);
            }

            protected override void EnterNode(TdCreateErrorTable node, TContext ctx)
            {
                owner.EnterNodeCreateErrorTable(node, ctx);
            }
            protected override void ExitNode(TdCreateErrorTable node, TContext ctx)
            {
                owner.ExitNodeCreateErrorTable(node, ctx);
            }
        }


        /// <summary>
        /// Bound to TdCreateHashIndex, which is distinct from TdCreateIndex and TdCreateJoinIndex.
        /// Each of the three index wrappers reaches only its own set of provider methods.
        /// </summary>
        class CreateHashIndexDelegate : AstDelegate<TdCreateHashIndex, TContext>
        {
            readonly TdDelegateProvider<TContext> owner;

            public CreateHashIndexDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TdCreateHashIndex node, TContext ctx)
            {
                owner.VisitCreateHashIndex(node, ctx);
            }

            protected override void BeforeChildren(TdCreateHashIndex node, TContext ctx)
            {
                owner.BeforeChildrenCreateHashIndex(node, ctx);
            }

            protected override void AfterChildren(TdCreateHashIndex node, TContext ctx)
            {
                owner.AfterChildrenCreateHashIndex(node, ctx);
            }

            protected override void EnterNode(TdCreateHashIndex node, TContext ctx)
            {
                owner.EnterNodeCreateHashIndex(node, ctx);
            }
            protected override void ExitNode(TdCreateHashIndex node, TContext ctx)
            {
                owner.ExitNodeCreateHashIndex(node, ctx);
            }
        }


        /// <summary>
        /// Wrapper for TdCreateIndex nodes. It does not fall back to the hash or join index
        /// callbacks; only the CreateIndex methods are called.
        /// </summary>
        class CreateIndexDelegate : AstDelegate<TdCreateIndex, TContext>
        {
            readonly TdDelegateProvider<TContext> owner;

            public CreateIndexDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TdCreateIndex node, TContext ctx)
            {
                owner.VisitCreateIndex(node, ctx);
            }

            protected override void BeforeChildren(TdCreateIndex node, TContext ctx)
            {
                owner.BeforeChildrenCreateIndex(node, ctx);
            }

            protected override void AfterChildren(TdCreateIndex node, TContext ctx)
            {
                owner.AfterChildrenCreateIndex(node, ctx);
            }

            protected override void EnterNode(TdCreateIndex node, TContext ctx)
            {
                owner.EnterNodeCreateIndex(node, ctx);
            }
            /// <summary>
            /// Exit for a create-index node goes straight to ExitNodeCreateIndex with the node and
            /// ctx it was given.
            /// </summary>
            protected override void ExitNode(TdCreateIndex node, TContext ctx)
            {
                owner.ExitNodeCreateIndex(node, ctx);
            }
        }


        /// <summary>
        /// Routes TdCreateJoinIndex nodes. Its structure is identical to the other index wrappers;
        /// only the node type and target names differ.
        /// </summary>
        class CreateJoinIndexDelegate : AstDelegate<TdCreateJoinIndex, TContext>
        {
            readonly TdDelegateProvider<TContext> owner;

            public CreateJoinIndexDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TdCreateJoinIndex node, TContext ctx)
            {
                owner.VisitCreateJoinIndex(node, ctx);
            }

            protected override void BeforeChildren(TdCreateJoinIndex node, TContext ctx)
            {
                owner.BeforeChildrenCreateJoinIndex(node, ctx);
            }

            protected override void AfterChildren(TdCreateJoinIndex node, TContext ctx)
            {
                owner.AfterChildrenCreateJoinIndex(node, ctx);
            }

            protected override void EnterNode(TdCreateJoinIndex node, TContext ctx)
            {
                owner.EnterNodeCreateJoinIndex(node, ctx);
            }
            protected override void ExitNode(TdCreateJoinIndex node, TContext ctx)
            {
                owner.ExitNodeCreateJoinIndex(node, ctx);
            }
        }


        /// <summary>
        /// Wrapper for TdCreateMacro nodes. It is separate from CreateMacroStartDelegate, and the
        /// two call different provider methods.
        /// </summary>
        class CreateMacroDelegate : AstDelegate<TdCreateMacro, TContext>
        {
            readonly TdDelegateProvider<TContext> owner;

            public CreateMacroDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TdCreateMacro node, TContext ctx)
            {
                // Forwards Visit for the macro node. Nothing here looks into the macro's parts,
                // which arrive later as their own nodes.
                owner.VisitCreateMacro(node, ctx);
            }

            protected override void BeforeChildren(TdCreateMacro node, TContext ctx)
            {
                owner.BeforeChildrenCreateMacro(node, ctx);
            }

            protected override void AfterChildren(TdCreateMacro node, TContext ctx)
            {
                owner.AfterChildrenCreateMacro(node, ctx);
            }

            protected override void EnterNode(TdCreateMacro node, TContext ctx)
            {
                owner.EnterNodeCreateMacro(node, ctx);
            }
            protected override void ExitNode(TdCreateMacro node, TContext ctx)
            {
                owner.ExitNodeCreateMacro(node, ctx);
            }
        }


        /// <summary>
        /// Bound to TdCreateMacroStart. Its callbacks use the CreateMacroStart method names, not
        /// the CreateMacro ones, so the two node types stay distinct for the provider.
        /// </summary>
        class CreateMacroStartDelegate : AstDelegate<TdCreateMacroStart, TContext>
        {
            readonly TdDelegateProvider<TContext> owner;

            public CreateMacroStartDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TdCreateMacroStart node, TContext ctx)
            {
                owner.VisitCreateMacroStart(node, ctx);
            }

            protected override void BeforeChildren(TdCreateMacroStart node, TContext ctx)
            {
                owner.BeforeChildrenCreateMacroStart(node, ctx);
            }

            protected override void AfterChildren(TdCreateMacroStart node, TContext ctx)
            {
                owner.AfterChildrenCreateMacroStart(node, ctx);
            }

            protected override void EnterNode(TdCreateMacroStart node, TContext ctx)
            {
                owner.EnterNodeCreateMacroStart(node, ctx);
            }
            protected override void ExitNode(TdCreateMacroStart node, TContext ctx)
            {
                owner.ExitNodeCreateMacroStart(node, ctx);
            }
        }


        /// <summary>
        /// Routes TdCreateMap nodes to the provider's CreateMap methods through the same five
        /// overrides.
        /// </summary>
        class CreateMapDelegate : AstDelegate<TdCreateMap, TContext>
        {
            readonly TdDelegateProvider<TContext> owner;

            public CreateMapDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TdCreateMap node, TContext ctx)
            {
                owner.VisitCreateMap(node, ctx);
            }

            protected override void BeforeChildren(TdCreateMap node, TContext ctx)
            {
                owner.BeforeChildrenCreateMap(node, ctx);
            }

            protected override void AfterChildren(TdCreateMap node, TContext ctx)
            {
                // After-children for a map node. The wrapper returns as soon as the provider does
                // and makes no further calls.
                owner.AfterChildrenCreateMap(node, ctx);
            }

            protected override void EnterNode(TdCreateMap node, TContext ctx)
            {
                owner.EnterNodeCreateMap(node, ctx);
            }
            protected override void ExitNode(TdCreateMap node, TContext ctx)
            {
                owner.ExitNodeCreateMap(node, ctx);
            }
        }


        /// <summary>
        /// Wrapper for TdCreateViewAsOf nodes. Each hook is a single forwarding call with the view
        /// node and ctx.
        /// </summary>
        class CreateViewAsOfDelegate : AstDelegate<TdCreateViewAsOf, TContext>
        {
            readonly TdDelegateProvider<TContext> owner;

            public CreateViewAsOfDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TdCreateViewAsOf node, TContext ctx)
            {
                owner.VisitCreateViewAsOf(node, ctx);
            }

            protected override void BeforeChildren(TdCreateViewAsOf node, TContext ctx)
            {
                owner.BeforeChildrenCreateViewAsOf(node, ctx);
            }

            protected override void AfterChildren(TdCreateViewAsOf node, TContext ctx)
            {
                owner.AfterChildrenCreateViewAsOf(node, ctx);
            }

            protected override void EnterNode(TdCreateViewAsOf node, TContext ctx)
            {
                owner.EnterNodeCreateViewAsOf(node, ctx);
            }
            protected override void ExitNode(TdCreateViewAsOf node, TContext ctx)
            {
                owner.ExitNodeCreateViewAsOf(node, ctx);
            }
        }


        /// <summary>
        /// Routes TdCreateZone nodes. Construction needs only the owning provider and the visitor
        /// request, like every sibling.
        /// </summary>
        class CreateZoneDelegate : AstDelegate<TdCreateZone, TContext>
        {
            readonly TdDelegateProvider<TContext> owner;

            public CreateZoneDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TdCreateZone node, TContext ctx)
            {
                owner.VisitCreateZone(node, ctx);
            }

            protected override void BeforeChildren(TdCreateZone node, TContext ctx)
            {
                owner.BeforeChildrenCreateZone(node, ctx);
            }

            protected override void AfterChildren(TdCreateZone node, TContext ctx)
            {
                owner.AfterChildrenCreateZone(node, ctx);
            }

            protected override void EnterNode(TdCreateZone node, TContext ctx)
            {
                // Entering a zone node calls EnterNodeCreateZone once with the same arguments. The
                // wrapper keeps no count of how many zone nodes were entered.
                owner.EnterNodeCreateZone(node, ctx);
            }
            protected override void ExitNode(TdCreateZone node, TContext ctx)
            {
                owner.ExitNodeCreateZone(node, ctx);
            }
        }


        /// <summary>
        /// Bound to TdCursorToClientDestination. It is kept separate from the caller-destination
        /// wrapper so the provider can tell the two node types apart by method name.
        /// </summary>
        class CursorToClientDestinationDelegate : AstDelegate<TdCursorToClientDestination, TContext>
        {
            readonly TdDelegateProvider<TContext> owner;

            public CursorToClientDestinationDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TdCursorToClientDestination node, TContext ctx)
            {
                owner.VisitCursorToClientDestination(node, ctx);
            }

            protected override void BeforeChildren(TdCursorToClientDestination node, TContext ctx)
            {
                owner.BeforeChildrenCursorToClientDestination(node, ctx);
            }

            protected override void AfterChildren(TdCursorToClientDestination node, TContext ctx)
            {
                owner.AfterChildrenCursorToClientDestination(node, ctx);
            }

            protected override void EnterNode(TdCursorToClientDestination node, TContext ctx)
            {
                owner.EnterNodeCursorToClientDestination(node, ctx);
            }
            protected override void ExitNode(TdCursorToClientDestination node, TContext ctx)
            {
                owner.ExitNodeCursorToClientDestination(node, ctx);
            }
        }


        /// <summary>
        /// Wrapper for TdCursorToCallerDestination nodes. Its calls reach only the provider's
        /// CursorToCallerDestination methods, never the client-destination ones.
        /// </summary>
        class CursorToCallerDestinationDelegate : AstDelegate<TdCursorToCallerDestination, TContext>
        {
            readonly TdDelegateProvider<TContext> owner;

            public CursorToCallerDestinationDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TdCursorToCallerDestination node, TContext ctx)
            {
                owner.VisitCursorToCallerDestination(node, ctx);
            }

            protected override void BeforeChildren(TdCursorToCallerDestination node, TContext ctx)
            {
                owner.BeforeChildrenCursorToCallerDestination(node, ctx);
            }

            protected override void AfterChildren(TdCursorToCallerDestination node, TContext ctx)
            {
                owner.AfterChildrenCursorToCallerDestination(node, ctx);
            }

            protected override void EnterNode(TdCursorToCallerDestination node, TContext ctx)
            {
                owner.EnterNodeCursorToCallerDestination(node, ctx);
            }
            /// <summary>
            /// Exit for caller-destination nodes forwards the pair unchanged and ends the wrapper's
            /// involvement with that node.
            /// </summary>
            protected override void ExitNode(TdCursorToCallerDestination node, TContext ctx)
            {
                owner.ExitNodeCursorToCallerDestination(node, ctx);
            }
        }


        partial class CursorWithReturnDelegate : AstDelegate<TdCursorWithReturn, TContext>
        {
            /// <summary>
            /// The receiving provider for cursor-with-return nodes. It is assigned in the
            /// constructor below and read by every hook override of this partial class.
            /// </summary>
            readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Same constructor shape as its siblings: the request goes to the base, and the
            /// provider is kept for the forwarding calls.
            /// </summary>
            public CursorWithReturnDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
            {
                this.owner = owner;
            }


            /// <summary>
            /// Forwards Visit for TdCursorWithReturn nodes to VisitCursorWithReturn with the typed
            /// node and context.
            /// </summary>
            protected override void Visit(TdCursorWithReturn node, TContext ctx)
            {
                owner.VisitCursorWithReturn(node, ctx);
            }

            /// <summary>
            /// Before-children for cursor-with-return nodes is passed straight to the provider,
            /// with no check on the node's contents.
            /// </summary>
            protected override void BeforeChildren(TdCursorWithReturn node, TContext ctx)
            {
                owner.BeforeChildrenCursorWithReturn(node, ctx);
            }

            /// <summary>
            /// After-children is forwarded the same way. The provider's
            /// AfterChildrenCursorWithReturn sees the same node instance as the earlier hooks.
            /// </summary>
            protected override void AfterChildren(TdCursorWithReturn node, TContext ctx)
            {
                owner.AfterChildrenCursorWithReturn(node, ctx);
            }
        }

    }
}
