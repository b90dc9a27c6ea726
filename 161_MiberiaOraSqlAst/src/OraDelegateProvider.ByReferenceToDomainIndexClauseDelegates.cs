/*
 * Routes tree-walk hooks for a run of Ora syntax-tree node types, from ByDefault to
 * DomainIndexClause, back to one OraDelegateProvider instance. Each private nested delegate
 * derives from AstDelegate<TNode, TContext> with TNode fixed to one node class, so its overrides
 * receive that class already typed. Every override makes a single call to the provider method
 * named by the hook followed by the node name. It hands over the node and context unchanged and
 * does nothing before or after that call. Most delegates take their provider and a VisitorRequest
 * on construction and pass the request to the AstDelegate base, so behaviour for a node kind lives
 * in the provider's matching methods rather than in the delegate.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System.Diagnostics.CodeAnalysis;

    [DelegateProviderBase.DelegateProviderRoot(1, 1328)]
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        private partial class ByDefaultDelegate : AstDelegate<OraByDefault, TContext>
        {
            /// <summary>
            /// Makes one call, to owner.AfterChildrenByDefault, with the node and context it was
            /// given. Nothing runs here before or after that call, so the owner method alone
            /// decides what this hook does for OraByDefault nodes.
            /// </summary>
            protected override void AfterChildren(OraByDefault node, TContext ctx)
            {
                this.owner.AfterChildrenByDefault(node, ctx);
            }

            /// <summary>
            /// Same pattern for the enter hook: an OraByDefault node reaching EnterNode ends up in
            /// owner.EnterNodeByDefault and nowhere else.
            /// </summary>
            protected override void EnterNode(OraByDefault node, TContext ctx)
            {
                this.owner.EnterNodeByDefault(node, ctx);
            }

            /// <summary>
            /// The exit hook forwards to owner.ExitNodeByDefault. Any exception from that method
            /// passes straight out, because nothing here catches it.
            /// </summary>
            protected override void ExitNode(OraByDefault node, TContext ctx)
            {
                this.owner.ExitNodeByDefault(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraByReference nodes. Fixing TNode to OraByReference means each override below
        /// receives that type directly, so the forwarding needs no cast. Each of its five hooks
        /// maps to the owner method named by the hook followed by ByReference.
        /// </summary>
        private class ByReferenceDelegate : AstDelegate<OraByReference, TContext>
        {
            /// <summary>
            /// Readonly and set only in the constructor, so every hook of one instance reaches the
            /// same provider. A null owner is stored as is, and each hook then throws
            /// NullReferenceException when called.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is handed to the AstDelegate base constructor, which runs before owner
            /// is assigned. The delegate itself keeps only the provider reference.
            /// </summary>
            public ByReferenceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// ctx travels by value. When TContext is a value type, the owner gets a copy, and
            /// changes it makes are not seen by the caller of Visit; a reference-type context is
            /// shared instead.
            /// </summary>
            protected override void Visit(OraByReference node, TContext ctx)
            {
                this.owner.VisitByReference(node, ctx);
            }

            /// <summary>
            /// Returns nothing, so a hook can pass results on only through side effects, such as
            /// changes to ctx or to the owner's own state.
            /// </summary>
            protected override void BeforeChildren(OraByReference node, TContext ctx)
            {
                this.owner.BeforeChildrenByReference(node, ctx);
            }

            protected override void AfterChildren(OraByReference node, TContext ctx)
            {
                this.owner.AfterChildrenByReference(node, ctx);
            }

            /// <summary>
            /// Worked case: calling EnterNode(n, c) on this delegate leads to exactly one call,
            /// owner.EnterNodeByReference(n, c), with both arguments untouched.
            /// </summary>
            protected override void EnterNode(OraByReference node, TContext ctx)
            {
                this.owner.EnterNodeByReference(node, ctx);
            }

            protected override void ExitNode(OraByReference node, TContext ctx)
            {
                this.owner.ExitNodeByReference(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraCheckOption nodes with the same five-hook forwarding. The owner targets are
        /// VisitCheckOption, BeforeChildrenCheckOption, AfterChildrenCheckOption,
        /// EnterNodeCheckOption and ExitNodeCheckOption.
        /// </summary>
        private class CheckOptionDelegate : AstDelegate<OraCheckOption, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// As a nested type of OraDelegateProvider&lt;TContext&gt;, this class shares that
            /// TContext, so the owner passed in must be a provider closed over the same context
            /// type. OraDelegateProvider&lt;A&gt;.CheckOptionDelegate and
            /// OraDelegateProvider&lt;B&gt;.CheckOptionDelegate are separate types.
            /// </summary>
            public CheckOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCheckOption node, TContext ctx)
            {
                // There is no null check on node: whatever the caller passes, including null,
                // reaches owner.VisitCheckOption unchanged.
                this.owner.VisitCheckOption(node, ctx);
            }

            protected override void BeforeChildren(OraCheckOption node, TContext ctx)
            {
                this.owner.BeforeChildrenCheckOption(node, ctx);
            }

            protected override void AfterChildren(OraCheckOption node, TContext ctx)
            {
                this.owner.AfterChildrenCheckOption(node, ctx);
            }

            protected override void EnterNode(OraCheckOption node, TContext ctx)
            {
                this.owner.EnterNodeCheckOption(node, ctx);
            }

            protected override void ExitNode(OraCheckOption node, TContext ctx)
            {
                this.owner.ExitNodeCheckOption(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraCollate nodes. Because it is nested, it can call owner members that are
        /// private or protected to OraDelegateProvider, so holding the owner reference is enough to
        /// route into them.
        /// </summary>
        private class CollateDelegate : AstDelegate<OraCollate, TContext>
        {
            /// <summary>
            /// The only field, and nothing else is kept between calls, so one instance can serve
            /// any number of OraCollate nodes in turn.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            public CollateDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCollate node, TContext ctx)
            {
                this.owner.VisitCollate(node, ctx);
            }

            protected override void BeforeChildren(OraCollate node, TContext ctx)
            {
                this.owner.BeforeChildrenCollate(node, ctx);
            }

            protected override void AfterChildren(OraCollate node, TContext ctx)
            {
                this.owner.AfterChildrenCollate(node, ctx);
            }

            /// <summary>
            /// To change what happens on entering an OraCollate node, change
            /// owner.EnterNodeCollate; this override only selects that target.
            /// </summary>
            protected override void EnterNode(OraCollate node, TContext ctx)
            {
                this.owner.EnterNodeCollate(node, ctx);
            }

            protected override void ExitNode(OraCollate node, TContext ctx)
            {
                this.owner.ExitNodeCollate(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraCollation, a node type distinct from OraCollate. The two delegates forward to
        /// separate owner methods (Collation versus Collate suffixes), so changing one set leaves
        /// the other node kind untouched.
        /// </summary>
        private class CollationDelegate : AstDelegate<OraCollation, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// This class is private, so only code inside OraDelegateProvider can build it,
            /// supplying the provider and the VisitorRequest that goes to the base constructor.
            /// </summary>
            public CollationDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCollation node, TContext ctx)
            {
                this.owner.VisitCollation(node, ctx);
            }

            protected override void BeforeChildren(OraCollation node, TContext ctx)
            {
                this.owner.BeforeChildrenCollation(node, ctx);
            }

            protected override void AfterChildren(OraCollation node, TContext ctx)
            {
                this.owner.AfterChildrenCollation(node, ctx);
            }

            protected override void EnterNode(OraCollation node, TContext ctx)
            {
                this.owner.EnterNodeCollation(node, ctx);
            }

            protected override void ExitNode(OraCollation node, TContext ctx)
            {
                this.owner.ExitNodeCollation(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraColumnCompressForType nodes. A sibling delegate below covers
        /// OraColumnCompressRowLevelLocking, and each node kind reaches only its own owner methods.
        /// </summary>
        private class ColumnCompressForTypeDelegate : AstDelegate<OraColumnCompressForType, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ColumnCompressForTypeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraColumnCompressForType node, TContext ctx)
            {
                // The node arrives typed as OraColumnCompressForType, so
                // owner.VisitColumnCompressForType receives it with that static type and need not
                // test the node's kind.
                this.owner.VisitColumnCompressForType(node, ctx);
            }

            protected override void BeforeChildren(OraColumnCompressForType node, TContext ctx)
            {
                this.owner.BeforeChildrenColumnCompressForType(node, ctx);
            }

            protected override void AfterChildren(OraColumnCompressForType node, TContext ctx)
            {
                this.owner.AfterChildrenColumnCompressForType(node, ctx);
            }

            protected override void EnterNode(OraColumnCompressForType node, TContext ctx)
            {
                this.owner.EnterNodeColumnCompressForType(node, ctx);
            }

            protected override void ExitNode(OraColumnCompressForType node, TContext ctx)
            {
                this.owner.ExitNodeColumnCompressForType(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraColumnCompressRowLevelLocking nodes with the same forwarding. The owner
        /// method names append ColumnCompressRowLevelLocking to each hook name.
        /// </summary>
        private class ColumnCompressRowLevelLockingDelegate : AstDelegate<OraColumnCompressRowLevelLocking, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ColumnCompressRowLevelLockingDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraColumnCompressRowLevelLocking node, TContext ctx)
            {
                this.owner.VisitColumnCompressRowLevelLocking(node, ctx);
            }

            protected override void BeforeChildren(OraColumnCompressRowLevelLocking node, TContext ctx)
            {
                this.owner.BeforeChildrenColumnCompressRowLevelLocking(node, ctx);
            }

            protected override void AfterChildren(OraColumnCompressRowLevelLocking node, TContext ctx)
            {
                this.owner.AfterChildrenColumnCompressRowLevelLocking(node, ctx);
            }

            /// <summary>
            /// Exceptions thrown by owner.EnterNodeColumnCompressRowLevelLocking leave this hook
            /// unchanged, since there is no try or catch here.
            /// </summary>
            protected override void EnterNode(OraColumnCompressRowLevelLocking node, TContext ctx)
            {
                this.owner.EnterNodeColumnCompressRowLevelLocking(node, ctx);
            }

            protected override void ExitNode(OraColumnCompressRowLevelLocking node, TContext ctx)
            {
                this.owner.ExitNodeColumnCompressRowLevelLocking(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraCommentClause nodes. As with the other delegates, the five overrides are
        /// single calls and hold no logic of their own.
        /// </summary>
        private class CommentClauseDelegate : AstDelegate<OraCommentClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public CommentClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Example: passing an OraCommentClause node c and context x to Visit produces
            /// owner.VisitCommentClause(c, x) and nothing else.
            /// </summary>
            protected override void Visit(OraCommentClause node, TContext ctx)
            {
                this.owner.VisitCommentClause(node, ctx);
            }

            protected override void BeforeChildren(OraCommentClause node, TContext ctx)
            {
                this.owner.BeforeChildrenCommentClause(node, ctx);
            }

            protected override void AfterChildren(OraCommentClause node, TContext ctx)
            {
                this.owner.AfterChildrenCommentClause(node, ctx);
            }

            protected override void EnterNode(OraCommentClause node, TContext ctx)
            {
                this.owner.EnterNodeCommentClause(node, ctx);
            }

            protected override void ExitNode(OraCommentClause node, TContext ctx)
            {
                this.owner.ExitNodeCommentClause(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraCommit nodes. OraCommitBody, OraCommitCommentWriteClause and
        /// OraCommitForceClause each have their own delegate below, so each of these node types
        /// reaches a separate set of owner methods.
        /// </summary>
        private class CommitDelegate : AstDelegate<OraCommit, TContext>
        {
            /// <summary>
            /// Fixed for the lifetime of the delegate, so routing OraCommit hooks to another
            /// provider requires constructing a new delegate.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            public CommitDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCommit node, TContext ctx)
            {
                this.owner.VisitCommit(node, ctx);
            }

            protected override void BeforeChildren(OraCommit node, TContext ctx)
            {
                this.owner.BeforeChildrenCommit(node, ctx);
            }

            protected override void AfterChildren(OraCommit node, TContext ctx)
            {
                this.owner.AfterChildrenCommit(node, ctx);
            }

            protected override void EnterNode(OraCommit node, TContext ctx)
            {
                this.owner.EnterNodeCommit(node, ctx);
            }

            protected override void ExitNode(OraCommit node, TContext ctx)
            {
                this.owner.ExitNodeCommit(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraCommitBody nodes. Its owner targets carry the CommitBody suffix, which keeps
        /// them apart from the Commit targets used by CommitDelegate.
        /// </summary>
        private class CommitBodyDelegate : AstDelegate<OraCommitBody, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// base(request) runs first, then the owner is stored. Both arguments are required,
            /// since this is the only constructor.
            /// </summary>
            public CommitBodyDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCommitBody node, TContext ctx)
            {
                this.owner.VisitCommitBody(node, ctx);
            }

            protected override void BeforeChildren(OraCommitBody node, TContext ctx)
            {
                this.owner.BeforeChildrenCommitBody(node, ctx);
            }

            protected override void AfterChildren(OraCommitBody node, TContext ctx)
            {
                this.owner.AfterChildrenCommitBody(node, ctx);
            }

            protected override void EnterNode(OraCommitBody node, TContext ctx)
            {
                this.owner.EnterNodeCommitBody(node, ctx);
            }

            protected override void ExitNode(OraCommitBody node, TContext ctx)
            {
                this.owner.ExitNodeCommitBody(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraCommitCommentWriteClause nodes, forwarding each hook to the owner method with
        /// the CommitCommentWriteClause suffix.
        /// </summary>
        private class CommitCommentWriteClauseDelegate : AstDelegate<OraCommitCommentWriteClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public CommitCommentWriteClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCommitCommentWriteClause node, TContext ctx)
            {
                this.owner.VisitCommitCommentWriteClause(node, ctx);
            }

            /// <summary>
            /// The before-children hook goes to owner.BeforeChildrenCommitCommentWriteClause. Which
            /// hooks fire, and in what order, is decided by the code that calls this delegate, not
            /// by this class.
            /// </summary>
            protected override void BeforeChildren(OraCommitCommentWriteClause node, TContext ctx)
            {
                this.owner.BeforeChildrenCommitCommentWriteClause(node, ctx);
            }

            protected override void AfterChildren(OraCommitCommentWriteClause node, TContext ctx)
            {
                this.owner.AfterChildrenCommitCommentWriteClause(node, ctx);
            }

            protected override void EnterNode(OraCommitCommentWriteClause node, TContext ctx)
            {
                this.owner.EnterNodeCommitCommentWriteClause(node, ctx);
            }

            protected override void ExitNode(OraCommitCommentWriteClause node, TContext ctx)
            {
                this.owner.ExitNodeCommitCommentWriteClause(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraCommitForceClause nodes, with owner targets suffixed CommitForceClause.
        /// </summary>
        private class CommitForceClauseDelegate : AstDelegate<OraCommitForceClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public CommitForceClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCommitForceClause node, TContext ctx)
            {
                this.owner.VisitCommitForceClause(node, ctx);
            }

            protected override void BeforeChildren(OraCommitForceClause node, TContext ctx)
            {
                this.owner.BeforeChildrenCommitForceClause(node, ctx);
            }

            protected override void AfterChildren(OraCommitForceClause node, TContext ctx)
            {
                this.owner.AfterChildrenCommitForceClause(node, ctx);
            }

            protected override void EnterNode(OraCommitForceClause node, TContext ctx)
            {
                this.owner.EnterNodeCommitForceClause(node, ctx);
            }

            protected override void ExitNode(OraCommitForceClause node, TContext ctx)
            {
                this.owner.ExitNodeCommitForceClause(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraCommonSequence nodes. OraCommonSequenceScaleShardOption, handled by the next
        /// delegate, is a separate type and does not pass through here.
        /// </summary>
        private class CommonSequenceDelegate : AstDelegate<OraCommonSequence, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public CommonSequenceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCommonSequence node, TContext ctx)
            {
                // The context object is passed through untouched, so any state the owner methods
                // share across hooks for a sequence node has to live in ctx or in the owner.
                this.owner.VisitCommonSequence(node, ctx);
            }

            protected override void BeforeChildren(OraCommonSequence node, TContext ctx)
            {
                this.owner.BeforeChildrenCommonSequence(node, ctx);
            }

            protected override void AfterChildren(OraCommonSequence node, TContext ctx)
            {
                this.owner.AfterChildrenCommonSequence(node, ctx);
            }

            protected override void EnterNode(OraCommonSequence node, TContext ctx)
            {
                this.owner.EnterNodeCommonSequence(node, ctx);
            }

            protected override void ExitNode(OraCommonSequence node, TContext ctx)
            {
                this.owner.ExitNodeCommonSequence(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraCommonSequenceScaleShardOption nodes, mapping each hook to the owner method
        /// with the CommonSequenceScaleShardOption suffix.
        /// </summary>
        private class CommonSequenceScaleShardOptionDelegate : AstDelegate<OraCommonSequenceScaleShardOption, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Construction needs the provider instance that will receive every hook call for this
            /// node type.
            /// </summary>
            public CommonSequenceScaleShardOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCommonSequenceScaleShardOption node, TContext ctx)
            {
                this.owner.VisitCommonSequenceScaleShardOption(node, ctx);
            }

            protected override void BeforeChildren(OraCommonSequenceScaleShardOption node, TContext ctx)
            {
                this.owner.BeforeChildrenCommonSequenceScaleShardOption(node, ctx);
            }

            protected override void AfterChildren(OraCommonSequenceScaleShardOption node, TContext ctx)
            {
                this.owner.AfterChildrenCommonSequenceScaleShardOption(node, ctx);
            }

            protected override void EnterNode(OraCommonSequenceScaleShardOption node, TContext ctx)
            {
                this.owner.EnterNodeCommonSequenceScaleShardOption(node, ctx);
            }

            protected override void ExitNode(OraCommonSequenceScaleShardOption node, TContext ctx)
            {
                this.owner.ExitNodeCommonSequenceScaleShardOption(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraConditionalExpression nodes. Each hook call results in exactly one owner call
        /// of the matching name.
        /// </summary>
        private class ConditionalExpressionDelegate : AstDelegate<OraConditionalExpression, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ConditionalExpressionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraConditionalExpression node, TContext ctx)
            {
                this.owner.VisitConditionalExpression(node, ctx);
            }

            protected override void BeforeChildren(OraConditionalExpression node, TContext ctx)
            {
                this.owner.BeforeChildrenConditionalExpression(node, ctx);
            }

            protected override void AfterChildren(OraConditionalExpression node, TContext ctx)
            {
                this.owner.AfterChildrenConditionalExpression(node, ctx);
            }

            protected override void EnterNode(OraConditionalExpression node, TContext ctx)
            {
                this.owner.EnterNodeConditionalExpression(node, ctx);
            }

            protected override void ExitNode(OraConditionalExpression node, TContext ctx)
            {
                this.owner.ExitNodeConditionalExpression(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraConnectByRoot nodes. OraConnectToClause below is a different type, and each
        /// of the two has its own owner methods.
        /// </summary>
        private class ConnectByRootDelegate : AstDelegate<OraConnectByRoot, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ConnectByRootDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraConnectByRoot node, TContext ctx)
            {
                this.owner.VisitConnectByRoot(node, ctx);
            }

            protected override void BeforeChildren(OraConnectByRoot node, TContext ctx)
            {
                this.owner.BeforeChildrenConnectByRoot(node, ctx);
            }

            protected override void AfterChildren(OraConnectByRoot node, TContext ctx)
            {
                this.owner.AfterChildrenConnectByRoot(node, ctx);
            }

            protected override void EnterNode(OraConnectByRoot node, TContext ctx)
            {
                this.owner.EnterNodeConnectByRoot(node, ctx);
            }

            protected override void ExitNode(OraConnectByRoot node, TContext ctx)
            {
                this.owner.ExitNodeConnectByRoot(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraConnectToClause nodes, forwarding to the owner's methods with the
        /// ConnectToClause suffix.
        /// </summary>
        private class ConnectToClauseDelegate : AstDelegate<OraConnectToClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ConnectToClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraConnectToClause node, TContext ctx)
            {
                this.owner.VisitConnectToClause(node, ctx);
            }

            protected override void BeforeChildren(OraConnectToClause node, TContext ctx)
            {
                this.owner.BeforeChildrenConnectToClause(node, ctx);
            }

            protected override void AfterChildren(OraConnectToClause node, TContext ctx)
            {
                this.owner.AfterChildrenConnectToClause(node, ctx);
            }

            protected override void EnterNode(OraConnectToClause node, TContext ctx)
            {
                this.owner.EnterNodeConnectToClause(node, ctx);
            }

            protected override void ExitNode(OraConnectToClause node, TContext ctx)
            {
                this.owner.ExitNodeConnectToClause(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraConstraintsOptions nodes. The owner methods carry the ConstraintsOptions
        /// suffix, plural as in the node type name.
        /// </summary>
        private class ConstraintsOptionsDelegate : AstDelegate<OraConstraintsOptions, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ConstraintsOptionsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraConstraintsOptions node, TContext ctx)
            {
                this.owner.VisitConstraintsOptions(node, ctx);
            }

            protected override void BeforeChildren(OraConstraintsOptions node, TContext ctx)
            {
                this.owner.BeforeChildrenConstraintsOptions(node, ctx);
            }

            protected override void AfterChildren(OraConstraintsOptions node, TContext ctx)
            {
                this.owner.AfterChildrenConstraintsOptions(node, ctx);
            }

            protected override void EnterNode(OraConstraintsOptions node, TContext ctx)
            {
                this.owner.EnterNodeConstraintsOptions(node, ctx);
            }

            protected override void ExitNode(OraConstraintsOptions node, TContext ctx)
            {
                this.owner.ExitNodeConstraintsOptions(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraCreateDatabaseLink nodes. OraDataBaseLinkRef, OraDbLinkAuthenticationClause
        /// and OraDbLinkProperty are separate node types, each with its own delegate below.
        /// </summary>
        private class CreateDatabaseLinkDelegate : AstDelegate<OraCreateDatabaseLink, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public CreateDatabaseLinkDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateDatabaseLink node, TContext ctx)
            {
                this.owner.VisitCreateDatabaseLink(node, ctx);
            }

            protected override void BeforeChildren(OraCreateDatabaseLink node, TContext ctx)
            {
                this.owner.BeforeChildrenCreateDatabaseLink(node, ctx);
            }

            protected override void AfterChildren(OraCreateDatabaseLink node, TContext ctx)
            {
                this.owner.AfterChildrenCreateDatabaseLink(node, ctx);
            }

            protected override void EnterNode(OraCreateDatabaseLink node, TContext ctx)
            {
                this.owner.EnterNodeCreateDatabaseLink(node, ctx);
            }

            protected override void ExitNode(OraCreateDatabaseLink node, TContext ctx)
            {
                this.owner.ExitNodeCreateDatabaseLink(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraCreateSynonym nodes. Any hook override added here would follow the same
        /// pattern, calling the owner method named by the hook followed by CreateSynonym.
        /// </summary>
        private class CreateSynonymDelegate : AstDelegate<OraCreateSynonym, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public CreateSynonymDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateSynonym node, TContext ctx)
            {
                this.owner.VisitCreateSynonym(node, ctx);
            }

            protected override void BeforeChildren(OraCreateSynonym node, TContext ctx)
            {
                this.owner.BeforeChildrenCreateSynonym(node, ctx);
            }

            protected override void AfterChildren(OraCreateSynonym node, TContext ctx)
            {
                this.owner.AfterChildrenCreateSynonym(node, ctx);
            }

            protected override void EnterNode(OraCreateSynonym node, TContext ctx)
            {
                this.owner.EnterNodeCreateSynonym(node, ctx);
            }

            protected override void ExitNode(OraCreateSynonym node, TContext ctx)
            {
                this.owner.ExitNodeCreateSynonym(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraCurrentEdition nodes. Like every delegate here, it returns nothing to its
        /// caller, so the owner methods report through ctx or their own state.
        /// </summary>
        private class CurrentEditionDelegate : AstDelegate<OraCurrentEdition, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public CurrentEditionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCurrentEdition node, TContext ctx)
            {
                this.owner.VisitCurrentEdition(node, ctx);
            }

            protected override void BeforeChildren(OraCurrentEdition node, TContext ctx)
            {
                this.owner.BeforeChildrenCurrentEdition(node, ctx);
            }

            protected override void AfterChildren(OraCurrentEdition node, TContext ctx)
            {
                this.owner.AfterChildrenCurrentEdition(node, ctx);
            }

            protected override void EnterNode(OraCurrentEdition node, TContext ctx)
            {
                this.owner.EnterNodeCurrentEdition(node, ctx);
            }

            protected override void ExitNode(OraCurrentEdition node, TContext ctx)
            {
                this.owner.ExitNodeCurrentEdition(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraDataBaseLinkRef nodes. The capital B in DataBaseLinkRef is repeated in the
        /// owner method names, unlike the DbLink spelling used by the next two delegates.
        /// </summary>
        private class DataBaseLinkRefDelegate : AstDelegate<OraDataBaseLinkRef, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public DataBaseLinkRefDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraDataBaseLinkRef node, TContext ctx)
            {
                // The owner target is VisitDataBaseLinkRef, spelled exactly as the node type, so a
                // search for DbLink alone will not find it.
                this.owner.VisitDataBaseLinkRef(node, ctx);
            }

            protected override void BeforeChildren(OraDataBaseLinkRef node, TContext ctx)
            {
                this.owner.BeforeChildrenDataBaseLinkRef(node, ctx);
            }

            protected override void AfterChildren(OraDataBaseLinkRef node, TContext ctx)
            {
                this.owner.AfterChildrenDataBaseLinkRef(node, ctx);
            }

            protected override void EnterNode(OraDataBaseLinkRef node, TContext ctx)
            {
                this.owner.EnterNodeDataBaseLinkRef(node, ctx);
            }

            protected override void ExitNode(OraDataBaseLinkRef node, TContext ctx)
            {
                this.owner.ExitNodeDataBaseLinkRef(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraDbLinkAuthenticationClause nodes, forwarding to the owner methods with the
        /// DbLinkAuthenticationClause suffix.
        /// </summary>
        private class DbLinkAuthenticationClauseDelegate : AstDelegate<OraDbLinkAuthenticationClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public DbLinkAuthenticationClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraDbLinkAuthenticationClause node, TContext ctx)
            {
                this.owner.VisitDbLinkAuthenticationClause(node, ctx);
            }

            protected override void BeforeChildren(OraDbLinkAuthenticationClause node, TContext ctx)
            {
                this.owner.BeforeChildrenDbLinkAuthenticationClause(node, ctx);
            }

            protected override void AfterChildren(OraDbLinkAuthenticationClause node, TContext ctx)
            {
                this.owner.AfterChildrenDbLinkAuthenticationClause(node, ctx);
            }

            protected override void EnterNode(OraDbLinkAuthenticationClause node, TContext ctx)
            {
                this.owner.EnterNodeDbLinkAuthenticationClause(node, ctx);
            }

            protected override void ExitNode(OraDbLinkAuthenticationClause node, TContext ctx)
            {
                this.owner.ExitNodeDbLinkAuthenticationClause(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraDbLinkProperty nodes. Its only state is the owner reference, so one instance
        /// can be reused across any number of such nodes.
        /// </summary>
        private class DbLinkPropertyDelegate : AstDelegate<OraDbLinkProperty, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public DbLinkPropertyDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraDbLinkProperty node, TContext ctx)
            {
                this.owner.VisitDbLinkProperty(node, ctx);
            }

            protected override void BeforeChildren(OraDbLinkProperty node, TContext ctx)
            {
                this.owner.BeforeChildrenDbLinkProperty(node, ctx);
            }

            protected override void AfterChildren(OraDbLinkProperty node, TContext ctx)
            {
                this.owner.AfterChildrenDbLinkProperty(node, ctx);
            }

            protected override void EnterNode(OraDbLinkProperty node, TContext ctx)
            {
                this.owner.EnterNodeDbLinkProperty(node, ctx);
            }

            protected override void ExitNode(OraDbLinkProperty node, TContext ctx)
            {
                this.owner.ExitNodeDbLinkProperty(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraDefaultCollationClause nodes. Despite the shared word, it is unrelated to the
        /// OraCollate and OraCollation delegates and forwards to its own DefaultCollationClause
        /// methods.
        /// </summary>
        private class DefaultCollationClauseDelegate : AstDelegate<OraDefaultCollationClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public DefaultCollationClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraDefaultCollationClause node, TContext ctx)
            {
                this.owner.VisitDefaultCollationClause(node, ctx);
            }

            protected override void BeforeChildren(OraDefaultCollationClause node, TContext ctx)
            {
                this.owner.BeforeChildrenDefaultCollationClause(node, ctx);
            }

            protected override void AfterChildren(OraDefaultCollationClause node, TContext ctx)
            {
                this.owner.AfterChildrenDefaultCollationClause(node, ctx);
            }

            protected override void EnterNode(OraDefaultCollationClause node, TContext ctx)
            {
                this.owner.EnterNodeDefaultCollationClause(node, ctx);
            }

            protected override void ExitNode(OraDefaultCollationClause node, TContext ctx)
            {
                this.owner.ExitNodeDefaultCollationClause(node, ctx);
            }
        }

        /// <summary>
        /// Handles OraDeleteStatement nodes. A statement-level node goes through the same
        /// single-call forwarding as the small clause nodes, with no extra handling here.
        /// </summary>
        private class DeleteStatementDelegate : AstDelegate<OraDeleteStatement, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public DeleteStatementDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraDeleteStatement node, TContext ctx)
            {
                // The whole delete statement node, with its children reachable through it, is
                // handed to owner.VisitDeleteStatement. No part of it is read or altered here.
                this.owner.VisitDeleteStatement(node, ctx);
            }

            protected override void BeforeChildren(OraDeleteStatement node, TContext ctx)
            {
                this.owner.BeforeChildrenDeleteStatement(node, ctx);
            }

            protected override void AfterChildren(OraDeleteStatement node, TContext ctx)
            {
                this.owner.AfterChildrenDeleteStatement(node, ctx);
            }

            protected override void EnterNode(OraDeleteStatement node, TContext ctx)
            {
                this.owner.EnterNodeDeleteStatement(node, ctx);
            }

            protected override void ExitNode(OraDeleteStatement node, TContext ctx)
            {
                this.owner.ExitNodeDeleteStatement(node, ctx);
            }
        }

        private partial class DomainIndexClauseDelegate : AstDelegate<OraDomainIndexClause, TContext>
        {
            /// <summary>
            /// Holds the provider for the OraDomainIndexClause hooks below, each a single call to
            /// the owner method with the DomainIndexClause suffix. It is readonly, so it never
            /// changes after construction.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Like the other constructors, it passes request to the base and keeps owner; neither
            /// argument is validated.
            /// </summary>
            public DomainIndexClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraDomainIndexClause node, TContext ctx)
            {
                // Worked case: Visit(d, c) for an OraDomainIndexClause d results in one call,
                // owner.VisitDomainIndexClause(d, c).
                this.owner.VisitDomainIndexClause(node, ctx);
            }

            protected override void BeforeChildren(OraDomainIndexClause node, TContext ctx)
            {
                this.owner.BeforeChildrenDomainIndexClause(node, ctx);
            }

            protected override void AfterChildren(OraDomainIndexClause node, TContext ctx)
            {
                this.owner.AfterChildrenDomainIndexClause(node, ctx);
            }

            /// <summary>
            /// The enter hook for OraDomainIndexClause nodes forwards to
            /// owner.EnterNodeDomainIndexClause with the node and context unchanged.
            /// </summary>
            protected override void EnterNode(OraDomainIndexClause node, TContext ctx)
            {
                this.owner.EnterNodeDomainIndexClause(node, ctx);
            }
        }
    }
}
