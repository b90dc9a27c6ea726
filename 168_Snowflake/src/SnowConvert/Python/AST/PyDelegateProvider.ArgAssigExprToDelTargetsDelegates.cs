/*
 * Connects each of these Python syntax-tree node types to one provider object. Each private nested
 * type derives from AstDelegate for a single Py node type, and each hook it overrides calls the
 * owner method with the same hook name plus the node type's name minus its Py prefix. The
 * VisitorRequest goes only to the AstDelegate base, and the delegate itself keeps only the owner
 * reference. Node and context pass through unchanged and unchecked, so the handling of the PyArg*,
 * PyKwarg*, PyDelT* families, PyStarredExpr, PyBracedSlices and PyDelTargets lives in the owner's
 * methods.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST;

public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    /// <summary>
    /// Routes PyArgAssigExpr nodes to the owner's ArgAssigExpr methods. Visit, BeforeChildren,
    /// AfterChildren, EnterNode and ExitNode are each a single forwarding call, so changing how
    /// these nodes are treated means editing the owner's methods, not this class.
    /// </summary>
    private class ArgAssigExprDelegate:AstDelegate<PyArgAssigExpr,TContext>
    {
        /// <summary>
        /// The provider that receives every forwarded call. Because it is readonly, a delegate
        /// stays tied to the provider it was built with for its whole life, and a second provider
        /// needs delegate instances of its own.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// The request goes straight to the AstDelegate base and is not stored here. The owner is
        /// assigned only after the base constructor has returned, so any override reached during
        /// base construction would see owner as null.
        /// </summary>
        public ArgAssigExprDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// No base.Visit call is made, so whatever AstDelegate does in Visit is replaced by the
        /// owner's VisitArgAssigExpr for this node type.
        /// </summary>
        protected override void Visit(PyArgAssigExpr node,TContext ctx)
        {
            owner.VisitArgAssigExpr(node,ctx);
        }
        /// <summary>
        /// BeforeChildren and AfterChildren go to two distinct owner methods. This class imposes no
        /// order between them; any order comes from whoever calls the hooks.
        /// </summary>
        protected override void BeforeChildren(PyArgAssigExpr node,TContext ctx)
        {
            owner.BeforeChildrenArgAssigExpr(node,ctx);
        }
        protected override void AfterChildren(PyArgAssigExpr node,TContext ctx)
        {
            owner.AfterChildrenArgAssigExpr(node,ctx);
        }
        /// <summary>
        /// EnterNode and ExitNode are kept separate from BeforeChildren and AfterChildren: each of
        /// the four goes to its own owner method, and none is folded into another.
        /// </summary>
        protected override void EnterNode(PyArgAssigExpr node,TContext ctx)
        {
            owner.EnterNodeArgAssigExpr(node,ctx);
        }
        protected override void ExitNode(PyArgAssigExpr node,TContext ctx)
        {
            owner.ExitNodeArgAssigExpr(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyArgExprExpr hooks. As a type nested in the generic provider, it shares the
    /// provider's TContext, so a PyDelegateProvider&lt;Foo&gt; only produces delegates whose hooks
    /// take a Foo context.
    /// </summary>
    private class ArgExprExprDelegate:AstDelegate<PyArgExprExpr,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public ArgExprExprDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// ctx is passed by value. When TContext is a struct, changes that VisitArgExprExpr makes
        /// to its parameter do not flow back to the caller of this hook; reference-type contexts
        /// share their mutations.
        /// </summary>
        protected override void Visit(PyArgExprExpr node,TContext ctx)
        {
            owner.VisitArgExprExpr(node,ctx);
        }
        protected override void BeforeChildren(PyArgExprExpr node,TContext ctx)
        {
            owner.BeforeChildrenArgExprExpr(node,ctx);
        }
        protected override void AfterChildren(PyArgExprExpr node,TContext ctx)
        {
            owner.AfterChildrenArgExprExpr(node,ctx);
        }
        protected override void EnterNode(PyArgExprExpr node,TContext ctx)
        {
            owner.EnterNodeArgExprExpr(node,ctx);
        }
        protected override void ExitNode(PyArgExprExpr node,TContext ctx)
        {
            owner.ExitNodeArgExprExpr(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyArgsExprs hooks. Being private and nested, it can only be created by code inside
    /// PyDelegateProvider, and it can call owner members of any accessibility, private ones
    /// included.
    /// </summary>
    private class ArgsExprsDelegate:AstDelegate<PyArgsExprs,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public ArgsExprsDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// The node already arrives typed as PyArgsExprs through the AstDelegate&lt;PyArgsExprs,
        /// TContext&gt; type argument, so no cast or type test happens before the call.
        /// </summary>
        protected override void Visit(PyArgsExprs node,TContext ctx)
        {
            owner.VisitArgsExprs(node,ctx);
        }
        protected override void BeforeChildren(PyArgsExprs node,TContext ctx)
        {
            owner.BeforeChildrenArgsExprs(node,ctx);
        }
        protected override void AfterChildren(PyArgsExprs node,TContext ctx)
        {
            owner.AfterChildrenArgsExprs(node,ctx);
        }
        protected override void EnterNode(PyArgsExprs node,TContext ctx)
        {
            owner.EnterNodeArgsExprs(node,ctx);
        }
        protected override void ExitNode(PyArgsExprs node,TContext ctx)
        {
            owner.ExitNodeArgsExprs(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyArgsKwargs hooks. Every call binds to an owner method by name at compile time, so
    /// renaming VisitArgsKwargs or any of its four siblings in the provider breaks this class's
    /// build until it is updated to match.
    /// </summary>
    private class ArgsKwargsDelegate:AstDelegate<PyArgsKwargs,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public ArgsKwargsDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// No null check is made on node or ctx; whatever the caller passes reaches VisitArgsKwargs
        /// exactly as given.
        /// </summary>
        protected override void Visit(PyArgsKwargs node,TContext ctx)
        {
            owner.VisitArgsKwargs(node,ctx);
        }
        protected override void BeforeChildren(PyArgsKwargs node,TContext ctx)
        {
            owner.BeforeChildrenArgsKwargs(node,ctx);
        }
        protected override void AfterChildren(PyArgsKwargs node,TContext ctx)
        {
            owner.AfterChildrenArgsKwargs(node,ctx);
        }
        protected override void EnterNode(PyArgsKwargs node,TContext ctx)
        {
            owner.EnterNodeArgsKwargs(node,ctx);
        }
        protected override void ExitNode(PyArgsKwargs node,TContext ctx)
        {
            owner.ExitNodeArgsKwargs(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyArgStarExpr hooks. No try/catch surrounds any call, so an exception thrown by an
    /// owner method propagates out of the hook unchanged to whatever invoked it.
    /// </summary>
    private class ArgStarExprDelegate:AstDelegate<PyArgStarExpr,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public ArgStarExprDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// The hook returns void, so anything the owner works out must be kept in ctx, on the node
        /// or in the owner's own state.
        /// </summary>
        protected override void Visit(PyArgStarExpr node,TContext ctx)
        {
            owner.VisitArgStarExpr(node,ctx);
        }
        protected override void BeforeChildren(PyArgStarExpr node,TContext ctx)
        {
            owner.BeforeChildrenArgStarExpr(node,ctx);
        }
        protected override void AfterChildren(PyArgStarExpr node,TContext ctx)
        {
            owner.AfterChildrenArgStarExpr(node,ctx);
        }
        protected override void EnterNode(PyArgStarExpr node,TContext ctx)
        {
            owner.EnterNodeArgStarExpr(node,ctx);
        }
        protected override void ExitNode(PyArgStarExpr node,TContext ctx)
        {
            owner.ExitNodeArgStarExpr(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyArguments hooks and matches the other delegates hook for hook; only the node type
    /// and the method suffix differ. A new node type can follow this template, provided the owner
    /// declares all five matching methods.
    /// </summary>
    private class ArgumentsDelegate:AstDelegate<PyArguments,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// A null owner is not rejected here; the first hook forwarded afterwards would throw
        /// NullReferenceException when dereferencing owner.
        /// </summary>
        public ArgumentsDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(PyArguments node,TContext ctx)
        {
            owner.VisitArguments(node,ctx);
        }
        protected override void BeforeChildren(PyArguments node,TContext ctx)
        {
            owner.BeforeChildrenArguments(node,ctx);
        }
        protected override void AfterChildren(PyArguments node,TContext ctx)
        {
            owner.AfterChildrenArguments(node,ctx);
        }
        protected override void EnterNode(PyArguments node,TContext ctx)
        {
            owner.EnterNodeArguments(node,ctx);
        }
        protected override void ExitNode(PyArguments node,TContext ctx)
        {
            owner.ExitNodeArguments(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyCommaKwargOrStar hooks. Each owner method's suffix equals the node type name with
    /// the Py prefix dropped, and that pattern is what keeps a delegate and its owner methods
    /// paired when names are added or changed.
    /// </summary>
    private class CommaKwargOrStarDelegate:AstDelegate<PyCommaKwargOrStar,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public CommaKwargOrStarDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Visit is forwarded on its own; this override does not itself run the BeforeChildren or
        /// AfterChildren hooks.
        /// </summary>
        protected override void Visit(PyCommaKwargOrStar node,TContext ctx)
        {
            owner.VisitCommaKwargOrStar(node,ctx);
        }
        protected override void BeforeChildren(PyCommaKwargOrStar node,TContext ctx)
        {
            owner.BeforeChildrenCommaKwargOrStar(node,ctx);
        }
        protected override void AfterChildren(PyCommaKwargOrStar node,TContext ctx)
        {
            owner.AfterChildrenCommaKwargOrStar(node,ctx);
        }
        protected override void EnterNode(PyCommaKwargOrStar node,TContext ctx)
        {
            owner.EnterNodeCommaKwargOrStar(node,ctx);
        }
        protected override void ExitNode(PyCommaKwargOrStar node,TContext ctx)
        {
            owner.ExitNodeCommaKwargOrStar(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyCommaKwargs hooks. Apart from the owner reference, this class adds no fields, so
    /// nothing computed in one forwarded call is remembered here for the next.
    /// </summary>
    private class CommaKwargsDelegate:AstDelegate<PyCommaKwargs,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public CommaKwargsDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(PyCommaKwargs node,TContext ctx)
        {
            owner.VisitCommaKwargs(node,ctx);
        }
        protected override void BeforeChildren(PyCommaKwargs node,TContext ctx)
        {
            owner.BeforeChildrenCommaKwargs(node,ctx);
        }
        protected override void AfterChildren(PyCommaKwargs node,TContext ctx)
        {
            owner.AfterChildrenCommaKwargs(node,ctx);
        }
        protected override void EnterNode(PyCommaKwargs node,TContext ctx)
        {
            owner.EnterNodeCommaKwargs(node,ctx);
        }
        protected override void ExitNode(PyCommaKwargs node,TContext ctx)
        {
            owner.ExitNodeCommaKwargs(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyDoubleStarExpr hooks. For an instance built with owner P, calling EnterNode with
    /// node n and context c becomes exactly P.EnterNodeDoubleStarExpr(n, c), and each of the other
    /// four hooks maps the same way.
    /// </summary>
    private class DoubleStarExprDelegate:AstDelegate<PyDoubleStarExpr,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public DoubleStarExprDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(PyDoubleStarExpr node,TContext ctx)
        {
            owner.VisitDoubleStarExpr(node,ctx);
        }
        protected override void BeforeChildren(PyDoubleStarExpr node,TContext ctx)
        {
            owner.BeforeChildrenDoubleStarExpr(node,ctx);
        }
        protected override void AfterChildren(PyDoubleStarExpr node,TContext ctx)
        {
            owner.AfterChildrenDoubleStarExpr(node,ctx);
        }
        protected override void EnterNode(PyDoubleStarExpr node,TContext ctx)
        {
            owner.EnterNodeDoubleStarExpr(node,ctx);
        }
        protected override void ExitNode(PyDoubleStarExpr node,TContext ctx)
        {
            owner.ExitNodeDoubleStarExpr(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyKwarg hooks. No override calls another, so for example EnterNode on a PyKwarg
    /// runs only EnterNodeKwarg and never VisitKwarg.
    /// </summary>
    private class KwargDelegate:AstDelegate<PyKwarg,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public KwargDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(PyKwarg node,TContext ctx)
        {
            owner.VisitKwarg(node,ctx);
        }
        protected override void BeforeChildren(PyKwarg node,TContext ctx)
        {
            owner.BeforeChildrenKwarg(node,ctx);
        }
        protected override void AfterChildren(PyKwarg node,TContext ctx)
        {
            owner.AfterChildrenKwarg(node,ctx);
        }
        protected override void EnterNode(PyKwarg node,TContext ctx)
        {
            owner.EnterNodeKwarg(node,ctx);
        }
        protected override void ExitNode(PyKwarg node,TContext ctx)
        {
            owner.ExitNodeKwarg(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyKwargOrDoubleStarDoubleStar hooks. Although its name resembles
    /// KwargOrDoubleStarKwargDelegate's, each of the two routes only to its own set of owner
    /// methods and they share no handling.
    /// </summary>
    private class KwargOrDoubleStarDoubleStarDelegate:AstDelegate<PyKwargOrDoubleStarDoubleStar,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public KwargOrDoubleStarDoubleStarDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// The long suffix must be spelled identically on all five owner methods; a mismatch in any
        /// one fails compilation here rather than at run time.
        /// </summary>
        protected override void Visit(PyKwargOrDoubleStarDoubleStar node,TContext ctx)
        {
            owner.VisitKwargOrDoubleStarDoubleStar(node,ctx);
        }
        protected override void BeforeChildren(PyKwargOrDoubleStarDoubleStar node,TContext ctx)
        {
            owner.BeforeChildrenKwargOrDoubleStarDoubleStar(node,ctx);
        }
        protected override void AfterChildren(PyKwargOrDoubleStarDoubleStar node,TContext ctx)
        {
            owner.AfterChildrenKwargOrDoubleStarDoubleStar(node,ctx);
        }
        protected override void EnterNode(PyKwargOrDoubleStarDoubleStar node,TContext ctx)
        {
            owner.EnterNodeKwargOrDoubleStarDoubleStar(node,ctx);
        }
        protected override void ExitNode(PyKwargOrDoubleStarDoubleStar node,TContext ctx)
        {
            owner.ExitNodeKwargOrDoubleStarDoubleStar(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyKwargOrDoubleStarKwarg hooks. No type test appears in any override, so choosing
    /// this delegate over a sibling for a node has already happened before any of these methods
    /// runs.
    /// </summary>
    private class KwargOrDoubleStarKwargDelegate:AstDelegate<PyKwargOrDoubleStarKwarg,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public KwargOrDoubleStarKwargDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(PyKwargOrDoubleStarKwarg node,TContext ctx)
        {
            owner.VisitKwargOrDoubleStarKwarg(node,ctx);
        }
        protected override void BeforeChildren(PyKwargOrDoubleStarKwarg node,TContext ctx)
        {
            owner.BeforeChildrenKwargOrDoubleStarKwarg(node,ctx);
        }
        protected override void AfterChildren(PyKwargOrDoubleStarKwarg node,TContext ctx)
        {
            owner.AfterChildrenKwargOrDoubleStarKwarg(node,ctx);
        }
        protected override void EnterNode(PyKwargOrDoubleStarKwarg node,TContext ctx)
        {
            owner.EnterNodeKwargOrDoubleStarKwarg(node,ctx);
        }
        protected override void ExitNode(PyKwargOrDoubleStarKwarg node,TContext ctx)
        {
            owner.ExitNodeKwargOrDoubleStarKwarg(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyKwargOrStarKwarg hooks to the owner's KwargOrStarKwarg methods, one call per hook
    /// with arguments unchanged.
    /// </summary>
    private class KwargOrStarKwargDelegate:AstDelegate<PyKwargOrStarKwarg,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public KwargOrStarKwargDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Whatever the owner's VisitKwargOrStarKwarg does is the whole Visit behaviour for this
        /// node type, since nothing else runs here.
        /// </summary>
        protected override void Visit(PyKwargOrStarKwarg node,TContext ctx)
        {
            owner.VisitKwargOrStarKwarg(node,ctx);
        }
        protected override void BeforeChildren(PyKwargOrStarKwarg node,TContext ctx)
        {
            owner.BeforeChildrenKwargOrStarKwarg(node,ctx);
        }
        protected override void AfterChildren(PyKwargOrStarKwarg node,TContext ctx)
        {
            owner.AfterChildrenKwargOrStarKwarg(node,ctx);
        }
        protected override void EnterNode(PyKwargOrStarKwarg node,TContext ctx)
        {
            owner.EnterNodeKwargOrStarKwarg(node,ctx);
        }
        protected override void ExitNode(PyKwargOrStarKwarg node,TContext ctx)
        {
            owner.ExitNodeKwargOrStarKwarg(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyKwargOrStarStar hooks. The constructor's only work besides the base call is
    /// storing owner, so creating one of these delegates does not call into the owner.
    /// </summary>
    private class KwargOrStarStarDelegate:AstDelegate<PyKwargOrStarStar,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public KwargOrStarStarDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(PyKwargOrStarStar node,TContext ctx)
        {
            owner.VisitKwargOrStarStar(node,ctx);
        }
        protected override void BeforeChildren(PyKwargOrStarStar node,TContext ctx)
        {
            owner.BeforeChildrenKwargOrStarStar(node,ctx);
        }
        protected override void AfterChildren(PyKwargOrStarStar node,TContext ctx)
        {
            owner.AfterChildrenKwargOrStarStar(node,ctx);
        }
        protected override void EnterNode(PyKwargOrStarStar node,TContext ctx)
        {
            owner.EnterNodeKwargOrStarStar(node,ctx);
        }
        protected override void ExitNode(PyKwargOrStarStar node,TContext ctx)
        {
            owner.ExitNodeKwargOrStarStar(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyKwargsDoubleStar hooks. The PyKwargsDoubleStarSeq delegate that follows is a
    /// separate type with separate owner methods, so the two node types can be handled differently.
    /// </summary>
    private class KwargsDoubleStarDelegate:AstDelegate<PyKwargsDoubleStar,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public KwargsDoubleStarDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(PyKwargsDoubleStar node,TContext ctx)
        {
            owner.VisitKwargsDoubleStar(node,ctx);
        }
        protected override void BeforeChildren(PyKwargsDoubleStar node,TContext ctx)
        {
            owner.BeforeChildrenKwargsDoubleStar(node,ctx);
        }
        protected override void AfterChildren(PyKwargsDoubleStar node,TContext ctx)
        {
            owner.AfterChildrenKwargsDoubleStar(node,ctx);
        }
        protected override void EnterNode(PyKwargsDoubleStar node,TContext ctx)
        {
            owner.EnterNodeKwargsDoubleStar(node,ctx);
        }
        protected override void ExitNode(PyKwargsDoubleStar node,TContext ctx)
        {
            owner.ExitNodeKwargsDoubleStar(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyKwargsDoubleStarSeq hooks to the owner's KwargsDoubleStarSeq methods; the request
    /// is consumed by the base constructor and never read again here.
    /// </summary>
    private class KwargsDoubleStarSeqDelegate:AstDelegate<PyKwargsDoubleStarSeq,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public KwargsDoubleStarSeqDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(PyKwargsDoubleStarSeq node,TContext ctx)
        {
            owner.VisitKwargsDoubleStarSeq(node,ctx);
        }
        protected override void BeforeChildren(PyKwargsDoubleStarSeq node,TContext ctx)
        {
            owner.BeforeChildrenKwargsDoubleStarSeq(node,ctx);
        }
        protected override void AfterChildren(PyKwargsDoubleStarSeq node,TContext ctx)
        {
            owner.AfterChildrenKwargsDoubleStarSeq(node,ctx);
        }
        protected override void EnterNode(PyKwargsDoubleStarSeq node,TContext ctx)
        {
            owner.EnterNodeKwargsDoubleStarSeq(node,ctx);
        }
        protected override void ExitNode(PyKwargsDoubleStarSeq node,TContext ctx)
        {
            owner.ExitNodeKwargsDoubleStarSeq(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyKwargsStar hooks. Like its siblings, it overrides all five hook methods, so the
    /// owner can observe a PyKwargsStar node at each hook AstDelegate calls.
    /// </summary>
    private class KwargsStarDelegate:AstDelegate<PyKwargsStar,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public KwargsStarDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(PyKwargsStar node,TContext ctx)
        {
            owner.VisitKwargsStar(node,ctx);
        }
        protected override void BeforeChildren(PyKwargsStar node,TContext ctx)
        {
            owner.BeforeChildrenKwargsStar(node,ctx);
        }
        protected override void AfterChildren(PyKwargsStar node,TContext ctx)
        {
            owner.AfterChildrenKwargsStar(node,ctx);
        }
        protected override void EnterNode(PyKwargsStar node,TContext ctx)
        {
            owner.EnterNodeKwargsStar(node,ctx);
        }
        protected override void ExitNode(PyKwargsStar node,TContext ctx)
        {
            owner.ExitNodeKwargsStar(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyKwargsStarDoubleStar hooks. The node object itself is handed on, not a copy, so
    /// changes the owner makes to it are visible to later hooks on the same node.
    /// </summary>
    private class KwargsStarDoubleStarDelegate:AstDelegate<PyKwargsStarDoubleStar,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public KwargsStarDoubleStarDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(PyKwargsStarDoubleStar node,TContext ctx)
        {
            owner.VisitKwargsStarDoubleStar(node,ctx);
        }
        protected override void BeforeChildren(PyKwargsStarDoubleStar node,TContext ctx)
        {
            owner.BeforeChildrenKwargsStarDoubleStar(node,ctx);
        }
        protected override void AfterChildren(PyKwargsStarDoubleStar node,TContext ctx)
        {
            owner.AfterChildrenKwargsStarDoubleStar(node,ctx);
        }
        protected override void EnterNode(PyKwargsStarDoubleStar node,TContext ctx)
        {
            owner.EnterNodeKwargsStarDoubleStar(node,ctx);
        }
        protected override void ExitNode(PyKwargsStarDoubleStar node,TContext ctx)
        {
            owner.ExitNodeKwargsStarDoubleStar(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyKwargsStarSeq hooks to the matching KwargsStarSeq methods on owner.
    /// </summary>
    private class KwargsStarSeqDelegate:AstDelegate<PyKwargsStarSeq,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public KwargsStarSeqDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(PyKwargsStarSeq node,TContext ctx)
        {
            owner.VisitKwargsStarSeq(node,ctx);
        }
        protected override void BeforeChildren(PyKwargsStarSeq node,TContext ctx)
        {
            owner.BeforeChildrenKwargsStarSeq(node,ctx);
        }
        protected override void AfterChildren(PyKwargsStarSeq node,TContext ctx)
        {
            owner.AfterChildrenKwargsStarSeq(node,ctx);
        }
        protected override void EnterNode(PyKwargsStarSeq node,TContext ctx)
        {
            owner.EnterNodeKwargsStarSeq(node,ctx);
        }
        protected override void ExitNode(PyKwargsStarSeq node,TContext ctx)
        {
            owner.ExitNodeKwargsStarSeq(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyStarredExpr hooks. Of the node types in this file it is the only one outside the
    /// PyArg*, PyKwarg*, PyDelT* and PyBracedSlices families and PyDelTargets, yet it is wired in
    /// the same way as all the others.
    /// </summary>
    private class StarredExprDelegate:AstDelegate<PyStarredExpr,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public StarredExprDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(PyStarredExpr node,TContext ctx)
        {
            owner.VisitStarredExpr(node,ctx);
        }
        protected override void BeforeChildren(PyStarredExpr node,TContext ctx)
        {
            owner.BeforeChildrenStarredExpr(node,ctx);
        }
        protected override void AfterChildren(PyStarredExpr node,TContext ctx)
        {
            owner.AfterChildrenStarredExpr(node,ctx);
        }
        protected override void EnterNode(PyStarredExpr node,TContext ctx)
        {
            owner.EnterNodeStarredExpr(node,ctx);
        }
        protected override void ExitNode(PyStarredExpr node,TContext ctx)
        {
            owner.ExitNodeStarredExpr(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyDelTPrimaryBracedSlices hooks. This node type is distinct from PyBracedSlices,
    /// which has its own delegate further down, so owner methods for the two are never shared by
    /// this code.
    /// </summary>
    private class DelTPrimaryBracedSlicesDelegate:AstDelegate<PyDelTPrimaryBracedSlices,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public DelTPrimaryBracedSlicesDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(PyDelTPrimaryBracedSlices node,TContext ctx)
        {
            owner.VisitDelTPrimaryBracedSlices(node,ctx);
        }
        protected override void BeforeChildren(PyDelTPrimaryBracedSlices node,TContext ctx)
        {
            owner.BeforeChildrenDelTPrimaryBracedSlices(node,ctx);
        }
        protected override void AfterChildren(PyDelTPrimaryBracedSlices node,TContext ctx)
        {
            owner.AfterChildrenDelTPrimaryBracedSlices(node,ctx);
        }
        protected override void EnterNode(PyDelTPrimaryBracedSlices node,TContext ctx)
        {
            owner.EnterNodeDelTPrimaryBracedSlices(node,ctx);
        }
        protected override void ExitNode(PyDelTPrimaryBracedSlices node,TContext ctx)
        {
            owner.ExitNodeDelTPrimaryBracedSlices(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyDelTPrimaryDotName hooks, one owner call per hook with node and ctx passed
    /// through as given.
    /// </summary>
    private class DelTPrimaryDotNameDelegate:AstDelegate<PyDelTPrimaryDotName,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public DelTPrimaryDotNameDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(PyDelTPrimaryDotName node,TContext ctx)
        {
            owner.VisitDelTPrimaryDotName(node,ctx);
        }
        protected override void BeforeChildren(PyDelTPrimaryDotName node,TContext ctx)
        {
            owner.BeforeChildrenDelTPrimaryDotName(node,ctx);
        }
        protected override void AfterChildren(PyDelTPrimaryDotName node,TContext ctx)
        {
            owner.AfterChildrenDelTPrimaryDotName(node,ctx);
        }
        protected override void EnterNode(PyDelTPrimaryDotName node,TContext ctx)
        {
            owner.EnterNodeDelTPrimaryDotName(node,ctx);
        }
        protected override void ExitNode(PyDelTPrimaryDotName node,TContext ctx)
        {
            owner.ExitNodeDelTPrimaryDotName(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyDelTAtomTarget hooks. Its sibling types PyDelTAtomTargetsB and PyDelTAtomTargetsP
    /// are distinct node types, so each gets its own delegate and owner methods rather than one
    /// shared handler.
    /// </summary>
    private class DelTAtomTargetDelegate:AstDelegate<PyDelTAtomTarget,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public DelTAtomTargetDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(PyDelTAtomTarget node,TContext ctx)
        {
            owner.VisitDelTAtomTarget(node,ctx);
        }
        protected override void BeforeChildren(PyDelTAtomTarget node,TContext ctx)
        {
            owner.BeforeChildrenDelTAtomTarget(node,ctx);
        }
        protected override void AfterChildren(PyDelTAtomTarget node,TContext ctx)
        {
            owner.AfterChildrenDelTAtomTarget(node,ctx);
        }
        protected override void EnterNode(PyDelTAtomTarget node,TContext ctx)
        {
            owner.EnterNodeDelTAtomTarget(node,ctx);
        }
        protected override void ExitNode(PyDelTAtomTarget node,TContext ctx)
        {
            owner.ExitNodeDelTAtomTarget(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyDelTAtomTargetsB hooks to the owner's DelTAtomTargetsB methods.
    /// </summary>
    private class DelTAtomTargetsBDelegate:AstDelegate<PyDelTAtomTargetsB,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public DelTAtomTargetsBDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(PyDelTAtomTargetsB node,TContext ctx)
        {
            owner.VisitDelTAtomTargetsB(node,ctx);
        }
        protected override void BeforeChildren(PyDelTAtomTargetsB node,TContext ctx)
        {
            owner.BeforeChildrenDelTAtomTargetsB(node,ctx);
        }
        protected override void AfterChildren(PyDelTAtomTargetsB node,TContext ctx)
        {
            owner.AfterChildrenDelTAtomTargetsB(node,ctx);
        }
        protected override void EnterNode(PyDelTAtomTargetsB node,TContext ctx)
        {
            owner.EnterNodeDelTAtomTargetsB(node,ctx);
        }
        protected override void ExitNode(PyDelTAtomTargetsB node,TContext ctx)
        {
            owner.ExitNodeDelTAtomTargetsB(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyDelTAtomTargetsP hooks; it differs from the B variant above only in the node type
    /// and the suffix of the methods it calls.
    /// </summary>
    private class DelTAtomTargetsPDelegate:AstDelegate<PyDelTAtomTargetsP,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public DelTAtomTargetsPDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(PyDelTAtomTargetsP node,TContext ctx)
        {
            owner.VisitDelTAtomTargetsP(node,ctx);
        }
        protected override void BeforeChildren(PyDelTAtomTargetsP node,TContext ctx)
        {
            owner.BeforeChildrenDelTAtomTargetsP(node,ctx);
        }
        protected override void AfterChildren(PyDelTAtomTargetsP node,TContext ctx)
        {
            owner.AfterChildrenDelTAtomTargetsP(node,ctx);
        }
        protected override void EnterNode(PyDelTAtomTargetsP node,TContext ctx)
        {
            owner.EnterNodeDelTAtomTargetsP(node,ctx);
        }
        protected override void ExitNode(PyDelTAtomTargetsP node,TContext ctx)
        {
            owner.ExitNodeDelTAtomTargetsP(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyDelTName hooks. A provider that leaves its DelTName methods doing nothing makes
    /// this delegate a no-op for such nodes, since it adds no behaviour of its own.
    /// </summary>
    private class DelTNameDelegate:AstDelegate<PyDelTName,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public DelTNameDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(PyDelTName node,TContext ctx)
        {
            owner.VisitDelTName(node,ctx);
        }
        protected override void BeforeChildren(PyDelTName node,TContext ctx)
        {
            owner.BeforeChildrenDelTName(node,ctx);
        }
        protected override void AfterChildren(PyDelTName node,TContext ctx)
        {
            owner.AfterChildrenDelTName(node,ctx);
        }
        protected override void EnterNode(PyDelTName node,TContext ctx)
        {
            owner.EnterNodeDelTName(node,ctx);
        }
        protected override void ExitNode(PyDelTName node,TContext ctx)
        {
            owner.ExitNodeDelTName(node,ctx);
        }
    }
    /// <summary>
    /// Forwards PyBracedSlices hooks to the owner's BracedSlices methods, with the same five
    /// overrides as its siblings.
    /// </summary>
    private class BracedSlicesDelegate:AstDelegate<PyBracedSlices,TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public BracedSlicesDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(PyBracedSlices node,TContext ctx)
        {
            owner.VisitBracedSlices(node,ctx);
        }
        protected override void BeforeChildren(PyBracedSlices node,TContext ctx)
        {
            owner.BeforeChildrenBracedSlices(node,ctx);
        }
        protected override void AfterChildren(PyBracedSlices node,TContext ctx)
        {
            owner.AfterChildrenBracedSlices(node,ctx);
        }
        protected override void EnterNode(PyBracedSlices node,TContext ctx)
        {
            owner.EnterNodeBracedSlices(node,ctx);
        }
        protected override void ExitNode(PyBracedSlices node,TContext ctx)
        {
            owner.ExitNodeBracedSlices(node,ctx);
        }
    }
    private partial class DelTargetsDelegate:AstDelegate<PyDelTargets,TContext>
    {
        /// <summary>
        /// Same owner link as in the other delegates. This partial declaration of
        /// DelTargetsDelegate overrides only Visit, BeforeChildren and AfterChildren; no EnterNode
        /// or ExitNode override is written here, so those two hooks do not reach
        /// EnterNodeDelTargets or ExitNodeDelTargets through this code.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// Built like the other constructors: the request goes to the AstDelegate base first, and
        /// owner is stored afterwards.
        /// </summary>
        public DelTargetsDelegate(PyDelegateProvider<TContext> owner,VisitorRequest request):base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(PyDelTargets node,TContext ctx)
        {
            owner.VisitDelTargets(node,ctx);
        }
        protected override void BeforeChildren(PyDelTargets node,TContext ctx)
        {
            owner.BeforeChildrenDelTargets(node,ctx);
        }
        /// <summary>
        /// AfterChildren is the last hook this class forwards; for PyDelTargets, the EnterNode and
        /// ExitNode behaviour is whatever AstDelegate supplies.
        /// </summary>
        protected override void AfterChildren(PyDelTargets node,TContext ctx)
        {
            owner.AfterChildrenDelTargets(node,ctx);
        }
    }
}
