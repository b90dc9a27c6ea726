/*
 * Routes traversal hooks for a set of grant node types to methods on the enclosing
 * OraDelegateProvider<TContext>. Each nested delegate derives from AstDelegate for one node type
 * and reaches the provider through its owner member. The constructors shown take the provider and
 * a Zenletia VisitorRequest, keep the provider and pass the request to the base constructor. When
 * a hook such as Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode is invoked on a
 * delegate, it calls the provider method whose name joins that hook with the node kind, passing
 * node and ctx through unchanged. The delegates add no logic of their own, so what happens at each
 * hook, and when a hook fires, is decided by the provider and by whatever invokes the AstDelegate
 * overrides.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Miberia.AnsiSql.AST;
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using System.Diagnostics.CodeAnalysis;

        public abstract partial class OraDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
        {

		private partial class CreateOperatorGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraCreateOperatorGrant, TContext>
        {
            /// <summary>
            /// Runs when the Visit hook is dispatched for an OraCreateOperatorGrant node. The body
            /// only hands node and ctx to the provider, and because base.Visit is not called,
            /// whatever the AstDelegate base defines for Visit is replaced rather than extended.
            /// </summary>
            protected override void Visit(OraCreateOperatorGrant node, TContext ctx)
            {
                // Uses the provider reference held by this delegate. Node and ctx reach
                // VisitCreateOperatorGrant unchanged, and any exception it throws passes straight
                // out of this hook, since nothing here catches it.
                this.owner.VisitCreateOperatorGrant(node, ctx);
            }

            /// <summary>
            /// Forwarded the same way as Visit. Mapping each hook to its own provider method, by
            /// prefix, keeps the stages apart, so the provider can react to this stage for this
            /// node kind alone.
            /// </summary>
            protected override void BeforeChildren(OraCreateOperatorGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenCreateOperatorGrant(node, ctx);
            }

            /// <summary>
            /// Mirror of BeforeChildren for the later stage. The delegate keeps nothing between the
            /// two calls, so anything the provider must carry from BeforeChildren to AfterChildren
            /// has to live in ctx or in the provider itself.
            /// </summary>
            protected override void AfterChildren(OraCreateOperatorGrant node, TContext ctx)
            {
                this.owner.AfterChildrenCreateOperatorGrant(node, ctx);
            }

            /// <summary>
            /// As with the other hooks, node is neither null-checked nor inspected here, so the
            /// provider method sees exactly what the caller passed in.
            /// </summary>
            protected override void EnterNode(OraCreateOperatorGrant node, TContext ctx)
            {
                this.owner.EnterNodeCreateOperatorGrant(node, ctx);
            }

            /// <summary>
            /// ExitNode is the last of the five hooks this delegate overrides for
            /// OraCreateOperatorGrant, and it is forwarded the same way as the other four.
            /// </summary>
            protected override void ExitNode(OraCreateOperatorGrant node, TContext ctx)
            {
                this.owner.ExitNodeCreateOperatorGrant(node, ctx);
            }
        }

		/// <summary>
		/// Adapter for OraCreateOutlineGrant nodes. As a private nested class of
		/// OraDelegateProvider&lt;TContext&gt;, it can only be created from inside the provider,
		/// and it may call the provider's hook methods even when they are private.
		/// </summary>
		private class CreateOutlineGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraCreateOutlineGrant, TContext>
        {
            /// <summary>
            /// The provider that receives every hook call. It is readonly, so the constructor fixes
            /// it for the delegate's whole lifetime and a delegate never switches providers.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Takes the provider to forward to and the VisitorRequest. The request goes to the
            /// AstDelegate base constructor unchanged and is not read anywhere in this class.
            /// </summary>
            public CreateOutlineGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				// No null check is made here. A null owner is accepted at construction and only
 				// shows up as a NullReferenceException when the first hook runs.
 				this.owner = owner;
           }

            /// <summary>
            /// Each hook below is a single void call, so results reach the caller only through side
            /// effects on ctx or the provider, or through an exception.
            /// </summary>
            protected override void Visit(OraCreateOutlineGrant node, TContext ctx)
            {
                this.owner.VisitCreateOutlineGrant(node, ctx);
            }

            protected override void BeforeChildren(OraCreateOutlineGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenCreateOutlineGrant(node, ctx);
            }

            protected override void AfterChildren(OraCreateOutlineGrant node, TContext ctx)
            {
                this.owner.AfterChildrenCreateOutlineGrant(node, ctx);
            }

            protected override void EnterNode(OraCreateOutlineGrant node, TContext ctx)
            {
                this.owner.EnterNodeCreateOutlineGrant(node, ctx);
            }

            protected override void ExitNode(OraCreateOutlineGrant node, TContext ctx)
            {
                this.owner.ExitNodeCreateOutlineGrant(node, ctx);
            }
        }

		/// <summary>
		/// Same adapter pattern for OraCreatePluggableDatabaseGrant. The generic argument of
		/// AstDelegate fixes the node type, so the provider methods receive a typed
		/// OraCreatePluggableDatabaseGrant without any cast.
		/// </summary>
		private class CreatePluggableDatabaseGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraCreatePluggableDatabaseGrant, TContext>
        {
            /// <summary>
            /// TContext is the enclosing class's own type parameter. The field therefore always has
            /// the same constructed provider type as the class this delegate is nested in.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Both arguments are stored or forwarded and are not validated. The delegate's
            /// behaviour depends only on which provider instance is supplied.
            /// </summary>
            public CreatePluggableDatabaseGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				this.owner = owner;
           }

            protected override void Visit(OraCreatePluggableDatabaseGrant node, TContext ctx)
            {
                this.owner.VisitCreatePluggableDatabaseGrant(node, ctx);
            }

            protected override void BeforeChildren(OraCreatePluggableDatabaseGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenCreatePluggableDatabaseGrant(node, ctx);
            }

            protected override void AfterChildren(OraCreatePluggableDatabaseGrant node, TContext ctx)
            {
                this.owner.AfterChildrenCreatePluggableDatabaseGrant(node, ctx);
            }

            protected override void EnterNode(OraCreatePluggableDatabaseGrant node, TContext ctx)
            {
                this.owner.EnterNodeCreatePluggableDatabaseGrant(node, ctx);
            }

            protected override void ExitNode(OraCreatePluggableDatabaseGrant node, TContext ctx)
            {
                this.owner.ExitNodeCreatePluggableDatabaseGrant(node, ctx);
            }
        }

		/// <summary>
		/// Forwards the hooks for OraCreatePublicSynonymGrant. None of the overrides calls its base
		/// implementation, so the forwarded provider method is the whole behaviour of each hook for
		/// this node type.
		/// </summary>
		private class CreatePublicSynonymGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraCreatePublicSynonymGrant, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public CreatePublicSynonymGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				this.owner = owner;
           }

            /// <summary>
            /// The call is bound by name and signature at compile time. Renaming
            /// VisitCreatePublicSynonymGrant on the provider, or changing its parameter types, must
            /// be matched here or the build fails.
            /// </summary>
            protected override void Visit(OraCreatePublicSynonymGrant node, TContext ctx)
            {
                this.owner.VisitCreatePublicSynonymGrant(node, ctx);
            }

            protected override void BeforeChildren(OraCreatePublicSynonymGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenCreatePublicSynonymGrant(node, ctx);
            }

            protected override void AfterChildren(OraCreatePublicSynonymGrant node, TContext ctx)
            {
                this.owner.AfterChildrenCreatePublicSynonymGrant(node, ctx);
            }

            protected override void EnterNode(OraCreatePublicSynonymGrant node, TContext ctx)
            {
                this.owner.EnterNodeCreatePublicSynonymGrant(node, ctx);
            }

            protected override void ExitNode(OraCreatePublicSynonymGrant node, TContext ctx)
            {
                this.owner.ExitNodeCreatePublicSynonymGrant(node, ctx);
            }
        }

		/// <summary>
		/// Adapter for OraCreateRollbackSegmentGrant. Apart from what the base holds, its only
		/// state is the owner reference, so nothing in this class changes from one hook call to the
		/// next.
		/// </summary>
		private class CreateRollbackSegmentGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraCreateRollbackSegmentGrant, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public CreateRollbackSegmentGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				this.owner = owner;
           }

            protected override void Visit(OraCreateRollbackSegmentGrant node, TContext ctx)
            {
                this.owner.VisitCreateRollbackSegmentGrant(node, ctx);
            }

            /// <summary>
            /// The delegate does not choose which children are visited between BeforeChildren and
            /// AfterChildren, or whether any are. That is left to whatever invokes these overrides.
            /// </summary>
            protected override void BeforeChildren(OraCreateRollbackSegmentGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenCreateRollbackSegmentGrant(node, ctx);
            }

            protected override void AfterChildren(OraCreateRollbackSegmentGrant node, TContext ctx)
            {
                this.owner.AfterChildrenCreateRollbackSegmentGrant(node, ctx);
            }

            protected override void EnterNode(OraCreateRollbackSegmentGrant node, TContext ctx)
            {
                this.owner.EnterNodeCreateRollbackSegmentGrant(node, ctx);
            }

            protected override void ExitNode(OraCreateRollbackSegmentGrant node, TContext ctx)
            {
                this.owner.ExitNodeCreateRollbackSegmentGrant(node, ctx);
            }
        }

		/// <summary>
		/// Hooks for OraCreateSequenceGrant go to the provider methods ending in
		/// CreateSequenceGrant. ctx is passed by value as TContext: for a reference type the
		/// provider works on the caller's object, but for a value type, changes made inside a
		/// provider method are not seen by the caller.
		/// </summary>
		private class CreateSequenceGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraCreateSequenceGrant, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public CreateSequenceGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				this.owner = owner;
           }

            protected override void Visit(OraCreateSequenceGrant node, TContext ctx)
            {
                this.owner.VisitCreateSequenceGrant(node, ctx);
            }

            protected override void BeforeChildren(OraCreateSequenceGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenCreateSequenceGrant(node, ctx);
            }

            protected override void AfterChildren(OraCreateSequenceGrant node, TContext ctx)
            {
                this.owner.AfterChildrenCreateSequenceGrant(node, ctx);
            }

            protected override void EnterNode(OraCreateSequenceGrant node, TContext ctx)
            {
                this.owner.EnterNodeCreateSequenceGrant(node, ctx);
            }

            protected override void ExitNode(OraCreateSequenceGrant node, TContext ctx)
            {
                this.owner.ExitNodeCreateSequenceGrant(node, ctx);
            }
        }

		/// <summary>
		/// Forwarder for OraCreateSessionGrant nodes, built like the others from a provider and a
		/// VisitorRequest.
		/// </summary>
		private class CreateSessionGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraCreateSessionGrant, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// The base constructor runs before this body assigns owner. Any hook the base
            /// constructor triggers would therefore see owner still null.
            /// </summary>
            public CreateSessionGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				this.owner = owner;
           }

            protected override void Visit(OraCreateSessionGrant node, TContext ctx)
            {
                this.owner.VisitCreateSessionGrant(node, ctx);
            }

            protected override void BeforeChildren(OraCreateSessionGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenCreateSessionGrant(node, ctx);
            }

            protected override void AfterChildren(OraCreateSessionGrant node, TContext ctx)
            {
                this.owner.AfterChildrenCreateSessionGrant(node, ctx);
            }

            protected override void EnterNode(OraCreateSessionGrant node, TContext ctx)
            {
                this.owner.EnterNodeCreateSessionGrant(node, ctx);
            }

            protected override void ExitNode(OraCreateSessionGrant node, TContext ctx)
            {
                this.owner.ExitNodeCreateSessionGrant(node, ctx);
            }
        }

		/// <summary>
		/// Adapter for OraCreateSqlProfileGrant. Its hooks are protected overrides, so they are
		/// reached through the AstDelegate base rather than called by the provider directly.
		/// </summary>
		private class CreateSqlProfileGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraCreateSqlProfileGrant, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public CreateSqlProfileGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				this.owner = owner;
           }

            /// <summary>
            /// One line per hook keeps the delegate transparent. A breakpoint or log call belongs
            /// in VisitCreateSqlProfileGrant on the provider, which every Visit for this node type
            /// passes through.
            /// </summary>
            protected override void Visit(OraCreateSqlProfileGrant node, TContext ctx)
            {
                this.owner.VisitCreateSqlProfileGrant(node, ctx);
            }

            protected override void BeforeChildren(OraCreateSqlProfileGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenCreateSqlProfileGrant(node, ctx);
            }

            protected override void AfterChildren(OraCreateSqlProfileGrant node, TContext ctx)
            {
                this.owner.AfterChildrenCreateSqlProfileGrant(node, ctx);
            }

            protected override void EnterNode(OraCreateSqlProfileGrant node, TContext ctx)
            {
                this.owner.EnterNodeCreateSqlProfileGrant(node, ctx);
            }

            protected override void ExitNode(OraCreateSqlProfileGrant node, TContext ctx)
            {
                this.owner.ExitNodeCreateSqlProfileGrant(node, ctx);
            }
        }

		/// <summary>
		/// Forwarder for OraCreateSqlTranslationProfileGrant, the longest node kind here. The
		/// provider method names follow the same hook-plus-kind pattern as for every other
		/// delegate.
		/// </summary>
		private class CreateSqlTranslationProfileGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraCreateSqlTranslationProfileGrant, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public CreateSqlTranslationProfileGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				this.owner = owner;
           }

            /// <summary>
            /// Node and ctx are passed on in the same order the hook received them. The provider
            /// methods must take the node first and the context second.
            /// </summary>
            protected override void Visit(OraCreateSqlTranslationProfileGrant node, TContext ctx)
            {
                this.owner.VisitCreateSqlTranslationProfileGrant(node, ctx);
            }

            protected override void BeforeChildren(OraCreateSqlTranslationProfileGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenCreateSqlTranslationProfileGrant(node, ctx);
            }

            protected override void AfterChildren(OraCreateSqlTranslationProfileGrant node, TContext ctx)
            {
                this.owner.AfterChildrenCreateSqlTranslationProfileGrant(node, ctx);
            }

            protected override void EnterNode(OraCreateSqlTranslationProfileGrant node, TContext ctx)
            {
                this.owner.EnterNodeCreateSqlTranslationProfileGrant(node, ctx);
            }

            protected override void ExitNode(OraCreateSqlTranslationProfileGrant node, TContext ctx)
            {
                this.owner.ExitNodeCreateSqlTranslationProfileGrant(node, ctx);
            }
        }

		/// <summary>
		/// Adapter for OraCreateSynonymGrant. It shares its layout with the
		/// OraCreatePublicSynonymGrant delegate but forwards to a separate set of provider methods,
		/// so the two node types are handled independently.
		/// </summary>
		private class CreateSynonymGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraCreateSynonymGrant, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public CreateSynonymGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				this.owner = owner;
           }

            /// <summary>
            /// Only OraCreateSynonymGrant reaches this override. The AstDelegate generic argument
            /// makes the node parameter that exact type, so an OraCreatePublicSynonymGrant is
            /// handled by its own delegate instead.
            /// </summary>
            protected override void Visit(OraCreateSynonymGrant node, TContext ctx)
            {
                this.owner.VisitCreateSynonymGrant(node, ctx);
            }

            protected override void BeforeChildren(OraCreateSynonymGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenCreateSynonymGrant(node, ctx);
            }

            protected override void AfterChildren(OraCreateSynonymGrant node, TContext ctx)
            {
                this.owner.AfterChildrenCreateSynonymGrant(node, ctx);
            }

            protected override void EnterNode(OraCreateSynonymGrant node, TContext ctx)
            {
                this.owner.EnterNodeCreateSynonymGrant(node, ctx);
            }

            protected override void ExitNode(OraCreateSynonymGrant node, TContext ctx)
            {
                this.owner.ExitNodeCreateSynonymGrant(node, ctx);
            }
        }

		/// <summary>
		/// Forwarder for OraCreateTablespaceGrant nodes. A new node kind would need a class of this
		/// same shape, plus matching hook methods on the provider, for its hooks to be forwarded.
		/// </summary>
		private class CreateTablespaceGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraCreateTablespaceGrant, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public CreateTablespaceGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				this.owner = owner;
           }

            protected override void Visit(OraCreateTablespaceGrant node, TContext ctx)
            {
                this.owner.VisitCreateTablespaceGrant(node, ctx);
            }

            protected override void BeforeChildren(OraCreateTablespaceGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenCreateTablespaceGrant(node, ctx);
            }

            /// <summary>
            /// Called for the after-children stage only. It shares nothing with the BeforeChildren
            /// override except the owner it forwards to.
            /// </summary>
            protected override void AfterChildren(OraCreateTablespaceGrant node, TContext ctx)
            {
                this.owner.AfterChildrenCreateTablespaceGrant(node, ctx);
            }

            protected override void EnterNode(OraCreateTablespaceGrant node, TContext ctx)
            {
                this.owner.EnterNodeCreateTablespaceGrant(node, ctx);
            }

            protected override void ExitNode(OraCreateTablespaceGrant node, TContext ctx)
            {
                this.owner.ExitNodeCreateTablespaceGrant(node, ctx);
            }
        }

		/// <summary>
		/// Adapter for OraCreateTypeGrant. The owner field and the constructor follow the same
		/// rules as the other delegates: owner is set once and is not null-checked.
		/// </summary>
		private class CreateTypeGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraCreateTypeGrant, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public CreateTypeGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				this.owner = owner;
           }

            protected override void Visit(OraCreateTypeGrant node, TContext ctx)
            {
                this.owner.VisitCreateTypeGrant(node, ctx);
            }

            protected override void BeforeChildren(OraCreateTypeGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenCreateTypeGrant(node, ctx);
            }

            protected override void AfterChildren(OraCreateTypeGrant node, TContext ctx)
            {
                this.owner.AfterChildrenCreateTypeGrant(node, ctx);
            }

            protected override void EnterNode(OraCreateTypeGrant node, TContext ctx)
            {
                this.owner.EnterNodeCreateTypeGrant(node, ctx);
            }

            protected override void ExitNode(OraCreateTypeGrant node, TContext ctx)
            {
                this.owner.ExitNodeCreateTypeGrant(node, ctx);
            }
        }

		/// <summary>
		/// Forwards hooks for OraDebugAnyProcedureGrant nodes to the provider methods ending in
		/// DebugAnyProcedureGrant.
		/// </summary>
		private class DebugAnyProcedureGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDebugAnyProcedureGrant, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public DebugAnyProcedureGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				this.owner = owner;
           }

            /// <summary>
            /// The node is passed on as received. Reading or changing its contents is left entirely
            /// to VisitDebugAnyProcedureGrant.
            /// </summary>
            protected override void Visit(OraDebugAnyProcedureGrant node, TContext ctx)
            {
                this.owner.VisitDebugAnyProcedureGrant(node, ctx);
            }

            protected override void BeforeChildren(OraDebugAnyProcedureGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenDebugAnyProcedureGrant(node, ctx);
            }

            protected override void AfterChildren(OraDebugAnyProcedureGrant node, TContext ctx)
            {
                this.owner.AfterChildrenDebugAnyProcedureGrant(node, ctx);
            }

            protected override void EnterNode(OraDebugAnyProcedureGrant node, TContext ctx)
            {
                this.owner.EnterNodeDebugAnyProcedureGrant(node, ctx);
            }

            protected override void ExitNode(OraDebugAnyProcedureGrant node, TContext ctx)
            {
                this.owner.ExitNodeDebugAnyProcedureGrant(node, ctx);
            }
        }

		/// <summary>
		/// Adapter for OraDebugConnectSessionGrant. Like every delegate here, it turns each
		/// overridden hook into exactly one provider call.
		/// </summary>
		private class DebugConnectSessionGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDebugConnectSessionGrant, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public DebugConnectSessionGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				this.owner = owner;
           }

            protected override void Visit(OraDebugConnectSessionGrant node, TContext ctx)
            {
                this.owner.VisitDebugConnectSessionGrant(node, ctx);
            }

            protected override void BeforeChildren(OraDebugConnectSessionGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenDebugConnectSessionGrant(node, ctx);
            }

            protected override void AfterChildren(OraDebugConnectSessionGrant node, TContext ctx)
            {
                this.owner.AfterChildrenDebugConnectSessionGrant(node, ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode are forwarded separately from the BeforeChildren and
            /// AfterChildren pair, so the provider receives all four stages for this node type.
            /// </summary>
            protected override void EnterNode(OraDebugConnectSessionGrant node, TContext ctx)
            {
                this.owner.EnterNodeDebugConnectSessionGrant(node, ctx);
            }

            protected override void ExitNode(OraDebugConnectSessionGrant node, TContext ctx)
            {
                this.owner.ExitNodeDebugConnectSessionGrant(node, ctx);
            }
        }

		/// <summary>
		/// Forwarder for OraDeleteAnyTableGrant nodes.
		/// </summary>
		private class DeleteAnyTableGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDeleteAnyTableGrant, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public DeleteAnyTableGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				this.owner = owner;
           }

            /// <summary>
            /// The owner is read on each call rather than cached elsewhere. Because the field is
            /// readonly, every hook on this instance reaches the same provider.
            /// </summary>
            protected override void Visit(OraDeleteAnyTableGrant node, TContext ctx)
            {
                this.owner.VisitDeleteAnyTableGrant(node, ctx);
            }

            protected override void BeforeChildren(OraDeleteAnyTableGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenDeleteAnyTableGrant(node, ctx);
            }

            protected override void AfterChildren(OraDeleteAnyTableGrant node, TContext ctx)
            {
                this.owner.AfterChildrenDeleteAnyTableGrant(node, ctx);
            }

            protected override void EnterNode(OraDeleteAnyTableGrant node, TContext ctx)
            {
                this.owner.EnterNodeDeleteAnyTableGrant(node, ctx);
            }

            protected override void ExitNode(OraDeleteAnyTableGrant node, TContext ctx)
            {
                this.owner.ExitNodeDeleteAnyTableGrant(node, ctx);
            }
        }

		/// <summary>
		/// Adapter for OraDeleteCubeGrant, with the same constructor contract as the other
		/// delegates.
		/// </summary>
		private class DeleteCubeGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDeleteCubeGrant, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public DeleteCubeGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				this.owner = owner;
           }

            /// <summary>
            /// An exception from VisitDeleteCubeGrant is not caught here. It leaves the hook and
            /// reaches whatever invoked it.
            /// </summary>
            protected override void Visit(OraDeleteCubeGrant node, TContext ctx)
            {
                this.owner.VisitDeleteCubeGrant(node, ctx);
            }

            protected override void BeforeChildren(OraDeleteCubeGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenDeleteCubeGrant(node, ctx);
            }

            protected override void AfterChildren(OraDeleteCubeGrant node, TContext ctx)
            {
                this.owner.AfterChildrenDeleteCubeGrant(node, ctx);
            }

            protected override void EnterNode(OraDeleteCubeGrant node, TContext ctx)
            {
                this.owner.EnterNodeDeleteCubeGrant(node, ctx);
            }

            protected override void ExitNode(OraDeleteCubeGrant node, TContext ctx)
            {
                this.owner.ExitNodeDeleteCubeGrant(node, ctx);
            }
        }

		/// <summary>
		/// Forwarder for OraDeleteMeasureFolderGrant nodes.
		/// </summary>
		private class DeleteMeasureFolderGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDeleteMeasureFolderGrant, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public DeleteMeasureFolderGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				this.owner = owner;
           }

            protected override void Visit(OraDeleteMeasureFolderGrant node, TContext ctx)
            {
                this.owner.VisitDeleteMeasureFolderGrant(node, ctx);
            }

            protected override void BeforeChildren(OraDeleteMeasureFolderGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenDeleteMeasureFolderGrant(node, ctx);
            }

            /// <summary>
            /// No state is kept between the before and after hooks here either. Pairing data must
            /// be carried in ctx or in the provider.
            /// </summary>
            protected override void AfterChildren(OraDeleteMeasureFolderGrant node, TContext ctx)
            {
                this.owner.AfterChildrenDeleteMeasureFolderGrant(node, ctx);
            }

            protected override void EnterNode(OraDeleteMeasureFolderGrant node, TContext ctx)
            {
                this.owner.EnterNodeDeleteMeasureFolderGrant(node, ctx);
            }

            protected override void ExitNode(OraDeleteMeasureFolderGrant node, TContext ctx)
            {
                this.owner.ExitNodeDeleteMeasureFolderGrant(node, ctx);
            }
        }

		/// <summary>
		/// Adapter for OraDropAnalyticViewGrant. It begins the group of delegates for node kinds
		/// whose names start with Drop, which are built the same way as the Create and Delete ones.
		/// </summary>
		private class DropAnalyticViewGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropAnalyticViewGrant, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public DropAnalyticViewGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				this.owner = owner;
           }

            /// <summary>
            /// The provider method is chosen at compile time by name. Changing which provider
            /// method handles this hook means editing this line.
            /// </summary>
            protected override void Visit(OraDropAnalyticViewGrant node, TContext ctx)
            {
                this.owner.VisitDropAnalyticViewGrant(node, ctx);
            }

            protected override void BeforeChildren(OraDropAnalyticViewGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenDropAnalyticViewGrant(node, ctx);
            }

            protected override void AfterChildren(OraDropAnalyticViewGrant node, TContext ctx)
            {
                this.owner.AfterChildrenDropAnalyticViewGrant(node, ctx);
            }

            protected override void EnterNode(OraDropAnalyticViewGrant node, TContext ctx)
            {
                this.owner.EnterNodeDropAnalyticViewGrant(node, ctx);
            }

            protected override void ExitNode(OraDropAnalyticViewGrant node, TContext ctx)
            {
                this.owner.ExitNodeDropAnalyticViewGrant(node, ctx);
            }
        }

		/// <summary>
		/// Forwarder for OraDropAnyContextGrant nodes.
		/// </summary>
		private class DropAnyContextGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropAnyContextGrant, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public DropAnyContextGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				this.owner = owner;
           }

            /// <summary>
            /// The ctx argument is handed over without inspection. Its type is whatever TContext
            /// the provider was constructed with.
            /// </summary>
            protected override void Visit(OraDropAnyContextGrant node, TContext ctx)
            {
                this.owner.VisitDropAnyContextGrant(node, ctx);
            }

            protected override void BeforeChildren(OraDropAnyContextGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenDropAnyContextGrant(node, ctx);
            }

            protected override void AfterChildren(OraDropAnyContextGrant node, TContext ctx)
            {
                this.owner.AfterChildrenDropAnyContextGrant(node, ctx);
            }

            protected override void EnterNode(OraDropAnyContextGrant node, TContext ctx)
            {
                this.owner.EnterNodeDropAnyContextGrant(node, ctx);
            }

            protected override void ExitNode(OraDropAnyContextGrant node, TContext ctx)
            {
                this.owner.ExitNodeDropAnyContextGrant(node, ctx);
            }
        }

		/// <summary>
		/// Adapter for OraDropAnyDirectoryGrant.
		/// </summary>
		private class DropAnyDirectoryGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropAnyDirectoryGrant, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public DropAnyDirectoryGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				this.owner = owner;
           }

            /// <summary>
            /// The owner is not null-checked here, so a null owner fails on this line with a
            /// NullReferenceException.
            /// </summary>
            protected override void Visit(OraDropAnyDirectoryGrant node, TContext ctx)
            {
                this.owner.VisitDropAnyDirectoryGrant(node, ctx);
            }

            protected override void BeforeChildren(OraDropAnyDirectoryGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenDropAnyDirectoryGrant(node, ctx);
            }

            protected override void AfterChildren(OraDropAnyDirectoryGrant node, TContext ctx)
            {
                this.owner.AfterChildrenDropAnyDirectoryGrant(node, ctx);
            }

            protected override void EnterNode(OraDropAnyDirectoryGrant node, TContext ctx)
            {
                this.owner.EnterNodeDropAnyDirectoryGrant(node, ctx);
            }

            protected override void ExitNode(OraDropAnyDirectoryGrant node, TContext ctx)
            {
                this.owner.ExitNodeDropAnyDirectoryGrant(node, ctx);
            }
        }

		/// <summary>
		/// Forwarder for OraDropAnyEditionGrant nodes.
		/// </summary>
		private class DropAnyEditionGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropAnyEditionGrant, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public DropAnyEditionGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				this.owner = owner;
           }

            protected override void Visit(OraDropAnyEditionGrant node, TContext ctx)
            {
                this.owner.VisitDropAnyEditionGrant(node, ctx);
            }

            protected override void BeforeChildren(OraDropAnyEditionGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenDropAnyEditionGrant(node, ctx);
            }

            /// <summary>
            /// Mirrors the BeforeChildren hook above it, but targets the AfterChildren provider
            /// method.
            /// </summary>
            protected override void AfterChildren(OraDropAnyEditionGrant node, TContext ctx)
            {
                this.owner.AfterChildrenDropAnyEditionGrant(node, ctx);
            }

            protected override void EnterNode(OraDropAnyEditionGrant node, TContext ctx)
            {
                this.owner.EnterNodeDropAnyEditionGrant(node, ctx);
            }

            protected override void ExitNode(OraDropAnyEditionGrant node, TContext ctx)
            {
                this.owner.ExitNodeDropAnyEditionGrant(node, ctx);
            }
        }

		/// <summary>
		/// Adapter for OraDropAnyIndexGrant.
		/// </summary>
		private class DropAnyIndexGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropAnyIndexGrant, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public DropAnyIndexGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				this.owner = owner;
           }

            /// <summary>
            /// Forwards straight to VisitDropAnyIndexGrant, with no filtering by node contents.
            /// </summary>
            protected override void Visit(OraDropAnyIndexGrant node, TContext ctx)
            {
                this.owner.VisitDropAnyIndexGrant(node, ctx);
            }

            protected override void BeforeChildren(OraDropAnyIndexGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenDropAnyIndexGrant(node, ctx);
            }

            protected override void AfterChildren(OraDropAnyIndexGrant node, TContext ctx)
            {
                this.owner.AfterChildrenDropAnyIndexGrant(node, ctx);
            }

            protected override void EnterNode(OraDropAnyIndexGrant node, TContext ctx)
            {
                this.owner.EnterNodeDropAnyIndexGrant(node, ctx);
            }

            protected override void ExitNode(OraDropAnyIndexGrant node, TContext ctx)
            {
                this.owner.ExitNodeDropAnyIndexGrant(node, ctx);
            }
        }

		/// <summary>
		/// Forwarder for OraDropAnyProcedureGrant nodes. It is separate from the
		/// DebugAnyProcedureGrant delegate and calls different provider methods.
		/// </summary>
		private class DropAnyProcedureGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropAnyProcedureGrant, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public DropAnyProcedureGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				this.owner = owner;
           }

            protected override void Visit(OraDropAnyProcedureGrant node, TContext ctx)
            {
                this.owner.VisitDropAnyProcedureGrant(node, ctx);
            }

            protected override void BeforeChildren(OraDropAnyProcedureGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenDropAnyProcedureGrant(node, ctx);
            }

            protected override void AfterChildren(OraDropAnyProcedureGrant node, TContext ctx)
            {
                this.owner.AfterChildrenDropAnyProcedureGrant(node, ctx);
            }

            /// <summary>
            /// EnterNode goes to its own provider method, EnterNodeDropAnyProcedureGrant, not to
            /// the Visit handler.
            /// </summary>
            protected override void EnterNode(OraDropAnyProcedureGrant node, TContext ctx)
            {
                this.owner.EnterNodeDropAnyProcedureGrant(node, ctx);
            }

            protected override void ExitNode(OraDropAnyProcedureGrant node, TContext ctx)
            {
                this.owner.ExitNodeDropAnyProcedureGrant(node, ctx);
            }
        }

		/// <summary>
		/// Adapter for OraDropAnyRoleGrant.
		/// </summary>
		private class DropAnyRoleGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropAnyRoleGrant, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public DropAnyRoleGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				this.owner = owner;
           }

            /// <summary>
            /// Node and ctx are passed unchanged, in the order the hook received them.
            /// </summary>
            protected override void Visit(OraDropAnyRoleGrant node, TContext ctx)
            {
                this.owner.VisitDropAnyRoleGrant(node, ctx);
            }

            protected override void BeforeChildren(OraDropAnyRoleGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenDropAnyRoleGrant(node, ctx);
            }

            protected override void AfterChildren(OraDropAnyRoleGrant node, TContext ctx)
            {
                this.owner.AfterChildrenDropAnyRoleGrant(node, ctx);
            }

            protected override void EnterNode(OraDropAnyRoleGrant node, TContext ctx)
            {
                this.owner.EnterNodeDropAnyRoleGrant(node, ctx);
            }

            protected override void ExitNode(OraDropAnyRoleGrant node, TContext ctx)
            {
                this.owner.ExitNodeDropAnyRoleGrant(node, ctx);
            }
        }

		/// <summary>
		/// Forwarder for OraDropAnyTableGrant nodes. It is distinct from the DeleteAnyTableGrant
		/// delegate and reaches a separate set of provider methods.
		/// </summary>
		private class DropAnyTableGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropAnyTableGrant, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public DropAnyTableGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				this.owner = owner;
           }

            /// <summary>
            /// As in the other Visit overrides, base.Visit is not called, so this call is the
            /// entire Visit behaviour for OraDropAnyTableGrant.
            /// </summary>
            protected override void Visit(OraDropAnyTableGrant node, TContext ctx)
            {
                this.owner.VisitDropAnyTableGrant(node, ctx);
            }

            protected override void BeforeChildren(OraDropAnyTableGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenDropAnyTableGrant(node, ctx);
            }

            protected override void AfterChildren(OraDropAnyTableGrant node, TContext ctx)
            {
                this.owner.AfterChildrenDropAnyTableGrant(node, ctx);
            }

            protected override void EnterNode(OraDropAnyTableGrant node, TContext ctx)
            {
                this.owner.EnterNodeDropAnyTableGrant(node, ctx);
            }

            protected override void ExitNode(OraDropAnyTableGrant node, TContext ctx)
            {
                this.owner.ExitNodeDropAnyTableGrant(node, ctx);
            }
        }

		private partial class DropAnyTriggerGrantDelegate : Zenletia.Common.Tools.AstDelegate<OraDropAnyTriggerGrant, TContext>
        {
            /// <summary>
            /// Provider reference for the OraDropAnyTriggerGrant delegate. It is readonly and
            /// assigned once in the constructor below.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes to the base constructor before owner is set, so owner is still null
            /// while the base constructor runs.
            /// </summary>
            public DropAnyTriggerGrantDelegate(OraDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
 				this.owner = owner;
           }

            /// <summary>
            /// Forwards Visit for OraDropAnyTriggerGrant to the provider, with node and ctx
            /// unchanged.
            /// </summary>
            protected override void Visit(OraDropAnyTriggerGrant node, TContext ctx)
            {
                this.owner.VisitDropAnyTriggerGrant(node, ctx);
            }

            protected override void BeforeChildren(OraDropAnyTriggerGrant node, TContext ctx)
            {
                this.owner.BeforeChildrenDropAnyTriggerGrant(node, ctx);
            }

            protected override void AfterChildren(OraDropAnyTriggerGrant node, TContext ctx)
            {
                this.owner.AfterChildrenDropAnyTriggerGrant(node, ctx);
            }

            /// <summary>
            /// EnterNode for OraDropAnyTriggerGrant is forwarded in the same way as the hooks above
            /// it.
            /// </summary>
            protected override void EnterNode(OraDropAnyTriggerGrant node, TContext ctx)
            {
                this.owner.EnterNodeDropAnyTriggerGrant(node, ctx);
            }
        }
    }
}
