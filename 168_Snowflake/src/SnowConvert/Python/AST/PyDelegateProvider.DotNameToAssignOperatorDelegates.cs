/*
 * Routes visitor hooks for the Python tree's assignment-target, dotted-name and assign-operator
 * nodes to methods on the enclosing PyDelegateProvider. Each nested class derives from AstDelegate
 * for one node type and overrides hook methods. Each override calls an owner method named by the
 * hook followed by the node type name without its Py prefix, passing the node and context through
 * untouched. The delegates declare no field besides the owner reference, so behaviour lives in the
 * provider methods and in whatever the context carries. When the hooks fire, and in what order, is
 * decided by the code that invokes these overrides.
 */
using Zenletia.Common.Tools;

#nullable disable
namespace Snowflake.SnowConvert.Python.AST;

/// <summary>
///     Class that contains all the methods from each grammar terminal. This is used to implement the visitor pattern.
/// </summary>
/// <typeparam name="TContext">The context that is traveled between nodes right before and right after transform.</typeparam>
public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    private partial class DelTargetsDelegate : AstDelegate<PyDelTargets, TContext>
    {
        /// <summary>
        /// Hands the entry hook for a PyDelTargets node to the provider's EnterNodeDelTargets
        /// without inspecting either argument, so a null node or context reaches the provider
        /// method as is.
        /// </summary>
        protected override void EnterNode(PyDelTargets node, TContext ctx)
        {
            owner.EnterNodeDelTargets(node, ctx);
        }

        /// <summary>
        /// The exit hook goes to ExitNodeDelTargets. Nothing here catches exceptions, so one thrown
        /// by the provider method propagates out of this override.
        /// </summary>
        protected override void ExitNode(PyDelTargets node, TContext ctx)
        {
            owner.ExitNodeDelTargets(node, ctx);
        }
    }


    /// <summary>
    /// Adapter for PyDotName nodes. The overrides take a PyDotName parameter, so the node needs no
    /// cast before it is relayed, and this class only forwards the five hooks to the provider.
    /// </summary>
    private class DotNameDelegate : AstDelegate<PyDotName, TContext>
    {
        /// <summary>
        /// Provider passed in at construction, fixed because the field is readonly. The class is
        /// nested inside PyDelegateProvider, so it may call the provider's private and protected
        /// members through this field. Nullable checks are disabled for the file, so nothing flags
        /// a null here, and a null would surface as a NullReferenceException at the first hook.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;

        /// <summary>
        /// The visitor request goes straight to the AstDelegate base constructor, and owner is
        /// assigned only after that constructor returns. While the base constructor runs, owner is
        /// therefore still unset.
        /// </summary>
        public DotNameDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Relays to VisitDotName. This override adds nothing before or after the call, so the
        /// provider method alone decides what visiting a PyDotName does.
        /// </summary>
        protected override void Visit(PyDotName node, TContext ctx)
        {
            owner.VisitDotName(node, ctx);
        }

        /// <summary>
        /// The before-children and after-children hooks map to provider methods with the matching
        /// prefix. When they run relative to the node's children is set by whatever invokes the
        /// overrides; this class only forwards them.
        /// </summary>
        protected override void BeforeChildren(PyDotName node, TContext ctx)
        {
            owner.BeforeChildrenDotName(node, ctx);
        }

        protected override void AfterChildren(PyDotName node, TContext ctx)
        {
            owner.AfterChildrenDotName(node, ctx);
        }

        /// <summary>
        /// Entry and exit are relayed separately from Visit, so a provider can act on a PyDotName
        /// at several hook points without this class tracking which one came first.
        /// </summary>
        protected override void EnterNode(PyDotName node, TContext ctx)
        {
            owner.EnterNodeDotName(node, ctx);
        }

        protected override void ExitNode(PyDotName node, TContext ctx)
        {
            owner.ExitNodeDotName(node, ctx);
        }
    }


    /// <summary>
    /// Same forwarding shape for PyStarTargetsListSeq nodes. The provider methods are found by
    /// name, as hook plus the node type name without Py. Renaming the node type therefore means
    /// renaming five provider methods together with these calls.
    /// </summary>
    private class StarTargetsListSeqDelegate : AstDelegate<PyStarTargetsListSeq, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        /// <summary>
        /// Both arguments are taken as given: request is handed to AstDelegate unchanged, and owner
        /// is stored without a null check.
        /// </summary>
        public StarTargetsListSeqDelegate(PyDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The provider method receives the same node this delegate was given, so any edit it makes
        /// to the node is made on the instance the traversal holds.
        /// </summary>
        protected override void Visit(PyStarTargetsListSeq node, TContext ctx)
        {
            owner.VisitStarTargetsListSeq(node, ctx);
        }

        protected override void BeforeChildren(PyStarTargetsListSeq node, TContext ctx)
        {
            owner.BeforeChildrenStarTargetsListSeq(node, ctx);
        }

        protected override void AfterChildren(PyStarTargetsListSeq node, TContext ctx)
        {
            owner.AfterChildrenStarTargetsListSeq(node, ctx);
        }

        protected override void EnterNode(PyStarTargetsListSeq node, TContext ctx)
        {
            owner.EnterNodeStarTargetsListSeq(node, ctx);
        }

        protected override void ExitNode(PyStarTargetsListSeq node, TContext ctx)
        {
            owner.ExitNodeStarTargetsListSeq(node, ctx);
        }
    }


    /// <summary>
    /// Relays hooks for PyTPrimaryBracedSlices nodes. As a nested class of a generic type, it
    /// shares the provider's TContext, which lets ctx flow to the provider methods with no
    /// conversion.
    /// </summary>
    private class TPrimaryBracedSlicesDelegate : AstDelegate<PyTPrimaryBracedSlices, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public TPrimaryBracedSlicesDelegate(PyDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// A one-line relay like its siblings. A different result for this node type comes from
        /// overriding VisitTPrimaryBracedSlices in the provider, not from editing this method.
        /// </summary>
        protected override void Visit(PyTPrimaryBracedSlices node, TContext ctx)
        {
            owner.VisitTPrimaryBracedSlices(node, ctx);
        }

        protected override void BeforeChildren(PyTPrimaryBracedSlices node, TContext ctx)
        {
            owner.BeforeChildrenTPrimaryBracedSlices(node, ctx);
        }

        protected override void AfterChildren(PyTPrimaryBracedSlices node, TContext ctx)
        {
            owner.AfterChildrenTPrimaryBracedSlices(node, ctx);
        }

        protected override void EnterNode(PyTPrimaryBracedSlices node, TContext ctx)
        {
            owner.EnterNodeTPrimaryBracedSlices(node, ctx);
        }

        protected override void ExitNode(PyTPrimaryBracedSlices node, TContext ctx)
        {
            owner.ExitNodeTPrimaryBracedSlices(node, ctx);
        }
    }


    /// <summary>
    /// Relays hooks for PyTPrimaryDotName nodes. This is separate from DotNameDelegate, so the two
    /// node types reach different provider methods, for example VisitTPrimaryDotName versus
    /// VisitDotName. Changing one set of methods leaves the other node type untouched.
    /// </summary>
    private class TPrimaryDotNameDelegate : AstDelegate<PyTPrimaryDotName, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        /// <summary>
        /// The constructor follows the pattern above: the request goes to the base, then owner is
        /// stored.
        /// </summary>
        public TPrimaryDotNameDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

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

        protected override void ExitNode(PyTPrimaryDotName node, TContext ctx)
        {
            owner.ExitNodeTPrimaryDotName(node, ctx);
        }
    }


    /// <summary>
    /// Relays the five hooks for PySingleSubsAttribTargetBrace nodes. Its Dot counterpart follows
    /// with its own provider methods, so the two node types can differ only through those methods.
    /// </summary>
    private class SingleSubsAttribTargetBraceDelegate : AstDelegate<PySingleSubsAttribTargetBrace, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public SingleSubsAttribTargetBraceDelegate(PyDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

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
    /// Dot counterpart of the previous delegate. Its hooks go to the provider methods ending in
    /// SingleSubsAttribTargetDot, never to the Brace ones.
    /// </summary>
    private class SingleSubsAttribTargetDotDelegate : AstDelegate<PySingleSubsAttribTargetDot, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public SingleSubsAttribTargetDotDelegate(PyDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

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
    /// Relays hooks for PySingleTargetName nodes. The class is private, so only code inside
    /// PyDelegateProvider can create it, and it is reachable from outside only through whatever the
    /// provider exposes.
    /// </summary>
    private class SingleTargetNameDelegate : AstDelegate<PySingleTargetName, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public SingleTargetNameDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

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
    /// Relays hooks for PySingleTargetPSingle nodes. Every override in this file returns void, so
    /// whatever a provider method produces must be recorded on the node, the context or the
    /// provider, because it cannot come back through the hook.
    /// </summary>
    private class SingleTargetPSingleDelegate : AstDelegate<PySingleTargetPSingle, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public SingleTargetPSingleDelegate(PyDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PySingleTargetPSingle node, TContext ctx)
        {
            owner.VisitSingleTargetPSingle(node, ctx);
        }

        protected override void BeforeChildren(PySingleTargetPSingle node, TContext ctx)
        {
            owner.BeforeChildrenSingleTargetPSingle(node, ctx);
        }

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
    /// Relays hooks for PySingleTargetSingleSubscript nodes to provider methods named with the
    /// SingleTargetSingleSubscript suffix.
    /// </summary>
    private class SingleTargetSingleSubscriptDelegate : AstDelegate<PySingleTargetSingleSubscript, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public SingleTargetSingleSubscriptDelegate(PyDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Like every relay here, this override never calls the base implementation. The only work
        /// done on a Visit for this node type is whatever the provider method performs.
        /// </summary>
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
    /// First of four star-atom delegates, this one for PyStarAtomBStar. Each star-atom node type
    /// has its own delegate and its own provider method set, so they can be handled independently.
    /// </summary>
    private class StarAtomBStarDelegate : AstDelegate<PyStarAtomBStar, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public StarAtomBStarDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Because the call targets owner and not this delegate, the delegate stays stateless
        /// between calls. It can therefore serve any number of nodes of its type without reset.
        /// </summary>
        protected override void Visit(PyStarAtomBStar node, TContext ctx)
        {
            owner.VisitStarAtomBStar(node, ctx);
        }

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
    /// Star-atom delegate for PyStarAtomName nodes, following the same relay pattern.
    /// </summary>
    private class StarAtomNameDelegate : AstDelegate<PyStarAtomName, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public StarAtomNameDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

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
    /// Star-atom delegate for PyStarAtomPStar nodes. Its methods end in StarAtomPStar, which
    /// differs from the PyStarAtomBStar set by one letter, so a typo in either call would bind to
    /// the wrong handler if such a method existed.
    /// </summary>
    private class StarAtomPStarDelegate : AstDelegate<PyStarAtomPStar, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public StarAtomPStarDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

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
    /// Last star-atom delegate, for PyStarAtomPTarget nodes.
    /// </summary>
    private class StarAtomPTargetDelegate : AstDelegate<PyStarAtomPTarget, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public StarAtomPTargetDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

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

        protected override void ExitNode(PyStarAtomPTarget node, TContext ctx)
        {
            owner.ExitNodeStarAtomPTarget(node, ctx);
        }
    }


    /// <summary>
    /// Relays hooks for PyStarTargetsTupleSequence nodes. This delegate and the tuple-single one
    /// that follows route to separate provider methods, so their handling can differ.
    /// </summary>
    private class StarTargetsTupleSequenceDelegate : AstDelegate<PyStarTargetsTupleSequence, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public StarTargetsTupleSequenceDelegate(PyDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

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
    /// Relays hooks for PyStarTargetsTupleSingle nodes.
    /// </summary>
    private class StarTargetsTupleSingleDelegate : AstDelegate<PyStarTargetsTupleSingle, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        /// <summary>
        /// The constructor signature matches the other delegates, taking the provider and the
        /// visitor request in that order.
        /// </summary>
        public StarTargetsTupleSingleDelegate(PyDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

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

        protected override void ExitNode(PyStarTargetsTupleSingle node, TContext ctx)
        {
            owner.ExitNodeStarTargetsTupleSingle(node, ctx);
        }
    }


    /// <summary>
    /// Relays hooks for PyStarTargetsSeq nodes. It is distinct from PyStarTargetsListSeq, whose
    /// delegate appears earlier with its own provider methods.
    /// </summary>
    private class StarTargetsSeqDelegate : AstDelegate<PyStarTargetsSeq, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public StarTargetsSeqDelegate(PyDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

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
    /// Relays hooks for PyStarTargetsSingle nodes. Its methods are separate from those of
    /// PyStarTargetsTupleSingle despite the similar name.
    /// </summary>
    private class StarTargetsSingleDelegate : AstDelegate<PyStarTargetsSingle, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public StarTargetsSingleDelegate(PyDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyStarTargetsSingle node, TContext ctx)
        {
            owner.VisitStarTargetsSingle(node, ctx);
        }

        protected override void BeforeChildren(PyStarTargetsSingle node, TContext ctx)
        {
            owner.BeforeChildrenStarTargetsSingle(node, ctx);
        }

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
    /// Relays hooks for PyStarTargetStar nodes, which differ from PyStarTargetsSingle and the other
    /// plural-named types above.
    /// </summary>
    private class StarTargetStarDelegate : AstDelegate<PyStarTargetStar, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public StarTargetStarDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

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
    /// Relays hooks for PyStarTargetWithStarAtom nodes. The TWSA delegates that follow handle
    /// separate node types with their own method sets.
    /// </summary>
    private class StarTargetWithStarAtomDelegate : AstDelegate<PyStarTargetWithStarAtom, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public StarTargetWithStarAtomDelegate(PyDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyStarTargetWithStarAtom node, TContext ctx)
        {
            owner.VisitStarTargetWithStarAtom(node, ctx);
        }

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
    /// Relays hooks for PyTWSABrace nodes to provider methods ending in TWSABrace.
    /// </summary>
    private class TWSABraceDelegate : AstDelegate<PyTWSABrace, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public TWSABraceDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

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
    /// Relays hooks for PyTWSADot nodes. Keep its method suffix in step with the node type name if
    /// either is renamed.
    /// </summary>
    private class TWSADotDelegate : AstDelegate<PyTWSADot, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public TWSADotDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyTWSADot node, TContext ctx)
        {
            owner.VisitTWSADot(node, ctx);
        }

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
    /// Relays hooks for PyTWSAStar nodes.
    /// </summary>
    private class TWSAStarDelegate : AstDelegate<PyTWSAStar, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public TWSAStarDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The context argument is forwarded as received. A provider method that needs
        /// traversal-wide data reads it from ctx or from its own fields, since nothing is added
        /// here.
        /// </summary>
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
    /// Relays hooks for PyTPrimary nodes. The TPrimary-prefixed delegates above handle other node
    /// types with separate provider methods.
    /// </summary>
    private class TPrimaryDelegate : AstDelegate<PyTPrimary, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public TPrimaryDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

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
    /// First of four TPS delegates, this one for PyTPSBracedSlices. The four differ only in node
    /// type and method suffix.
    /// </summary>
    private class TPSBracedSlicesDelegate : AstDelegate<PyTPSBracedSlices, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public TPSBracedSlicesDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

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
    /// TPS delegate for PyTPSDotName nodes. It is separate from both DotNameDelegate and
    /// TPrimaryDotNameDelegate.
    /// </summary>
    private class TPSDotNameDelegate : AstDelegate<PyTPSDotName, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public TPSDotNameDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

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
    /// TPS delegate for PyTPSGenExp nodes.
    /// </summary>
    private class TPSGenExpDelegate : AstDelegate<PyTPSGenExp, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public TPSGenExpDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyTPSGenExp node, TContext ctx)
        {
            owner.VisitTPSGenExp(node, ctx);
        }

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
    /// Last TPS delegate, for PyTPSPar nodes.
    /// </summary>
    private class TPSParDelegate : AstDelegate<PyTPSPar, TContext>
    {
        private readonly PyDelegateProvider<TContext> owner;

        public TPSParDelegate(PyDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(PyTPSPar node, TContext ctx)
        {
            // Like the other relays, this passes control to the provider and returns as soon as
            // VisitTPSPar returns.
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


    private partial class AssignOperatorDelegate : AstDelegate<PyAssignOperator, TContext>
    {
        /// <summary>
        /// Provider reference for the PyAssignOperator delegate, set once by the constructor below.
        /// </summary>
        private readonly PyDelegateProvider<TContext> owner;

        public AssignOperatorDelegate(PyDelegateProvider<TContext> owner,
            Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Within this class declaration, only the Visit and BeforeChildren hooks of
        /// PyAssignOperator nodes are relayed; no AfterChildren, EnterNode or ExitNode override
        /// appears beside them.
        /// </summary>
        protected override void Visit(PyAssignOperator node, TContext ctx)
        {
            owner.VisitAssignOperator(node, ctx);
        }

        /// <summary>
        /// Relays to BeforeChildrenAssignOperator, passing the node and context unchanged like the
        /// other relays in this file.
        /// </summary>
        protected override void BeforeChildren(PyAssignOperator node, TContext ctx)
        {
            owner.BeforeChildrenAssignOperator(node, ctx);
        }
    }
}
