/*
 * Routes visitor callbacks for individual Python syntax node types to one provider object. Each
 * nested class derives from AstDelegate, specialised to a single node type. Its overrides pass the
 * node and the caller's context straight to the owner method whose name is the hook name plus the
 * node type name without its Py prefix. Apart from an owner reference, the delegates keep no
 * state, so anything a traversal builds up must live in the provider or in the TContext value.
 * Where a constructor is shown, it takes the owner and a VisitorRequest and hands only the request
 * to the base.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Python.AST
{
    /// <summary>
    /// PyDelegateProvider class
    /// </summary>
    [DelegateProviderBase.DelegateProviderRoot(0, 306)]
    public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        private partial class IsDelegate : AstDelegate<PyIs, TContext>
        {
            /// <summary>
            /// A PyIs hook becomes an owner call named after the hook plus Is, so Visit maps to
            /// VisitIs and ExitNode maps to ExitNodeIs. The delegate adds no logic, so behaviour
            /// for PyIs nodes changes only through those owner methods.
            /// </summary>
            protected override void Visit(PyIs node, TContext ctx)
            {
                owner.VisitIs(node, ctx);
            }
            /// <summary>
            /// The node and context go through unchanged and in the same order. If TContext is a
            /// struct, the owner method gets a copy, so changes it makes to ctx are gone once this
            /// call returns.
            /// </summary>
            protected override void BeforeChildren(PyIs node, TContext ctx)
            {
                owner.BeforeChildrenIs(node, ctx);
            }
            /// <summary>
            /// A provider that sets something up in BeforeChildrenIs can undo it in
            /// AfterChildrenIs. Nothing happens here between the two calls, so that pairing depends
            /// entirely on how AstDelegate invokes them.
            /// </summary>
            protected override void AfterChildren(PyIs node, TContext ctx)
            {
                owner.AfterChildrenIs(node, ctx);
            }
            /// <summary>
            /// EnterNode and ExitNode are forwarded separately from BeforeChildren and
            /// AfterChildren. A provider can therefore react at up to four points around a PyIs
            /// node besides Visit; the order of those points is set by AstDelegate.
            /// </summary>
            protected override void EnterNode(PyIs node, TContext ctx)
            {
                owner.EnterNodeIs(node, ctx);
            }
            protected override void ExitNode(PyIs node, TContext ctx)
            {
                owner.ExitNodeIs(node, ctx);
            }
        }
        /// <summary>
        /// Binds PyLessThan nodes to the owner's LessThan methods. The base is
        /// AstDelegate&lt;PyLessThan, TContext&gt; and the overrides are typed to PyLessThan, so no
        /// cast or type test is needed before forwarding.
        /// </summary>
        private class LessThanDelegate : AstDelegate<PyLessThan, TContext>
        {
            /// <summary>
            /// Set once in the constructor and readonly afterwards, so the delegate stays tied to
            /// the provider that built it for its whole lifetime. All five hooks reach the provider
            /// through this reference.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes only to the AstDelegate base; this class never reads it. The owner
            /// is stored without a null check, so a null owner shows up as a NullReferenceException
            /// on the first hook call, not here.
            /// </summary>
            public LessThanDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Example of the name mapping: a PyLessThan reaching Visit is handed to VisitLessThan,
            /// and no other owner method is called from this hook.
            /// </summary>
            protected override void Visit(PyLessThan node, TContext ctx)
            {
                owner.VisitLessThan(node, ctx);
            }
            protected override void BeforeChildren(PyLessThan node, TContext ctx)
            {
                owner.BeforeChildrenLessThan(node, ctx);
            }
            /// <summary>
            /// Nothing here catches exceptions. An exception thrown by AfterChildrenLessThan
            /// propagates to whatever invoked the hook, and no later step in this class runs.
            /// </summary>
            protected override void AfterChildren(PyLessThan node, TContext ctx)
            {
                owner.AfterChildrenLessThan(node, ctx);
            }
            protected override void EnterNode(PyLessThan node, TContext ctx)
            {
                owner.EnterNodeLessThan(node, ctx);
            }
            /// <summary>
            /// ExitNodeLessThan is the last of the LessThan owner methods this class can call. Any
            /// cleanup a provider needs for PyLessThan nodes has to live in the owner's methods,
            /// since this override holds none.
            /// </summary>
            protected override void ExitNode(PyLessThan node, TContext ctx)
            {
                owner.ExitNodeLessThan(node, ctx);
            }
        }
        /// <summary>
        /// Same forwarding shape as LessThanDelegate but keyed to PyLessThanOrEqual. Its calls go
        /// only to owner methods ending in LessThanOrEqual, so the two comparison kinds never share
        /// a hook.
        /// </summary>
        private class LessThanOrEqualDelegate : AstDelegate<PyLessThanOrEqual, TContext>
        {
            /// <summary>
            /// Readonly and assigned once in the constructor, so every hook of this instance
            /// reaches the same provider.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// As a private nested class, this can be constructed only by code inside
            /// PyDelegateProvider. Derived providers cannot name it and customise behaviour through
            /// the owner methods instead.
            /// </summary>
            public LessThanOrEqualDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Calls are bound by name when compiled. Renaming VisitLessThanOrEqual on the provider
            /// without changing this line stops the code from compiling rather than silently
            /// skipping the call.
            /// </summary>
            protected override void Visit(PyLessThanOrEqual node, TContext ctx)
            {
                owner.VisitLessThanOrEqual(node, ctx);
            }
            protected override void BeforeChildren(PyLessThanOrEqual node, TContext ctx)
            {
                owner.BeforeChildrenLessThanOrEqual(node, ctx);
            }
            protected override void AfterChildren(PyLessThanOrEqual node, TContext ctx)
            {
                owner.AfterChildrenLessThanOrEqual(node, ctx);
            }
            /// <summary>
            /// A nested class can reach private and protected members of its containing type. So
            /// EnterNodeLessThanOrEqual and its siblings need not be public for this call to work.
            /// </summary>
            protected override void EnterNode(PyLessThanOrEqual node, TContext ctx)
            {
                owner.EnterNodeLessThanOrEqual(node, ctx);
            }
            protected override void ExitNode(PyLessThanOrEqual node, TContext ctx)
            {
                owner.ExitNodeLessThanOrEqual(node, ctx);
            }
        }
        /// <summary>
        /// Routes PyModulo nodes to the owner's Modulo methods, for example Visit to VisitModulo
        /// and BeforeChildren to BeforeChildrenModulo.
        /// </summary>
        private class ModuloDelegate : AstDelegate<PyModulo, TContext>
        {
            /// <summary>
            /// The only field; the delegate keeps no per-node data. Anything about a modulo node
            /// that must outlive one hook call belongs in the provider or in the context.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// The request is forwarded untouched to the base constructor, which happens before the
            /// owner field is assigned in the body.
            /// </summary>
            public ModuloDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The node arrives already typed as PyModulo through the generic base, so it goes
            /// straight to VisitModulo without inspection.
            /// </summary>
            protected override void Visit(PyModulo node, TContext ctx)
            {
                owner.VisitModulo(node, ctx);
            }
            protected override void BeforeChildren(PyModulo node, TContext ctx)
            {
                owner.BeforeChildrenModulo(node, ctx);
            }
            protected override void AfterChildren(PyModulo node, TContext ctx)
            {
                owner.AfterChildrenModulo(node, ctx);
            }
            protected override void EnterNode(PyModulo node, TContext ctx)
            {
                owner.EnterNodeModulo(node, ctx);
            }
            /// <summary>
            /// An exception from ExitNodeModulo is not caught here and leaves the hook as thrown.
            /// </summary>
            protected override void ExitNode(PyModulo node, TContext ctx)
            {
                owner.ExitNodeModulo(node, ctx);
            }
        }
        /// <summary>
        /// Routes PySubstraction nodes to owner methods spelled with the same Substraction stem.
        /// Any rename of the node type has to be mirrored in all five owner method names to keep
        /// the mapping consistent.
        /// </summary>
        private class SubstractionDelegate : AstDelegate<PySubstraction, TContext>
        {
            /// <summary>
            /// Shares the enclosing provider's TContext. Every delegate created by one provider
            /// instance therefore works with a single context type.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// No validation happens in this constructor; a null owner or request is accepted as
            /// given, and the owner is assigned after the base constructor has run.
            /// </summary>
            public SubstractionDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitSubstraction receives the node itself and the caller's context. With a struct
            /// TContext, the owner method's changes to ctx do not flow back to the caller.
            /// </summary>
            protected override void Visit(PySubstraction node, TContext ctx)
            {
                owner.VisitSubstraction(node, ctx);
            }
            protected override void BeforeChildren(PySubstraction node, TContext ctx)
            {
                owner.BeforeChildrenSubstraction(node, ctx);
            }
            protected override void AfterChildren(PySubstraction node, TContext ctx)
            {
                owner.AfterChildrenSubstraction(node, ctx);
            }
            /// <summary>
            /// EnterNodeSubstraction is called with no preparation in this class, so whatever it
            /// needs must already be in the provider or the context.
            /// </summary>
            protected override void EnterNode(PySubstraction node, TContext ctx)
            {
                owner.EnterNodeSubstraction(node, ctx);
            }
            protected override void ExitNode(PySubstraction node, TContext ctx)
            {
                owner.ExitNodeSubstraction(node, ctx);
            }
        }
        /// <summary>
        /// Routes PyDictExpr nodes to the owner's DictExpr methods. The delegate does not look at
        /// the node's contents, so children of the expression are neither listed nor walked here.
        /// </summary>
        private class DictExprDelegate : AstDelegate<PyDictExpr, TContext>
        {
            /// <summary>
            /// Readonly, so the provider this delegate reports to cannot be swapped after
            /// construction.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// Private, so it can be created only by code inside PyDelegateProvider; the owner
            /// passed in becomes the target of all five hooks.
            /// </summary>
            public DictExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitDictExpr gets the node unchanged, and nothing about the node is examined in
            /// this class before the call.
            /// </summary>
            protected override void Visit(PyDictExpr node, TContext ctx)
            {
                owner.VisitDictExpr(node, ctx);
            }
            protected override void BeforeChildren(PyDictExpr node, TContext ctx)
            {
                owner.BeforeChildrenDictExpr(node, ctx);
            }
            protected override void AfterChildren(PyDictExpr node, TContext ctx)
            {
                owner.AfterChildrenDictExpr(node, ctx);
            }
            protected override void EnterNode(PyDictExpr node, TContext ctx)
            {
                owner.EnterNodeDictExpr(node, ctx);
            }
            protected override void ExitNode(PyDictExpr node, TContext ctx)
            {
                owner.ExitNodeDictExpr(node, ctx);
            }
        }
        /// <summary>
        /// Routes PyExprAtomExpr nodes to owner methods carrying the ExprAtomExpr stem, such as
        /// VisitExprAtomExpr and ExitNodeExprAtomExpr.
        /// </summary>
        private class ExprAtomExprDelegate : AstDelegate<PyExprAtomExpr, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// Only the request reaches the base. The owner is kept in a field of this class and
            /// used on every hook.
            /// </summary>
            public ExprAtomExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Dispatch is static by name: this override always calls VisitExprAtomExpr, whatever
            /// else the provider defines.
            /// </summary>
            protected override void Visit(PyExprAtomExpr node, TContext ctx)
            {
                owner.VisitExprAtomExpr(node, ctx);
            }
            protected override void BeforeChildren(PyExprAtomExpr node, TContext ctx)
            {
                owner.BeforeChildrenExprAtomExpr(node, ctx);
            }
            protected override void AfterChildren(PyExprAtomExpr node, TContext ctx)
            {
                owner.AfterChildrenExprAtomExpr(node, ctx);
            }
            protected override void EnterNode(PyExprAtomExpr node, TContext ctx)
            {
                owner.EnterNodeExprAtomExpr(node, ctx);
            }
            protected override void ExitNode(PyExprAtomExpr node, TContext ctx)
            {
                owner.ExitNodeExprAtomExpr(node, ctx);
            }
        }
        /// <summary>
        /// Routes PyListExpr nodes to the owner's ListExpr methods. List and tuple nodes have
        /// separate delegates, so a provider can treat them differently.
        /// </summary>
        private class ListExprDelegate : AstDelegate<PyListExpr, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// Accepts any PyDelegateProvider&lt;TContext&gt;. Because that class is abstract, the
            /// owner is always an instance of some concrete derived provider.
            /// </summary>
            public ListExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitListExpr receives the same ctx argument this override received, with nothing
            /// added or removed.
            /// </summary>
            protected override void Visit(PyListExpr node, TContext ctx)
            {
                owner.VisitListExpr(node, ctx);
            }
            protected override void BeforeChildren(PyListExpr node, TContext ctx)
            {
                owner.BeforeChildrenListExpr(node, ctx);
            }
            protected override void AfterChildren(PyListExpr node, TContext ctx)
            {
                owner.AfterChildrenListExpr(node, ctx);
            }
            protected override void EnterNode(PyListExpr node, TContext ctx)
            {
                owner.EnterNodeListExpr(node, ctx);
            }
            protected override void ExitNode(PyListExpr node, TContext ctx)
            {
                owner.ExitNodeListExpr(node, ctx);
            }
        }
        /// <summary>
        /// Routes PySimpleLiteralExpr nodes to owner methods with the SimpleLiteralExpr stem. Like
        /// the others, it does nothing with the literal itself.
        /// </summary>
        private class SimpleLiteralExprDelegate : AstDelegate<PySimpleLiteralExpr, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner after the base has taken the request. The instance cannot be
            /// re-pointed to another provider later because the field is readonly.
            /// </summary>
            public SimpleLiteralExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Example of the name mapping: Visit on a PySimpleLiteralExpr reaches
            /// VisitSimpleLiteralExpr on the owner and nothing else.
            /// </summary>
            protected override void Visit(PySimpleLiteralExpr node, TContext ctx)
            {
                owner.VisitSimpleLiteralExpr(node, ctx);
            }
            protected override void BeforeChildren(PySimpleLiteralExpr node, TContext ctx)
            {
                owner.BeforeChildrenSimpleLiteralExpr(node, ctx);
            }
            protected override void AfterChildren(PySimpleLiteralExpr node, TContext ctx)
            {
                owner.AfterChildrenSimpleLiteralExpr(node, ctx);
            }
            protected override void EnterNode(PySimpleLiteralExpr node, TContext ctx)
            {
                owner.EnterNodeSimpleLiteralExpr(node, ctx);
            }
            protected override void ExitNode(PySimpleLiteralExpr node, TContext ctx)
            {
                owner.ExitNodeSimpleLiteralExpr(node, ctx);
            }
        }
        /// <summary>
        /// Routes PySingleAccess nodes to the owner's SingleAccess methods. The delegate type fixes
        /// which node type it accepts, so it never sees other access forms.
        /// </summary>
        private class SingleAccessDelegate : AstDelegate<PySingleAccess, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// No null checks are made. A null owner first fails when a hook runs, with a
            /// NullReferenceException from the owner call.
            /// </summary>
            public SingleAccessDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitSingleAccess is the only work done for this hook; no result is read back or
            /// stored.
            /// </summary>
            protected override void Visit(PySingleAccess node, TContext ctx)
            {
                owner.VisitSingleAccess(node, ctx);
            }
            protected override void BeforeChildren(PySingleAccess node, TContext ctx)
            {
                owner.BeforeChildrenSingleAccess(node, ctx);
            }
            protected override void AfterChildren(PySingleAccess node, TContext ctx)
            {
                owner.AfterChildrenSingleAccess(node, ctx);
            }
            protected override void EnterNode(PySingleAccess node, TContext ctx)
            {
                owner.EnterNodeSingleAccess(node, ctx);
            }
            protected override void ExitNode(PySingleAccess node, TContext ctx)
            {
                owner.ExitNodeSingleAccess(node, ctx);
            }
        }
        /// <summary>
        /// Routes PyTupleExpr nodes to the owner's TupleExpr methods, separate from the ListExpr
        /// and DictExpr routes above.
        /// </summary>
        private class TupleExprDelegate : AstDelegate<PyTupleExpr, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// The request is handed to AstDelegate's constructor and not kept in a field of this
            /// class.
            /// </summary>
            public TupleExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitTupleExpr gets the node and context exactly as received; any exception it
            /// raises passes through unhandled.
            /// </summary>
            protected override void Visit(PyTupleExpr node, TContext ctx)
            {
                owner.VisitTupleExpr(node, ctx);
            }
            protected override void BeforeChildren(PyTupleExpr node, TContext ctx)
            {
                owner.BeforeChildrenTupleExpr(node, ctx);
            }
            protected override void AfterChildren(PyTupleExpr node, TContext ctx)
            {
                owner.AfterChildrenTupleExpr(node, ctx);
            }
            protected override void EnterNode(PyTupleExpr node, TContext ctx)
            {
                owner.EnterNodeTupleExpr(node, ctx);
            }
            protected override void ExitNode(PyTupleExpr node, TContext ctx)
            {
                owner.ExitNodeTupleExpr(node, ctx);
            }
        }
        /// <summary>
        /// Routes PyDoubleStarFactor nodes to owner methods with the DoubleStarFactor stem. This is
        /// a distinct node type from PyPower and PyFactorPower, each with its own owner methods.
        /// </summary>
        private class DoubleStarFactorDelegate : AstDelegate<PyDoubleStarFactor, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// Captures the owner in a readonly field for use by all five hooks below.
            /// </summary>
            public DoubleStarFactorDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitDoubleStarFactor is reached only for PyDoubleStarFactor values, as the typed
            /// parameter guarantees.
            /// </summary>
            protected override void Visit(PyDoubleStarFactor node, TContext ctx)
            {
                owner.VisitDoubleStarFactor(node, ctx);
            }
            protected override void BeforeChildren(PyDoubleStarFactor node, TContext ctx)
            {
                owner.BeforeChildrenDoubleStarFactor(node, ctx);
            }
            protected override void AfterChildren(PyDoubleStarFactor node, TContext ctx)
            {
                owner.AfterChildrenDoubleStarFactor(node, ctx);
            }
            protected override void EnterNode(PyDoubleStarFactor node, TContext ctx)
            {
                owner.EnterNodeDoubleStarFactor(node, ctx);
            }
            protected override void ExitNode(PyDoubleStarFactor node, TContext ctx)
            {
                owner.ExitNodeDoubleStarFactor(node, ctx);
            }
        }
        /// <summary>
        /// Routes PyFactorOp nodes to the owner's FactorOp methods; PyFactorPower nodes go through
        /// FactorPowerDelegate instead.
        /// </summary>
        private class FactorOpDelegate : AstDelegate<PyFactorOp, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// Private constructor access through the nested class means only provider code builds
            /// these. The owner argument is typically the provider itself, though any instance of
            /// the same TContext is accepted.
            /// </summary>
            public FactorOpDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwarded unchanged to VisitFactorOp; this class does not read the operator or the
            /// operand.
            /// </summary>
            protected override void Visit(PyFactorOp node, TContext ctx)
            {
                owner.VisitFactorOp(node, ctx);
            }
            protected override void BeforeChildren(PyFactorOp node, TContext ctx)
            {
                owner.BeforeChildrenFactorOp(node, ctx);
            }
            protected override void AfterChildren(PyFactorOp node, TContext ctx)
            {
                owner.AfterChildrenFactorOp(node, ctx);
            }
            protected override void EnterNode(PyFactorOp node, TContext ctx)
            {
                owner.EnterNodeFactorOp(node, ctx);
            }
            protected override void ExitNode(PyFactorOp node, TContext ctx)
            {
                owner.ExitNodeFactorOp(node, ctx);
            }
        }
        /// <summary>
        /// Routes PyFactorPower nodes to owner methods with the FactorPower stem, for example
        /// AfterChildren to AfterChildrenFactorPower.
        /// </summary>
        private class FactorPowerDelegate : AstDelegate<PyFactorPower, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// The owner is assigned after the base constructor has received the request.
            /// </summary>
            public FactorPowerDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitFactorPower is called once per invocation of this hook; the delegate adds no
            /// repetition or filtering.
            /// </summary>
            protected override void Visit(PyFactorPower node, TContext ctx)
            {
                owner.VisitFactorPower(node, ctx);
            }
            protected override void BeforeChildren(PyFactorPower node, TContext ctx)
            {
                owner.BeforeChildrenFactorPower(node, ctx);
            }
            protected override void AfterChildren(PyFactorPower node, TContext ctx)
            {
                owner.AfterChildrenFactorPower(node, ctx);
            }
            protected override void EnterNode(PyFactorPower node, TContext ctx)
            {
                owner.EnterNodeFactorPower(node, ctx);
            }
            protected override void ExitNode(PyFactorPower node, TContext ctx)
            {
                owner.ExitNodeFactorPower(node, ctx);
            }
        }
        /// <summary>
        /// Routes PyPower nodes to the owner's Power methods, kept apart from FactorPower and
        /// DoubleStarFactor so each node type has its own hook set.
        /// </summary>
        private class PowerDelegate : AstDelegate<PyPower, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider that will receive every PyPower callback from this instance.
            /// </summary>
            public PowerDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitPower receives the node as is. With a struct TContext, the owner works on a
            /// copy of the context.
            /// </summary>
            protected override void Visit(PyPower node, TContext ctx)
            {
                owner.VisitPower(node, ctx);
            }
            protected override void BeforeChildren(PyPower node, TContext ctx)
            {
                owner.BeforeChildrenPower(node, ctx);
            }
            protected override void AfterChildren(PyPower node, TContext ctx)
            {
                owner.AfterChildrenPower(node, ctx);
            }
            protected override void EnterNode(PyPower node, TContext ctx)
            {
                owner.EnterNodePower(node, ctx);
            }
            protected override void ExitNode(PyPower node, TContext ctx)
            {
                owner.ExitNodePower(node, ctx);
            }
        }
        /// <summary>
        /// Routes PySumOpTerm nodes to owner methods with the SumOpTerm stem. PySumTerm, its non-Op
        /// counterpart, has a separate delegate and separate owner methods.
        /// </summary>
        private class SumOpTermDelegate : AstDelegate<PySumOpTerm, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// Nothing beyond storing the owner and passing the request to the base happens at
            /// construction.
            /// </summary>
            public SumOpTermDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitSumOpTerm is the sole call; a PySumTerm node never reaches it through this
            /// class.
            /// </summary>
            protected override void Visit(PySumOpTerm node, TContext ctx)
            {
                owner.VisitSumOpTerm(node, ctx);
            }
            protected override void BeforeChildren(PySumOpTerm node, TContext ctx)
            {
                owner.BeforeChildrenSumOpTerm(node, ctx);
            }
            protected override void AfterChildren(PySumOpTerm node, TContext ctx)
            {
                owner.AfterChildrenSumOpTerm(node, ctx);
            }
            protected override void EnterNode(PySumOpTerm node, TContext ctx)
            {
                owner.EnterNodeSumOpTerm(node, ctx);
            }
            protected override void ExitNode(PySumOpTerm node, TContext ctx)
            {
                owner.ExitNodeSumOpTerm(node, ctx);
            }
        }
        /// <summary>
        /// Routes PySumTerm nodes to the owner's SumTerm methods, independent of the SumOpTerm
        /// route above.
        /// </summary>
        private class SumTermDelegate : AstDelegate<PySumTerm, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// Readonly owner assignment; the instance serves exactly one provider.
            /// </summary>
            public SumTermDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitSumTerm gets the node and context unchanged, and exceptions propagate out
            /// uncaught.
            /// </summary>
            protected override void Visit(PySumTerm node, TContext ctx)
            {
                owner.VisitSumTerm(node, ctx);
            }
            protected override void BeforeChildren(PySumTerm node, TContext ctx)
            {
                owner.BeforeChildrenSumTerm(node, ctx);
            }
            protected override void AfterChildren(PySumTerm node, TContext ctx)
            {
                owner.AfterChildrenSumTerm(node, ctx);
            }
            protected override void EnterNode(PySumTerm node, TContext ctx)
            {
                owner.EnterNodeSumTerm(node, ctx);
            }
            protected override void ExitNode(PySumTerm node, TContext ctx)
            {
                owner.ExitNodeSumTerm(node, ctx);
            }
        }
        /// <summary>
        /// Routes PyTermFactor nodes to owner methods with the TermFactor stem; the Op variant
        /// PyTermOpFactor is handled by the next class.
        /// </summary>
        private class TermFactorDelegate : AstDelegate<PyTermFactor, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to the base and the owner to the field; neither is checked.
            /// </summary>
            public TermFactorDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitTermFactor is bound by name at compile time, so the call target cannot change
            /// while the program runs.
            /// </summary>
            protected override void Visit(PyTermFactor node, TContext ctx)
            {
                owner.VisitTermFactor(node, ctx);
            }
            protected override void BeforeChildren(PyTermFactor node, TContext ctx)
            {
                owner.BeforeChildrenTermFactor(node, ctx);
            }
            protected override void AfterChildren(PyTermFactor node, TContext ctx)
            {
                owner.AfterChildrenTermFactor(node, ctx);
            }
            protected override void EnterNode(PyTermFactor node, TContext ctx)
            {
                owner.EnterNodeTermFactor(node, ctx);
            }
            protected override void ExitNode(PyTermFactor node, TContext ctx)
            {
                owner.ExitNodeTermFactor(node, ctx);
            }
        }
        /// <summary>
        /// Routes PyTermOpFactor nodes to the owner's TermOpFactor methods, separately from
        /// TermFactor.
        /// </summary>
        private class TermOpFactorDelegate : AstDelegate<PyTermOpFactor, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner for all five hooks of this delegate.
            /// </summary>
            public TermOpFactorDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Example of the name mapping: Visit on a PyTermOpFactor reaches VisitTermOpFactor,
            /// never VisitTermFactor.
            /// </summary>
            protected override void Visit(PyTermOpFactor node, TContext ctx)
            {
                owner.VisitTermOpFactor(node, ctx);
            }
            protected override void BeforeChildren(PyTermOpFactor node, TContext ctx)
            {
                owner.BeforeChildrenTermOpFactor(node, ctx);
            }
            protected override void AfterChildren(PyTermOpFactor node, TContext ctx)
            {
                owner.AfterChildrenTermOpFactor(node, ctx);
            }
            protected override void EnterNode(PyTermOpFactor node, TContext ctx)
            {
                owner.EnterNodeTermOpFactor(node, ctx);
            }
            protected override void ExitNode(PyTermOpFactor node, TContext ctx)
            {
                owner.ExitNodeTermOpFactor(node, ctx);
            }
        }
        /// <summary>
        /// Routes PyBitwiseAndOpShift nodes to owner methods with the BitwiseAndOpShift stem.
        /// PyBitwiseAndShift is a different node type with its own delegate and owner methods.
        /// </summary>
        private class BitwiseAndOpShiftDelegate : AstDelegate<PyBitwiseAndOpShift, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// Only the request reaches AstDelegate; the owner stays local to this class.
            /// </summary>
            public BitwiseAndOpShiftDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitBitwiseAndOpShift receives exactly the node and ctx given to this hook.
            /// </summary>
            protected override void Visit(PyBitwiseAndOpShift node, TContext ctx)
            {
                owner.VisitBitwiseAndOpShift(node, ctx);
            }
            protected override void BeforeChildren(PyBitwiseAndOpShift node, TContext ctx)
            {
                owner.BeforeChildrenBitwiseAndOpShift(node, ctx);
            }
            protected override void AfterChildren(PyBitwiseAndOpShift node, TContext ctx)
            {
                owner.AfterChildrenBitwiseAndOpShift(node, ctx);
            }
            protected override void EnterNode(PyBitwiseAndOpShift node, TContext ctx)
            {
                owner.EnterNodeBitwiseAndOpShift(node, ctx);
            }
            protected override void ExitNode(PyBitwiseAndOpShift node, TContext ctx)
            {
                owner.ExitNodeBitwiseAndOpShift(node, ctx);
            }
        }
        /// <summary>
        /// Routes PyBitwiseAndShift nodes to the owner's BitwiseAndShift methods. A node of this
        /// type never triggers the BitwiseAndOpShift methods.
        /// </summary>
        private class BitwiseAndShiftDelegate : AstDelegate<PyBitwiseAndShift, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// Readonly owner, assigned once after the base constructor runs.
            /// </summary>
            public BitwiseAndShiftDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyBitwiseAndShift node, TContext ctx)
            {
                owner.VisitBitwiseAndShift(node, ctx);
            }
            protected override void BeforeChildren(PyBitwiseAndShift node, TContext ctx)
            {
                owner.BeforeChildrenBitwiseAndShift(node, ctx);
            }
            protected override void AfterChildren(PyBitwiseAndShift node, TContext ctx)
            {
                owner.AfterChildrenBitwiseAndShift(node, ctx);
            }
            protected override void EnterNode(PyBitwiseAndShift node, TContext ctx)
            {
                owner.EnterNodeBitwiseAndShift(node, ctx);
            }
            protected override void ExitNode(PyBitwiseAndShift node, TContext ctx)
            {
                owner.ExitNodeBitwiseAndShift(node, ctx);
            }
        }
        /// <summary>
        /// Routes PyBitwiseOrOpXor nodes to owner methods with the BitwiseOrOpXor stem, kept apart
        /// from BitwiseOrXor.
        /// </summary>
        private class BitwiseOrOpXorDelegate : AstDelegate<PyBitwiseOrOpXor, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// No argument checks happen here; a null owner fails later at the first forwarded
            /// call.
            /// </summary>
            public BitwiseOrOpXorDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyBitwiseOrOpXor node, TContext ctx)
            {
                owner.VisitBitwiseOrOpXor(node, ctx);
            }
            protected override void BeforeChildren(PyBitwiseOrOpXor node, TContext ctx)
            {
                owner.BeforeChildrenBitwiseOrOpXor(node, ctx);
            }
            protected override void AfterChildren(PyBitwiseOrOpXor node, TContext ctx)
            {
                owner.AfterChildrenBitwiseOrOpXor(node, ctx);
            }
            protected override void EnterNode(PyBitwiseOrOpXor node, TContext ctx)
            {
                owner.EnterNodeBitwiseOrOpXor(node, ctx);
            }
            protected override void ExitNode(PyBitwiseOrOpXor node, TContext ctx)
            {
                owner.ExitNodeBitwiseOrOpXor(node, ctx);
            }
        }
        /// <summary>
        /// Routes PyBitwiseOrXor nodes to the owner's BitwiseOrXor methods, with Visit mapping to
        /// VisitBitwiseOrXor.
        /// </summary>
        private class BitwiseOrXorDelegate : AstDelegate<PyBitwiseOrXor, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider whose BitwiseOrXor methods all five hooks call.
            /// </summary>
            public BitwiseOrXorDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyBitwiseOrXor node, TContext ctx)
            {
                owner.VisitBitwiseOrXor(node, ctx);
            }
            protected override void BeforeChildren(PyBitwiseOrXor node, TContext ctx)
            {
                owner.BeforeChildrenBitwiseOrXor(node, ctx);
            }
            protected override void AfterChildren(PyBitwiseOrXor node, TContext ctx)
            {
                owner.AfterChildrenBitwiseOrXor(node, ctx);
            }
            protected override void EnterNode(PyBitwiseOrXor node, TContext ctx)
            {
                owner.EnterNodeBitwiseOrXor(node, ctx);
            }
            protected override void ExitNode(PyBitwiseOrXor node, TContext ctx)
            {
                owner.ExitNodeBitwiseOrXor(node, ctx);
            }
        }
        /// <summary>
        /// Routes PyBitwiseXorAnd nodes to owner methods with the BitwiseXorAnd stem; the Op
        /// variant is handled by BitwiseXorOpAndDelegate.
        /// </summary>
        private class BitwiseXorAndDelegate : AstDelegate<PyBitwiseXorAnd, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to the base and the owner is kept for forwarding.
            /// </summary>
            public BitwiseXorAndDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyBitwiseXorAnd node, TContext ctx)
            {
                owner.VisitBitwiseXorAnd(node, ctx);
            }
            protected override void BeforeChildren(PyBitwiseXorAnd node, TContext ctx)
            {
                owner.BeforeChildrenBitwiseXorAnd(node, ctx);
            }
            protected override void AfterChildren(PyBitwiseXorAnd node, TContext ctx)
            {
                owner.AfterChildrenBitwiseXorAnd(node, ctx);
            }
            protected override void EnterNode(PyBitwiseXorAnd node, TContext ctx)
            {
                owner.EnterNodeBitwiseXorAnd(node, ctx);
            }
            protected override void ExitNode(PyBitwiseXorAnd node, TContext ctx)
            {
                owner.ExitNodeBitwiseXorAnd(node, ctx);
            }
        }
        /// <summary>
        /// Routes PyBitwiseXorOpAnd nodes to the owner's BitwiseXorOpAnd methods, never to the
        /// BitwiseXorAnd ones.
        /// </summary>
        private class BitwiseXorOpAndDelegate : AstDelegate<PyBitwiseXorOpAnd, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// Assigns the readonly owner after passing the request to AstDelegate.
            /// </summary>
            public BitwiseXorOpAndDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyBitwiseXorOpAnd node, TContext ctx)
            {
                owner.VisitBitwiseXorOpAnd(node, ctx);
            }
            protected override void BeforeChildren(PyBitwiseXorOpAnd node, TContext ctx)
            {
                owner.BeforeChildrenBitwiseXorOpAnd(node, ctx);
            }
            protected override void AfterChildren(PyBitwiseXorOpAnd node, TContext ctx)
            {
                owner.AfterChildrenBitwiseXorOpAnd(node, ctx);
            }
            protected override void EnterNode(PyBitwiseXorOpAnd node, TContext ctx)
            {
                owner.EnterNodeBitwiseXorOpAnd(node, ctx);
            }
            protected override void ExitNode(PyBitwiseXorOpAnd node, TContext ctx)
            {
                owner.ExitNodeBitwiseXorOpAnd(node, ctx);
            }
        }
        /// <summary>
        /// Routes PyShiftExprOpSum nodes to owner methods with the ShiftExprOpSum stem, separate
        /// from the ShiftExprSum route.
        /// </summary>
        private class ShiftExprOpSumDelegate : AstDelegate<PyShiftExprOpSum, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner without validation for use by every hook below.
            /// </summary>
            public ShiftExprOpSumDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyShiftExprOpSum node, TContext ctx)
            {
                owner.VisitShiftExprOpSum(node, ctx);
            }
            protected override void BeforeChildren(PyShiftExprOpSum node, TContext ctx)
            {
                owner.BeforeChildrenShiftExprOpSum(node, ctx);
            }
            protected override void AfterChildren(PyShiftExprOpSum node, TContext ctx)
            {
                owner.AfterChildrenShiftExprOpSum(node, ctx);
            }
            protected override void EnterNode(PyShiftExprOpSum node, TContext ctx)
            {
                owner.EnterNodeShiftExprOpSum(node, ctx);
            }
            protected override void ExitNode(PyShiftExprOpSum node, TContext ctx)
            {
                owner.ExitNodeShiftExprOpSum(node, ctx);
            }
        }
        /// <summary>
        /// Routes PyShiftExprSum nodes to the owner's ShiftExprSum methods, for example ExitNode to
        /// ExitNodeShiftExprSum.
        /// </summary>
        private class ShiftExprSumDelegate : AstDelegate<PyShiftExprSum, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// The request reaches the base; the owner is fixed for the delegate's lifetime.
            /// </summary>
            public ShiftExprSumDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyShiftExprSum node, TContext ctx)
            {
                owner.VisitShiftExprSum(node, ctx);
            }
            protected override void BeforeChildren(PyShiftExprSum node, TContext ctx)
            {
                owner.BeforeChildrenShiftExprSum(node, ctx);
            }
            protected override void AfterChildren(PyShiftExprSum node, TContext ctx)
            {
                owner.AfterChildrenShiftExprSum(node, ctx);
            }
            protected override void EnterNode(PyShiftExprSum node, TContext ctx)
            {
                owner.EnterNodeShiftExprSum(node, ctx);
            }
            protected override void ExitNode(PyShiftExprSum node, TContext ctx)
            {
                owner.ExitNodeShiftExprSum(node, ctx);
            }
        }
        /// <summary>
        /// Routes PyCompareOp nodes to owner methods with the CompareOp stem.
        /// PyCompareOpBitwiseOrPair and PyComparison each have their own delegate.
        /// </summary>
        private class CompareOpDelegate : AstDelegate<PyCompareOp, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner whose CompareOp methods receive every hook call from this instance.
            /// </summary>
            public CompareOpDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyCompareOp node, TContext ctx)
            {
                owner.VisitCompareOp(node, ctx);
            }
            protected override void BeforeChildren(PyCompareOp node, TContext ctx)
            {
                owner.BeforeChildrenCompareOp(node, ctx);
            }
            protected override void AfterChildren(PyCompareOp node, TContext ctx)
            {
                owner.AfterChildrenCompareOp(node, ctx);
            }
            protected override void EnterNode(PyCompareOp node, TContext ctx)
            {
                owner.EnterNodeCompareOp(node, ctx);
            }
            protected override void ExitNode(PyCompareOp node, TContext ctx)
            {
                owner.ExitNodeCompareOp(node, ctx);
            }
        }
        /// <summary>
        /// Routes PyCompareOpBitwiseOrPair nodes to the owner's CompareOpBitwiseOrPair methods,
        /// separately from plain CompareOp nodes.
        /// </summary>
        private class CompareOpBitwiseOrPairDelegate : AstDelegate<PyCompareOpBitwiseOrPair, TContext>
        {
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// Private nested constructor; only provider code can create this delegate and supply
            /// its owner and request.
            /// </summary>
            public CompareOpBitwiseOrPairDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PyCompareOpBitwiseOrPair node, TContext ctx)
            {
                owner.VisitCompareOpBitwiseOrPair(node, ctx);
            }
            protected override void BeforeChildren(PyCompareOpBitwiseOrPair node, TContext ctx)
            {
                owner.BeforeChildrenCompareOpBitwiseOrPair(node, ctx);
            }
            protected override void AfterChildren(PyCompareOpBitwiseOrPair node, TContext ctx)
            {
                owner.AfterChildrenCompareOpBitwiseOrPair(node, ctx);
            }
            protected override void EnterNode(PyCompareOpBitwiseOrPair node, TContext ctx)
            {
                owner.EnterNodeCompareOpBitwiseOrPair(node, ctx);
            }
            protected override void ExitNode(PyCompareOpBitwiseOrPair node, TContext ctx)
            {
                owner.ExitNodeCompareOpBitwiseOrPair(node, ctx);
            }
        }
        private partial class ComparisonDelegate : AstDelegate<PyComparison, TContext>
        {
            /// <summary>
            /// Readonly reference to the provider that receives PyComparison callbacks from this
            /// delegate.
            /// </summary>
            private readonly PyDelegateProvider<TContext> owner;
            /// <summary>
            /// Hands the request to AstDelegate and keeps the owner. As elsewhere, neither argument
            /// is checked for null.
            /// </summary>
            public ComparisonDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit is the only hook ComparisonDelegate overrides in this body. It forwards to
            /// VisitComparison in the same way the other delegates forward theirs.
            /// </summary>
            protected override void Visit(PyComparison node, TContext ctx)
            {
                owner.VisitComparison(node, ctx);
            }
        }
    }
}
