/*
 * Routes visitor callbacks for Python syntax-tree nodes to named methods on the enclosing
 * PyDelegateProvider. Each nested class is an AstDelegate bound to one node type, such as
 * PyBMaybeSeqPattern, PyAnd, PySliceExpr or PyProgram. Each class that declares its own owner
 * field receives the provider and a VisitorRequest in its constructor, and passes the request to
 * the AstDelegate base. Each hook override then calls the provider method named after that hook
 * and node type, passing the node and context through unchanged. The delegates add no logic and
 * keep no state beyond the owner reference, so any per-node behaviour comes from the provider's
 * methods.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST;

public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    // Nodes
	private partial class ValuePatternDelegate : AstDelegate<PyValuePattern, TContext>
    {
		/// <summary>
		/// This body of ValuePatternDelegate overrides three hooks, AfterChildren, EnterNode and
		/// ExitNode, and forwards each to the provider method with the matching suffix; unlike the
		/// classes below, it declares no owner field or constructor here.
		/// </summary>
		protected override void AfterChildren(PyValuePattern node, TContext ctx)
        {
            // The node arrives already typed as PyValuePattern because the class closes
            // AstDelegate over that type, so the provider method needs no cast.
            owner.AfterChildrenValuePattern(node, ctx);
        }

		/// <summary>
		/// The enter hook goes to EnterNodeValuePattern, kept separate from
		/// AfterChildrenValuePattern so a provider can act at either point without mixing the two.
		/// </summary>
		protected override void EnterNode(PyValuePattern node, TContext ctx)
        {
            owner.EnterNodeValuePattern(node, ctx);
        }

		/// <summary>
		/// Mirrors EnterNode; whatever the provider sets up in EnterNodeValuePattern can be undone
		/// in ExitNodeValuePattern, since both receive the same node and context.
		/// </summary>
		protected override void ExitNode(PyValuePattern node, TContext ctx)
        {
            owner.ExitNodeValuePattern(node, ctx);
        }
	}
    /// <summary>
    /// Binds PyBMaybeSeqPattern nodes to the provider; this class and every later one follow the
    /// same shape, which is an owner field, a constructor taking owner and request, and five
    /// one-line overrides.
    /// </summary>
    private class BMaybeSeqPatternDelegate : AstDelegate<PyBMaybeSeqPattern, TContext>
    {
        /// <summary>
        /// Set once in the constructor and read by every hook. Nothing checks it for null, so a
        /// null owner surfaces as a NullReferenceException at the first hook call, not when the
        /// delegate is built.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// The request goes to the AstDelegate base constructor, which runs before this body, so
        /// the owner field is still unassigned while the base constructor executes.
        /// </summary>
        public BMaybeSeqPatternDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Visit forwards to VisitBMaybeSeqPattern with the same node and context; whatever that
        /// provider method does or throws is the whole effect of this hook.
        /// </summary>
        protected override void Visit(PyBMaybeSeqPattern node, TContext ctx)
        {
            owner.VisitBMaybeSeqPattern(node, ctx);
        }

        /// <summary>
        /// BeforeChildren and AfterChildren form a pair; the provider receives them as two separate
        /// methods, so state it opens in the first must be closed by the provider in the second.
        /// </summary>
        protected override void BeforeChildren(PyBMaybeSeqPattern node, TContext ctx)
        {
            owner.BeforeChildrenBMaybeSeqPattern(node, ctx);
        }

        protected override void AfterChildren(PyBMaybeSeqPattern node, TContext ctx)
        {
            owner.AfterChildrenBMaybeSeqPattern(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode form a second pair, forwarded to EnterNodeBMaybeSeqPattern and
        /// ExitNodeBMaybeSeqPattern; the delegate does not enforce that both are called.
        /// </summary>
        protected override void EnterNode(PyBMaybeSeqPattern node, TContext ctx)
        {
            owner.EnterNodeBMaybeSeqPattern(node, ctx);
        }

        protected override void ExitNode(PyBMaybeSeqPattern node, TContext ctx)
        {
            owner.ExitNodeBMaybeSeqPattern(node, ctx);
        }
    }
    /// <summary>
    /// Binds PyPOpenSeqPattern nodes to the provider's POpenSeqPattern methods; renaming any
    /// provider method means changing the matching call here, because nothing maps names
    /// automatically.
    /// </summary>
    private class POpenSeqPatternDelegate : AstDelegate<PyPOpenSeqPattern, TContext>
    {
        /// <summary>
        /// Holds the provider the five hooks call into; readonly, so a delegate cannot be moved to
        /// another provider after construction.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;
        public POpenSeqPatternDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards the visit for a PyPOpenSeqPattern node; the context object is handed on as is,
        /// so any changes the provider makes to it are seen by later hooks on the same traversal.
        /// </summary>
        protected override void Visit(PyPOpenSeqPattern node, TContext ctx)
        {
            owner.VisitPOpenSeqPattern(node, ctx);
        }

        protected override void BeforeChildren(PyPOpenSeqPattern node, TContext ctx)
        {
            owner.BeforeChildrenPOpenSeqPattern(node, ctx);
        }

        protected override void AfterChildren(PyPOpenSeqPattern node, TContext ctx)
        {
            // Paired with BeforeChildrenPOpenSeqPattern above; the two reach the provider as
            // distinct calls.
            owner.AfterChildrenPOpenSeqPattern(node, ctx);
        }

        protected override void EnterNode(PyPOpenSeqPattern node, TContext ctx)
        {
            owner.EnterNodePOpenSeqPattern(node, ctx);
        }

        protected override void ExitNode(PyPOpenSeqPattern node, TContext ctx)
        {
            owner.ExitNodePOpenSeqPattern(node, ctx);
        }
    }
    /// <summary>
    /// Binds PyStarCapturePattern nodes to the provider's StarCapturePattern methods, one call per
    /// hook.
    /// </summary>
    private class StarCapturePatternDelegate : AstDelegate<PyStarCapturePattern, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        /// <summary>
        /// Takes the same two arguments as every sibling constructor, so code that builds these
        /// delegates can treat them uniformly apart from the class chosen.
        /// </summary>
        public StarCapturePatternDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The node passed to VisitStarCapturePattern is the exact instance the visitor is walking,
        /// so changes the provider makes to it stay on the tree.
        /// </summary>
        protected override void Visit(PyStarCapturePattern node, TContext ctx)
        {
            owner.VisitStarCapturePattern(node, ctx);
        }

        protected override void BeforeChildren(PyStarCapturePattern node, TContext ctx)
        {
            owner.BeforeChildrenStarCapturePattern(node, ctx);
        }

        protected override void AfterChildren(PyStarCapturePattern node, TContext ctx)
        {
            owner.AfterChildrenStarCapturePattern(node, ctx);
        }

        protected override void EnterNode(PyStarCapturePattern node, TContext ctx)
        {
            owner.EnterNodeStarCapturePattern(node, ctx);
        }

        protected override void ExitNode(PyStarCapturePattern node, TContext ctx)
        {
            owner.ExitNodeStarCapturePattern(node, ctx);
        }
    }
    /// <summary>
    /// Binds PyStarWildcard nodes, a type kept apart from PyStarCapturePattern above, so the
    /// provider can treat the two with different methods.
    /// </summary>
    private class StarWildcardDelegate : AstDelegate<PyStarWildcard, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public StarWildcardDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitStarWildcard; adding logic here instead of in the provider would apply
        /// it to every provider subclass alike.
        /// </summary>
        protected override void Visit(PyStarWildcard node, TContext ctx)
        {
            owner.VisitStarWildcard(node, ctx);
        }

        protected override void BeforeChildren(PyStarWildcard node, TContext ctx)
        {
            owner.BeforeChildrenStarWildcard(node, ctx);
        }

        protected override void AfterChildren(PyStarWildcard node, TContext ctx)
        {
            owner.AfterChildrenStarWildcard(node, ctx);
        }

        protected override void EnterNode(PyStarWildcard node, TContext ctx)
        {
            owner.EnterNodeStarWildcard(node, ctx);
        }

        protected override void ExitNode(PyStarWildcard node, TContext ctx)
        {
            owner.ExitNodeStarWildcard(node, ctx);
        }
    }
    /// <summary>
    /// Binds PyAnd nodes to the provider's And methods; PyOr below has a delegate of its own, so
    /// each node type gets separate handling.
    /// </summary>
    private class AndDelegate : AstDelegate<PyAnd, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public AndDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards the visit for PyAnd; the call returns nothing, so any outcome must be recorded
        /// on the node, the context or the provider itself.
        /// </summary>
        protected override void Visit(PyAnd node, TContext ctx)
        {
            owner.VisitAnd(node, ctx);
        }

        protected override void BeforeChildren(PyAnd node, TContext ctx)
        {
            owner.BeforeChildrenAnd(node, ctx);
        }

        protected override void AfterChildren(PyAnd node, TContext ctx)
        {
            owner.AfterChildrenAnd(node, ctx);
        }

        protected override void EnterNode(PyAnd node, TContext ctx)
        {
            owner.EnterNodeAnd(node, ctx);
        }

        protected override void ExitNode(PyAnd node, TContext ctx)
        {
            owner.ExitNodeAnd(node, ctx);
        }
    }
    /// <summary>
    /// Binds PyAsync nodes, with PyAwait handled by the next delegate; each keeps its own set of
    /// five provider methods.
    /// </summary>
    private class AsyncDelegate : AstDelegate<PyAsync, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public AsyncDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitAsync with no checks on the node; the provider method receives it
        /// exactly as the visitor delivers it.
        /// </summary>
        protected override void Visit(PyAsync node, TContext ctx)
        {
            owner.VisitAsync(node, ctx);
        }

        protected override void BeforeChildren(PyAsync node, TContext ctx)
        {
            owner.BeforeChildrenAsync(node, ctx);
        }

        protected override void AfterChildren(PyAsync node, TContext ctx)
        {
            owner.AfterChildrenAsync(node, ctx);
        }

        protected override void EnterNode(PyAsync node, TContext ctx)
        {
            owner.EnterNodeAsync(node, ctx);
        }

        protected override void ExitNode(PyAsync node, TContext ctx)
        {
            owner.ExitNodeAsync(node, ctx);
        }
    }
    /// <summary>
    /// Binds PyAwait nodes to the provider's Await methods.
    /// </summary>
    private class AwaitDelegate : AstDelegate<PyAwait, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public AwaitDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyAwait node, TContext ctx)
        {
            owner.VisitAwait(node, ctx);
        }

        protected override void BeforeChildren(PyAwait node, TContext ctx)
        {
            // Runs BeforeChildrenAwait; because the delegate adds nothing before or after the
            // call, the provider sees the hook at the exact moment the base class raises it.
            owner.BeforeChildrenAwait(node, ctx);
        }

        protected override void AfterChildren(PyAwait node, TContext ctx)
        {
            owner.AfterChildrenAwait(node, ctx);
        }

        protected override void EnterNode(PyAwait node, TContext ctx)
        {
            owner.EnterNodeAwait(node, ctx);
        }

        protected override void ExitNode(PyAwait node, TContext ctx)
        {
            owner.ExitNodeAwait(node, ctx);
        }
    }
    /// <summary>
    /// Binds PyBlock nodes to the provider's Block methods, keeping block handling in the provider
    /// next to the other node kinds.
    /// </summary>
    private class BlockDelegate : AstDelegate<PyBlock, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public BlockDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitBlock; any exception the provider throws propagates straight through,
        /// since nothing here catches it.
        /// </summary>
        protected override void Visit(PyBlock node, TContext ctx)
        {
            owner.VisitBlock(node, ctx);
        }

        protected override void BeforeChildren(PyBlock node, TContext ctx)
        {
            owner.BeforeChildrenBlock(node, ctx);
        }

        protected override void AfterChildren(PyBlock node, TContext ctx)
        {
            owner.AfterChildrenBlock(node, ctx);
        }

        protected override void EnterNode(PyBlock node, TContext ctx)
        {
            owner.EnterNodeBlock(node, ctx);
        }

        protected override void ExitNode(PyBlock node, TContext ctx)
        {
            owner.ExitNodeBlock(node, ctx);
        }
    }
    /// <summary>
    /// Binds PyColonExpr nodes; the slice-related colon type PySliceColon has its own delegate
    /// further down.
    /// </summary>
    private class ColonExprDelegate : AstDelegate<PyColonExpr, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public ColonExprDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards the visit for PyColonExpr to VisitColonExpr.
        /// </summary>
        protected override void Visit(PyColonExpr node, TContext ctx)
        {
            owner.VisitColonExpr(node, ctx);
        }

        protected override void BeforeChildren(PyColonExpr node, TContext ctx)
        {
            owner.BeforeChildrenColonExpr(node, ctx);
        }

        protected override void AfterChildren(PyColonExpr node, TContext ctx)
        {
            owner.AfterChildrenColonExpr(node, ctx);
        }

        protected override void EnterNode(PyColonExpr node, TContext ctx)
        {
            owner.EnterNodeColonExpr(node, ctx);
        }

        protected override void ExitNode(PyColonExpr node, TContext ctx)
        {
            owner.ExitNodeColonExpr(node, ctx);
        }
    }
    /// <summary>
    /// Binds PyComma nodes, one of several separator and punctuation node types given a delegate
    /// here, with PyDot, PyPipe, PyPunctuator and PySemiColon among them.
    /// </summary>
    private class CommaDelegate : AstDelegate<PyComma, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public CommaDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitComma; even a node as small as a comma gets all five hooks, so a
        /// provider can hook it at any of those points.
        /// </summary>
        protected override void Visit(PyComma node, TContext ctx)
        {
            owner.VisitComma(node, ctx);
        }

        protected override void BeforeChildren(PyComma node, TContext ctx)
        {
            owner.BeforeChildrenComma(node, ctx);
        }

        protected override void AfterChildren(PyComma node, TContext ctx)
        {
            owner.AfterChildrenComma(node, ctx);
        }

        protected override void EnterNode(PyComma node, TContext ctx)
        {
            owner.EnterNodeComma(node, ctx);
        }

        protected override void ExitNode(PyComma node, TContext ctx)
        {
            owner.ExitNodeComma(node, ctx);
        }
    }
    /// <summary>
    /// Binds a single PyDecorator node; the plural PyDecorators type below has a separate delegate
    /// and separate provider methods.
    /// </summary>
    private class DecoratorDelegate : AstDelegate<PyDecorator, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public DecoratorDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitDecorator for one decorator node.
        /// </summary>
        protected override void Visit(PyDecorator node, TContext ctx)
        {
            owner.VisitDecorator(node, ctx);
        }

        protected override void BeforeChildren(PyDecorator node, TContext ctx)
        {
            owner.BeforeChildrenDecorator(node, ctx);
        }

        protected override void AfterChildren(PyDecorator node, TContext ctx)
        {
            owner.AfterChildrenDecorator(node, ctx);
        }

        protected override void EnterNode(PyDecorator node, TContext ctx)
        {
            owner.EnterNodeDecorator(node, ctx);
        }

        protected override void ExitNode(PyDecorator node, TContext ctx)
        {
            owner.ExitNodeDecorator(node, ctx);
        }
    }
    /// <summary>
    /// Binds PyDecorators nodes; the provider's Decorators methods and its Decorator methods are
    /// distinct, so handling one does not trigger the other from here.
    /// </summary>
    private class DecoratorsDelegate : AstDelegate<PyDecorators, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public DecoratorsDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitDecorators; any calls reaching the provider for the individual
        /// PyDecorator nodes come through DecoratorDelegate, not through this method.
        /// </summary>
        protected override void Visit(PyDecorators node, TContext ctx)
        {
            owner.VisitDecorators(node, ctx);
        }

        protected override void BeforeChildren(PyDecorators node, TContext ctx)
        {
            owner.BeforeChildrenDecorators(node, ctx);
        }

        protected override void AfterChildren(PyDecorators node, TContext ctx)
        {
            owner.AfterChildrenDecorators(node, ctx);
        }

        protected override void EnterNode(PyDecorators node, TContext ctx)
        {
            owner.EnterNodeDecorators(node, ctx);
        }

        protected override void ExitNode(PyDecorators node, TContext ctx)
        {
            owner.ExitNodeDecorators(node, ctx);
        }
    }
    /// <summary>
    /// Binds PyDot nodes to the provider's Dot methods.
    /// </summary>
    private class DotDelegate : AstDelegate<PyDot, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public DotDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards the visit for PyDot with node and context untouched.
        /// </summary>
        protected override void Visit(PyDot node, TContext ctx)
        {
            owner.VisitDot(node, ctx);
        }

        protected override void BeforeChildren(PyDot node, TContext ctx)
        {
            owner.BeforeChildrenDot(node, ctx);
        }

        protected override void AfterChildren(PyDot node, TContext ctx)
        {
            owner.AfterChildrenDot(node, ctx);
        }

        protected override void EnterNode(PyDot node, TContext ctx)
        {
            owner.EnterNodeDot(node, ctx);
        }

        protected override void ExitNode(PyDot node, TContext ctx)
        {
            owner.ExitNodeDot(node, ctx);
        }
    }
    /// <summary>
    /// Binds PyIfKeyword nodes, a type with its own delegate apart from PyKeyword below, so a
    /// provider method written for keywords in general is not called from here.
    /// </summary>
    private class IfKeywordDelegate : AstDelegate<PyIfKeyword, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public IfKeywordDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitIfKeyword, not to VisitKeyword.
        /// </summary>
        protected override void Visit(PyIfKeyword node, TContext ctx)
        {
            owner.VisitIfKeyword(node, ctx);
        }

        protected override void BeforeChildren(PyIfKeyword node, TContext ctx)
        {
            owner.BeforeChildrenIfKeyword(node, ctx);
        }

        protected override void AfterChildren(PyIfKeyword node, TContext ctx)
        {
            owner.AfterChildrenIfKeyword(node, ctx);
        }

        protected override void EnterNode(PyIfKeyword node, TContext ctx)
        {
            owner.EnterNodeIfKeyword(node, ctx);
        }

        protected override void ExitNode(PyIfKeyword node, TContext ctx)
        {
            owner.ExitNodeIfKeyword(node, ctx);
        }
    }
    /// <summary>
    /// Binds PyKeyword nodes to the provider's Keyword methods.
    /// </summary>
    private class KeywordDelegate : AstDelegate<PyKeyword, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public KeywordDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards the visit for PyKeyword to VisitKeyword.
        /// </summary>
        protected override void Visit(PyKeyword node, TContext ctx)
        {
            owner.VisitKeyword(node, ctx);
        }

        protected override void BeforeChildren(PyKeyword node, TContext ctx)
        {
            owner.BeforeChildrenKeyword(node, ctx);
        }

        protected override void AfterChildren(PyKeyword node, TContext ctx)
        {
            owner.AfterChildrenKeyword(node, ctx);
        }

        protected override void EnterNode(PyKeyword node, TContext ctx)
        {
            owner.EnterNodeKeyword(node, ctx);
        }

        protected override void ExitNode(PyKeyword node, TContext ctx)
        {
            owner.ExitNodeKeyword(node, ctx);
        }
    }
    /// <summary>
    /// Binds PyLSString nodes; PyLString below is a different type with a different delegate, so
    /// each reaches its own provider methods.
    /// </summary>
    private class LSStringDelegate : AstDelegate<PyLSString, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public LSStringDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitLSString.
        /// </summary>
        protected override void Visit(PyLSString node, TContext ctx)
        {
            owner.VisitLSString(node, ctx);
        }

        protected override void BeforeChildren(PyLSString node, TContext ctx)
        {
            owner.BeforeChildrenLSString(node, ctx);
        }

        protected override void AfterChildren(PyLSString node, TContext ctx)
        {
            owner.AfterChildrenLSString(node, ctx);
        }

        protected override void EnterNode(PyLSString node, TContext ctx)
        {
            owner.EnterNodeLSString(node, ctx);
        }

        protected override void ExitNode(PyLSString node, TContext ctx)
        {
            owner.ExitNodeLSString(node, ctx);
        }
    }
    /// <summary>
    /// Binds PyLString nodes to the provider's LString methods.
    /// </summary>
    private class LStringDelegate : AstDelegate<PyLString, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public LStringDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitLString; the two string-related delegates never call each other's
        /// provider methods.
        /// </summary>
        protected override void Visit(PyLString node, TContext ctx)
        {
            owner.VisitLString(node, ctx);
        }

        protected override void BeforeChildren(PyLString node, TContext ctx)
        {
            owner.BeforeChildrenLString(node, ctx);
        }

        protected override void AfterChildren(PyLString node, TContext ctx)
        {
            owner.AfterChildrenLString(node, ctx);
        }

        protected override void EnterNode(PyLString node, TContext ctx)
        {
            owner.EnterNodeLString(node, ctx);
        }

        protected override void ExitNode(PyLString node, TContext ctx)
        {
            owner.ExitNodeLString(node, ctx);
        }
    }
    /// <summary>
    /// Binds PyName nodes to the provider's Name methods.
    /// </summary>
    private class NameDelegate : AstDelegate<PyName, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public NameDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards the visit for PyName to VisitName.
        /// </summary>
        protected override void Visit(PyName node, TContext ctx)
        {
            owner.VisitName(node, ctx);
        }

        protected override void BeforeChildren(PyName node, TContext ctx)
        {
            owner.BeforeChildrenName(node, ctx);
        }

        protected override void AfterChildren(PyName node, TContext ctx)
        {
            owner.AfterChildrenName(node, ctx);
        }

        protected override void EnterNode(PyName node, TContext ctx)
        {
            owner.EnterNodeName(node, ctx);
        }

        protected override void ExitNode(PyName node, TContext ctx)
        {
            owner.ExitNodeName(node, ctx);
        }
    }
    /// <summary>
    /// Binds PyOperator nodes to the provider's Operator methods.
    /// </summary>
    private class OperatorDelegate : AstDelegate<PyOperator, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public OperatorDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitOperator with the node unchanged.
        /// </summary>
        protected override void Visit(PyOperator node, TContext ctx)
        {
            owner.VisitOperator(node, ctx);
        }

        protected override void BeforeChildren(PyOperator node, TContext ctx)
        {
            owner.BeforeChildrenOperator(node, ctx);
        }

        protected override void AfterChildren(PyOperator node, TContext ctx)
        {
            owner.AfterChildrenOperator(node, ctx);
        }

        protected override void EnterNode(PyOperator node, TContext ctx)
        {
            owner.EnterNodeOperator(node, ctx);
        }

        protected override void ExitNode(PyOperator node, TContext ctx)
        {
            owner.ExitNodeOperator(node, ctx);
        }
    }
    /// <summary>
    /// Binds PyOr nodes, the counterpart of the PyAnd delegate above.
    /// </summary>
    private class OrDelegate : AstDelegate<PyOr, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public OrDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards the visit for PyOr to VisitOr.
        /// </summary>
        protected override void Visit(PyOr node, TContext ctx)
        {
            owner.VisitOr(node, ctx);
        }

        protected override void BeforeChildren(PyOr node, TContext ctx)
        {
            owner.BeforeChildrenOr(node, ctx);
        }

        protected override void AfterChildren(PyOr node, TContext ctx)
        {
            owner.AfterChildrenOr(node, ctx);
        }

        protected override void EnterNode(PyOr node, TContext ctx)
        {
            owner.EnterNodeOr(node, ctx);
        }

        protected override void ExitNode(PyOr node, TContext ctx)
        {
            owner.ExitNodeOr(node, ctx);
        }
    }
    /// <summary>
    /// Binds PyPipe nodes to the provider's Pipe methods.
    /// </summary>
    private class PipeDelegate : AstDelegate<PyPipe, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public PipeDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitPipe.
        /// </summary>
        protected override void Visit(PyPipe node, TContext ctx)
        {
            owner.VisitPipe(node, ctx);
        }

        protected override void BeforeChildren(PyPipe node, TContext ctx)
        {
            owner.BeforeChildrenPipe(node, ctx);
        }

        protected override void AfterChildren(PyPipe node, TContext ctx)
        {
            owner.AfterChildrenPipe(node, ctx);
        }

        protected override void EnterNode(PyPipe node, TContext ctx)
        {
            owner.EnterNodePipe(node, ctx);
        }

        protected override void ExitNode(PyPipe node, TContext ctx)
        {
            owner.ExitNodePipe(node, ctx);
        }
    }
    /// <summary>
    /// Binds PyProgram nodes; the shape matches the other delegates, with the provider's Program
    /// methods as the five targets.
    /// </summary>
    private class ProgramDelegate : AstDelegate<PyProgram, TContext> {
        /// <summary>
        /// Same role as every other owner field, set once in the constructor below and read by all
        /// five hooks.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;

        /// <summary>
        /// Passes the request to the base constructor before storing the owner, as the other
        /// delegates do.
        /// </summary>
        public ProgramDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards the visit for PyProgram to VisitProgram.
        /// </summary>
        protected override void Visit(PyProgram node, TContext ctx) {
            owner.VisitProgram(node, ctx);
        }

        protected override void BeforeChildren(PyProgram node, TContext ctx)
        {
            owner.BeforeChildrenProgram(node, ctx);
        }

        protected override void AfterChildren(PyProgram node, TContext ctx)
        {
            owner.AfterChildrenProgram(node, ctx);
        }

        /// <summary>
        /// Forwards to EnterNodeProgram; together with ExitNodeProgram below it gives the provider
        /// the two calls bracketing a PyProgram node.
        /// </summary>
        protected override void EnterNode(PyProgram node, TContext ctx) {
            owner.EnterNodeProgram(node, ctx);
        }

        protected override void ExitNode(PyProgram node, TContext ctx) {
            owner.ExitNodeProgram(node, ctx);
        }
    }
    /// <summary>
    /// Binds PyPunctuator nodes to the provider's Punctuator methods.
    /// </summary>
    private class PunctuatorDelegate : AstDelegate<PyPunctuator, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public PunctuatorDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards the visit for PyPunctuator.
        /// </summary>
        protected override void Visit(PyPunctuator node, TContext ctx)
        {
            owner.VisitPunctuator(node, ctx);
        }

        protected override void BeforeChildren(PyPunctuator node, TContext ctx)
        {
            owner.BeforeChildrenPunctuator(node, ctx);
        }

        protected override void AfterChildren(PyPunctuator node, TContext ctx)
        {
            owner.AfterChildrenPunctuator(node, ctx);
        }

        protected override void EnterNode(PyPunctuator node, TContext ctx)
        {
            owner.EnterNodePunctuator(node, ctx);
        }

        protected override void ExitNode(PyPunctuator node, TContext ctx)
        {
            owner.ExitNodePunctuator(node, ctx);
        }
    }
    /// <summary>
    /// Binds PySemiColon nodes; they have their own delegate, so the Punctuator delegate above does
    /// not forward them.
    /// </summary>
    private class SemiColonDelegate : AstDelegate<PySemiColon, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public SemiColonDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitSemiColon.
        /// </summary>
        protected override void Visit(PySemiColon node, TContext ctx)
        {
            owner.VisitSemiColon(node, ctx);
        }

        protected override void BeforeChildren(PySemiColon node, TContext ctx)
        {
            owner.BeforeChildrenSemiColon(node, ctx);
        }

        protected override void AfterChildren(PySemiColon node, TContext ctx)
        {
            owner.AfterChildrenSemiColon(node, ctx);
        }

        protected override void EnterNode(PySemiColon node, TContext ctx)
        {
            owner.EnterNodeSemiColon(node, ctx);
        }

        protected override void ExitNode(PySemiColon node, TContext ctx)
        {
            owner.ExitNodeSemiColon(node, ctx);
        }
    }
    /// <summary>
    /// Binds PySliceColon nodes, one of six slice-related node types handled from here to the end,
    /// each with its own delegate.
    /// </summary>
    private class SliceColonDelegate : AstDelegate<PySliceColon, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public SliceColonDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitSliceColon, not to VisitColonExpr.
        /// </summary>
        protected override void Visit(PySliceColon node, TContext ctx)
        {
            owner.VisitSliceColon(node, ctx);
        }

        protected override void BeforeChildren(PySliceColon node, TContext ctx)
        {
            owner.BeforeChildrenSliceColon(node, ctx);
        }

        protected override void AfterChildren(PySliceColon node, TContext ctx)
        {
            owner.AfterChildrenSliceColon(node, ctx);
        }

        protected override void EnterNode(PySliceColon node, TContext ctx)
        {
            owner.EnterNodeSliceColon(node, ctx);
        }

        protected override void ExitNode(PySliceColon node, TContext ctx)
        {
            owner.ExitNodeSliceColon(node, ctx);
        }
    }
    /// <summary>
    /// Binds PySliceExpr nodes; PySliceExprSlice below is a separate type, so each reaches its own
    /// provider methods.
    /// </summary>
    private class SliceExprDelegate : AstDelegate<PySliceExpr, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public SliceExprDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards the visit for PySliceExpr to VisitSliceExpr.
        /// </summary>
        protected override void Visit(PySliceExpr node, TContext ctx)
        {
            owner.VisitSliceExpr(node, ctx);
        }

        protected override void BeforeChildren(PySliceExpr node, TContext ctx)
        {
            owner.BeforeChildrenSliceExpr(node, ctx);
        }

        protected override void AfterChildren(PySliceExpr node, TContext ctx)
        {
            owner.AfterChildrenSliceExpr(node, ctx);
        }

        protected override void EnterNode(PySliceExpr node, TContext ctx)
        {
            owner.EnterNodeSliceExpr(node, ctx);
        }

        protected override void ExitNode(PySliceExpr node, TContext ctx)
        {
            owner.ExitNodeSliceExpr(node, ctx);
        }
    }
    /// <summary>
    /// Binds PySliceExprSlice nodes to the provider's SliceExprSlice methods.
    /// </summary>
    private class SliceExprSliceDelegate : AstDelegate<PySliceExprSlice, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public SliceExprSliceDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitSliceExprSlice.
        /// </summary>
        protected override void Visit(PySliceExprSlice node, TContext ctx)
        {
            owner.VisitSliceExprSlice(node, ctx);
        }

        protected override void BeforeChildren(PySliceExprSlice node, TContext ctx)
        {
            owner.BeforeChildrenSliceExprSlice(node, ctx);
        }

        protected override void AfterChildren(PySliceExprSlice node, TContext ctx)
        {
            owner.AfterChildrenSliceExprSlice(node, ctx);
        }

        protected override void EnterNode(PySliceExprSlice node, TContext ctx)
        {
            owner.EnterNodeSliceExprSlice(node, ctx);
        }

        protected override void ExitNode(PySliceExprSlice node, TContext ctx)
        {
            owner.ExitNodeSliceExprSlice(node, ctx);
        }
    }
    /// <summary>
    /// Binds PySliceMultiple nodes; PySliceSingle below has the matching single form, so a provider
    /// can treat the two apart.
    /// </summary>
    private class SliceMultipleDelegate : AstDelegate<PySliceMultiple, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public SliceMultipleDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards the visit for PySliceMultiple to VisitSliceMultiple.
        /// </summary>
        protected override void Visit(PySliceMultiple node, TContext ctx)
        {
            owner.VisitSliceMultiple(node, ctx);
        }

        protected override void BeforeChildren(PySliceMultiple node, TContext ctx)
        {
            owner.BeforeChildrenSliceMultiple(node, ctx);
        }

        protected override void AfterChildren(PySliceMultiple node, TContext ctx)
        {
            owner.AfterChildrenSliceMultiple(node, ctx);
        }

        protected override void EnterNode(PySliceMultiple node, TContext ctx)
        {
            owner.EnterNodeSliceMultiple(node, ctx);
        }

        protected override void ExitNode(PySliceMultiple node, TContext ctx)
        {
            owner.ExitNodeSliceMultiple(node, ctx);
        }
    }
    /// <summary>
    /// Binds PySliceSingle nodes to the provider's SliceSingle methods.
    /// </summary>
    private class SliceSingleDelegate : AstDelegate<PySliceSingle, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public SliceSingleDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitSliceSingle.
        /// </summary>
        protected override void Visit(PySliceSingle node, TContext ctx)
        {
            owner.VisitSliceSingle(node, ctx);
        }

        protected override void BeforeChildren(PySliceSingle node, TContext ctx)
        {
            owner.BeforeChildrenSliceSingle(node, ctx);
        }

        protected override void AfterChildren(PySliceSingle node, TContext ctx)
        {
            owner.AfterChildrenSliceSingle(node, ctx);
        }

        protected override void EnterNode(PySliceSingle node, TContext ctx)
        {
            owner.EnterNodeSliceSingle(node, ctx);
        }

        protected override void ExitNode(PySliceSingle node, TContext ctx)
        {
            owner.ExitNodeSliceSingle(node, ctx);
        }
    }
    /// <summary>
    /// Binds PySliceStarred nodes; the starred slice has its own delegate, apart from the PyStar
    /// one below.
    /// </summary>
    private class SliceStarredDelegate : AstDelegate<PySliceStarred, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public SliceStarredDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards the visit for PySliceStarred to VisitSliceStarred.
        /// </summary>
        protected override void Visit(PySliceStarred node, TContext ctx)
        {
            owner.VisitSliceStarred(node, ctx);
        }

        protected override void BeforeChildren(PySliceStarred node, TContext ctx)
        {
            owner.BeforeChildrenSliceStarred(node, ctx);
        }

        protected override void AfterChildren(PySliceStarred node, TContext ctx)
        {
            owner.AfterChildrenSliceStarred(node, ctx);
        }

        protected override void EnterNode(PySliceStarred node, TContext ctx)
        {
            owner.EnterNodeSliceStarred(node, ctx);
        }

        protected override void ExitNode(PySliceStarred node, TContext ctx)
        {
            owner.ExitNodeSliceStarred(node, ctx);
        }
    }
    /// <summary>
    /// Binds PyStar nodes to the provider's Star methods; PyStarWildcard, PyStarCapturePattern and
    /// PySliceStarred each have their own delegate and do not come through here.
    /// </summary>
    private class StarDelegate : AstDelegate<PyStar, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;
        public StarDelegate(
            PyDelegateProvider<TContext> owner,
            VisitorRequest request
        ) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitStar.
        /// </summary>
        protected override void Visit(PyStar node, TContext ctx)
        {
            owner.VisitStar(node, ctx);
        }

        protected override void BeforeChildren(PyStar node, TContext ctx)
        {
            owner.BeforeChildrenStar(node, ctx);
        }

        protected override void AfterChildren(PyStar node, TContext ctx)
        {
            owner.AfterChildrenStar(node, ctx);
        }

        protected override void EnterNode(PyStar node, TContext ctx)
        {
            owner.EnterNodeStar(node, ctx);
        }

        /// <summary>
        /// Last hook of the last delegate; like every ExitNode here it forwards to the provider and
        /// returns, so any cleanup after a PyStar node belongs in ExitNodeStar.
        /// </summary>
        protected override void ExitNode(PyStar node, TContext ctx)
        {
            owner.ExitNodeStar(node, ctx);
        }
    }
}
