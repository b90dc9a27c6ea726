/*
 * Sends the traversal callbacks for one family of grant AST nodes back to the enclosing
 * OraDelegateProvider<TContext>, using one small nested delegate class per node type. Each
 * delegate derives from AstDelegate bound to a single node type and hands its VisitorRequest to
 * the base constructor. It keeps the provider it was given as owner. Each overridden hook passes
 * the same node and context straight to an owner method, named by joining the hook name with the
 * node type name minus its Ora prefix. For example, EnterNode on an OraCreateAnyIndexGrant calls
 * EnterNodeCreateAnyIndexGrant. The delegates hold no other state and make no decisions. This code
 * fixes where each hook goes, not when it runs.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext>
        : SqlDelegateProvider<TContext>
    {
        partial class CommentAnyTableGrantDelegate : AstDelegate<OraCommentAnyTableGrant, TContext>
        {
            /// <summary>
            /// For OraCommentAnyTableGrant nodes, EnterNode hands the node and context unchanged to
            /// the owner's EnterNodeCommentAnyTableGrant. The override adds no logic of its own, so
            /// a change to what entering such a node does belongs in that owner method.
            /// </summary>
            protected override void EnterNode(
                OraCommentAnyTableGrant node, TContext ctx)
            {
                owner.EnterNodeCommentAnyTableGrant(node, ctx);
            }
            /// <summary>
            /// ExitNode mirrors EnterNode on the same owner. An exception thrown by
            /// ExitNodeCommentAnyTableGrant is not caught here and propagates straight out of this
            /// override.
            /// </summary>
            protected override void ExitNode(
                OraCommentAnyTableGrant node, TContext ctx)
            {
                owner.ExitNodeCommentAnyTableGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate bound to OraCommentMiningModelGrant. The generic argument means every override
        /// below receives that node type. Each override routes to an owner method that joins its
        /// hook name with CommentMiningModelGrant; for example, Visit calls
        /// VisitCommentMiningModelGrant.
        /// </summary>
        class CommentMiningModelGrantDelegate : AstDelegate<OraCommentMiningModelGrant, TContext>
        {
            /// <summary>
            /// The provider that receives every callback. It is readonly, so it stays fixed for the
            /// delegate's lifetime, and it is the only field this class declares.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Passes request to the AstDelegate base unchanged, then stores owner. A null owner is
            /// not rejected here, so it would only show up as a NullReferenceException on the first
            /// hook call.
            /// </summary>
            public CommentMiningModelGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCommentMiningModelGrant node, TContext ctx)
            {
                // Visit returns nothing, so whatever visiting this node produces has to be
                // recorded by the owner method or through ctx.
                owner.VisitCommentMiningModelGrant(node, ctx);
            }
            protected override void BeforeChildren(OraCommentMiningModelGrant node, TContext ctx)
            {
                owner.BeforeChildrenCommentMiningModelGrant(node, ctx);
            }
            protected override void AfterChildren(OraCommentMiningModelGrant node, TContext ctx)
            {
                owner.AfterChildrenCommentMiningModelGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCommentMiningModelGrant node, TContext ctx)
            {
                owner.EnterNodeCommentMiningModelGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCommentMiningModelGrant node, TContext ctx)
            {
                owner.ExitNodeCommentMiningModelGrant(node, ctx);
            }
        }
        /// <summary>
        /// Declared without an access modifier inside the provider, so it is private to
        /// OraDelegateProvider&lt;TContext&gt;. Only the provider's own code can construct it. It
        /// forwards OraCreateAnalyticViewGrant callbacks.
        /// </summary>
        class CreateAnalyticViewGrantDelegate : AstDelegate<OraCreateAnalyticViewGrant, TContext>
        {
            /// <summary>
            /// Set once by the constructor and read by each of the five hooks below. Nothing else
            /// in this class changes it.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// The VisitorRequest goes to the base and is not kept here; owner is the only value
            /// this class stores itself.
            /// </summary>
            public CreateAnalyticViewGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateAnalyticViewGrant node, TContext ctx)
            {
                // Forwards the node and context exactly as received. The owner's
                // VisitCreateAnalyticViewGrant decides what, if anything, happens for this node.
                owner.VisitCreateAnalyticViewGrant(node, ctx);
            }
            protected override void BeforeChildren(OraCreateAnalyticViewGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateAnalyticViewGrant(node, ctx);
            }
            protected override void AfterChildren(OraCreateAnalyticViewGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateAnalyticViewGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCreateAnalyticViewGrant node, TContext ctx)
            {
                owner.EnterNodeCreateAnalyticViewGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCreateAnalyticViewGrant node, TContext ctx)
            {
                owner.ExitNodeCreateAnalyticViewGrant(node, ctx);
            }
        }
        /// <summary>
        /// Because it is nested in OraDelegateProvider&lt;TContext&gt;, this class may call the
        /// owner's members whatever their accessibility. So the CreateAnyContextGrant methods it
        /// targets need not be public.
        /// </summary>
        class CreateAnyContextGrantDelegate : AstDelegate<OraCreateAnyContextGrant, TContext>
        {
            /// <summary>
            /// Reference to the provider whose CreateAnyContextGrant methods handle each callback.
            /// It is readonly after construction.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            public CreateAnyContextGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateAnyContextGrant node, TContext ctx)
            {
                owner.VisitCreateAnyContextGrant(node, ctx);
            }
            protected override void BeforeChildren(OraCreateAnyContextGrant node, TContext ctx)
            {
                // BeforeChildren and AfterChildren go to two separate owner methods. Logic for
                // each side of an OraCreateAnyContextGrant can therefore change without touching
                // the other.
                owner.BeforeChildrenCreateAnyContextGrant(node, ctx);
            }
            protected override void AfterChildren(OraCreateAnyContextGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateAnyContextGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCreateAnyContextGrant node, TContext ctx)
            {
                owner.EnterNodeCreateAnyContextGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCreateAnyContextGrant node, TContext ctx)
            {
                owner.ExitNodeCreateAnyContextGrant(node, ctx);
            }
        }
        /// <summary>
        /// Shares TContext with the enclosing provider. The ctx each hook receives is therefore the
        /// same type that the owner's CreateAnyDirectoryGrant methods accept, and nothing converts
        /// it on the way through.
        /// </summary>
        class CreateAnyDirectoryGrantDelegate : AstDelegate<OraCreateAnyDirectoryGrant, TContext>
        {
            /// <summary>
            /// Provider that handles OraCreateAnyDirectoryGrant callbacks. It must be non-null for
            /// any hook to run without throwing.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            public CreateAnyDirectoryGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateAnyDirectoryGrant node, TContext ctx)
            {
                owner.VisitCreateAnyDirectoryGrant(node, ctx);
            }
            protected override void BeforeChildren(OraCreateAnyDirectoryGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateAnyDirectoryGrant(node, ctx);
            }
            protected override void AfterChildren(OraCreateAnyDirectoryGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateAnyDirectoryGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCreateAnyDirectoryGrant node, TContext ctx)
            {
                // Exceptions from the owner's EnterNodeCreateAnyDirectoryGrant are not caught, so
                // they propagate out of this hook to whatever invoked it.
                owner.EnterNodeCreateAnyDirectoryGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCreateAnyDirectoryGrant node, TContext ctx)
            {
                owner.ExitNodeCreateAnyDirectoryGrant(node, ctx);
            }
        }
        /// <summary>
        /// Each of the five calls below names its owner method explicitly rather than dispatching
        /// by type. Renaming OraCreateAnyEditionGrant or those owner methods therefore means
        /// editing all five calls.
        /// </summary>
        class CreateAnyEditionGrantDelegate : AstDelegate<OraCreateAnyEditionGrant, TContext>
        {
            /// <summary>
            /// Readonly provider reference. Every OraCreateAnyEditionGrant callback on this
            /// delegate reaches the same owner instance.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider after the base has taken the request. After this, the delegate
            /// holds nothing that any hook could modify.
            /// </summary>
            public CreateAnyEditionGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateAnyEditionGrant node, TContext ctx)
            {
                owner.VisitCreateAnyEditionGrant(node, ctx);
            }
            protected override void BeforeChildren(OraCreateAnyEditionGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateAnyEditionGrant(node, ctx);
            }
            protected override void AfterChildren(OraCreateAnyEditionGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateAnyEditionGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCreateAnyEditionGrant node, TContext ctx)
            {
                owner.EnterNodeCreateAnyEditionGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCreateAnyEditionGrant node, TContext ctx)
            {
                owner.ExitNodeCreateAnyEditionGrant(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraCreateAnyIndexGrant callbacks. As a worked case, ExitNode on such a node calls
        /// owner.ExitNodeCreateAnyIndexGrant with that same node and ctx.
        /// </summary>
        class CreateAnyIndexGrantDelegate : AstDelegate<OraCreateAnyIndexGrant, TContext>
        {
            /// <summary>
            /// Only state of the delegate. Because it is readonly, one delegate cannot be pointed
            /// at a different provider later.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            public CreateAnyIndexGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateAnyIndexGrant node, TContext ctx)
            {
                owner.VisitCreateAnyIndexGrant(node, ctx);
            }
            /// <summary>
            /// Kept as a one-line forward so that all work done before an OraCreateAnyIndexGrant's
            /// children lives in BeforeChildrenCreateAnyIndexGrant on the owner.
            /// </summary>
            protected override void BeforeChildren(OraCreateAnyIndexGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateAnyIndexGrant(node, ctx);
            }
            protected override void AfterChildren(OraCreateAnyIndexGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateAnyIndexGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCreateAnyIndexGrant node, TContext ctx)
            {
                owner.EnterNodeCreateAnyIndexGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCreateAnyIndexGrant node, TContext ctx)
            {
                owner.ExitNodeCreateAnyIndexGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for OraCreateAnyProcedureGrant. Each override takes that concrete node type, so
        /// the owner methods it calls receive a typed node and need no cast.
        /// </summary>
        class CreateAnyProcedureGrantDelegate : AstDelegate<OraCreateAnyProcedureGrant, TContext>
        {
            /// <summary>
            /// Provider that the five procedure-grant hooks forward to. It is fixed when the
            /// delegate is built.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// The base constructor receives request before owner is assigned. The constructor does
            /// nothing else.
            /// </summary>
            public CreateAnyProcedureGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateAnyProcedureGrant node, TContext ctx)
            {
                owner.VisitCreateAnyProcedureGrant(node, ctx);
            }
            protected override void BeforeChildren(OraCreateAnyProcedureGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateAnyProcedureGrant(node, ctx);
            }
            /// <summary>
            /// AfterChildren forwards without inspecting the node. Any checks on the finished
            /// OraCreateAnyProcedureGrant belong in AfterChildrenCreateAnyProcedureGrant.
            /// </summary>
            protected override void AfterChildren(OraCreateAnyProcedureGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateAnyProcedureGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCreateAnyProcedureGrant node, TContext ctx)
            {
                owner.EnterNodeCreateAnyProcedureGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCreateAnyProcedureGrant node, TContext ctx)
            {
                owner.ExitNodeCreateAnyProcedureGrant(node, ctx);
            }
        }
        /// <summary>
        /// Forwards callbacks for OraCreateAnyTableGrant. It is distinct from
        /// CommentAnyTableGrantDelegate, which handles a different node type and calls a different
        /// set of owner methods.
        /// </summary>
        class CreateAnyTableGrantDelegate : AstDelegate<OraCreateAnyTableGrant, TContext>
        {
            /// <summary>
            /// Readonly link back to the provider. Every table-grant hook dereferences it, so it
            /// must be set to a real provider.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            public CreateAnyTableGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit makes exactly one call and returns nothing. Any outcome has to come through
            /// the owner or through ctx.
            /// </summary>
            protected override void Visit(OraCreateAnyTableGrant node, TContext ctx)
            {
                owner.VisitCreateAnyTableGrant(node, ctx);
            }
            protected override void BeforeChildren(OraCreateAnyTableGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateAnyTableGrant(node, ctx);
            }
            protected override void AfterChildren(OraCreateAnyTableGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateAnyTableGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCreateAnyTableGrant node, TContext ctx)
            {
                owner.EnterNodeCreateAnyTableGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCreateAnyTableGrant node, TContext ctx)
            {
                owner.ExitNodeCreateAnyTableGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for OraCreateAnyTriggerGrant. All five hooks go to owner methods that end in
        /// CreateAnyTriggerGrant.
        /// </summary>
        class CreateAnyTriggerGrantDelegate : AstDelegate<OraCreateAnyTriggerGrant, TContext>
        {
            /// <summary>
            /// Provider receiving trigger-grant callbacks. It is assigned only in the constructor.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            public CreateAnyTriggerGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateAnyTriggerGrant node, TContext ctx)
            {
                owner.VisitCreateAnyTriggerGrant(node, ctx);
            }
            protected override void BeforeChildren(OraCreateAnyTriggerGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateAnyTriggerGrant(node, ctx);
            }
            protected override void AfterChildren(OraCreateAnyTriggerGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateAnyTriggerGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCreateAnyTriggerGrant node, TContext ctx)
            {
                // Passes the node and ctx through unchanged. The delegate keeps no per-node state,
                // so entering many trigger-grant nodes leaves this object as it was.
                owner.EnterNodeCreateAnyTriggerGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCreateAnyTriggerGrant node, TContext ctx)
            {
                owner.ExitNodeCreateAnyTriggerGrant(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraCreateAnyViewGrant callbacks to the owner. A view-grant node reaches
        /// VisitCreateAnyViewGrant through Visit, and each of the other four hooks works the same
        /// way.
        /// </summary>
        class CreateAnyViewGrantDelegate : AstDelegate<OraCreateAnyViewGrant, TContext>
        {
            /// <summary>
            /// Readonly owner reference shared by all the view-grant hooks.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            public CreateAnyViewGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateAnyViewGrant node, TContext ctx)
            {
                owner.VisitCreateAnyViewGrant(node, ctx);
            }
            /// <summary>
            /// BeforeChildren and AfterChildren stay separate calls, so the owner can treat the two
            /// sides of an OraCreateAnyViewGrant differently.
            /// </summary>
            protected override void BeforeChildren(OraCreateAnyViewGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateAnyViewGrant(node, ctx);
            }
            protected override void AfterChildren(OraCreateAnyViewGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateAnyViewGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCreateAnyViewGrant node, TContext ctx)
            {
                owner.EnterNodeCreateAnyViewGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCreateAnyViewGrant node, TContext ctx)
            {
                owner.ExitNodeCreateAnyViewGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for OraCreateAttributeDimensionGrant. Its owner methods carry the full
        /// CreateAttributeDimensionGrant suffix, which keeps them apart from the
        /// CreateDimensionGrant methods used further down.
        /// </summary>
        class CreateAttributeDimensionGrantDelegate : AstDelegate<OraCreateAttributeDimensionGrant, TContext>
        {
            /// <summary>
            /// Provider that handles attribute-dimension grant callbacks. It is set once and never
            /// reassigned.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Takes the provider and request. The request goes only to the base, and the provider
            /// goes only to owner.
            /// </summary>
            public CreateAttributeDimensionGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateAttributeDimensionGrant node, TContext ctx)
            {
                owner.VisitCreateAttributeDimensionGrant(node, ctx);
            }
            protected override void BeforeChildren(OraCreateAttributeDimensionGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateAttributeDimensionGrant(node, ctx);
            }
            protected override void AfterChildren(OraCreateAttributeDimensionGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateAttributeDimensionGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCreateAttributeDimensionGrant node, TContext ctx)
            {
                owner.EnterNodeCreateAttributeDimensionGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCreateAttributeDimensionGrant node, TContext ctx)
            {
                owner.ExitNodeCreateAttributeDimensionGrant(node, ctx);
            }
        }
        /// <summary>
        /// Forwards OraCreateClusterGrant callbacks. Its structure is identical to the other
        /// delegates here, so a change to the forwarding pattern must be repeated in each of them.
        /// </summary>
        class CreateClusterGrantDelegate : AstDelegate<OraCreateClusterGrant, TContext>
        {
            /// <summary>
            /// Only field. It is readonly, so the cluster-grant hooks always reach the provider
            /// given at construction.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            public CreateClusterGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateClusterGrant node, TContext ctx)
            {
                owner.VisitCreateClusterGrant(node, ctx);
            }
            protected override void BeforeChildren(OraCreateClusterGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateClusterGrant(node, ctx);
            }
            protected override void AfterChildren(OraCreateClusterGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateClusterGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCreateClusterGrant node, TContext ctx)
            {
                // EnterNode forwards before anything else can happen in this class. Whatever
                // entering a cluster-grant node means is decided by EnterNodeCreateClusterGrant.
                owner.EnterNodeCreateClusterGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCreateClusterGrant node, TContext ctx)
            {
                owner.ExitNodeCreateClusterGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for OraCreateCubeBuildProcessGrant. Its owner methods end in
        /// CreateCubeBuildProcessGrant, not CreateCubeGrant, so the two cube-related node types
        /// never share handlers.
        /// </summary>
        class CreateCubeBuildProcessGrantDelegate : AstDelegate<OraCreateCubeBuildProcessGrant, TContext>
        {
            /// <summary>
            /// Provider reference for cube-build-process callbacks. It is readonly after the
            /// constructor.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            public CreateCubeBuildProcessGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateCubeBuildProcessGrant node, TContext ctx)
            {
                owner.VisitCreateCubeBuildProcessGrant(node, ctx);
            }
            protected override void BeforeChildren(OraCreateCubeBuildProcessGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateCubeBuildProcessGrant(node, ctx);
            }
            /// <summary>
            /// AfterChildren forwards unchanged. An exception raised by the owner method escapes
            /// this hook.
            /// </summary>
            protected override void AfterChildren(OraCreateCubeBuildProcessGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateCubeBuildProcessGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCreateCubeBuildProcessGrant node, TContext ctx)
            {
                owner.EnterNodeCreateCubeBuildProcessGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCreateCubeBuildProcessGrant node, TContext ctx)
            {
                owner.ExitNodeCreateCubeBuildProcessGrant(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraCreateCubeGrant callbacks. For example, BeforeChildren on such a node calls
        /// owner.BeforeChildrenCreateCubeGrant with the same arguments.
        /// </summary>
        class CreateCubeGrantDelegate : AstDelegate<OraCreateCubeGrant, TContext>
        {
            /// <summary>
            /// Readonly owner. A null value here would make every cube-grant hook throw when
            /// called.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Sets up the base with request, then records the provider. No validation happens in
            /// either step.
            /// </summary>
            public CreateCubeGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateCubeGrant node, TContext ctx)
            {
                owner.VisitCreateCubeGrant(node, ctx);
            }
            protected override void BeforeChildren(OraCreateCubeGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateCubeGrant(node, ctx);
            }
            protected override void AfterChildren(OraCreateCubeGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateCubeGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCreateCubeGrant node, TContext ctx)
            {
                owner.EnterNodeCreateCubeGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCreateCubeGrant node, TContext ctx)
            {
                owner.ExitNodeCreateCubeGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for OraCreateDatabaseLinkGrant. It passes each hook straight to the matching
        /// CreateDatabaseLinkGrant method on the owner.
        /// </summary>
        class CreateDatabaseLinkGrantDelegate : AstDelegate<OraCreateDatabaseLinkGrant, TContext>
        {
            /// <summary>
            /// Provider handling database-link grant callbacks. It is fixed for the delegate's
            /// lifetime.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            public CreateDatabaseLinkGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateDatabaseLinkGrant node, TContext ctx)
            {
                owner.VisitCreateDatabaseLinkGrant(node, ctx);
            }
            protected override void BeforeChildren(OraCreateDatabaseLinkGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateDatabaseLinkGrant(node, ctx);
            }
            /// <summary>
            /// A single forward with no branching, so AfterChildren behaves the same for every
            /// OraCreateDatabaseLinkGrant node, whatever its content.
            /// </summary>
            protected override void AfterChildren(OraCreateDatabaseLinkGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateDatabaseLinkGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCreateDatabaseLinkGrant node, TContext ctx)
            {
                owner.EnterNodeCreateDatabaseLinkGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCreateDatabaseLinkGrant node, TContext ctx)
            {
                owner.ExitNodeCreateDatabaseLinkGrant(node, ctx);
            }
        }
        /// <summary>
        /// Forwards OraCreateDimensionGrant callbacks to owner methods suffixed
        /// CreateDimensionGrant, separate from the attribute-dimension delegate above.
        /// </summary>
        class CreateDimensionGrantDelegate : AstDelegate<OraCreateDimensionGrant, TContext>
        {
            /// <summary>
            /// Readonly provider reference used by all five dimension-grant hooks.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            public CreateDimensionGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateDimensionGrant node, TContext ctx)
            {
                owner.VisitCreateDimensionGrant(node, ctx);
            }
            protected override void BeforeChildren(OraCreateDimensionGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateDimensionGrant(node, ctx);
            }
            protected override void AfterChildren(OraCreateDimensionGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateDimensionGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCreateDimensionGrant node, TContext ctx)
            {
                // Passes node and ctx unchanged. Any per-node bookkeeping for dimension grants has
                // to be kept in the owner or in ctx, because this class has no slot for it.
                owner.EnterNodeCreateDimensionGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCreateDimensionGrant node, TContext ctx)
            {
                owner.ExitNodeCreateDimensionGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for OraCreateExternalJobGrant. It is kept separate from CreateJobGrantDelegate,
        /// so external-job and job grants reach different owner methods.
        /// </summary>
        class CreateExternalJobGrantDelegate : AstDelegate<OraCreateExternalJobGrant, TContext>
        {
            /// <summary>
            /// Owner for external-job grant callbacks. It is assigned once.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Hands request to the base constructor and keeps owner. This is the same two-step
            /// order every delegate here follows.
            /// </summary>
            public CreateExternalJobGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateExternalJobGrant node, TContext ctx)
            {
                owner.VisitCreateExternalJobGrant(node, ctx);
            }
            protected override void BeforeChildren(OraCreateExternalJobGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateExternalJobGrant(node, ctx);
            }
            protected override void AfterChildren(OraCreateExternalJobGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateExternalJobGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCreateExternalJobGrant node, TContext ctx)
            {
                owner.EnterNodeCreateExternalJobGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCreateExternalJobGrant node, TContext ctx)
            {
                owner.ExitNodeCreateExternalJobGrant(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraCreateHierarchyGrant callbacks. Each hook is a one-line call to the owner
        /// method named hook plus CreateHierarchyGrant.
        /// </summary>
        class CreateHierarchyGrantDelegate : AstDelegate<OraCreateHierarchyGrant, TContext>
        {
            /// <summary>
            /// Readonly provider reference. It is the only value the hierarchy-grant hooks read
            /// from this object.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            public CreateHierarchyGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateHierarchyGrant node, TContext ctx)
            {
                owner.VisitCreateHierarchyGrant(node, ctx);
            }
            protected override void BeforeChildren(OraCreateHierarchyGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateHierarchyGrant(node, ctx);
            }
            protected override void AfterChildren(OraCreateHierarchyGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateHierarchyGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCreateHierarchyGrant node, TContext ctx)
            {
                owner.EnterNodeCreateHierarchyGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCreateHierarchyGrant node, TContext ctx)
            {
                // ExitNode does nothing but forward. Cleanup tied to leaving a hierarchy-grant
                // node belongs in ExitNodeCreateHierarchyGrant.
                owner.ExitNodeCreateHierarchyGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for OraCreateIndexTypeGrant. It is distinct from CreateAnyIndexGrantDelegate,
        /// and its owner methods end in CreateIndexTypeGrant.
        /// </summary>
        class CreateIndexTypeGrantDelegate : AstDelegate<OraCreateIndexTypeGrant, TContext>
        {
            /// <summary>
            /// Provider that handles index-type grant callbacks. It is readonly.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            public CreateIndexTypeGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateIndexTypeGrant node, TContext ctx)
            {
                // Visit forwards without looking at the node. A null node would reach
                // VisitCreateIndexTypeGrant as is.
                owner.VisitCreateIndexTypeGrant(node, ctx);
            }
            protected override void BeforeChildren(OraCreateIndexTypeGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateIndexTypeGrant(node, ctx);
            }
            protected override void AfterChildren(OraCreateIndexTypeGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateIndexTypeGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCreateIndexTypeGrant node, TContext ctx)
            {
                owner.EnterNodeCreateIndexTypeGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCreateIndexTypeGrant node, TContext ctx)
            {
                owner.ExitNodeCreateIndexTypeGrant(node, ctx);
            }
        }
        /// <summary>
        /// Forwards OraCreateJobGrant callbacks to the owner's CreateJobGrant methods. For example,
        /// EnterNode calls EnterNodeCreateJobGrant.
        /// </summary>
        class CreateJobGrantDelegate : AstDelegate<OraCreateJobGrant, TContext>
        {
            /// <summary>
            /// Readonly owner reference for job-grant hooks. It is set by the constructor only.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            public CreateJobGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateJobGrant node, TContext ctx)
            {
                owner.VisitCreateJobGrant(node, ctx);
            }
            protected override void BeforeChildren(OraCreateJobGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateJobGrant(node, ctx);
            }
            protected override void AfterChildren(OraCreateJobGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateJobGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCreateJobGrant node, TContext ctx)
            {
                owner.EnterNodeCreateJobGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCreateJobGrant node, TContext ctx)
            {
                owner.ExitNodeCreateJobGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for OraCreateLibraryGrant. All five hooks forward to the owner, and none of
        /// them carries any state from one call to the next.
        /// </summary>
        class CreateLibraryGrantDelegate : AstDelegate<OraCreateLibraryGrant, TContext>
        {
            /// <summary>
            /// Provider receiving library-grant callbacks. It cannot be replaced after
            /// construction.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            public CreateLibraryGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateLibraryGrant node, TContext ctx)
            {
                owner.VisitCreateLibraryGrant(node, ctx);
            }
            protected override void BeforeChildren(OraCreateLibraryGrant node, TContext ctx)
            {
                // BeforeChildren forwards with the same ctx instance it received, so anything the
                // owner stores in ctx here is visible to the later hooks that get the same ctx.
                owner.BeforeChildrenCreateLibraryGrant(node, ctx);
            }
            protected override void AfterChildren(OraCreateLibraryGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateLibraryGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCreateLibraryGrant node, TContext ctx)
            {
                owner.EnterNodeCreateLibraryGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCreateLibraryGrant node, TContext ctx)
            {
                owner.ExitNodeCreateLibraryGrant(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraCreateLockdownProfileGrant callbacks to owner methods suffixed
        /// CreateLockdownProfileGrant.
        /// </summary>
        class CreateLockdownProfileGrantDelegate : AstDelegate<OraCreateLockdownProfileGrant, TContext>
        {
            /// <summary>
            /// Readonly link to the provider. Each lockdown-profile hook dereferences it.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider after passing request to the base. There is no other
            /// initialisation.
            /// </summary>
            public CreateLockdownProfileGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateLockdownProfileGrant node, TContext ctx)
            {
                owner.VisitCreateLockdownProfileGrant(node, ctx);
            }
            protected override void BeforeChildren(OraCreateLockdownProfileGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateLockdownProfileGrant(node, ctx);
            }
            protected override void AfterChildren(OraCreateLockdownProfileGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateLockdownProfileGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCreateLockdownProfileGrant node, TContext ctx)
            {
                owner.EnterNodeCreateLockdownProfileGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCreateLockdownProfileGrant node, TContext ctx)
            {
                owner.ExitNodeCreateLockdownProfileGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for OraCreateMaterializedViewGrant. It is separate from
        /// CreateAnyViewGrantDelegate, so materialized-view grants reach their own owner methods.
        /// </summary>
        class CreateMaterializedViewGrantDelegate : AstDelegate<OraCreateMaterializedViewGrant, TContext>
        {
            /// <summary>
            /// Provider handling materialized-view grant callbacks. It is assigned once.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            public CreateMaterializedViewGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateMaterializedViewGrant node, TContext ctx)
            {
                owner.VisitCreateMaterializedViewGrant(node, ctx);
            }
            protected override void BeforeChildren(OraCreateMaterializedViewGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateMaterializedViewGrant(node, ctx);
            }
            protected override void AfterChildren(OraCreateMaterializedViewGrant node, TContext ctx)
            {
                // AfterChildren forwards unchanged. Its result, if any, must come through the
                // owner or ctx, since the method is void.
                owner.AfterChildrenCreateMaterializedViewGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCreateMaterializedViewGrant node, TContext ctx)
            {
                owner.EnterNodeCreateMaterializedViewGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCreateMaterializedViewGrant node, TContext ctx)
            {
                owner.ExitNodeCreateMaterializedViewGrant(node, ctx);
            }
        }
        /// <summary>
        /// Forwards OraCreateMeasureFolderGrant callbacks. Each of its hooks makes one owner call
        /// with the same node and ctx.
        /// </summary>
        class CreateMeasureFolderGrantDelegate : AstDelegate<OraCreateMeasureFolderGrant, TContext>
        {
            /// <summary>
            /// Readonly provider reference for measure-folder grant hooks.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            public CreateMeasureFolderGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateMeasureFolderGrant node, TContext ctx)
            {
                owner.VisitCreateMeasureFolderGrant(node, ctx);
            }
            protected override void BeforeChildren(OraCreateMeasureFolderGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateMeasureFolderGrant(node, ctx);
            }
            protected override void AfterChildren(OraCreateMeasureFolderGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateMeasureFolderGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCreateMeasureFolderGrant node, TContext ctx)
            {
                // Exceptions from EnterNodeCreateMeasureFolderGrant are not handled here and leave
                // the hook as thrown.
                owner.EnterNodeCreateMeasureFolderGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCreateMeasureFolderGrant node, TContext ctx)
            {
                owner.ExitNodeCreateMeasureFolderGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for OraCreateMiningModelGrant. It is kept apart from
        /// CommentMiningModelGrantDelegate, so creating and commenting mining-model grants reach
        /// different owner methods.
        /// </summary>
        class CreateMiningModelGrantDelegate : AstDelegate<OraCreateMiningModelGrant, TContext>
        {
            /// <summary>
            /// Provider receiving mining-model creation callbacks. It is fixed after construction.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            public CreateMiningModelGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraCreateMiningModelGrant node, TContext ctx)
            {
                owner.VisitCreateMiningModelGrant(node, ctx);
            }
            protected override void BeforeChildren(OraCreateMiningModelGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateMiningModelGrant(node, ctx);
            }
            protected override void AfterChildren(OraCreateMiningModelGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateMiningModelGrant(node, ctx);
            }
            protected override void EnterNode(
                OraCreateMiningModelGrant node, TContext ctx)
            {
                owner.EnterNodeCreateMiningModelGrant(node, ctx);
            }
            protected override void ExitNode(
                OraCreateMiningModelGrant node, TContext ctx)
            {
                // ExitNode forwards to ExitNodeCreateMiningModelGrant with the node and ctx
                // unchanged.
                owner.ExitNodeCreateMiningModelGrant(node, ctx);
            }
        }
        partial class CreateOperatorGrantDelegate : AstDelegate<OraCreateOperatorGrant, TContext>
        {
            /// <summary>
            /// Provider reference for OraCreateOperatorGrant callbacks. It is readonly and set only
            /// in the constructor below.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Hands request to the base, then stores owner. This follows the same construction
            /// order as every other delegate in this provider.
            /// </summary>
            public CreateOperatorGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
        }
    }
}
