/*
 * Wraps Spark-specific AST node types in small private adapters that derive from AstDelegate for
 * one node type and the shared TContext. Each adapter keeps the SparkDelegateProvider passed to
 * its constructor and overrides five traversal hooks: Visit, BeforeChildren, AfterChildren,
 * EnterNode and ExitNode. Each override calls the provider's matching per-node method, passing the
 * node and context through unchanged. Apart from that reference the adapters add no state, so
 * per-walk data travels in the TContext argument and the behaviour lives on the provider. For
 * DeleteStatement, Name and ParameterDeclarationValue nodes, the adapter first casts the Spark
 * node to its Sql counterpart.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    /// <summary>
    /// SQL Spark delegate provider.
    /// </summary>
    public abstract partial class SparkDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary> Custom FromInSchema delegate </summary>
        private class FromInSchemaDelegate : AstDelegate<SparkFromInSchema, TContext>
        {
            /// <summary>
            /// Back-reference to the provider whose FromInSchema hooks do the real work. A nested
            /// class has no implicit outer instance, so the provider must be held explicitly. Being
            /// nested also lets these calls reach the provider's non-public members. Readonly, so
            /// it stays fixed for the adapter's lifetime.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider and hands the visitor request to the AstDelegate base unchanged.
            /// No null check is made on owner, so a null provider only shows up later, as a
            /// NullReferenceException on the first hook call.
            /// </summary>
            public FromInSchemaDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            /// <summary>
            /// The base type is generic over SparkFromInSchema, so the node arrives already typed
            /// and is passed on with no cast. ctx is forwarded as is, which lets state recorded by
            /// one hook be seen by later hooks on the same walk.
            /// </summary>
            protected override void Visit(SparkFromInSchema node, TContext ctx)
            { owner.VisitFromInSchema(node, ctx); }

            /// <summary>
            /// BeforeChildren and AfterChildren each call only their own provider counterpart.
            /// Whatever order the base class drives them in is therefore exactly the order the
            /// provider sees.
            /// </summary>
            protected override void BeforeChildren(SparkFromInSchema node, TContext ctx)
            { owner.BeforeChildrenFromInSchema(node, ctx); }

            protected override void AfterChildren(SparkFromInSchema node, TContext ctx)
            { owner.AfterChildrenFromInSchema(node, ctx); }

            /// <summary>
            /// EnterNode and ExitNode also forward one-to-one, with no logic between calls. Any
            /// pairing or balancing between entering and exiting a node must be kept by the
            /// provider or carried in the context.
            /// </summary>
            protected override void EnterNode(SparkFromInSchema node, TContext ctx)
            { owner.EnterNodeFromInSchema(node, ctx); }

            protected override void ExitNode(SparkFromInSchema node, TContext ctx)
            { owner.ExitNodeFromInSchema(node, ctx); }
        }

        /// <summary> Custom LikeSqlNameOrRegex delegate </summary>
        private class LikeSqlNameOrRegexDelegate : AstDelegate<SparkLikeSqlNameOrRegex, TContext>
        {
            /// <summary>
            /// The provider reference is the only field this adapter adds. One adapter instance
            /// therefore holds nothing tied to a particular node or walk.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes straight to the base constructor; this adapter neither inspects nor
            /// alters it.
            /// </summary>
            public LikeSqlNameOrRegexDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            /// <summary>
            /// The signature admits only SparkLikeSqlNameOrRegex nodes and their subtypes, so this
            /// adapter's hooks never see unrelated node types.
            /// </summary>
            protected override void Visit(SparkLikeSqlNameOrRegex node, TContext ctx)
            { owner.VisitLikeSqlNameOrRegex(node, ctx); }

            protected override void BeforeChildren(SparkLikeSqlNameOrRegex node, TContext ctx)
            { owner.BeforeChildrenLikeSqlNameOrRegex(node, ctx); }

            protected override void AfterChildren(SparkLikeSqlNameOrRegex node, TContext ctx)
            { owner.AfterChildrenLikeSqlNameOrRegex(node, ctx); }

            protected override void EnterNode(SparkLikeSqlNameOrRegex node, TContext ctx)
            { owner.EnterNodeLikeSqlNameOrRegex(node, ctx); }

            protected override void ExitNode(SparkLikeSqlNameOrRegex node, TContext ctx)
            { owner.ExitNodeLikeSqlNameOrRegex(node, ctx); }
        }

        /// <summary> Custom ShowFunctions delegate </summary>
        private class ShowFunctionsDelegate : AstDelegate<SparkShowFunctions, TContext>
        {
            /// <summary>
            /// Same back-reference role as in the other adapters: it is set once by the constructor
            /// and used by every hook below.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner;

            public ShowFunctionsDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Each hook maps to the provider method whose name joins the hook name with
            /// ShowFunctions. Renaming a provider hook means updating the matching line here.
            /// </summary>
            protected override void Visit(SparkShowFunctions node, TContext ctx)
            { owner.VisitShowFunctions(node, ctx); }

            protected override void BeforeChildren(SparkShowFunctions node, TContext ctx)
            { owner.BeforeChildrenShowFunctions(node, ctx); }

            /// <summary>
            /// AfterChildren forwards to the provider's AfterChildren hook, not to ExitNode.
            /// Swapping the two pairs here would silently change when the provider's code runs.
            /// </summary>
            protected override void AfterChildren(SparkShowFunctions node, TContext ctx)
            { owner.AfterChildrenShowFunctions(node, ctx); }

            protected override void EnterNode(SparkShowFunctions node, TContext ctx)
            { owner.EnterNodeShowFunctions(node, ctx); }

            protected override void ExitNode(SparkShowFunctions node, TContext ctx)
            { owner.ExitNodeShowFunctions(node, ctx); }
        }

        /// <summary> Custom ShowTablesViews delegate </summary>
        private class ShowTablesViewsDelegate : AstDelegate<SparkShowTablesViews, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Takes the provider and the request. Only the provider is kept by this class; the
            /// request is handed on to the base.
            /// </summary>
            public ShowTablesViewsDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Returns nothing. Any result of visiting a SparkShowTablesViews node has to be
            /// recorded through ctx or by the provider itself.
            /// </summary>
            protected override void Visit(SparkShowTablesViews node, TContext ctx)
            { owner.VisitShowTablesViews(node, ctx); }

            protected override void BeforeChildren(SparkShowTablesViews node, TContext ctx)
            { owner.BeforeChildrenShowTablesViews(node, ctx); }

            protected override void AfterChildren(SparkShowTablesViews node, TContext ctx)
            { owner.AfterChildrenShowTablesViews(node, ctx); }

            protected override void EnterNode(SparkShowTablesViews node, TContext ctx)
            { owner.EnterNodeShowTablesViews(node, ctx); }

            /// <summary>
            /// ExitNode is the last of the five forwards. It adds no cleanup of its own, so any
            /// teardown for this node type belongs in ExitNodeShowTablesViews.
            /// </summary>
            protected override void ExitNode(SparkShowTablesViews node, TContext ctx)
            { owner.ExitNodeShowTablesViews(node, ctx); }
        }

        /// <summary> Custom ConcatStat delegate </summary>
        private class ConcatStatDelegate : AstDelegate<SparkConcatStat, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Identical in shape to the other constructors in this class; the provider given here
            /// is the one all ConcatStat hooks call back into.
            /// </summary>
            public ConcatStatDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Passes the typed SparkConcatStat node and the unchanged context to VisitConcatStat.
            /// </summary>
            protected override void Visit(SparkConcatStat node, TContext ctx)
            { owner.VisitConcatStat(node, ctx); }

            protected override void BeforeChildren(SparkConcatStat node, TContext ctx)
            { owner.BeforeChildrenConcatStat(node, ctx); }

            protected override void AfterChildren(SparkConcatStat node, TContext ctx)
            { owner.AfterChildrenConcatStat(node, ctx); }

            protected override void EnterNode(SparkConcatStat node, TContext ctx)
            { owner.EnterNodeConcatStat(node, ctx); }

            /// <summary>
            /// Like every hook here, this only forwards. Changing how ConcatStat nodes are
            /// processed means changing the provider's ConcatStat methods, not this adapter.
            /// </summary>
            protected override void ExitNode(SparkConcatStat node, TContext ctx)
            { owner.ExitNodeConcatStat(node, ctx); }
        }

        /// <summary>Custom DatabaseProperties delegate</summary>
        private class DatabasePropertiesDelegate
            : AstDelegate<SparkDatabaseProperties, TContext>
        {
            /// <summary>
            /// Provider whose DatabaseProperties hooks receive the forwarded calls.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Only the line layout of the parameters differs from the adapters above; the
            /// behaviour is the same: store the owner and pass the request to the base.
            /// </summary>
            public DatabasePropertiesDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request
            )
            : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Forwards the typed node with no cast, unlike the DeleteStatement, Name and
            /// ParameterDeclarationValue adapters.
            /// </summary>
            protected override void Visit(SparkDatabaseProperties node, TContext ctx)
            { owner.VisitDatabaseProperties(node, ctx); }
            protected override void BeforeChildren(SparkDatabaseProperties node, TContext ctx)
            { owner.BeforeChildrenDatabaseProperties(node, ctx); }
            protected override void AfterChildren(SparkDatabaseProperties node, TContext ctx)
            { owner.AfterChildrenDatabaseProperties(node, ctx); }
            protected override void EnterNode(SparkDatabaseProperties node, TContext ctx)
            { owner.EnterNodeDatabaseProperties(node, ctx); }
            /// <summary>
            /// Closes the DatabaseProperties forwarding set; all five hooks go to methods with the
            /// DatabaseProperties suffix.
            /// </summary>
            protected override void ExitNode(SparkDatabaseProperties node, TContext ctx)
            { owner.ExitNodeDatabaseProperties(node, ctx); }
        }

        /// <summary>Custom DeleteStatement delegate</summary>
        private class DeleteStatementDelegate
            : AstDelegate<SparkDeleteStatement, TContext>
        {
            /// <summary>
            /// Provider whose DeleteStatement hooks are reached through the casts below.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider and passes the request to the base. Nothing here depends on the
            /// cast applied in the hooks.
            /// </summary>
            public DeleteStatementDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request
            )
            : base(request)
            { this.owner = owner; }

            /// <summary>
            /// The node is cast to SqlDeleteStatement before forwarding. This fixes the argument
            /// type, so the call binds to the provider's VisitDeleteStatement taking the general
            /// SQL delete type. Spark delete nodes then go through the same method as SQL delete
            /// statements typed that way.
            /// </summary>
            protected override void Visit(SparkDeleteStatement node, TContext ctx)
            { owner.VisitDeleteStatement((SqlDeleteStatement)node, ctx); }
            /// <summary>
            /// Every hook in this adapter applies the same cast. Enter, Before, Visit, After and
            /// Exit for a Spark delete node therefore all reach the SqlDeleteStatement-typed
            /// provider methods.
            /// </summary>
            protected override void BeforeChildren(SparkDeleteStatement node, TContext ctx)
            { owner.BeforeChildrenDeleteStatement((SqlDeleteStatement)node, ctx); }
            protected override void AfterChildren(SparkDeleteStatement node, TContext ctx)
            { owner.AfterChildrenDeleteStatement((SqlDeleteStatement)node, ctx); }
            protected override void EnterNode(SparkDeleteStatement node, TContext ctx)
            { owner.EnterNodeDeleteStatement((SqlDeleteStatement)node, ctx); }
            /// <summary>
            /// If the cast is ever removed from one hook and not the others, that hook's call may
            /// bind to a different method than the rest. Keep all five in step.
            /// </summary>
            protected override void ExitNode(SparkDeleteStatement node, TContext ctx)
            { owner.ExitNodeDeleteStatement((SqlDeleteStatement)node, ctx); }
        }

        /// <summary>Custom LateralView delegate</summary>
        private class LateralViewDelegate
            : AstDelegate<SparkLateralView, TContext>
        {
            /// <summary>
            /// Provider whose LateralView hooks receive the forwarded calls.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner;

            public LateralViewDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request
            )
            : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Passes the SparkLateralView node unchanged; the provider decides what a lateral view
            /// contributes to the walk.
            /// </summary>
            protected override void Visit(SparkLateralView node, TContext ctx)
            { owner.VisitLateralView(node, ctx); }
            protected override void BeforeChildren(SparkLateralView node, TContext ctx)
            { owner.BeforeChildrenLateralView(node, ctx); }
            protected override void AfterChildren(SparkLateralView node, TContext ctx)
            { owner.AfterChildrenLateralView(node, ctx); }
            protected override void EnterNode(SparkLateralView node, TContext ctx)
            { owner.EnterNodeLateralView(node, ctx); }
            /// <summary>
            /// The exit forward, after which this adapter does nothing further for the node.
            /// </summary>
            protected override void ExitNode(SparkLateralView node, TContext ctx)
            { owner.ExitNodeLateralView(node, ctx); }
        }

        /// <summary>Custom LocalVariableSet delegate</summary>
        private class LocalVariableSetDelegate
            : AstDelegate<SparkLocalVariableSet, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider; the request is given to the AstDelegate base before the body
            /// runs, as with every constructor here.
            /// </summary>
            public LocalVariableSetDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request
            )
            : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Forwards SparkLocalVariableSet nodes to VisitLocalVariableSet with the context
            /// untouched.
            /// </summary>
            protected override void Visit(SparkLocalVariableSet node, TContext ctx)
            { owner.VisitLocalVariableSet(node, ctx); }
            protected override void BeforeChildren(SparkLocalVariableSet node, TContext ctx)
            { owner.BeforeChildrenLocalVariableSet(node, ctx); }
            protected override void AfterChildren(SparkLocalVariableSet node, TContext ctx)
            { owner.AfterChildrenLocalVariableSet(node, ctx); }
            protected override void EnterNode(SparkLocalVariableSet node, TContext ctx)
            { owner.EnterNodeLocalVariableSet(node, ctx); }
            /// <summary>
            /// Ends the LocalVariableSet forwarding set; as elsewhere, there is no extra handling
            /// around the provider call.
            /// </summary>
            protected override void ExitNode(SparkLocalVariableSet node, TContext ctx)
            { owner.ExitNodeLocalVariableSet(node, ctx); }
        }

        /// <summary>Custom LocalVariableSetParen delegate</summary>
        private class LocalVariableSetParenDelegate
            : AstDelegate<SparkLocalVariableSetParen, TContext>
        {
            /// <summary>
            /// Provider reference for the Paren form, kept separately from the one in
            /// LocalVariableSetDelegate.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner;

            public LocalVariableSetParenDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request
            )
            : base(request)
            { this.owner = owner; }

            /// <summary>
            /// This adapter is separate from LocalVariableSetDelegate because the node types
            /// differ. Each form reaches its own set of provider hooks, so the provider can handle
            /// the two forms separately.
            /// </summary>
            protected override void Visit(SparkLocalVariableSetParen node, TContext ctx)
            { owner.VisitLocalVariableSetParen(node, ctx); }
            protected override void BeforeChildren(SparkLocalVariableSetParen node, TContext ctx)
            { owner.BeforeChildrenLocalVariableSetParen(node, ctx); }
            protected override void AfterChildren(SparkLocalVariableSetParen node, TContext ctx)
            { owner.AfterChildrenLocalVariableSetParen(node, ctx); }
            protected override void EnterNode(SparkLocalVariableSetParen node, TContext ctx)
            { owner.EnterNodeLocalVariableSetParen(node, ctx); }
            protected override void ExitNode(SparkLocalVariableSetParen node, TContext ctx)
            { owner.ExitNodeLocalVariableSetParen(node, ctx); }
        }

        /// <summary>Custom MaskClause delegate</summary>
        private class MaskClauseDelegate
            : AstDelegate<SparkMaskClause, TContext>
        {
            /// <summary>
            /// Provider whose MaskClause hooks receive the forwarded calls.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner;

            public MaskClauseDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request
            )
            : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Typed SparkMaskClause node in, same node out to VisitMaskClause; no conversion is
            /// needed.
            /// </summary>
            protected override void Visit(SparkMaskClause node, TContext ctx)
            { owner.VisitMaskClause(node, ctx); }
            protected override void BeforeChildren(SparkMaskClause node, TContext ctx)
            { owner.BeforeChildrenMaskClause(node, ctx); }
            protected override void AfterChildren(SparkMaskClause node, TContext ctx)
            { owner.AfterChildrenMaskClause(node, ctx); }
            protected override void EnterNode(SparkMaskClause node, TContext ctx)
            { owner.EnterNodeMaskClause(node, ctx); }
            /// <summary>
            /// Last MaskClause forward; the adapter keeps no record that the node was visited.
            /// </summary>
            protected override void ExitNode(SparkMaskClause node, TContext ctx)
            { owner.ExitNodeMaskClause(node, ctx); }
        }

        /// <summary>Custom Name delegate</summary>
        private class NameDelegate
            : AstDelegate<SparkName, TContext>
        {
            /// <summary>
            /// Provider whose Name hooks are reached through the SqlName casts below.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner;

            public NameDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request
            )
            : base(request)
            { this.owner = owner; }

            /// <summary>
            /// The SparkName is cast to SqlName, so the provider's Name hooks receive it typed as
            /// the general SQL name. As with DeleteStatement, all five hooks here cast the same
            /// way.
            /// </summary>
            protected override void Visit(SparkName node, TContext ctx)
            { owner.VisitName((SqlName)node, ctx); }
            protected override void BeforeChildren(SparkName node, TContext ctx)
            { owner.BeforeChildrenName((SqlName)node, ctx); }
            protected override void AfterChildren(SparkName node, TContext ctx)
            { owner.AfterChildrenName((SqlName)node, ctx); }
            protected override void EnterNode(SparkName node, TContext ctx)
            { owner.EnterNodeName((SqlName)node, ctx); }
            /// <summary>
            /// ExitNodeName also gets the SqlName-typed node. Code there that needs Spark-only
            /// members has to test the runtime type itself.
            /// </summary>
            protected override void ExitNode(SparkName node, TContext ctx)
            { owner.ExitNodeName((SqlName)node, ctx); }
        }

        /// <summary>Custom Optimize delegate</summary>
        private class OptimizeDelegate
            : AstDelegate<SparkOptimize, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Takes the provider whose Optimize hooks this adapter calls.
            /// </summary>
            public OptimizeDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request
            )
            : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Forwards SparkOptimize nodes to VisitOptimize; the child clauses of the node, if
            /// any, are visited through their own adapters, not here.
            /// </summary>
            protected override void Visit(SparkOptimize node, TContext ctx)
            { owner.VisitOptimize(node, ctx); }
            protected override void BeforeChildren(SparkOptimize node, TContext ctx)
            { owner.BeforeChildrenOptimize(node, ctx); }
            protected override void AfterChildren(SparkOptimize node, TContext ctx)
            { owner.AfterChildrenOptimize(node, ctx); }
            protected override void EnterNode(SparkOptimize node, TContext ctx)
            { owner.EnterNodeOptimize(node, ctx); }
            protected override void ExitNode(SparkOptimize node, TContext ctx)
            { owner.ExitNodeOptimize(node, ctx); }
        }

        /// <summary>Custom Options delegate</summary>
        private class OptionsDelegate
            : AstDelegate<SparkOptions, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider and passes the request on; same contract as the other
            /// constructors.
            /// </summary>
            public OptionsDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request
            )
            : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Hands SparkOptions nodes to VisitOptions with the shared context.
            /// </summary>
            protected override void Visit(SparkOptions node, TContext ctx)
            { owner.VisitOptions(node, ctx); }
            protected override void BeforeChildren(SparkOptions node, TContext ctx)
            { owner.BeforeChildrenOptions(node, ctx); }
            protected override void AfterChildren(SparkOptions node, TContext ctx)
            { owner.AfterChildrenOptions(node, ctx); }
            protected override void EnterNode(SparkOptions node, TContext ctx)
            { owner.EnterNodeOptions(node, ctx); }
            /// <summary>
            /// Exit forward for Options; any state pushed on entry must be popped by the provider,
            /// since nothing here does it.
            /// </summary>
            protected override void ExitNode(SparkOptions node, TContext ctx)
            { owner.ExitNodeOptions(node, ctx); }
        }

        /// <summary>Custom ParameterDeclarationValue delegate</summary>
        private class ParameterDeclarationValueDelegate
            : AstDelegate<SparkParameterDeclarationValue, TContext>
        {
            /// <summary>
            /// Provider whose ParameterDeclarationValue hooks receive the cast node.
            /// </summary>
            private readonly SparkDelegateProvider<TContext> owner;

            public ParameterDeclarationValueDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request
            )
            : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Casts to SqlParameterDeclarationValue before forwarding. The provider therefore
            /// handles this Spark node through the same typed hooks as the general SQL parameter
            /// declaration value.
            /// </summary>
            protected override void Visit(SparkParameterDeclarationValue node, TContext ctx)
            { owner.VisitParameterDeclarationValue((SqlParameterDeclarationValue)node, ctx); }
            protected override void BeforeChildren(SparkParameterDeclarationValue node, TContext ctx)
            { owner.BeforeChildrenParameterDeclarationValue((SqlParameterDeclarationValue)node, ctx); }
            protected override void AfterChildren(SparkParameterDeclarationValue node, TContext ctx)
            { owner.AfterChildrenParameterDeclarationValue((SqlParameterDeclarationValue)node, ctx); }
            protected override void EnterNode(SparkParameterDeclarationValue node, TContext ctx)
            { owner.EnterNodeParameterDeclarationValue((SqlParameterDeclarationValue)node, ctx); }
            /// <summary>
            /// Matches the cast in the other four hooks, so the whole enter-to-exit sequence for
            /// this node uses the SQL-typed provider methods.
            /// </summary>
            protected override void ExitNode(SparkParameterDeclarationValue node, TContext ctx)
            { owner.ExitNodeParameterDeclarationValue((SqlParameterDeclarationValue)node, ctx); }
        }

        /// <summary>Custom PartitionLocation delegate</summary>
        private class PartitionLocationDelegate
            : AstDelegate<SparkPartitionLocation, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the provider for the PartitionLocation forwards; the request goes to the base
            /// unchanged.
            /// </summary>
            public PartitionLocationDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request
            )
            : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Typed SparkPartitionLocation node passed straight to VisitPartitionLocation.
            /// </summary>
            protected override void Visit(SparkPartitionLocation node, TContext ctx)
            { owner.VisitPartitionLocation(node, ctx); }
            protected override void BeforeChildren(SparkPartitionLocation node, TContext ctx)
            { owner.BeforeChildrenPartitionLocation(node, ctx); }
            protected override void AfterChildren(SparkPartitionLocation node, TContext ctx)
            { owner.AfterChildrenPartitionLocation(node, ctx); }
            protected override void EnterNode(SparkPartitionLocation node, TContext ctx)
            { owner.EnterNodePartitionLocation(node, ctx); }
            protected override void ExitNode(SparkPartitionLocation node, TContext ctx)
            { owner.ExitNodePartitionLocation(node, ctx); }
        }

        /// <summary>Custom PositionIdentifierAfter delegate</summary>
        private class PositionIdentifierAfterDelegate
            : AstDelegate<SparkPositionIdentifierAfter, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public PositionIdentifierAfterDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request
            )
            : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Forwards to VisitPositionIdentifierAfter; After and First nodes have distinct
            /// adapters, so each reaches its own provider hooks.
            /// </summary>
            protected override void Visit(SparkPositionIdentifierAfter node, TContext ctx)
            { owner.VisitPositionIdentifierAfter(node, ctx); }
            protected override void BeforeChildren(SparkPositionIdentifierAfter node, TContext ctx)
            { owner.BeforeChildrenPositionIdentifierAfter(node, ctx); }
            protected override void AfterChildren(SparkPositionIdentifierAfter node, TContext ctx)
            { owner.AfterChildrenPositionIdentifierAfter(node, ctx); }
            protected override void EnterNode(SparkPositionIdentifierAfter node, TContext ctx)
            { owner.EnterNodePositionIdentifierAfter(node, ctx); }
            /// <summary>
            /// Exit forward for the After form.
            /// </summary>
            protected override void ExitNode(SparkPositionIdentifierAfter node, TContext ctx)
            { owner.ExitNodePositionIdentifierAfter(node, ctx); }
        }

        /// <summary>Custom PositionIdentifierFirst delegate</summary>
        private class PositionIdentifierFirstDelegate
            : AstDelegate<SparkPositionIdentifierFirst, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public PositionIdentifierFirstDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request
            )
            : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Counterpart of PositionIdentifierAfterDelegate for the First form. A change meant
            /// for both forms must be made in both sets of provider hooks.
            /// </summary>
            protected override void Visit(SparkPositionIdentifierFirst node, TContext ctx)
            { owner.VisitPositionIdentifierFirst(node, ctx); }
            protected override void BeforeChildren(SparkPositionIdentifierFirst node, TContext ctx)
            { owner.BeforeChildrenPositionIdentifierFirst(node, ctx); }
            protected override void AfterChildren(SparkPositionIdentifierFirst node, TContext ctx)
            { owner.AfterChildrenPositionIdentifierFirst(node, ctx); }
            protected override void EnterNode(SparkPositionIdentifierFirst node, TContext ctx)
            { owner.EnterNodePositionIdentifierFirst(node, ctx); }
            protected override void ExitNode(SparkPositionIdentifierFirst node, TContext ctx)
            { owner.ExitNodePositionIdentifierFirst(node, ctx); }
        }

        /// <summary>Custom QueryParameter delegate</summary>
        private class QueryParameterDelegate
            : AstDelegate<SparkQueryParameter, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider for the QueryParameter forwards.
            /// </summary>
            public QueryParameterDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request
            )
            : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Forwards SparkQueryParameter nodes to VisitQueryParameter without a cast, unlike the
            /// ParameterDeclarationValue adapter.
            /// </summary>
            protected override void Visit(SparkQueryParameter node, TContext ctx)
            { owner.VisitQueryParameter(node, ctx); }
            protected override void BeforeChildren(SparkQueryParameter node, TContext ctx)
            { owner.BeforeChildrenQueryParameter(node, ctx); }
            protected override void AfterChildren(SparkQueryParameter node, TContext ctx)
            { owner.AfterChildrenQueryParameter(node, ctx); }
            protected override void EnterNode(SparkQueryParameter node, TContext ctx)
            { owner.EnterNodeQueryParameter(node, ctx); }
            protected override void ExitNode(SparkQueryParameter node, TContext ctx)
            { owner.ExitNodeQueryParameter(node, ctx); }
        }

        /// <summary>Custom Refresh delegate</summary>
        private class RefreshDelegate
            : AstDelegate<SparkRefresh, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public RefreshDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request
            )
            : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Hands SparkRefresh nodes and the shared context to VisitRefresh.
            /// </summary>
            protected override void Visit(SparkRefresh node, TContext ctx)
            { owner.VisitRefresh(node, ctx); }
            protected override void BeforeChildren(SparkRefresh node, TContext ctx)
            { owner.BeforeChildrenRefresh(node, ctx); }
            protected override void AfterChildren(SparkRefresh node, TContext ctx)
            { owner.AfterChildrenRefresh(node, ctx); }
            protected override void EnterNode(SparkRefresh node, TContext ctx)
            { owner.EnterNodeRefresh(node, ctx); }
            /// <summary>
            /// Last Refresh forward; no extra work follows the provider call.
            /// </summary>
            protected override void ExitNode(SparkRefresh node, TContext ctx)
            { owner.ExitNodeRefresh(node, ctx); }
        }

        /// <summary>Custom RowFilter delegate</summary>
        private class RowFilterDelegate
            : AstDelegate<SparkRowFilter, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public RowFilterDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request
            )
            : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Forwards SparkRowFilter nodes to the provider's RowFilter hooks.
            /// </summary>
            protected override void Visit(SparkRowFilter node, TContext ctx)
            { owner.VisitRowFilter(node, ctx); }
            protected override void BeforeChildren(SparkRowFilter node, TContext ctx)
            { owner.BeforeChildrenRowFilter(node, ctx); }
            protected override void AfterChildren(SparkRowFilter node, TContext ctx)
            { owner.AfterChildrenRowFilter(node, ctx); }
            protected override void EnterNode(SparkRowFilter node, TContext ctx)
            { owner.EnterNodeRowFilter(node, ctx); }
            protected override void ExitNode(SparkRowFilter node, TContext ctx)
            { owner.ExitNodeRowFilter(node, ctx); }
        }

        /// <summary>Custom RowFilterStatement delegate</summary>
        private class RowFilterStatementDelegate
            : AstDelegate<SparkRowFilterStatement, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public RowFilterStatementDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request
            )
            : base(request)
            { this.owner = owner; }

            /// <summary>
            /// RowFilter and RowFilterStatement have separate adapters and separate provider hooks.
            /// Behaviour meant for both node types has to be added in both places.
            /// </summary>
            protected override void Visit(SparkRowFilterStatement node, TContext ctx)
            { owner.VisitRowFilterStatement(node, ctx); }
            protected override void BeforeChildren(SparkRowFilterStatement node, TContext ctx)
            { owner.BeforeChildrenRowFilterStatement(node, ctx); }
            protected override void AfterChildren(SparkRowFilterStatement node, TContext ctx)
            { owner.AfterChildrenRowFilterStatement(node, ctx); }
            protected override void EnterNode(SparkRowFilterStatement node, TContext ctx)
            { owner.EnterNodeRowFilterStatement(node, ctx); }
            protected override void ExitNode(SparkRowFilterStatement node, TContext ctx)
            { owner.ExitNodeRowFilterStatement(node, ctx); }
        }

        /// <summary>Custom SetStatement delegate</summary>
        private class SetStatementDelegate
            : AstDelegate<SparkSetStatement, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public SetStatementDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request
            )
            : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Forwards SparkSetStatement nodes to VisitSetStatement; these hooks are distinct from
            /// the Statement hooks used by StatementDelegate.
            /// </summary>
            protected override void Visit(SparkSetStatement node, TContext ctx)
            { owner.VisitSetStatement(node, ctx); }
            protected override void BeforeChildren(SparkSetStatement node, TContext ctx)
            { owner.BeforeChildrenSetStatement(node, ctx); }
            protected override void AfterChildren(SparkSetStatement node, TContext ctx)
            { owner.AfterChildrenSetStatement(node, ctx); }
            protected override void EnterNode(SparkSetStatement node, TContext ctx)
            { owner.EnterNodeSetStatement(node, ctx); }
            protected override void ExitNode(SparkSetStatement node, TContext ctx)
            { owner.ExitNodeSetStatement(node, ctx); }
        }

        /// <summary>Custom Statement delegate</summary>
        private class StatementDelegate
            : AstDelegate<SparkStatement, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public StatementDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request
            )
            : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Forwards SparkStatement nodes to the provider's Statement hooks. This adapter shares
            /// no code with SetStatementDelegate or the other statement adapters.
            /// </summary>
            protected override void Visit(SparkStatement node, TContext ctx)
            { owner.VisitStatement(node, ctx); }
            protected override void BeforeChildren(SparkStatement node, TContext ctx)
            { owner.BeforeChildrenStatement(node, ctx); }
            protected override void AfterChildren(SparkStatement node, TContext ctx)
            { owner.AfterChildrenStatement(node, ctx); }
            protected override void EnterNode(SparkStatement node, TContext ctx)
            { owner.EnterNodeStatement(node, ctx); }
            protected override void ExitNode(SparkStatement node, TContext ctx)
            { owner.ExitNodeStatement(node, ctx); }
        }

        /// <summary>Custom Using delegate</summary>
        private class UsingDelegate
            : AstDelegate<SparkUsing, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public UsingDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request
            )
            : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Hands SparkUsing nodes to VisitUsing; UsingColumns nodes go through their own
            /// adapter below.
            /// </summary>
            protected override void Visit(SparkUsing node, TContext ctx)
            { owner.VisitUsing(node, ctx); }
            protected override void BeforeChildren(SparkUsing node, TContext ctx)
            { owner.BeforeChildrenUsing(node, ctx); }
            protected override void AfterChildren(SparkUsing node, TContext ctx)
            { owner.AfterChildrenUsing(node, ctx); }
            protected override void EnterNode(SparkUsing node, TContext ctx)
            { owner.EnterNodeUsing(node, ctx); }
            protected override void ExitNode(SparkUsing node, TContext ctx)
            { owner.ExitNodeUsing(node, ctx); }
        }

        /// <summary>Custom UsingColumns delegate</summary>
        private class UsingColumnsDelegate
            : AstDelegate<SparkUsingColumns, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            public UsingColumnsDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request
            )
            : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Forwards SparkUsingColumns nodes to VisitUsingColumns, separately from the Using
            /// hooks.
            /// </summary>
            protected override void Visit(SparkUsingColumns node, TContext ctx)
            { owner.VisitUsingColumns(node, ctx); }
            protected override void BeforeChildren(SparkUsingColumns node, TContext ctx)
            { owner.BeforeChildrenUsingColumns(node, ctx); }
            protected override void AfterChildren(SparkUsingColumns node, TContext ctx)
            { owner.AfterChildrenUsingColumns(node, ctx); }
            protected override void EnterNode(SparkUsingColumns node, TContext ctx)
            { owner.EnterNodeUsingColumns(node, ctx); }
            protected override void ExitNode(SparkUsingColumns node, TContext ctx)
            { owner.ExitNodeUsingColumns(node, ctx); }
        }

        /// <summary>Custom ZOrderClause delegate</summary>
        private class ZOrderClauseDelegate
            : AstDelegate<SparkZOrderClause, TContext>
        {
            private readonly SparkDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider for the ZOrderClause forwards and passes the request to the
            /// base, like every adapter in this class.
            /// </summary>
            public ZOrderClauseDelegate(
                SparkDelegateProvider<TContext> owner,
                VisitorRequest request
            )
            : base(request)
            { this.owner = owner; }

            /// <summary>
            /// Passes the typed SparkZOrderClause node and context to VisitZOrderClause.
            /// </summary>
            protected override void Visit(SparkZOrderClause node, TContext ctx)
            { owner.VisitZOrderClause(node, ctx); }
            protected override void BeforeChildren(SparkZOrderClause node, TContext ctx)
            { owner.BeforeChildrenZOrderClause(node, ctx); }
            protected override void AfterChildren(SparkZOrderClause node, TContext ctx)
            { owner.AfterChildrenZOrderClause(node, ctx); }
            protected override void EnterNode(SparkZOrderClause node, TContext ctx)
            { owner.EnterNodeZOrderClause(node, ctx); }
            /// <summary>
            /// Final forward of the last adapter; as throughout, the provider method carries all
            /// the behaviour for this node type.
            /// </summary>
            protected override void ExitNode(SparkZOrderClause node, TContext ctx)
            { owner.ExitNodeZOrderClause(node, ctx); }
        }

    }
}
