/*
 * Routes visitor callbacks for a set of Python syntax-tree node types to methods on the enclosing
 * abstract provider, which a concrete subclass must supply before it can be created. Each nested
 * delegate is bound to one node type through its AstDelegate base and keeps a readonly reference
 * to the provider that built it. Most delegates override five hooks (Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode), and each hook passes the node and context unchanged to
 * the provider method named after that hook and node type. The delegates hold no logic of their
 * own, so handling for a node type lives in the provider's methods. A delegate must get a non-null
 * owner before any hook runs, since every hook dereferences it.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Python.AST
{
    [DelegateProviderBase.DelegateProviderRoot(0, 306)]
    public abstract partial class PyDelegateProvider<TContext>
        : DelegateProviderBase<TContext>
    {
        #region Node Element Delegates

        private partial class ParamWithDefaultCommaDelegate : AstDelegate<PyParamWithDefaultComma, TContext>
        {
            /// <summary>
            /// Takes the provider that every hook of this delegate forwards to. request goes only
            /// to the AstDelegate base constructor, which finishes before the constructor body
            /// assigns owner.
            /// </summary>
            public ParamWithDefaultCommaDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                // No null check is made here, so a null owner shows up later as a
                // NullReferenceException on the first forwarded hook, not at construction.
                this.owner = owner;
            }

            /// <summary>
            /// The AstDelegate type argument fixes the node parameter to PyParamWithDefaultComma,
            /// so the provider method receives the typed node without a cast.
            /// </summary>
            protected override void Visit(
                PyParamWithDefaultComma node,
                TContext ctx)
            {
                // node and ctx are passed on unchanged and in the same order. Because the delegate
                // adds nothing, behaviour for this node type is changed in
                // VisitParamWithDefaultComma, not here.
                this.owner.VisitParamWithDefaultComma(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyParamWithDefaultComma node,
                TContext ctx)
            {
                // Each hook calls the provider method whose name joins the hook name and the node
                // name. Swapping two of these calls would still compile, because all five share
                // one signature, but it would run the wrong handler.
                this.owner.BeforeChildrenParamWithDefaultComma(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyParamWithDefaultComma node,
                TContext ctx)
            {
                // The hooks return void, so anything the provider works out for this node has to
                // be kept in ctx or in the provider itself.
                this.owner.AfterChildrenParamWithDefaultComma(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyParamWithDefaultComma node,
                TContext ctx)
            {
                // No try/catch surrounds the call, so an exception from the provider method leaves
                // this hook and reaches whatever invoked it.
                this.owner.EnterNodeParamWithDefaultComma(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyParamWithDefaultComma node,
                TContext ctx)
            {
                // ExitNodeParamWithDefaultComma is a separate provider method from
                // EnterNodeParamWithDefaultComma. This delegate carries nothing from one to the
                // other, so any pairing between them is up to the provider.
                this.owner.ExitNodeParamWithDefaultComma(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Binds PySlashComma nodes to the provider. It has the same shape as the other five-hook
        /// delegates here: a readonly owner, a constructor taking owner and request, and overrides
        /// that only forward.
        /// </summary>
        private class SlashCommaDelegate : AstDelegate<PySlashComma, TContext>
        {
            /// <summary>
            /// readonly, so once the constructor has run the delegate stays tied to one provider
            /// for its whole life.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// The class is private and nested, so only code inside PyDelegateProvider can call
            /// this constructor.
            /// </summary>
            public SlashCommaDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(
                PySlashComma node,
                TContext ctx)
            {
                // Hands the node to VisitSlashComma together with the caller's ctx. The delegate
                // itself never reads the node.
                this.owner.VisitSlashComma(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PySlashComma node,
                TContext ctx)
            {
                this.owner.BeforeChildrenSlashComma(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PySlashComma node,
                TContext ctx)
            {
                this.owner.AfterChildrenSlashComma(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PySlashComma node,
                TContext ctx)
            {
                this.owner.EnterNodeSlashComma(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PySlashComma node,
                TContext ctx)
            {
                // As a nested type, this delegate may call provider members that are not public,
                // so the SlashComma handlers need not be exposed outside the provider.
                this.owner.ExitNodeSlashComma(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Forwards the five hooks for PySlashLARPar nodes. The node name appears as it stands in
        /// every provider method called, so renaming the node type means updating five calls here
        /// as well.
        /// </summary>
        private class SlashLARParDelegate : AstDelegate<PySlashLARPar, TContext>
        {
            /// <summary>
            /// Holds the provider whose SlashLARPar methods receive every callback. It is the only
            /// field this class declares.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// owner and request play separate roles: request is handed to the AstDelegate base,
            /// and owner decides where callbacks land.
            /// </summary>
            public SlashLARParDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(
                PySlashLARPar node,
                TContext ctx)
            {
                // ctx is whatever the caller passed in. No constraint on TContext is declared for
                // this class, and the delegate never inspects ctx.
                this.owner.VisitSlashLARPar(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PySlashLARPar node,
                TContext ctx)
            {
                this.owner.BeforeChildrenSlashLARPar(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PySlashLARPar node,
                TContext ctx)
            {
                this.owner.AfterChildrenSlashLARPar(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PySlashLARPar node,
                TContext ctx)
            {
                // The enter hook has the same signature as the others, so the only thing tying it
                // to EnterNodeSlashLARPar is the method name written here.
                this.owner.EnterNodeSlashLARPar(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PySlashLARPar node,
                TContext ctx)
            {
                this.owner.ExitNodeSlashLARPar(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Connects PySlashNoDefault nodes to the provider's SlashNoDefault methods. To change how
        /// this node is handled, change those methods, since this delegate is private and only
        /// forwards.
        /// </summary>
        private class SlashNoDefaultDelegate : AstDelegate<PySlashNoDefault, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public SlashNoDefaultDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                // Stored once. A second provider would need its own delegate instance, because the
                // field cannot be reassigned.
                this.owner = owner;
            }

            protected override void Visit(
                PySlashNoDefault node,
                TContext ctx)
            {
                this.owner.VisitSlashNoDefault(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PySlashNoDefault node,
                TContext ctx)
            {
                // BeforeChildrenSlashNoDefault receives exactly the node and context given to this
                // override; the delegate neither wraps nor filters them.
                this.owner.BeforeChildrenSlashNoDefault(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PySlashNoDefault node,
                TContext ctx)
            {
                this.owner.AfterChildrenSlashNoDefault(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PySlashNoDefault node,
                TContext ctx)
            {
                // Like every hook here, this one does not check node for null before forwarding
                // it, so what happens with a null node depends on the provider method.
                this.owner.EnterNodeSlashNoDefault(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PySlashNoDefault node,
                TContext ctx)
            {
                this.owner.ExitNodeSlashNoDefault(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Delegate for PySlashWithDefault, a different node type from PySlashNoDefault. The two
        /// are routed to separate provider methods even though their delegates are written the same
        /// way.
        /// </summary>
        private class SlashWithDefaultDelegate : AstDelegate<PySlashWithDefault, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public SlashWithDefaultDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                // The delegate keeps no per-node state. Anything gathered while visiting
                // PySlashWithDefault nodes must go into ctx or the owner.
                this.owner = owner;
            }

            protected override void Visit(
                PySlashWithDefault node,
                TContext ctx)
            {
                this.owner.VisitSlashWithDefault(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PySlashWithDefault node,
                TContext ctx)
            {
                // Forwards to BeforeChildrenSlashWithDefault. Which of the five hooks the base
                // invokes, and in what order, is decided by AstDelegate, not by this class.
                this.owner.BeforeChildrenSlashWithDefault(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PySlashWithDefault node,
                TContext ctx)
            {
                this.owner.AfterChildrenSlashWithDefault(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PySlashWithDefault node,
                TContext ctx)
            {
                this.owner.EnterNodeSlashWithDefault(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PySlashWithDefault node,
                TContext ctx)
            {
                // ExitNodeSlashWithDefault receives the same ctx reference or value that the
                // caller passed here, with no copy or replacement made by the delegate.
                this.owner.ExitNodeSlashWithDefault(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Routes PyStarEtcKwds callbacks. It follows the same forwarding rule as its neighbours,
        /// with each hook name joined to StarEtcKwds to find the provider method.
        /// </summary>
        private class StarEtcKwdsDelegate : AstDelegate<PyStarEtcKwds, TContext>
        {
            /// <summary>
            /// Provider reference used by all five overrides. Reading it is the only work each
            /// override does besides the forwarding call.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Because owner is assigned after base(request) returns, owner is still unset while
            /// the AstDelegate constructor is running.
            /// </summary>
            public StarEtcKwdsDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(
                PyStarEtcKwds node,
                TContext ctx)
            {
                // VisitStarEtcKwds gets the typed PyStarEtcKwds node, so provider code can use
                // that type's members directly.
                this.owner.VisitStarEtcKwds(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyStarEtcKwds node,
                TContext ctx)
            {
                this.owner.BeforeChildrenStarEtcKwds(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyStarEtcKwds node,
                TContext ctx)
            {
                this.owner.AfterChildrenStarEtcKwds(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyStarEtcKwds node,
                TContext ctx)
            {
                // Forwarding the enter hook separately from Visit lets the provider react to
                // entering this node apart from visiting it. This delegate merges none of the
                // hooks.
                this.owner.EnterNodeStarEtcKwds(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyStarEtcKwds node,
                TContext ctx)
            {
                this.owner.ExitNodeStarEtcKwds(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Delegate for PyStarEtcMaybeDefault nodes. It exists so the generic AstDelegate machinery
        /// can reach the provider's StarEtcMaybeDefault methods, which take this node type.
        /// </summary>
        private class StarEtcMaybeDefaultDelegate : AstDelegate<PyStarEtcMaybeDefault, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public StarEtcMaybeDefaultDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                // The same provider instance can own many delegates, one per node type, and each
                // keeps only this reference back to it.
                this.owner = owner;
            }

            protected override void Visit(
                PyStarEtcMaybeDefault node,
                TContext ctx)
            {
                this.owner.VisitStarEtcMaybeDefault(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyStarEtcMaybeDefault node,
                TContext ctx)
            {
                // The arguments keep their order, node first and ctx second, matching every
                // provider method this file calls.
                this.owner.BeforeChildrenStarEtcMaybeDefault(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyStarEtcMaybeDefault node,
                TContext ctx)
            {
                this.owner.AfterChildrenStarEtcMaybeDefault(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyStarEtcMaybeDefault node,
                TContext ctx)
            {
                this.owner.EnterNodeStarEtcMaybeDefault(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyStarEtcMaybeDefault node,
                TContext ctx)
            {
                // The override returns as soon as the provider method returns; nothing runs after
                // it in this hook.
                this.owner.ExitNodeStarEtcMaybeDefault(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for PyStarEtcNoDefault. Its pattern matches PyStarEtcMaybeDefault but it
        /// is routed to a separate set of provider methods.
        /// </summary>
        private class StarEtcNoDefaultDelegate : AstDelegate<PyStarEtcNoDefault, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public StarEtcNoDefaultDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                // Set here and never changed, so every StarEtcNoDefault callback reaches the
                // provider that created this delegate.
                this.owner = owner;
            }

            protected override void Visit(
                PyStarEtcNoDefault node,
                TContext ctx)
            {
                this.owner.VisitStarEtcNoDefault(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyStarEtcNoDefault node,
                TContext ctx)
            {
                // BeforeChildrenStarEtcNoDefault and AfterChildrenStarEtcNoDefault are reached
                // through separate overrides, so the provider can act on either side of whatever
                // the base does with the node's children.
                this.owner.BeforeChildrenStarEtcNoDefault(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyStarEtcNoDefault node,
                TContext ctx)
            {
                this.owner.AfterChildrenStarEtcNoDefault(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyStarEtcNoDefault node,
                TContext ctx)
            {
                this.owner.EnterNodeStarEtcNoDefault(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyStarEtcNoDefault node,
                TContext ctx)
            {
                // A provider method that throws here stops this hook. No cleanup for this node is
                // run by the delegate.
                this.owner.ExitNodeStarEtcNoDefault(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Delegate for PyTypeCommentSuffixComma. It is paired by name with the provider's
        /// TypeCommentSuffixComma methods, which are the only place its nodes are handled.
        /// </summary>
        private class TypeCommentSuffixCommaDelegate : AstDelegate<PyTypeCommentSuffixComma, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public TypeCommentSuffixCommaDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                // If this assignment were dropped, owner would stay null and every hook below
                // would throw on its first call.
                this.owner = owner;
            }

            protected override void Visit(
                PyTypeCommentSuffixComma node,
                TContext ctx)
            {
                // The same node object is given to the provider; the delegate neither copies nor
                // rebuilds it.
                this.owner.VisitTypeCommentSuffixComma(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyTypeCommentSuffixComma node,
                TContext ctx)
            {
                this.owner.BeforeChildrenTypeCommentSuffixComma(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyTypeCommentSuffixComma node,
                TContext ctx)
            {
                this.owner.AfterChildrenTypeCommentSuffixComma(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyTypeCommentSuffixComma node,
                TContext ctx)
            {
                this.owner.EnterNodeTypeCommentSuffixComma(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyTypeCommentSuffixComma node,
                TContext ctx)
            {
                this.owner.ExitNodeTypeCommentSuffixComma(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Delegate for PyTypeCommentSuffixSingle, kept separate from the Comma variant so each
        /// node type reaches its own provider methods.
        /// </summary>
        private class TypeCommentSuffixSingleDelegate : AstDelegate<PyTypeCommentSuffixSingle, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Constructed only by provider code, because the type is private to
            /// PyDelegateProvider.
            /// </summary>
            public TypeCommentSuffixSingleDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(
                PyTypeCommentSuffixSingle node,
                TContext ctx)
            {
                this.owner.VisitTypeCommentSuffixSingle(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyTypeCommentSuffixSingle node,
                TContext ctx)
            {
                // Passes node and ctx straight to BeforeChildrenTypeCommentSuffixSingle, adding no
                // checks of either.
                this.owner.BeforeChildrenTypeCommentSuffixSingle(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyTypeCommentSuffixSingle node,
                TContext ctx)
            {
                this.owner.AfterChildrenTypeCommentSuffixSingle(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyTypeCommentSuffixSingle node,
                TContext ctx)
            {
                this.owner.EnterNodeTypeCommentSuffixSingle(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyTypeCommentSuffixSingle node,
                TContext ctx)
            {
                this.owner.ExitNodeTypeCommentSuffixSingle(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Routes PyIf2 callbacks to the provider's If2 methods. The node type name is used exactly
        /// as declared.
        /// </summary>
        private class If2Delegate : AstDelegate<PyIf2, TContext>
        {
            /// <summary>
            /// Only field of this class; all five overrides read it.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            public If2Delegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(
                PyIf2 node,
                TContext ctx)
            {
                // VisitIf2 receives the PyIf2 node typed by the AstDelegate argument, so no
                // runtime type test is needed here.
                this.owner.VisitIf2(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyIf2 node,
                TContext ctx)
            {
                this.owner.BeforeChildrenIf2(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyIf2 node,
                TContext ctx)
            {
                this.owner.AfterChildrenIf2(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyIf2 node,
                TContext ctx)
            {
                // EnterNodeIf2 and ExitNodeIf2 are distinct provider methods; this delegate does
                // not call one from the other.
                this.owner.EnterNodeIf2(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyIf2 node,
                TContext ctx)
            {
                this.owner.ExitNodeIf2(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Delegate for PyAssignment2, following the same construction and forwarding rules as the
        /// others.
        /// </summary>
        private class Assignment2Delegate : AstDelegate<PyAssignment2, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public Assignment2Delegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                // Bound to its provider for life, since the field is readonly.
                this.owner = owner;
            }

            protected override void Visit(
                PyAssignment2 node,
                TContext ctx)
            {
                this.owner.VisitAssignment2(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyAssignment2 node,
                TContext ctx)
            {
                this.owner.BeforeChildrenAssignment2(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyAssignment2 node,
                TContext ctx)
            {
                // AfterChildrenAssignment2 gets the same ctx that BeforeChildrenAssignment2
                // received only if the caller passes the same value both times; the delegate does
                // not hold ctx between calls.
                this.owner.AfterChildrenAssignment2(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyAssignment2 node,
                TContext ctx)
            {
                this.owner.EnterNodeAssignment2(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyAssignment2 node,
                TContext ctx)
            {
                this.owner.ExitNodeAssignment2(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for PyAugAssign. This is a separate node type from PyAssignAugAssign
        /// further down, and each has its own delegate and provider methods.
        /// </summary>
        private class AugAssignDelegate : AstDelegate<PyAugAssign, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public AugAssignDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                // owner is the only state this delegate adds, so a provider needs one such
                // instance per node type rather than per node.
                this.owner = owner;
            }

            protected override void Visit(
                PyAugAssign node,
                TContext ctx)
            {
                // Visiting a PyAugAssign node reaches only VisitAugAssign; the assignment-related
                // methods for other node types are not called from here.
                this.owner.VisitAugAssign(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyAugAssign node,
                TContext ctx)
            {
                this.owner.BeforeChildrenAugAssign(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyAugAssign node,
                TContext ctx)
            {
                this.owner.AfterChildrenAugAssign(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyAugAssign node,
                TContext ctx)
            {
                this.owner.EnterNodeAugAssign(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyAugAssign node,
                TContext ctx)
            {
                this.owner.ExitNodeAugAssign(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Delegate for PyCommaExpr nodes, wired to the provider's CommaExpr methods.
        /// </summary>
        private class CommaExprDelegate : AstDelegate<PyCommaExpr, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public CommaExprDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(
                PyCommaExpr node,
                TContext ctx)
            {
                // The call is the whole body of the hook, so VisitCommaExpr alone decides what
                // visiting such a node does.
                this.owner.VisitCommaExpr(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyCommaExpr node,
                TContext ctx)
            {
                this.owner.BeforeChildrenCommaExpr(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyCommaExpr node,
                TContext ctx)
            {
                this.owner.AfterChildrenCommaExpr(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyCommaExpr node,
                TContext ctx)
            {
                this.owner.EnterNodeCommaExpr(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyCommaExpr node,
                TContext ctx)
            {
                // ExitNodeCommaExpr is the last of the five forwarders for this node type. Each
                // one is invoked independently by the base.
                this.owner.ExitNodeCommaExpr(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Routes PyExprStat callbacks to ExprStat methods on the provider.
        /// </summary>
        private class ExprStatDelegate : AstDelegate<PyExprStat, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public ExprStatDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                // Assigned after the base constructor has processed request, as in every delegate
                // here.
                this.owner = owner;
            }

            protected override void Visit(
                PyExprStat node,
                TContext ctx)
            {
                this.owner.VisitExprStat(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyExprStat node,
                TContext ctx)
            {
                // Before-children work for PyExprStat belongs in BeforeChildrenExprStat; this
                // override has nothing else to run.
                this.owner.BeforeChildrenExprStat(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyExprStat node,
                TContext ctx)
            {
                this.owner.AfterChildrenExprStat(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyExprStat node,
                TContext ctx)
            {
                this.owner.EnterNodeExprStat(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyExprStat node,
                TContext ctx)
            {
                this.owner.ExitNodeExprStat(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Delegate for PyFor2 nodes, tied to the provider's For2 methods.
        /// </summary>
        private class For2Delegate : AstDelegate<PyFor2, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public For2Delegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(
                PyFor2 node,
                TContext ctx)
            {
                // The node reaches VisitFor2 typed as PyFor2; ctx passes through untouched.
                this.owner.VisitFor2(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyFor2 node,
                TContext ctx)
            {
                this.owner.BeforeChildrenFor2(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyFor2 node,
                TContext ctx)
            {
                this.owner.AfterChildrenFor2(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyFor2 node,
                TContext ctx)
            {
                // The delegate itself keeps nothing from enter to exit, so any work started in
                // EnterNodeFor2 and finished in ExitNodeFor2 depends on ctx or the provider.
                this.owner.EnterNodeFor2(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyFor2 node,
                TContext ctx)
            {
                this.owner.ExitNodeFor2(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Delegate for PyWhile2 nodes, with the same five forwarding overrides as For2Delegate but
        /// its own provider targets.
        /// </summary>
        private class While2Delegate : AstDelegate<PyWhile2, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public While2Delegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(
                PyWhile2 node,
                TContext ctx)
            {
                // Only VisitWhile2 is called; no other provider method runs from this hook.
                this.owner.VisitWhile2(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyWhile2 node,
                TContext ctx)
            {
                this.owner.BeforeChildrenWhile2(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyWhile2 node,
                TContext ctx)
            {
                this.owner.AfterChildrenWhile2(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyWhile2 node,
                TContext ctx)
            {
                this.owner.EnterNodeWhile2(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyWhile2 node,
                TContext ctx)
            {
                this.owner.ExitNodeWhile2(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Routes PyAssignAnnotatedRhs callbacks. Its provider methods are named
        /// AssignAnnotatedRhs, matching the node type without the Py prefix, as with every delegate
        /// here.
        /// </summary>
        private class AssignAnnotatedRhsDelegate : AstDelegate<PyAssignAnnotatedRhs, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public AssignAnnotatedRhsDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                // Captured once and read by each hook, never by the constructor itself after this
                // assignment.
                this.owner = owner;
            }

            protected override void Visit(
                PyAssignAnnotatedRhs node,
                TContext ctx)
            {
                this.owner.VisitAssignAnnotatedRhs(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyAssignAnnotatedRhs node,
                TContext ctx)
            {
                // Forwards before-children handling unchanged.
                this.owner.BeforeChildrenAssignAnnotatedRhs(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyAssignAnnotatedRhs node,
                TContext ctx)
            {
                this.owner.AfterChildrenAssignAnnotatedRhs(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyAssignAnnotatedRhs node,
                TContext ctx)
            {
                this.owner.EnterNodeAssignAnnotatedRhs(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyAssignAnnotatedRhs node,
                TContext ctx)
            {
                this.owner.ExitNodeAssignAnnotatedRhs(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Delegate for PyAssignAugAssign, distinct from AugAssignDelegate because the node types
        /// differ.
        /// </summary>
        private class AssignAugAssignDelegate : AstDelegate<PyAssignAugAssign, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public AssignAugAssignDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(
                PyAssignAugAssign node,
                TContext ctx)
            {
                // VisitAssignAugAssign, not VisitAugAssign, receives this node type; mixing the
                // two up would send nodes to a handler written for another type, which does not
                // compile because the parameter types differ.
                this.owner.VisitAssignAugAssign(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyAssignAugAssign node,
                TContext ctx)
            {
                this.owner.BeforeChildrenAssignAugAssign(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyAssignAugAssign node,
                TContext ctx)
            {
                this.owner.AfterChildrenAssignAugAssign(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyAssignAugAssign node,
                TContext ctx)
            {
                this.owner.EnterNodeAssignAugAssign(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyAssignAugAssign node,
                TContext ctx)
            {
                this.owner.ExitNodeAssignAugAssign(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Delegate for PyAssignName nodes.
        /// </summary>
        private class AssignNameDelegate : AstDelegate<PyAssignName, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public AssignNameDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(
                PyAssignName node,
                TContext ctx)
            {
                // The typed node and the shared context go to VisitAssignName as given.
                this.owner.VisitAssignName(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyAssignName node,
                TContext ctx)
            {
                this.owner.BeforeChildrenAssignName(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyAssignName node,
                TContext ctx)
            {
                this.owner.AfterChildrenAssignName(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyAssignName node,
                TContext ctx)
            {
                this.owner.EnterNodeAssignName(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyAssignName node,
                TContext ctx)
            {
                this.owner.ExitNodeAssignName(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Delegate for PyAssignSingle nodes, separate from the Subs variant that follows.
        /// </summary>
        private class AssignSingleDelegate : AstDelegate<PyAssignSingle, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public AssignSingleDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(
                PyAssignSingle node,
                TContext ctx)
            {
                // Hands the node to VisitAssignSingle unchanged.
                this.owner.VisitAssignSingle(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyAssignSingle node,
                TContext ctx)
            {
                this.owner.BeforeChildrenAssignSingle(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyAssignSingle node,
                TContext ctx)
            {
                this.owner.AfterChildrenAssignSingle(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyAssignSingle node,
                TContext ctx)
            {
                this.owner.EnterNodeAssignSingle(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyAssignSingle node,
                TContext ctx)
            {
                this.owner.ExitNodeAssignSingle(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Delegate for PyAssignSingleSubs, paired with the provider's AssignSingleSubs methods.
        /// </summary>
        private class AssignSingleSubsDelegate : AstDelegate<PyAssignSingleSubs, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public AssignSingleSubsDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(
                PyAssignSingleSubs node,
                TContext ctx)
            {
                // VisitAssignSingleSubs takes a PyAssignSingleSubs, so this call is checked by the
                // compiler against the node type fixed by the base class argument.
                this.owner.VisitAssignSingleSubs(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyAssignSingleSubs node,
                TContext ctx)
            {
                this.owner.BeforeChildrenAssignSingleSubs(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyAssignSingleSubs node,
                TContext ctx)
            {
                this.owner.AfterChildrenAssignSingleSubs(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyAssignSingleSubs node,
                TContext ctx)
            {
                this.owner.EnterNodeAssignSingleSubs(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyAssignSingleSubs node,
                TContext ctx)
            {
                this.owner.ExitNodeAssignSingleSubs(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Delegate for PyAssignStar nodes.
        /// </summary>
        private class AssignStarDelegate : AstDelegate<PyAssignStar, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public AssignStarDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(
                PyAssignStar node,
                TContext ctx)
            {
                // Forwards to VisitAssignStar with no filtering of the node.
                this.owner.VisitAssignStar(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyAssignStar node,
                TContext ctx)
            {
                this.owner.BeforeChildrenAssignStar(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyAssignStar node,
                TContext ctx)
            {
                this.owner.AfterChildrenAssignStar(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyAssignStar node,
                TContext ctx)
            {
                this.owner.EnterNodeAssignStar(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyAssignStar node,
                TContext ctx)
            {
                this.owner.ExitNodeAssignStar(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Delegate for PyStarTargetsAssign nodes.
        /// </summary>
        private class StarTargetsAssignDelegate : AstDelegate<PyStarTargetsAssign, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public StarTargetsAssignDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(
                PyStarTargetsAssign node,
                TContext ctx)
            {
                // The provider's VisitStarTargetsAssign does all the work; this override only
                // passes the call on.
                this.owner.VisitStarTargetsAssign(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyStarTargetsAssign node,
                TContext ctx)
            {
                this.owner.BeforeChildrenStarTargetsAssign(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyStarTargetsAssign node,
                TContext ctx)
            {
                this.owner.AfterChildrenStarTargetsAssign(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyStarTargetsAssign node,
                TContext ctx)
            {
                this.owner.EnterNodeStarTargetsAssign(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyStarTargetsAssign node,
                TContext ctx)
            {
                this.owner.ExitNodeStarTargetsAssign(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Delegate for PyAsName, separate from the ExprAsName and DottedAsName delegates below,
        /// each with its own provider methods.
        /// </summary>
        private class AsNameDelegate : AstDelegate<PyAsName, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public AsNameDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(
                PyAsName node,
                TContext ctx)
            {
                // Sends the node to VisitAsName unchanged.
                this.owner.VisitAsName(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyAsName node,
                TContext ctx)
            {
                this.owner.BeforeChildrenAsName(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyAsName node,
                TContext ctx)
            {
                this.owner.AfterChildrenAsName(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyAsName node,
                TContext ctx)
            {
                this.owner.EnterNodeAsName(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyAsName node,
                TContext ctx)
            {
                this.owner.ExitNodeAsName(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Delegate for single PyExcept nodes; PyExcepts has its own delegate just after it.
        /// </summary>
        private class ExceptDelegate : AstDelegate<PyExcept, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public ExceptDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(
                PyExcept node,
                TContext ctx)
            {
                // VisitExcept is called for each PyExcept node this delegate is invoked with, and
                // for nothing else.
                this.owner.VisitExcept(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyExcept node,
                TContext ctx)
            {
                this.owner.BeforeChildrenExcept(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyExcept node,
                TContext ctx)
            {
                this.owner.AfterChildrenExcept(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyExcept node,
                TContext ctx)
            {
                this.owner.EnterNodeExcept(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyExcept node,
                TContext ctx)
            {
                this.owner.ExitNodeExcept(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Delegate for PyExcepts, routed to the plural Excepts methods so it does not collide with
        /// the Except handlers.
        /// </summary>
        private class ExceptsDelegate : AstDelegate<PyExcepts, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public ExceptsDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(
                PyExcepts node,
                TContext ctx)
            {
                // Forwards to VisitExcepts, which is separate from VisitExcept even though the
                // names differ by one letter.
                this.owner.VisitExcepts(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyExcepts node,
                TContext ctx)
            {
                this.owner.BeforeChildrenExcepts(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyExcepts node,
                TContext ctx)
            {
                this.owner.AfterChildrenExcepts(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyExcepts node,
                TContext ctx)
            {
                this.owner.EnterNodeExcepts(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyExcepts node,
                TContext ctx)
            {
                this.owner.ExitNodeExcepts(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Delegate for PyExprAsName nodes.
        /// </summary>
        private class ExprAsNameDelegate : AstDelegate<PyExprAsName, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public ExprAsNameDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(
                PyExprAsName node,
                TContext ctx)
            {
                // Hands the node to VisitExprAsName.
                this.owner.VisitExprAsName(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyExprAsName node,
                TContext ctx)
            {
                this.owner.BeforeChildrenExprAsName(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyExprAsName node,
                TContext ctx)
            {
                this.owner.AfterChildrenExprAsName(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyExprAsName node,
                TContext ctx)
            {
                this.owner.EnterNodeExprAsName(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyExprAsName node,
                TContext ctx)
            {
                this.owner.ExitNodeExprAsName(
                    node,
                    ctx);
            }
        }

        /// <summary>
        /// Delegate for PyDotOrEllipsis nodes, forwarding to the DotOrEllipsis provider methods.
        /// </summary>
        private class DotOrEllipsisDelegate : AstDelegate<PyDotOrEllipsis, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;

            public DotOrEllipsisDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(
                PyDotOrEllipsis node,
                TContext ctx)
            {
                // VisitDotOrEllipsis receives the node and context as they arrived.
                this.owner.VisitDotOrEllipsis(
                   node,
                   ctx);
            }

            protected override void BeforeChildren(
                PyDotOrEllipsis node,
                TContext ctx)
            {
                this.owner.BeforeChildrenDotOrEllipsis(
                    node,
                    ctx);
            }

            protected override void AfterChildren(
                PyDotOrEllipsis node,
                TContext ctx)
            {
                this.owner.AfterChildrenDotOrEllipsis(
                    node,
                    ctx);
            }

            protected override void EnterNode(
                PyDotOrEllipsis node,
                TContext ctx)
            {
                this.owner.EnterNodeDotOrEllipsis(
                    node,
                    ctx);
            }

            protected override void ExitNode(
                PyDotOrEllipsis node,
                TContext ctx)
            {
                // Like the other exit hooks, this one ends once the provider returns.
                this.owner.ExitNodeDotOrEllipsis(
                    node,
                    ctx);
            }
        }

        private partial class DottedAsNameDelegate : AstDelegate<PyDottedAsName, TContext>
        {
            /// <summary>
            /// Holds the provider for PyDottedAsName callbacks. Being readonly, it can be set only
            /// in a constructor.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;

            /// <summary>
            /// Matches the other delegates' constructors: request goes to the AstDelegate base and
            /// owner is kept for forwarding.
            /// </summary>
            public DottedAsNameDelegate(
              PyDelegateProvider<TContext> owner,
              VisitorRequest request)
              : base(request)
            {
                // Assigned after the base constructor runs, and not checked for null.
                this.owner = owner;
            }
        }

        #endregion
    }
}
