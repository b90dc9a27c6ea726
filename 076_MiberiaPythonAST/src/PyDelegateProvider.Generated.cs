/*
 * Relays syntax-tree traversal callbacks for Python AST node types to methods on one provider
 * object, one set of methods per node type. PyDelegateProvider derives from DelegateProviderBase
 * and nests private delegate classes, each an AstDelegate fixed to one node type. A delegate is
 * built with its owning provider and a VisitorRequest; it hands the request to its base and keeps
 * only the owner. Its overrides (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode) call
 * the owner method named after the hook plus the node type, passing the node and context
 * unchanged. The delegates hold no other state, so anything shared between hooks travels in the
 * context or lives on the provider.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Python.AST;
namespace Miberia.Python.AST
{
    [DelegateProviderBase.DelegateProviderRoot(0, 306)]
    public abstract partial class PyDelegateProvider<TContext> : Zenletia.Common.Tools.DelegateProviderBase<TContext>
    {
        private partial class StarTargetsListSeqDelegate: AstDelegate<PyStarTargetsListSeq, TContext>
        {
            /// <summary>
            /// Hands a PyStarTargetsListSeq node to the provider's ExitNodeStarTargetsListSeq along
            /// with the same context object, and does nothing else. The exit behaviour for this
            /// node type is therefore whatever that provider method does.
            /// </summary>
            protected override void ExitNode(PyStarTargetsListSeq node, TContext ctx)
            {
                owner.ExitNodeStarTargetsListSeq(node, ctx);
            }
        }
        /// <summary>
        /// Adapter between the traversal and the provider for PyTPrimaryBracedSlices nodes. The
        /// generic argument fixes the node type, so the five overrides below receive a
        /// PyTPrimaryBracedSlices directly and pass it on without casts. The provider methods they
        /// reach all end in TPrimaryBracedSlices. The class adds no logic, so changing how these
        /// nodes are handled means changing the provider's methods, not this class.
        /// </summary>
        private class TPrimaryBracedSlicesDelegate: AstDelegate<PyTPrimaryBracedSlices, TContext>
        {
            /// <summary>
            /// The provider passes itself as owner when it creates this delegate. The request goes
            /// straight to the AstDelegate base and is not kept here, so what the request selects
            /// is settled in the base class, not in the forwarding methods.
            /// </summary>
            public TPrimaryBracedSlicesDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                // Keeping the owner lets this private nested class call the provider's instance
                // methods. The constructor does not check for null, so a null owner would surface
                // only later, as a NullReferenceException on the first forwarded hook.
                this.owner = owner;
            }

            /// <summary>
            /// Readonly, so once built the delegate stays bound to the provider that created it.
            /// The other delegates are bound the same way, so one provider can back many delegates
            /// while each delegate serves exactly one provider.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// The AstDelegate generic argument means the node arrives already typed as
            /// PyTPrimaryBracedSlices, and it is forwarded with the context unchanged. This
            /// override returns void and does nothing after the call, so it reports nothing back to
            /// the traversal itself.
            /// </summary>
            protected override void Visit(PyTPrimaryBracedSlices node, TContext ctx)
            {
                owner.VisitTPrimaryBracedSlices(node, ctx);
            }

            /// <summary>
            /// This class does not decide when this hook runs relative to the node's children; it
            /// only relays. Work that must be paired across this hook and AfterChildren therefore
            /// has to be paired inside the provider's two methods.
            /// </summary>
            protected override void BeforeChildren(PyTPrimaryBracedSlices node, TContext ctx)
            {
                owner.BeforeChildrenTPrimaryBracedSlices(node, ctx);
            }

            /// <summary>
            /// Same relay for the after-children hook. Suppose the provider keeps a stack or
            /// counter in the context between BeforeChildren and this call. Its two methods must
            /// then stay balanced themselves, because nothing in this class enforces it.
            /// </summary>
            protected override void AfterChildren(PyTPrimaryBracedSlices node, TContext ctx)
            {
                owner.AfterChildrenTPrimaryBracedSlices(node, ctx);
            }

            /// <summary>
            /// The ctx object the caller passes is what reaches the provider method. When TContext
            /// is a reference type, state a provider writes into it is visible to later hooks that
            /// receive that object. When it is a value type, the hook gets a copy, and changes made
            /// inside it are lost on return.
            /// </summary>
            protected override void EnterNode(PyTPrimaryBracedSlices node, TContext ctx)
            {
                owner.EnterNodeTPrimaryBracedSlices(node, ctx);
            }

            /// <summary>
            /// Nothing follows the forwarded call. An exception thrown in the provider's
            /// ExitNodeTPrimaryBracedSlices therefore leaves this method as is and reaches whatever
            /// invoked the hook.
            /// </summary>
            protected override void ExitNode(PyTPrimaryBracedSlices node, TContext ctx)
            {
                owner.ExitNodeTPrimaryBracedSlices(node, ctx);
            }
        }
        /// <summary>
        /// Relays the five hooks for PyTPrimaryDotName to the provider's TPrimaryDotName methods.
        /// The method suffix is the node type name without its Py prefix, the naming rule every
        /// delegate here follows. Renaming a node type therefore means renaming its provider
        /// methods in step.
        /// </summary>
        private class TPrimaryDotNameDelegate: AstDelegate<PyTPrimaryDotName, TContext>
        {
            /// <summary>
            /// Built like the other delegates: the owner is kept for the forwarded calls, and the
            /// request is passed to the base.
            /// </summary>
            public TPrimaryDotNameDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            protected override void Visit(PyTPrimaryDotName node, TContext ctx)
            {
                owner.VisitTPrimaryDotName(node, ctx);
            }

            protected override void BeforeChildren(PyTPrimaryDotName node, TContext ctx)
            {
                owner.BeforeChildrenTPrimaryDotName(node, ctx);
            }

            protected override void AfterChildren(PyTPrimaryDotName node, TContext ctx)
            {
                owner.AfterChildrenTPrimaryDotName(node, ctx);
            }

            protected override void EnterNode(PyTPrimaryDotName node, TContext ctx)
            {
                owner.EnterNodeTPrimaryDotName(node, ctx);
            }

            /// <summary>
            /// The exit hook is separate from AfterChildren and Visit, and each forwards only to
            /// its own provider method. Which of them a provider fills in for dotted-name nodes
            /// decides what it reacts to.
            /// </summary>
            protected override void ExitNode(PyTPrimaryDotName node, TContext ctx)
            {
                owner.ExitNodeTPrimaryDotName(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PySingleSubsAttribTargetBrace. It and the delegate that follows differ
        /// only in node type and target methods. A provider that wants both the Brace and the Dot
        /// variants handled has to supply both sets of methods.
        /// </summary>
        private class SingleSubsAttribTargetBraceDelegate: AstDelegate<PySingleSubsAttribTargetBrace, TContext>
        {
            public SingleSubsAttribTargetBraceDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Visit is forwarded on its own, apart from the enter, exit and children hooks. Which
            /// of the five hooks run for a given node is not decided in this class.
            /// </summary>
            protected override void Visit(PySingleSubsAttribTargetBrace node, TContext ctx)
            {
                owner.VisitSingleSubsAttribTargetBrace(node, ctx);
            }

            protected override void BeforeChildren(PySingleSubsAttribTargetBrace node, TContext ctx)
            {
                owner.BeforeChildrenSingleSubsAttribTargetBrace(node, ctx);
            }

            protected override void AfterChildren(PySingleSubsAttribTargetBrace node, TContext ctx)
            {
                owner.AfterChildrenSingleSubsAttribTargetBrace(node, ctx);
            }

            protected override void EnterNode(PySingleSubsAttribTargetBrace node, TContext ctx)
            {
                owner.EnterNodeSingleSubsAttribTargetBrace(node, ctx);
            }

            protected override void ExitNode(PySingleSubsAttribTargetBrace node, TContext ctx)
            {
                owner.ExitNodeSingleSubsAttribTargetBrace(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PySingleSubsAttribTargetDot to the provider's SingleSubsAttribTargetDot
        /// methods. Its structure is identical to the Brace delegate above, so the two stay in step
        /// when hooks are added or removed.
        /// </summary>
        private class SingleSubsAttribTargetDotDelegate: AstDelegate<PySingleSubsAttribTargetDot, TContext>
        {
            public SingleSubsAttribTargetDotDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Holds the provider reference. The overrides are instance methods on a separate
            /// nested type, so without this field they would have no provider to call.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            protected override void Visit(PySingleSubsAttribTargetDot node, TContext ctx)
            {
                owner.VisitSingleSubsAttribTargetDot(node, ctx);
            }

            protected override void BeforeChildren(PySingleSubsAttribTargetDot node, TContext ctx)
            {
                owner.BeforeChildrenSingleSubsAttribTargetDot(node, ctx);
            }

            protected override void AfterChildren(PySingleSubsAttribTargetDot node, TContext ctx)
            {
                owner.AfterChildrenSingleSubsAttribTargetDot(node, ctx);
            }

            protected override void EnterNode(PySingleSubsAttribTargetDot node, TContext ctx)
            {
                owner.EnterNodeSingleSubsAttribTargetDot(node, ctx);
            }

            protected override void ExitNode(PySingleSubsAttribTargetDot node, TContext ctx)
            {
                owner.ExitNodeSingleSubsAttribTargetDot(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PySingleTargetName. This and the next two delegates cover
        /// PySingleTargetName, PySingleTargetPSingle and PySingleTargetSingleSubscript, each with
        /// its own set of five provider methods. A provider reacting to every single-target shape
        /// implements all three sets.
        /// </summary>
        private class SingleTargetNameDelegate: AstDelegate<PySingleTargetName, TContext>
        {
            public SingleTargetNameDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// The provider's VisitSingleTargetName is the only work done for this hook. An empty
            /// provider method makes the hook a no-op for name targets.
            /// </summary>
            protected override void Visit(PySingleTargetName node, TContext ctx)
            {
                owner.VisitSingleTargetName(node, ctx);
            }

            protected override void BeforeChildren(PySingleTargetName node, TContext ctx)
            {
                owner.BeforeChildrenSingleTargetName(node, ctx);
            }

            protected override void AfterChildren(PySingleTargetName node, TContext ctx)
            {
                owner.AfterChildrenSingleTargetName(node, ctx);
            }

            protected override void EnterNode(PySingleTargetName node, TContext ctx)
            {
                owner.EnterNodeSingleTargetName(node, ctx);
            }

            protected override void ExitNode(PySingleTargetName node, TContext ctx)
            {
                owner.ExitNodeSingleTargetName(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PySingleTargetPSingle to the matching provider methods. It uses the
        /// same layout as its neighbours: constructor, owner field, then Visit, BeforeChildren,
        /// AfterChildren, EnterNode and ExitNode.
        /// </summary>
        private class SingleTargetPSingleDelegate: AstDelegate<PySingleTargetPSingle, TContext>
        {
            public SingleTargetPSingleDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            protected override void Visit(PySingleTargetPSingle node, TContext ctx)
            {
                owner.VisitSingleTargetPSingle(node, ctx);
            }

            protected override void BeforeChildren(PySingleTargetPSingle node, TContext ctx)
            {
                owner.BeforeChildrenSingleTargetPSingle(node, ctx);
            }

            /// <summary>
            /// Pairs with BeforeChildrenSingleTargetPSingle above. The two are forwarded to
            /// distinct provider methods, so a provider can act on one side only.
            /// </summary>
            protected override void AfterChildren(PySingleTargetPSingle node, TContext ctx)
            {
                owner.AfterChildrenSingleTargetPSingle(node, ctx);
            }

            protected override void EnterNode(PySingleTargetPSingle node, TContext ctx)
            {
                owner.EnterNodeSingleTargetPSingle(node, ctx);
            }

            protected override void ExitNode(PySingleTargetPSingle node, TContext ctx)
            {
                owner.ExitNodeSingleTargetPSingle(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PySingleTargetSingleSubscript, the third single-target shape, to the
        /// provider's SingleTargetSingleSubscript methods.
        /// </summary>
        private class SingleTargetSingleSubscriptDelegate: AstDelegate<PySingleTargetSingleSubscript, TContext>
        {
            public SingleTargetSingleSubscriptDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            protected override void Visit(PySingleTargetSingleSubscript node, TContext ctx)
            {
                owner.VisitSingleTargetSingleSubscript(node, ctx);
            }

            protected override void BeforeChildren(PySingleTargetSingleSubscript node, TContext ctx)
            {
                owner.BeforeChildrenSingleTargetSingleSubscript(node, ctx);
            }

            protected override void AfterChildren(PySingleTargetSingleSubscript node, TContext ctx)
            {
                owner.AfterChildrenSingleTargetSingleSubscript(node, ctx);
            }

            /// <summary>
            /// EnterNode is relayed separately from Visit, so a provider that handles subscript
            /// targets in one of them does not get the other for free.
            /// </summary>
            protected override void EnterNode(PySingleTargetSingleSubscript node, TContext ctx)
            {
                owner.EnterNodeSingleTargetSingleSubscript(node, ctx);
            }

            protected override void ExitNode(PySingleTargetSingleSubscript node, TContext ctx)
            {
                owner.ExitNodeSingleTargetSingleSubscript(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PyStarAtomBStar. This delegate and the next three serve the four
        /// StarAtom node types (BStar, Name, PStar, PTarget), each reaching a distinct family of
        /// provider methods.
        /// </summary>
        private class StarAtomBStarDelegate: AstDelegate<PyStarAtomBStar, TContext>
        {
            public StarAtomBStarDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            protected override void Visit(PyStarAtomBStar node, TContext ctx)
            {
                owner.VisitStarAtomBStar(node, ctx);
            }

            /// <summary>
            /// The context is passed through to BeforeChildrenStarAtomBStar without change. Any
            /// per-node setup the provider records there must go into the context or into the
            /// provider itself, since the delegate keeps nothing.
            /// </summary>
            protected override void BeforeChildren(PyStarAtomBStar node, TContext ctx)
            {
                owner.BeforeChildrenStarAtomBStar(node, ctx);
            }

            protected override void AfterChildren(PyStarAtomBStar node, TContext ctx)
            {
                owner.AfterChildrenStarAtomBStar(node, ctx);
            }

            protected override void EnterNode(PyStarAtomBStar node, TContext ctx)
            {
                owner.EnterNodeStarAtomBStar(node, ctx);
            }

            protected override void ExitNode(PyStarAtomBStar node, TContext ctx)
            {
                owner.ExitNodeStarAtomBStar(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PyStarAtomName to the provider's StarAtomName methods.
        /// </summary>
        private class StarAtomNameDelegate: AstDelegate<PyStarAtomName, TContext>
        {
            public StarAtomNameDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            protected override void Visit(PyStarAtomName node, TContext ctx)
            {
                owner.VisitStarAtomName(node, ctx);
            }

            protected override void BeforeChildren(PyStarAtomName node, TContext ctx)
            {
                owner.BeforeChildrenStarAtomName(node, ctx);
            }

            protected override void AfterChildren(PyStarAtomName node, TContext ctx)
            {
                // After-children hook for name atoms. The delegate performs no check on node, so a
                // null node would reach the provider method unchanged.
                owner.AfterChildrenStarAtomName(node, ctx);
            }

            protected override void EnterNode(PyStarAtomName node, TContext ctx)
            {
                owner.EnterNodeStarAtomName(node, ctx);
            }

            protected override void ExitNode(PyStarAtomName node, TContext ctx)
            {
                owner.ExitNodeStarAtomName(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PyStarAtomPStar to the StarAtomPStar provider methods. Apart from the
        /// node type, it matches the BStar delegate line for line.
        /// </summary>
        private class StarAtomPStarDelegate: AstDelegate<PyStarAtomPStar, TContext>
        {
            public StarAtomPStarDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            protected override void Visit(PyStarAtomPStar node, TContext ctx)
            {
                owner.VisitStarAtomPStar(node, ctx);
            }

            protected override void BeforeChildren(PyStarAtomPStar node, TContext ctx)
            {
                owner.BeforeChildrenStarAtomPStar(node, ctx);
            }

            protected override void AfterChildren(PyStarAtomPStar node, TContext ctx)
            {
                owner.AfterChildrenStarAtomPStar(node, ctx);
            }

            /// <summary>
            /// Forwards entry into a PyStarAtomPStar node. The delegate records nothing about
            /// entry, so pairing it with ExitNodeStarAtomPStar is up to the provider.
            /// </summary>
            protected override void EnterNode(PyStarAtomPStar node, TContext ctx)
            {
                owner.EnterNodeStarAtomPStar(node, ctx);
            }

            protected override void ExitNode(PyStarAtomPStar node, TContext ctx)
            {
                owner.ExitNodeStarAtomPStar(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PyStarAtomPTarget, the last of the four StarAtom delegates.
        /// </summary>
        private class StarAtomPTargetDelegate: AstDelegate<PyStarAtomPTarget, TContext>
        {
            public StarAtomPTargetDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            protected override void Visit(PyStarAtomPTarget node, TContext ctx)
            {
                owner.VisitStarAtomPTarget(node, ctx);
            }

            protected override void BeforeChildren(PyStarAtomPTarget node, TContext ctx)
            {
                owner.BeforeChildrenStarAtomPTarget(node, ctx);
            }

            protected override void AfterChildren(PyStarAtomPTarget node, TContext ctx)
            {
                owner.AfterChildrenStarAtomPTarget(node, ctx);
            }

            protected override void EnterNode(PyStarAtomPTarget node, TContext ctx)
            {
                owner.EnterNodeStarAtomPTarget(node, ctx);
            }

            /// <summary>
            /// Exit hook for PTarget atoms; the owner field set in the constructor is the only
            /// state read here.
            /// </summary>
            protected override void ExitNode(PyStarAtomPTarget node, TContext ctx)
            {
                owner.ExitNodeStarAtomPTarget(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PyStarTargetStar to the provider's StarTargetStar methods. It and the
        /// next delegate split star targets into the Star and WithStarAtom node types.
        /// </summary>
        private class StarTargetStarDelegate: AstDelegate<PyStarTargetStar, TContext>
        {
            public StarTargetStarDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Visit for PyStarTargetStar reaches only VisitStarTargetStar, and the StarAtom
            /// methods above are not called from here. Any handling shared between star targets and
            /// star atoms has to be arranged by the provider.
            /// </summary>
            protected override void Visit(PyStarTargetStar node, TContext ctx)
            {
                owner.VisitStarTargetStar(node, ctx);
            }

            protected override void BeforeChildren(PyStarTargetStar node, TContext ctx)
            {
                owner.BeforeChildrenStarTargetStar(node, ctx);
            }

            protected override void AfterChildren(PyStarTargetStar node, TContext ctx)
            {
                owner.AfterChildrenStarTargetStar(node, ctx);
            }

            protected override void EnterNode(PyStarTargetStar node, TContext ctx)
            {
                owner.EnterNodeStarTargetStar(node, ctx);
            }

            protected override void ExitNode(PyStarTargetStar node, TContext ctx)
            {
                owner.ExitNodeStarTargetStar(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PyStarTargetWithStarAtom to the StarTargetWithStarAtom provider
        /// methods.
        /// </summary>
        private class StarTargetWithStarAtomDelegate: AstDelegate<PyStarTargetWithStarAtom, TContext>
        {
            public StarTargetWithStarAtomDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            protected override void Visit(PyStarTargetWithStarAtom node, TContext ctx)
            {
                owner.VisitStarTargetWithStarAtom(node, ctx);
            }

            /// <summary>
            /// Before-children hook for this node type. The provider receives the node typed as
            /// PyStarTargetWithStarAtom, exactly as the override got it.
            /// </summary>
            protected override void BeforeChildren(PyStarTargetWithStarAtom node, TContext ctx)
            {
                owner.BeforeChildrenStarTargetWithStarAtom(node, ctx);
            }

            protected override void AfterChildren(PyStarTargetWithStarAtom node, TContext ctx)
            {
                owner.AfterChildrenStarTargetWithStarAtom(node, ctx);
            }

            protected override void EnterNode(PyStarTargetWithStarAtom node, TContext ctx)
            {
                owner.EnterNodeStarTargetWithStarAtom(node, ctx);
            }

            protected override void ExitNode(PyStarTargetWithStarAtom node, TContext ctx)
            {
                owner.ExitNodeStarTargetWithStarAtom(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PyStarTargetsSeq. It is one of the StarTargets delegates here (Seq,
        /// Single, TupleSequence, TupleSingle, plus the exit-only ListSeq one at the top), each
        /// mapped to its own provider methods.
        /// </summary>
        private class StarTargetsSeqDelegate: AstDelegate<PyStarTargetsSeq, TContext>
        {
            public StarTargetsSeqDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// TContext here is the enclosing provider's type parameter, so delegate and provider
            /// always agree on the context type, and no conversion happens on the way through.
            /// </summary>
            protected override void Visit(PyStarTargetsSeq node, TContext ctx)
            {
                owner.VisitStarTargetsSeq(node, ctx);
            }

            protected override void BeforeChildren(PyStarTargetsSeq node, TContext ctx)
            {
                owner.BeforeChildrenStarTargetsSeq(node, ctx);
            }

            protected override void AfterChildren(PyStarTargetsSeq node, TContext ctx)
            {
                owner.AfterChildrenStarTargetsSeq(node, ctx);
            }

            protected override void EnterNode(PyStarTargetsSeq node, TContext ctx)
            {
                owner.EnterNodeStarTargetsSeq(node, ctx);
            }

            protected override void ExitNode(PyStarTargetsSeq node, TContext ctx)
            {
                owner.ExitNodeStarTargetsSeq(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PyStarTargetsSingle to the StarTargetsSingle provider methods.
        /// </summary>
        private class StarTargetsSingleDelegate: AstDelegate<PyStarTargetsSingle, TContext>
        {
            public StarTargetsSingleDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            protected override void Visit(PyStarTargetsSingle node, TContext ctx)
            {
                owner.VisitStarTargetsSingle(node, ctx);
            }

            protected override void BeforeChildren(PyStarTargetsSingle node, TContext ctx)
            {
                owner.BeforeChildrenStarTargetsSingle(node, ctx);
            }

            /// <summary>
            /// The call is made directly, with no try/finally. If BeforeChildrenStarTargetsSingle
            /// sets up state and a later hook throws, nothing here undoes it.
            /// </summary>
            protected override void AfterChildren(PyStarTargetsSingle node, TContext ctx)
            {
                owner.AfterChildrenStarTargetsSingle(node, ctx);
            }

            protected override void EnterNode(PyStarTargetsSingle node, TContext ctx)
            {
                owner.EnterNodeStarTargetsSingle(node, ctx);
            }

            protected override void ExitNode(PyStarTargetsSingle node, TContext ctx)
            {
                owner.ExitNodeStarTargetsSingle(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PyStarTargetsTupleSequence to the StarTargetsTupleSequence provider
        /// methods. Despite the similar name, it handles a different node type from
        /// PyStarTargetsSeq above.
        /// </summary>
        private class StarTargetsTupleSequenceDelegate: AstDelegate<PyStarTargetsTupleSequence, TContext>
        {
            public StarTargetsTupleSequenceDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            protected override void Visit(PyStarTargetsTupleSequence node, TContext ctx)
            {
                owner.VisitStarTargetsTupleSequence(node, ctx);
            }

            protected override void BeforeChildren(PyStarTargetsTupleSequence node, TContext ctx)
            {
                owner.BeforeChildrenStarTargetsTupleSequence(node, ctx);
            }

            protected override void AfterChildren(PyStarTargetsTupleSequence node, TContext ctx)
            {
                owner.AfterChildrenStarTargetsTupleSequence(node, ctx);
            }

            /// <summary>
            /// The provider call uses the owner stored at construction, and the delegate never
            /// rebinds it. All five hooks for this type therefore reach the same provider instance.
            /// </summary>
            protected override void EnterNode(PyStarTargetsTupleSequence node, TContext ctx)
            {
                owner.EnterNodeStarTargetsTupleSequence(node, ctx);
            }

            protected override void ExitNode(PyStarTargetsTupleSequence node, TContext ctx)
            {
                owner.ExitNodeStarTargetsTupleSequence(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PyStarTargetsTupleSingle to the StarTargetsTupleSingle provider
        /// methods.
        /// </summary>
        private class StarTargetsTupleSingleDelegate: AstDelegate<PyStarTargetsTupleSingle, TContext>
        {
            public StarTargetsTupleSingleDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            protected override void Visit(PyStarTargetsTupleSingle node, TContext ctx)
            {
                owner.VisitStarTargetsTupleSingle(node, ctx);
            }

            protected override void BeforeChildren(PyStarTargetsTupleSingle node, TContext ctx)
            {
                owner.BeforeChildrenStarTargetsTupleSingle(node, ctx);
            }

            protected override void AfterChildren(PyStarTargetsTupleSingle node, TContext ctx)
            {
                owner.AfterChildrenStarTargetsTupleSingle(node, ctx);
            }

            protected override void EnterNode(PyStarTargetsTupleSingle node, TContext ctx)
            {
                owner.EnterNodeStarTargetsTupleSingle(node, ctx);
            }

            /// <summary>
            /// Exit hook for single-element tuple targets. Like every override here it returns
            /// void, so this delegate hands nothing back to its caller, and any outcome must be
            /// recorded by the provider itself.
            /// </summary>
            protected override void ExitNode(PyStarTargetsTupleSingle node, TContext ctx)
            {
                owner.ExitNodeStarTargetsTupleSingle(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PyTWSABrace. This and the next two delegates cover the TWSA node types
        /// Brace, Dot and Star, each bound to its own TWSA-suffixed provider methods.
        /// </summary>
        private class TWSABraceDelegate: AstDelegate<PyTWSABrace, TContext>
        {
            public TWSABraceDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Visit for PyTWSABrace. The delegate adds nothing before or after the call, so the
            /// order of effects inside this hook is the provider's alone.
            /// </summary>
            protected override void Visit(PyTWSABrace node, TContext ctx)
            {
                owner.VisitTWSABrace(node, ctx);
            }

            protected override void BeforeChildren(PyTWSABrace node, TContext ctx)
            {
                owner.BeforeChildrenTWSABrace(node, ctx);
            }

            protected override void AfterChildren(PyTWSABrace node, TContext ctx)
            {
                owner.AfterChildrenTWSABrace(node, ctx);
            }

            protected override void EnterNode(PyTWSABrace node, TContext ctx)
            {
                owner.EnterNodeTWSABrace(node, ctx);
            }

            protected override void ExitNode(PyTWSABrace node, TContext ctx)
            {
                owner.ExitNodeTWSABrace(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PyTWSADot to the TWSADot provider methods.
        /// </summary>
        private class TWSADotDelegate: AstDelegate<PyTWSADot, TContext>
        {
            public TWSADotDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            protected override void Visit(PyTWSADot node, TContext ctx)
            {
                owner.VisitTWSADot(node, ctx);
            }

            /// <summary>
            /// Before-children hook for TWSADot nodes, relayed with the same owner and context
            /// handling as the other four hooks of this delegate.
            /// </summary>
            protected override void BeforeChildren(PyTWSADot node, TContext ctx)
            {
                owner.BeforeChildrenTWSADot(node, ctx);
            }

            protected override void AfterChildren(PyTWSADot node, TContext ctx)
            {
                owner.AfterChildrenTWSADot(node, ctx);
            }

            protected override void EnterNode(PyTWSADot node, TContext ctx)
            {
                owner.EnterNodeTWSADot(node, ctx);
            }

            protected override void ExitNode(PyTWSADot node, TContext ctx)
            {
                owner.ExitNodeTWSADot(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PyTWSAStar to the TWSAStar provider methods.
        /// </summary>
        private class TWSAStarDelegate: AstDelegate<PyTWSAStar, TContext>
        {
            public TWSAStarDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            protected override void Visit(PyTWSAStar node, TContext ctx)
            {
                owner.VisitTWSAStar(node, ctx);
            }

            protected override void BeforeChildren(PyTWSAStar node, TContext ctx)
            {
                owner.BeforeChildrenTWSAStar(node, ctx);
            }

            protected override void AfterChildren(PyTWSAStar node, TContext ctx)
            {
                // If AfterChildrenTWSAStar is renamed on the provider without changing this line,
                // compilation breaks, which keeps the two in step.
                owner.AfterChildrenTWSAStar(node, ctx);
            }

            protected override void EnterNode(PyTWSAStar node, TContext ctx)
            {
                owner.EnterNodeTWSAStar(node, ctx);
            }

            protected override void ExitNode(PyTWSAStar node, TContext ctx)
            {
                owner.ExitNodeTWSAStar(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PyTPrimary using the provider's TPrimary methods, not the
        /// TPrimaryBracedSlices or TPrimaryDotName methods reached by the delegates at the top.
        /// </summary>
        private class TPrimaryDelegate: AstDelegate<PyTPrimary, TContext>
        {
            public TPrimaryDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            protected override void Visit(PyTPrimary node, TContext ctx)
            {
                owner.VisitTPrimary(node, ctx);
            }

            protected override void BeforeChildren(PyTPrimary node, TContext ctx)
            {
                owner.BeforeChildrenTPrimary(node, ctx);
            }

            protected override void AfterChildren(PyTPrimary node, TContext ctx)
            {
                owner.AfterChildrenTPrimary(node, ctx);
            }

            /// <summary>
            /// Entry hook for PyTPrimary nodes. Each delegate calls only its own provider method,
            /// so handling here is independent of the TPrimaryBracedSlices and TPrimaryDotName
            /// entry hooks.
            /// </summary>
            protected override void EnterNode(PyTPrimary node, TContext ctx)
            {
                owner.EnterNodeTPrimary(node, ctx);
            }

            protected override void ExitNode(PyTPrimary node, TContext ctx)
            {
                owner.ExitNodeTPrimary(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PyTPSBracedSlices. This and the next three delegates serve the TPS node
        /// types BracedSlices, DotName, GenExp and Par, each reaching its own TPS-suffixed provider
        /// methods.
        /// </summary>
        private class TPSBracedSlicesDelegate: AstDelegate<PyTPSBracedSlices, TContext>
        {
            public TPSBracedSlicesDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            protected override void Visit(PyTPSBracedSlices node, TContext ctx)
            {
                owner.VisitTPSBracedSlices(node, ctx);
            }

            protected override void BeforeChildren(PyTPSBracedSlices node, TContext ctx)
            {
                owner.BeforeChildrenTPSBracedSlices(node, ctx);
            }

            protected override void AfterChildren(PyTPSBracedSlices node, TContext ctx)
            {
                owner.AfterChildrenTPSBracedSlices(node, ctx);
            }

            protected override void EnterNode(PyTPSBracedSlices node, TContext ctx)
            {
                owner.EnterNodeTPSBracedSlices(node, ctx);
            }

            protected override void ExitNode(PyTPSBracedSlices node, TContext ctx)
            {
                owner.ExitNodeTPSBracedSlices(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PyTPSDotName to the TPSDotName provider methods. These are separate
        /// from the TPrimaryDotName methods used for PyTPrimaryDotName.
        /// </summary>
        private class TPSDotNameDelegate: AstDelegate<PyTPSDotName, TContext>
        {
            public TPSDotNameDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            protected override void Visit(PyTPSDotName node, TContext ctx)
            {
                owner.VisitTPSDotName(node, ctx);
            }

            protected override void BeforeChildren(PyTPSDotName node, TContext ctx)
            {
                owner.BeforeChildrenTPSDotName(node, ctx);
            }

            protected override void AfterChildren(PyTPSDotName node, TContext ctx)
            {
                owner.AfterChildrenTPSDotName(node, ctx);
            }

            protected override void EnterNode(PyTPSDotName node, TContext ctx)
            {
                owner.EnterNodeTPSDotName(node, ctx);
            }

            protected override void ExitNode(PyTPSDotName node, TContext ctx)
            {
                owner.ExitNodeTPSDotName(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PyTPSGenExp to the TPSGenExp provider methods.
        /// </summary>
        private class TPSGenExpDelegate: AstDelegate<PyTPSGenExp, TContext>
        {
            public TPSGenExpDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            protected override void Visit(PyTPSGenExp node, TContext ctx)
            {
                owner.VisitTPSGenExp(node, ctx);
            }

            /// <summary>
            /// Before-children hook for TPSGenExp nodes. The delegate passes the typed node, so the
            /// provider method needs no downcast to reach PyTPSGenExp members.
            /// </summary>
            protected override void BeforeChildren(PyTPSGenExp node, TContext ctx)
            {
                owner.BeforeChildrenTPSGenExp(node, ctx);
            }

            protected override void AfterChildren(PyTPSGenExp node, TContext ctx)
            {
                owner.AfterChildrenTPSGenExp(node, ctx);
            }

            protected override void EnterNode(PyTPSGenExp node, TContext ctx)
            {
                owner.EnterNodeTPSGenExp(node, ctx);
            }

            protected override void ExitNode(PyTPSGenExp node, TContext ctx)
            {
                owner.ExitNodeTPSGenExp(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PyTPSPar to the TPSPar provider methods; it is the last of the four TPS
        /// delegates.
        /// </summary>
        private class TPSParDelegate: AstDelegate<PyTPSPar, TContext>
        {
            public TPSParDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            protected override void Visit(PyTPSPar node, TContext ctx)
            {
                owner.VisitTPSPar(node, ctx);
            }

            protected override void BeforeChildren(PyTPSPar node, TContext ctx)
            {
                owner.BeforeChildrenTPSPar(node, ctx);
            }

            protected override void AfterChildren(PyTPSPar node, TContext ctx)
            {
                owner.AfterChildrenTPSPar(node, ctx);
            }

            protected override void EnterNode(PyTPSPar node, TContext ctx)
            {
                owner.EnterNodeTPSPar(node, ctx);
            }

            protected override void ExitNode(PyTPSPar node, TContext ctx)
            {
                owner.ExitNodeTPSPar(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PyGroupNamedExpr. It and the next delegate cover the two group node
        /// types, PyGroupNamedExpr and PyGroupYieldExpr, each with its own provider methods.
        /// </summary>
        private class GroupNamedExprDelegate: AstDelegate<PyGroupNamedExpr, TContext>
        {
            public GroupNamedExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Visit for PyGroupNamedExpr. A provider that leaves VisitGroupNamedExpr empty still
            /// gets the enter, exit and children hooks below whenever the traversal invokes them.
            /// </summary>
            protected override void Visit(PyGroupNamedExpr node, TContext ctx)
            {
                owner.VisitGroupNamedExpr(node, ctx);
            }

            protected override void BeforeChildren(PyGroupNamedExpr node, TContext ctx)
            {
                owner.BeforeChildrenGroupNamedExpr(node, ctx);
            }

            protected override void AfterChildren(PyGroupNamedExpr node, TContext ctx)
            {
                owner.AfterChildrenGroupNamedExpr(node, ctx);
            }

            protected override void EnterNode(PyGroupNamedExpr node, TContext ctx)
            {
                owner.EnterNodeGroupNamedExpr(node, ctx);
            }

            protected override void ExitNode(PyGroupNamedExpr node, TContext ctx)
            {
                owner.ExitNodeGroupNamedExpr(node, ctx);
            }
        }
        /// <summary>
        /// Relays hooks for PyGroupYieldExpr to the GroupYieldExpr provider methods.
        /// </summary>
        private class GroupYieldExprDelegate: AstDelegate<PyGroupYieldExpr, TContext>
        {
            public GroupYieldExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            protected override void Visit(PyGroupYieldExpr node, TContext ctx)
            {
                owner.VisitGroupYieldExpr(node, ctx);
            }

            protected override void BeforeChildren(PyGroupYieldExpr node, TContext ctx)
            {
                owner.BeforeChildrenGroupYieldExpr(node, ctx);
            }

            protected override void AfterChildren(PyGroupYieldExpr node, TContext ctx)
            {
                owner.AfterChildrenGroupYieldExpr(node, ctx);
            }

            protected override void EnterNode(PyGroupYieldExpr node, TContext ctx)
            {
                owner.EnterNodeGroupYieldExpr(node, ctx);
            }

            protected override void ExitNode(PyGroupYieldExpr node, TContext ctx)
            {
                owner.ExitNodeGroupYieldExpr(node, ctx);
            }
        }
        private partial class AtomEllipsisDelegate: AstDelegate<PyAtomEllipsis, TContext>
        {
            /// <summary>
            /// Keeps the provider as owner and gives the request to the AstDelegate base, in the
            /// same way as the other delegates.
            /// </summary>
            public AtomEllipsisDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Visit is the one hook overridden in this class body. It hands PyAtomEllipsis nodes
            /// to the provider's VisitAtomEllipsis with the context unchanged.
            /// </summary>
            protected override void Visit(PyAtomEllipsis node, TContext ctx)
            {
                owner.VisitAtomEllipsis(node, ctx);
            }
        }
    }
}
