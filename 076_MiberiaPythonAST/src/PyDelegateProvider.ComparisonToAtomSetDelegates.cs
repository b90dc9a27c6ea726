/*
 * Routes traversal events for Python syntax tree nodes to per-node-type hook methods on the
 * enclosing provider. Each nested class is bound by its generic argument to one node type, takes
 * the provider and a VisitorRequest in its constructor, hands the request to its base and keeps
 * the provider as owner. Each hook override forwards its node and context unchanged to the owner
 * method whose name joins the hook name with the node type's suffix. The delegates keep nothing
 * besides owner, so data passes between hooks only through the context or the provider. The order
 * in which hooks fire is set by the base class, not here.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Python.AST;

public abstract partial class PyDelegateProvider<TContext> : Zenletia.Common.Tools.DelegateProviderBase<TContext>
{
    private partial class ComparisonDelegate : Zenletia.Common.Tools.AstDelegate<PyComparison, TContext>
    {
        /// <summary>
        /// The comparison hooks follow the same forwarding rule as the other delegates.
        /// BeforeChildren on a PyComparison reaches owner.BeforeChildrenComparison with the same
        /// node and context, so behaviour for comparison nodes belongs in the provider's methods,
        /// not in this class.
        /// </summary>
        protected override void BeforeChildren(PyComparison node, TContext ctx) => owner.BeforeChildrenComparison(node, ctx);
        protected override void AfterChildren(PyComparison node, TContext ctx) => owner.AfterChildrenComparison(node, ctx);
        protected override void EnterNode(PyComparison node, TContext ctx) => owner.EnterNodeComparison(node, ctx);
        protected override void ExitNode(PyComparison node, TContext ctx) => owner.ExitNodeComparison(node, ctx);
    }
    /// <summary>
    /// The type argument types these overrides to PyConjunction, and TContext is the enclosing
    /// provider's own type parameter, so a delegate built inside a PyDelegateProvider&lt;X&gt;
    /// forwards X contexts. The class is private, so only the provider's own code can construct it.
    /// </summary>
    private class ConjunctionDelegate : Zenletia.Common.Tools.AstDelegate<PyConjunction, TContext>
    {
        /// <summary>
        /// This is the provider that receives every forwarded call. It is readonly, so a delegate
        /// stays tied to the provider that built it for its whole life. Because the class is nested
        /// in the provider, it may call the provider's members even when they are private or
        /// protected.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// The base constructor runs with request before the body assigns owner, so owner is still
        /// null while base(request) executes. The constructor does not check owner for null; a null
        /// owner shows up as a NullReferenceException on the first forwarded hook.
        /// </summary>
        public ConjunctionDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        /// <summary>
        /// For a node n and context c, Visit(n, c) becomes owner.VisitConjunction(n, c). The
        /// context passes through untouched and nothing is returned, so a handler's result has to
        /// be written into the context or into provider state.
        /// </summary>
        protected override void Visit(PyConjunction node, TContext ctx) => owner.VisitConjunction(node, ctx);
        protected override void BeforeChildren(PyConjunction node, TContext ctx) => owner.BeforeChildrenConjunction(node, ctx);
        protected override void AfterChildren(PyConjunction node, TContext ctx) => owner.AfterChildrenConjunction(node, ctx);
        /// <summary>
        /// EnterNode and ExitNode are forwarded separately from BeforeChildren and AfterChildren.
        /// The base class decides which pair brackets which, so handlers should not infer an order
        /// from this class.
        /// </summary>
        protected override void EnterNode(PyConjunction node, TContext ctx) => owner.EnterNodeConjunction(node, ctx);
        protected override void ExitNode(PyConjunction node, TContext ctx) => owner.ExitNodeConjunction(node, ctx);
    }
    /// <summary>
    /// This has the same shape as the conjunction delegate, for PyDisjunction. As a class of its
    /// own, it lets disjunction handlers on the provider change without touching the conjunction
    /// ones.
    /// </summary>
    private class DisjunctionDelegate : Zenletia.Common.Tools.AstDelegate<PyDisjunction, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public DisjunctionDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        /// <summary>
        /// Tracing one node d with context c: Visit, BeforeChildren, AfterChildren, EnterNode and
        /// ExitNode become owner.VisitDisjunction(d, c), owner.BeforeChildrenDisjunction(d, c),
        /// owner.AfterChildrenDisjunction(d, c), owner.EnterNodeDisjunction(d, c) and
        /// owner.ExitNodeDisjunction(d, c).
        /// </summary>
        protected override void Visit(PyDisjunction node, TContext ctx) => owner.VisitDisjunction(node, ctx);
        protected override void BeforeChildren(PyDisjunction node, TContext ctx) => owner.BeforeChildrenDisjunction(node, ctx);
        protected override void AfterChildren(PyDisjunction node, TContext ctx) => owner.AfterChildrenDisjunction(node, ctx);
        protected override void EnterNode(PyDisjunction node, TContext ctx) => owner.EnterNodeDisjunction(node, ctx);
        protected override void ExitNode(PyDisjunction node, TContext ctx) => owner.ExitNodeDisjunction(node, ctx);
    }
    /// <summary>
    /// PyExprDisjunction is a separate node type from PyDisjunction, with its own delegate and its
    /// own set of owner methods. A handler written for PyDisjunction does not receive these nodes
    /// through this routing.
    /// </summary>
    private class ExprDisjunctionDelegate : Zenletia.Common.Tools.AstDelegate<PyExprDisjunction, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public ExprDisjunctionDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        /// <summary>
        /// No try or catch wraps the forwarded call, so an exception thrown by the provider's
        /// handler propagates out through the base class's hook call unchanged.
        /// </summary>
        protected override void Visit(PyExprDisjunction node, TContext ctx) => owner.VisitExprDisjunction(node, ctx);
        protected override void BeforeChildren(PyExprDisjunction node, TContext ctx) => owner.BeforeChildrenExprDisjunction(node, ctx);
        protected override void AfterChildren(PyExprDisjunction node, TContext ctx) => owner.AfterChildrenExprDisjunction(node, ctx);
        protected override void EnterNode(PyExprDisjunction node, TContext ctx) => owner.EnterNodeExprDisjunction(node, ctx);
        protected override void ExitNode(PyExprDisjunction node, TContext ctx) => owner.ExitNodeExprDisjunction(node, ctx);
    }
    /// <summary>
    /// This delegate serves PyIfDisjunction. Each of its five overrides names an
    /// IfDisjunction-suffixed owner method, and keeping each override paired with the matching
    /// suffix is what stops events reaching another node type's handler.
    /// </summary>
    private class IfDisjunctionDelegate : Zenletia.Common.Tools.AstDelegate<PyIfDisjunction, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// The request goes only to the base constructor and this class never reads it, so its
        /// effect on traversal depends entirely on the base class.
        /// </summary>
        public IfDisjunctionDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(PyIfDisjunction node, TContext ctx) => owner.VisitIfDisjunction(node, ctx);
        protected override void BeforeChildren(PyIfDisjunction node, TContext ctx) => owner.BeforeChildrenIfDisjunction(node, ctx);
        protected override void AfterChildren(PyIfDisjunction node, TContext ctx) => owner.AfterChildrenIfDisjunction(node, ctx);
        protected override void EnterNode(PyIfDisjunction node, TContext ctx) => owner.EnterNodeIfDisjunction(node, ctx);
        protected override void ExitNode(PyIfDisjunction node, TContext ctx) => owner.ExitNodeIfDisjunction(node, ctx);
    }
    /// <summary>
    /// PyInversionComparison is a node type distinct from PyComparison. Handlers on the provider
    /// for comparison nodes are reached only through the comparison delegate at the top.
    /// </summary>
    private class InversionComparisonDelegate : Zenletia.Common.Tools.AstDelegate<PyInversionComparison, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public InversionComparisonDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        /// <summary>
        /// The node is not checked before forwarding, so a null node reaches
        /// owner.VisitInversionComparison as it is, and null handling is left to the provider.
        /// </summary>
        protected override void Visit(PyInversionComparison node, TContext ctx) => owner.VisitInversionComparison(node, ctx);
        protected override void BeforeChildren(PyInversionComparison node, TContext ctx) => owner.BeforeChildrenInversionComparison(node, ctx);
        protected override void AfterChildren(PyInversionComparison node, TContext ctx) => owner.AfterChildrenInversionComparison(node, ctx);
        protected override void EnterNode(PyInversionComparison node, TContext ctx) => owner.EnterNodeInversionComparison(node, ctx);
        protected override void ExitNode(PyInversionComparison node, TContext ctx) => owner.ExitNodeInversionComparison(node, ctx);
    }
    /// <summary>
    /// This delegate sends PyInversionNot to the InversionNot-suffixed provider methods, one hook
    /// to one method, just as the inversion comparison delegate above does for its own type.
    /// </summary>
    private class InversionNotDelegate : Zenletia.Common.Tools.AstDelegate<PyInversionNot, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public InversionNotDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(PyInversionNot node, TContext ctx) => owner.VisitInversionNot(node, ctx);
        protected override void BeforeChildren(PyInversionNot node, TContext ctx) => owner.BeforeChildrenInversionNot(node, ctx);
        protected override void AfterChildren(PyInversionNot node, TContext ctx) => owner.AfterChildrenInversionNot(node, ctx);
        protected override void EnterNode(PyInversionNot node, TContext ctx) => owner.EnterNodeInversionNot(node, ctx);
        protected override void ExitNode(PyInversionNot node, TContext ctx) => owner.ExitNodeInversionNot(node, ctx);
    }
    /// <summary>
    /// This delegate serves PyPrimary. Nothing here reads the node's members, so changes to
    /// PyPrimary's shape affect only the provider methods that receive it, not this routing.
    /// </summary>
    private class PrimaryDelegate : Zenletia.Common.Tools.AstDelegate<PyPrimary, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public PrimaryDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        /// <summary>
        /// For a node p and context c, Visit(p, c) becomes owner.VisitPrimary(p, c), with nothing
        /// done before or after the call.
        /// </summary>
        protected override void Visit(PyPrimary node, TContext ctx) => owner.VisitPrimary(node, ctx);
        protected override void BeforeChildren(PyPrimary node, TContext ctx) => owner.BeforeChildrenPrimary(node, ctx);
        protected override void AfterChildren(PyPrimary node, TContext ctx) => owner.AfterChildrenPrimary(node, ctx);
        protected override void EnterNode(PyPrimary node, TContext ctx) => owner.EnterNodePrimary(node, ctx);
        protected override void ExitNode(PyPrimary node, TContext ctx) => owner.ExitNodePrimary(node, ctx);
    }
    /// <summary>
    /// The delegates from here down to LambdaStarEtcStarComma cover the PyLambda node types, one
    /// class per type. Each class points at owner methods carrying exactly that type's suffix, so
    /// PyLambdaKwds reaches the LambdaKwds methods.
    /// </summary>
    private class LambdaKwdsDelegate : Zenletia.Common.Tools.AstDelegate<PyLambdaKwds, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public LambdaKwdsDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(PyLambdaKwds node, TContext ctx) => owner.VisitLambdaKwds(node, ctx);
        protected override void BeforeChildren(PyLambdaKwds node, TContext ctx) => owner.BeforeChildrenLambdaKwds(node, ctx);
        protected override void AfterChildren(PyLambdaKwds node, TContext ctx) => owner.AfterChildrenLambdaKwds(node, ctx);
        protected override void EnterNode(PyLambdaKwds node, TContext ctx) => owner.EnterNodeLambdaKwds(node, ctx);
        protected override void ExitNode(PyLambdaKwds node, TContext ctx) => owner.ExitNodeLambdaKwds(node, ctx);
    }
    /// <summary>
    /// PyLambdaParam has its own delegate next to the MaybeDefault, NoDefault and WithDefault types
    /// below. Each type's events reach only that type's owner methods, so a provider must handle
    /// each type separately.
    /// </summary>
    private class LambdaParamDelegate : Zenletia.Common.Tools.AstDelegate<PyLambdaParam, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// Like every constructor here, it stores owner after base(request). No delegate copies the
        /// provider's data, so changes the provider makes to its own state are seen on the next
        /// forwarded call.
        /// </summary>
        public LambdaParamDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(PyLambdaParam node, TContext ctx) => owner.VisitLambdaParam(node, ctx);
        protected override void BeforeChildren(PyLambdaParam node, TContext ctx) => owner.BeforeChildrenLambdaParam(node, ctx);
        protected override void AfterChildren(PyLambdaParam node, TContext ctx) => owner.AfterChildrenLambdaParam(node, ctx);
        protected override void EnterNode(PyLambdaParam node, TContext ctx) => owner.EnterNodeLambdaParam(node, ctx);
        protected override void ExitNode(PyLambdaParam node, TContext ctx) => owner.ExitNodeLambdaParam(node, ctx);
    }
    /// <summary>
    /// This delegate serves PyLambdaParamMaybeDefault. Its hooks call the LambdaParamMaybeDefault
    /// methods, separate from the plain LambdaParam methods.
    /// </summary>
    private class LambdaParamMaybeDefaultDelegate : Zenletia.Common.Tools.AstDelegate<PyLambdaParamMaybeDefault, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public LambdaParamMaybeDefaultDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(PyLambdaParamMaybeDefault node, TContext ctx) => owner.VisitLambdaParamMaybeDefault(node, ctx);
        protected override void BeforeChildren(PyLambdaParamMaybeDefault node, TContext ctx) => owner.BeforeChildrenLambdaParamMaybeDefault(node, ctx);
        protected override void AfterChildren(PyLambdaParamMaybeDefault node, TContext ctx) => owner.AfterChildrenLambdaParamMaybeDefault(node, ctx);
        /// <summary>
        /// The EnterNode and ExitNode forwards here go to their own owner methods, so a provider
        /// can act on entering or leaving these nodes independently of the child callbacks.
        /// </summary>
        protected override void EnterNode(PyLambdaParamMaybeDefault node, TContext ctx) => owner.EnterNodeLambdaParamMaybeDefault(node, ctx);
        protected override void ExitNode(PyLambdaParamMaybeDefault node, TContext ctx) => owner.ExitNodeLambdaParamMaybeDefault(node, ctx);
    }
    /// <summary>
    /// PyLambdaParamNoDefault events go to the LambdaParamNoDefault-suffixed methods. If a new node
    /// type is added, its delegate needs all five overrides pointed at owner methods with that
    /// type's suffix.
    /// </summary>
    private class LambdaParamNoDefaultDelegate : Zenletia.Common.Tools.AstDelegate<PyLambdaParamNoDefault, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public LambdaParamNoDefaultDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(PyLambdaParamNoDefault node, TContext ctx) => owner.VisitLambdaParamNoDefault(node, ctx);
        protected override void BeforeChildren(PyLambdaParamNoDefault node, TContext ctx) => owner.BeforeChildrenLambdaParamNoDefault(node, ctx);
        protected override void AfterChildren(PyLambdaParamNoDefault node, TContext ctx) => owner.AfterChildrenLambdaParamNoDefault(node, ctx);
        protected override void EnterNode(PyLambdaParamNoDefault node, TContext ctx) => owner.EnterNodeLambdaParamNoDefault(node, ctx);
        protected override void ExitNode(PyLambdaParamNoDefault node, TContext ctx) => owner.ExitNodeLambdaParamNoDefault(node, ctx);
    }
    /// <summary>
    /// The type name uses the plural Params, and the five owner calls mirror it exactly. Renaming
    /// the node type therefore means renaming the provider methods and these calls together.
    /// </summary>
    private class LambdaParamsStarEtcDelegate : Zenletia.Common.Tools.AstDelegate<PyLambdaParamsStarEtc, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public LambdaParamsStarEtcDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(PyLambdaParamsStarEtc node, TContext ctx) => owner.VisitLambdaParamsStarEtc(node, ctx);
        protected override void BeforeChildren(PyLambdaParamsStarEtc node, TContext ctx) => owner.BeforeChildrenLambdaParamsStarEtc(node, ctx);
        protected override void AfterChildren(PyLambdaParamsStarEtc node, TContext ctx) => owner.AfterChildrenLambdaParamsStarEtc(node, ctx);
        protected override void EnterNode(PyLambdaParamsStarEtc node, TContext ctx) => owner.EnterNodeLambdaParamsStarEtc(node, ctx);
        protected override void ExitNode(PyLambdaParamsStarEtc node, TContext ctx) => owner.ExitNodeLambdaParamsStarEtc(node, ctx);
    }
    /// <summary>
    /// PyLambdaParamWithDefault is routed apart from the MaybeDefault and NoDefault types, even
    /// though all three share the LambdaParam prefix.
    /// </summary>
    private class LambdaParamWithDefaultDelegate : Zenletia.Common.Tools.AstDelegate<PyLambdaParamWithDefault, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public LambdaParamWithDefaultDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(PyLambdaParamWithDefault node, TContext ctx) => owner.VisitLambdaParamWithDefault(node, ctx);
        protected override void BeforeChildren(PyLambdaParamWithDefault node, TContext ctx) => owner.BeforeChildrenLambdaParamWithDefault(node, ctx);
        protected override void AfterChildren(PyLambdaParamWithDefault node, TContext ctx) => owner.AfterChildrenLambdaParamWithDefault(node, ctx);
        protected override void EnterNode(PyLambdaParamWithDefault node, TContext ctx) => owner.EnterNodeLambdaParamWithDefault(node, ctx);
        protected override void ExitNode(PyLambdaParamWithDefault node, TContext ctx) => owner.ExitNodeLambdaParamWithDefault(node, ctx);
    }
    /// <summary>
    /// PyLambdaSlashNoDefault and the PyLambdaSlashWithDefault delegate below are separate types,
    /// routed to separate sets of owner methods.
    /// </summary>
    private class LambdaSlashNoDefaultDelegate : Zenletia.Common.Tools.AstDelegate<PyLambdaSlashNoDefault, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public LambdaSlashNoDefaultDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(PyLambdaSlashNoDefault node, TContext ctx) => owner.VisitLambdaSlashNoDefault(node, ctx);
        protected override void BeforeChildren(PyLambdaSlashNoDefault node, TContext ctx) => owner.BeforeChildrenLambdaSlashNoDefault(node, ctx);
        protected override void AfterChildren(PyLambdaSlashNoDefault node, TContext ctx) => owner.AfterChildrenLambdaSlashNoDefault(node, ctx);
        protected override void EnterNode(PyLambdaSlashNoDefault node, TContext ctx) => owner.EnterNodeLambdaSlashNoDefault(node, ctx);
        protected override void ExitNode(PyLambdaSlashNoDefault node, TContext ctx) => owner.ExitNodeLambdaSlashNoDefault(node, ctx);
    }
    /// <summary>
    /// The hooks of PyLambdaSlashWithDefault reach only the LambdaSlashWithDefault-suffixed
    /// handlers. A provider method for the NoDefault form does not see these nodes.
    /// </summary>
    private class LambdaSlashWithDefaultDelegate : Zenletia.Common.Tools.AstDelegate<PyLambdaSlashWithDefault, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public LambdaSlashWithDefaultDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(PyLambdaSlashWithDefault node, TContext ctx) => owner.VisitLambdaSlashWithDefault(node, ctx);
        protected override void BeforeChildren(PyLambdaSlashWithDefault node, TContext ctx) => owner.BeforeChildrenLambdaSlashWithDefault(node, ctx);
        protected override void AfterChildren(PyLambdaSlashWithDefault node, TContext ctx) => owner.AfterChildrenLambdaSlashWithDefault(node, ctx);
        protected override void EnterNode(PyLambdaSlashWithDefault node, TContext ctx) => owner.EnterNodeLambdaSlashWithDefault(node, ctx);
        protected override void ExitNode(PyLambdaSlashWithDefault node, TContext ctx) => owner.ExitNodeLambdaSlashWithDefault(node, ctx);
    }
    /// <summary>
    /// The three LambdaStarEtc delegates, Kwds, Star and StarComma, split one name prefix across
    /// three node types. Each type has its own five owner methods.
    /// </summary>
    private class LambdaStarEtcKwdsDelegate : Zenletia.Common.Tools.AstDelegate<PyLambdaStarEtcKwds, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public LambdaStarEtcKwdsDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(PyLambdaStarEtcKwds node, TContext ctx) => owner.VisitLambdaStarEtcKwds(node, ctx);
        protected override void BeforeChildren(PyLambdaStarEtcKwds node, TContext ctx) => owner.BeforeChildrenLambdaStarEtcKwds(node, ctx);
        protected override void AfterChildren(PyLambdaStarEtcKwds node, TContext ctx) => owner.AfterChildrenLambdaStarEtcKwds(node, ctx);
        protected override void EnterNode(PyLambdaStarEtcKwds node, TContext ctx) => owner.EnterNodeLambdaStarEtcKwds(node, ctx);
        protected override void ExitNode(PyLambdaStarEtcKwds node, TContext ctx) => owner.ExitNodeLambdaStarEtcKwds(node, ctx);
    }
    /// <summary>
    /// This delegate serves PyLambdaStarEtcStar. Its forwarding is identical in form to the Kwds
    /// delegate above, and only the type and the method suffix differ.
    /// </summary>
    private class LambdaStarEtcStarDelegate : Zenletia.Common.Tools.AstDelegate<PyLambdaStarEtcStar, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public LambdaStarEtcStarDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(PyLambdaStarEtcStar node, TContext ctx) => owner.VisitLambdaStarEtcStar(node, ctx);
        protected override void BeforeChildren(PyLambdaStarEtcStar node, TContext ctx) => owner.BeforeChildrenLambdaStarEtcStar(node, ctx);
        protected override void AfterChildren(PyLambdaStarEtcStar node, TContext ctx) => owner.AfterChildrenLambdaStarEtcStar(node, ctx);
        protected override void EnterNode(PyLambdaStarEtcStar node, TContext ctx) => owner.EnterNodeLambdaStarEtcStar(node, ctx);
        protected override void ExitNode(PyLambdaStarEtcStar node, TContext ctx) => owner.ExitNodeLambdaStarEtcStar(node, ctx);
    }
    /// <summary>
    /// The StarComma delegate completes the LambdaStarEtc set. For a node s and context c, Visit(s,
    /// c) becomes owner.VisitLambdaStarEtcStarComma(s, c).
    /// </summary>
    private class LambdaStarEtcStarCommaDelegate : Zenletia.Common.Tools.AstDelegate<PyLambdaStarEtcStarComma, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public LambdaStarEtcStarCommaDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(PyLambdaStarEtcStarComma node, TContext ctx) => owner.VisitLambdaStarEtcStarComma(node, ctx);
        protected override void BeforeChildren(PyLambdaStarEtcStarComma node, TContext ctx) => owner.BeforeChildrenLambdaStarEtcStarComma(node, ctx);
        protected override void AfterChildren(PyLambdaStarEtcStarComma node, TContext ctx) => owner.AfterChildrenLambdaStarEtcStarComma(node, ctx);
        protected override void EnterNode(PyLambdaStarEtcStarComma node, TContext ctx) => owner.EnterNodeLambdaStarEtcStarComma(node, ctx);
        protected override void ExitNode(PyLambdaStarEtcStarComma node, TContext ctx) => owner.ExitNodeLambdaStarEtcStarComma(node, ctx);
    }
    /// <summary>
    /// PyForIfClause and PyForIfClauses are different node types. The singular and plural delegates
    /// route to different owner methods, so handling one does not cover the other.
    /// </summary>
    private class ForIfClauseDelegate : Zenletia.Common.Tools.AstDelegate<PyForIfClause, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public ForIfClauseDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(PyForIfClause node, TContext ctx) => owner.VisitForIfClause(node, ctx);
        protected override void BeforeChildren(PyForIfClause node, TContext ctx) => owner.BeforeChildrenForIfClause(node, ctx);
        protected override void AfterChildren(PyForIfClause node, TContext ctx) => owner.AfterChildrenForIfClause(node, ctx);
        protected override void EnterNode(PyForIfClause node, TContext ctx) => owner.EnterNodeForIfClause(node, ctx);
        protected override void ExitNode(PyForIfClause node, TContext ctx) => owner.ExitNodeForIfClause(node, ctx);
    }
    /// <summary>
    /// This delegate serves PyForIfClauses. Any handling a provider gives the clause list as a
    /// whole lives in the ForIfClauses methods, apart from the per-clause handlers.
    /// </summary>
    private class ForIfClausesDelegate : Zenletia.Common.Tools.AstDelegate<PyForIfClauses, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public ForIfClausesDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(PyForIfClauses node, TContext ctx) => owner.VisitForIfClauses(node, ctx);
        protected override void BeforeChildren(PyForIfClauses node, TContext ctx) => owner.BeforeChildrenForIfClauses(node, ctx);
        protected override void AfterChildren(PyForIfClauses node, TContext ctx) => owner.AfterChildrenForIfClauses(node, ctx);
        protected override void EnterNode(PyForIfClauses node, TContext ctx) => owner.EnterNodeForIfClauses(node, ctx);
        protected override void ExitNode(PyForIfClauses node, TContext ctx) => owner.ExitNodeForIfClauses(node, ctx);
    }
    /// <summary>
    /// PyGenExp events go to the GenExp-suffixed provider methods. The delegate passes the same
    /// context object along, so state a handler stores in it is visible to later hooks.
    /// </summary>
    private class GenExpDelegate : Zenletia.Common.Tools.AstDelegate<PyGenExp, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public GenExpDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(PyGenExp node, TContext ctx) => owner.VisitGenExp(node, ctx);
        protected override void BeforeChildren(PyGenExp node, TContext ctx) => owner.BeforeChildrenGenExp(node, ctx);
        protected override void AfterChildren(PyGenExp node, TContext ctx) => owner.AfterChildrenGenExp(node, ctx);
        protected override void EnterNode(PyGenExp node, TContext ctx) => owner.EnterNodeGenExp(node, ctx);
        protected override void ExitNode(PyGenExp node, TContext ctx) => owner.ExitNodeGenExp(node, ctx);
    }
    /// <summary>
    /// PyNamedExprExpr and the PyNamedExprName delegate below are two node types, each routed to
    /// its own owner method set.
    /// </summary>
    private class NamedExprExprDelegate : Zenletia.Common.Tools.AstDelegate<PyNamedExprExpr, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public NamedExprExprDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(PyNamedExprExpr node, TContext ctx) => owner.VisitNamedExprExpr(node, ctx);
        protected override void BeforeChildren(PyNamedExprExpr node, TContext ctx) => owner.BeforeChildrenNamedExprExpr(node, ctx);
        protected override void AfterChildren(PyNamedExprExpr node, TContext ctx) => owner.AfterChildrenNamedExprExpr(node, ctx);
        protected override void EnterNode(PyNamedExprExpr node, TContext ctx) => owner.EnterNodeNamedExprExpr(node, ctx);
        protected override void ExitNode(PyNamedExprExpr node, TContext ctx) => owner.ExitNodeNamedExprExpr(node, ctx);
    }
    /// <summary>
    /// This delegate serves PyNamedExprName. Its forwarding matches the NamedExprExpr delegate in
    /// form, differing only in the type and the method suffix.
    /// </summary>
    private class NamedExprNameDelegate : Zenletia.Common.Tools.AstDelegate<PyNamedExprName, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public NamedExprNameDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(PyNamedExprName node, TContext ctx) => owner.VisitNamedExprName(node, ctx);
        protected override void BeforeChildren(PyNamedExprName node, TContext ctx) => owner.BeforeChildrenNamedExprName(node, ctx);
        protected override void AfterChildren(PyNamedExprName node, TContext ctx) => owner.AfterChildrenNamedExprName(node, ctx);
        protected override void EnterNode(PyNamedExprName node, TContext ctx) => owner.EnterNodeNamedExprName(node, ctx);
        protected override void ExitNode(PyNamedExprName node, TContext ctx) => owner.ExitNodeNamedExprName(node, ctx);
    }
    /// <summary>
    /// PyAtomDict and PyAtomDictComp are separate node types. Dictionary-atom handlers on the
    /// provider must cover both if both kinds of node should be seen.
    /// </summary>
    private class AtomDictDelegate : Zenletia.Common.Tools.AstDelegate<PyAtomDict, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public AtomDictDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(PyAtomDict node, TContext ctx) => owner.VisitAtomDict(node, ctx);
        protected override void BeforeChildren(PyAtomDict node, TContext ctx) => owner.BeforeChildrenAtomDict(node, ctx);
        protected override void AfterChildren(PyAtomDict node, TContext ctx) => owner.AfterChildrenAtomDict(node, ctx);
        protected override void EnterNode(PyAtomDict node, TContext ctx) => owner.EnterNodeAtomDict(node, ctx);
        protected override void ExitNode(PyAtomDict node, TContext ctx) => owner.ExitNodeAtomDict(node, ctx);
    }
    /// <summary>
    /// This delegate serves PyAtomDictComp. The base class is given a different type argument from
    /// the AtomDict delegate, so each delegate's overrides receive only their own node type.
    /// </summary>
    private class AtomDictCompDelegate : Zenletia.Common.Tools.AstDelegate<PyAtomDictComp, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public AtomDictCompDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(PyAtomDictComp node, TContext ctx) => owner.VisitAtomDictComp(node, ctx);
        protected override void BeforeChildren(PyAtomDictComp node, TContext ctx) => owner.BeforeChildrenAtomDictComp(node, ctx);
        protected override void AfterChildren(PyAtomDictComp node, TContext ctx) => owner.AfterChildrenAtomDictComp(node, ctx);
        protected override void EnterNode(PyAtomDictComp node, TContext ctx) => owner.EnterNodeAtomDictComp(node, ctx);
        protected override void ExitNode(PyAtomDictComp node, TContext ctx) => owner.ExitNodeAtomDictComp(node, ctx);
    }
    /// <summary>
    /// PyAtomList events go to the AtomList-suffixed provider methods, kept apart from the
    /// AtomListComp handlers below.
    /// </summary>
    private class AtomListDelegate : Zenletia.Common.Tools.AstDelegate<PyAtomList, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public AtomListDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(PyAtomList node, TContext ctx) => owner.VisitAtomList(node, ctx);
        protected override void BeforeChildren(PyAtomList node, TContext ctx) => owner.BeforeChildrenAtomList(node, ctx);
        protected override void AfterChildren(PyAtomList node, TContext ctx) => owner.AfterChildrenAtomList(node, ctx);
        protected override void EnterNode(PyAtomList node, TContext ctx) => owner.EnterNodeAtomList(node, ctx);
        protected override void ExitNode(PyAtomList node, TContext ctx) => owner.ExitNodeAtomList(node, ctx);
    }
    /// <summary>
    /// This delegate serves PyAtomListComp, routed like its AtomList neighbour but to the methods
    /// with its own suffix.
    /// </summary>
    private class AtomListCompDelegate : Zenletia.Common.Tools.AstDelegate<PyAtomListComp, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public AtomListCompDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(PyAtomListComp node, TContext ctx) => owner.VisitAtomListComp(node, ctx);
        protected override void BeforeChildren(PyAtomListComp node, TContext ctx) => owner.BeforeChildrenAtomListComp(node, ctx);
        protected override void AfterChildren(PyAtomListComp node, TContext ctx) => owner.AfterChildrenAtomListComp(node, ctx);
        protected override void EnterNode(PyAtomListComp node, TContext ctx) => owner.EnterNodeAtomListComp(node, ctx);
        protected override void ExitNode(PyAtomListComp node, TContext ctx) => owner.ExitNodeAtomListComp(node, ctx);
    }
    /// <summary>
    /// The AtomSet delegate follows the same rule as the rest: a PyAtomSet node s with context c
    /// reaches owner.VisitAtomSet(s, c) and the four matching hook methods.
    /// </summary>
    private class AtomSetDelegate : Zenletia.Common.Tools.AstDelegate<PyAtomSet, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public AtomSetDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        protected override void Visit(PyAtomSet node, TContext ctx) => owner.VisitAtomSet(node, ctx);
        protected override void BeforeChildren(PyAtomSet node, TContext ctx) => owner.BeforeChildrenAtomSet(node, ctx);
        protected override void AfterChildren(PyAtomSet node, TContext ctx) => owner.AfterChildrenAtomSet(node, ctx);
        protected override void EnterNode(PyAtomSet node, TContext ctx) => owner.EnterNodeAtomSet(node, ctx);
        /// <summary>
        /// ExitNode forwards like the other four hooks, with no extra work after the owner call, so
        /// any cleanup for set atoms belongs in owner.ExitNodeAtomSet.
        /// </summary>
        protected override void ExitNode(PyAtomSet node, TContext ctx) => owner.ExitNodeAtomSet(node, ctx);
    }
}
