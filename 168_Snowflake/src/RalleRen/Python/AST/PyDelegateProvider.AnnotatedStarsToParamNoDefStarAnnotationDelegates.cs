/*
 * Adapts a set of syntax-tree node types, such as PyFuncDef or PyWithItem, to the generic
 * AstDelegate hook scheme, with one private nested delegate class per node type. Each delegate is
 * built with the provider instance that owns it and a VisitorRequest, which goes straight to the
 * AstDelegate base constructor. Each delegate has five protected hooks: Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode. When one runs, the delegate passes the typed node and the
 * context, untouched, to the owner method named by the hook name followed by the node name. The
 * owner reference is the only field these classes add, so all real behaviour lives in the
 * provider.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST
{
    public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// Routes every hook raised for a PyAnnotatedStars node to the owner method with the same
        /// hook name ending in AnnotatedStars. As a nested class it may call those members even
        /// where they are private or protected to the provider.
        /// </summary>
        private class AnnotatedStarsDelegate : AstDelegate<PyAnnotatedStars, TContext>
        {
            /// <summary>
            /// Readonly, so it is fixed once the constructor finishes. Every hook dereferences it,
            /// so it must be non-null before the first hook is raised.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to the AstDelegate constructor, which runs before this body, so
            /// owner is still unassigned for the whole of that base constructor call.
            /// </summary>
            public AnnotatedStarsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The node arrives already typed as PyAnnotatedStars, so the owner method takes it
            /// without a cast, and ctx is handed on as the same TContext value.
            /// </summary>
            protected override void Visit(PyAnnotatedStars node, TContext ctx) { owner.VisitAnnotatedStars(node, ctx); }
            protected override void BeforeChildren(PyAnnotatedStars node, TContext ctx) { owner.BeforeChildrenAnnotatedStars(node, ctx); }
            protected override void AfterChildren(PyAnnotatedStars node, TContext ctx) { owner.AfterChildrenAnnotatedStars(node, ctx); }
            protected override void EnterNode(PyAnnotatedStars node, TContext ctx) { owner.EnterNodeAnnotatedStars(node, ctx); }
            protected override void ExitNode(PyAnnotatedStars node, TContext ctx) { owner.ExitNodeAnnotatedStars(node, ctx); }
        }
        /// <summary>
        /// Same forwarding shape for PyAnnotatedYield. Each override returns void and makes a
        /// single call, so whatever a hook achieves happens through changes to the owner or to ctx.
        /// </summary>
        private class AnnotatedYieldDelegate : AstDelegate<PyAnnotatedYield, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// The provider is passed in explicitly because a C# nested class gets no implicit
            /// reference to an instance of its enclosing class.
            /// </summary>
            public AnnotatedYieldDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyAnnotatedYield node, TContext ctx) { owner.VisitAnnotatedYield(node, ctx); }
            protected override void BeforeChildren(PyAnnotatedYield node, TContext ctx) { owner.BeforeChildrenAnnotatedYield(node, ctx); }
            protected override void AfterChildren(PyAnnotatedYield node, TContext ctx) { owner.AfterChildrenAnnotatedYield(node, ctx); }
            protected override void EnterNode(PyAnnotatedYield node, TContext ctx) { owner.EnterNodeAnnotatedYield(node, ctx); }
            protected override void ExitNode(PyAnnotatedYield node, TContext ctx) { owner.ExitNodeAnnotatedYield(node, ctx); }
        }
        /// <summary>
        /// Fixing AstDelegate's node type to PyArrowExpr means these overrides only ever receive
        /// that type. The code compiles only while the owner offers an ArrowExpr-suffixed method
        /// for each of the five hooks.
        /// </summary>
        private class ArrowExprDelegate : AstDelegate<PyArrowExpr, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public ArrowExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Example: a Visit raised for a PyArrowExpr node becomes owner.VisitArrowExpr(node,
            /// ctx), with both arguments passed through unchanged.
            /// </summary>
            protected override void Visit(PyArrowExpr node, TContext ctx) { owner.VisitArrowExpr(node, ctx); }
            protected override void BeforeChildren(PyArrowExpr node, TContext ctx) { owner.BeforeChildrenArrowExpr(node, ctx); }
            protected override void AfterChildren(PyArrowExpr node, TContext ctx) { owner.AfterChildrenArrowExpr(node, ctx); }
            protected override void EnterNode(PyArrowExpr node, TContext ctx) { owner.EnterNodeArrowExpr(node, ctx); }
            protected override void ExitNode(PyArrowExpr node, TContext ctx) { owner.ExitNodeArrowExpr(node, ctx); }
        }
        /// <summary>
        /// Forwards PyFuncDef hooks one-to-one to VisitFuncDef, BeforeChildrenFuncDef,
        /// AfterChildrenFuncDef, EnterNodeFuncDef and ExitNodeFuncDef on the owner, adding no logic
        /// of its own.
        /// </summary>
        private class FuncDefDelegate : AstDelegate<PyFuncDef, TContext>
        {
            /// <summary>
            /// Because PyDelegateProvider is abstract and cannot be instantiated directly, a
            /// non-null object stored here is always an instance of some concrete subclass of it.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;
            public FuncDefDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyFuncDef node, TContext ctx) { owner.VisitFuncDef(node, ctx); }
            /// <summary>
            /// No try or catch surrounds the call, so an exception thrown by BeforeChildrenFuncDef
            /// passes out of this hook unchanged to whatever raised it.
            /// </summary>
            protected override void BeforeChildren(PyFuncDef node, TContext ctx) { owner.BeforeChildrenFuncDef(node, ctx); }
            protected override void AfterChildren(PyFuncDef node, TContext ctx) { owner.AfterChildrenFuncDef(node, ctx); }
            protected override void EnterNode(PyFuncDef node, TContext ctx) { owner.EnterNodeFuncDef(node, ctx); }
            protected override void ExitNode(PyFuncDef node, TContext ctx) { owner.ExitNodeFuncDef(node, ctx); }
        }
        /// <summary>
        /// Routes PyElifStatElif hooks to the ElifStatElif-suffixed owner methods. PyElifStatElse
        /// has its own delegate next, so the two node types never share owner methods.
        /// </summary>
        private class ElifStatElifDelegate : AstDelegate<PyElifStatElif, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public ElifStatElifDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyElifStatElif node, TContext ctx) { owner.VisitElifStatElif(node, ctx); }
            protected override void BeforeChildren(PyElifStatElif node, TContext ctx) { owner.BeforeChildrenElifStatElif(node, ctx); }
            protected override void AfterChildren(PyElifStatElif node, TContext ctx) { owner.AfterChildrenElifStatElif(node, ctx); }
            protected override void EnterNode(PyElifStatElif node, TContext ctx) { owner.EnterNodeElifStatElif(node, ctx); }
            protected override void ExitNode(PyElifStatElif node, TContext ctx) { owner.ExitNodeElifStatElif(node, ctx); }
        }
        /// <summary>
        /// Handles PyElifStatElse only, sending its hooks to the ElifStatElse-suffixed methods.
        /// These are kept apart from the plain Else-suffixed family that the following class uses.
        /// </summary>
        private class ElifStatElseDelegate : AstDelegate<PyElifStatElse, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public ElifStatElseDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyElifStatElse node, TContext ctx) { owner.VisitElifStatElse(node, ctx); }
            protected override void BeforeChildren(PyElifStatElse node, TContext ctx) { owner.BeforeChildrenElifStatElse(node, ctx); }
            protected override void AfterChildren(PyElifStatElse node, TContext ctx) { owner.AfterChildrenElifStatElse(node, ctx); }
            protected override void EnterNode(PyElifStatElse node, TContext ctx) { owner.EnterNodeElifStatElse(node, ctx); }
            protected override void ExitNode(PyElifStatElse node, TContext ctx) { owner.ExitNodeElifStatElse(node, ctx); }
        }
        /// <summary>
        /// Forwards PyElse hooks to owner methods ending in just Else, distinct from the
        /// ElifStatElse and IfElse families declared around it.
        /// </summary>
        private class ElseDelegate : AstDelegate<PyElse, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public ElseDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyElse node, TContext ctx) { owner.VisitElse(node, ctx); }
            protected override void BeforeChildren(PyElse node, TContext ctx) { owner.BeforeChildrenElse(node, ctx); }
            protected override void AfterChildren(PyElse node, TContext ctx) { owner.AfterChildrenElse(node, ctx); }
            protected override void EnterNode(PyElse node, TContext ctx) { owner.EnterNodeElse(node, ctx); }
            protected override void ExitNode(PyElse node, TContext ctx) { owner.ExitNodeElse(node, ctx); }
        }
        /// <summary>
        /// Routes PyIfElif hooks to the IfElif-suffixed owner methods. As with every delegate here,
        /// each hook call produces exactly one owner call, and no node is filtered or skipped.
        /// </summary>
        private class IfElifDelegate : AstDelegate<PyIfElif, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public IfElifDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyIfElif node, TContext ctx) { owner.VisitIfElif(node, ctx); }
            protected override void BeforeChildren(PyIfElif node, TContext ctx) { owner.BeforeChildrenIfElif(node, ctx); }
            protected override void AfterChildren(PyIfElif node, TContext ctx) { owner.AfterChildrenIfElif(node, ctx); }
            protected override void EnterNode(PyIfElif node, TContext ctx) { owner.EnterNodeIfElif(node, ctx); }
            protected override void ExitNode(PyIfElif node, TContext ctx) { owner.ExitNodeIfElif(node, ctx); }
        }
        /// <summary>
        /// Sends PyIfElse hooks to the IfElse-suffixed methods. Being private, this delegate can be
        /// constructed only by code inside PyDelegateProvider, in any of its partial declarations.
        /// </summary>
        private class IfElseDelegate : AstDelegate<PyIfElse, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public IfElseDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyIfElse node, TContext ctx) { owner.VisitIfElse(node, ctx); }
            protected override void BeforeChildren(PyIfElse node, TContext ctx) { owner.BeforeChildrenIfElse(node, ctx); }
            protected override void AfterChildren(PyIfElse node, TContext ctx) { owner.AfterChildrenIfElse(node, ctx); }
            protected override void EnterNode(PyIfElse node, TContext ctx) { owner.EnterNodeIfElse(node, ctx); }
            protected override void ExitNode(PyIfElse node, TContext ctx) { owner.ExitNodeIfElse(node, ctx); }
        }
        /// <summary>
        /// Forwards PyClassDef hooks. Because it is nested in the generic provider, each closed
        /// PyDelegateProvider&lt;X&gt; has its own closed ClassDefDelegate, so the owner and ctx
        /// always agree on one TContext.
        /// </summary>
        private class ClassDefDelegate : AstDelegate<PyClassDef, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public ClassDefDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyClassDef node, TContext ctx) { owner.VisitClassDef(node, ctx); }
            protected override void BeforeChildren(PyClassDef node, TContext ctx) { owner.BeforeChildrenClassDef(node, ctx); }
            protected override void AfterChildren(PyClassDef node, TContext ctx) { owner.AfterChildrenClassDef(node, ctx); }
            protected override void EnterNode(PyClassDef node, TContext ctx) { owner.EnterNodeClassDef(node, ctx); }
            protected override void ExitNode(PyClassDef node, TContext ctx) { owner.ExitNodeClassDef(node, ctx); }
        }
        /// <summary>
        /// Routes PyFor hooks to the For-suffixed methods. For instance, EnterNode on a PyFor node
        /// calls owner.EnterNodeFor(node, ctx), and ExitNode calls owner.ExitNodeFor(node, ctx).
        /// </summary>
        private class ForDelegate : AstDelegate<PyFor, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public ForDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyFor node, TContext ctx) { owner.VisitFor(node, ctx); }
            /// <summary>
            /// Later hooks see whatever BeforeChildrenFor does to ctx only through that object
            /// itself. When TContext is a reference type, every hook here receives the same object.
            /// </summary>
            protected override void BeforeChildren(PyFor node, TContext ctx) { owner.BeforeChildrenFor(node, ctx); }
            protected override void AfterChildren(PyFor node, TContext ctx) { owner.AfterChildrenFor(node, ctx); }
            protected override void EnterNode(PyFor node, TContext ctx) { owner.EnterNodeFor(node, ctx); }
            protected override void ExitNode(PyFor node, TContext ctx) { owner.ExitNodeFor(node, ctx); }
        }
        /// <summary>
        /// Forwards PyWhile hooks unchanged. The delegate keeps only the owner reference, so
        /// several delegates built with one provider share that provider's state and nothing else.
        /// </summary>
        private class WhileDelegate : AstDelegate<PyWhile, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public WhileDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// ctx is not passed by ref. If TContext is a value type, the owner gets a copy, and
            /// any change it makes to that copy does not flow back to the caller of this hook.
            /// </summary>
            protected override void Visit(PyWhile node, TContext ctx) { owner.VisitWhile(node, ctx); }
            protected override void BeforeChildren(PyWhile node, TContext ctx) { owner.BeforeChildrenWhile(node, ctx); }
            protected override void AfterChildren(PyWhile node, TContext ctx) { owner.AfterChildrenWhile(node, ctx); }
            protected override void EnterNode(PyWhile node, TContext ctx) { owner.EnterNodeWhile(node, ctx); }
            protected override void ExitNode(PyWhile node, TContext ctx) { owner.ExitNodeWhile(node, ctx); }
        }
        /// <summary>
        /// Routes PyFinally hooks to the Finally-suffixed methods. PyTryFinally is handled
        /// separately, with its own delegate and its own owner methods further down.
        /// </summary>
        private class FinallyDelegate : AstDelegate<PyFinally, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public FinallyDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyFinally node, TContext ctx) { owner.VisitFinally(node, ctx); }
            protected override void BeforeChildren(PyFinally node, TContext ctx) { owner.BeforeChildrenFinally(node, ctx); }
            protected override void AfterChildren(PyFinally node, TContext ctx) { owner.AfterChildrenFinally(node, ctx); }
            protected override void EnterNode(PyFinally node, TContext ctx) { owner.EnterNodeFinally(node, ctx); }
            protected override void ExitNode(PyFinally node, TContext ctx) { owner.ExitNodeFinally(node, ctx); }
        }
        /// <summary>
        /// Forwards PyTryExcepts hooks to the TryExcepts-suffixed owner methods, handing on the
        /// same node reference the hook received.
        /// </summary>
        private class TryExceptsDelegate : AstDelegate<PyTryExcepts, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public TryExceptsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyTryExcepts node, TContext ctx) { owner.VisitTryExcepts(node, ctx); }
            protected override void BeforeChildren(PyTryExcepts node, TContext ctx) { owner.BeforeChildrenTryExcepts(node, ctx); }
            protected override void AfterChildren(PyTryExcepts node, TContext ctx) { owner.AfterChildrenTryExcepts(node, ctx); }
            protected override void EnterNode(PyTryExcepts node, TContext ctx) { owner.EnterNodeTryExcepts(node, ctx); }
            protected override void ExitNode(PyTryExcepts node, TContext ctx) { owner.ExitNodeTryExcepts(node, ctx); }
        }
        /// <summary>
        /// Routes PyTryExceptStar hooks. This delegate and the PyTryExcepts one are bound to
        /// different node types, so neither can be handed the other's nodes.
        /// </summary>
        private class TryExceptStarDelegate : AstDelegate<PyTryExceptStar, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public TryExceptStarDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyTryExceptStar node, TContext ctx) { owner.VisitTryExceptStar(node, ctx); }
            protected override void BeforeChildren(PyTryExceptStar node, TContext ctx) { owner.BeforeChildrenTryExceptStar(node, ctx); }
            protected override void AfterChildren(PyTryExceptStar node, TContext ctx) { owner.AfterChildrenTryExceptStar(node, ctx); }
            protected override void EnterNode(PyTryExceptStar node, TContext ctx) { owner.EnterNodeTryExceptStar(node, ctx); }
            protected override void ExitNode(PyTryExceptStar node, TContext ctx) { owner.ExitNodeTryExceptStar(node, ctx); }
        }
        /// <summary>
        /// Sends PyTryFinally hooks to the TryFinally-suffixed methods. The calls are bound by name
        /// at compile time, so renaming any of those owner methods requires editing the matching
        /// override here.
        /// </summary>
        private class TryFinallyDelegate : AstDelegate<PyTryFinally, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public TryFinallyDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyTryFinally node, TContext ctx) { owner.VisitTryFinally(node, ctx); }
            protected override void BeforeChildren(PyTryFinally node, TContext ctx) { owner.BeforeChildrenTryFinally(node, ctx); }
            protected override void AfterChildren(PyTryFinally node, TContext ctx) { owner.AfterChildrenTryFinally(node, ctx); }
            protected override void EnterNode(PyTryFinally node, TContext ctx) { owner.EnterNodeTryFinally(node, ctx); }
            protected override void ExitNode(PyTryFinally node, TContext ctx) { owner.ExitNodeTryFinally(node, ctx); }
        }
        /// <summary>
        /// Forwards PyAsStarTarget hooks to the AsStarTarget-suffixed methods, without transforming
        /// either the node or the context.
        /// </summary>
        private class AsStarTargetDelegate : AstDelegate<PyAsStarTarget, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public AsStarTargetDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyAsStarTarget node, TContext ctx) { owner.VisitAsStarTarget(node, ctx); }
            protected override void BeforeChildren(PyAsStarTarget node, TContext ctx) { owner.BeforeChildrenAsStarTarget(node, ctx); }
            protected override void AfterChildren(PyAsStarTarget node, TContext ctx) { owner.AfterChildrenAsStarTarget(node, ctx); }
            protected override void EnterNode(PyAsStarTarget node, TContext ctx) { owner.EnterNodeAsStarTarget(node, ctx); }
            protected override void ExitNode(PyAsStarTarget node, TContext ctx) { owner.ExitNodeAsStarTarget(node, ctx); }
        }
        /// <summary>
        /// Routes PyWithComma hooks. Together with the PyWithItem and PyWithPar delegates that
        /// follow, each of these node types reaches its own set of five owner methods.
        /// </summary>
        private class WithCommaDelegate : AstDelegate<PyWithComma, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public WithCommaDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyWithComma node, TContext ctx) { owner.VisitWithComma(node, ctx); }
            protected override void BeforeChildren(PyWithComma node, TContext ctx) { owner.BeforeChildrenWithComma(node, ctx); }
            protected override void AfterChildren(PyWithComma node, TContext ctx) { owner.AfterChildrenWithComma(node, ctx); }
            protected override void EnterNode(PyWithComma node, TContext ctx) { owner.EnterNodeWithComma(node, ctx); }
            protected override void ExitNode(PyWithComma node, TContext ctx) { owner.ExitNodeWithComma(node, ctx); }
        }
        /// <summary>
        /// Forwards PyWithItem hooks to the WithItem-suffixed family, one call per hook.
        /// </summary>
        private class WithItemDelegate : AstDelegate<PyWithItem, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public WithItemDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyWithItem node, TContext ctx) { owner.VisitWithItem(node, ctx); }
            protected override void BeforeChildren(PyWithItem node, TContext ctx) { owner.BeforeChildrenWithItem(node, ctx); }
            protected override void AfterChildren(PyWithItem node, TContext ctx) { owner.AfterChildrenWithItem(node, ctx); }
            protected override void EnterNode(PyWithItem node, TContext ctx) { owner.EnterNodeWithItem(node, ctx); }
            protected override void ExitNode(PyWithItem node, TContext ctx) { owner.ExitNodeWithItem(node, ctx); }
        }
        /// <summary>
        /// Routes PyWithPar hooks to VisitWithPar, BeforeChildrenWithPar, AfterChildrenWithPar,
        /// EnterNodeWithPar and ExitNodeWithPar on the owner.
        /// </summary>
        private class WithParDelegate : AstDelegate<PyWithPar, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public WithParDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyWithPar node, TContext ctx) { owner.VisitWithPar(node, ctx); }
            protected override void BeforeChildren(PyWithPar node, TContext ctx) { owner.BeforeChildrenWithPar(node, ctx); }
            protected override void AfterChildren(PyWithPar node, TContext ctx) { owner.AfterChildrenWithPar(node, ctx); }
            protected override void EnterNode(PyWithPar node, TContext ctx) { owner.EnterNodeWithPar(node, ctx); }
            protected override void ExitNode(PyWithPar node, TContext ctx) { owner.ExitNodeWithPar(node, ctx); }
        }
        /// <summary>
        /// Sends PyAnnotation hooks to the Annotation-suffixed methods. The longer
        /// ParamNoDefStarAnnotation names further down belong to other node types and are never
        /// reached from here.
        /// </summary>
        private class AnnotationDelegate : AstDelegate<PyAnnotation, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public AnnotationDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyAnnotation node, TContext ctx) { owner.VisitAnnotation(node, ctx); }
            protected override void BeforeChildren(PyAnnotation node, TContext ctx) { owner.BeforeChildrenAnnotation(node, ctx); }
            protected override void AfterChildren(PyAnnotation node, TContext ctx) { owner.AfterChildrenAnnotation(node, ctx); }
            protected override void EnterNode(PyAnnotation node, TContext ctx) { owner.EnterNodeAnnotation(node, ctx); }
            protected override void ExitNode(PyAnnotation node, TContext ctx) { owner.ExitNodeAnnotation(node, ctx); }
        }
        /// <summary>
        /// Forwards PyDefault hooks to VisitDefault, BeforeChildrenDefault, AfterChildrenDefault,
        /// EnterNodeDefault and ExitNodeDefault on the owner.
        /// </summary>
        private class DefaultDelegate : AstDelegate<PyDefault, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public DefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyDefault node, TContext ctx) { owner.VisitDefault(node, ctx); }
            protected override void BeforeChildren(PyDefault node, TContext ctx) { owner.BeforeChildrenDefault(node, ctx); }
            protected override void AfterChildren(PyDefault node, TContext ctx) { owner.AfterChildrenDefault(node, ctx); }
            protected override void EnterNode(PyDefault node, TContext ctx) { owner.EnterNodeDefault(node, ctx); }
            protected override void ExitNode(PyDefault node, TContext ctx) { owner.ExitNodeDefault(node, ctx); }
        }
        /// <summary>
        /// Routes PyKwds hooks to the Kwds-suffixed owner methods, one call per hook.
        /// </summary>
        private class KwdsDelegate : AstDelegate<PyKwds, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public KwdsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyKwds node, TContext ctx) { owner.VisitKwds(node, ctx); }
            protected override void BeforeChildren(PyKwds node, TContext ctx) { owner.BeforeChildrenKwds(node, ctx); }
            protected override void AfterChildren(PyKwds node, TContext ctx) { owner.AfterChildrenKwds(node, ctx); }
            protected override void EnterNode(PyKwds node, TContext ctx) { owner.EnterNodeKwds(node, ctx); }
            protected override void ExitNode(PyKwds node, TContext ctx) { owner.ExitNodeKwds(node, ctx); }
        }
        /// <summary>
        /// Forwards PyParam hooks. Each Param-prefixed node type below has its own delegate, so a
        /// hook for one of them never reaches another's owner methods.
        /// </summary>
        private class ParamDelegate : AstDelegate<PyParam, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public ParamDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyParam node, TContext ctx) { owner.VisitParam(node, ctx); }
            protected override void BeforeChildren(PyParam node, TContext ctx) { owner.BeforeChildrenParam(node, ctx); }
            protected override void AfterChildren(PyParam node, TContext ctx) { owner.AfterChildrenParam(node, ctx); }
            /// <summary>
            /// EnterNodeParam is the only call made here. The base is not called, so whatever body
            /// AstDelegate gives EnterNode does not run for PyParam nodes.
            /// </summary>
            protected override void EnterNode(PyParam node, TContext ctx) { owner.EnterNodeParam(node, ctx); }
            protected override void ExitNode(PyParam node, TContext ctx) { owner.ExitNodeParam(node, ctx); }
        }
        /// <summary>
        /// Routes PyParamMaybeDefault hooks to the ParamMaybeDefault-suffixed methods, distinct
        /// from the Comma variant that follows.
        /// </summary>
        private class ParamMaybeDefaultDelegate : AstDelegate<PyParamMaybeDefault, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public ParamMaybeDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyParamMaybeDefault node, TContext ctx) { owner.VisitParamMaybeDefault(node, ctx); }
            protected override void BeforeChildren(PyParamMaybeDefault node, TContext ctx) { owner.BeforeChildrenParamMaybeDefault(node, ctx); }
            protected override void AfterChildren(PyParamMaybeDefault node, TContext ctx) { owner.AfterChildrenParamMaybeDefault(node, ctx); }
            protected override void EnterNode(PyParamMaybeDefault node, TContext ctx) { owner.EnterNodeParamMaybeDefault(node, ctx); }
            protected override void ExitNode(PyParamMaybeDefault node, TContext ctx) { owner.ExitNodeParamMaybeDefault(node, ctx); }
        }
        /// <summary>
        /// Sends PyParamMaybeDefaultComma hooks to owner methods carrying the full
        /// ParamMaybeDefaultComma suffix.
        /// </summary>
        private class ParamMaybeDefaultCommaDelegate : AstDelegate<PyParamMaybeDefaultComma, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public ParamMaybeDefaultCommaDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyParamMaybeDefaultComma node, TContext ctx) { owner.VisitParamMaybeDefaultComma(node, ctx); }
            protected override void BeforeChildren(PyParamMaybeDefaultComma node, TContext ctx) { owner.BeforeChildrenParamMaybeDefaultComma(node, ctx); }
            protected override void AfterChildren(PyParamMaybeDefaultComma node, TContext ctx) { owner.AfterChildrenParamMaybeDefaultComma(node, ctx); }
            protected override void EnterNode(PyParamMaybeDefaultComma node, TContext ctx) { owner.EnterNodeParamMaybeDefaultComma(node, ctx); }
            protected override void ExitNode(PyParamMaybeDefaultComma node, TContext ctx) { owner.ExitNodeParamMaybeDefaultComma(node, ctx); }
        }
        /// <summary>
        /// Forwards PyParamNoDefault hooks to the ParamNoDefault-suffixed family.
        /// </summary>
        private class ParamNoDefaultDelegate : AstDelegate<PyParamNoDefault, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public ParamNoDefaultDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyParamNoDefault node, TContext ctx) { owner.VisitParamNoDefault(node, ctx); }
            protected override void BeforeChildren(PyParamNoDefault node, TContext ctx) { owner.BeforeChildrenParamNoDefault(node, ctx); }
            protected override void AfterChildren(PyParamNoDefault node, TContext ctx) { owner.AfterChildrenParamNoDefault(node, ctx); }
            protected override void EnterNode(PyParamNoDefault node, TContext ctx) { owner.EnterNodeParamNoDefault(node, ctx); }
            protected override void ExitNode(PyParamNoDefault node, TContext ctx) { owner.ExitNodeParamNoDefault(node, ctx); }
        }
        /// <summary>
        /// Routes PyParamNoDefaultComma hooks to the ParamNoDefaultComma-suffixed methods.
        /// </summary>
        private class ParamNoDefaultCommaDelegate : AstDelegate<PyParamNoDefaultComma, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public ParamNoDefaultCommaDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyParamNoDefaultComma node, TContext ctx) { owner.VisitParamNoDefaultComma(node, ctx); }
            protected override void BeforeChildren(PyParamNoDefaultComma node, TContext ctx) { owner.BeforeChildrenParamNoDefaultComma(node, ctx); }
            protected override void AfterChildren(PyParamNoDefaultComma node, TContext ctx) { owner.AfterChildrenParamNoDefaultComma(node, ctx); }
            protected override void EnterNode(PyParamNoDefaultComma node, TContext ctx) { owner.EnterNodeParamNoDefaultComma(node, ctx); }
            protected override void ExitNode(PyParamNoDefaultComma node, TContext ctx) { owner.ExitNodeParamNoDefaultComma(node, ctx); }
        }
        /// <summary>
        /// Forwards PyParamNoDefStarAnnotation hooks to the ParamNoDefStarAnnotation-suffixed
        /// methods. Routing another node type needs a new nested class of this same shape and five
        /// correspondingly named owner methods.
        /// </summary>
        private class ParamNoDefStarAnnotationDelegate : AstDelegate<PyParamNoDefStarAnnotation, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public ParamNoDefStarAnnotationDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyParamNoDefStarAnnotation node, TContext ctx) { owner.VisitParamNoDefStarAnnotation(node, ctx); }
            protected override void BeforeChildren(PyParamNoDefStarAnnotation node, TContext ctx) { owner.BeforeChildrenParamNoDefStarAnnotation(node, ctx); }
            protected override void AfterChildren(PyParamNoDefStarAnnotation node, TContext ctx) { owner.AfterChildrenParamNoDefStarAnnotation(node, ctx); }
            protected override void EnterNode(PyParamNoDefStarAnnotation node, TContext ctx) { owner.EnterNodeParamNoDefStarAnnotation(node, ctx); }
            protected override void ExitNode(PyParamNoDefStarAnnotation node, TContext ctx) { owner.ExitNodeParamNoDefStarAnnotation(node, ctx); }
        }
        /// <summary>
        /// Routes PyParamNoDefStarAnnotationComma hooks to the owner. Its ExitNode, for example,
        /// calls owner.ExitNodeParamNoDefStarAnnotationComma(node, ctx) with both arguments
        /// unchanged.
        /// </summary>
        private class ParamNoDefStarAnnotationCommaDelegate : AstDelegate<PyParamNoDefStarAnnotationComma, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            public ParamNoDefStarAnnotationCommaDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyParamNoDefStarAnnotationComma node, TContext ctx) { owner.VisitParamNoDefStarAnnotationComma(node, ctx); }
            protected override void BeforeChildren(PyParamNoDefStarAnnotationComma node, TContext ctx) { owner.BeforeChildrenParamNoDefStarAnnotationComma(node, ctx); }
            protected override void AfterChildren(PyParamNoDefStarAnnotationComma node, TContext ctx) { owner.AfterChildrenParamNoDefStarAnnotationComma(node, ctx); }
            protected override void EnterNode(PyParamNoDefStarAnnotationComma node, TContext ctx) { owner.EnterNodeParamNoDefStarAnnotationComma(node, ctx); }
            protected override void ExitNode(PyParamNoDefStarAnnotationComma node, TContext ctx) { owner.ExitNodeParamNoDefStarAnnotationComma(node, ctx); }
        }
    }
}
