/*
 * Connects AST traversal callbacks for a set of T-SQL keyword and punctuator node types to
 * per-type methods on the enclosing TSqlDelegateProvider. Most nested classes derive from
 * AstDelegate with one node type and TContext, keep a reference to the provider in owner, and
 * override Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. Each override is a
 * one-line call to the provider method named by the hook plus the node type. The node and context
 * pass through unchanged, and the delegates keep no per-node state. When each hook fires, and in
 * what order, is decided by AstDelegate and the visitor, not here. In this file
 * FilePasswordKeywordDelegate declares three hooks and RetentionPeriodKeywordDelegate declares
 * two.
 */
#pragma warning disable CS0109
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// This class is used by the AST visitor to inject the 
    /// user custom code when traversing the tree.
    /// </summary>
    public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>  
    {
        private partial class FilePasswordKeywordDelegate : AstDelegate<TSqlFilePasswordKeyword, TContext>
        {
            /// <summary>
            /// Hands the TSqlFilePasswordKeyword node and the caller's context to
            /// owner.AfterChildrenFilePasswordKeyword unchanged. Nothing is returned, and an
            /// exception thrown by the owner method propagates into the traversal.
            /// </summary>
            protected override void AfterChildren(TSqlFilePasswordKeyword node, TContext ctx)
            {
                owner.AfterChildrenFilePasswordKeyword(node, ctx);
            }

            /// <summary>
            /// The EnterNode hook adds no logic of its own, so behaviour for file-password keyword
            /// nodes has to change in the provider's EnterNodeFilePasswordKeyword, not in this
            /// delegate.
            /// </summary>
            protected override void EnterNode(TSqlFilePasswordKeyword node, TContext ctx)
            {
                owner.EnterNodeFilePasswordKeyword(node, ctx);
            }

            /// <summary>
            /// This delegate stores nothing between hooks. Any state that EnterNode needs ExitNode
            /// to see must live in ctx or on the owner.
            /// </summary>
            protected override void ExitNode(TSqlFilePasswordKeyword node, TContext ctx)
            {
                owner.ExitNodeFilePasswordKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Adapts the AstDelegate hook set for TSqlForArgumentOptionKeyword nodes to the provider's
        /// ForArgumentOptionKeyword methods. The generic argument fixes the node type, so every
        /// override receives a typed node without casting.
        /// </summary>
        private class ForArgumentOptionKeywordDelegate : AstDelegate<TSqlForArgumentOptionKeyword, TContext>
        {
            /// <summary>
            /// Assigned only in the constructor and readonly afterwards, so the delegate stays
            /// bound to one provider instance for its whole lifetime.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes straight to the AstDelegate base constructor and is not kept here.
            /// owner is not null-checked, so a null owner only shows up as a NullReferenceException
            /// when a hook runs.
            /// </summary>
            public ForArgumentOptionKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            /// <summary>
            /// Visit, like the four hooks below it, is a pure forward: node and ctx reach
            /// VisitForArgumentOptionKeyword exactly as received.
            /// </summary>
            protected override void Visit(TSqlForArgumentOptionKeyword node, TContext ctx)
            {
                owner.VisitForArgumentOptionKeyword(node, ctx);
            }

            protected override void BeforeChildren(TSqlForArgumentOptionKeyword node, TContext ctx)
            {
                owner.BeforeChildrenForArgumentOptionKeyword(node, ctx);
            }

            protected override void AfterChildren(TSqlForArgumentOptionKeyword node, TContext ctx)
            {
                owner.AfterChildrenForArgumentOptionKeyword(node, ctx);
            }

            protected override void EnterNode(TSqlForArgumentOptionKeyword node, TContext ctx)
            {
                owner.EnterNodeForArgumentOptionKeyword(node, ctx);
            }

            /// <summary>
            /// Which of these five hooks actually run for a node, and in what sequence, is decided
            /// by the AstDelegate base and the visitor, not by this class.
            /// </summary>
            protected override void ExitNode(TSqlForArgumentOptionKeyword node, TContext ctx)
            {
                owner.ExitNodeForArgumentOptionKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Routes traversal hooks for TSqlForClauseKeyword nodes to the owner's ForClauseKeyword
        /// methods. The generic node type has to match the parameter type of those provider methods
        /// for these calls to compile.
        /// </summary>
        private class ForClauseKeywordDelegate : AstDelegate<TSqlForClauseKeyword, TContext>
        {
            /// <summary>
            /// The provider that receives all five forwarded calls. Beyond this, the class holds no
            /// state, so one instance can be reused across nodes of this type.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            public ForClauseKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            /// <summary>
            /// Passes the node and ctx through untouched, so VisitForClauseKeyword sees exactly
            /// what the base class handed in.
            /// </summary>
            protected override void Visit(TSqlForClauseKeyword node, TContext ctx)
            {
                owner.VisitForClauseKeyword(node, ctx);
            }

            protected override void BeforeChildren(TSqlForClauseKeyword node, TContext ctx)
            {
                owner.BeforeChildrenForClauseKeyword(node, ctx);
            }

            protected override void AfterChildren(TSqlForClauseKeyword node, TContext ctx)
            {
                owner.AfterChildrenForClauseKeyword(node, ctx);
            }

            protected override void EnterNode(TSqlForClauseKeyword node, TContext ctx)
            {
                owner.EnterNodeForClauseKeyword(node, ctx);
            }

            /// <summary>
            /// Closing hook for this node type. Like the others, it returns nothing and leaves the
            /// traversal itself to the base class.
            /// </summary>
            protected override void ExitNode(TSqlForClauseKeyword node, TContext ctx)
            {
                owner.ExitNodeForClauseKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlForOptionsModesKeyword nodes, built like its siblings: the constructor
        /// stores the provider, and five overrides forward to the matching ForOptionsModesKeyword
        /// methods.
        /// </summary>
        private class ForOptionsModesKeywordDelegate : AstDelegate<TSqlForOptionsModesKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The base constructor runs first with the request, then the provider reference is
            /// stored.
            /// </summary>
            public ForOptionsModesKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TSqlForOptionsModesKeyword node, TContext ctx)
            {
                owner.VisitForOptionsModesKeyword(node, ctx);
            }

            /// <summary>
            /// Only forwards. If nothing happens for these nodes at this point, the place to look
            /// is BeforeChildrenForOptionsModesKeyword on the provider.
            /// </summary>
            protected override void BeforeChildren(TSqlForOptionsModesKeyword node, TContext ctx)
            {
                owner.BeforeChildrenForOptionsModesKeyword(node, ctx);
            }

            protected override void AfterChildren(TSqlForOptionsModesKeyword node, TContext ctx)
            {
                owner.AfterChildrenForOptionsModesKeyword(node, ctx);
            }

            protected override void EnterNode(TSqlForOptionsModesKeyword node, TContext ctx)
            {
                owner.EnterNodeForOptionsModesKeyword(node, ctx);
            }

            protected override void ExitNode(TSqlForOptionsModesKeyword node, TContext ctx)
            {
                owner.ExitNodeForOptionsModesKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Forwarding delegate for TSqlForOrFromKeyword nodes. Each of its hooks maps one-to-one
        /// onto a provider method whose name ends in ForOrFromKeyword.
        /// </summary>
        private class ForOrFromKeywordDelegate : AstDelegate<TSqlForOrFromKeyword, TContext>
        {
            /// <summary>
            /// Readonly link back to the provider. The hook methods below dereference it without
            /// checks.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            public ForOrFromKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            /// <summary>
            /// Visit entry for this node type. The context object is handed on as is, so any
            /// results the provider records must go into ctx or the provider itself.
            /// </summary>
            protected override void Visit(TSqlForOrFromKeyword node, TContext ctx)
            {
                owner.VisitForOrFromKeyword(node, ctx);
            }

            protected override void BeforeChildren(TSqlForOrFromKeyword node, TContext ctx)
            {
                owner.BeforeChildrenForOrFromKeyword(node, ctx);
            }

            protected override void AfterChildren(TSqlForOrFromKeyword node, TContext ctx)
            {
                owner.AfterChildrenForOrFromKeyword(node, ctx);
            }

            protected override void EnterNode(TSqlForOrFromKeyword node, TContext ctx)
            {
                owner.EnterNodeForOrFromKeyword(node, ctx);
            }

            protected override void ExitNode(TSqlForOrFromKeyword node, TContext ctx)
            {
                // Last of the five forwards for this type, going to ExitNodeForOrFromKeyword.
                owner.ExitNodeForOrFromKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Binds TSqlGeneratedAlwaysKindKeyword nodes to the provider's GeneratedAlwaysKindKeyword
        /// methods through the same five-hook forwarding shape.
        /// </summary>
        private class GeneratedAlwaysKindKeywordDelegate : AstDelegate<TSqlGeneratedAlwaysKindKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the creating provider so that later hook calls can reach it; the request
            /// argument is consumed by the base.
            /// </summary>
            public GeneratedAlwaysKindKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TSqlGeneratedAlwaysKindKeyword node, TContext ctx)
            {
                owner.VisitGeneratedAlwaysKindKeyword(node, ctx);
            }

            protected override void BeforeChildren(TSqlGeneratedAlwaysKindKeyword node, TContext ctx)
            {
                owner.BeforeChildrenGeneratedAlwaysKindKeyword(node, ctx);
            }

            /// <summary>
            /// AfterChildren forward. The order relative to BeforeChildren and ExitNode comes from
            /// the base class, not from anything in this delegate.
            /// </summary>
            protected override void AfterChildren(TSqlGeneratedAlwaysKindKeyword node, TContext ctx)
            {
                owner.AfterChildrenGeneratedAlwaysKindKeyword(node, ctx);
            }

            protected override void EnterNode(TSqlGeneratedAlwaysKindKeyword node, TContext ctx)
            {
                owner.EnterNodeGeneratedAlwaysKindKeyword(node, ctx);
            }

            protected override void ExitNode(TSqlGeneratedAlwaysKindKeyword node, TContext ctx)
            {
                owner.ExitNodeGeneratedAlwaysKindKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Hook adapter for TSqlHashOrderKeyword nodes. It contains no branching, so the provider's
        /// HashOrderKeyword methods see every call the base makes.
        /// </summary>
        private class HashOrderKeywordDelegate : AstDelegate<TSqlHashOrderKeyword, TContext>
        {
            /// <summary>
            /// Set once during construction; readonly prevents rebinding to another provider later.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            public HashOrderKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TSqlHashOrderKeyword node, TContext ctx)
            {
                owner.VisitHashOrderKeyword(node, ctx);
            }

            protected override void BeforeChildren(TSqlHashOrderKeyword node, TContext ctx)
            {
                owner.BeforeChildrenHashOrderKeyword(node, ctx);
            }

            protected override void AfterChildren(TSqlHashOrderKeyword node, TContext ctx)
            {
                owner.AfterChildrenHashOrderKeyword(node, ctx);
            }

            /// <summary>
            /// EnterNode forward. The node reference is passed on unchanged, so any change the
            /// provider makes to it is visible to later hooks on the same node.
            /// </summary>
            protected override void EnterNode(TSqlHashOrderKeyword node, TContext ctx)
            {
                owner.EnterNodeHashOrderKeyword(node, ctx);
            }

            protected override void ExitNode(TSqlHashOrderKeyword node, TContext ctx)
            {
                owner.ExitNodeHashOrderKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Handles nodes whose type is TSqlKeyword. Dispatch is by the generic argument, and the
        /// hooks forward to the owner's Keyword-suffixed methods without inspecting the node's
        /// content.
        /// </summary>
        private class KeywordDelegate : AstDelegate<TSqlKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public KeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            /// <summary>
            /// Forwards to VisitKeyword. Any decision based on which keyword the node holds has to
            /// be made there.
            /// </summary>
            protected override void Visit(TSqlKeyword node, TContext ctx)
            {
                owner.VisitKeyword(node, ctx);
            }

            protected override void BeforeChildren(TSqlKeyword node, TContext ctx)
            {
                owner.BeforeChildrenKeyword(node, ctx);
            }

            protected override void AfterChildren(TSqlKeyword node, TContext ctx)
            {
                owner.AfterChildrenKeyword(node, ctx);
            }

            protected override void EnterNode(TSqlKeyword node, TContext ctx)
            {
                owner.EnterNodeKeyword(node, ctx);
            }

            protected override void ExitNode(TSqlKeyword node, TContext ctx)
            {
                owner.ExitNodeKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Forwarding delegate for TSqlLockEscalationMethodKeyword nodes, mapping each hook onto
        /// the provider method that carries the same hook name and type suffix.
        /// </summary>
        private class LockEscalationMethodKeywordDelegate : AstDelegate<TSqlLockEscalationMethodKeyword, TContext>
        {
            /// <summary>
            /// Provider reference used by all five overrides below.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            public LockEscalationMethodKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TSqlLockEscalationMethodKeyword node, TContext ctx)
            {
                owner.VisitLockEscalationMethodKeyword(node, ctx);
            }

            protected override void BeforeChildren(TSqlLockEscalationMethodKeyword node, TContext ctx)
            {
                owner.BeforeChildrenLockEscalationMethodKeyword(node, ctx);
            }

            protected override void AfterChildren(TSqlLockEscalationMethodKeyword node, TContext ctx)
            {
                owner.AfterChildrenLockEscalationMethodKeyword(node, ctx);
            }

            /// <summary>
            /// EnterNode forward for lock-escalation-method keyword nodes. The owner's return is
            /// void, so nothing feeds back into this delegate.
            /// </summary>
            protected override void EnterNode(TSqlLockEscalationMethodKeyword node, TContext ctx)
            {
                owner.EnterNodeLockEscalationMethodKeyword(node, ctx);
            }

            protected override void ExitNode(TSqlLockEscalationMethodKeyword node, TContext ctx)
            {
                owner.ExitNodeLockEscalationMethodKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for TSqlLowNormalHighKeyword nodes. Like its siblings, it holds only the
        /// provider reference and performs no work itself.
        /// </summary>
        private class LowNormalHighKeywordDelegate : AstDelegate<TSqlLowNormalHighKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request parameter is not stored locally. Only the base class keeps whatever it
            /// needs from it.
            /// </summary>
            public LowNormalHighKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TSqlLowNormalHighKeyword node, TContext ctx)
            {
                owner.VisitLowNormalHighKeyword(node, ctx);
            }

            protected override void BeforeChildren(TSqlLowNormalHighKeyword node, TContext ctx)
            {
                owner.BeforeChildrenLowNormalHighKeyword(node, ctx);
            }

            protected override void AfterChildren(TSqlLowNormalHighKeyword node, TContext ctx)
            {
                // AfterChildren forward to AfterChildrenLowNormalHighKeyword, with node and ctx
                // unchanged.
                owner.AfterChildrenLowNormalHighKeyword(node, ctx);
            }

            protected override void EnterNode(TSqlLowNormalHighKeyword node, TContext ctx)
            {
                owner.EnterNodeLowNormalHighKeyword(node, ctx);
            }

            protected override void ExitNode(TSqlLowNormalHighKeyword node, TContext ctx)
            {
                owner.ExitNodeLowNormalHighKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Routes the five traversal hooks for TSqlMustChangeUnlockKeyword nodes to the provider's
        /// MustChangeUnlockKeyword methods.
        /// </summary>
        private class MustChangeUnlockKeywordDelegate : AstDelegate<TSqlMustChangeUnlockKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public MustChangeUnlockKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            /// <summary>
            /// Visit forward. If the owner method throws, the exception leaves this delegate
            /// unhandled.
            /// </summary>
            protected override void Visit(TSqlMustChangeUnlockKeyword node, TContext ctx)
            {
                owner.VisitMustChangeUnlockKeyword(node, ctx);
            }

            protected override void BeforeChildren(TSqlMustChangeUnlockKeyword node, TContext ctx)
            {
                owner.BeforeChildrenMustChangeUnlockKeyword(node, ctx);
            }

            protected override void AfterChildren(TSqlMustChangeUnlockKeyword node, TContext ctx)
            {
                owner.AfterChildrenMustChangeUnlockKeyword(node, ctx);
            }

            protected override void EnterNode(TSqlMustChangeUnlockKeyword node, TContext ctx)
            {
                owner.EnterNodeMustChangeUnlockKeyword(node, ctx);
            }

            protected override void ExitNode(TSqlMustChangeUnlockKeyword node, TContext ctx)
            {
                owner.ExitNodeMustChangeUnlockKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlNonePartialKeyword nodes. Any renaming of the provider's
        /// NonePartialKeyword methods must be mirrored in these five calls.
        /// </summary>
        private class NonePartialKeywordDelegate : AstDelegate<TSqlNonePartialKeyword, TContext>
        {
            /// <summary>
            /// Readonly provider reference, set by the constructor below.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            public NonePartialKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TSqlNonePartialKeyword node, TContext ctx)
            {
                owner.VisitNonePartialKeyword(node, ctx);
            }

            protected override void BeforeChildren(TSqlNonePartialKeyword node, TContext ctx)
            {
                owner.BeforeChildrenNonePartialKeyword(node, ctx);
            }

            protected override void AfterChildren(TSqlNonePartialKeyword node, TContext ctx)
            {
                owner.AfterChildrenNonePartialKeyword(node, ctx);
            }

            protected override void EnterNode(TSqlNonePartialKeyword node, TContext ctx)
            {
                owner.EnterNodeNonePartialKeyword(node, ctx);
            }

            /// <summary>
            /// Final forward for this node type, to ExitNodeNonePartialKeyword.
            /// </summary>
            protected override void ExitNode(TSqlNonePartialKeyword node, TContext ctx)
            {
                owner.ExitNodeNonePartialKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Binds TSqlNonTransactedAccessKeyword nodes to the provider's NonTransactedAccessKeyword
        /// methods, one call per hook.
        /// </summary>
        private class NonTransactedAccessKeywordDelegate : AstDelegate<TSqlNonTransactedAccessKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Runs the base constructor with the request, then captures the provider. No
            /// validation is done on either argument here.
            /// </summary>
            public NonTransactedAccessKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TSqlNonTransactedAccessKeyword node, TContext ctx)
            {
                owner.VisitNonTransactedAccessKeyword(node, ctx);
            }

            protected override void BeforeChildren(TSqlNonTransactedAccessKeyword node, TContext ctx)
            {
                // BeforeChildren forward. The delegate takes no part in visiting the children; it
                // only reports this hook to the owner.
                owner.BeforeChildrenNonTransactedAccessKeyword(node, ctx);
            }

            protected override void AfterChildren(TSqlNonTransactedAccessKeyword node, TContext ctx)
            {
                owner.AfterChildrenNonTransactedAccessKeyword(node, ctx);
            }

            protected override void EnterNode(TSqlNonTransactedAccessKeyword node, TContext ctx)
            {
                owner.EnterNodeNonTransactedAccessKeyword(node, ctx);
            }

            protected override void ExitNode(TSqlNonTransactedAccessKeyword node, TContext ctx)
            {
                owner.ExitNodeNonTransactedAccessKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Forwarding delegate for TSqlOffWithoutDataRecoveryKeywords nodes. The plural suffix in
        /// the node type is used in the provider method names as well, and both must stay matched.
        /// </summary>
        private class OffWithoutDataRecoveryKeywordsDelegate : AstDelegate<TSqlOffWithoutDataRecoveryKeywords, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public OffWithoutDataRecoveryKeywordsDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TSqlOffWithoutDataRecoveryKeywords node, TContext ctx)
            {
                // Visit forward to VisitOffWithoutDataRecoveryKeywords, with the typed node and
                // context passed through.
                owner.VisitOffWithoutDataRecoveryKeywords(node, ctx);
            }

            protected override void BeforeChildren(TSqlOffWithoutDataRecoveryKeywords node, TContext ctx)
            {
                owner.BeforeChildrenOffWithoutDataRecoveryKeywords(node, ctx);
            }

            protected override void AfterChildren(TSqlOffWithoutDataRecoveryKeywords node, TContext ctx)
            {
                owner.AfterChildrenOffWithoutDataRecoveryKeywords(node, ctx);
            }

            protected override void EnterNode(TSqlOffWithoutDataRecoveryKeywords node, TContext ctx)
            {
                owner.EnterNodeOffWithoutDataRecoveryKeywords(node, ctx);
            }

            protected override void ExitNode(TSqlOffWithoutDataRecoveryKeywords node, TContext ctx)
            {
                owner.ExitNodeOffWithoutDataRecoveryKeywords(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for TSqlPercentRowsKeyword nodes that forwards each traversal hook to the
        /// provider's PercentRowsKeyword methods.
        /// </summary>
        private class PercentRowsKeywordDelegate : AstDelegate<TSqlPercentRowsKeyword, TContext>
        {
            /// <summary>
            /// The only field. With no per-node data kept, repeated visits through this delegate
            /// don't interfere with each other here.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            public PercentRowsKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TSqlPercentRowsKeyword node, TContext ctx)
            {
                owner.VisitPercentRowsKeyword(node, ctx);
            }

            protected override void BeforeChildren(TSqlPercentRowsKeyword node, TContext ctx)
            {
                owner.BeforeChildrenPercentRowsKeyword(node, ctx);
            }

            protected override void AfterChildren(TSqlPercentRowsKeyword node, TContext ctx)
            {
                owner.AfterChildrenPercentRowsKeyword(node, ctx);
            }

            protected override void EnterNode(TSqlPercentRowsKeyword node, TContext ctx)
            {
                // EnterNode forward for percent-rows keyword nodes.
                owner.EnterNodePercentRowsKeyword(node, ctx);
            }

            protected override void ExitNode(TSqlPercentRowsKeyword node, TContext ctx)
            {
                owner.ExitNodePercentRowsKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Routes hooks for TSqlPermissionsKeyword nodes to the owner's PermissionsKeyword methods
        /// without adding behaviour.
        /// </summary>
        private class PermissionsKeywordDelegate : AstDelegate<TSqlPermissionsKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Captures the provider after the base has taken the request. Hooks rely on this
            /// assignment having happened.
            /// </summary>
            public PermissionsKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TSqlPermissionsKeyword node, TContext ctx)
            {
                owner.VisitPermissionsKeyword(node, ctx);
            }

            protected override void BeforeChildren(TSqlPermissionsKeyword node, TContext ctx)
            {
                owner.BeforeChildrenPermissionsKeyword(node, ctx);
            }

            protected override void AfterChildren(TSqlPermissionsKeyword node, TContext ctx)
            {
                owner.AfterChildrenPermissionsKeyword(node, ctx);
            }

            protected override void EnterNode(TSqlPermissionsKeyword node, TContext ctx)
            {
                owner.EnterNodePermissionsKeyword(node, ctx);
            }

            protected override void ExitNode(TSqlPermissionsKeyword node, TContext ctx)
            {
                owner.ExitNodePermissionsKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlProcedureOrProcKeyword nodes, built on the same five-hook pattern as
        /// the other nested classes.
        /// </summary>
        private class ProcedureOrProcKeywordDelegate : AstDelegate<TSqlProcedureOrProcKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public ProcedureOrProcKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TSqlProcedureOrProcKeyword node, TContext ctx)
            {
                owner.VisitProcedureOrProcKeyword(node, ctx);
            }

            protected override void BeforeChildren(TSqlProcedureOrProcKeyword node, TContext ctx)
            {
                owner.BeforeChildrenProcedureOrProcKeyword(node, ctx);
            }

            /// <summary>
            /// AfterChildren forward to AfterChildrenProcedureOrProcKeyword. ctx is the caller's
            /// object, not a copy made here.
            /// </summary>
            protected override void AfterChildren(TSqlProcedureOrProcKeyword node, TContext ctx)
            {
                owner.AfterChildrenProcedureOrProcKeyword(node, ctx);
            }

            protected override void EnterNode(TSqlProcedureOrProcKeyword node, TContext ctx)
            {
                owner.EnterNodeProcedureOrProcKeyword(node, ctx);
            }

            protected override void ExitNode(TSqlProcedureOrProcKeyword node, TContext ctx)
            {
                owner.ExitNodeProcedureOrProcKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Forwards traversal hooks for TSqlPropertyKeyword nodes to the provider's PropertyKeyword
        /// methods.
        /// </summary>
        private class PropertyKeywordDelegate : AstDelegate<TSqlPropertyKeyword, TContext>
        {
            /// <summary>
            /// Provider reference, fixed at construction.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            public PropertyKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TSqlPropertyKeyword node, TContext ctx)
            {
                owner.VisitPropertyKeyword(node, ctx);
            }

            protected override void BeforeChildren(TSqlPropertyKeyword node, TContext ctx)
            {
                owner.BeforeChildrenPropertyKeyword(node, ctx);
            }

            protected override void AfterChildren(TSqlPropertyKeyword node, TContext ctx)
            {
                owner.AfterChildrenPropertyKeyword(node, ctx);
            }

            protected override void EnterNode(TSqlPropertyKeyword node, TContext ctx)
            {
                // EnterNode forward. Whatever the provider does on entry for property keywords
                // lives in EnterNodePropertyKeyword.
                owner.EnterNodePropertyKeyword(node, ctx);
            }

            protected override void ExitNode(TSqlPropertyKeyword node, TContext ctx)
            {
                owner.ExitNodePropertyKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Same forwarding shape for TSqlPunctuator nodes, the only node type in this file not
        /// named as a keyword. Its hooks go to the owner's Punctuator-suffixed methods.
        /// </summary>
        private class PunctuatorDelegate : AstDelegate<TSqlPunctuator, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public PunctuatorDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TSqlPunctuator node, TContext ctx)
            {
                // Visit forward for punctuator nodes, with node and ctx handed on unchanged.
                owner.VisitPunctuator(node, ctx);
            }

            protected override void BeforeChildren(TSqlPunctuator node, TContext ctx)
            {
                owner.BeforeChildrenPunctuator(node, ctx);
            }

            protected override void AfterChildren(TSqlPunctuator node, TContext ctx)
            {
                owner.AfterChildrenPunctuator(node, ctx);
            }

            protected override void EnterNode(TSqlPunctuator node, TContext ctx)
            {
                owner.EnterNodePunctuator(node, ctx);
            }

            protected override void ExitNode(TSqlPunctuator node, TContext ctx)
            {
                owner.ExitNodePunctuator(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for TSqlQueryHintOptionKeyword nodes. Each override is a single call to the
        /// provider method sharing its hook name.
        /// </summary>
        private class QueryHintOptionKeywordDelegate : AstDelegate<TSqlQueryHintOptionKeyword, TContext>
        {
            /// <summary>
            /// Readonly provider reference used by the overrides below.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            public QueryHintOptionKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TSqlQueryHintOptionKeyword node, TContext ctx)
            {
                owner.VisitQueryHintOptionKeyword(node, ctx);
            }

            protected override void BeforeChildren(TSqlQueryHintOptionKeyword node, TContext ctx)
            {
                owner.BeforeChildrenQueryHintOptionKeyword(node, ctx);
            }

            protected override void AfterChildren(TSqlQueryHintOptionKeyword node, TContext ctx)
            {
                owner.AfterChildrenQueryHintOptionKeyword(node, ctx);
            }

            protected override void EnterNode(TSqlQueryHintOptionKeyword node, TContext ctx)
            {
                owner.EnterNodeQueryHintOptionKeyword(node, ctx);
            }

            protected override void ExitNode(TSqlQueryHintOptionKeyword node, TContext ctx)
            {
                // Last forward for query-hint option keyword nodes. The delegate has no cleanup of
                // its own.
                owner.ExitNodeQueryHintOptionKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Routes hooks for TSqlQueryStoreKeyword nodes to the owner's QueryStoreKeyword methods.
        /// </summary>
        private class QueryStoreKeywordDelegate : AstDelegate<TSqlQueryStoreKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes to the base; the owner is kept for the hooks. The two are not
            /// linked in this class.
            /// </summary>
            public QueryStoreKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TSqlQueryStoreKeyword node, TContext ctx)
            {
                owner.VisitQueryStoreKeyword(node, ctx);
            }

            protected override void BeforeChildren(TSqlQueryStoreKeyword node, TContext ctx)
            {
                owner.BeforeChildrenQueryStoreKeyword(node, ctx);
            }

            protected override void AfterChildren(TSqlQueryStoreKeyword node, TContext ctx)
            {
                // AfterChildren forward to AfterChildrenQueryStoreKeyword.
                owner.AfterChildrenQueryStoreKeyword(node, ctx);
            }

            protected override void EnterNode(TSqlQueryStoreKeyword node, TContext ctx)
            {
                owner.EnterNodeQueryStoreKeyword(node, ctx);
            }

            protected override void ExitNode(TSqlQueryStoreKeyword node, TContext ctx)
            {
                owner.ExitNodeQueryStoreKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Forwarding delegate for TSqlRaiserrorOptionKeyword nodes, mapping each of the five hooks
        /// onto its RaiserrorOptionKeyword provider method.
        /// </summary>
        private class RaiserrorOptionKeywordDelegate : AstDelegate<TSqlRaiserrorOptionKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public RaiserrorOptionKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            /// <summary>
            /// Visit forward. The node's typed form reaches the owner, so the provider method needs
            /// no cast.
            /// </summary>
            protected override void Visit(TSqlRaiserrorOptionKeyword node, TContext ctx)
            {
                owner.VisitRaiserrorOptionKeyword(node, ctx);
            }

            protected override void BeforeChildren(TSqlRaiserrorOptionKeyword node, TContext ctx)
            {
                owner.BeforeChildrenRaiserrorOptionKeyword(node, ctx);
            }

            protected override void AfterChildren(TSqlRaiserrorOptionKeyword node, TContext ctx)
            {
                owner.AfterChildrenRaiserrorOptionKeyword(node, ctx);
            }

            protected override void EnterNode(TSqlRaiserrorOptionKeyword node, TContext ctx)
            {
                owner.EnterNodeRaiserrorOptionKeyword(node, ctx);
            }

            protected override void ExitNode(TSqlRaiserrorOptionKeyword node, TContext ctx)
            {
                owner.ExitNodeRaiserrorOptionKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for TSqlRandomizedDeterministicKeyword nodes, following the same stateless
        /// forwarding pattern as the rest of the file.
        /// </summary>
        private class RandomizedDeterministicKeywordDelegate : AstDelegate<TSqlRandomizedDeterministicKeyword, TContext>
        {
            /// <summary>
            /// Provider reference. It is readonly, so it cannot be swapped between traversals.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            public RandomizedDeterministicKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TSqlRandomizedDeterministicKeyword node, TContext ctx)
            {
                owner.VisitRandomizedDeterministicKeyword(node, ctx);
            }

            protected override void BeforeChildren(TSqlRandomizedDeterministicKeyword node, TContext ctx)
            {
                owner.BeforeChildrenRandomizedDeterministicKeyword(node, ctx);
            }

            protected override void AfterChildren(TSqlRandomizedDeterministicKeyword node, TContext ctx)
            {
                owner.AfterChildrenRandomizedDeterministicKeyword(node, ctx);
            }

            protected override void EnterNode(TSqlRandomizedDeterministicKeyword node, TContext ctx)
            {
                // EnterNode forward to EnterNodeRandomizedDeterministicKeyword.
                owner.EnterNodeRandomizedDeterministicKeyword(node, ctx);
            }

            protected override void ExitNode(TSqlRandomizedDeterministicKeyword node, TContext ctx)
            {
                owner.ExitNodeRandomizedDeterministicKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for TSqlRecoveryNorecoveryKeyword nodes. Its five hooks forward to the
        /// provider's RecoveryNorecoveryKeyword methods.
        /// </summary>
        private class RecoveryNorecoveryKeywordDelegate : AstDelegate<TSqlRecoveryNorecoveryKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider after the base constructor has taken the request.
            /// </summary>
            public RecoveryNorecoveryKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TSqlRecoveryNorecoveryKeyword node, TContext ctx)
            {
                owner.VisitRecoveryNorecoveryKeyword(node, ctx);
            }

            protected override void BeforeChildren(TSqlRecoveryNorecoveryKeyword node, TContext ctx)
            {
                owner.BeforeChildrenRecoveryNorecoveryKeyword(node, ctx);
            }

            protected override void AfterChildren(TSqlRecoveryNorecoveryKeyword node, TContext ctx)
            {
                owner.AfterChildrenRecoveryNorecoveryKeyword(node, ctx);
            }

            protected override void EnterNode(TSqlRecoveryNorecoveryKeyword node, TContext ctx)
            {
                owner.EnterNodeRecoveryNorecoveryKeyword(node, ctx);
            }

            /// <summary>
            /// ExitNode forward. After this call, the delegate has nothing left to do for the node.
            /// </summary>
            protected override void ExitNode(TSqlRecoveryNorecoveryKeyword node, TContext ctx)
            {
                owner.ExitNodeRecoveryNorecoveryKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Routes hooks for TSqlRestoreDatabaseOptionKeyword nodes to the owner's
        /// RestoreDatabaseOptionKeyword methods.
        /// </summary>
        private class RestoreDatabaseOptionKeywordDelegate : AstDelegate<TSqlRestoreDatabaseOptionKeyword, TContext>
        {
            /// <summary>
            /// Readonly provider link shared by the five overrides.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            public RestoreDatabaseOptionKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(TSqlRestoreDatabaseOptionKeyword node, TContext ctx)
            {
                owner.VisitRestoreDatabaseOptionKeyword(node, ctx);
            }

            protected override void BeforeChildren(TSqlRestoreDatabaseOptionKeyword node, TContext ctx)
            {
                owner.BeforeChildrenRestoreDatabaseOptionKeyword(node, ctx);
            }

            /// <summary>
            /// AfterChildren forward for restore-database option keyword nodes.
            /// </summary>
            protected override void AfterChildren(TSqlRestoreDatabaseOptionKeyword node, TContext ctx)
            {
                owner.AfterChildrenRestoreDatabaseOptionKeyword(node, ctx);
            }

            protected override void EnterNode(TSqlRestoreDatabaseOptionKeyword node, TContext ctx)
            {
                owner.EnterNodeRestoreDatabaseOptionKeyword(node, ctx);
            }

            protected override void ExitNode(TSqlRestoreDatabaseOptionKeyword node, TContext ctx)
            {
                owner.ExitNodeRestoreDatabaseOptionKeyword(node, ctx);
            }
        }

        private partial class RetentionPeriodKeywordDelegate : AstDelegate<TSqlRetentionPeriodKeyword, TContext>
        {
            /// <summary>
            /// Provider reference for TSqlRetentionPeriodKeyword hooks, assigned once in the
            /// constructor below.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Gives the request to the AstDelegate base and keeps the provider. Neither argument
            /// is checked here.
            /// </summary>
            public RetentionPeriodKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            /// <summary>
            /// Visit forward to VisitRetentionPeriodKeyword, with node and ctx passed on unchanged.
            /// </summary>
            protected override void Visit(TSqlRetentionPeriodKeyword node, TContext ctx)
            {
                owner.VisitRetentionPeriodKeyword(node, ctx);
            }

            /// <summary>
            /// BeforeChildren forward to BeforeChildrenRetentionPeriodKeyword. As with the other
            /// hooks, any exception from the owner propagates.
            /// </summary>
            protected override void BeforeChildren(TSqlRetentionPeriodKeyword node, TContext ctx)
            {
                owner.BeforeChildrenRetentionPeriodKeyword(node, ctx);
            }
        }
    }
}
