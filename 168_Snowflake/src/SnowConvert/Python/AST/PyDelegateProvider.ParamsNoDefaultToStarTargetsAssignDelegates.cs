/*
 * Declares, inside the generic provider, one small adapter class per Python AST node type, each
 * deriving from AstDelegate for that node type and the shared TContext. Every adapter keeps a
 * reference to the provider that built it and forwards each traversal hook it overrides to a
 * provider method. That method's name is the hook name followed by the node-type name without its
 * Py prefix, so PyAugAssign's EnterNode becomes EnterNodeAugAssign. The adapters hold no state
 * beyond that reference and pass the node and context through unchanged, so all per-node behaviour
 * lives in the provider's methods. The VisitorRequest each adapter receives goes straight to the
 * base constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST;

public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    /// <summary>
    /// Adapter for PyParamsNoDefault nodes. Like every class here it is nested without an access
    /// modifier, so it is private to PyDelegateProvider and only provider code can construct it.
    /// Because it is nested in the generic outer class, it reuses the outer TContext rather than
    /// declaring its own.
    /// </summary>
    class ParamsNoDefaultDelegate : AstDelegate<PyParamsNoDefault, TContext>
    {
        /// <summary>
        /// The provider that receives every forwarded call. It is readonly and assigned only in the
        /// constructor, so an adapter stays bound to one provider for its whole life.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// The request is handed to the AstDelegate base and is not kept here. The owner is stored
        /// without a null check, so passing null only fails later, with a NullReferenceException on
        /// the first hook that dereferences it.
        /// </summary>
        public ParamsNoDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Does no work of its own and just calls VisitParamsNoDefault with the same node and
        /// context. Behaviour for this node type therefore changes in the provider method, not
        /// here. When each hook runs, relative to the others, is decided by the AstDelegate base.
        /// </summary>
        protected override void Visit(PyParamsNoDefault node, TContext ctx) { this.owner.VisitParamsNoDefault(node, ctx); }
        /// <summary>
        /// Hook called around the node's children: BeforeChildren maps to
        /// BeforeChildrenParamsNoDefault, and AfterChildren to AfterChildrenParamsNoDefault.
        /// </summary>
        protected override void BeforeChildren(PyParamsNoDefault node, TContext ctx) { this.owner.BeforeChildrenParamsNoDefault(node, ctx); }
        protected override void AfterChildren(PyParamsNoDefault node, TContext ctx) { this.owner.AfterChildrenParamsNoDefault(node, ctx); }
        /// <summary>
        /// EnterNode and ExitNode map to EnterNodeParamsNoDefault and ExitNodeParamsNoDefault in
        /// the same way as the other hooks.
        /// </summary>
        protected override void EnterNode(PyParamsNoDefault node, TContext ctx) { this.owner.EnterNodeParamsNoDefault(node, ctx); }
        protected override void ExitNode(PyParamsNoDefault node, TContext ctx) { this.owner.ExitNodeParamsNoDefault(node, ctx); }
    }
    /// <summary>
    /// Same forwarding pattern for PyParamsSlashNoDefault. The typed node parameter means the
    /// provider methods receive a PyParamsSlashNoDefault without any cast.
    /// </summary>
    class ParamsSlashNoDefaultDelegate : AstDelegate<PyParamsSlashNoDefault, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// The constructor has the same shape in every adapter: owner first, then the request,
        /// which goes to the base.
        /// </summary>
        public ParamsSlashNoDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(PyParamsSlashNoDefault node, TContext ctx) { this.owner.VisitParamsSlashNoDefault(node, ctx); }
        protected override void BeforeChildren(PyParamsSlashNoDefault node, TContext ctx) { this.owner.BeforeChildrenParamsSlashNoDefault(node, ctx); }
        protected override void AfterChildren(PyParamsSlashNoDefault node, TContext ctx) { this.owner.AfterChildrenParamsSlashNoDefault(node, ctx); }
        protected override void EnterNode(PyParamsSlashNoDefault node, TContext ctx) { this.owner.EnterNodeParamsSlashNoDefault(node, ctx); }
        protected override void ExitNode(PyParamsSlashNoDefault node, TContext ctx) { this.owner.ExitNodeParamsSlashNoDefault(node, ctx); }
    }
    /// <summary>
    /// Adapter for PyParamsSlashWithDefault nodes. Each of its five overrides calls the provider
    /// method whose name is the hook name followed by ParamsSlashWithDefault.
    /// </summary>
    class ParamsSlashWithDefaultDelegate : AstDelegate<PyParamsSlashWithDefault, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public ParamsSlashWithDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// If TContext is a value type, ctx is passed by value here, so changes the provider makes
        /// to its own copy do not flow back through this adapter to the caller.
        /// </summary>
        protected override void Visit(PyParamsSlashWithDefault node, TContext ctx) { this.owner.VisitParamsSlashWithDefault(node, ctx); }
        protected override void BeforeChildren(PyParamsSlashWithDefault node, TContext ctx) { this.owner.BeforeChildrenParamsSlashWithDefault(node, ctx); }
        protected override void AfterChildren(PyParamsSlashWithDefault node, TContext ctx) { this.owner.AfterChildrenParamsSlashWithDefault(node, ctx); }
        protected override void EnterNode(PyParamsSlashWithDefault node, TContext ctx) { this.owner.EnterNodeParamsSlashWithDefault(node, ctx); }
        protected override void ExitNode(PyParamsSlashWithDefault node, TContext ctx) { this.owner.ExitNodeParamsSlashWithDefault(node, ctx); }
    }
    /// <summary>
    /// Adapter for PyParamsStarEtc nodes. Giving it a new hook means adding a matching provider
    /// method, because the call must bind to a provider member with that exact name and parameter
    /// types.
    /// </summary>
    class ParamsStarEtcDelegate : AstDelegate<PyParamsStarEtc, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// The owner argument must be the provider whose methods should handle this node type.
        /// </summary>
        public ParamsStarEtcDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(PyParamsStarEtc node, TContext ctx) { this.owner.VisitParamsStarEtc(node, ctx); }
        protected override void BeforeChildren(PyParamsStarEtc node, TContext ctx) { this.owner.BeforeChildrenParamsStarEtc(node, ctx); }
        protected override void AfterChildren(PyParamsStarEtc node, TContext ctx) { this.owner.AfterChildrenParamsStarEtc(node, ctx); }
        protected override void EnterNode(PyParamsStarEtc node, TContext ctx) { this.owner.EnterNodeParamsStarEtc(node, ctx); }
        protected override void ExitNode(PyParamsStarEtc node, TContext ctx) { this.owner.ExitNodeParamsStarEtc(node, ctx); }
    }
    /// <summary>
    /// Adapter for PyParamStarAnnotation. It is a separate class from the PyStarAnnotation adapter
    /// further down, and each calls its own set of provider methods.
    /// </summary>
    class ParamStarAnnotationDelegate : AstDelegate<PyParamStarAnnotation, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public ParamStarAnnotationDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Visit goes to VisitParamStarAnnotation. Any return value or side effect comes only from
        /// that provider method.
        /// </summary>
        protected override void Visit(PyParamStarAnnotation node, TContext ctx) { this.owner.VisitParamStarAnnotation(node, ctx); }
        protected override void BeforeChildren(PyParamStarAnnotation node, TContext ctx) { this.owner.BeforeChildrenParamStarAnnotation(node, ctx); }
        protected override void AfterChildren(PyParamStarAnnotation node, TContext ctx) { this.owner.AfterChildrenParamStarAnnotation(node, ctx); }
        protected override void EnterNode(PyParamStarAnnotation node, TContext ctx) { this.owner.EnterNodeParamStarAnnotation(node, ctx); }
        protected override void ExitNode(PyParamStarAnnotation node, TContext ctx) { this.owner.ExitNodeParamStarAnnotation(node, ctx); }
    }
    /// <summary>
    /// Adapter for PyParamsWithDefault, the plural node type. It is distinct from the singular
    /// PyParamWithDefault adapter that follows, and the two call different provider methods.
    /// </summary>
    class ParamsWithDefaultDelegate : AstDelegate<PyParamsWithDefault, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public ParamsWithDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// The node instance is passed on unchanged, so the provider method sees exactly the object
        /// the base handed to this override.
        /// </summary>
        protected override void Visit(PyParamsWithDefault node, TContext ctx) { this.owner.VisitParamsWithDefault(node, ctx); }
        protected override void BeforeChildren(PyParamsWithDefault node, TContext ctx) { this.owner.BeforeChildrenParamsWithDefault(node, ctx); }
        protected override void AfterChildren(PyParamsWithDefault node, TContext ctx) { this.owner.AfterChildrenParamsWithDefault(node, ctx); }
        protected override void EnterNode(PyParamsWithDefault node, TContext ctx) { this.owner.EnterNodeParamsWithDefault(node, ctx); }
        protected override void ExitNode(PyParamsWithDefault node, TContext ctx) { this.owner.ExitNodeParamsWithDefault(node, ctx); }
    }
    /// <summary>
    /// Adapter for PyParamWithDefault nodes. It follows the same pattern as all the others: one
    /// stored owner, and five one-line overrides.
    /// </summary>
    class ParamWithDefaultDelegate : AstDelegate<PyParamWithDefault, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// The base receives the request before the body assigns owner, so owner is still unset
        /// while the base constructor runs.
        /// </summary>
        public ParamWithDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(PyParamWithDefault node, TContext ctx) { this.owner.VisitParamWithDefault(node, ctx); }
        protected override void BeforeChildren(PyParamWithDefault node, TContext ctx) { this.owner.BeforeChildrenParamWithDefault(node, ctx); }
        protected override void AfterChildren(PyParamWithDefault node, TContext ctx) { this.owner.AfterChildrenParamWithDefault(node, ctx); }
        protected override void EnterNode(PyParamWithDefault node, TContext ctx) { this.owner.EnterNodeParamWithDefault(node, ctx); }
        protected override void ExitNode(PyParamWithDefault node, TContext ctx) { this.owner.ExitNodeParamWithDefault(node, ctx); }
    }
    /// <summary>
    /// Adapter for PyParamWithDefaultComma nodes. Its provider methods all end in
    /// ParamWithDefaultComma.
    /// </summary>
    class ParamWithDefaultCommaDelegate : AstDelegate<PyParamWithDefaultComma, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public ParamWithDefaultCommaDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// For example, visiting a PyParamWithDefaultComma node calls
        /// owner.VisitParamWithDefaultComma(node, ctx) and nothing else.
        /// </summary>
        protected override void Visit(PyParamWithDefaultComma node, TContext ctx) { this.owner.VisitParamWithDefaultComma(node, ctx); }
        protected override void BeforeChildren(PyParamWithDefaultComma node, TContext ctx) { this.owner.BeforeChildrenParamWithDefaultComma(node, ctx); }
        protected override void AfterChildren(PyParamWithDefaultComma node, TContext ctx) { this.owner.AfterChildrenParamWithDefaultComma(node, ctx); }
        protected override void EnterNode(PyParamWithDefaultComma node, TContext ctx) { this.owner.EnterNodeParamWithDefaultComma(node, ctx); }
        protected override void ExitNode(PyParamWithDefaultComma node, TContext ctx) { this.owner.ExitNodeParamWithDefaultComma(node, ctx); }
    }
    /// <summary>
    /// Adapter for PySlashComma nodes. Its hooks forward to the provider's SlashComma-suffixed
    /// methods.
    /// </summary>
    class SlashCommaDelegate : AstDelegate<PySlashComma, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public SlashCommaDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Like the other Visit overrides, this one adds no logic beyond the forwarding call.
        /// </summary>
        protected override void Visit(PySlashComma node, TContext ctx) { this.owner.VisitSlashComma(node, ctx); }
        protected override void BeforeChildren(PySlashComma node, TContext ctx) { this.owner.BeforeChildrenSlashComma(node, ctx); }
        protected override void AfterChildren(PySlashComma node, TContext ctx) { this.owner.AfterChildrenSlashComma(node, ctx); }
        protected override void EnterNode(PySlashComma node, TContext ctx) { this.owner.EnterNodeSlashComma(node, ctx); }
        protected override void ExitNode(PySlashComma node, TContext ctx) { this.owner.ExitNodeSlashComma(node, ctx); }
    }
    /// <summary>
    /// Adapter for PySlashLARPar. The suffix of each provider method is the node type name as it
    /// stands, minus the Py prefix: SlashLARPar.
    /// </summary>
    class SlashLARParDelegate : AstDelegate<PySlashLARPar, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public SlashLARParDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Visit goes to VisitSlashLARPar, so renaming either the node type or the provider method
        /// requires keeping the two in step.
        /// </summary>
        protected override void Visit(PySlashLARPar node, TContext ctx) { this.owner.VisitSlashLARPar(node, ctx); }
        protected override void BeforeChildren(PySlashLARPar node, TContext ctx) { this.owner.BeforeChildrenSlashLARPar(node, ctx); }
        protected override void AfterChildren(PySlashLARPar node, TContext ctx) { this.owner.AfterChildrenSlashLARPar(node, ctx); }
        protected override void EnterNode(PySlashLARPar node, TContext ctx) { this.owner.EnterNodeSlashLARPar(node, ctx); }
        protected override void ExitNode(PySlashLARPar node, TContext ctx) { this.owner.ExitNodeSlashLARPar(node, ctx); }
    }
    /// <summary>
    /// Adapter for PySlashNoDefault nodes. Its provider methods are separate from the
    /// ParamsSlashNoDefault ones above, so each node type can be handled independently.
    /// </summary>
    class SlashNoDefaultDelegate : AstDelegate<PySlashNoDefault, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public SlashNoDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Visit forwards to VisitSlashNoDefault with the same node and context.
        /// </summary>
        protected override void Visit(PySlashNoDefault node, TContext ctx) { this.owner.VisitSlashNoDefault(node, ctx); }
        protected override void BeforeChildren(PySlashNoDefault node, TContext ctx) { this.owner.BeforeChildrenSlashNoDefault(node, ctx); }
        protected override void AfterChildren(PySlashNoDefault node, TContext ctx) { this.owner.AfterChildrenSlashNoDefault(node, ctx); }
        protected override void EnterNode(PySlashNoDefault node, TContext ctx) { this.owner.EnterNodeSlashNoDefault(node, ctx); }
        protected override void ExitNode(PySlashNoDefault node, TContext ctx) { this.owner.ExitNodeSlashNoDefault(node, ctx); }
    }
    /// <summary>
    /// Adapter for PySlashWithDefault nodes, paired with the SlashNoDefault adapter but routed to
    /// its own SlashWithDefault-suffixed provider methods.
    /// </summary>
    class SlashWithDefaultDelegate : AstDelegate<PySlashWithDefault, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public SlashWithDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// This adapter has no per-node state, so all information about the node must come from the
        /// node argument or from ctx.
        /// </summary>
        protected override void Visit(PySlashWithDefault node, TContext ctx) { this.owner.VisitSlashWithDefault(node, ctx); }
        protected override void BeforeChildren(PySlashWithDefault node, TContext ctx) { this.owner.BeforeChildrenSlashWithDefault(node, ctx); }
        protected override void AfterChildren(PySlashWithDefault node, TContext ctx) { this.owner.AfterChildrenSlashWithDefault(node, ctx); }
        protected override void EnterNode(PySlashWithDefault node, TContext ctx) { this.owner.EnterNodeSlashWithDefault(node, ctx); }
        protected override void ExitNode(PySlashWithDefault node, TContext ctx) { this.owner.ExitNodeSlashWithDefault(node, ctx); }
    }
    /// <summary>
    /// Adapter for PyStarAnnotation nodes. Its hooks call the StarAnnotation-suffixed provider
    /// methods, not the ParamStarAnnotation ones.
    /// </summary>
    class StarAnnotationDelegate : AstDelegate<PyStarAnnotation, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public StarAnnotationDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Visit goes to VisitStarAnnotation.
        /// </summary>
        protected override void Visit(PyStarAnnotation node, TContext ctx) { this.owner.VisitStarAnnotation(node, ctx); }
        protected override void BeforeChildren(PyStarAnnotation node, TContext ctx) { this.owner.BeforeChildrenStarAnnotation(node, ctx); }
        protected override void AfterChildren(PyStarAnnotation node, TContext ctx) { this.owner.AfterChildrenStarAnnotation(node, ctx); }
        protected override void EnterNode(PyStarAnnotation node, TContext ctx) { this.owner.EnterNodeStarAnnotation(node, ctx); }
        protected override void ExitNode(PyStarAnnotation node, TContext ctx) { this.owner.ExitNodeStarAnnotation(node, ctx); }
    }
    /// <summary>
    /// Adapter for PyStarEtcKwds nodes. Each of its overrides is a single call on owner.
    /// </summary>
    class StarEtcKwdsDelegate : AstDelegate<PyStarEtcKwds, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public StarEtcKwdsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Visit forwards to VisitStarEtcKwds. An exception thrown there propagates out of this
        /// override unchanged, because nothing here catches it.
        /// </summary>
        protected override void Visit(PyStarEtcKwds node, TContext ctx) { this.owner.VisitStarEtcKwds(node, ctx); }
        protected override void BeforeChildren(PyStarEtcKwds node, TContext ctx) { this.owner.BeforeChildrenStarEtcKwds(node, ctx); }
        protected override void AfterChildren(PyStarEtcKwds node, TContext ctx) { this.owner.AfterChildrenStarEtcKwds(node, ctx); }
        protected override void EnterNode(PyStarEtcKwds node, TContext ctx) { this.owner.EnterNodeStarEtcKwds(node, ctx); }
        protected override void ExitNode(PyStarEtcKwds node, TContext ctx) { this.owner.ExitNodeStarEtcKwds(node, ctx); }
    }
    /// <summary>
    /// Adapter for PyStarEtcMaybeDefault. Its provider methods carry the StarEtcMaybeDefault
    /// suffix.
    /// </summary>
    class StarEtcMaybeDefaultDelegate : AstDelegate<PyStarEtcMaybeDefault, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public StarEtcMaybeDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Visit goes to VisitStarEtcMaybeDefault.
        /// </summary>
        protected override void Visit(PyStarEtcMaybeDefault node, TContext ctx) { this.owner.VisitStarEtcMaybeDefault(node, ctx); }
        protected override void BeforeChildren(PyStarEtcMaybeDefault node, TContext ctx) { this.owner.BeforeChildrenStarEtcMaybeDefault(node, ctx); }
        protected override void AfterChildren(PyStarEtcMaybeDefault node, TContext ctx) { this.owner.AfterChildrenStarEtcMaybeDefault(node, ctx); }
        protected override void EnterNode(PyStarEtcMaybeDefault node, TContext ctx) { this.owner.EnterNodeStarEtcMaybeDefault(node, ctx); }
        protected override void ExitNode(PyStarEtcMaybeDefault node, TContext ctx) { this.owner.ExitNodeStarEtcMaybeDefault(node, ctx); }
    }
    /// <summary>
    /// Adapter for PyStarEtcNoDefault nodes. It is kept apart from the StarEtcNoDefaultStar adapter
    /// below, which handles a different node type.
    /// </summary>
    class StarEtcNoDefaultDelegate : AstDelegate<PyStarEtcNoDefault, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public StarEtcNoDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Visit forwards to VisitStarEtcNoDefault.
        /// </summary>
        protected override void Visit(PyStarEtcNoDefault node, TContext ctx) { this.owner.VisitStarEtcNoDefault(node, ctx); }
        protected override void BeforeChildren(PyStarEtcNoDefault node, TContext ctx) { this.owner.BeforeChildrenStarEtcNoDefault(node, ctx); }
        protected override void AfterChildren(PyStarEtcNoDefault node, TContext ctx) { this.owner.AfterChildrenStarEtcNoDefault(node, ctx); }
        protected override void EnterNode(PyStarEtcNoDefault node, TContext ctx) { this.owner.EnterNodeStarEtcNoDefault(node, ctx); }
        protected override void ExitNode(PyStarEtcNoDefault node, TContext ctx) { this.owner.ExitNodeStarEtcNoDefault(node, ctx); }
    }
    /// <summary>
    /// Adapter for PyStarEtcNoDefaultStar nodes. Every one of its hooks calls the matching
    /// StarEtcNoDefaultStar provider method.
    /// </summary>
    class StarEtcNoDefaultStarDelegate : AstDelegate<PyStarEtcNoDefaultStar, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public StarEtcNoDefaultStarDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Visit goes to VisitStarEtcNoDefaultStar.
        /// </summary>
        protected override void Visit(PyStarEtcNoDefaultStar node, TContext ctx) { this.owner.VisitStarEtcNoDefaultStar(node, ctx); }
        protected override void BeforeChildren(PyStarEtcNoDefaultStar node, TContext ctx) { this.owner.BeforeChildrenStarEtcNoDefaultStar(node, ctx); }
        protected override void AfterChildren(PyStarEtcNoDefaultStar node, TContext ctx) { this.owner.AfterChildrenStarEtcNoDefaultStar(node, ctx); }
        protected override void EnterNode(PyStarEtcNoDefaultStar node, TContext ctx) { this.owner.EnterNodeStarEtcNoDefaultStar(node, ctx); }
        protected override void ExitNode(PyStarEtcNoDefaultStar node, TContext ctx) { this.owner.ExitNodeStarEtcNoDefaultStar(node, ctx); }
    }
    /// <summary>
    /// Adapter for PyTypeCommentSuffixComma nodes. It is routed separately from the Single variant
    /// that follows.
    /// </summary>
    class TypeCommentSuffixCommaDelegate : AstDelegate<PyTypeCommentSuffixComma, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public TypeCommentSuffixCommaDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Visit forwards to VisitTypeCommentSuffixComma.
        /// </summary>
        protected override void Visit(PyTypeCommentSuffixComma node, TContext ctx) { this.owner.VisitTypeCommentSuffixComma(node, ctx); }
        protected override void BeforeChildren(PyTypeCommentSuffixComma node, TContext ctx) { this.owner.BeforeChildrenTypeCommentSuffixComma(node, ctx); }
        protected override void AfterChildren(PyTypeCommentSuffixComma node, TContext ctx) { this.owner.AfterChildrenTypeCommentSuffixComma(node, ctx); }
        protected override void EnterNode(PyTypeCommentSuffixComma node, TContext ctx) { this.owner.EnterNodeTypeCommentSuffixComma(node, ctx); }
        protected override void ExitNode(PyTypeCommentSuffixComma node, TContext ctx) { this.owner.ExitNodeTypeCommentSuffixComma(node, ctx); }
    }
    /// <summary>
    /// Adapter for PyTypeCommentSuffixSingle nodes, with TypeCommentSuffixSingle as its method
    /// suffix.
    /// </summary>
    class TypeCommentSuffixSingleDelegate : AstDelegate<PyTypeCommentSuffixSingle, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public TypeCommentSuffixSingleDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Visit goes to VisitTypeCommentSuffixSingle.
        /// </summary>
        protected override void Visit(PyTypeCommentSuffixSingle node, TContext ctx) { this.owner.VisitTypeCommentSuffixSingle(node, ctx); }
        protected override void BeforeChildren(PyTypeCommentSuffixSingle node, TContext ctx) { this.owner.BeforeChildrenTypeCommentSuffixSingle(node, ctx); }
        protected override void AfterChildren(PyTypeCommentSuffixSingle node, TContext ctx) { this.owner.AfterChildrenTypeCommentSuffixSingle(node, ctx); }
        protected override void EnterNode(PyTypeCommentSuffixSingle node, TContext ctx) { this.owner.EnterNodeTypeCommentSuffixSingle(node, ctx); }
        protected override void ExitNode(PyTypeCommentSuffixSingle node, TContext ctx) { this.owner.ExitNodeTypeCommentSuffixSingle(node, ctx); }
    }
    /// <summary>
    /// Adapter for PyAugAssign nodes. For example, its EnterNode calls
    /// owner.EnterNodeAugAssign(node, ctx).
    /// </summary>
    class AugAssignDelegate : AstDelegate<PyAugAssign, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public AugAssignDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Visit forwards to VisitAugAssign. The PyAssignAugAssign adapter below routes to
        /// different provider methods.
        /// </summary>
        protected override void Visit(PyAugAssign node, TContext ctx) { this.owner.VisitAugAssign(node, ctx); }
        protected override void BeforeChildren(PyAugAssign node, TContext ctx) { this.owner.BeforeChildrenAugAssign(node, ctx); }
        protected override void AfterChildren(PyAugAssign node, TContext ctx) { this.owner.AfterChildrenAugAssign(node, ctx); }
        protected override void EnterNode(PyAugAssign node, TContext ctx) { this.owner.EnterNodeAugAssign(node, ctx); }
        protected override void ExitNode(PyAugAssign node, TContext ctx) { this.owner.ExitNodeAugAssign(node, ctx); }
    }
    /// <summary>
    /// Adapter for PyCommaExpr nodes. Its hooks forward to the CommaExpr-suffixed provider methods.
    /// </summary>
    class CommaExprDelegate : AstDelegate<PyCommaExpr, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public CommaExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Visit goes to VisitCommaExpr.
        /// </summary>
        protected override void Visit(PyCommaExpr node, TContext ctx) { this.owner.VisitCommaExpr(node, ctx); }
        protected override void BeforeChildren(PyCommaExpr node, TContext ctx) { this.owner.BeforeChildrenCommaExpr(node, ctx); }
        protected override void AfterChildren(PyCommaExpr node, TContext ctx) { this.owner.AfterChildrenCommaExpr(node, ctx); }
        protected override void EnterNode(PyCommaExpr node, TContext ctx) { this.owner.EnterNodeCommaExpr(node, ctx); }
        protected override void ExitNode(PyCommaExpr node, TContext ctx) { this.owner.ExitNodeCommaExpr(node, ctx); }
    }
    /// <summary>
    /// Adapter for PyAssignAnnotatedRhs nodes. This is the first of the Assign-prefixed adapters,
    /// each of which is routed to its own provider methods.
    /// </summary>
    class AssignAnnotatedRhsDelegate : AstDelegate<PyAssignAnnotatedRhs, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public AssignAnnotatedRhsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Visit forwards to VisitAssignAnnotatedRhs.
        /// </summary>
        protected override void Visit(PyAssignAnnotatedRhs node, TContext ctx) { this.owner.VisitAssignAnnotatedRhs(node, ctx); }
        protected override void BeforeChildren(PyAssignAnnotatedRhs node, TContext ctx) { this.owner.BeforeChildrenAssignAnnotatedRhs(node, ctx); }
        protected override void AfterChildren(PyAssignAnnotatedRhs node, TContext ctx) { this.owner.AfterChildrenAssignAnnotatedRhs(node, ctx); }
        protected override void EnterNode(PyAssignAnnotatedRhs node, TContext ctx) { this.owner.EnterNodeAssignAnnotatedRhs(node, ctx); }
        protected override void ExitNode(PyAssignAnnotatedRhs node, TContext ctx) { this.owner.ExitNodeAssignAnnotatedRhs(node, ctx); }
    }
    /// <summary>
    /// Adapter for PyAssignAugAssign. Its provider methods are named with AssignAugAssign, which
    /// keeps them apart from the plain AugAssign ones.
    /// </summary>
    class AssignAugAssignDelegate : AstDelegate<PyAssignAugAssign, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public AssignAugAssignDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Visit goes to VisitAssignAugAssign.
        /// </summary>
        protected override void Visit(PyAssignAugAssign node, TContext ctx) { this.owner.VisitAssignAugAssign(node, ctx); }
        protected override void BeforeChildren(PyAssignAugAssign node, TContext ctx) { this.owner.BeforeChildrenAssignAugAssign(node, ctx); }
        protected override void AfterChildren(PyAssignAugAssign node, TContext ctx) { this.owner.AfterChildrenAssignAugAssign(node, ctx); }
        protected override void EnterNode(PyAssignAugAssign node, TContext ctx) { this.owner.EnterNodeAssignAugAssign(node, ctx); }
        protected override void ExitNode(PyAssignAugAssign node, TContext ctx) { this.owner.ExitNodeAssignAugAssign(node, ctx); }
    }
    /// <summary>
    /// Adapter for PyAssignName nodes.
    /// </summary>
    class AssignNameDelegate : AstDelegate<PyAssignName, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public AssignNameDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Visit forwards to VisitAssignName with the node and context unchanged.
        /// </summary>
        protected override void Visit(PyAssignName node, TContext ctx) { this.owner.VisitAssignName(node, ctx); }
        protected override void BeforeChildren(PyAssignName node, TContext ctx) { this.owner.BeforeChildrenAssignName(node, ctx); }
        protected override void AfterChildren(PyAssignName node, TContext ctx) { this.owner.AfterChildrenAssignName(node, ctx); }
        protected override void EnterNode(PyAssignName node, TContext ctx) { this.owner.EnterNodeAssignName(node, ctx); }
        protected override void ExitNode(PyAssignName node, TContext ctx) { this.owner.ExitNodeAssignName(node, ctx); }
    }
    /// <summary>
    /// Adapter for PyAssignSingle nodes. The Subs variant below has its own adapter and its own
    /// provider methods.
    /// </summary>
    class AssignSingleDelegate : AstDelegate<PyAssignSingle, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public AssignSingleDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Visit goes to VisitAssignSingle.
        /// </summary>
        protected override void Visit(PyAssignSingle node, TContext ctx) { this.owner.VisitAssignSingle(node, ctx); }
        protected override void BeforeChildren(PyAssignSingle node, TContext ctx) { this.owner.BeforeChildrenAssignSingle(node, ctx); }
        protected override void AfterChildren(PyAssignSingle node, TContext ctx) { this.owner.AfterChildrenAssignSingle(node, ctx); }
        protected override void EnterNode(PyAssignSingle node, TContext ctx) { this.owner.EnterNodeAssignSingle(node, ctx); }
        protected override void ExitNode(PyAssignSingle node, TContext ctx) { this.owner.ExitNodeAssignSingle(node, ctx); }
    }
    /// <summary>
    /// Adapter for PyAssignSingleSubs nodes, routed to the AssignSingleSubs-suffixed provider
    /// methods.
    /// </summary>
    class AssignSingleSubsDelegate : AstDelegate<PyAssignSingleSubs, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public AssignSingleSubsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Visit forwards to VisitAssignSingleSubs.
        /// </summary>
        protected override void Visit(PyAssignSingleSubs node, TContext ctx) { this.owner.VisitAssignSingleSubs(node, ctx); }
        protected override void BeforeChildren(PyAssignSingleSubs node, TContext ctx) { this.owner.BeforeChildrenAssignSingleSubs(node, ctx); }
        protected override void AfterChildren(PyAssignSingleSubs node, TContext ctx) { this.owner.AfterChildrenAssignSingleSubs(node, ctx); }
        protected override void EnterNode(PyAssignSingleSubs node, TContext ctx) { this.owner.EnterNodeAssignSingleSubs(node, ctx); }
        protected override void ExitNode(PyAssignSingleSubs node, TContext ctx) { this.owner.ExitNodeAssignSingleSubs(node, ctx); }
    }
    /// <summary>
    /// Adapter for PyAssignStar nodes.
    /// </summary>
    class AssignStarDelegate : AstDelegate<PyAssignStar, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public AssignStarDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Visit goes to VisitAssignStar.
        /// </summary>
        protected override void Visit(PyAssignStar node, TContext ctx) { this.owner.VisitAssignStar(node, ctx); }
        protected override void BeforeChildren(PyAssignStar node, TContext ctx) { this.owner.BeforeChildrenAssignStar(node, ctx); }
        protected override void AfterChildren(PyAssignStar node, TContext ctx) { this.owner.AfterChildrenAssignStar(node, ctx); }
        protected override void EnterNode(PyAssignStar node, TContext ctx) { this.owner.EnterNodeAssignStar(node, ctx); }
        protected override void ExitNode(PyAssignStar node, TContext ctx) { this.owner.ExitNodeAssignStar(node, ctx); }
    }
    partial class StarTargetsAssignDelegate : AstDelegate<PyStarTargetsAssign, TContext>
    {
        /// <summary>
        /// Same owner reference as in the other adapters. This class is declared partial, so
        /// further members of it can sit in another partial declaration of the same class.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// The constructor follows the same shape as the others: the request goes to the base, then
        /// the owner is stored.
        /// </summary>
        public StarTargetsAssignDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Visit forwards to VisitStarTargetsAssign. In this declaration, Visit, BeforeChildren,
        /// AfterChildren and EnterNode are forwarded for PyStarTargetsAssign nodes.
        /// </summary>
        protected override void Visit(PyStarTargetsAssign node, TContext ctx) { this.owner.VisitStarTargetsAssign(node, ctx); }
        protected override void BeforeChildren(PyStarTargetsAssign node, TContext ctx) { this.owner.BeforeChildrenStarTargetsAssign(node, ctx); }
        protected override void AfterChildren(PyStarTargetsAssign node, TContext ctx) { this.owner.AfterChildrenStarTargetsAssign(node, ctx); }
        /// <summary>
        /// EnterNode goes to EnterNodeStarTargetsAssign with the same node and context.
        /// </summary>
        protected override void EnterNode(PyStarTargetsAssign node, TContext ctx) { this.owner.EnterNodeStarTargetsAssign(node, ctx); }
    }
}
