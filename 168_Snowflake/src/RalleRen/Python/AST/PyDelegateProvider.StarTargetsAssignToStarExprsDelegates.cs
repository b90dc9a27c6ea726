/*
 * Routes visitor callbacks for many Python AST node types to one provider. Each nested class
 * derives from AstDelegate for a single node type and forwards its hooks, with the node and
 * context unchanged, to a method on the enclosing PyDelegateProvider named after the hook and the
 * node type. Most delegates take the provider and a VisitorRequest, pass the request to the base
 * class and keep the provider in a readonly field, so each stays tied to one provider for its
 * whole life. The delegates hold no other state, so anything a traversal gathers must live in the
 * TContext value or in the provider. AstDelegate and the VisitorRequest decide which hooks fire,
 * in what order and for which nodes.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST
{
    public abstract partial class PyDelegateProvider<TContext>
        : DelegateProviderBase<TContext>
    {
        private partial class StarTargetsAssignDelegate : AstDelegate<PyStarTargetsAssign, TContext>
        {
            /// <summary>
            /// Sends the exit hook for a PyStarTargetsAssign node to the provider's
            /// ExitNodeStarTargetsAssign, passing the node and context through as received.
            /// </summary>
            protected override void ExitNode(PyStarTargetsAssign node, TContext ctx)
            {
                // Because the call goes through the owning provider, a subclass of
                // PyDelegateProvider that supplies ExitNodeStarTargetsAssign decides what this
                // hook does; the delegate itself adds nothing.
                owner.ExitNodeStarTargetsAssign(node, ctx);
            }
        }

        /// <summary>
        /// Binds the PyAsName node type to the provider. Being a private nested class of a generic
        /// type, it shares the provider's TContext, so the context type the framework passes in is
        /// the same one the provider's AsName methods accept.
        /// </summary>
        private class AsNameDelegate : AstDelegate<PyAsName, TContext>
        {
            /// <summary>
            /// Assigned once in the constructor and never changed afterwards. Every hook below
            /// dereferences it, so it must be non-null before the first PyAsName node is handled;
            /// the constructor does not check this.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is handed to AstDelegate's constructor, which runs before this body
            /// stores the owner, so nothing the base constructor does can reach the owner through
            /// this field.
            /// </summary>
            public AsNameDelegate(
                PyDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards to VisitAsName with the same node and context, so any result or side
            /// effect comes entirely from the provider method.
            /// </summary>
            protected override void Visit(PyAsName node, TContext ctx)
            {
                owner.VisitAsName(node, ctx);
            }

            /// <summary>
            /// BeforeChildren and AfterChildren are forwarded separately, so the provider can pair
            /// setup and teardown work around a PyAsName node's children without this class keeping
            /// any state between the two calls.
            /// </summary>
            protected override void BeforeChildren(PyAsName node, TContext ctx)
            {
                owner.BeforeChildrenAsName(node, ctx);
            }

            protected override void AfterChildren(PyAsName node, TContext ctx)
            {
                owner.AfterChildrenAsName(node, ctx);
            }

            /// <summary>
            /// EnterNode goes to EnterNodeAsName; the node is not copied or wrapped, so changes the
            /// provider makes to it are seen by later hooks.
            /// </summary>
            protected override void EnterNode(PyAsName node, TContext ctx)
            {
                owner.EnterNodeAsName(node, ctx);
            }

            /// <summary>
            /// The exit hook is the last of the five overrides here; an exception from
            /// ExitNodeAsName is not caught and passes straight back to the visitor.
            /// </summary>
            protected override void ExitNode(PyAsName node, TContext ctx)
            {
                owner.ExitNodeAsName(node, ctx);
            }
        }

        /// <summary>
        /// Dispatches the five hooks for PyExcept nodes to the provider. Its structure matches the
        /// other delegates in this class: one readonly owner, a constructor that forwards the
        /// request, and one-line overrides.
        /// </summary>
        private class ExceptDelegate : AstDelegate<PyExcept, TContext>
        {
            /// <summary>
            /// Holds the provider whose Except methods receive every hook; since it is readonly,
            /// one ExceptDelegate cannot be moved to a different provider after construction.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// The VisitorRequest is not kept here; it is only passed to the base constructor, so
            /// any later use of it is up to AstDelegate.
            /// </summary>
            public ExceptDelegate(
                PyDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitExcept; the node and the context arrive at the provider exactly as
            /// the framework supplied them.
            /// </summary>
            protected override void Visit(PyExcept node, TContext ctx)
            {
                owner.VisitExcept(node, ctx);
            }

            /// <summary>
            /// Hands the pre-children hook to BeforeChildrenExcept, leaving any bookkeeping around
            /// the node's children to the provider or the context.
            /// </summary>
            protected override void BeforeChildren(PyExcept node, TContext ctx)
            {
                owner.BeforeChildrenExcept(node, ctx);
            }

            protected override void AfterChildren(PyExcept node, TContext ctx)
            {
                owner.AfterChildrenExcept(node, ctx);
            }

            /// <summary>
            /// Enter and exit are forwarded as two separate calls, EnterNodeExcept and
            /// ExitNodeExcept, so a provider can react to either one independently.
            /// </summary>
            protected override void EnterNode(PyExcept node, TContext ctx)
            {
                owner.EnterNodeExcept(node, ctx);
            }

            protected override void ExitNode(PyExcept node, TContext ctx)
            {
                owner.ExitNodeExcept(node, ctx);
            }
        }

        /// <summary>
        /// Adapts the PyExcepts node type, which is separate from PyExcept, so the two receive
        /// different provider methods: hooks on a PyExcepts node call the Excepts methods, never
        /// the Except ones.
        /// </summary>
        private class ExceptsDelegate : AstDelegate<PyExcepts, TContext>
        {
            /// <summary>
            /// Same ownership rule as the other delegates: set once, never null-checked, and read
            /// by every override.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// The constructor takes the owner and request on one line but does the same work as
            /// the multi-line constructors elsewhere in this class.
            /// </summary>
            public ExceptsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// VisitExcepts receives the node typed as PyExcepts, so the provider needs no cast to
            /// reach its members.
            /// </summary>
            protected override void Visit(PyExcepts node, TContext ctx)
            {
                owner.VisitExcepts(node, ctx);
            }

            protected override void BeforeChildren(PyExcepts node, TContext ctx)
            {
                owner.BeforeChildrenExcepts(node, ctx);
            }

            /// <summary>
            /// AfterChildrenExcepts is called with the same context object that
            /// BeforeChildrenExcepts received, unless the framework substitutes another, so state
            /// stored in the context can carry between the two.
            /// </summary>
            protected override void AfterChildren(PyExcepts node, TContext ctx)
            {
                owner.AfterChildrenExcepts(node, ctx);
            }

            protected override void EnterNode(PyExcepts node, TContext ctx)
            {
                owner.EnterNodeExcepts(node, ctx);
            }

            protected override void ExitNode(PyExcepts node, TContext ctx)
            {
                owner.ExitNodeExcepts(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for PyExceptStarBlock nodes; the target method names add the hook prefix
        /// to ExceptStarBlock, for example VisitExceptStarBlock and ExitNodeExceptStarBlock.
        /// </summary>
        private class ExceptStarBlockDelegate : AstDelegate<PyExceptStarBlock, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public ExceptStarBlockDelegate(
                PyDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                // Storing the owner is the constructor's only step besides the base call, so
                // constructing a delegate has no side effects on the provider.
                this.owner = owner;
            }

            /// <summary>
            /// The provider method sees the concrete PyExceptStarBlock instance, so overrides in a
            /// derived provider can read its fields directly.
            /// </summary>
            protected override void Visit(PyExceptStarBlock node, TContext ctx)
            {
                owner.VisitExceptStarBlock(node, ctx);
            }

            protected override void BeforeChildren(PyExceptStarBlock node, TContext ctx)
            {
                owner.BeforeChildrenExceptStarBlock(node, ctx);
            }

            protected override void AfterChildren(PyExceptStarBlock node, TContext ctx)
            {
                owner.AfterChildrenExceptStarBlock(node, ctx);
            }

            /// <summary>
            /// As with every EnterNode override here, no check or filtering happens before the
            /// call; whether the hook runs at all is decided by the base class.
            /// </summary>
            protected override void EnterNode(PyExceptStarBlock node, TContext ctx)
            {
                owner.EnterNodeExceptStarBlock(node, ctx);
            }

            protected override void ExitNode(PyExceptStarBlock node, TContext ctx)
            {
                owner.ExitNodeExceptStarBlock(node, ctx);
            }
        }

        /// <summary>
        /// Connects PyExprAsName nodes to the provider's ExprAsName methods. It is a separate class
        /// from AsNameDelegate, so the two node types never share a handler by accident.
        /// </summary>
        private class ExprAsNameDelegate : AstDelegate<PyExprAsName, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Takes the provider that will answer for every PyExprAsName node this delegate sees
            /// and the request that configures the base AstDelegate.
            /// </summary>
            public ExprAsNameDelegate(
                PyDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards without inspecting the node; a null node, if the framework ever passed one,
            /// would reach VisitExprAsName unchanged.
            /// </summary>
            protected override void Visit(PyExprAsName node, TContext ctx)
            {
                owner.VisitExprAsName(node, ctx);
            }

            protected override void BeforeChildren(PyExprAsName node, TContext ctx)
            {
                owner.BeforeChildrenExprAsName(node, ctx);
            }

            /// <summary>
            /// The after-children hook maps one to one onto AfterChildrenExprAsName; nothing is
            /// computed here between the two calls.
            /// </summary>
            protected override void AfterChildren(PyExprAsName node, TContext ctx)
            {
                owner.AfterChildrenExprAsName(node, ctx);
            }

            protected override void EnterNode(PyExprAsName node, TContext ctx)
            {
                owner.EnterNodeExprAsName(node, ctx);
            }

            protected override void ExitNode(PyExprAsName node, TContext ctx)
            {
                owner.ExitNodeExprAsName(node, ctx);
            }
        }

        /// <summary>
        /// Handles PyDotOrEllipsis nodes by the same one-to-one forwarding; each of the five hooks
        /// calls exactly one provider method and returns nothing.
        /// </summary>
        private class DotOrEllipsisDelegate : AstDelegate<PyDotOrEllipsis, TContext>
        {
            /// <summary>
            /// Readonly reference back to the enclosing provider; the delegate is a private nested
            /// class, so only code inside PyDelegateProvider can create it.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            public DotOrEllipsisDelegate(
                PyDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards to VisitDotOrEllipsis, so how this node is treated depends entirely
            /// on the provider's implementation of that method.
            /// </summary>
            protected override void Visit(PyDotOrEllipsis node, TContext ctx)
            {
                owner.VisitDotOrEllipsis(node, ctx);
            }

            protected override void BeforeChildren(PyDotOrEllipsis node, TContext ctx)
            {
                owner.BeforeChildrenDotOrEllipsis(node, ctx);
            }

            protected override void AfterChildren(PyDotOrEllipsis node, TContext ctx)
            {
                owner.AfterChildrenDotOrEllipsis(node, ctx);
            }

            /// <summary>
            /// EnterNodeDotOrEllipsis gets the node before anything else in this delegate touches
            /// it; the delegate keeps no copy for later hooks.
            /// </summary>
            protected override void EnterNode(PyDotOrEllipsis node, TContext ctx)
            {
                owner.EnterNodeDotOrEllipsis(node, ctx);
            }

            protected override void ExitNode(PyDotOrEllipsis node, TContext ctx)
            {
                owner.ExitNodeDotOrEllipsis(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for PyDottedAsName nodes; its hooks go to the provider methods whose names end
        /// in DottedAsName, distinct from the DottedName set handled by the next class.
        /// </summary>
        private class DottedAsNameDelegate : AstDelegate<PyDottedAsName, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner is stored after the base constructor has run, following the same order as
            /// every other constructor in this class.
            /// </summary>
            public DottedAsNameDelegate(
                PyDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyDottedAsName node, TContext ctx)
            {
                owner.VisitDottedAsName(node, ctx);
            }

            /// <summary>
            /// BeforeChildrenDottedAsName and AfterChildrenDottedAsName bracket the node's children
            /// if the base class calls them around child traversal.
            /// </summary>
            protected override void BeforeChildren(PyDottedAsName node, TContext ctx)
            {
                owner.BeforeChildrenDottedAsName(node, ctx);
            }

            protected override void AfterChildren(PyDottedAsName node, TContext ctx)
            {
                owner.AfterChildrenDottedAsName(node, ctx);
            }

            protected override void EnterNode(PyDottedAsName node, TContext ctx)
            {
                owner.EnterNodeDottedAsName(node, ctx);
            }

            protected override void ExitNode(PyDottedAsName node, TContext ctx)
            {
                owner.ExitNodeDottedAsName(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for PyDottedName nodes. Keeping one delegate per node type lets the
        /// framework pick the handler by static node type instead of a runtime type switch in the
        /// provider.
        /// </summary>
        private class DottedNameDelegate : AstDelegate<PyDottedName, TContext>
        {
            /// <summary>
            /// The only field; the delegate is otherwise stateless, so one instance can be reused
            /// across many PyDottedName nodes as long as the owner stays valid.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Single-line constructor, behaving like the others: base(request) first, then the
            /// owner is saved.
            /// </summary>
            public DottedNameDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node is typed as PyDottedName here and reaches VisitDottedName with that static
            /// type.
            /// </summary>
            protected override void Visit(PyDottedName node, TContext ctx)
            {
                owner.VisitDottedName(node, ctx);
            }

            protected override void BeforeChildren(PyDottedName node, TContext ctx)
            {
                owner.BeforeChildrenDottedName(node, ctx);
            }

            protected override void AfterChildren(PyDottedName node, TContext ctx)
            {
                owner.AfterChildrenDottedName(node, ctx);
            }

            /// <summary>
            /// A provider override of EnterNodeDottedName runs for every PyDottedName node routed
            /// to this delegate.
            /// </summary>
            protected override void EnterNode(PyDottedName node, TContext ctx)
            {
                owner.EnterNodeDottedName(node, ctx);
            }

            protected override void ExitNode(PyDottedName node, TContext ctx)
            {
                owner.ExitNodeDottedName(node, ctx);
            }
        }

        /// <summary>
        /// Adapts PyImportFromAsName, the first of several import-related delegates; each import
        /// node type has its own class and its own set of five provider methods.
        /// </summary>
        private class ImportFromAsNameDelegate : AstDelegate<PyImportFromAsName, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public ImportFromAsNameDelegate(
                PyDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                // After this assignment the delegate is fully initialised; no hook depends on any
                // other setup step.
                this.owner = owner;
            }

            /// <summary>
            /// VisitImportFromAsName receives the single node, not its parent list; list-level
            /// nodes have their own delegates below.
            /// </summary>
            protected override void Visit(PyImportFromAsName node, TContext ctx)
            {
                owner.VisitImportFromAsName(node, ctx);
            }

            protected override void BeforeChildren(PyImportFromAsName node, TContext ctx)
            {
                owner.BeforeChildrenImportFromAsName(node, ctx);
            }

            /// <summary>
            /// AfterChildrenImportFromAsName runs with the node whose children were just handled,
            /// if the framework calls it after them.
            /// </summary>
            protected override void AfterChildren(PyImportFromAsName node, TContext ctx)
            {
                owner.AfterChildrenImportFromAsName(node, ctx);
            }

            protected override void EnterNode(PyImportFromAsName node, TContext ctx)
            {
                owner.EnterNodeImportFromAsName(node, ctx);
            }

            protected override void ExitNode(PyImportFromAsName node, TContext ctx)
            {
                owner.ExitNodeImportFromAsName(node, ctx);
            }
        }

        /// <summary>
        /// Forwards for PyImportFromAsNames, a separate node type from the singular
        /// PyImportFromAsName; the plural name selects the ImportFromAsNames methods on the
        /// provider.
        /// </summary>
        private class ImportFromAsNamesDelegate : AstDelegate<PyImportFromAsNames, TContext>
        {
            /// <summary>
            /// Shared by all five overrides; the delegate never replaces it, so all hooks for a
            /// node reach the same provider.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            public ImportFromAsNamesDelegate(
                PyDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the node straight to VisitImportFromAsNames without iterating its elements;
            /// any per-element work belongs to the element's own delegate.
            /// </summary>
            protected override void Visit(PyImportFromAsNames node, TContext ctx)
            {
                owner.VisitImportFromAsNames(node, ctx);
            }

            protected override void BeforeChildren(PyImportFromAsNames node, TContext ctx)
            {
                owner.BeforeChildrenImportFromAsNames(node, ctx);
            }

            protected override void AfterChildren(PyImportFromAsNames node, TContext ctx)
            {
                owner.AfterChildrenImportFromAsNames(node, ctx);
            }

            /// <summary>
            /// The enter call is forwarded as is; no ordering with the children is enforced by this
            /// class.
            /// </summary>
            protected override void EnterNode(PyImportFromAsNames node, TContext ctx)
            {
                owner.EnterNodeImportFromAsNames(node, ctx);
            }

            protected override void ExitNode(PyImportFromAsNames node, TContext ctx)
            {
                owner.ExitNodeImportFromAsNames(node, ctx);
            }
        }

        /// <summary>
        /// Binds PyImportFromAsNameSeq to the ImportFromAsNameSeq provider methods. The Seq suffix
        /// is part of both the node type and the method names, so renaming one side means renaming
        /// the five methods too.
        /// </summary>
        private class ImportFromAsNameSeqDelegate : AstDelegate<PyImportFromAsNameSeq, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public ImportFromAsNameSeqDelegate(
                PyDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                // The constructor's whole job is recording the owner after the base class has
                // taken the request.
                this.owner = owner;
            }

            protected override void Visit(PyImportFromAsNameSeq node, TContext ctx)
            {
                owner.VisitImportFromAsNameSeq(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook to BeforeChildrenImportFromAsNameSeq with the
            /// context unchanged.
            /// </summary>
            protected override void BeforeChildren(PyImportFromAsNameSeq node, TContext ctx)
            {
                owner.BeforeChildrenImportFromAsNameSeq(node, ctx);
            }

            protected override void AfterChildren(PyImportFromAsNameSeq node, TContext ctx)
            {
                owner.AfterChildrenImportFromAsNameSeq(node, ctx);
            }

            protected override void EnterNode(PyImportFromAsNameSeq node, TContext ctx)
            {
                owner.EnterNodeImportFromAsNameSeq(node, ctx);
            }

            /// <summary>
            /// ExitNodeImportFromAsNameSeq is the last forwarded call for a node of this type in
            /// this delegate.
            /// </summary>
            protected override void ExitNode(PyImportFromAsNameSeq node, TContext ctx)
            {
                owner.ExitNodeImportFromAsNameSeq(node, ctx);
            }
        }

        /// <summary>
        /// Forwards for PyImportFromAsNamesPSeq; the PSeq suffix is kept verbatim in every target
        /// method name, such as VisitImportFromAsNamesPSeq.
        /// </summary>
        private class ImportFromAsNamesPSeqDelegate : AstDelegate<PyImportFromAsNamesPSeq, TContext>
        {
            /// <summary>
            /// Readonly owner; like every other owner field here it is private to the delegate, so
            /// the provider does not expose which delegates point at it.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            public ImportFromAsNamesPSeqDelegate(
                PyDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calls VisitImportFromAsNamesPSeq with the node typed as PyImportFromAsNamesPSeq.
            /// </summary>
            protected override void Visit(PyImportFromAsNamesPSeq node, TContext ctx)
            {
                owner.VisitImportFromAsNamesPSeq(node, ctx);
            }

            protected override void BeforeChildren(PyImportFromAsNamesPSeq node, TContext ctx)
            {
                owner.BeforeChildrenImportFromAsNamesPSeq(node, ctx);
            }

            /// <summary>
            /// AfterChildrenImportFromAsNamesPSeq receives the same ctx the other hooks do, so
            /// context state is the shared channel between them.
            /// </summary>
            protected override void AfterChildren(PyImportFromAsNamesPSeq node, TContext ctx)
            {
                owner.AfterChildrenImportFromAsNamesPSeq(node, ctx);
            }

            protected override void EnterNode(PyImportFromAsNamesPSeq node, TContext ctx)
            {
                owner.EnterNodeImportFromAsNamesPSeq(node, ctx);
            }

            protected override void ExitNode(PyImportFromAsNamesPSeq node, TContext ctx)
            {
                owner.ExitNodeImportFromAsNamesPSeq(node, ctx);
            }
        }

        /// <summary>
        /// Handles PyImportFromAsStar nodes, a node type apart from the name-list delegates above,
        /// so its hooks reach only the ImportFromAsStar methods.
        /// </summary>
        private class ImportFromAsStarDelegate : AstDelegate<PyImportFromAsStar, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public ImportFromAsStarDelegate(
                PyDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                // Saves the provider; a delegate built for one provider keeps calling that
                // provider for its whole lifetime.
                this.owner = owner;
            }

            /// <summary>
            /// VisitImportFromAsStar decides what to do with the node; the delegate does no
            /// filtering of its own.
            /// </summary>
            protected override void Visit(PyImportFromAsStar node, TContext ctx)
            {
                owner.VisitImportFromAsStar(node, ctx);
            }

            protected override void BeforeChildren(PyImportFromAsStar node, TContext ctx)
            {
                owner.BeforeChildrenImportFromAsStar(node, ctx);
            }

            protected override void AfterChildren(PyImportFromAsStar node, TContext ctx)
            {
                owner.AfterChildrenImportFromAsStar(node, ctx);
            }

            /// <summary>
            /// The enter hook is forwarded with no extra argument; anything the provider needs
            /// beyond the node must come from ctx.
            /// </summary>
            protected override void EnterNode(PyImportFromAsStar node, TContext ctx)
            {
                owner.EnterNodeImportFromAsStar(node, ctx);
            }

            protected override void ExitNode(PyImportFromAsStar node, TContext ctx)
            {
                owner.ExitNodeImportFromAsStar(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for PyImportFromDot nodes, forwarding to the ImportFromDot methods; a separate
        /// class below handles PyImportFromDotName.
        /// </summary>
        private class ImportFromDotDelegate : AstDelegate<PyImportFromDot, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public ImportFromDotDelegate(
                PyDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                // The owner assignment follows base(request), matching the construction order of
                // every other delegate in this class.
                this.owner = owner;
            }

            /// <summary>
            /// Forwards VisitImportFromDot with the node and context exactly as received.
            /// </summary>
            protected override void Visit(PyImportFromDot node, TContext ctx)
            {
                owner.VisitImportFromDot(node, ctx);
            }

            protected override void BeforeChildren(PyImportFromDot node, TContext ctx)
            {
                owner.BeforeChildrenImportFromDot(node, ctx);
            }

            protected override void AfterChildren(PyImportFromDot node, TContext ctx)
            {
                owner.AfterChildrenImportFromDot(node, ctx);
            }

            /// <summary>
            /// EnterNodeImportFromDot runs for each PyImportFromDot node the base class routes
            /// here.
            /// </summary>
            protected override void EnterNode(PyImportFromDot node, TContext ctx)
            {
                owner.EnterNodeImportFromDot(node, ctx);
            }

            protected override void ExitNode(PyImportFromDot node, TContext ctx)
            {
                owner.ExitNodeImportFromDot(node, ctx);
            }
        }

        /// <summary>
        /// Routes PyImportFromDotName hooks to the provider; the one-to-one naming makes the target
        /// method for any hook predictable from the node type.
        /// </summary>
        private class ImportFromDotNameDelegate : AstDelegate<PyImportFromDotName, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public ImportFromDotNameDelegate(
                PyDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                // Keeps the provider reference used by all five forwarding methods below.
                this.owner = owner;
            }

            protected override void Visit(PyImportFromDotName node, TContext ctx)
            {
                owner.VisitImportFromDotName(node, ctx);
            }

            /// <summary>
            /// BeforeChildrenImportFromDotName is called with no extra bookkeeping; this delegate
            /// does not track nesting or depth.
            /// </summary>
            protected override void BeforeChildren(PyImportFromDotName node, TContext ctx)
            {
                owner.BeforeChildrenImportFromDotName(node, ctx);
            }

            protected override void AfterChildren(PyImportFromDotName node, TContext ctx)
            {
                owner.AfterChildrenImportFromDotName(node, ctx);
            }

            protected override void EnterNode(PyImportFromDotName node, TContext ctx)
            {
                owner.EnterNodeImportFromDotName(node, ctx);
            }

            /// <summary>
            /// The exit hook hands the node to ExitNodeImportFromDotName and returns; exceptions
            /// are not caught here.
            /// </summary>
            protected override void ExitNode(PyImportFromDotName node, TContext ctx)
            {
                owner.ExitNodeImportFromDotName(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for PyImportName nodes, the last of the import-related delegates in this
        /// class.
        /// </summary>
        private class ImportNameDelegate : AstDelegate<PyImportName, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Compact constructor with the same two steps as the longer ones: base call, then
            /// owner assignment.
            /// </summary>
            public ImportNameDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// VisitImportName gets the node typed as PyImportName, so the provider can read it
            /// without a cast.
            /// </summary>
            protected override void Visit(PyImportName node, TContext ctx)
            {
                owner.VisitImportName(node, ctx);
            }

            protected override void BeforeChildren(PyImportName node, TContext ctx)
            {
                owner.BeforeChildrenImportName(node, ctx);
            }

            /// <summary>
            /// AfterChildrenImportName is reached only through this delegate for nodes of this
            /// type.
            /// </summary>
            protected override void AfterChildren(PyImportName node, TContext ctx)
            {
                owner.AfterChildrenImportName(node, ctx);
            }

            protected override void EnterNode(PyImportName node, TContext ctx)
            {
                owner.EnterNodeImportName(node, ctx);
            }

            protected override void ExitNode(PyImportName node, TContext ctx)
            {
                owner.ExitNodeImportName(node, ctx);
            }
        }

        /// <summary>
        /// Binds PyAssertStat nodes to the provider's AssertStat methods; each hook becomes one
        /// direct call.
        /// </summary>
        private class AssertStatDelegate : AstDelegate<PyAssertStat, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public AssertStatDelegate(
                PyDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                // Stored so that the hooks can reach the provider; the delegate has no other way
                // back to it.
                this.owner = owner;
            }

            /// <summary>
            /// Visiting an assert statement node runs VisitAssertStat with the unchanged node and
            /// context.
            /// </summary>
            protected override void Visit(PyAssertStat node, TContext ctx)
            {
                owner.VisitAssertStat(node, ctx);
            }

            protected override void BeforeChildren(PyAssertStat node, TContext ctx)
            {
                owner.BeforeChildrenAssertStat(node, ctx);
            }

            protected override void AfterChildren(PyAssertStat node, TContext ctx)
            {
                owner.AfterChildrenAssertStat(node, ctx);
            }

            /// <summary>
            /// No condition guards the forwarded enter call; the base class alone decides whether
            /// it happens.
            /// </summary>
            protected override void EnterNode(PyAssertStat node, TContext ctx)
            {
                owner.EnterNodeAssertStat(node, ctx);
            }

            protected override void ExitNode(PyAssertStat node, TContext ctx)
            {
                owner.ExitNodeAssertStat(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for PyBreak nodes; even for a node type that may carry no children, all five
        /// hooks are forwarded, so BeforeChildrenBreak and AfterChildrenBreak still exist on the
        /// provider.
        /// </summary>
        private class BreakDelegate : AstDelegate<PyBreak, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public BreakDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// VisitBreak receives the node; any translation or check for it happens in the
            /// provider.
            /// </summary>
            protected override void Visit(PyBreak node, TContext ctx)
            {
                owner.VisitBreak(node, ctx);
            }

            protected override void BeforeChildren(PyBreak node, TContext ctx)
            {
                owner.BeforeChildrenBreak(node, ctx);
            }

            protected override void AfterChildren(PyBreak node, TContext ctx)
            {
                owner.AfterChildrenBreak(node, ctx);
            }

            protected override void EnterNode(PyBreak node, TContext ctx)
            {
                owner.EnterNodeBreak(node, ctx);
            }

            protected override void ExitNode(PyBreak node, TContext ctx)
            {
                owner.ExitNodeBreak(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for PyCommentStat nodes to the CommentStat methods, so comment statement
        /// nodes pass through the same dispatch path as executable statements.
        /// </summary>
        private class CommentStatDelegate : AstDelegate<PyCommentStat, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public CommentStatDelegate(
                PyDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calls VisitCommentStat; the delegate does not read or alter the node's content.
            /// </summary>
            protected override void Visit(PyCommentStat node, TContext ctx)
            {
                owner.VisitCommentStat(node, ctx);
            }

            protected override void BeforeChildren(PyCommentStat node, TContext ctx)
            {
                owner.BeforeChildrenCommentStat(node, ctx);
            }

            protected override void AfterChildren(PyCommentStat node, TContext ctx)
            {
                owner.AfterChildrenCommentStat(node, ctx);
            }

            protected override void EnterNode(PyCommentStat node, TContext ctx)
            {
                owner.EnterNodeCommentStat(node, ctx);
            }

            protected override void ExitNode(PyCommentStat node, TContext ctx)
            {
                owner.ExitNodeCommentStat(node, ctx);
            }
        }

        /// <summary>
        /// Handles PyContinue nodes with the same five-hook forwarding used by BreakDelegate above.
        /// </summary>
        private class ContinueDelegate : AstDelegate<PyContinue, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public ContinueDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// VisitContinue is the provider method that gets the node on a visit.
            /// </summary>
            protected override void Visit(PyContinue node, TContext ctx)
            {
                owner.VisitContinue(node, ctx);
            }

            protected override void BeforeChildren(PyContinue node, TContext ctx)
            {
                owner.BeforeChildrenContinue(node, ctx);
            }

            protected override void AfterChildren(PyContinue node, TContext ctx)
            {
                owner.AfterChildrenContinue(node, ctx);
            }

            protected override void EnterNode(PyContinue node, TContext ctx)
            {
                owner.EnterNodeContinue(node, ctx);
            }

            protected override void ExitNode(PyContinue node, TContext ctx)
            {
                owner.ExitNodeContinue(node, ctx);
            }
        }

        /// <summary>
        /// Routes PyDelStat nodes to the DelStat methods on the provider.
        /// </summary>
        private class DelStatDelegate : AstDelegate<PyDelStat, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public DelStatDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyDelStat node, TContext ctx)
            {
                owner.VisitDelStat(node, ctx);
            }

            /// <summary>
            /// BeforeChildrenDelStat is forwarded without inspecting which children the node has or
            /// how many.
            /// </summary>
            protected override void BeforeChildren(PyDelStat node, TContext ctx)
            {
                owner.BeforeChildrenDelStat(node, ctx);
            }

            protected override void AfterChildren(PyDelStat node, TContext ctx)
            {
                owner.AfterChildrenDelStat(node, ctx);
            }

            protected override void EnterNode(PyDelStat node, TContext ctx)
            {
                owner.EnterNodeDelStat(node, ctx);
            }

            protected override void ExitNode(PyDelStat node, TContext ctx)
            {
                owner.ExitNodeDelStat(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for PyEmptyStat nodes; all five hooks reach the provider regardless of
        /// what the node holds.
        /// </summary>
        private class EmptyStatDelegate : AstDelegate<PyEmptyStat, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public EmptyStatDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyEmptyStat node, TContext ctx)
            {
                owner.VisitEmptyStat(node, ctx);
            }

            protected override void BeforeChildren(PyEmptyStat node, TContext ctx)
            {
                owner.BeforeChildrenEmptyStat(node, ctx);
            }

            protected override void AfterChildren(PyEmptyStat node, TContext ctx)
            {
                owner.AfterChildrenEmptyStat(node, ctx);
            }

            /// <summary>
            /// EnterNodeEmptyStat runs with the node and context passed through as is.
            /// </summary>
            protected override void EnterNode(PyEmptyStat node, TContext ctx)
            {
                owner.EnterNodeEmptyStat(node, ctx);
            }

            protected override void ExitNode(PyEmptyStat node, TContext ctx)
            {
                owner.ExitNodeEmptyStat(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for PyGlobalStat nodes; the individual names inside have their own node type
        /// handled by the next class.
        /// </summary>
        private class GlobalStatDelegate : AstDelegate<PyGlobalStat, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public GlobalStatDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// VisitGlobalStat receives the statement node as a whole; per-name handling is routed
            /// through GlobalStatNameDelegate.
            /// </summary>
            protected override void Visit(PyGlobalStat node, TContext ctx)
            {
                owner.VisitGlobalStat(node, ctx);
            }

            protected override void BeforeChildren(PyGlobalStat node, TContext ctx)
            {
                owner.BeforeChildrenGlobalStat(node, ctx);
            }

            protected override void AfterChildren(PyGlobalStat node, TContext ctx)
            {
                owner.AfterChildrenGlobalStat(node, ctx);
            }

            protected override void EnterNode(PyGlobalStat node, TContext ctx)
            {
                owner.EnterNodeGlobalStat(node, ctx);
            }

            protected override void ExitNode(PyGlobalStat node, TContext ctx)
            {
                owner.ExitNodeGlobalStat(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for PyGlobalStatName nodes to the GlobalStatName methods, separate from
        /// the statement-level GlobalStat methods.
        /// </summary>
        private class GlobalStatNameDelegate : AstDelegate<PyGlobalStatName, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public GlobalStatNameDelegate(
                PyDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyGlobalStatName node, TContext ctx)
            {
                owner.VisitGlobalStatName(node, ctx);
            }

            protected override void BeforeChildren(PyGlobalStatName node, TContext ctx)
            {
                owner.BeforeChildrenGlobalStatName(node, ctx);
            }

            /// <summary>
            /// AfterChildrenGlobalStatName gets the same node instance the earlier hooks received.
            /// </summary>
            protected override void AfterChildren(PyGlobalStatName node, TContext ctx)
            {
                owner.AfterChildrenGlobalStatName(node, ctx);
            }

            protected override void EnterNode(PyGlobalStatName node, TContext ctx)
            {
                owner.EnterNodeGlobalStatName(node, ctx);
            }

            protected override void ExitNode(PyGlobalStatName node, TContext ctx)
            {
                owner.ExitNodeGlobalStatName(node, ctx);
            }
        }

        /// <summary>
        /// Connects PyMigrationNote nodes to the provider's MigrationNote methods, so these nodes
        /// can be intercepted like any syntax node.
        /// </summary>
        private class MigrationNoteDelegate : AstDelegate<PyMigrationNote, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public MigrationNoteDelegate(
                PyDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// VisitMigrationNote receives the node unchanged; this delegate neither creates nor
            /// removes notes.
            /// </summary>
            protected override void Visit(PyMigrationNote node, TContext ctx)
            {
                owner.VisitMigrationNote(node, ctx);
            }

            protected override void BeforeChildren(PyMigrationNote node, TContext ctx)
            {
                owner.BeforeChildrenMigrationNote(node, ctx);
            }

            protected override void AfterChildren(PyMigrationNote node, TContext ctx)
            {
                owner.AfterChildrenMigrationNote(node, ctx);
            }

            protected override void EnterNode(PyMigrationNote node, TContext ctx)
            {
                owner.EnterNodeMigrationNote(node, ctx);
            }

            /// <summary>
            /// ExitNodeMigrationNote is the final forwarded hook for a note node.
            /// </summary>
            protected override void ExitNode(PyMigrationNote node, TContext ctx)
            {
                owner.ExitNodeMigrationNote(node, ctx);
            }
        }

        /// <summary>
        /// Routes hooks for PyNonLocalStat nodes to the NonLocalStat methods; capitalisation of the
        /// node type is repeated exactly in the method names.
        /// </summary>
        private class NonLocalStatDelegate : AstDelegate<PyNonLocalStat, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public NonLocalStatDelegate(
                PyDelegateProvider<TContext> owner,
                VisitorRequest request
            )
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// VisitNonLocalStat gets the node and context as received.
            /// </summary>
            protected override void Visit(PyNonLocalStat node, TContext ctx)
            {
                owner.VisitNonLocalStat(node, ctx);
            }

            protected override void BeforeChildren(PyNonLocalStat node, TContext ctx)
            {
                owner.BeforeChildrenNonLocalStat(node, ctx);
            }

            protected override void AfterChildren(PyNonLocalStat node, TContext ctx)
            {
                owner.AfterChildrenNonLocalStat(node, ctx);
            }

            protected override void EnterNode(PyNonLocalStat node, TContext ctx)
            {
                owner.EnterNodeNonLocalStat(node, ctx);
            }

            protected override void ExitNode(PyNonLocalStat node, TContext ctx)
            {
                owner.ExitNodeNonLocalStat(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for PyPass nodes, forwarding all five hooks like the other statement delegates.
        /// </summary>
        private class PassDelegate : AstDelegate<PyPass, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public PassDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// VisitPass is called for the node; any output for it is produced by the provider.
            /// </summary>
            protected override void Visit(PyPass node, TContext ctx)
            {
                owner.VisitPass(node, ctx);
            }

            protected override void BeforeChildren(PyPass node, TContext ctx)
            {
                owner.BeforeChildrenPass(node, ctx);
            }

            protected override void AfterChildren(PyPass node, TContext ctx)
            {
                owner.AfterChildrenPass(node, ctx);
            }

            protected override void EnterNode(PyPass node, TContext ctx)
            {
                owner.EnterNodePass(node, ctx);
            }

            protected override void ExitNode(PyPass node, TContext ctx)
            {
                owner.ExitNodePass(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyReturn hooks to the Return methods on the provider.
        /// </summary>
        private class ReturnDelegate : AstDelegate<PyReturn, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public ReturnDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PyReturn node, TContext ctx)
            {
                owner.VisitReturn(node, ctx);
            }

            /// <summary>
            /// BeforeChildrenReturn is called without checking whether the return node has any
            /// child expression.
            /// </summary>
            protected override void BeforeChildren(PyReturn node, TContext ctx)
            {
                owner.BeforeChildrenReturn(node, ctx);
            }

            protected override void AfterChildren(PyReturn node, TContext ctx)
            {
                owner.AfterChildrenReturn(node, ctx);
            }

            protected override void EnterNode(PyReturn node, TContext ctx)
            {
                owner.EnterNodeReturn(node, ctx);
            }

            protected override void ExitNode(PyReturn node, TContext ctx)
            {
                owner.ExitNodeReturn(node, ctx);
            }
        }

        /// <summary>
        /// Handles PySimpleStat nodes; hooks on this node type reach the SimpleStat methods,
        /// separate from the per-statement methods above.
        /// </summary>
        private class SimpleStatDelegate : AstDelegate<PySimpleStat, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public SimpleStatDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// VisitSimpleStat receives the node; the statements it holds get their own delegate
            /// calls.
            /// </summary>
            protected override void Visit(PySimpleStat node, TContext ctx)
            {
                owner.VisitSimpleStat(node, ctx);
            }

            protected override void BeforeChildren(PySimpleStat node, TContext ctx)
            {
                owner.BeforeChildrenSimpleStat(node, ctx);
            }

            protected override void AfterChildren(PySimpleStat node, TContext ctx)
            {
                owner.AfterChildrenSimpleStat(node, ctx);
            }

            protected override void EnterNode(PySimpleStat node, TContext ctx)
            {
                owner.EnterNodeSimpleStat(node, ctx);
            }

            protected override void ExitNode(PySimpleStat node, TContext ctx)
            {
                owner.ExitNodeSimpleStat(node, ctx);
            }
        }

        private partial class StarExprsDelegate : AstDelegate<PyStarExprs, TContext>
        {
            /// <summary>
            /// Owner of this StarExprsDelegate; set once in the constructor and read by each
            /// forwarding override.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Base call first, then the owner is stored, as in every constructor of this class.
            /// </summary>
            public StarExprsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// VisitStarExprs receives the PyStarExprs node and context unchanged.
            /// </summary>
            protected override void Visit(PyStarExprs node, TContext ctx)
            {
                owner.VisitStarExprs(node, ctx);
            }

            protected override void BeforeChildren(PyStarExprs node, TContext ctx)
            {
                owner.BeforeChildrenStarExprs(node, ctx);
            }

            /// <summary>
            /// AfterChildrenStarExprs is paired by name with BeforeChildrenStarExprs; the provider
            /// can use ctx to carry state between them.
            /// </summary>
            protected override void AfterChildren(PyStarExprs node, TContext ctx)
            {
                owner.AfterChildrenStarExprs(node, ctx);
            }

            /// <summary>
            /// EnterNodeStarExprs is the last hook overridden here; the delegate's other hooks fall
            /// back to AstDelegate's own behaviour.
            /// </summary>
            protected override void EnterNode(PyStarExprs node, TContext ctx)
            {
                owner.EnterNodeStarExprs(node, ctx);
            }
        }
    }
}
