/*
 * Routes each of a set of Python syntax-node types to one provider object: every nested delegate
 * derives from AstDelegate for a single node class, keeps a reference to the provider that created
 * it, and turns each of its five sealed hooks into a call on the matching provider method with the
 * same node and context. Control passes from the visitor machinery into a delegate and straight
 * back out to the provider, which holds all the behaviour; the delegates add no logic and keep no
 * state beyond that reference. The visitor request given to each constructor goes to the base
 * class untouched. The TContext argument comes from the enclosing generic provider, so every hook
 * passes on the context value it was given. The delegate for PyAwait nodes, as written here, only
 * stores its owner and passes the request on.
 */
namespace Miberia.Python.AST
{
    public  abstract partial class PyDelegateProvider<TContext> : global::Zenletia.Common.Tools.DelegateProviderBase<TContext>
    {
        /// <summary>
        /// Routes PyAtomSetComp nodes to the provider: the first type argument of AstDelegate fixes
        /// which node class these hooks receive, and every hook hands that node to the owner method
        /// named after the hook followed by AtomSetComp.
        /// </summary>
        private class AtomSetCompDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyAtomSetComp, TContext>
        {
            /// <summary>
            /// The provider that constructed this delegate; being readonly, it stays the same for
            /// the delegate's whole life, so every hook on this instance reaches one provider.
            /// </summary>
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes straight to the base constructor and this class never reads it
            /// again; owner is stored with no null check, so a null owner would only show up when a
            /// hook tries to forward.
            /// </summary>
            public AtomSetCompDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Sealed, so a class derived from this delegate cannot redirect Visit; to change what
            /// happens for this node type, change the provider's VisitAtomSetComp.
            /// </summary>
            protected sealed override void Visit(Miberia.Python.AST.PyAtomSetComp node, TContext ctx)
            {
                // Example: when Visit is invoked with node n and context c, this line runs
                // owner.VisitAtomSetComp(n, c); the hook returns void, so any outcome has to come
                // through the node, the context or the provider itself.
                this.owner.VisitAtomSetComp(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyAtomSetComp node, TContext ctx)
            {
                this.owner.BeforeChildrenAtomSetComp(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyAtomSetComp node, TContext ctx)
            {
                this.owner.AfterChildrenAtomSetComp(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyAtomSetComp node, TContext ctx)
            {
                this.owner.EnterNodeAtomSetComp(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyAtomSetComp node, TContext ctx)
            {
                this.owner.ExitNodeAtomSetComp(node, ctx);
            }
        }

        /// <summary>
        /// Same forwarding shape for PyAtomTuple; nested in the generic provider, it reuses the
        /// provider's TContext, so each closed provider type has its own delegate type with a
        /// matching context parameter.
        /// </summary>
        private class AtomTupleDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyAtomTuple, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            /// <summary>
            /// The owner is passed in explicitly because a nested class has no implicit link to an
            /// instance of its enclosing class; without this argument the hooks would have no
            /// provider to call.
            /// </summary>
            public AtomTupleDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyAtomTuple node, TContext ctx)
            {
                this.owner.VisitAtomTuple(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyAtomTuple node, TContext ctx)
            {
                // Node and ctx go through unchanged; the delegate neither inspects the node nor
                // looks at anything under it, so what this hook does is decided wholly by
                // BeforeChildrenAtomTuple.
                this.owner.BeforeChildrenAtomTuple(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyAtomTuple node, TContext ctx)
            {
                this.owner.AfterChildrenAtomTuple(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyAtomTuple node, TContext ctx)
            {
                this.owner.EnterNodeAtomTuple(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyAtomTuple node, TContext ctx)
            {
                this.owner.ExitNodeAtomTuple(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for PyEmbededExpr; the node type's spelling matches the owner's method
        /// names, and because each call is bound at compile time, renaming one side without the
        /// other stops the build.
        /// </summary>
        private class EmbededExprDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyEmbededExpr, TContext>
        {
            /// <summary>
            /// The only field in the class; apart from this reference the delegate holds no state,
            /// so nothing is remembered from one hook call to the next.
            /// </summary>
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            public EmbededExprDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyEmbededExpr node, TContext ctx)
            {
                this.owner.VisitEmbededExpr(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyEmbededExpr node, TContext ctx)
            {
                this.owner.BeforeChildrenEmbededExpr(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyEmbededExpr node, TContext ctx)
            {
                this.owner.AfterChildrenEmbededExpr(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyEmbededExpr node, TContext ctx)
            {
                // A nested type may call members of its enclosing type whatever their access
                // level, so EnterNodeEmbededExpr can stay private or protected on the provider and
                // still be reached from here.
                this.owner.EnterNodeEmbededExpr(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyEmbededExpr node, TContext ctx)
            {
                this.owner.ExitNodeEmbededExpr(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for PyExprs; each of its five overrides is a single call with no condition
        /// around it, so none of them can skip the forward or pick a different provider method.
        /// </summary>
        private class ExprsDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyExprs, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            public ExprsDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                // Assigned once here; readonly keeps any later member of this class from pointing
                // the delegate at another provider.
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyExprs node, TContext ctx)
            {
                this.owner.VisitExprs(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyExprs node, TContext ctx)
            {
                this.owner.BeforeChildrenExprs(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyExprs node, TContext ctx)
            {
                // Forwards exactly the arguments it was given, in the same form as BeforeChildren,
                // so the provider's two children-hook methods for PyExprs share one parameter
                // shape.
                this.owner.AfterChildrenExprs(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyExprs node, TContext ctx)
            {
                this.owner.EnterNodeExprs(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyExprs node, TContext ctx)
            {
                this.owner.ExitNodeExprs(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyStarBitwiseOr hooks; because the delegate keeps nothing but the owner, one
        /// instance can serve any number of nodes of this type without one call leaving traces in
        /// the delegate for the next.
        /// </summary>
        private class StarBitwiseOrDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyStarBitwiseOr, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            public StarBitwiseOrDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyStarBitwiseOr node, TContext ctx)
            {
                // Exceptions thrown by VisitStarBitwiseOr are not caught here, so they leave this
                // hook unchanged and reach whatever code invoked it.
                this.owner.VisitStarBitwiseOr(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyStarBitwiseOr node, TContext ctx)
            {
                this.owner.BeforeChildrenStarBitwiseOr(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyStarBitwiseOr node, TContext ctx)
            {
                this.owner.AfterChildrenStarBitwiseOr(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyStarBitwiseOr node, TContext ctx)
            {
                this.owner.EnterNodeStarBitwiseOr(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyStarBitwiseOr node, TContext ctx)
            {
                // The forward is the last and only statement in the hook, so the provider's
                // ExitNodeStarBitwiseOr is the final code that runs in this hook for the node.
                this.owner.ExitNodeStarBitwiseOr(node, ctx);
            }
        }

        /// <summary>
        /// PyUnsupportedExpr nodes get the same plain forwarding as the other node types here; the
        /// delegate adds no special case, so any handling for them sits in the provider's
        /// UnsupportedExpr methods.
        /// </summary>
        private class UnsupportedExprDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyUnsupportedExpr, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            /// <summary>
            /// Bridges two namespaces: the request type belongs to the visitor namespace while the
            /// base delegate belongs to the tools namespace, and this constructor hands one to the
            /// other.
            /// </summary>
            public UnsupportedExprDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyUnsupportedExpr node, TContext ctx)
            {
                this.owner.VisitUnsupportedExpr(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyUnsupportedExpr node, TContext ctx)
            {
                this.owner.BeforeChildrenUnsupportedExpr(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyUnsupportedExpr node, TContext ctx)
            {
                this.owner.AfterChildrenUnsupportedExpr(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyUnsupportedExpr node, TContext ctx)
            {
                // EnterNode pairs with ExitNode, and BeforeChildren with AfterChildren; each side
                // of a pair calls its own provider method, so the provider can keep whatever it
                // does on one side apart from the other.
                this.owner.EnterNodeUnsupportedExpr(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyUnsupportedExpr node, TContext ctx)
            {
                this.owner.ExitNodeUnsupportedExpr(node, ctx);
            }
        }

        /// <summary>
        /// Handles PyStarExprExpr; its node type shares the StarExpr prefix with the next
        /// delegate's, but each type has separate provider methods, so the two can be handled
        /// differently.
        /// </summary>
        private class StarExprExprDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyStarExprExpr, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            /// <summary>
            /// Does no work beyond what the base constructor does and storing the owner, so
            /// creating a delegate has no side effects of its own.
            /// </summary>
            public StarExprExprDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyStarExprExpr node, TContext ctx)
            {
                // ctx is passed by value; if TContext is a struct, the provider receives a copy,
                // so changes it makes to its own parameter do not flow back into this hook's
                // context.
                this.owner.VisitStarExprExpr(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyStarExprExpr node, TContext ctx)
            {
                this.owner.BeforeChildrenStarExprExpr(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyStarExprExpr node, TContext ctx)
            {
                this.owner.AfterChildrenStarExprExpr(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyStarExprExpr node, TContext ctx)
            {
                this.owner.EnterNodeStarExprExpr(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyStarExprExpr node, TContext ctx)
            {
                this.owner.ExitNodeStarExprExpr(node, ctx);
            }
        }

        /// <summary>
        /// Counterpart for PyStarExprStar; since its generic argument differs, it is a distinct
        /// type from the delegate above even though the two bodies differ only in node type and
        /// method names.
        /// </summary>
        private class StarExprStarDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyStarExprStar, TContext>
        {
            /// <summary>
            /// Holding this reference keeps the provider reachable for as long as the delegate
            /// itself is reachable.
            /// </summary>
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            public StarExprStarDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyStarExprStar node, TContext ctx)
            {
                this.owner.VisitStarExprStar(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyStarExprStar node, TContext ctx)
            {
                this.owner.BeforeChildrenStarExprStar(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyStarExprStar node, TContext ctx)
            {
                // This compiles only while a member named AfterChildrenStarExprStar accepting a
                // PyStarExprStar and a TContext is reachable on the provider; changing that
                // signature means changing this call.
                this.owner.AfterChildrenStarExprStar(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyStarExprStar node, TContext ctx)
            {
                this.owner.EnterNodeStarExprStar(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyStarExprStar node, TContext ctx)
            {
                this.owner.ExitNodeStarExprStar(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyStarNamedExprs hooks; since the class is private to the provider, only code
        /// inside PyDelegateProvider can create one or even name its type.
        /// </summary>
        private class StarNamedExprsDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyStarNamedExprs, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            /// <summary>
            /// The base constructor runs before the owner assignment, so anything the base does
            /// during construction cannot yet use this delegate's owner.
            /// </summary>
            public StarNamedExprsDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyStarNamedExprs node, TContext ctx)
            {
                // Example: for a PyStarNamedExprs node and a context value, Visit becomes
                // owner.VisitStarNamedExprs with those two values, and nothing else runs in this
                // hook.
                this.owner.VisitStarNamedExprs(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyStarNamedExprs node, TContext ctx)
            {
                this.owner.BeforeChildrenStarNamedExprs(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyStarNamedExprs node, TContext ctx)
            {
                this.owner.AfterChildrenStarNamedExprs(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyStarNamedExprs node, TContext ctx)
            {
                this.owner.EnterNodeStarNamedExprs(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyStarNamedExprs node, TContext ctx)
            {
                this.owner.ExitNodeStarNamedExprs(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for PyStarNameExprNamed; its provider methods follow the pattern hook name plus
        /// node type name without the Py prefix, which holds for every forwarding call in this
        /// file.
        /// </summary>
        private class StarNameExprNamedDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyStarNameExprNamed, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            public StarNameExprNamedDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyStarNameExprNamed node, TContext ctx)
            {
                this.owner.VisitStarNameExprNamed(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyStarNameExprNamed node, TContext ctx)
            {
                this.owner.BeforeChildrenStarNameExprNamed(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyStarNameExprNamed node, TContext ctx)
            {
                this.owner.AfterChildrenStarNameExprNamed(node, ctx);
            }

            /// <summary>
            /// No result is returned or checked, so the delegate cannot tell whether
            /// EnterNodeStarNameExprNamed did anything; only the provider knows.
            /// </summary>
            protected sealed override void EnterNode(Miberia.Python.AST.PyStarNameExprNamed node, TContext ctx)
            {
                this.owner.EnterNodeStarNameExprNamed(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyStarNameExprNamed node, TContext ctx)
            {
                this.owner.ExitNodeStarNameExprNamed(node, ctx);
            }
        }

        /// <summary>
        /// Handles PyStarNameExprStar, sibling of the previous delegate; the two share nothing
        /// beyond the forwarding pattern, each reaching its own five provider methods.
        /// </summary>
        private class StarNameExprStarDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyStarNameExprStar, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            public StarNameExprStarDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyStarNameExprStar node, TContext ctx)
            {
                this.owner.VisitStarNameExprStar(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyStarNameExprStar node, TContext ctx)
            {
                this.owner.BeforeChildrenStarNameExprStar(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyStarNameExprStar node, TContext ctx)
            {
                this.owner.AfterChildrenStarNameExprStar(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyStarNameExprStar node, TContext ctx)
            {
                this.owner.EnterNodeStarNameExprStar(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyStarNameExprStar node, TContext ctx)
            {
                // Within this class, this is the only call to ExitNodeStarNameExprStar.
                this.owner.ExitNodeStarNameExprStar(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyArgumentList hooks; because each is a direct method call, the node-to-method
        /// mapping is fixed when compiling and needs no lookup per node.
        /// </summary>
        private class ArgumentListDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyArgumentList, TContext>
        {
            /// <summary>
            /// Typed with the fully qualified provider type, which is the enclosing class itself
            /// closed over the same TContext.
            /// </summary>
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            public ArgumentListDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyArgumentList node, TContext ctx)
            {
                this.owner.VisitArgumentList(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyArgumentList node, TContext ctx)
            {
                this.owner.BeforeChildrenArgumentList(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyArgumentList node, TContext ctx)
            {
                // Runs only when AfterChildren is invoked for a PyArgumentList node; the delegate
                // has no say in whether or when that happens.
                this.owner.AfterChildrenArgumentList(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyArgumentList node, TContext ctx)
            {
                this.owner.EnterNodeArgumentList(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyArgumentList node, TContext ctx)
            {
                this.owner.ExitNodeArgumentList(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyMemberAccessExpr hooks to five provider methods whose names end in
        /// MemberAccessExpr; behaviour for this node type is added there, not here.
        /// </summary>
        private class MemberAccessExprDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyMemberAccessExpr, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            public MemberAccessExprDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                // If owner were null, this assignment would still succeed and the delegate would
                // look usable until its first hook call.
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyMemberAccessExpr node, TContext ctx)
            {
                this.owner.VisitMemberAccessExpr(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyMemberAccessExpr node, TContext ctx)
            {
                this.owner.BeforeChildrenMemberAccessExpr(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyMemberAccessExpr node, TContext ctx)
            {
                this.owner.AfterChildrenMemberAccessExpr(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyMemberAccessExpr node, TContext ctx)
            {
                this.owner.EnterNodeMemberAccessExpr(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyMemberAccessExpr node, TContext ctx)
            {
                this.owner.ExitNodeMemberAccessExpr(node, ctx);
            }
        }

        /// <summary>
        /// The delegate never reads or changes the contents of a PySubscriptExpr; it only passes
        /// the node on, so the node's shape has no bearing on this code.
        /// </summary>
        private class SubscriptExprDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PySubscriptExpr, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            public SubscriptExprDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                // After this assignment the delegate is fully set up; there is no separate
                // initialisation step before hooks can forward.
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PySubscriptExpr node, TContext ctx)
            {
                // Visit forwards on its own without calling any other hook, so each hook invoked
                // on this delegate maps to exactly one provider call.
                this.owner.VisitSubscriptExpr(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PySubscriptExpr node, TContext ctx)
            {
                this.owner.BeforeChildrenSubscriptExpr(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PySubscriptExpr node, TContext ctx)
            {
                this.owner.AfterChildrenSubscriptExpr(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PySubscriptExpr node, TContext ctx)
            {
                this.owner.EnterNodeSubscriptExpr(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PySubscriptExpr node, TContext ctx)
            {
                this.owner.ExitNodeSubscriptExpr(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyTrailerExprSeq hooks; the class itself is not sealed, only its overrides are,
        /// so a subclass nested in the provider could add members but not alter the forwarding.
        /// </summary>
        private class TrailerExprSeqDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyTrailerExprSeq, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            public TrailerExprSeqDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyTrailerExprSeq node, TContext ctx)
            {
                this.owner.VisitTrailerExprSeq(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyTrailerExprSeq node, TContext ctx)
            {
                this.owner.BeforeChildrenTrailerExprSeq(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyTrailerExprSeq node, TContext ctx)
            {
                this.owner.AfterChildrenTrailerExprSeq(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyTrailerExprSeq node, TContext ctx)
            {
                this.owner.EnterNodeTrailerExprSeq(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyTrailerExprSeq node, TContext ctx)
            {
                // Same ExitNode forwarding as elsewhere, aimed at ExitNodeTrailerExprSeq.
                this.owner.ExitNodeTrailerExprSeq(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for PyYieldExprFrom; the owner parameter accepts any PyDelegateProvider over
        /// the same TContext, so whichever concrete provider subclass is passed receives the calls.
        /// </summary>
        private class YieldExprFromDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyYieldExprFrom, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            /// <summary>
            /// The delegate does not check that the request handed to it concerns PyYieldExprFrom
            /// nodes; it just passes it on.
            /// </summary>
            public YieldExprFromDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyYieldExprFrom node, TContext ctx)
            {
                this.owner.VisitYieldExprFrom(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyYieldExprFrom node, TContext ctx)
            {
                this.owner.BeforeChildrenYieldExprFrom(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyYieldExprFrom node, TContext ctx)
            {
                this.owner.AfterChildrenYieldExprFrom(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyYieldExprFrom node, TContext ctx)
            {
                this.owner.EnterNodeYieldExprFrom(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyYieldExprFrom node, TContext ctx)
            {
                this.owner.ExitNodeYieldExprFrom(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyYieldExprStar hooks; same shape as the YieldExprFrom delegate, but aimed at
        /// provider methods ending in YieldExprStar.
        /// </summary>
        private class YieldExprStarDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyYieldExprStar, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            public YieldExprStarDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyYieldExprStar node, TContext ctx)
            {
                this.owner.VisitYieldExprStar(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyYieldExprStar node, TContext ctx)
            {
                // The call is made whatever the provider method does, so even a provider method
                // with an empty body still costs one call per hook invocation.
                this.owner.BeforeChildrenYieldExprStar(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyYieldExprStar node, TContext ctx)
            {
                this.owner.AfterChildrenYieldExprStar(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyYieldExprStar node, TContext ctx)
            {
                this.owner.EnterNodeYieldExprStar(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyYieldExprStar node, TContext ctx)
            {
                this.owner.ExitNodeYieldExprStar(node, ctx);
            }
        }

        /// <summary>
        /// Routes PyDictComp nodes; the hook bodies contain no check on node, so a null node given
        /// to a hook would be passed straight to the provider.
        /// </summary>
        private class DictCompDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyDictComp, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            public DictCompDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyDictComp node, TContext ctx)
            {
                this.owner.VisitDictComp(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyDictComp node, TContext ctx)
            {
                this.owner.BeforeChildrenDictComp(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyDictComp node, TContext ctx)
            {
                this.owner.AfterChildrenDictComp(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyDictComp node, TContext ctx)
            {
                this.owner.EnterNodeDictComp(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyDictComp node, TContext ctx)
            {
                // Last of the five forwards for PyDictComp, going to ExitNodeDictComp.
                this.owner.ExitNodeDictComp(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for PyListComp; like the others it overrides five AstDelegate hooks, each
        /// sealed, and sends each to a provider method sharing its hook's name.
        /// </summary>
        private class ListCompDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyListComp, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            public ListCompDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyListComp node, TContext ctx)
            {
                // Example: a PyListComp node reaching Visit produces one call,
                // owner.VisitListComp(node, ctx), just as one reaching ExitNode produces
                // owner.ExitNodeListComp(node, ctx).
                this.owner.VisitListComp(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyListComp node, TContext ctx)
            {
                this.owner.BeforeChildrenListComp(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyListComp node, TContext ctx)
            {
                this.owner.AfterChildrenListComp(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyListComp node, TContext ctx)
            {
                this.owner.EnterNodeListComp(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyListComp node, TContext ctx)
            {
                this.owner.ExitNodeListComp(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PySetComp hooks; this is a separate delegate from the PyAtomSetComp one near
        /// the top, so the two node types reach different provider methods.
        /// </summary>
        private class SetCompDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PySetComp, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            public SetCompDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PySetComp node, TContext ctx)
            {
                this.owner.VisitSetComp(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PySetComp node, TContext ctx)
            {
                this.owner.BeforeChildrenSetComp(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PySetComp node, TContext ctx)
            {
                this.owner.AfterChildrenSetComp(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PySetComp node, TContext ctx)
            {
                this.owner.EnterNodeSetComp(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PySetComp node, TContext ctx)
            {
                this.owner.ExitNodeSetComp(node, ctx);
            }
        }

        /// <summary>
        /// Routes PyList nodes to VisitList, BeforeChildrenList, AfterChildrenList, EnterNodeList
        /// and ExitNodeList on the provider, one per sealed hook.
        /// </summary>
        private class ListDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyList, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            public ListDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyList node, TContext ctx)
            {
                this.owner.VisitList(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyList node, TContext ctx)
            {
                // Hands the PyList node to BeforeChildrenList; the delegate does not iterate the
                // list's items itself.
                this.owner.BeforeChildrenList(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyList node, TContext ctx)
            {
                this.owner.AfterChildrenList(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyList node, TContext ctx)
            {
                this.owner.EnterNodeList(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyList node, TContext ctx)
            {
                this.owner.ExitNodeList(node, ctx);
            }
        }

        /// <summary>
        /// Same forwarding for PySet, which has its own delegate apart from PySetComp and
        /// PyAtomSetComp; each of these three node types reaches a different set of provider
        /// methods.
        /// </summary>
        private class SetDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PySet, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            public SetDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PySet node, TContext ctx)
            {
                this.owner.VisitSet(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PySet node, TContext ctx)
            {
                this.owner.BeforeChildrenSet(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PySet node, TContext ctx)
            {
                this.owner.AfterChildrenSet(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PySet node, TContext ctx)
            {
                this.owner.EnterNodeSet(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PySet node, TContext ctx)
            {
                this.owner.ExitNodeSet(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyTuple hooks; PyAtomTuple and PyTupleExprSeq have their own delegates, so
        /// giving all three the same handling has to be arranged in the provider.
        /// </summary>
        private class TupleDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyTuple, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            public TupleDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyTuple node, TContext ctx)
            {
                // Only PyTuple nodes can arrive here, since the hook's parameter type is fixed by
                // the class's type argument.
                this.owner.VisitTuple(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyTuple node, TContext ctx)
            {
                this.owner.BeforeChildrenTuple(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyTuple node, TContext ctx)
            {
                this.owner.AfterChildrenTuple(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyTuple node, TContext ctx)
            {
                this.owner.EnterNodeTuple(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyTuple node, TContext ctx)
            {
                this.owner.ExitNodeTuple(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for PyTupleExprSeq; its constructor takes the same arguments in the same order
        /// as every other delegate's, owner first and request second.
        /// </summary>
        private class TupleExprSeqDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyTupleExprSeq, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            public TupleExprSeqDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyTupleExprSeq node, TContext ctx)
            {
                // Passes the node through under its own static type, PyTupleExprSeq, so the
                // provider method is chosen by that type and not by any base type of the node.
                this.owner.VisitTupleExprSeq(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyTupleExprSeq node, TContext ctx)
            {
                this.owner.BeforeChildrenTupleExprSeq(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyTupleExprSeq node, TContext ctx)
            {
                this.owner.AfterChildrenTupleExprSeq(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyTupleExprSeq node, TContext ctx)
            {
                this.owner.EnterNodeTupleExprSeq(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyTupleExprSeq node, TContext ctx)
            {
                this.owner.ExitNodeTupleExprSeq(node, ctx);
            }
        }

        /// <summary>
        /// Routes PyDefParameter nodes; it and the PyParameter and PyParameterList delegates that
        /// follow are independent objects, each carrying its own owner reference.
        /// </summary>
        private class DefParameterDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyDefParameter, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            public DefParameterDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyDefParameter node, TContext ctx)
            {
                // Forwards to VisitDefParameter; any distinction between this node type and
                // PyParameter has to be made in the provider's methods.
                this.owner.VisitDefParameter(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyDefParameter node, TContext ctx)
            {
                this.owner.BeforeChildrenDefParameter(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyDefParameter node, TContext ctx)
            {
                this.owner.AfterChildrenDefParameter(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyDefParameter node, TContext ctx)
            {
                this.owner.EnterNodeDefParameter(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyDefParameter node, TContext ctx)
            {
                this.owner.ExitNodeDefParameter(node, ctx);
            }
        }

        /// <summary>
        /// Routes PyParameter nodes; a PyDefParameter node has a different type and goes through
        /// its own delegate, not this one.
        /// </summary>
        private class ParameterDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyParameter, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            public ParameterDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyParameter node, TContext ctx)
            {
                this.owner.VisitParameter(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyParameter node, TContext ctx)
            {
                this.owner.BeforeChildrenParameter(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyParameter node, TContext ctx)
            {
                // The provider's AfterChildrenParameter receives the same node reference this hook
                // was given.
                this.owner.AfterChildrenParameter(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyParameter node, TContext ctx)
            {
                this.owner.EnterNodeParameter(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyParameter node, TContext ctx)
            {
                this.owner.ExitNodeParameter(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyParameterList hooks; the delegate passes the list node as a whole and does
        /// not reach into the parameters it holds.
        /// </summary>
        private class ParameterListDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyParameterList, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            public ParameterListDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyParameterList node, TContext ctx)
            {
                this.owner.VisitParameterList(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyParameterList node, TContext ctx)
            {
                this.owner.BeforeChildrenParameterList(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyParameterList node, TContext ctx)
            {
                // Forwards unchanged to AfterChildrenParameterList, with no state kept between
                // this call and BeforeChildren.
                this.owner.AfterChildrenParameterList(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyParameterList node, TContext ctx)
            {
                this.owner.EnterNodeParameterList(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyParameterList node, TContext ctx)
            {
                this.owner.ExitNodeParameterList(node, ctx);
            }
        }

        /// <summary>
        /// Routes PyAnd nodes to the provider's And-suffixed methods; the constructor is public but
        /// the class is private, so in practice only the provider can call it.
        /// </summary>
        private class AndDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyAnd, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            public AndDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyAnd node, TContext ctx)
            {
                // Visit for a PyAnd node goes to VisitAnd and to no other provider method.
                this.owner.VisitAnd(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyAnd node, TContext ctx)
            {
                this.owner.BeforeChildrenAnd(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyAnd node, TContext ctx)
            {
                this.owner.AfterChildrenAnd(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyAnd node, TContext ctx)
            {
                this.owner.EnterNodeAnd(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyAnd node, TContext ctx)
            {
                this.owner.ExitNodeAnd(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyAssignExpr hooks; no hook here alters the node or context before passing them
        /// on.
        /// </summary>
        private class AssignExprDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyAssignExpr, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            public AssignExprDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyAssignExpr node, TContext ctx)
            {
                this.owner.VisitAssignExpr(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyAssignExpr node, TContext ctx)
            {
                this.owner.BeforeChildrenAssignExpr(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyAssignExpr node, TContext ctx)
            {
                // As in the other delegates, the children hooks run no code of their own;
                // AfterChildrenAssignExpr receives control directly.
                this.owner.AfterChildrenAssignExpr(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyAssignExpr node, TContext ctx)
            {
                this.owner.EnterNodeAssignExpr(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyAssignExpr node, TContext ctx)
            {
                this.owner.ExitNodeAssignExpr(node, ctx);
            }
        }

        /// <summary>
        /// Forwards PyAsync hooks, the last delegate here that overrides all five hooks.
        /// </summary>
        private class AsyncDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyAsync, TContext>
        {
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            public AsyncDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }

            protected sealed override void Visit(Miberia.Python.AST.PyAsync node, TContext ctx)
            {
                this.owner.VisitAsync(node, ctx);
            }

            protected sealed override void BeforeChildren(Miberia.Python.AST.PyAsync node, TContext ctx)
            {
                this.owner.BeforeChildrenAsync(node, ctx);
            }

            protected sealed override void AfterChildren(Miberia.Python.AST.PyAsync node, TContext ctx)
            {
                this.owner.AfterChildrenAsync(node, ctx);
            }

            protected sealed override void EnterNode(Miberia.Python.AST.PyAsync node, TContext ctx)
            {
                this.owner.EnterNodeAsync(node, ctx);
            }

            protected sealed override void ExitNode(Miberia.Python.AST.PyAsync node, TContext ctx)
            {
                // ExitNodeAsync is the provider method behind this hook; the delegate only relays
                // the call.
                this.owner.ExitNodeAsync(node, ctx);
            }
        }

        private partial class AwaitDelegate : Zenletia.Common.Tools.AstDelegate<Miberia.Python.AST.PyAwait, TContext>
        {
            /// <summary>
            /// Same readonly owner reference as in the other delegates, typed to the enclosing
            /// provider over the same TContext.
            /// </summary>
            private readonly Miberia.Python.AST.PyDelegateProvider<TContext> owner;
            /// <summary>
            /// Constructor for the PyAwait delegate; it takes the same owner and request pair as
            /// the other delegates and passes the request to the AstDelegate base for PyAwait.
            /// </summary>
            public AwaitDelegate(Miberia.Python.AST.PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                // A readonly field can be set only in a constructor, so this assignment fixes the
                // owner for the delegate's lifetime.
                this.owner = owner;
            }
        }
    }
}
