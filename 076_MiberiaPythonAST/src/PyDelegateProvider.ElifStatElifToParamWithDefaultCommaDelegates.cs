/*
 * Routes visitor hooks for Python syntax tree nodes to methods of a generic, abstract provider,
 * with one method per node type and hook. The nested private classes each derive from AstDelegate
 * for one node type and reach the owning PyDelegateProvider through their owner reference. Where a
 * class overrides Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode, each override
 * makes one call to the owner's method named after that hook and node type, passing the node and
 * context through unchanged. The delegates declare no field besides that reference, so all
 * behaviour lives in the provider, and any state a traversal keeps travels in the TContext object.
 */
namespace Miberia.Python.AST
{
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.Diagnostics.CodeAnalysis;

	[DelegateProviderBase.DelegateProviderRoot(0, 306)]
	public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
	{
		private partial class ElifStatElifDelegate : AstDelegate<PyElifStatElif, TContext>
		{
			        /// <summary>
			        /// Passes request to the AstDelegate base constructor, then stores the owner.
			        /// The owner is not checked here, so a null owner only shows up as a
			        /// NullReferenceException on the first hook call.
			        /// </summary>
			        public ElifStatElifDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        /// <summary>
			        /// Relays the hook with the same node and context and adds no logic. A change
			        /// to how PyElifStatElif nodes are handled therefore belongs in the owner's
			        /// VisitElifStatElif, not in this class.
			        /// </summary>
			        protected override void Visit(PyElifStatElif node, TContext ctx)
			        {
			            this.owner.VisitElifStatElif(node, ctx);
			        }
			        
			        /// <summary>
			        /// Each hook maps one-to-one onto an owner method whose name is the hook name
			        /// followed by the node type name without its Py prefix. Renaming a method on
			        /// either side means renaming the other, or this call no longer compiles.
			        /// </summary>
			        protected override void BeforeChildren(PyElifStatElif node, TContext ctx)
			        {
			            this.owner.BeforeChildrenElifStatElif(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyElifStatElif node, TContext ctx)
			        {
			            this.owner.AfterChildrenElifStatElif(node, ctx);
			        }
			        
			        protected override void EnterNode(PyElifStatElif node, TContext ctx)
			        {
			            this.owner.EnterNodeElifStatElif(node, ctx);
			        }
			        
			        protected override void ExitNode(PyElifStatElif node, TContext ctx)
			        {
			            this.owner.ExitNodeElifStatElif(node, ctx);
			        }
		}

		/// <summary>
		/// Same relay shape, for PyElifStatElse nodes. Because this is a nested class, it may call
		/// the owner's ElifStatElse methods whatever their access level, so those methods need not
		/// be public for the forwarding to work.
		/// </summary>
		private class ElifStatElseDelegate : AstDelegate<PyElifStatElse, TContext>
		{
			/// <summary>
			/// Readonly and assigned once in the constructor, so a delegate stays tied to one
			/// provider for its whole life. Several delegates can point at the same provider, which
			/// then receives calls for all of their node types.
			/// </summary>
			private readonly PyDelegateProvider<TContext> owner;
			        public ElifStatElseDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyElifStatElse node, TContext ctx)
			        {
			            this.owner.VisitElifStatElse(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyElifStatElse node, TContext ctx)
			        {
			            this.owner.BeforeChildrenElifStatElse(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyElifStatElse node, TContext ctx)
			        {
			            this.owner.AfterChildrenElifStatElse(node, ctx);
			        }
			        
			        protected override void EnterNode(PyElifStatElse node, TContext ctx)
			        {
			            this.owner.EnterNodeElifStatElse(node, ctx);
			        }
			        
			        protected override void ExitNode(PyElifStatElse node, TContext ctx)
			        {
			            this.owner.ExitNodeElifStatElse(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyElse hooks. TContext here is the enclosing provider's type parameter, so the
		/// context a delegate accepts always has the type the owner's methods expect, and no cast
		/// is needed.
		/// </summary>
		private class ElseDelegate : AstDelegate<PyElse, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public ElseDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyElse node, TContext ctx)
			        {
			            this.owner.VisitElse(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyElse node, TContext ctx)
			        {
			            this.owner.BeforeChildrenElse(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyElse node, TContext ctx)
			        {
			            this.owner.AfterChildrenElse(node, ctx);
			        }
			        
			        protected override void EnterNode(PyElse node, TContext ctx)
			        {
			            this.owner.EnterNodeElse(node, ctx);
			        }
			        
			        protected override void ExitNode(PyElse node, TContext ctx)
			        {
			            this.owner.ExitNodeElse(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyIfElif hooks. None of the overrides catch exceptions, so anything the owner's
		/// IfElif methods throw leaves the override unchanged.
		/// </summary>
		private class IfElifDelegate : AstDelegate<PyIfElif, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public IfElifDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyIfElif node, TContext ctx)
			        {
			            this.owner.VisitIfElif(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyIfElif node, TContext ctx)
			        {
			            this.owner.BeforeChildrenIfElif(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyIfElif node, TContext ctx)
			        {
			            this.owner.AfterChildrenIfElif(node, ctx);
			        }
			        
			        protected override void EnterNode(PyIfElif node, TContext ctx)
			        {
			            this.owner.EnterNodeIfElif(node, ctx);
			        }
			        
			        protected override void ExitNode(PyIfElif node, TContext ctx)
			        {
			            this.owner.ExitNodeIfElif(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyIfElse hooks. Each override returns void and only forwards, so the delegate
		/// itself changes nothing in the node or the context. Any such effect comes from the
		/// owner's IfElse methods.
		/// </summary>
		private class IfElseDelegate : AstDelegate<PyIfElse, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public IfElseDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyIfElse node, TContext ctx)
			        {
			            this.owner.VisitIfElse(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyIfElse node, TContext ctx)
			        {
			            this.owner.BeforeChildrenIfElse(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyIfElse node, TContext ctx)
			        {
			            this.owner.AfterChildrenIfElse(node, ctx);
			        }
			        
			        protected override void EnterNode(PyIfElse node, TContext ctx)
			        {
			            this.owner.EnterNodeIfElse(node, ctx);
			        }
			        
			        protected override void ExitNode(PyIfElse node, TContext ctx)
			        {
			            this.owner.ExitNodeIfElse(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyClassDef hooks. The node keeps its concrete type PyClassDef all the way
		/// through, so the owner's ClassDef methods get it without casting.
		/// </summary>
		private class ClassDefDelegate : AstDelegate<PyClassDef, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public ClassDefDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyClassDef node, TContext ctx)
			        {
			            this.owner.VisitClassDef(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyClassDef node, TContext ctx)
			        {
			            this.owner.BeforeChildrenClassDef(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyClassDef node, TContext ctx)
			        {
			            this.owner.AfterChildrenClassDef(node, ctx);
			        }
			        
			        protected override void EnterNode(PyClassDef node, TContext ctx)
			        {
			            this.owner.EnterNodeClassDef(node, ctx);
			        }
			        
			        protected override void ExitNode(PyClassDef node, TContext ctx)
			        {
			            this.owner.ExitNodeClassDef(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyFor hooks. EnterNode and ExitNode each reach a distinct owner method, as do
		/// BeforeChildren and AfterChildren. Setup that one owner method of a pair writes into the
		/// context can therefore be undone in its partner.
		/// </summary>
		private class ForDelegate : AstDelegate<PyFor, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public ForDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyFor node, TContext ctx)
			        {
			            this.owner.VisitFor(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyFor node, TContext ctx)
			        {
			            this.owner.BeforeChildrenFor(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyFor node, TContext ctx)
			        {
			            this.owner.AfterChildrenFor(node, ctx);
			        }
			        
			        protected override void EnterNode(PyFor node, TContext ctx)
			        {
			            this.owner.EnterNodeFor(node, ctx);
			        }
			        
			        protected override void ExitNode(PyFor node, TContext ctx)
			        {
			            this.owner.ExitNodeFor(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyWhile hooks. No override calls base, so whatever AstDelegate's own versions of
		/// these hooks do is replaced entirely by the forward to the owner.
		/// </summary>
		private class WhileDelegate : AstDelegate<PyWhile, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public WhileDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyWhile node, TContext ctx)
			        {
			            this.owner.VisitWhile(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyWhile node, TContext ctx)
			        {
			            this.owner.BeforeChildrenWhile(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyWhile node, TContext ctx)
			        {
			            this.owner.AfterChildrenWhile(node, ctx);
			        }
			        
			        protected override void EnterNode(PyWhile node, TContext ctx)
			        {
			            this.owner.EnterNodeWhile(node, ctx);
			        }
			        
			        protected override void ExitNode(PyWhile node, TContext ctx)
			        {
			            this.owner.ExitNodeWhile(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyFinally hooks. Every forwarded call passes the node first and the context
		/// second, the same order as the override's parameters.
		/// </summary>
		private class FinallyDelegate : AstDelegate<PyFinally, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public FinallyDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyFinally node, TContext ctx)
			        {
			            this.owner.VisitFinally(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyFinally node, TContext ctx)
			        {
			            this.owner.BeforeChildrenFinally(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyFinally node, TContext ctx)
			        {
			            this.owner.AfterChildrenFinally(node, ctx);
			        }
			        
			        protected override void EnterNode(PyFinally node, TContext ctx)
			        {
			            this.owner.EnterNodeFinally(node, ctx);
			        }
			        
			        protected override void ExitNode(PyFinally node, TContext ctx)
			        {
			            this.owner.ExitNodeFinally(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyTryExcepts hooks. ctx is passed by value as TContext, so a struct context would
		/// be copied at each call, and an owner method's changes to it would not reach later hooks.
		/// A reference-type context is shared across all calls.
		/// </summary>
		private class TryExceptsDelegate : AstDelegate<PyTryExcepts, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public TryExceptsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyTryExcepts node, TContext ctx)
			        {
			            this.owner.VisitTryExcepts(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyTryExcepts node, TContext ctx)
			        {
			            this.owner.BeforeChildrenTryExcepts(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyTryExcepts node, TContext ctx)
			        {
			            this.owner.AfterChildrenTryExcepts(node, ctx);
			        }
			        
			        protected override void EnterNode(PyTryExcepts node, TContext ctx)
			        {
			            this.owner.EnterNodeTryExcepts(node, ctx);
			        }
			        
			        protected override void ExitNode(PyTryExcepts node, TContext ctx)
			        {
			            this.owner.ExitNodeTryExcepts(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyTryFinally hooks. Neither node nor ctx is null-checked here; whatever arrives
		/// goes on as is, so null handling rests with the owner's TryFinally methods.
		/// </summary>
		private class TryFinallyDelegate : AstDelegate<PyTryFinally, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public TryFinallyDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyTryFinally node, TContext ctx)
			        {
			            this.owner.VisitTryFinally(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyTryFinally node, TContext ctx)
			        {
			            this.owner.BeforeChildrenTryFinally(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyTryFinally node, TContext ctx)
			        {
			            this.owner.AfterChildrenTryFinally(node, ctx);
			        }
			        
			        protected override void EnterNode(PyTryFinally node, TContext ctx)
			        {
			            this.owner.EnterNodeTryFinally(node, ctx);
			        }
			        
			        protected override void ExitNode(PyTryFinally node, TContext ctx)
			        {
			            this.owner.ExitNodeTryFinally(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyAsStarTarget hooks. The VisitorRequest given to the constructor goes only to
		/// the base constructor; this class neither stores nor reads it.
		/// </summary>
		private class AsStarTargetDelegate : AstDelegate<PyAsStarTarget, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public AsStarTargetDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyAsStarTarget node, TContext ctx)
			        {
			            this.owner.VisitAsStarTarget(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyAsStarTarget node, TContext ctx)
			        {
			            this.owner.BeforeChildrenAsStarTarget(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyAsStarTarget node, TContext ctx)
			        {
			            this.owner.AfterChildrenAsStarTarget(node, ctx);
			        }
			        
			        protected override void EnterNode(PyAsStarTarget node, TContext ctx)
			        {
			            this.owner.EnterNodeAsStarTarget(node, ctx);
			        }
			        
			        protected override void ExitNode(PyAsStarTarget node, TContext ctx)
			        {
			            this.owner.ExitNodeAsStarTarget(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyWithComma hooks. Being private and nested, this class can be named and created
		/// only from code inside PyDelegateProvider.
		/// </summary>
		private class WithCommaDelegate : AstDelegate<PyWithComma, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public WithCommaDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyWithComma node, TContext ctx)
			        {
			            this.owner.VisitWithComma(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyWithComma node, TContext ctx)
			        {
			            this.owner.BeforeChildrenWithComma(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyWithComma node, TContext ctx)
			        {
			            this.owner.AfterChildrenWithComma(node, ctx);
			        }
			        
			        protected override void EnterNode(PyWithComma node, TContext ctx)
			        {
			            this.owner.EnterNodeWithComma(node, ctx);
			        }
			        
			        protected override void ExitNode(PyWithComma node, TContext ctx)
			        {
			            this.owner.ExitNodeWithComma(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyWithItem hooks. The overrides of each delegate differ only in the owner method
		/// they call. A new overridable hook on AstDelegate would therefore need one more
		/// forwarding override in each delegate class that is meant to relay it.
		/// </summary>
		private class WithItemDelegate : AstDelegate<PyWithItem, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public WithItemDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyWithItem node, TContext ctx)
			        {
			            this.owner.VisitWithItem(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyWithItem node, TContext ctx)
			        {
			            this.owner.BeforeChildrenWithItem(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyWithItem node, TContext ctx)
			        {
			            this.owner.AfterChildrenWithItem(node, ctx);
			        }
			        
			        protected override void EnterNode(PyWithItem node, TContext ctx)
			        {
			            this.owner.EnterNodeWithItem(node, ctx);
			        }
			        
			        protected override void ExitNode(PyWithItem node, TContext ctx)
			        {
			            this.owner.ExitNodeWithItem(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyWithPar hooks. PyDelegateProvider is abstract, so a non-null owner is always an
		/// instance of some derived provider. If the owner's WithPar methods are virtual, these
		/// calls reach that subclass's overrides.
		/// </summary>
		private class WithParDelegate : AstDelegate<PyWithPar, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public WithParDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyWithPar node, TContext ctx)
			        {
			            this.owner.VisitWithPar(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyWithPar node, TContext ctx)
			        {
			            this.owner.BeforeChildrenWithPar(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyWithPar node, TContext ctx)
			        {
			            this.owner.AfterChildrenWithPar(node, ctx);
			        }
			        
			        protected override void EnterNode(PyWithPar node, TContext ctx)
			        {
			            this.owner.EnterNodeWithPar(node, ctx);
			        }
			        
			        protected override void ExitNode(PyWithPar node, TContext ctx)
			        {
			            this.owner.ExitNodeWithPar(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyFuncDef2 hooks. The trailing digit is part of the node type name and carries
		/// into every forwarded method name, for example VisitFuncDef2 and ExitNodeFuncDef2.
		/// </summary>
		private class FuncDef2Delegate : AstDelegate<PyFuncDef2, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public FuncDef2Delegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyFuncDef2 node, TContext ctx)
			        {
			            this.owner.VisitFuncDef2(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyFuncDef2 node, TContext ctx)
			        {
			            this.owner.BeforeChildrenFuncDef2(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyFuncDef2 node, TContext ctx)
			        {
			            this.owner.AfterChildrenFuncDef2(node, ctx);
			        }
			        
			        protected override void EnterNode(PyFuncDef2 node, TContext ctx)
			        {
			            this.owner.EnterNodeFuncDef2(node, ctx);
			        }
			        
			        protected override void ExitNode(PyFuncDef2 node, TContext ctx)
			        {
			            this.owner.ExitNodeFuncDef2(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyAnnotation hooks. The delegate keeps nothing per node, so one instance can
		/// serve any number of PyAnnotation nodes. Nested nodes of the same type just re-enter the
		/// same owner methods.
		/// </summary>
		private class AnnotationDelegate : AstDelegate<PyAnnotation, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public AnnotationDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyAnnotation node, TContext ctx)
			        {
			            this.owner.VisitAnnotation(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyAnnotation node, TContext ctx)
			        {
			            this.owner.BeforeChildrenAnnotation(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyAnnotation node, TContext ctx)
			        {
			            this.owner.AfterChildrenAnnotation(node, ctx);
			        }
			        
			        protected override void EnterNode(PyAnnotation node, TContext ctx)
			        {
			            this.owner.EnterNodeAnnotation(node, ctx);
			        }
			        
			        protected override void ExitNode(PyAnnotation node, TContext ctx)
			        {
			            this.owner.ExitNodeAnnotation(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyDefault hooks. The constructor does nothing besides the base call and storing
		/// the owner, so creating a delegate has no effect on the provider until a hook is invoked.
		/// </summary>
		private class DefaultDelegate : AstDelegate<PyDefault, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public DefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyDefault node, TContext ctx)
			        {
			            this.owner.VisitDefault(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyDefault node, TContext ctx)
			        {
			            this.owner.BeforeChildrenDefault(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyDefault node, TContext ctx)
			        {
			            this.owner.AfterChildrenDefault(node, ctx);
			        }
			        
			        protected override void EnterNode(PyDefault node, TContext ctx)
			        {
			            this.owner.EnterNodeDefault(node, ctx);
			        }
			        
			        protected override void ExitNode(PyDefault node, TContext ctx)
			        {
			            this.owner.ExitNodeDefault(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyKwds hooks. Each call is synchronous and runs on the calling thread. The
		/// delegate adds no locking, so traversals that share one provider at the same time depend
		/// on the owner and context for coordination.
		/// </summary>
		private class KwdsDelegate : AstDelegate<PyKwds, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public KwdsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyKwds node, TContext ctx)
			        {
			            this.owner.VisitKwds(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyKwds node, TContext ctx)
			        {
			            this.owner.BeforeChildrenKwds(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyKwds node, TContext ctx)
			        {
			            this.owner.AfterChildrenKwds(node, ctx);
			        }
			        
			        protected override void EnterNode(PyKwds node, TContext ctx)
			        {
			            this.owner.EnterNodeKwds(node, ctx);
			        }
			        
			        protected override void ExitNode(PyKwds node, TContext ctx)
			        {
			            this.owner.ExitNodeKwds(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyParam hooks. The node type is fixed by the generic argument to AstDelegate, so
		/// these overrides accept only PyParam or types derived from it.
		/// </summary>
		private class ParamDelegate : AstDelegate<PyParam, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public ParamDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyParam node, TContext ctx)
			        {
			            this.owner.VisitParam(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyParam node, TContext ctx)
			        {
			            this.owner.BeforeChildrenParam(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyParam node, TContext ctx)
			        {
			            this.owner.AfterChildrenParam(node, ctx);
			        }
			        
			        protected override void EnterNode(PyParam node, TContext ctx)
			        {
			            this.owner.EnterNodeParam(node, ctx);
			        }
			        
			        protected override void ExitNode(PyParam node, TContext ctx)
			        {
			            this.owner.ExitNodeParam(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyParamMaybeDefault hooks. Each override is a single call with no branch, so
		/// every hook the base invokes reaches the owner. Filtering by node content has to happen
		/// inside the owner's ParamMaybeDefault methods.
		/// </summary>
		private class ParamMaybeDefaultDelegate : AstDelegate<PyParamMaybeDefault, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public ParamMaybeDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyParamMaybeDefault node, TContext ctx)
			        {
			            this.owner.VisitParamMaybeDefault(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyParamMaybeDefault node, TContext ctx)
			        {
			            this.owner.BeforeChildrenParamMaybeDefault(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyParamMaybeDefault node, TContext ctx)
			        {
			            this.owner.AfterChildrenParamMaybeDefault(node, ctx);
			        }
			        
			        protected override void EnterNode(PyParamMaybeDefault node, TContext ctx)
			        {
			            this.owner.EnterNodeParamMaybeDefault(node, ctx);
			        }
			        
			        protected override void ExitNode(PyParamMaybeDefault node, TContext ctx)
			        {
			            this.owner.ExitNodeParamMaybeDefault(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyParamMaybeDefaultComma hooks. This type and PyParamMaybeDefault have separate
		/// delegates and separate owner methods, so handling meant for both must appear in both
		/// sets of owner methods or be shared inside the provider.
		/// </summary>
		private class ParamMaybeDefaultCommaDelegate : AstDelegate<PyParamMaybeDefaultComma, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public ParamMaybeDefaultCommaDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyParamMaybeDefaultComma node, TContext ctx)
			        {
			            this.owner.VisitParamMaybeDefaultComma(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyParamMaybeDefaultComma node, TContext ctx)
			        {
			            this.owner.BeforeChildrenParamMaybeDefaultComma(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyParamMaybeDefaultComma node, TContext ctx)
			        {
			            this.owner.AfterChildrenParamMaybeDefaultComma(node, ctx);
			        }
			        
			        protected override void EnterNode(PyParamMaybeDefaultComma node, TContext ctx)
			        {
			            this.owner.EnterNodeParamMaybeDefaultComma(node, ctx);
			        }
			        
			        protected override void ExitNode(PyParamMaybeDefaultComma node, TContext ctx)
			        {
			            this.owner.ExitNodeParamMaybeDefaultComma(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyParamNoDefault hooks. The owner reference is the only link from this delegate
		/// to provider behaviour, and nothing here reads or writes the node.
		/// </summary>
		private class ParamNoDefaultDelegate : AstDelegate<PyParamNoDefault, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public ParamNoDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyParamNoDefault node, TContext ctx)
			        {
			            this.owner.VisitParamNoDefault(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyParamNoDefault node, TContext ctx)
			        {
			            this.owner.BeforeChildrenParamNoDefault(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyParamNoDefault node, TContext ctx)
			        {
			            this.owner.AfterChildrenParamNoDefault(node, ctx);
			        }
			        
			        protected override void EnterNode(PyParamNoDefault node, TContext ctx)
			        {
			            this.owner.EnterNodeParamNoDefault(node, ctx);
			        }
			        
			        protected override void ExitNode(PyParamNoDefault node, TContext ctx)
			        {
			            this.owner.ExitNodeParamNoDefault(node, ctx);
			        }
		}

		private class ParamNoDefaultCommaDelegate : AstDelegate<PyParamNoDefaultComma, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        /// <summary>
			        /// The base constructor runs before owner is assigned, so owner holds its value
			        /// only once construction has finished.
			        /// </summary>
			        public ParamNoDefaultCommaDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        /// <summary>
			        /// Forwards to VisitParamNoDefaultComma. The name is derived by dropping Py
			        /// from PyParamNoDefaultComma and prefixing the hook name, Visit plus
			        /// ParamNoDefaultComma.
			        /// </summary>
			        protected override void Visit(PyParamNoDefaultComma node, TContext ctx)
			        {
			            this.owner.VisitParamNoDefaultComma(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyParamNoDefaultComma node, TContext ctx)
			        {
			            this.owner.BeforeChildrenParamNoDefaultComma(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyParamNoDefaultComma node, TContext ctx)
			        {
			            this.owner.AfterChildrenParamNoDefaultComma(node, ctx);
			        }
			        
			        protected override void EnterNode(PyParamNoDefaultComma node, TContext ctx)
			        {
			            this.owner.EnterNodeParamNoDefaultComma(node, ctx);
			        }
			        
			        protected override void ExitNode(PyParamNoDefaultComma node, TContext ctx)
			        {
			            this.owner.ExitNodeParamNoDefaultComma(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyParamsNoDefault hooks. The plural Params types have delegates and owner methods
		/// separate from the singular Param ones, for example ParamsNoDefault here versus
		/// ParamNoDefault above.
		/// </summary>
		private class ParamsNoDefaultDelegate : AstDelegate<PyParamsNoDefault, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public ParamsNoDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyParamsNoDefault node, TContext ctx)
			        {
			            this.owner.VisitParamsNoDefault(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyParamsNoDefault node, TContext ctx)
			        {
			            this.owner.BeforeChildrenParamsNoDefault(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyParamsNoDefault node, TContext ctx)
			        {
			            this.owner.AfterChildrenParamsNoDefault(node, ctx);
			        }
			        
			        protected override void EnterNode(PyParamsNoDefault node, TContext ctx)
			        {
			            this.owner.EnterNodeParamsNoDefault(node, ctx);
			        }
			        
			        protected override void ExitNode(PyParamsNoDefault node, TContext ctx)
			        {
			            this.owner.ExitNodeParamsNoDefault(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyParamsSlashNoDefault hooks. The derived names follow the same rule: EnterNode
		/// plus ParamsSlashNoDefault gives EnterNodeParamsSlashNoDefault, the method called below.
		/// </summary>
		private class ParamsSlashNoDefaultDelegate : AstDelegate<PyParamsSlashNoDefault, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public ParamsSlashNoDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyParamsSlashNoDefault node, TContext ctx)
			        {
			            this.owner.VisitParamsSlashNoDefault(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyParamsSlashNoDefault node, TContext ctx)
			        {
			            this.owner.BeforeChildrenParamsSlashNoDefault(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyParamsSlashNoDefault node, TContext ctx)
			        {
			            this.owner.AfterChildrenParamsSlashNoDefault(node, ctx);
			        }
			        
			        protected override void EnterNode(PyParamsSlashNoDefault node, TContext ctx)
			        {
			            this.owner.EnterNodeParamsSlashNoDefault(node, ctx);
			        }
			        
			        protected override void ExitNode(PyParamsSlashNoDefault node, TContext ctx)
			        {
			            this.owner.ExitNodeParamsSlashNoDefault(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyParamsSlashWithDefault hooks. Its owner methods differ from the preceding
		/// delegate's only in WithDefault versus NoDefault, so check which pair an edit touches.
		/// </summary>
		private class ParamsSlashWithDefaultDelegate : AstDelegate<PyParamsSlashWithDefault, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public ParamsSlashWithDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyParamsSlashWithDefault node, TContext ctx)
			        {
			            this.owner.VisitParamsSlashWithDefault(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyParamsSlashWithDefault node, TContext ctx)
			        {
			            this.owner.BeforeChildrenParamsSlashWithDefault(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyParamsSlashWithDefault node, TContext ctx)
			        {
			            this.owner.AfterChildrenParamsSlashWithDefault(node, ctx);
			        }
			        
			        protected override void EnterNode(PyParamsSlashWithDefault node, TContext ctx)
			        {
			            this.owner.EnterNodeParamsSlashWithDefault(node, ctx);
			        }
			        
			        protected override void ExitNode(PyParamsSlashWithDefault node, TContext ctx)
			        {
			            this.owner.ExitNodeParamsSlashWithDefault(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyParamsStarEtc hooks. The order in which the overrides are declared here has no
		/// bearing on the order in which they are called.
		/// </summary>
		private class ParamsStarEtcDelegate : AstDelegate<PyParamsStarEtc, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public ParamsStarEtcDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyParamsStarEtc node, TContext ctx)
			        {
			            this.owner.VisitParamsStarEtc(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyParamsStarEtc node, TContext ctx)
			        {
			            this.owner.BeforeChildrenParamsStarEtc(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyParamsStarEtc node, TContext ctx)
			        {
			            this.owner.AfterChildrenParamsStarEtc(node, ctx);
			        }
			        
			        protected override void EnterNode(PyParamsStarEtc node, TContext ctx)
			        {
			            this.owner.EnterNodeParamsStarEtc(node, ctx);
			        }
			        
			        protected override void ExitNode(PyParamsStarEtc node, TContext ctx)
			        {
			            this.owner.ExitNodeParamsStarEtc(node, ctx);
			        }
		}

		/// <summary>
		/// Relays PyParamsWithDefault hooks. This plural delegate and ParamWithDefaultDelegate
		/// below handle different node types and call owner methods whose names differ by one
		/// letter, ParamsWithDefault versus ParamWithDefault.
		/// </summary>
		private class ParamsWithDefaultDelegate : AstDelegate<PyParamsWithDefault, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public ParamsWithDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyParamsWithDefault node, TContext ctx)
			        {
			            this.owner.VisitParamsWithDefault(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyParamsWithDefault node, TContext ctx)
			        {
			            this.owner.BeforeChildrenParamsWithDefault(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyParamsWithDefault node, TContext ctx)
			        {
			            this.owner.AfterChildrenParamsWithDefault(node, ctx);
			        }
			        
			        protected override void EnterNode(PyParamsWithDefault node, TContext ctx)
			        {
			            this.owner.EnterNodeParamsWithDefault(node, ctx);
			        }
			        
			        protected override void ExitNode(PyParamsWithDefault node, TContext ctx)
			        {
			            this.owner.ExitNodeParamsWithDefault(node, ctx);
			        }
		}

		/// <summary>
		/// Relays single PyParamWithDefault nodes to the singular-named owner methods. Editing
		/// ParamsWithDefault methods by mistake changes how the other node type is handled, not
		/// this one.
		/// </summary>
		private class ParamWithDefaultDelegate : AstDelegate<PyParamWithDefault, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;
			        public ParamWithDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			        {
			            this.owner = owner;
			        }
			        
			        protected override void Visit(PyParamWithDefault node, TContext ctx)
			        {
			            this.owner.VisitParamWithDefault(node, ctx);
			        }
			        
			        protected override void BeforeChildren(PyParamWithDefault node, TContext ctx)
			        {
			            this.owner.BeforeChildrenParamWithDefault(node, ctx);
			        }
			        
			        protected override void AfterChildren(PyParamWithDefault node, TContext ctx)
			        {
			            this.owner.AfterChildrenParamWithDefault(node, ctx);
			        }
			        
			        protected override void EnterNode(PyParamWithDefault node, TContext ctx)
			        {
			            this.owner.EnterNodeParamWithDefault(node, ctx);
			        }
			        
			        protected override void ExitNode(PyParamWithDefault node, TContext ctx)
			        {
			            this.owner.ExitNodeParamWithDefault(node, ctx);
			        }
		}

		private partial class ParamWithDefaultCommaDelegate : AstDelegate<PyParamWithDefaultComma, TContext>
		{
			/// <summary>
			/// Owner reference for PyParamWithDefaultComma nodes. It is readonly like the other
			/// delegates' owner fields, so only a constructor or field initializer of this class
			/// can set it.
			/// </summary>
			private readonly PyDelegateProvider<TContext> owner;
		}
	}
}
