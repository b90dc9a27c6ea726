/*
 * Routes visitor callbacks for the PostgreSQL AST node types PgPredicateKeyword through
 * PgCommentOnOperator back to the enclosing PgDelegateProvider. Each nested class derives from
 * AstDelegate for one node type. It is built with the owning provider and a VisitorRequest, passes
 * the request to its base and keeps the provider in a readonly field. Its hook overrides contain
 * no logic: each calls the provider method whose name is the hook name followed by the node type
 * name without its Pg prefix, passing the same node and context objects. When each hook runs is
 * decided by the AstDelegate base, and the only fields declared here are the owner references.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
    public abstract partial class PgDelegateProvider<TContext>
      : SqlDelegateProvider<TContext>
    {
        private partial class PredicateKeywordDelegate : AstDelegate<PgPredicateKeyword, TContext>
        {
            /// <summary>
            /// Sends the exit hook for a PgPredicateKeyword node, with its context untouched, to
            /// the provider's ExitNodePredicateKeyword, so the provider decides what leaving such a
            /// node does.
            /// </summary>
            protected override void ExitNode(PgPredicateKeyword node, TContext ctx)
            {
              owner.ExitNodePredicateKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Adapter from the generic traversal to the provider for PgPseudoTypeKeyword nodes. All
        /// five overrides are single forwarding calls with no checks, so a null node or context
        /// reaches the owner's PseudoTypeKeyword methods exactly as received.
        /// </summary>
        private class PseudoTypeKeywordDelegate : AstDelegate<PgPseudoTypeKeyword, TContext>
        {
            /// <summary>
            /// Set once by the constructor and read by every hook below; being readonly, it binds
            /// one delegate instance to a single provider for its whole life.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes straight to the AstDelegate base and owner is stored without a null
            /// check, so a null owner only shows up as a NullReferenceException when the first hook
            /// runs.
            /// </summary>
            public PseudoTypeKeywordDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Trace: if the base calls Visit with node n and context c, the call becomes
            /// owner.VisitPseudoTypeKeyword(n, c), so that provider method is the entire visit
            /// behaviour for this node type.
            /// </summary>
            protected override void Visit(PgPseudoTypeKeyword node, TContext ctx)
            {
                owner.VisitPseudoTypeKeyword(node, ctx);
            }

            protected override void BeforeChildren(PgPseudoTypeKeyword node, TContext ctx)
            {
              owner.BeforeChildrenPseudoTypeKeyword(node, ctx);
            }

            protected override void AfterChildren(PgPseudoTypeKeyword node, TContext ctx)
            {
              owner.AfterChildrenPseudoTypeKeyword(node, ctx);
            }

            /// <summary>
            /// EnterNode and BeforeChildren reach different provider methods, so work placed in one
            /// is not repeated by the other.
            /// </summary>
            protected override void EnterNode(PgPseudoTypeKeyword node, TContext ctx)
            {
              owner.EnterNodePseudoTypeKeyword(node, ctx);
            }

            protected override void ExitNode(PgPseudoTypeKeyword node, TContext ctx)
            {
              owner.ExitNodePseudoTypeKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgPunctuator nodes to the provider's Punctuator hooks; besides owner it keeps no
        /// per-node state, so nothing carries over between punctuator nodes inside the delegate
        /// itself.
        /// </summary>
        private class PunctuatorDelegate : AstDelegate<PgPunctuator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Same construction contract as the other delegates here: request to the base,
            /// provider kept for forwarding.
            /// </summary>
            public PunctuatorDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgPunctuator node, TContext ctx)
            {
                owner.VisitPunctuator(node, ctx);
            }

            /// <summary>
            /// BeforeChildren and AfterChildren forward to separate provider methods, so a pass
            /// that opens something around a punctuator's children must keep it, in ctx or on the
            /// provider, from BeforeChildrenPunctuator until AfterChildrenPunctuator.
            /// </summary>
            protected override void BeforeChildren(PgPunctuator node, TContext ctx)
            {
              owner.BeforeChildrenPunctuator(node, ctx);
            }

            protected override void AfterChildren(PgPunctuator node, TContext ctx)
            {
              owner.AfterChildrenPunctuator(node, ctx);
            }

            protected override void EnterNode(PgPunctuator node, TContext ctx)
            {
              owner.EnterNodePunctuator(node, ctx);
            }

            /// <summary>
            /// Trace: an exit event for punctuator node p with context c becomes
            /// owner.ExitNodePunctuator(p, c) and nothing else.
            /// </summary>
            protected override void ExitNode(PgPunctuator node, TContext ctx)
            {
              owner.ExitNodePunctuator(node, ctx);
            }
        }

        /// <summary>
        /// Forwards all five hooks for PgRaiseLevelKeyword to the RaiseLevelKeyword methods of the
        /// provider. The names are bound by direct calls, so renaming a node type or one of these
        /// provider methods means editing this class too.
        /// </summary>
        private class RaiseLevelKeywordDelegate : AstDelegate<PgRaiseLevelKeyword, TContext>
        {
            /// <summary>
            /// The only link back to the provider; every RaiseLevelKeyword hook depends on it being
            /// set by the constructor.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            public RaiseLevelKeywordDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgRaiseLevelKeyword node, TContext ctx)
            {
                // The node keeps its static type PgRaiseLevelKeyword here, so the provider method
                // receives it without any cast.
                owner.VisitRaiseLevelKeyword(node, ctx);
            }

            protected override void BeforeChildren(PgRaiseLevelKeyword node, TContext ctx)
            {
              owner.BeforeChildrenRaiseLevelKeyword(node, ctx);
            }

            protected override void AfterChildren(PgRaiseLevelKeyword node, TContext ctx)
            {
              owner.AfterChildrenRaiseLevelKeyword(node, ctx);
            }

            protected override void EnterNode(PgRaiseLevelKeyword node, TContext ctx)
            {
              owner.EnterNodeRaiseLevelKeyword(node, ctx);
            }

            protected override void ExitNode(PgRaiseLevelKeyword node, TContext ctx)
            {
              owner.ExitNodeRaiseLevelKeyword(node, ctx);
            }
        }

        /// <summary>
        /// The generic argument PgRangeOrListOrHashKeyword fixes which node class these overrides
        /// accept, so they receive an already typed node and the provider methods can take that
        /// type directly.
        /// </summary>
        private class RangeOrListOrHashKeywordDelegate : AstDelegate<PgRangeOrListOrHashKeyword, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider; the request is handled by the AstDelegate base and is not kept
            /// here.
            /// </summary>
            public RangeOrListOrHashKeywordDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgRangeOrListOrHashKeyword node, TContext ctx)
            {
                owner.VisitRangeOrListOrHashKeyword(node, ctx);
            }

            protected override void BeforeChildren(PgRangeOrListOrHashKeyword node, TContext ctx)
            {
              owner.BeforeChildrenRangeOrListOrHashKeyword(node, ctx);
            }

            protected override void AfterChildren(PgRangeOrListOrHashKeyword node, TContext ctx)
            {
              owner.AfterChildrenRangeOrListOrHashKeyword(node, ctx);
            }

            /// <summary>
            /// Trace: entering node r with context c calls
            /// owner.EnterNodeRangeOrListOrHashKeyword(r, c); the matching exit goes to
            /// ExitNodeRangeOrListOrHashKeyword below.
            /// </summary>
            protected override void EnterNode(PgRangeOrListOrHashKeyword node, TContext ctx)
            {
              owner.EnterNodeRangeOrListOrHashKeyword(node, ctx);
            }

            protected override void ExitNode(PgRangeOrListOrHashKeyword node, TContext ctx)
            {
              owner.ExitNodeRangeOrListOrHashKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Forwarding adapter for PgReferenceKeyword. The context is passed on exactly as received
        /// and never replaced or wrapped, so the provider sees the same ctx argument the base
        /// supplied.
        /// </summary>
        private class ReferenceKeywordDelegate : AstDelegate<PgReferenceKeyword, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Like every constructor here it takes owner first and request second, and the request
            /// is the only thing given to the base.
            /// </summary>
            public ReferenceKeywordDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgReferenceKeyword node, TContext ctx)
            {
                owner.VisitReferenceKeyword(node, ctx);
            }

            protected override void BeforeChildren(PgReferenceKeyword node, TContext ctx)
            {
              owner.BeforeChildrenReferenceKeyword(node, ctx);
            }

            protected override void AfterChildren(PgReferenceKeyword node, TContext ctx)
            {
              owner.AfterChildrenReferenceKeyword(node, ctx);
            }

            protected override void EnterNode(PgReferenceKeyword node, TContext ctx)
            {
              owner.EnterNodeReferenceKeyword(node, ctx);
            }

            /// <summary>
            /// Exit is forwarded last in source order only; the order in which the hooks actually
            /// run is set by the base.
            /// </summary>
            protected override void ExitNode(PgReferenceKeyword node, TContext ctx)
            {
              owner.ExitNodeReferenceKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Maps PgReplicaAlwaysKeyword traversal events onto the provider. The class is private and
        /// nested, so only code inside PgDelegateProvider&lt;TContext&gt; can create it.
        /// </summary>
        private class ReplicaAlwaysKeywordDelegate : AstDelegate<PgReplicaAlwaysKeyword, TContext>
        {
            /// <summary>
            /// Readonly reference to the creating provider; the hooks below read it and nothing
            /// else.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            public ReplicaAlwaysKeywordDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Trace: visiting keyword k with context c calls owner.VisitReplicaAlwaysKeyword(k, c)
            /// and returns with nothing more done here.
            /// </summary>
            protected override void Visit(PgReplicaAlwaysKeyword node, TContext ctx)
            {
                owner.VisitReplicaAlwaysKeyword(node, ctx);
            }

            protected override void BeforeChildren(PgReplicaAlwaysKeyword node, TContext ctx)
            {
              owner.BeforeChildrenReplicaAlwaysKeyword(node, ctx);
            }

            protected override void AfterChildren(PgReplicaAlwaysKeyword node, TContext ctx)
            {
              owner.AfterChildrenReplicaAlwaysKeyword(node, ctx);
            }

            protected override void EnterNode(PgReplicaAlwaysKeyword node, TContext ctx)
            {
              owner.EnterNodeReplicaAlwaysKeyword(node, ctx);
            }

            protected override void ExitNode(PgReplicaAlwaysKeyword node, TContext ctx)
            {
              owner.ExitNodeReplicaAlwaysKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for PgRoleSpecificationKeyword. EnterNode and ExitNode are separate from
        /// BeforeChildren and AfterChildren and reach separate provider methods; which of them the
        /// base calls, and when, is decided in AstDelegate rather than here.
        /// </summary>
        private class RoleSpecificationKeywordDelegate : AstDelegate<PgRoleSpecificationKeyword, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Passes request to the base before the body runs, so owner is assigned only after
            /// base construction has finished.
            /// </summary>
            public RoleSpecificationKeywordDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgRoleSpecificationKeyword node, TContext ctx)
            {
                owner.VisitRoleSpecificationKeyword(node, ctx);
            }

            /// <summary>
            /// Forwarding in BeforeChildren lets the provider act between a role specification node
            /// and its children without this class knowing what those children are.
            /// </summary>
            protected override void BeforeChildren(PgRoleSpecificationKeyword node, TContext ctx)
            {
              owner.BeforeChildrenRoleSpecificationKeyword(node, ctx);
            }

            protected override void AfterChildren(PgRoleSpecificationKeyword node, TContext ctx)
            {
              owner.AfterChildrenRoleSpecificationKeyword(node, ctx);
            }

            protected override void EnterNode(PgRoleSpecificationKeyword node, TContext ctx)
            {
              owner.EnterNodeRoleSpecificationKeyword(node, ctx);
            }

            protected override void ExitNode(PgRoleSpecificationKeyword node, TContext ctx)
            {
              owner.ExitNodeRoleSpecificationKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for PgRowTypeOrTypeKeyword whose five hooks each make one call to the provider
        /// with the same two arguments, so its behaviour is changed in the provider's
        /// RowTypeOrTypeKeyword methods, not here.
        /// </summary>
        private class RowTypeOrTypeKeywordDelegate : AstDelegate<PgRowTypeOrTypeKeyword, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the provider so that all later hooks can reach it.
            /// </summary>
            public RowTypeOrTypeKeywordDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgRowTypeOrTypeKeyword node, TContext ctx)
            {
                owner.VisitRowTypeOrTypeKeyword(node, ctx);
            }

            protected override void BeforeChildren(PgRowTypeOrTypeKeyword node, TContext ctx)
            {
              owner.BeforeChildrenRowTypeOrTypeKeyword(node, ctx);
            }

            /// <summary>
            /// Paired with BeforeChildren above; anything the provider starts there for this node
            /// is closed by AfterChildrenRowTypeOrTypeKeyword.
            /// </summary>
            protected override void AfterChildren(PgRowTypeOrTypeKeyword node, TContext ctx)
            {
              owner.AfterChildrenRowTypeOrTypeKeyword(node, ctx);
            }

            protected override void EnterNode(PgRowTypeOrTypeKeyword node, TContext ctx)
            {
              owner.EnterNodeRowTypeOrTypeKeyword(node, ctx);
            }

            protected override void ExitNode(PgRowTypeOrTypeKeyword node, TContext ctx)
            {
              owner.ExitNodeRowTypeOrTypeKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Connects PgSelectIntoKeyword nodes to the provider's SelectIntoKeyword hooks; there is
        /// no branching, so every node of this type goes through the same five forwarding calls.
        /// </summary>
        private class SelectIntoKeywordDelegate : AstDelegate<PgSelectIntoKeyword, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            public SelectIntoKeywordDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Trace: Visit(s, c) becomes owner.VisitSelectIntoKeyword(s, c); the return value is
            /// void, so nothing comes back to the base from this hook.
            /// </summary>
            protected override void Visit(PgSelectIntoKeyword node, TContext ctx)
            {
                owner.VisitSelectIntoKeyword(node, ctx);
            }

            protected override void BeforeChildren(PgSelectIntoKeyword node, TContext ctx)
            {
              owner.BeforeChildrenSelectIntoKeyword(node, ctx);
            }

            protected override void AfterChildren(PgSelectIntoKeyword node, TContext ctx)
            {
              owner.AfterChildrenSelectIntoKeyword(node, ctx);
            }

            protected override void EnterNode(PgSelectIntoKeyword node, TContext ctx)
            {
              owner.EnterNodeSelectIntoKeyword(node, ctx);
            }

            protected override void ExitNode(PgSelectIntoKeyword node, TContext ctx)
            {
              owner.ExitNodeSelectIntoKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Forwarder for PgSetResetKeyword. It holds only the owner reference, so two such
        /// delegates created for the same provider behave the same way.
        /// </summary>
        private class SetResetKeywordDelegate : AstDelegate<PgSetResetKeyword, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Constructor shared in shape with its siblings; the VisitorRequest is given to
            /// AstDelegate and owner is stored for the hooks.
            /// </summary>
            public SetResetKeywordDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgSetResetKeyword node, TContext ctx)
            {
                owner.VisitSetResetKeyword(node, ctx);
            }

            protected override void BeforeChildren(PgSetResetKeyword node, TContext ctx)
            {
              owner.BeforeChildrenSetResetKeyword(node, ctx);
            }

            protected override void AfterChildren(PgSetResetKeyword node, TContext ctx)
            {
              owner.AfterChildrenSetResetKeyword(node, ctx);
            }

            /// <summary>
            /// Entering a set/reset keyword node is handed to the provider unchanged; the node is
            /// passed as the same object the base supplied.
            /// </summary>
            protected override void EnterNode(PgSetResetKeyword node, TContext ctx)
            {
              owner.EnterNodeSetResetKeyword(node, ctx);
            }

            protected override void ExitNode(PgSetResetKeyword node, TContext ctx)
            {
              owner.ExitNodeSetResetKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Routes PgSetStorageKeyword hooks to the provider's SetStorageKeyword methods, so the
        /// provider is where handling for this keyword has to be written.
        /// </summary>
        private class SetStorageKeywordDelegate : AstDelegate<PgSetStorageKeyword, TContext>
        {
            /// <summary>
            /// Must refer to the same provider whose SetStorageKeyword methods are expected to run;
            /// it is fixed at construction.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            public SetStorageKeywordDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgSetStorageKeyword node, TContext ctx)
            {
                owner.VisitSetStorageKeyword(node, ctx);
            }

            protected override void BeforeChildren(PgSetStorageKeyword node, TContext ctx)
            {
              owner.BeforeChildrenSetStorageKeyword(node, ctx);
            }

            protected override void AfterChildren(PgSetStorageKeyword node, TContext ctx)
            {
              owner.AfterChildrenSetStorageKeyword(node, ctx);
            }

            protected override void EnterNode(PgSetStorageKeyword node, TContext ctx)
            {
              owner.EnterNodeSetStorageKeyword(node, ctx);
            }

            /// <summary>
            /// Trace: ExitNode(x, c) calls owner.ExitNodeSetStorageKeyword(x, c) after any exit
            /// work the caller has already done.
            /// </summary>
            protected override void ExitNode(PgSetStorageKeyword node, TContext ctx)
            {
              owner.ExitNodeSetStorageKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for PgTypeAliasKeyword: each hook passes the node and context to the provider
        /// method of the same hook name with TypeAliasKeyword appended.
        /// </summary>
        private class TypeAliasKeywordDelegate : AstDelegate<PgTypeAliasKeyword, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is passed on to the base and not read here; owner is the only state the
            /// class keeps.
            /// </summary>
            public TypeAliasKeywordDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgTypeAliasKeyword node, TContext ctx)
            {
                owner.VisitTypeAliasKeyword(node, ctx);
            }

            /// <summary>
            /// BeforeChildren for a type alias keyword lets the provider prepare ctx before any
            /// children of that node are handled.
            /// </summary>
            protected override void BeforeChildren(PgTypeAliasKeyword node, TContext ctx)
            {
              owner.BeforeChildrenTypeAliasKeyword(node, ctx);
            }

            protected override void AfterChildren(PgTypeAliasKeyword node, TContext ctx)
            {
              owner.AfterChildrenTypeAliasKeyword(node, ctx);
            }

            protected override void EnterNode(PgTypeAliasKeyword node, TContext ctx)
            {
              owner.EnterNodeTypeAliasKeyword(node, ctx);
            }

            protected override void ExitNode(PgTypeAliasKeyword node, TContext ctx)
            {
              owner.ExitNodeTypeAliasKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for PgUserDefinedOperator nodes; it forwards all five hooks to the provider's
        /// UserDefinedOperator methods and does nothing else.
        /// </summary>
        private class UserDefinedOperatorDelegate : AstDelegate<PgUserDefinedOperator, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Takes the provider that will receive the operator hooks and the request that
            /// configures the base.
            /// </summary>
            public UserDefinedOperatorDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Trace: Visit(o, c) becomes owner.VisitUserDefinedOperator(o, c); the operator node
            /// is passed on without being inspected.
            /// </summary>
            protected override void Visit(PgUserDefinedOperator node, TContext ctx)
            {
                owner.VisitUserDefinedOperator(node, ctx);
            }

            protected override void BeforeChildren(PgUserDefinedOperator node, TContext ctx)
            {
              owner.BeforeChildrenUserDefinedOperator(node, ctx);
            }

            protected override void AfterChildren(PgUserDefinedOperator node, TContext ctx)
            {
              owner.AfterChildrenUserDefinedOperator(node, ctx);
            }

            protected override void EnterNode(PgUserDefinedOperator node, TContext ctx)
            {
              owner.EnterNodeUserDefinedOperator(node, ctx);
            }

            protected override void ExitNode(PgUserDefinedOperator node, TContext ctx)
            {
              owner.ExitNodeUserDefinedOperator(node, ctx);
            }
        }

        /// <summary>
        /// Forwards the hooks for PgAggregateSignatureAll to the provider's AggregateSignatureAll
        /// methods. It is one of three aggregate-signature delegates here, each bound to its own
        /// node type and provider methods.
        /// </summary>
        private class AggregateSignatureAllDelegate : AstDelegate<PgAggregateSignatureAll, TContext>
        {
            /// <summary>
            /// Reference back to the provider, assigned once and read by each hook.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            public AggregateSignatureAllDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgAggregateSignatureAll node, TContext ctx)
            {
                owner.VisitAggregateSignatureAll(node, ctx);
            }

            protected override void BeforeChildren(PgAggregateSignatureAll node, TContext ctx)
            {
              owner.BeforeChildrenAggregateSignatureAll(node, ctx);
            }

            /// <summary>
            /// AfterChildren runs the provider's AggregateSignatureAll follow-up; the delegate
            /// itself has nothing to finish.
            /// </summary>
            protected override void AfterChildren(PgAggregateSignatureAll node, TContext ctx)
            {
              owner.AfterChildrenAggregateSignatureAll(node, ctx);
            }

            protected override void EnterNode(PgAggregateSignatureAll node, TContext ctx)
            {
              owner.EnterNodeAggregateSignatureAll(node, ctx);
            }

            protected override void ExitNode(PgAggregateSignatureAll node, TContext ctx)
            {
              owner.ExitNodeAggregateSignatureAll(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for PgAggregateSignatureArgType, with hooks forwarding to the
        /// AggregateSignatureArgType methods, so handling for this node is kept apart from the
        /// other aggregate signature types.
        /// </summary>
        private class AggregateSignatureArgTypeDelegate : AstDelegate<PgAggregateSignatureArgType, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// As in the other delegates, the request is given to the base and owner is kept.
            /// </summary>
            public AggregateSignatureArgTypeDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgAggregateSignatureArgType node, TContext ctx)
            {
                owner.VisitAggregateSignatureArgType(node, ctx);
            }

            protected override void BeforeChildren(PgAggregateSignatureArgType node, TContext ctx)
            {
              owner.BeforeChildrenAggregateSignatureArgType(node, ctx);
            }

            protected override void AfterChildren(PgAggregateSignatureArgType node, TContext ctx)
            {
              owner.AfterChildrenAggregateSignatureArgType(node, ctx);
            }

            /// <summary>
            /// Trace: EnterNode(a, c) calls owner.EnterNodeAggregateSignatureArgType(a, c); the
            /// node is neither checked nor changed before the call.
            /// </summary>
            protected override void EnterNode(PgAggregateSignatureArgType node, TContext ctx)
            {
              owner.EnterNodeAggregateSignatureArgType(node, ctx);
            }

            protected override void ExitNode(PgAggregateSignatureArgType node, TContext ctx)
            {
              owner.ExitNodeAggregateSignatureArgType(node, ctx);
            }
        }

        /// <summary>
        /// Routes PgAggregateSignatureOrderBy nodes to the provider's AggregateSignatureOrderBy
        /// hooks; splitting before-children and after-children work lets the provider act on either
        /// side of the children of this node.
        /// </summary>
        private class AggregateSignatureOrderByDelegate : AstDelegate<PgAggregateSignatureOrderBy, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider for the five OrderBy forwarding hooks.
            /// </summary>
            public AggregateSignatureOrderByDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgAggregateSignatureOrderBy node, TContext ctx)
            {
                owner.VisitAggregateSignatureOrderBy(node, ctx);
            }

            protected override void BeforeChildren(PgAggregateSignatureOrderBy node, TContext ctx)
            {
              owner.BeforeChildrenAggregateSignatureOrderBy(node, ctx);
            }

            protected override void AfterChildren(PgAggregateSignatureOrderBy node, TContext ctx)
            {
              owner.AfterChildrenAggregateSignatureOrderBy(node, ctx);
            }

            protected override void EnterNode(PgAggregateSignatureOrderBy node, TContext ctx)
            {
              owner.EnterNodeAggregateSignatureOrderBy(node, ctx);
            }

            /// <summary>
            /// Exit is forwarded like the other hooks, with the same node and context.
            /// </summary>
            protected override void ExitNode(PgAggregateSignatureOrderBy node, TContext ctx)
            {
              owner.ExitNodeAggregateSignatureOrderBy(node, ctx);
            }
        }

        /// <summary>
        /// First of the comment-on delegates; it binds PgCommentOnAccess nodes to the provider's
        /// CommentOnAccess methods with plain forwarding calls.
        /// </summary>
        private class CommentOnAccessDelegate : AstDelegate<PgCommentOnAccess, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Takes the same two arguments as its siblings, so these delegates can all be built
            /// the same way.
            /// </summary>
            public CommentOnAccessDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Trace: Visit(n, c) on an access node becomes owner.VisitCommentOnAccess(n, c).
            /// </summary>
            protected override void Visit(PgCommentOnAccess node, TContext ctx)
            {
                owner.VisitCommentOnAccess(node, ctx);
            }

            protected override void BeforeChildren(PgCommentOnAccess node, TContext ctx)
            {
              owner.BeforeChildrenCommentOnAccess(node, ctx);
            }

            protected override void AfterChildren(PgCommentOnAccess node, TContext ctx)
            {
              owner.AfterChildrenCommentOnAccess(node, ctx);
            }

            protected override void EnterNode(PgCommentOnAccess node, TContext ctx)
            {
              owner.EnterNodeCommentOnAccess(node, ctx);
            }

            protected override void ExitNode(PgCommentOnAccess node, TContext ctx)
            {
              owner.ExitNodeCommentOnAccess(node, ctx);
            }
        }

        /// <summary>
        /// Forwarder for PgCommentOnAggregate; behaviour for this node belongs in the provider's
        /// CommentOnAggregate methods, which receive the node and context unchanged.
        /// </summary>
        private class CommentOnAggregateDelegate : AstDelegate<PgCommentOnAggregate, TContext>
        {
            /// <summary>
            /// Readonly link to the owning provider; never reassigned after construction.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            public CommentOnAggregateDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgCommentOnAggregate node, TContext ctx)
            {
                owner.VisitCommentOnAggregate(node, ctx);
            }

            /// <summary>
            /// BeforeChildren is sent to the provider before the aggregate node's children are
            /// handled, so ctx can be set up for them there.
            /// </summary>
            protected override void BeforeChildren(PgCommentOnAggregate node, TContext ctx)
            {
              owner.BeforeChildrenCommentOnAggregate(node, ctx);
            }

            protected override void AfterChildren(PgCommentOnAggregate node, TContext ctx)
            {
              owner.AfterChildrenCommentOnAggregate(node, ctx);
            }

            protected override void EnterNode(PgCommentOnAggregate node, TContext ctx)
            {
              owner.EnterNodeCommentOnAggregate(node, ctx);
            }

            protected override void ExitNode(PgCommentOnAggregate node, TContext ctx)
            {
              owner.ExitNodeCommentOnAggregate(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for PgCommentOnCast with five one-line hooks; the cast node type is fixed by the
        /// generic argument, so no type test is needed.
        /// </summary>
        private class CommentOnCastDelegate : AstDelegate<PgCommentOnCast, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Request to the base, provider to the field; no other setup.
            /// </summary>
            public CommentOnCastDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgCommentOnCast node, TContext ctx)
            {
                owner.VisitCommentOnCast(node, ctx);
            }

            protected override void BeforeChildren(PgCommentOnCast node, TContext ctx)
            {
              owner.BeforeChildrenCommentOnCast(node, ctx);
            }

            protected override void AfterChildren(PgCommentOnCast node, TContext ctx)
            {
              owner.AfterChildrenCommentOnCast(node, ctx);
            }

            protected override void EnterNode(PgCommentOnCast node, TContext ctx)
            {
              owner.EnterNodeCommentOnCast(node, ctx);
            }

            protected override void ExitNode(PgCommentOnCast node, TContext ctx)
            {
              // Trace: ExitNode(k, c) becomes owner.ExitNodeCommentOnCast(k, c).
              owner.ExitNodeCommentOnCast(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCommentOnConstraint nodes to the provider's CommentOnConstraint hooks, passing
        /// each node and context on as given.
        /// </summary>
        private class CommentOnConstraintDelegate : AstDelegate<PgCommentOnConstraint, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Constructs the delegate around one provider; that provider receives every hook this
            /// instance forwards.
            /// </summary>
            public CommentOnConstraintDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgCommentOnConstraint node, TContext ctx)
            {
                owner.VisitCommentOnConstraint(node, ctx);
            }

            protected override void BeforeChildren(PgCommentOnConstraint node, TContext ctx)
            {
              owner.BeforeChildrenCommentOnConstraint(node, ctx);
            }

            protected override void AfterChildren(PgCommentOnConstraint node, TContext ctx)
            {
              owner.AfterChildrenCommentOnConstraint(node, ctx);
            }

            /// <summary>
            /// EnterNode for a constraint comment is forwarded separately from Visit, so the
            /// provider can handle entering and visiting apart.
            /// </summary>
            protected override void EnterNode(PgCommentOnConstraint node, TContext ctx)
            {
              owner.EnterNodeCommentOnConstraint(node, ctx);
            }

            protected override void ExitNode(PgCommentOnConstraint node, TContext ctx)
            {
              owner.ExitNodeCommentOnConstraint(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for PgCommentOnEvent; it keeps only the provider reference, so all
        /// event-related handling lives in the provider's CommentOnEvent methods.
        /// </summary>
        private class CommentOnEventDelegate : AstDelegate<PgCommentOnEvent, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Same construction as the other comment-on delegates.
            /// </summary>
            public CommentOnEventDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgCommentOnEvent node, TContext ctx)
            {
                owner.VisitCommentOnEvent(node, ctx);
            }

            protected override void BeforeChildren(PgCommentOnEvent node, TContext ctx)
            {
              owner.BeforeChildrenCommentOnEvent(node, ctx);
            }

            /// <summary>
            /// Trace: AfterChildren(e, c) calls owner.AfterChildrenCommentOnEvent(e, c) once, after
            /// the base has handled the node's children.
            /// </summary>
            protected override void AfterChildren(PgCommentOnEvent node, TContext ctx)
            {
              owner.AfterChildrenCommentOnEvent(node, ctx);
            }

            protected override void EnterNode(PgCommentOnEvent node, TContext ctx)
            {
              owner.EnterNodeCommentOnEvent(node, ctx);
            }

            protected override void ExitNode(PgCommentOnEvent node, TContext ctx)
            {
              owner.ExitNodeCommentOnEvent(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PgCommentOnForeign hooks to the provider's CommentOnForeign methods without
        /// inspecting the node.
        /// </summary>
        private class CommentOnForeignDelegate : AstDelegate<PgCommentOnForeign, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner passed here receives every hook call made by this instance.
            /// </summary>
            public CommentOnForeignDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit is sent to VisitCommentOnForeign with the node already typed as
            /// PgCommentOnForeign.
            /// </summary>
            protected override void Visit(PgCommentOnForeign node, TContext ctx)
            {
                owner.VisitCommentOnForeign(node, ctx);
            }

            protected override void BeforeChildren(PgCommentOnForeign node, TContext ctx)
            {
              owner.BeforeChildrenCommentOnForeign(node, ctx);
            }

            protected override void AfterChildren(PgCommentOnForeign node, TContext ctx)
            {
              owner.AfterChildrenCommentOnForeign(node, ctx);
            }

            protected override void EnterNode(PgCommentOnForeign node, TContext ctx)
            {
              owner.EnterNodeCommentOnForeign(node, ctx);
            }

            protected override void ExitNode(PgCommentOnForeign node, TContext ctx)
            {
              owner.ExitNodeCommentOnForeign(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for PgCommentOnLanguage; changing how language comment nodes are handled means
        /// changing the provider's CommentOnLanguage methods, since this class only forwards.
        /// </summary>
        private class CommentOnLanguageDelegate : AstDelegate<PgCommentOnLanguage, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider; the request configures the base.
            /// </summary>
            public CommentOnLanguageDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgCommentOnLanguage node, TContext ctx)
            {
                owner.VisitCommentOnLanguage(node, ctx);
            }

            /// <summary>
            /// Trace: BeforeChildren(l, c) becomes owner.BeforeChildrenCommentOnLanguage(l, c)
            /// before any child of l is handled by the base.
            /// </summary>
            protected override void BeforeChildren(PgCommentOnLanguage node, TContext ctx)
            {
              owner.BeforeChildrenCommentOnLanguage(node, ctx);
            }

            protected override void AfterChildren(PgCommentOnLanguage node, TContext ctx)
            {
              owner.AfterChildrenCommentOnLanguage(node, ctx);
            }

            protected override void EnterNode(PgCommentOnLanguage node, TContext ctx)
            {
              owner.EnterNodeCommentOnLanguage(node, ctx);
            }

            protected override void ExitNode(PgCommentOnLanguage node, TContext ctx)
            {
              owner.ExitNodeCommentOnLanguage(node, ctx);
            }
        }

        /// <summary>
        /// Routes PgCommentOnLargeObject nodes to the provider's CommentOnLargeObject hooks, using
        /// the same five-hook shape as its siblings.
        /// </summary>
        private class CommentOnLargeObjectDelegate : AstDelegate<PgCommentOnLargeObject, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Provider and request come in as for every delegate here; only the provider is kept.
            /// </summary>
            public CommentOnLargeObjectDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgCommentOnLargeObject node, TContext ctx)
            {
                owner.VisitCommentOnLargeObject(node, ctx);
            }

            protected override void BeforeChildren(PgCommentOnLargeObject node, TContext ctx)
            {
              owner.BeforeChildrenCommentOnLargeObject(node, ctx);
            }

            protected override void AfterChildren(PgCommentOnLargeObject node, TContext ctx)
            {
              owner.AfterChildrenCommentOnLargeObject(node, ctx);
            }

            /// <summary>
            /// EnterNode passes the large object node on as it arrived; no state is recorded here.
            /// </summary>
            protected override void EnterNode(PgCommentOnLargeObject node, TContext ctx)
            {
              owner.EnterNodeCommentOnLargeObject(node, ctx);
            }

            protected override void ExitNode(PgCommentOnLargeObject node, TContext ctx)
            {
              owner.ExitNodeCommentOnLargeObject(node, ctx);
            }
        }

        /// <summary>
        /// Forwarder for PgCommentOnObject, whose hooks go to the provider's CommentOnObject
        /// methods; it is a separate class from the ObjectOn delegate below, so the two node types
        /// reach different provider methods.
        /// </summary>
        private class CommentOnObjectDelegate : AstDelegate<PgCommentOnObject, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Binds this delegate to one provider for its lifetime.
            /// </summary>
            public CommentOnObjectDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgCommentOnObject node, TContext ctx)
            {
                owner.VisitCommentOnObject(node, ctx);
            }

            protected override void BeforeChildren(PgCommentOnObject node, TContext ctx)
            {
              owner.BeforeChildrenCommentOnObject(node, ctx);
            }

            protected override void AfterChildren(PgCommentOnObject node, TContext ctx)
            {
              owner.AfterChildrenCommentOnObject(node, ctx);
            }

            protected override void EnterNode(PgCommentOnObject node, TContext ctx)
            {
              owner.EnterNodeCommentOnObject(node, ctx);
            }

            protected override void ExitNode(PgCommentOnObject node, TContext ctx)
            {
              // Trace: ExitNode(o, c) calls owner.ExitNodeCommentOnObject(o, c), not the ObjectOn
              // variant.
              owner.ExitNodeCommentOnObject(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for PgCommentOnObjectOn; its hooks reach the CommentOnObjectOn methods, kept
        /// apart from the plain CommentOnObject ones.
        /// </summary>
        private class CommentOnObjectOnDelegate : AstDelegate<PgCommentOnObjectOn, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Request to the base, provider kept for the five forwarding hooks.
            /// </summary>
            public CommentOnObjectOnDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgCommentOnObjectOn node, TContext ctx)
            {
                owner.VisitCommentOnObjectOn(node, ctx);
            }

            /// <summary>
            /// BeforeChildren lets the provider prepare ctx for the children of this node before
            /// they are handled.
            /// </summary>
            protected override void BeforeChildren(PgCommentOnObjectOn node, TContext ctx)
            {
              owner.BeforeChildrenCommentOnObjectOn(node, ctx);
            }

            protected override void AfterChildren(PgCommentOnObjectOn node, TContext ctx)
            {
              owner.AfterChildrenCommentOnObjectOn(node, ctx);
            }

            protected override void EnterNode(PgCommentOnObjectOn node, TContext ctx)
            {
              owner.EnterNodeCommentOnObjectOn(node, ctx);
            }

            protected override void ExitNode(PgCommentOnObjectOn node, TContext ctx)
            {
              owner.ExitNodeCommentOnObjectOn(node, ctx);
            }
        }

        private partial class CommentOnOperatorDelegate : AstDelegate<PgCommentOnOperator, TContext>
        {
            /// <summary>
            /// The provider reached by the CommentOnOperator hooks in this class, which forward
            /// Visit, BeforeChildren, AfterChildren and EnterNode for PgCommentOnOperator nodes.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Built like the other delegates: request to the base, owner stored for the hooks.
            /// </summary>
            public CommentOnOperatorDelegate(
              PgDelegateProvider<TContext> owner,
              VisitorRequest request)
              :base (request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Trace: Visit(p, c) becomes owner.VisitCommentOnOperator(p, c).
            /// </summary>
            protected override void Visit(PgCommentOnOperator node, TContext ctx)
            {
                owner.VisitCommentOnOperator(node, ctx);
            }

            protected override void BeforeChildren(PgCommentOnOperator node, TContext ctx)
            {
              owner.BeforeChildrenCommentOnOperator(node, ctx);
            }

            protected override void AfterChildren(PgCommentOnOperator node, TContext ctx)
            {
              owner.AfterChildrenCommentOnOperator(node, ctx);
            }

            /// <summary>
            /// EnterNode forwards to EnterNodeCommentOnOperator with the node and context
            /// unchanged, like the three hooks above it.
            /// </summary>
            protected override void EnterNode(PgCommentOnOperator node, TContext ctx)
            {
              owner.EnterNodeCommentOnOperator(node, ctx);
            }
        }
    }
}
