// Added: the delegate classes that SqlDelegateProvider.CreateDelegate (SqlDelegateProvider.CreateDelegateSwitch.cs) creates
// but that no file of the first commit declares; written like the generated ones beside them
// (SqlDelegateProvider.CreateTypeCursorAndPrivilegeDelegates.g.cs): each dispatches a node to the provider's five hooks of its kind;
// and the missing halves (provider reference, constructor, hooks) of three partial delegates.
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext>
    {
        /// <summary>Dispatches <see cref="SqlBothTrimSpecification"/> nodes to the BothTrimSpecification hooks.</summary>
        private class BothTrimSpecificationDelegate : AstDelegate<SqlBothTrimSpecification, TContext>
        {
            /// <summary>
            /// Readonly, so the provider that receives every hook call is fixed for the life of
            /// this delegate. Only the constructor below sets it.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes to the base constructor untouched. This class never reads it and
            /// adds only the provider reference.
            /// </summary>
            public BothTrimSpecificationDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                // The owner is not checked for null. A null owner is accepted here and fails with
                // a NullReferenceException only when the first hook forwards to it.
                this.owner = owner;
            }

            /// <summary>
            /// The node arrives already typed as SqlBothTrimSpecification through the generic base,
            /// so it reaches the provider without a cast.
            /// </summary>
            protected override void Visit(SqlBothTrimSpecification node, TContext ctx)
            {
                // Node and context pass through unchanged. The method returns nothing, so any
                // result has to come back through ctx or through the provider's own state.
                owner.VisitBothTrimSpecification(node, ctx);
            }

            protected override void BeforeChildren(SqlBothTrimSpecification node, TContext ctx)
            {
                owner.BeforeChildrenBothTrimSpecification(node, ctx);
            }

            protected override void AfterChildren(SqlBothTrimSpecification node, TContext ctx)
            {
                owner.AfterChildrenBothTrimSpecification(node, ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode forward the same (node, ctx) pair, so pointing one at the
            /// other's provider method would still compile. Keep each hook paired with the provider
            /// method that carries its name.
            /// </summary>
            protected override void EnterNode(SqlBothTrimSpecification node, TContext ctx)
            {
                owner.EnterNodeBothTrimSpecification(node, ctx);
            }

            protected override void ExitNode(SqlBothTrimSpecification node, TContext ctx)
            {
                owner.ExitNodeBothTrimSpecification(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlConditionHandlerValue"/> nodes to the ConditionHandlerValue hooks.</summary>
        private class ConditionHandlerValueDelegate : AstDelegate<SqlConditionHandlerValue, TContext>
        {
            /// <summary>
            /// This field is the only link to the provider, and the class keeps no other state of
            /// its own. Data that must live across one traversal belongs in ctx.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Because the class is nested inside SqlDelegateProvider&lt;TContext&gt;, it reuses
            /// the outer TContext. Each closed provider type therefore gets its own closed delegate
            /// type.
            /// </summary>
            public ConditionHandlerValueDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                // This assignment runs after base(request) has returned, so owner is still null
                // for the whole of the base constructor.
                this.owner = owner;
            }

            protected override void Visit(SqlConditionHandlerValue node, TContext ctx)
            {
                owner.VisitConditionHandlerValue(node, ctx);
            }

            /// <summary>
            /// Nothing wraps this forward in a try block, so an exception thrown by the provider's
            /// hook leaves this method unchanged and reaches whoever invoked the hook.
            /// </summary>
            protected override void BeforeChildren(SqlConditionHandlerValue node, TContext ctx)
            {
                owner.BeforeChildrenConditionHandlerValue(node, ctx);
            }

            protected override void AfterChildren(SqlConditionHandlerValue node, TContext ctx)
            {
                owner.AfterChildrenConditionHandlerValue(node, ctx);
            }

            /// <summary>
            /// As a nested type, this class may call the provider's members whatever access they
            /// declare, so the forwards work even if the hooks are not public.
            /// </summary>
            protected override void EnterNode(SqlConditionHandlerValue node, TContext ctx)
            {
                owner.EnterNodeConditionHandlerValue(node, ctx);
            }

            protected override void ExitNode(SqlConditionHandlerValue node, TContext ctx)
            {
                owner.ExitNodeConditionHandlerValue(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlContinueOrExitWithHandler"/> nodes to the ContinueOrExitWithHandler hooks.</summary>
        private class ContinueOrExitWithHandlerDelegate : AstDelegate<SqlContinueOrExitWithHandler, TContext>
        {
            /// <summary>
            /// Each instance holds one provider. Two delegates for the same node kind can still
            /// point at different providers.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The class is private, so only code inside SqlDelegateProvider can construct it.
            /// </summary>
            public ContinueOrExitWithHandlerDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The override is protected, so it is reachable only from AstDelegate code and from
            /// classes derived from it, never from outside code that holds the delegate.
            /// </summary>
            protected override void Visit(SqlContinueOrExitWithHandler node, TContext ctx)
            {
                // Nothing happens here beyond the forward. To change what this node kind does,
                // change the provider's VisitContinueOrExitWithHandler, not this override.
                owner.VisitContinueOrExitWithHandler(node, ctx);
            }

            protected override void BeforeChildren(SqlContinueOrExitWithHandler node, TContext ctx)
            {
                owner.BeforeChildrenContinueOrExitWithHandler(node, ctx);
            }

            protected override void AfterChildren(SqlContinueOrExitWithHandler node, TContext ctx)
            {
                owner.AfterChildrenContinueOrExitWithHandler(node, ctx);
            }

            /// <summary>
            /// This call takes the same arguments as the ExitNode forward below, and only the
            /// method name keeps the two apart.
            /// </summary>
            protected override void EnterNode(SqlContinueOrExitWithHandler node, TContext ctx)
            {
                owner.EnterNodeContinueOrExitWithHandler(node, ctx);
            }

            protected override void ExitNode(SqlContinueOrExitWithHandler node, TContext ctx)
            {
                owner.ExitNodeContinueOrExitWithHandler(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlCursorFetchOrientation"/> nodes to the CursorFetchOrientation hooks.</summary>
        private class CursorFetchOrientationDelegate : AstDelegate<SqlCursorFetchOrientation, TContext>
        {
            /// <summary>
            /// The field is readonly, so no hook can redirect later calls to another provider
            /// partway through a traversal.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner is the first parameter and the request the second. Only the request is
            /// handed to AstDelegate.
            /// </summary>
            public CursorFetchOrientationDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The generic argument SqlCursorFetchOrientation fixes the node type for all five
            /// overrides, so each of them receives the same static type.
            /// </summary>
            protected override void Visit(SqlCursorFetchOrientation node, TContext ctx)
            {
                // Each of the five overrides makes exactly one call, to the provider method whose
                // name is the hook name followed by CursorFetchOrientation.
                owner.VisitCursorFetchOrientation(node, ctx);
            }

            protected override void BeforeChildren(SqlCursorFetchOrientation node, TContext ctx)
            {
                owner.BeforeChildrenCursorFetchOrientation(node, ctx);
            }

            protected override void AfterChildren(SqlCursorFetchOrientation node, TContext ctx)
            {
                owner.AfterChildrenCursorFetchOrientation(node, ctx);
            }

            /// <summary>
            /// The context reaches EnterNode through the same parameter as every other hook, so the
            /// provider sees one ctx value per call.
            /// </summary>
            protected override void EnterNode(SqlCursorFetchOrientation node, TContext ctx)
            {
                owner.EnterNodeCursorFetchOrientation(node, ctx);
            }

            protected override void ExitNode(SqlCursorFetchOrientation node, TContext ctx)
            {
                owner.ExitNodeCursorFetchOrientation(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlErrorStateCondition"/> nodes to the ErrorStateCondition hooks.</summary>
        private class ErrorStateConditionDelegate : AstDelegate<SqlErrorStateCondition, TContext>
        {
            /// <summary>
            /// A private, readonly reference. All five overrides below read it and none writes it.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The constructor only stores the owner and chains to the base. It does no validation
            /// of either argument.
            /// </summary>
            public ErrorStateConditionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node parameter is typed SqlErrorStateCondition rather than a base node type, so
            /// the provider's hook can use that type's members directly.
            /// </summary>
            protected override void Visit(SqlErrorStateCondition node, TContext ctx)
            {
                owner.VisitErrorStateCondition(node, ctx);
            }

            protected override void BeforeChildren(SqlErrorStateCondition node, TContext ctx)
            {
                // BeforeChildren and AfterChildren differ only in the provider method they name.
                // If both names were the same, one provider method would run for both hooks.
                owner.BeforeChildrenErrorStateCondition(node, ctx);
            }

            protected override void AfterChildren(SqlErrorStateCondition node, TContext ctx)
            {
                owner.AfterChildrenErrorStateCondition(node, ctx);
            }

            protected override void EnterNode(SqlErrorStateCondition node, TContext ctx)
            {
                // This call keeps the same shape as the other four forwards: the first argument is
                // the node, the second is the context.
                owner.EnterNodeErrorStateCondition(node, ctx);
            }

            protected override void ExitNode(SqlErrorStateCondition node, TContext ctx)
            {
                owner.ExitNodeErrorStateCondition(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlExceptionHandler"/> nodes to the ExceptionHandler hooks.</summary>
        private class ExceptionHandlerDelegate : AstDelegate<SqlExceptionHandler, TContext>
        {
            /// <summary>
            /// The provider reference is set once here and shared by every hook call this instance
            /// forwards.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The same two-argument constructor shape appears in each delegate in this file, so
            /// callers can build them all alike.
            /// </summary>
            public ExceptionHandlerDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The override returns void, as the other hooks do, so the provider's
            /// VisitExceptionHandler cannot hand a value back through it.
            /// </summary>
            protected override void Visit(SqlExceptionHandler node, TContext ctx)
            {
                owner.VisitExceptionHandler(node, ctx);
            }

            protected override void BeforeChildren(SqlExceptionHandler node, TContext ctx)
            {
                owner.BeforeChildrenExceptionHandler(node, ctx);
            }

            protected override void AfterChildren(SqlExceptionHandler node, TContext ctx)
            {
                // The arguments are forwarded in the order received. Swapping node and ctx would
                // fail to compile unless TContext happened to fit both parameters.
                owner.AfterChildrenExceptionHandler(node, ctx);
            }

            protected override void EnterNode(SqlExceptionHandler node, TContext ctx)
            {
                owner.EnterNodeExceptionHandler(node, ctx);
            }

            protected override void ExitNode(SqlExceptionHandler node, TContext ctx)
            {
                // Like every forward here, this call is not guarded, so a null owner surfaces on
                // this line.
                owner.ExitNodeExceptionHandler(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlExceptionHandlerSection"/> nodes to the ExceptionHandlerSection hooks.</summary>
        private class ExceptionHandlerSectionDelegate : AstDelegate<SqlExceptionHandlerSection, TContext>
        {
            /// <summary>
            /// The delegate holds no traversal data. The provider and ctx carry everything the
            /// hooks act on.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// A null request is passed on as is. Whether that is acceptable is decided by
            /// AstDelegate alone.
            /// </summary>
            public ExceptionHandlerSectionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                // The value is stored without wrapping or copying into a local, so later changes
                // to the provider object are seen by every hook.
                this.owner = owner;
            }

            protected override void Visit(SqlExceptionHandlerSection node, TContext ctx)
            {
                owner.VisitExceptionHandlerSection(node, ctx);
            }

            protected override void BeforeChildren(SqlExceptionHandlerSection node, TContext ctx)
            {
                // This forward keeps the hook's name and adds the node kind as a suffix, the
                // naming rule all delegates in this file follow.
                owner.BeforeChildrenExceptionHandlerSection(node, ctx);
            }

            protected override void AfterChildren(SqlExceptionHandlerSection node, TContext ctx)
            {
                owner.AfterChildrenExceptionHandlerSection(node, ctx);
            }

            protected override void EnterNode(SqlExceptionHandlerSection node, TContext ctx)
            {
                // The call sits inside its own method, so the provider decides what EnterNode does
                // for this node kind without touching AstDelegate.
                owner.EnterNodeExceptionHandlerSection(node, ctx);
            }

            protected override void ExitNode(SqlExceptionHandlerSection node, TContext ctx)
            {
                owner.ExitNodeExceptionHandlerSection(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlExceptionNotFound"/> nodes to the ExceptionNotFound hooks.</summary>
        private class ExceptionNotFoundDelegate : AstDelegate<SqlExceptionNotFound, TContext>
        {
            /// <summary>
            /// Readonly, so after construction the only way to reach a different provider is to
            /// create a new delegate.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The delegate is private and nested, so its constructor is only called from inside
            /// SqlDelegateProvider.
            /// </summary>
            public ExceptionNotFoundDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node is typed SqlExceptionNotFound by the generic base
            /// AstDelegate&lt;SqlExceptionNotFound, TContext&gt;.
            /// </summary>
            protected override void Visit(SqlExceptionNotFound node, TContext ctx)
            {
                owner.VisitExceptionNotFound(node, ctx);
            }

            protected override void BeforeChildren(SqlExceptionNotFound node, TContext ctx)
            {
                owner.BeforeChildrenExceptionNotFound(node, ctx);
            }

            protected override void AfterChildren(SqlExceptionNotFound node, TContext ctx)
            {
                // This forward makes no check on the node, so a null node reaches the provider's
                // AfterChildrenExceptionNotFound as is.
                owner.AfterChildrenExceptionNotFound(node, ctx);
            }

            protected override void EnterNode(SqlExceptionNotFound node, TContext ctx)
            {
                owner.EnterNodeExceptionNotFound(node, ctx);
            }

            protected override void ExitNode(SqlExceptionNotFound node, TContext ctx)
            {
                // ExitNode is the last override in the class. Like the other four, it forwards
                // without adding logic of its own.
                owner.ExitNodeExceptionNotFound(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlExceptionOrSequence"/> nodes to the ExceptionOrSequence hooks.</summary>
        private class ExceptionOrSequenceDelegate : AstDelegate<SqlExceptionOrSequence, TContext>
        {
            /// <summary>
            /// The sole field. The base keeps whatever the request carries; this class keeps only
            /// the provider.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The constructor body does one thing, storing the owner, so a delegate is usable as
            /// soon as it is constructed.
            /// </summary>
            public ExceptionOrSequenceDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Dispatch by node type is already settled by the generic base, so this override needs
            /// no type test before forwarding.
            /// </summary>
            protected override void Visit(SqlExceptionOrSequence node, TContext ctx)
            {
                owner.VisitExceptionOrSequence(node, ctx);
            }

            protected override void BeforeChildren(SqlExceptionOrSequence node, TContext ctx)
            {
                // The context is passed by its declared type TContext with no conversion, so the
                // provider receives exactly the type the traversal supplies.
                owner.BeforeChildrenExceptionOrSequence(node, ctx);
            }

            protected override void AfterChildren(SqlExceptionOrSequence node, TContext ctx)
            {
                owner.AfterChildrenExceptionOrSequence(node, ctx);
            }

            protected override void EnterNode(SqlExceptionOrSequence node, TContext ctx)
            {
                owner.EnterNodeExceptionOrSequence(node, ctx);
            }

            protected override void ExitNode(SqlExceptionOrSequence node, TContext ctx)
            {
                // The pairing of hook and provider method is kept by name only, which is why each
                // forward spells the full method name.
                owner.ExitNodeExceptionOrSequence(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlExprOut"/> nodes to the ExprOut hooks.</summary>
        private class ExprOutDelegate : AstDelegate<SqlExprOut, TContext>
        {
            /// <summary>
            /// Each delegate of this kind points at one provider for its whole life, because the
            /// field is readonly.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The constructor chains to base(request) before its body runs, the order C# always
            /// uses.
            /// </summary>
            public ExprOutDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Because SqlExprOut is the generic argument of AstDelegate, the compiler rejects any
            /// other node type here.
            /// </summary>
            protected override void Visit(SqlExprOut node, TContext ctx)
            {
                owner.VisitExprOut(node, ctx);
            }

            protected override void BeforeChildren(SqlExprOut node, TContext ctx)
            {
                // The provider receives the node and context untouched. The delegate neither reads
                // nor changes them.
                owner.BeforeChildrenExprOut(node, ctx);
            }

            protected override void AfterChildren(SqlExprOut node, TContext ctx)
            {
                owner.AfterChildrenExprOut(node, ctx);
            }

            protected override void EnterNode(SqlExprOut node, TContext ctx)
            {
                // EnterNode shares its argument list with BeforeChildren, AfterChildren and
                // ExitNode, so only the name in each call marks which hook it is.
                owner.EnterNodeExprOut(node, ctx);
            }

            protected override void ExitNode(SqlExprOut node, TContext ctx)
            {
                owner.ExitNodeExprOut(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlFetchAll"/> nodes to the FetchAll hooks.</summary>
        private class FetchAllDelegate : AstDelegate<SqlFetchAll, TContext>
        {
            /// <summary>
            /// The field is private, so code outside this class, the provider included, cannot read
            /// which provider a delegate is bound to.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner is stored as given, so the delegate never creates or disposes a provider
            /// itself.
            /// </summary>
            public FetchAllDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Typed as SqlFetchAll, the node can be used by the provider's VisitFetchAll without
            /// casting.
            /// </summary>
            protected override void Visit(SqlFetchAll node, TContext ctx)
            {
                owner.VisitFetchAll(node, ctx);
            }

            protected override void BeforeChildren(SqlFetchAll node, TContext ctx)
            {
                owner.BeforeChildrenFetchAll(node, ctx);
            }

            protected override void AfterChildren(SqlFetchAll node, TContext ctx)
            {
                // The forward adds nothing, so the order in which hooks run for this node is the
                // order in which they are invoked on this delegate.
                owner.AfterChildrenFetchAll(node, ctx);
            }

            protected override void EnterNode(SqlFetchAll node, TContext ctx)
            {
                owner.EnterNodeFetchAll(node, ctx);
            }

            protected override void ExitNode(SqlFetchAll node, TContext ctx)
            {
                // No value comes back from the provider, so ExitNode cannot pass anything on to
                // the caller either.
                owner.ExitNodeFetchAll(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlFetchFirst"/> nodes to the FetchFirst hooks.</summary>
        private class FetchFirstDelegate : AstDelegate<SqlFetchFirst, TContext>
        {
            /// <summary>
            /// A readonly field means the compiler rejects any assignment to owner outside the
            /// constructor.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is forwarded to AstDelegate only. The delegate does not store a copy of
            /// it.
            /// </summary>
            public FetchFirstDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Each override keeps the base signature exactly: node type SqlFetchFirst and context
            /// type TContext.
            /// </summary>
            protected override void Visit(SqlFetchFirst node, TContext ctx)
            {
                owner.VisitFetchFirst(node, ctx);
            }

            protected override void BeforeChildren(SqlFetchFirst node, TContext ctx)
            {
                // The provider method's name is built from the hook name plus FetchFirst, the rule
                // every delegate here applies.
                owner.BeforeChildrenFetchFirst(node, ctx);
            }

            protected override void AfterChildren(SqlFetchFirst node, TContext ctx)
            {
                owner.AfterChildrenFetchFirst(node, ctx);
            }

            protected override void EnterNode(SqlFetchFirst node, TContext ctx)
            {
                // An exception from the provider's EnterNodeFetchFirst passes straight through,
                // since the forward has no handler.
                owner.EnterNodeFetchFirst(node, ctx);
            }

            protected override void ExitNode(SqlFetchFirst node, TContext ctx)
            {
                owner.ExitNodeFetchFirst(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlFetchLast"/> nodes to the FetchLast hooks.</summary>
        private class FetchLastDelegate : AstDelegate<SqlFetchLast, TContext>
        {
            /// <summary>
            /// The delegate carries no node-specific state, only this reference, so one instance
            /// can serve any number of SqlFetchLast nodes.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Nothing is computed in the constructor beyond storing the owner, so construction
            /// cannot fail inside this class body.
            /// </summary>
            public FetchLastDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The override is protected, which keeps the hook off the delegate's public surface.
            /// </summary>
            protected override void Visit(SqlFetchLast node, TContext ctx)
            {
                owner.VisitFetchLast(node, ctx);
            }

            protected override void BeforeChildren(SqlFetchLast node, TContext ctx)
            {
                owner.BeforeChildrenFetchLast(node, ctx);
            }

            protected override void AfterChildren(SqlFetchLast node, TContext ctx)
            {
                // Node and ctx are forwarded in the same positions they arrive in, matching the
                // provider's (node, ctx) parameter order.
                owner.AfterChildrenFetchLast(node, ctx);
            }

            protected override void EnterNode(SqlFetchLast node, TContext ctx)
            {
                owner.EnterNodeFetchLast(node, ctx);
            }

            protected override void ExitNode(SqlFetchLast node, TContext ctx)
            {
                // This is the single statement of the method. Hook behaviour for FetchLast is
                // changed in the provider, not here.
                owner.ExitNodeFetchLast(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlIntervalTimeZoneSpecifier"/> nodes to the IntervalTimeZoneSpecifier hooks.</summary>
        private class IntervalTimeZoneSpecifierDelegate : AstDelegate<SqlIntervalTimeZoneSpecifier, TContext>
        {
            /// <summary>
            /// The field is readonly and private. The five overrides are its only readers.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner is stored after the base constructor has run with the request.
            /// </summary>
            public IntervalTimeZoneSpecifierDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node reaches this override already typed as SqlIntervalTimeZoneSpecifier, so the
            /// provider hook takes that type directly.
            /// </summary>
            protected override void Visit(SqlIntervalTimeZoneSpecifier node, TContext ctx)
            {
                owner.VisitIntervalTimeZoneSpecifier(node, ctx);
            }

            protected override void BeforeChildren(SqlIntervalTimeZoneSpecifier node, TContext ctx)
            {
                owner.BeforeChildrenIntervalTimeZoneSpecifier(node, ctx);
            }

            protected override void AfterChildren(SqlIntervalTimeZoneSpecifier node, TContext ctx)
            {
                // If owner were null this line would throw, because no hook guards against a
                // missing provider.
                owner.AfterChildrenIntervalTimeZoneSpecifier(node, ctx);
            }

            protected override void EnterNode(SqlIntervalTimeZoneSpecifier node, TContext ctx)
            {
                owner.EnterNodeIntervalTimeZoneSpecifier(node, ctx);
            }

            protected override void ExitNode(SqlIntervalTimeZoneSpecifier node, TContext ctx)
            {
                // The arguments are the same as in the EnterNode forward above, so the method name
                // alone decides which provider hook runs.
                owner.ExitNodeIntervalTimeZoneSpecifier(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlIntervalType"/> nodes to the IntervalType hooks.</summary>
        private class IntervalTypeDelegate : AstDelegate<SqlIntervalType, TContext>
        {
            /// <summary>
            /// The provider is bound once per delegate, so a delegate cannot be reused with a
            /// different provider.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Because the class is nested, TContext here is the enclosing SqlDelegateProvider's
            /// type argument and needs no separate declaration.
            /// </summary>
            public IntervalTypeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The override exists only to reach the provider. The generic base supplies the typed
            /// node.
            /// </summary>
            protected override void Visit(SqlIntervalType node, TContext ctx)
            {
                owner.VisitIntervalType(node, ctx);
            }

            protected override void BeforeChildren(SqlIntervalType node, TContext ctx)
            {
                owner.BeforeChildrenIntervalType(node, ctx);
            }

            protected override void AfterChildren(SqlIntervalType node, TContext ctx)
            {
                // Any state the hooks share has to live on the provider or in ctx, since this
                // delegate keeps none.
                owner.AfterChildrenIntervalType(node, ctx);
            }

            protected override void EnterNode(SqlIntervalType node, TContext ctx)
            {
                owner.EnterNodeIntervalType(node, ctx);
            }

            protected override void ExitNode(SqlIntervalType node, TContext ctx)
            {
                // This is the last forward for IntervalType. As elsewhere, the method name holds
                // the node kind as its suffix.
                owner.ExitNodeIntervalType(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlLargeObjectType"/> nodes to the LargeObjectType hooks.</summary>
        private class LargeObjectTypeDelegate : AstDelegate<SqlLargeObjectType, TContext>
        {
            /// <summary>
            /// Readonly, so the reference cannot be cleared or replaced by a hook while a traversal
            /// is running.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The parameters come in the order owner, then request, the same in every delegate of
            /// this file.
            /// </summary>
            public LargeObjectTypeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// SqlLargeObjectType is the statically known node type here, so the provider overload
            /// for that type is the one called.
            /// </summary>
            protected override void Visit(SqlLargeObjectType node, TContext ctx)
            {
                owner.VisitLargeObjectType(node, ctx);
            }

            protected override void BeforeChildren(SqlLargeObjectType node, TContext ctx)
            {
                owner.BeforeChildrenLargeObjectType(node, ctx);
            }

            protected override void AfterChildren(SqlLargeObjectType node, TContext ctx)
            {
                // AfterChildren forwards the same pair of values as BeforeChildren. Only the
                // provider method name differs.
                owner.AfterChildrenLargeObjectType(node, ctx);
            }

            protected override void EnterNode(SqlLargeObjectType node, TContext ctx)
            {
                owner.EnterNodeLargeObjectType(node, ctx);
            }

            protected override void ExitNode(SqlLargeObjectType node, TContext ctx)
            {
                // The method has no body beyond this call, so the provider's
                // ExitNodeLargeObjectType is the only place the exit behaviour lives.
                owner.ExitNodeLargeObjectType(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlLeadingTrimSpecification"/> nodes to the LeadingTrimSpecification hooks.</summary>
        private class LeadingTrimSpecificationDelegate : AstDelegate<SqlLeadingTrimSpecification, TContext>
        {
            /// <summary>
            /// The sole piece of per-instance data added on top of AstDelegate.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The constructor does not touch the request beyond passing it to base.
            /// </summary>
            public LeadingTrimSpecificationDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwarding the typed node spares the provider from testing the node's runtime type.
            /// </summary>
            protected override void Visit(SqlLeadingTrimSpecification node, TContext ctx)
            {
                owner.VisitLeadingTrimSpecification(node, ctx);
            }

            protected override void BeforeChildren(SqlLeadingTrimSpecification node, TContext ctx)
            {
                // The context argument travels unchanged from hook to provider. A fresh context is
                // never created here.
                owner.BeforeChildrenLeadingTrimSpecification(node, ctx);
            }

            protected override void AfterChildren(SqlLeadingTrimSpecification node, TContext ctx)
            {
                owner.AfterChildrenLeadingTrimSpecification(node, ctx);
            }

            protected override void EnterNode(SqlLeadingTrimSpecification node, TContext ctx)
            {
                // EnterNode and ExitNode must name different provider methods, or the same hook
                // would run at both points.
                owner.EnterNodeLeadingTrimSpecification(node, ctx);
            }

            protected override void ExitNode(SqlLeadingTrimSpecification node, TContext ctx)
            {
                owner.ExitNodeLeadingTrimSpecification(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlLiteralPrecision"/> nodes to the LiteralPrecision hooks.</summary>
        private class LiteralPrecisionDelegate : AstDelegate<SqlLiteralPrecision, TContext>
        {
            /// <summary>
            /// Every call below dereferences this field, so the provider must exist before the
            /// first hook fires.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The class is private, so the constructor's public modifier only matters inside
            /// SqlDelegateProvider.
            /// </summary>
            public LiteralPrecisionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node's static type, SqlLiteralPrecision, comes from the generic base and cannot
            /// differ among the five overrides.
            /// </summary>
            protected override void Visit(SqlLiteralPrecision node, TContext ctx)
            {
                owner.VisitLiteralPrecision(node, ctx);
            }

            protected override void BeforeChildren(SqlLiteralPrecision node, TContext ctx)
            {
                owner.BeforeChildrenLiteralPrecision(node, ctx);
            }

            protected override void AfterChildren(SqlLiteralPrecision node, TContext ctx)
            {
                // This forward makes no decision of its own, so the provider hook sees every
                // AfterChildren call this delegate receives.
                owner.AfterChildrenLiteralPrecision(node, ctx);
            }

            protected override void EnterNode(SqlLiteralPrecision node, TContext ctx)
            {
                owner.EnterNodeLiteralPrecision(node, ctx);
            }

            protected override void ExitNode(SqlLiteralPrecision node, TContext ctx)
            {
                // The return type is void, so the outcome of ExitNodeLiteralPrecision is visible
                // only through its side effects.
                owner.ExitNodeLiteralPrecision(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlLocalTimeZoneSpecifier"/> nodes to the LocalTimeZoneSpecifier hooks.</summary>
        private class LocalTimeZoneSpecifierDelegate : AstDelegate<SqlLocalTimeZoneSpecifier, TContext>
        {
            /// <summary>
            /// The field is readonly, which makes the owner's identity part of the delegate's
            /// construction-time state.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Construction does nothing beyond chaining and storing, so the order of delegate
            /// creation does not affect any owner.
            /// </summary>
            public LocalTimeZoneSpecifierDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Through the generic base, the node here is a SqlLocalTimeZoneSpecifier and is handed
            /// on as one.
            /// </summary>
            protected override void Visit(SqlLocalTimeZoneSpecifier node, TContext ctx)
            {
                owner.VisitLocalTimeZoneSpecifier(node, ctx);
            }

            protected override void BeforeChildren(SqlLocalTimeZoneSpecifier node, TContext ctx)
            {
                owner.BeforeChildrenLocalTimeZoneSpecifier(node, ctx);
            }

            protected override void AfterChildren(SqlLocalTimeZoneSpecifier node, TContext ctx)
            {
                // The call passes both parameters straight through, with no filtering of nodes or
                // contexts.
                owner.AfterChildrenLocalTimeZoneSpecifier(node, ctx);
            }

            protected override void EnterNode(SqlLocalTimeZoneSpecifier node, TContext ctx)
            {
                owner.EnterNodeLocalTimeZoneSpecifier(node, ctx);
            }

            protected override void ExitNode(SqlLocalTimeZoneSpecifier node, TContext ctx)
            {
                // Exceptions from the provider hook are not caught, so they end this method and
                // propagate to its caller.
                owner.ExitNodeLocalTimeZoneSpecifier(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlLongType"/> nodes to the LongType hooks.</summary>
        private class LongTypeDelegate : AstDelegate<SqlLongType, TContext>
        {
            /// <summary>
            /// This field is the single provider reference per delegate and is assigned once.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request argument serves only the base. This class has no use for it after
            /// construction.
            /// </summary>
            public LongTypeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The generic argument ties this override to SqlLongType nodes, so the provider hook
            /// receives nothing else.
            /// </summary>
            protected override void Visit(SqlLongType node, TContext ctx)
            {
                owner.VisitLongType(node, ctx);
            }

            protected override void BeforeChildren(SqlLongType node, TContext ctx)
            {
                owner.BeforeChildrenLongType(node, ctx);
            }

            protected override void AfterChildren(SqlLongType node, TContext ctx)
            {
                // Like the other four, this forward is one line. Keeping the hook name and suffix
                // aligned is the only rule to follow.
                owner.AfterChildrenLongType(node, ctx);
            }

            protected override void EnterNode(SqlLongType node, TContext ctx)
            {
                owner.EnterNodeLongType(node, ctx);
            }

            protected override void ExitNode(SqlLongType node, TContext ctx)
            {
                // The provider's ExitNodeLongType is reached only through this override, given the
                // delegate's single-call body.
                owner.ExitNodeLongType(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlMaxArgument"/> nodes to the MaxArgument hooks.</summary>
        private class MaxArgumentDelegate : AstDelegate<SqlMaxArgument, TContext>
        {
            /// <summary>
            /// Private and readonly: only the constructor writes it and only the hooks read it.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// A null owner is not caught here and only causes a NullReferenceException once a hook
            /// runs.
            /// </summary>
            public MaxArgumentDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node is the SqlMaxArgument fixed by AstDelegate's type argument, so no downcast
            /// happens here.
            /// </summary>
            protected override void Visit(SqlMaxArgument node, TContext ctx)
            {
                owner.VisitMaxArgument(node, ctx);
            }

            protected override void BeforeChildren(SqlMaxArgument node, TContext ctx)
            {
                owner.BeforeChildrenMaxArgument(node, ctx);
            }

            protected override void AfterChildren(SqlMaxArgument node, TContext ctx)
            {
                // Both arguments are handed on unchanged, keeping the provider's view identical to
                // the delegate's.
                owner.AfterChildrenMaxArgument(node, ctx);
            }

            protected override void EnterNode(SqlMaxArgument node, TContext ctx)
            {
                owner.EnterNodeMaxArgument(node, ctx);
            }

            protected override void ExitNode(SqlMaxArgument node, TContext ctx)
            {
                // Swapping this target with EnterNodeMaxArgument would compile because the
                // argument lists match, so the name must stay ExitNode.
                owner.ExitNodeMaxArgument(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlNLiteral"/> nodes to the NLiteral hooks.</summary>
        private class NLiteralDelegate : AstDelegate<SqlNLiteral, TContext>
        {
            /// <summary>
            /// Storing the provider here lets one provider instance be shared by many delegates
            /// without global state.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The two constructor parameters follow the same order used across this file: owner
            /// first, request second.
            /// </summary>
            public NLiteralDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The typed node parameter lets the provider's VisitNLiteral use SqlNLiteral members
            /// directly.
            /// </summary>
            protected override void Visit(SqlNLiteral node, TContext ctx)
            {
                owner.VisitNLiteral(node, ctx);
            }

            protected override void BeforeChildren(SqlNLiteral node, TContext ctx)
            {
                owner.BeforeChildrenNLiteral(node, ctx);
            }

            protected override void AfterChildren(SqlNLiteral node, TContext ctx)
            {
                // The forward keeps nothing between calls, so repeated AfterChildren calls behave
                // the same each time as far as this class is concerned.
                owner.AfterChildrenNLiteral(node, ctx);
            }

            protected override void EnterNode(SqlNLiteral node, TContext ctx)
            {
                owner.EnterNodeNLiteral(node, ctx);
            }

            protected override void ExitNode(SqlNLiteral node, TContext ctx)
            {
                // The hook ends with this call. Nothing runs after the provider returns.
                owner.ExitNodeNLiteral(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlNLiteralExpr"/> nodes to the NLiteralExpr hooks.</summary>
        private class NLiteralExprDelegate : AstDelegate<SqlNLiteralExpr, TContext>
        {
            /// <summary>
            /// The reference is fixed after construction because the field is readonly.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes to AstDelegate. The constructor body only records the owner.
            /// </summary>
            public NLiteralExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// SqlNLiteralExpr and SqlNLiteral each have their own delegate class, so a provider
            /// hook written for one does not receive the other's nodes through this class.
            /// </summary>
            protected override void Visit(SqlNLiteralExpr node, TContext ctx)
            {
                owner.VisitNLiteralExpr(node, ctx);
            }

            protected override void BeforeChildren(SqlNLiteralExpr node, TContext ctx)
            {
                owner.BeforeChildrenNLiteralExpr(node, ctx);
            }

            protected override void AfterChildren(SqlNLiteralExpr node, TContext ctx)
            {
                // Node and ctx are forwarded in order with no intermediate step.
                owner.AfterChildrenNLiteralExpr(node, ctx);
            }

            protected override void EnterNode(SqlNLiteralExpr node, TContext ctx)
            {
                owner.EnterNodeNLiteralExpr(node, ctx);
            }

            protected override void ExitNode(SqlNLiteralExpr node, TContext ctx)
            {
                // The method adds no behaviour, so ExitNode for this node kind is defined entirely
                // by the provider.
                owner.ExitNodeNLiteralExpr(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlNationalCharCharacterType"/> nodes to the NationalCharCharacterType hooks.</summary>
        private class NationalCharCharacterTypeDelegate : AstDelegate<SqlNationalCharCharacterType, TContext>
        {
            /// <summary>
            /// The only state this delegate adds to AstDelegate.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The constructor does no work beyond base chaining and one assignment, so it cannot
            /// run any provider code.
            /// </summary>
            public NationalCharCharacterTypeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node type SqlNationalCharCharacterType is fixed by the generic base for every
            /// override in this class.
            /// </summary>
            protected override void Visit(SqlNationalCharCharacterType node, TContext ctx)
            {
                owner.VisitNationalCharCharacterType(node, ctx);
            }

            protected override void BeforeChildren(SqlNationalCharCharacterType node, TContext ctx)
            {
                owner.BeforeChildrenNationalCharCharacterType(node, ctx);
            }

            protected override void AfterChildren(SqlNationalCharCharacterType node, TContext ctx)
            {
                // A null owner would throw on this line, as on every forward, because no hook
                // checks the field.
                owner.AfterChildrenNationalCharCharacterType(node, ctx);
            }

            protected override void EnterNode(SqlNationalCharCharacterType node, TContext ctx)
            {
                owner.EnterNodeNationalCharCharacterType(node, ctx);
            }

            protected override void ExitNode(SqlNationalCharCharacterType node, TContext ctx)
            {
                // The suffix NationalCharCharacterType ties this forward to its node kind. A typo
                // in it would point at another provider method or fail to compile.
                owner.ExitNodeNationalCharCharacterType(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlNationalCharacterLargeObjectType"/> nodes to the NationalCharacterLargeObjectType hooks.</summary>
        private class NationalCharacterLargeObjectTypeDelegate : AstDelegate<SqlNationalCharacterLargeObjectType, TContext>
        {
            /// <summary>
            /// Readonly, so the same provider handles all five hooks of one delegate.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner parameter is accepted as given. Neither argument is validated in the
            /// constructor.
            /// </summary>
            public NationalCharacterLargeObjectTypeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The typed node reaches the provider without conversion, so the provider overload for
            /// SqlNationalCharacterLargeObjectType is chosen at compile time.
            /// </summary>
            protected override void Visit(SqlNationalCharacterLargeObjectType node, TContext ctx)
            {
                owner.VisitNationalCharacterLargeObjectType(node, ctx);
            }

            protected override void BeforeChildren(SqlNationalCharacterLargeObjectType node, TContext ctx)
            {
                owner.BeforeChildrenNationalCharacterLargeObjectType(node, ctx);
            }

            protected override void AfterChildren(SqlNationalCharacterLargeObjectType node, TContext ctx)
            {
                // Only the provider method's name separates this forward from the BeforeChildren
                // one above.
                owner.AfterChildrenNationalCharacterLargeObjectType(node, ctx);
            }

            protected override void EnterNode(SqlNationalCharacterLargeObjectType node, TContext ctx)
            {
                owner.EnterNodeNationalCharacterLargeObjectType(node, ctx);
            }

            protected override void ExitNode(SqlNationalCharacterLargeObjectType node, TContext ctx)
            {
                // Because nothing follows this call, the provider hook has the last word on
                // ExitNode for this node kind.
                owner.ExitNodeNationalCharacterLargeObjectType(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlNextValueExpr"/> nodes to the NextValueExpr hooks.</summary>
        private class NextValueExprDelegate : AstDelegate<SqlNextValueExpr, TContext>
        {
            /// <summary>
            /// The field is never reassigned, so a hook cannot switch this delegate to another
            /// provider.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The class is private, so delegates of this kind are built only inside
            /// SqlDelegateProvider.
            /// </summary>
            public NextValueExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The override passes the typed SqlNextValueExpr on, so the provider does not need to
            /// test its runtime type.
            /// </summary>
            protected override void Visit(SqlNextValueExpr node, TContext ctx)
            {
                owner.VisitNextValueExpr(node, ctx);
            }

            protected override void BeforeChildren(SqlNextValueExpr node, TContext ctx)
            {
                owner.BeforeChildrenNextValueExpr(node, ctx);
            }

            protected override void AfterChildren(SqlNextValueExpr node, TContext ctx)
            {
                // ctx is passed as received. Whatever the provider does to it is visible to the
                // next hook that receives the same ctx.
                owner.AfterChildrenNextValueExpr(node, ctx);
            }

            protected override void EnterNode(SqlNextValueExpr node, TContext ctx)
            {
                owner.EnterNodeNextValueExpr(node, ctx);
            }

            protected override void ExitNode(SqlNextValueExpr node, TContext ctx)
            {
                // This call is the method's only statement, so exit handling for NextValueExpr
                // belongs in the provider.
                owner.ExitNodeNextValueExpr(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlNullPredicateIsNotNull"/> nodes to the NullPredicateIsNotNull hooks.</summary>
        private class NullPredicateIsNotNullDelegate : AstDelegate<SqlNullPredicateIsNotNull, TContext>
        {
            /// <summary>
            /// One provider per delegate, held for the delegate's whole life.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The constructor stores the owner after base(request) completes, in C#'s fixed order.
            /// </summary>
            public NullPredicateIsNotNullDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The generic base fixes the node as SqlNullPredicateIsNotNull, so the provider hook
            /// can rely on that type.
            /// </summary>
            protected override void Visit(SqlNullPredicateIsNotNull node, TContext ctx)
            {
                owner.VisitNullPredicateIsNotNull(node, ctx);
            }

            protected override void BeforeChildren(SqlNullPredicateIsNotNull node, TContext ctx)
            {
                owner.BeforeChildrenNullPredicateIsNotNull(node, ctx);
            }

            protected override void AfterChildren(SqlNullPredicateIsNotNull node, TContext ctx)
            {
                // Forwarding adds no filtering, so every AfterChildren call on this delegate
                // reaches the provider.
                owner.AfterChildrenNullPredicateIsNotNull(node, ctx);
            }

            protected override void EnterNode(SqlNullPredicateIsNotNull node, TContext ctx)
            {
                owner.EnterNodeNullPredicateIsNotNull(node, ctx);
            }

            protected override void ExitNode(SqlNullPredicateIsNotNull node, TContext ctx)
            {
                // An exception thrown by the provider hook is not caught and leaves ExitNode at
                // once.
                owner.ExitNodeNullPredicateIsNotNull(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlOnOffExpr"/> nodes to the OnOffExpr hooks.</summary>
        private class OnOffExprDelegate : AstDelegate<SqlOnOffExpr, TContext>
        {
            /// <summary>
            /// The field is private, so only this class's hooks can use the stored provider.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is handed to the base and not otherwise used by this class.
            /// </summary>
            public OnOffExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// No cast is needed before the call, because the parameter is already SqlOnOffExpr.
            /// </summary>
            protected override void Visit(SqlOnOffExpr node, TContext ctx)
            {
                owner.VisitOnOffExpr(node, ctx);
            }

            protected override void BeforeChildren(SqlOnOffExpr node, TContext ctx)
            {
                owner.BeforeChildrenOnOffExpr(node, ctx);
            }

            protected override void AfterChildren(SqlOnOffExpr node, TContext ctx)
            {
                // Hook name and node kind together form the provider method name. Keep both in
                // step when editing.
                owner.AfterChildrenOnOffExpr(node, ctx);
            }

            protected override void EnterNode(SqlOnOffExpr node, TContext ctx)
            {
                owner.EnterNodeOnOffExpr(node, ctx);
            }

            protected override void ExitNode(SqlOnOffExpr node, TContext ctx)
            {
                // The method has no return value, so exit effects reach the caller only through
                // ctx or the provider.
                owner.ExitNodeOnOffExpr(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlOrException"/> nodes to the OrException hooks.</summary>
        private class OrExceptionDelegate : AstDelegate<SqlOrException, TContext>
        {
            /// <summary>
            /// Readonly, which fixes the provider for every later hook of this delegate.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner is not checked here, so the first forward on a delegate built with null
            /// throws a NullReferenceException.
            /// </summary>
            public OrExceptionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The base AstDelegate&lt;SqlOrException, TContext&gt; supplies the node already
            /// typed.
            /// </summary>
            protected override void Visit(SqlOrException node, TContext ctx)
            {
                owner.VisitOrException(node, ctx);
            }

            protected override void BeforeChildren(SqlOrException node, TContext ctx)
            {
                owner.BeforeChildrenOrException(node, ctx);
            }

            protected override void AfterChildren(SqlOrException node, TContext ctx)
            {
                // This forward passes both arguments straight through, in declaration order.
                owner.AfterChildrenOrException(node, ctx);
            }

            protected override void EnterNode(SqlOrException node, TContext ctx)
            {
                owner.EnterNodeOrException(node, ctx);
            }

            protected override void ExitNode(SqlOrException node, TContext ctx)
            {
                // EnterNodeOrException and this call share one argument list, so only the method
                // name keeps entry and exit apart.
                owner.ExitNodeOrException(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlOverExpression"/> nodes to the OverExpression hooks.</summary>
        private class OverExpressionDelegate : AstDelegate<SqlOverExpression, TContext>
        {
            /// <summary>
            /// This reference is the delegate's whole added state.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The constructor's two parameters mirror those of every other delegate in the file.
            /// </summary>
            public OverExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The provider's VisitOverExpression receives the node typed as SqlOverExpression, so
            /// it can use that type without a check.
            /// </summary>
            protected override void Visit(SqlOverExpression node, TContext ctx)
            {
                owner.VisitOverExpression(node, ctx);
            }

            protected override void BeforeChildren(SqlOverExpression node, TContext ctx)
            {
                owner.BeforeChildrenOverExpression(node, ctx);
            }

            protected override void AfterChildren(SqlOverExpression node, TContext ctx)
            {
                // No work is done here besides the call, so the timing of AfterChildren is
                // whatever the invoking code decides.
                owner.AfterChildrenOverExpression(node, ctx);
            }

            protected override void EnterNode(SqlOverExpression node, TContext ctx)
            {
                owner.EnterNodeOverExpression(node, ctx);
            }

            protected override void ExitNode(SqlOverExpression node, TContext ctx)
            {
                // The provider hook finishes the method, and nothing runs after it returns.
                owner.ExitNodeOverExpression(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlOverlapsExpression"/> nodes to the OverlapsExpression hooks.</summary>
        private class OverlapsExpressionDelegate : AstDelegate<SqlOverlapsExpression, TContext>
        {
            /// <summary>
            /// Readonly, so assigning to owner anywhere but the constructor would not compile.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The base receives the request first. Only then is the owner stored.
            /// </summary>
            public OverlapsExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node is statically a SqlOverlapsExpression, so the provider overload for that
            /// type is selected.
            /// </summary>
            protected override void Visit(SqlOverlapsExpression node, TContext ctx)
            {
                owner.VisitOverlapsExpression(node, ctx);
            }

            protected override void BeforeChildren(SqlOverlapsExpression node, TContext ctx)
            {
                owner.BeforeChildrenOverlapsExpression(node, ctx);
            }

            protected override void AfterChildren(SqlOverlapsExpression node, TContext ctx)
            {
                // Both parameters are forwarded unchanged. This class neither reads nor inspects
                // the node.
                owner.AfterChildrenOverlapsExpression(node, ctx);
            }

            protected override void EnterNode(SqlOverlapsExpression node, TContext ctx)
            {
                owner.EnterNodeOverlapsExpression(node, ctx);
            }

            protected override void ExitNode(SqlOverlapsExpression node, TContext ctx)
            {
                // A mistyped suffix here would bind another provider method or fail to compile, so
                // check it against the class name.
                owner.ExitNodeOverlapsExpression(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlOverlayFunction"/> nodes to the OverlayFunction hooks.</summary>
        private class OverlayFunctionDelegate : AstDelegate<SqlOverlayFunction, TContext>
        {
            /// <summary>
            /// The delegate forwards everything through this single field.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Construction runs no provider code. It only records the reference.
            /// </summary>
            public OverlayFunctionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The typed node removes any need for a runtime check before the provider call.
            /// </summary>
            protected override void Visit(SqlOverlayFunction node, TContext ctx)
            {
                owner.VisitOverlayFunction(node, ctx);
            }

            protected override void BeforeChildren(SqlOverlayFunction node, TContext ctx)
            {
                owner.BeforeChildrenOverlayFunction(node, ctx);
            }

            protected override void AfterChildren(SqlOverlayFunction node, TContext ctx)
            {
                // No guard precedes the call, so a null owner throws at this line.
                owner.AfterChildrenOverlayFunction(node, ctx);
            }

            protected override void EnterNode(SqlOverlayFunction node, TContext ctx)
            {
                owner.EnterNodeOverlayFunction(node, ctx);
            }

            protected override void ExitNode(SqlOverlayFunction node, TContext ctx)
            {
                // The method exists only to route ExitNode to the provider's
                // ExitNodeOverlayFunction.
                owner.ExitNodeOverlayFunction(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlOverlayUsingExpression"/> nodes to the OverlayUsingExpression hooks.</summary>
        private class OverlayUsingExpressionDelegate : AstDelegate<SqlOverlayUsingExpression, TContext>
        {
            /// <summary>
            /// One readonly provider per delegate, set once.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is passed through to AstDelegate without inspection.
            /// </summary>
            public OverlayUsingExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The generic base guarantees the node is typed SqlOverlayUsingExpression in each
            /// override here.
            /// </summary>
            protected override void Visit(SqlOverlayUsingExpression node, TContext ctx)
            {
                owner.VisitOverlayUsingExpression(node, ctx);
            }

            protected override void BeforeChildren(SqlOverlayUsingExpression node, TContext ctx)
            {
                owner.BeforeChildrenOverlayUsingExpression(node, ctx);
            }

            protected override void AfterChildren(SqlOverlayUsingExpression node, TContext ctx)
            {
                // Arguments reach the provider exactly as received, so changes the provider makes
                // to a reference-type ctx stay visible afterwards.
                owner.AfterChildrenOverlayUsingExpression(node, ctx);
            }

            protected override void EnterNode(SqlOverlayUsingExpression node, TContext ctx)
            {
                owner.EnterNodeOverlayUsingExpression(node, ctx);
            }

            protected override void ExitNode(SqlOverlayUsingExpression node, TContext ctx)
            {
                // Like every hook here, ExitNode has a one-statement body. Change the provider,
                // not this line, to change behaviour.
                owner.ExitNodeOverlayUsingExpression(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlParenthesizedExpr"/> nodes to the ParenthesizedExpr hooks.</summary>
        private class ParenthesizedExprDelegate : AstDelegate<SqlParenthesizedExpr, TContext>
        {
            /// <summary>
            /// Private, readonly and set only in the constructor.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The delegate is nested and private, so this constructor is reachable only from
            /// SqlDelegateProvider code.
            /// </summary>
            public ParenthesizedExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node's static type is SqlParenthesizedExpr, fixed by the base's type argument.
            /// </summary>
            protected override void Visit(SqlParenthesizedExpr node, TContext ctx)
            {
                owner.VisitParenthesizedExpr(node, ctx);
            }

            protected override void BeforeChildren(SqlParenthesizedExpr node, TContext ctx)
            {
                owner.BeforeChildrenParenthesizedExpr(node, ctx);
            }

            protected override void AfterChildren(SqlParenthesizedExpr node, TContext ctx)
            {
                // The forward keeps no state, so AfterChildren behaves the same on each call as
                // far as this class is concerned.
                owner.AfterChildrenParenthesizedExpr(node, ctx);
            }

            protected override void EnterNode(SqlParenthesizedExpr node, TContext ctx)
            {
                owner.EnterNodeParenthesizedExpr(node, ctx);
            }

            protected override void ExitNode(SqlParenthesizedExpr node, TContext ctx)
            {
                // The ExitNode and EnterNode forwards take matching arguments, so the name alone
                // marks which hook this is.
                owner.ExitNodeParenthesizedExpr(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlPeriodContainsExpression"/> nodes to the PeriodContainsExpression hooks.</summary>
        private class PeriodContainsExpressionDelegate : AstDelegate<SqlPeriodContainsExpression, TContext>
        {
            /// <summary>
            /// The provider bound here cannot change after construction.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Both constructor arguments are accepted without checks. Only the request reaches the
            /// base.
            /// </summary>
            public PeriodContainsExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The override hands the typed SqlPeriodContainsExpression straight to the provider.
            /// </summary>
            protected override void Visit(SqlPeriodContainsExpression node, TContext ctx)
            {
                owner.VisitPeriodContainsExpression(node, ctx);
            }

            protected override void BeforeChildren(SqlPeriodContainsExpression node, TContext ctx)
            {
                owner.BeforeChildrenPeriodContainsExpression(node, ctx);
            }

            protected override void AfterChildren(SqlPeriodContainsExpression node, TContext ctx)
            {
                // ctx travels unchanged, so every hook for this node sees the same context object
                // or value as passed in.
                owner.AfterChildrenPeriodContainsExpression(node, ctx);
            }

            protected override void EnterNode(SqlPeriodContainsExpression node, TContext ctx)
            {
                owner.EnterNodePeriodContainsExpression(node, ctx);
            }

            protected override void ExitNode(SqlPeriodContainsExpression node, TContext ctx)
            {
                // A thrown exception from the provider hook propagates out of ExitNode unhandled.
                owner.ExitNodePeriodContainsExpression(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlPeriodEqualsExpression"/> nodes to the PeriodEqualsExpression hooks.</summary>
        private class PeriodEqualsExpressionDelegate : AstDelegate<SqlPeriodEqualsExpression, TContext>
        {
            /// <summary>
            /// This field is the delegate's only state beyond AstDelegate's.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Owner first, request second: the parameter order shared by every delegate in this
            /// file.
            /// </summary>
            public PeriodEqualsExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// SqlPeriodEqualsExpression is fixed as the node type for all five hooks by the
            /// generic base.
            /// </summary>
            protected override void Visit(SqlPeriodEqualsExpression node, TContext ctx)
            {
                owner.VisitPeriodEqualsExpression(node, ctx);
            }

            protected override void BeforeChildren(SqlPeriodEqualsExpression node, TContext ctx)
            {
                owner.BeforeChildrenPeriodEqualsExpression(node, ctx);
            }

            protected override void AfterChildren(SqlPeriodEqualsExpression node, TContext ctx)
            {
                // The only difference from the BeforeChildren forward is the provider method
                // named.
                owner.AfterChildrenPeriodEqualsExpression(node, ctx);
            }

            protected override void EnterNode(SqlPeriodEqualsExpression node, TContext ctx)
            {
                owner.EnterNodePeriodEqualsExpression(node, ctx);
            }

            protected override void ExitNode(SqlPeriodEqualsExpression node, TContext ctx)
            {
                // Nothing runs after this call, so the provider hook ends ExitNode for this node
                // kind.
                owner.ExitNodePeriodEqualsExpression(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlPeriodImPrecedesExpression"/> nodes to the PeriodImPrecedesExpression hooks.</summary>
        private class PeriodImPrecedesExpressionDelegate : AstDelegate<SqlPeriodImPrecedesExpression, TContext>
        {
            /// <summary>
            /// Readonly, so the provider cannot be swapped by any hook.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The constructor performs no validation and no provider calls.
            /// </summary>
            public PeriodImPrecedesExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// No cast is needed, because the node parameter is already the type the provider hook
            /// expects.
            /// </summary>
            protected override void Visit(SqlPeriodImPrecedesExpression node, TContext ctx)
            {
                owner.VisitPeriodImPrecedesExpression(node, ctx);
            }

            protected override void BeforeChildren(SqlPeriodImPrecedesExpression node, TContext ctx)
            {
                owner.BeforeChildrenPeriodImPrecedesExpression(node, ctx);
            }

            protected override void AfterChildren(SqlPeriodImPrecedesExpression node, TContext ctx)
            {
                // Arguments are forwarded in order. The delegate adds no filtering or
                // transformation.
                owner.AfterChildrenPeriodImPrecedesExpression(node, ctx);
            }

            protected override void EnterNode(SqlPeriodImPrecedesExpression node, TContext ctx)
            {
                owner.EnterNodePeriodImPrecedesExpression(node, ctx);
            }

            protected override void ExitNode(SqlPeriodImPrecedesExpression node, TContext ctx)
            {
                // The name must end in ExitNode plus the node kind.
                // EnterNodePeriodImPrecedesExpression would compile here too and run at the wrong
                // point.
                owner.ExitNodePeriodImPrecedesExpression(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlPeriodImSucceedsExpression"/> nodes to the PeriodImSucceedsExpression hooks.</summary>
        private class PeriodImSucceedsExpressionDelegate : AstDelegate<SqlPeriodImSucceedsExpression, TContext>
        {
            /// <summary>
            /// The single field ties this delegate to one provider.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is for AstDelegate alone, and this class keeps no reference to it.
            /// </summary>
            public PeriodImSucceedsExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node arrives typed by AstDelegate&lt;SqlPeriodImSucceedsExpression,
            /// TContext&gt;.
            /// </summary>
            protected override void Visit(SqlPeriodImSucceedsExpression node, TContext ctx)
            {
                owner.VisitPeriodImSucceedsExpression(node, ctx);
            }

            protected override void BeforeChildren(SqlPeriodImSucceedsExpression node, TContext ctx)
            {
                owner.BeforeChildrenPeriodImSucceedsExpression(node, ctx);
            }

            protected override void AfterChildren(SqlPeriodImSucceedsExpression node, TContext ctx)
            {
                // Without a guard, a null owner throws here as on every forward.
                owner.AfterChildrenPeriodImSucceedsExpression(node, ctx);
            }

            protected override void EnterNode(SqlPeriodImSucceedsExpression node, TContext ctx)
            {
                owner.EnterNodePeriodImSucceedsExpression(node, ctx);
            }

            protected override void ExitNode(SqlPeriodImSucceedsExpression node, TContext ctx)
            {
                // This single call defines ExitNode for this node kind. The delegate adds no
                // logic.
                owner.ExitNodePeriodImSucceedsExpression(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlPeriodPrecedesExpression"/> nodes to the PeriodPrecedesExpression hooks.</summary>
        private class PeriodPrecedesExpressionDelegate : AstDelegate<SqlPeriodPrecedesExpression, TContext>
        {
            /// <summary>
            /// Readonly: set once by the constructor and read by the five hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Construction stores the owner and does nothing else, so creating a delegate has no
            /// side effect on the provider.
            /// </summary>
            public PeriodPrecedesExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The typed node lets the provider's VisitPeriodPrecedesExpression skip any runtime
            /// type test.
            /// </summary>
            protected override void Visit(SqlPeriodPrecedesExpression node, TContext ctx)
            {
                owner.VisitPeriodPrecedesExpression(node, ctx);
            }

            protected override void BeforeChildren(SqlPeriodPrecedesExpression node, TContext ctx)
            {
                owner.BeforeChildrenPeriodPrecedesExpression(node, ctx);
            }

            protected override void AfterChildren(SqlPeriodPrecedesExpression node, TContext ctx)
            {
                // Node and ctx reach the provider exactly as this hook received them.
                owner.AfterChildrenPeriodPrecedesExpression(node, ctx);
            }

            protected override void EnterNode(SqlPeriodPrecedesExpression node, TContext ctx)
            {
                owner.EnterNodePeriodPrecedesExpression(node, ctx);
            }

            protected override void ExitNode(SqlPeriodPrecedesExpression node, TContext ctx)
            {
                // The forward returns nothing, so the provider's exit work shows only through its
                // side effects.
                owner.ExitNodePeriodPrecedesExpression(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlPeriodSucceedsExpression"/> nodes to the PeriodSucceedsExpression hooks.</summary>
        private class PeriodSucceedsExpressionDelegate : AstDelegate<SqlPeriodSucceedsExpression, TContext>
        {
            /// <summary>
            /// The provider is held for the delegate's lifetime and not replaced.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The nested class reuses the outer TContext, so this constructor introduces no
            /// generic parameter of its own.
            /// </summary>
            public PeriodSucceedsExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The generic base fixes the node as SqlPeriodSucceedsExpression for every override.
            /// </summary>
            protected override void Visit(SqlPeriodSucceedsExpression node, TContext ctx)
            {
                owner.VisitPeriodSucceedsExpression(node, ctx);
            }

            protected override void BeforeChildren(SqlPeriodSucceedsExpression node, TContext ctx)
            {
                owner.BeforeChildrenPeriodSucceedsExpression(node, ctx);
            }

            protected override void AfterChildren(SqlPeriodSucceedsExpression node, TContext ctx)
            {
                // The AfterChildren forward differs from BeforeChildren only by the provider
                // method named.
                owner.AfterChildrenPeriodSucceedsExpression(node, ctx);
            }

            protected override void EnterNode(SqlPeriodSucceedsExpression node, TContext ctx)
            {
                owner.EnterNodePeriodSucceedsExpression(node, ctx);
            }

            protected override void ExitNode(SqlPeriodSucceedsExpression node, TContext ctx)
            {
                // Provider exceptions pass through here uncaught, ending the hook immediately.
                owner.ExitNodePeriodSucceedsExpression(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlPositionExpression"/> nodes to the PositionExpression hooks.</summary>
        private class PositionExpressionDelegate : AstDelegate<SqlPositionExpression, TContext>
        {
            /// <summary>
            /// The delegate's only added field, private and readonly.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Neither parameter is checked, so misuse surfaces only at the first forward.
            /// </summary>
            public PositionExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// SqlPositionExpression is the node's static type, so no conversion happens before the
            /// call.
            /// </summary>
            protected override void Visit(SqlPositionExpression node, TContext ctx)
            {
                owner.VisitPositionExpression(node, ctx);
            }

            protected override void BeforeChildren(SqlPositionExpression node, TContext ctx)
            {
                owner.BeforeChildrenPositionExpression(node, ctx);
            }

            protected override void AfterChildren(SqlPositionExpression node, TContext ctx)
            {
                // The call passes both values through untouched and in order.
                owner.AfterChildrenPositionExpression(node, ctx);
            }

            protected override void EnterNode(SqlPositionExpression node, TContext ctx)
            {
                owner.EnterNodePositionExpression(node, ctx);
            }

            protected override void ExitNode(SqlPositionExpression node, TContext ctx)
            {
                // The body is one call, so changing exit behaviour for PositionExpression means
                // changing the provider hook.
                owner.ExitNodePositionExpression(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlQualifiedNameExpr"/> nodes to the QualifiedNameExpr hooks.</summary>
        private class QualifiedNameExprDelegate : AstDelegate<SqlQualifiedNameExpr, TContext>
        {
            /// <summary>
            /// The provider reference, fixed at construction because the field is readonly.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner is stored only after the base constructor has consumed the request.
            /// </summary>
            public QualifiedNameExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node parameter is typed SqlQualifiedNameExpr, distinct from SqlSingleNameExpr,
            /// which has its own delegate below.
            /// </summary>
            protected override void Visit(SqlQualifiedNameExpr node, TContext ctx)
            {
                owner.VisitQualifiedNameExpr(node, ctx);
            }

            protected override void BeforeChildren(SqlQualifiedNameExpr node, TContext ctx)
            {
                owner.BeforeChildrenQualifiedNameExpr(node, ctx);
            }

            protected override void AfterChildren(SqlQualifiedNameExpr node, TContext ctx)
            {
                // No logic sits between hook and provider, so the provider sees every
                // AfterChildren call unchanged.
                owner.AfterChildrenQualifiedNameExpr(node, ctx);
            }

            protected override void EnterNode(SqlQualifiedNameExpr node, TContext ctx)
            {
                owner.EnterNodeQualifiedNameExpr(node, ctx);
            }

            protected override void ExitNode(SqlQualifiedNameExpr node, TContext ctx)
            {
                // Keep the hook name and provider method name aligned. Only the name tells this
                // forward apart from the EnterNode one.
                owner.ExitNodeQualifiedNameExpr(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlRaise"/> nodes to the Raise hooks.</summary>
        private class RaiseDelegate : AstDelegate<SqlRaise, TContext>
        {
            /// <summary>
            /// Private to the class and never reassigned after the constructor.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The constructor does not look at the request beyond passing it to AstDelegate.
            /// </summary>
            public RaiseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The typed SqlRaise node goes to the provider without a cast.
            /// </summary>
            protected override void Visit(SqlRaise node, TContext ctx)
            {
                owner.VisitRaise(node, ctx);
            }

            protected override void BeforeChildren(SqlRaise node, TContext ctx)
            {
                owner.BeforeChildrenRaise(node, ctx);
            }

            protected override void AfterChildren(SqlRaise node, TContext ctx)
            {
                // If owner were null this line would throw, since nothing guards the forward.
                owner.AfterChildrenRaise(node, ctx);
            }

            protected override void EnterNode(SqlRaise node, TContext ctx)
            {
                owner.EnterNodeRaise(node, ctx);
            }

            protected override void ExitNode(SqlRaise node, TContext ctx)
            {
                // ExitNode's only job here is to reach the provider's ExitNodeRaise with the same
                // arguments.
                owner.ExitNodeRaise(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlRegexFlag"/> nodes to the RegexFlag hooks.</summary>
        private class RegexFlagDelegate : AstDelegate<SqlRegexFlag, TContext>
        {
            /// <summary>
            /// One provider per delegate; the readonly modifier keeps it that way.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Owner and request are taken in the same order as in every other delegate here.
            /// </summary>
            public RegexFlagDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The generic base fixes SqlRegexFlag as the node type for all five overrides.
            /// </summary>
            protected override void Visit(SqlRegexFlag node, TContext ctx)
            {
                owner.VisitRegexFlag(node, ctx);
            }

            protected override void BeforeChildren(SqlRegexFlag node, TContext ctx)
            {
                owner.BeforeChildrenRegexFlag(node, ctx);
            }

            protected override void AfterChildren(SqlRegexFlag node, TContext ctx)
            {
                // ctx and node pass through unchanged, so the provider hook works on exactly what
                // the caller supplied.
                owner.AfterChildrenRegexFlag(node, ctx);
            }

            protected override void EnterNode(SqlRegexFlag node, TContext ctx)
            {
                owner.EnterNodeRegexFlag(node, ctx);
            }

            protected override void ExitNode(SqlRegexFlag node, TContext ctx)
            {
                // The method's single call leaves exit behaviour for RegexFlag wholly to the
                // provider.
                owner.ExitNodeRegexFlag(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlRlike"/> nodes to the Rlike hooks.</summary>
        private class RlikeDelegate : AstDelegate<SqlRlike, TContext>
        {
            /// <summary>
            /// The reference is the delegate's only state and is read by every hook.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// A null owner is accepted here, and the failure shows up only when a hook first
            /// forwards.
            /// </summary>
            public RlikeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node is already SqlRlike, so the provider receives the exact type without
            /// checks.
            /// </summary>
            protected override void Visit(SqlRlike node, TContext ctx)
            {
                owner.VisitRlike(node, ctx);
            }

            protected override void BeforeChildren(SqlRlike node, TContext ctx)
            {
                owner.BeforeChildrenRlike(node, ctx);
            }

            protected override void AfterChildren(SqlRlike node, TContext ctx)
            {
                // AfterChildren and BeforeChildren pass identical arguments. Only the method name
                // separates them.
                owner.AfterChildrenRlike(node, ctx);
            }

            protected override void EnterNode(SqlRlike node, TContext ctx)
            {
                owner.EnterNodeRlike(node, ctx);
            }

            protected override void ExitNode(SqlRlike node, TContext ctx)
            {
                // Exceptions from ExitNodeRlike are not caught and propagate out of this override.
                owner.ExitNodeRlike(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlRowValueExpressionLiteral"/> nodes to the RowValueExpressionLiteral hooks.</summary>
        private class RowValueExpressionLiteralDelegate : AstDelegate<SqlRowValueExpressionLiteral, TContext>
        {
            /// <summary>
            /// Readonly, so all five hooks of this delegate forward to the same provider.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes only to AstDelegate. The body sets the owner and nothing more.
            /// </summary>
            public RowValueExpressionLiteralDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The generic base gives the node its SqlRowValueExpressionLiteral type, so the call
            /// needs no cast.
            /// </summary>
            protected override void Visit(SqlRowValueExpressionLiteral node, TContext ctx)
            {
                owner.VisitRowValueExpressionLiteral(node, ctx);
            }

            protected override void BeforeChildren(SqlRowValueExpressionLiteral node, TContext ctx)
            {
                owner.BeforeChildrenRowValueExpressionLiteral(node, ctx);
            }

            protected override void AfterChildren(SqlRowValueExpressionLiteral node, TContext ctx)
            {
                // Nothing is done to the node or ctx before forwarding them.
                owner.AfterChildrenRowValueExpressionLiteral(node, ctx);
            }

            protected override void EnterNode(SqlRowValueExpressionLiteral node, TContext ctx)
            {
                owner.EnterNodeRowValueExpressionLiteral(node, ctx);
            }

            protected override void ExitNode(SqlRowValueExpressionLiteral node, TContext ctx)
            {
                // With no code after the call, the provider hook completes ExitNode for this node
                // kind.
                owner.ExitNodeRowValueExpressionLiteral(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlScalarSubqueryUnionScalarSubquery"/> nodes to the ScalarSubqueryUnionScalarSubquery hooks.</summary>
        private class ScalarSubqueryUnionScalarSubqueryDelegate : AstDelegate<SqlScalarSubqueryUnionScalarSubquery, TContext>
        {
            /// <summary>
            /// The only field the class adds, set once and read by each forward.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The class is private, so this constructor can only be called inside
            /// SqlDelegateProvider.
            /// </summary>
            public ScalarSubqueryUnionScalarSubqueryDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// SqlScalarSubqueryUnionScalarSubquery is fixed as the node type by the base's type
            /// argument.
            /// </summary>
            protected override void Visit(SqlScalarSubqueryUnionScalarSubquery node, TContext ctx)
            {
                owner.VisitScalarSubqueryUnionScalarSubquery(node, ctx);
            }

            protected override void BeforeChildren(SqlScalarSubqueryUnionScalarSubquery node, TContext ctx)
            {
                owner.BeforeChildrenScalarSubqueryUnionScalarSubquery(node, ctx);
            }

            protected override void AfterChildren(SqlScalarSubqueryUnionScalarSubquery node, TContext ctx)
            {
                // The forward passes its arguments through unchanged, with no filtering.
                owner.AfterChildrenScalarSubqueryUnionScalarSubquery(node, ctx);
            }

            protected override void EnterNode(SqlScalarSubqueryUnionScalarSubquery node, TContext ctx)
            {
                owner.EnterNodeScalarSubqueryUnionScalarSubquery(node, ctx);
            }

            protected override void ExitNode(SqlScalarSubqueryUnionScalarSubquery node, TContext ctx)
            {
                // The long node name is repeated in each provider method name. Keep the suffix
                // identical across all five forwards.
                owner.ExitNodeScalarSubqueryUnionScalarSubquery(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlSetExpression"/> nodes to the SetExpression hooks.</summary>
        private class SetExpressionDelegate : AstDelegate<SqlSetExpression, TContext>
        {
            /// <summary>
            /// Readonly, so the provider stays the same for every hook on this delegate.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The constructor only chains and assigns, and it runs no code from either argument.
            /// </summary>
            public SetExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The typed SqlSetExpression node reaches the provider without conversion.
            /// </summary>
            protected override void Visit(SqlSetExpression node, TContext ctx)
            {
                owner.VisitSetExpression(node, ctx);
            }

            protected override void BeforeChildren(SqlSetExpression node, TContext ctx)
            {
                owner.BeforeChildrenSetExpression(node, ctx);
            }

            protected override void AfterChildren(SqlSetExpression node, TContext ctx)
            {
                // Only the method named separates this from the BeforeChildren forward. Keep them
                // distinct.
                owner.AfterChildrenSetExpression(node, ctx);
            }

            protected override void EnterNode(SqlSetExpression node, TContext ctx)
            {
                owner.EnterNodeSetExpression(node, ctx);
            }

            protected override void ExitNode(SqlSetExpression node, TContext ctx)
            {
                // Any exception from the provider's exit hook leaves this method unhandled.
                owner.ExitNodeSetExpression(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlSimilarExpression"/> nodes to the SimilarExpression hooks.</summary>
        private class SimilarExpressionDelegate : AstDelegate<SqlSimilarExpression, TContext>
        {
            /// <summary>
            /// The single provider reference, private to the class.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Neither argument is validated here, so problems with them surface later, in
            /// AstDelegate or at the first forward.
            /// </summary>
            public SimilarExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The generic base fixes the node as SqlSimilarExpression for all five overrides.
            /// </summary>
            protected override void Visit(SqlSimilarExpression node, TContext ctx)
            {
                owner.VisitSimilarExpression(node, ctx);
            }

            protected override void BeforeChildren(SqlSimilarExpression node, TContext ctx)
            {
                owner.BeforeChildrenSimilarExpression(node, ctx);
            }

            protected override void AfterChildren(SqlSimilarExpression node, TContext ctx)
            {
                // Node and ctx go on unchanged, so the provider sees the caller's values directly.
                owner.AfterChildrenSimilarExpression(node, ctx);
            }

            protected override void EnterNode(SqlSimilarExpression node, TContext ctx)
            {
                owner.EnterNodeSimilarExpression(node, ctx);
            }

            protected override void ExitNode(SqlSimilarExpression node, TContext ctx)
            {
                // The body is one call, so the provider owns all exit behaviour for
                // SimilarExpression.
                owner.ExitNodeSimilarExpression(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlSimpleDataType"/> nodes to the SimpleDataType hooks.</summary>
        private class SimpleDataTypeDelegate : AstDelegate<SqlSimpleDataType, TContext>
        {
            /// <summary>
            /// Readonly: the provider is bound once and stays bound.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner is stored after base(request), so it is unset while AstDelegate's
            /// constructor runs.
            /// </summary>
            public SimpleDataTypeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// SqlSimpleDataType and SqlSimpleExpression each have a delegate of their own, so a
            /// node reaches only the hooks named for its type.
            /// </summary>
            protected override void Visit(SqlSimpleDataType node, TContext ctx)
            {
                owner.VisitSimpleDataType(node, ctx);
            }

            protected override void BeforeChildren(SqlSimpleDataType node, TContext ctx)
            {
                owner.BeforeChildrenSimpleDataType(node, ctx);
            }

            protected override void AfterChildren(SqlSimpleDataType node, TContext ctx)
            {
                // The forward adds no checks, so a null node passes straight to the provider hook.
                owner.AfterChildrenSimpleDataType(node, ctx);
            }

            protected override void EnterNode(SqlSimpleDataType node, TContext ctx)
            {
                owner.EnterNodeSimpleDataType(node, ctx);
            }

            protected override void ExitNode(SqlSimpleDataType node, TContext ctx)
            {
                // The same arguments as EnterNode; the name alone marks this as the exit hook.
                owner.ExitNodeSimpleDataType(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlSimpleExpression"/> nodes to the SimpleExpression hooks.</summary>
        private class SimpleExpressionDelegate : AstDelegate<SqlSimpleExpression, TContext>
        {
            /// <summary>
            /// This field is all the class adds to AstDelegate.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Construction runs no provider code and only records the reference.
            /// </summary>
            public SimpleExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node's static type here is SqlSimpleExpression, so the matching provider
            /// overload is used.
            /// </summary>
            protected override void Visit(SqlSimpleExpression node, TContext ctx)
            {
                owner.VisitSimpleExpression(node, ctx);
            }

            protected override void BeforeChildren(SqlSimpleExpression node, TContext ctx)
            {
                owner.BeforeChildrenSimpleExpression(node, ctx);
            }

            protected override void AfterChildren(SqlSimpleExpression node, TContext ctx)
            {
                // ctx is forwarded as received, and no new context is made for this hook.
                owner.AfterChildrenSimpleExpression(node, ctx);
            }

            protected override void EnterNode(SqlSimpleExpression node, TContext ctx)
            {
                owner.EnterNodeSimpleExpression(node, ctx);
            }

            protected override void ExitNode(SqlSimpleExpression node, TContext ctx)
            {
                // The provider hook is the last thing ExitNode does.
                owner.ExitNodeSimpleExpression(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlSingleNameExpr"/> nodes to the SingleNameExpr hooks.</summary>
        private class SingleNameExprDelegate : AstDelegate<SqlSingleNameExpr, TContext>
        {
            /// <summary>
            /// Readonly, so later hooks cannot rebind the delegate to another provider.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request reaches AstDelegate only. The class body never touches it.
            /// </summary>
            public SingleNameExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The generic base types the node as SqlSingleNameExpr, so no cast is needed.
            /// </summary>
            protected override void Visit(SqlSingleNameExpr node, TContext ctx)
            {
                owner.VisitSingleNameExpr(node, ctx);
            }

            protected override void BeforeChildren(SqlSingleNameExpr node, TContext ctx)
            {
                owner.BeforeChildrenSingleNameExpr(node, ctx);
            }

            protected override void AfterChildren(SqlSingleNameExpr node, TContext ctx)
            {
                // Arguments reach the provider in order and unchanged.
                owner.AfterChildrenSingleNameExpr(node, ctx);
            }

            protected override void EnterNode(SqlSingleNameExpr node, TContext ctx)
            {
                owner.EnterNodeSingleNameExpr(node, ctx);
            }

            protected override void ExitNode(SqlSingleNameExpr node, TContext ctx)
            {
                // Behaviour for exiting SingleNameExpr lives entirely in the provider hook this
                // line calls.
                owner.ExitNodeSingleNameExpr(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlStructBody"/> nodes to the StructBody hooks.</summary>
        private class StructBodyDelegate : AstDelegate<SqlStructBody, TContext>
        {
            /// <summary>
            /// The delegate's only state: the provider it forwards to.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Owner is not checked, so a null surfaces on the first hook call, not here.
            /// </summary>
            public StructBodyDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node is fixed as SqlStructBody by the generic base for every override.
            /// </summary>
            protected override void Visit(SqlStructBody node, TContext ctx)
            {
                owner.VisitStructBody(node, ctx);
            }

            protected override void BeforeChildren(SqlStructBody node, TContext ctx)
            {
                owner.BeforeChildrenStructBody(node, ctx);
            }

            protected override void AfterChildren(SqlStructBody node, TContext ctx)
            {
                // No try block wraps the call, so provider exceptions propagate from here.
                owner.AfterChildrenStructBody(node, ctx);
            }

            protected override void EnterNode(SqlStructBody node, TContext ctx)
            {
                owner.EnterNodeStructBody(node, ctx);
            }

            protected override void ExitNode(SqlStructBody node, TContext ctx)
            {
                // The method ends with this forward, and no clean-up follows the provider call.
                owner.ExitNodeStructBody(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlStructDefinition"/> nodes to the StructDefinition hooks.</summary>
        private class StructDefinitionDelegate : AstDelegate<SqlStructDefinition, TContext>
        {
            /// <summary>
            /// Readonly, so this delegate keeps one provider from construction on.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is used by AstDelegate only. This body sets owner and returns.
            /// </summary>
            public StructDefinitionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The typed SqlStructDefinition node is handed on without a runtime type check.
            /// </summary>
            protected override void Visit(SqlStructDefinition node, TContext ctx)
            {
                owner.VisitStructDefinition(node, ctx);
            }

            protected override void BeforeChildren(SqlStructDefinition node, TContext ctx)
            {
                owner.BeforeChildrenStructDefinition(node, ctx);
            }

            protected override void AfterChildren(SqlStructDefinition node, TContext ctx)
            {
                // Both values pass through unchanged, so the provider's view matches the caller's.
                owner.AfterChildrenStructDefinition(node, ctx);
            }

            protected override void EnterNode(SqlStructDefinition node, TContext ctx)
            {
                owner.EnterNodeStructDefinition(node, ctx);
            }

            protected override void ExitNode(SqlStructDefinition node, TContext ctx)
            {
                // Same argument list as the EnterNode forward. Only the method name keeps exit
                // handling separate.
                owner.ExitNodeStructDefinition(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlStructLiteralExpr"/> nodes to the StructLiteralExpr hooks.</summary>
        private class StructLiteralExprDelegate : AstDelegate<SqlStructLiteralExpr, TContext>
        {
            /// <summary>
            /// The single private field the class adds.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// A private nested class, so only the provider's own code can construct this delegate.
            /// </summary>
            public StructLiteralExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// SqlStructLiteralExpr is fixed as the node type by AstDelegate's type argument.
            /// </summary>
            protected override void Visit(SqlStructLiteralExpr node, TContext ctx)
            {
                owner.VisitStructLiteralExpr(node, ctx);
            }

            protected override void BeforeChildren(SqlStructLiteralExpr node, TContext ctx)
            {
                owner.BeforeChildrenStructLiteralExpr(node, ctx);
            }

            protected override void AfterChildren(SqlStructLiteralExpr node, TContext ctx)
            {
                // The forward adds nothing, so every AfterChildren call on this delegate reaches
                // the provider.
                owner.AfterChildrenStructLiteralExpr(node, ctx);
            }

            protected override void EnterNode(SqlStructLiteralExpr node, TContext ctx)
            {
                owner.EnterNodeStructLiteralExpr(node, ctx);
            }

            protected override void ExitNode(SqlStructLiteralExpr node, TContext ctx)
            {
                // The provider's ExitNodeStructLiteralExpr completes this hook, and nothing
                // follows it.
                owner.ExitNodeStructLiteralExpr(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlStructType"/> nodes to the StructType hooks.</summary>
        private class StructTypeDelegate : AstDelegate<SqlStructType, TContext>
        {
            /// <summary>
            /// Readonly: the provider cannot change while this delegate exists.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The constructor stores the owner only after the base constructor has run.
            /// </summary>
            public StructTypeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node is statically SqlStructType, so the provider overload for that type is
            /// chosen at compile time.
            /// </summary>
            protected override void Visit(SqlStructType node, TContext ctx)
            {
                owner.VisitStructType(node, ctx);
            }

            protected override void BeforeChildren(SqlStructType node, TContext ctx)
            {
                owner.BeforeChildrenStructType(node, ctx);
            }

            protected override void AfterChildren(SqlStructType node, TContext ctx)
            {
                // Node and ctx are forwarded untouched and in their original order.
                owner.AfterChildrenStructType(node, ctx);
            }

            protected override void EnterNode(SqlStructType node, TContext ctx)
            {
                owner.EnterNodeStructType(node, ctx);
            }

            protected override void ExitNode(SqlStructType node, TContext ctx)
            {
                // A null owner would throw here, since the forward is not guarded.
                owner.ExitNodeStructType(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlSubmultisetExpression"/> nodes to the SubmultisetExpression hooks.</summary>
        private class SubmultisetExpressionDelegate : AstDelegate<SqlSubmultisetExpression, TContext>
        {
            /// <summary>
            /// The only reference this delegate keeps, set once.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Owner first, request second, matching all delegates in this file.
            /// </summary>
            public SubmultisetExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The generic base types the node as SqlSubmultisetExpression, so no cast is required.
            /// </summary>
            protected override void Visit(SqlSubmultisetExpression node, TContext ctx)
            {
                owner.VisitSubmultisetExpression(node, ctx);
            }

            protected override void BeforeChildren(SqlSubmultisetExpression node, TContext ctx)
            {
                owner.BeforeChildrenSubmultisetExpression(node, ctx);
            }

            protected override void AfterChildren(SqlSubmultisetExpression node, TContext ctx)
            {
                // The AfterChildren forward mirrors BeforeChildren except for the provider method
                // named.
                owner.AfterChildrenSubmultisetExpression(node, ctx);
            }

            protected override void EnterNode(SqlSubmultisetExpression node, TContext ctx)
            {
                owner.EnterNodeSubmultisetExpression(node, ctx);
            }

            protected override void ExitNode(SqlSubmultisetExpression node, TContext ctx)
            {
                // Exceptions from the provider hook pass out of ExitNode uncaught.
                owner.ExitNodeSubmultisetExpression(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlTableType"/> nodes to the TableType hooks.</summary>
        private class TableTypeDelegate : AstDelegate<SqlTableType, TContext>
        {
            /// <summary>
            /// Readonly and private: written once, read by each hook.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The constructor validates nothing and calls no provider method.
            /// </summary>
            public TableTypeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// SqlTableType and SqlTableTypeColumnDefinition have separate delegates, so this
            /// override receives only SqlTableType nodes.
            /// </summary>
            protected override void Visit(SqlTableType node, TContext ctx)
            {
                owner.VisitTableType(node, ctx);
            }

            protected override void BeforeChildren(SqlTableType node, TContext ctx)
            {
                owner.BeforeChildrenTableType(node, ctx);
            }

            protected override void AfterChildren(SqlTableType node, TContext ctx)
            {
                // The call forwards both values as received, without filtering.
                owner.AfterChildrenTableType(node, ctx);
            }

            protected override void EnterNode(SqlTableType node, TContext ctx)
            {
                owner.EnterNodeTableType(node, ctx);
            }

            protected override void ExitNode(SqlTableType node, TContext ctx)
            {
                // Exit behaviour for TableType is wholly the provider's, since this is the only
                // statement.
                owner.ExitNodeTableType(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlTableTypeColumnDefinition"/> nodes to the TableTypeColumnDefinition hooks.</summary>
        private class TableTypeColumnDefinitionDelegate : AstDelegate<SqlTableTypeColumnDefinition, TContext>
        {
            /// <summary>
            /// The single field, binding this delegate to one provider.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes to AstDelegate. The body only records the owner.
            /// </summary>
            public TableTypeColumnDefinitionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The generic base fixes the node type as SqlTableTypeColumnDefinition for all five
            /// overrides.
            /// </summary>
            protected override void Visit(SqlTableTypeColumnDefinition node, TContext ctx)
            {
                owner.VisitTableTypeColumnDefinition(node, ctx);
            }

            protected override void BeforeChildren(SqlTableTypeColumnDefinition node, TContext ctx)
            {
                owner.BeforeChildrenTableTypeColumnDefinition(node, ctx);
            }

            protected override void AfterChildren(SqlTableTypeColumnDefinition node, TContext ctx)
            {
                // No guard precedes the call, so a null owner throws at this line.
                owner.AfterChildrenTableTypeColumnDefinition(node, ctx);
            }

            protected override void EnterNode(SqlTableTypeColumnDefinition node, TContext ctx)
            {
                owner.EnterNodeTableTypeColumnDefinition(node, ctx);
            }

            protected override void ExitNode(SqlTableTypeColumnDefinition node, TContext ctx)
            {
                // Entry and exit forwards take the same arguments, so the method name alone
                // decides which provider hook runs.
                owner.ExitNodeTableTypeColumnDefinition(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlTime"/> nodes to the Time hooks.</summary>
        private class TimeDelegate : AstDelegate<SqlTime, TContext>
        {
            /// <summary>
            /// Readonly, so the provider is fixed for this delegate's life.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Construction stores the owner and does nothing else.
            /// </summary>
            public TimeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The typed SqlTime node reaches the provider directly, separate from the SqlTimeZone
            /// and SqlTimestamp delegates below.
            /// </summary>
            protected override void Visit(SqlTime node, TContext ctx)
            {
                owner.VisitTime(node, ctx);
            }

            protected override void BeforeChildren(SqlTime node, TContext ctx)
            {
                owner.BeforeChildrenTime(node, ctx);
            }

            protected override void AfterChildren(SqlTime node, TContext ctx)
            {
                // Both arguments pass through unchanged.
                owner.AfterChildrenTime(node, ctx);
            }

            protected override void EnterNode(SqlTime node, TContext ctx)
            {
                owner.EnterNodeTime(node, ctx);
            }

            protected override void ExitNode(SqlTime node, TContext ctx)
            {
                // The method ends with the provider call, with nothing after it.
                owner.ExitNodeTime(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlTimeZone"/> nodes to the TimeZone hooks.</summary>
        private class TimeZoneDelegate : AstDelegate<SqlTimeZone, TContext>
        {
            /// <summary>
            /// The delegate's only added state.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner is accepted without a null check.
            /// </summary>
            public TimeZoneDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node is SqlTimeZone, fixed by the base's type argument.
            /// </summary>
            protected override void Visit(SqlTimeZone node, TContext ctx)
            {
                owner.VisitTimeZone(node, ctx);
            }

            protected override void BeforeChildren(SqlTimeZone node, TContext ctx)
            {
                owner.BeforeChildrenTimeZone(node, ctx);
            }

            protected override void AfterChildren(SqlTimeZone node, TContext ctx)
            {
                // The call adds no filtering, so each AfterChildren call reaches the provider's
                // AfterChildrenTimeZone.
                owner.AfterChildrenTimeZone(node, ctx);
            }

            protected override void EnterNode(SqlTimeZone node, TContext ctx)
            {
                owner.EnterNodeTimeZone(node, ctx);
            }

            protected override void ExitNode(SqlTimeZone node, TContext ctx)
            {
                // Provider exceptions propagate out of this override unhandled.
                owner.ExitNodeTimeZone(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlTimestamp"/> nodes to the Timestamp hooks.</summary>
        private class TimestampDelegate : AstDelegate<SqlTimestamp, TContext>
        {
            /// <summary>
            /// Readonly: the provider cannot be replaced by any hook.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is passed to AstDelegate. This class keeps no copy of it.
            /// </summary>
            public TimestampDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// SqlTimestamp has its own delegate, separate from the SqlTimestampLTZ and
            /// SqlTimestampNTZ delegates that follow.
            /// </summary>
            protected override void Visit(SqlTimestamp node, TContext ctx)
            {
                owner.VisitTimestamp(node, ctx);
            }

            protected override void BeforeChildren(SqlTimestamp node, TContext ctx)
            {
                owner.BeforeChildrenTimestamp(node, ctx);
            }

            protected override void AfterChildren(SqlTimestamp node, TContext ctx)
            {
                // ctx and node go to the provider exactly as received.
                owner.AfterChildrenTimestamp(node, ctx);
            }

            protected override void EnterNode(SqlTimestamp node, TContext ctx)
            {
                owner.EnterNodeTimestamp(node, ctx);
            }

            protected override void ExitNode(SqlTimestamp node, TContext ctx)
            {
                // The single statement leaves all exit behaviour for Timestamp to the provider.
                owner.ExitNodeTimestamp(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlTimestampLTZ"/> nodes to the TimestampLTZ hooks.</summary>
        private class TimestampLTZDelegate : AstDelegate<SqlTimestampLTZ, TContext>
        {
            /// <summary>
            /// One readonly provider per delegate.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Owner and request follow the order used throughout this file.
            /// </summary>
            public TimestampLTZDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The generic base types the node as SqlTimestampLTZ, so no cast is needed.
            /// </summary>
            protected override void Visit(SqlTimestampLTZ node, TContext ctx)
            {
                owner.VisitTimestampLTZ(node, ctx);
            }

            protected override void BeforeChildren(SqlTimestampLTZ node, TContext ctx)
            {
                owner.BeforeChildrenTimestampLTZ(node, ctx);
            }

            protected override void AfterChildren(SqlTimestampLTZ node, TContext ctx)
            {
                // The AfterChildren and BeforeChildren forwards differ only by the provider method
                // named.
                owner.AfterChildrenTimestampLTZ(node, ctx);
            }

            protected override void EnterNode(SqlTimestampLTZ node, TContext ctx)
            {
                owner.EnterNodeTimestampLTZ(node, ctx);
            }

            protected override void ExitNode(SqlTimestampLTZ node, TContext ctx)
            {
                // A null owner throws on this line, as on every unguarded forward.
                owner.ExitNodeTimestampLTZ(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlTimestampNTZ"/> nodes to the TimestampNTZ hooks.</summary>
        private class TimestampNTZDelegate : AstDelegate<SqlTimestampNTZ, TContext>
        {
            /// <summary>
            /// The field is private and set only in the constructor.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Construction calls no provider code.
            /// </summary>
            public TimestampNTZDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node's static type is SqlTimestampNTZ, so the matching provider overload is
            /// used.
            /// </summary>
            protected override void Visit(SqlTimestampNTZ node, TContext ctx)
            {
                owner.VisitTimestampNTZ(node, ctx);
            }

            protected override void BeforeChildren(SqlTimestampNTZ node, TContext ctx)
            {
                owner.BeforeChildrenTimestampNTZ(node, ctx);
            }

            protected override void AfterChildren(SqlTimestampNTZ node, TContext ctx)
            {
                // The forward keeps no state between calls.
                owner.AfterChildrenTimestampNTZ(node, ctx);
            }

            protected override void EnterNode(SqlTimestampNTZ node, TContext ctx)
            {
                owner.EnterNodeTimestampNTZ(node, ctx);
            }

            protected override void ExitNode(SqlTimestampNTZ node, TContext ctx)
            {
                // The provider hook is the last step of ExitNode for this node kind.
                owner.ExitNodeTimestampNTZ(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlTimestamptzType"/> nodes to the TimestamptzType hooks.</summary>
        private class TimestamptzTypeDelegate : AstDelegate<SqlTimestamptzType, TContext>
        {
            /// <summary>
            /// Readonly, so the bound provider stays fixed.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is consumed by AstDelegate alone.
            /// </summary>
            public TimestamptzTypeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The generic base fixes SqlTimestamptzType as the node type for each override.
            /// </summary>
            protected override void Visit(SqlTimestamptzType node, TContext ctx)
            {
                owner.VisitTimestamptzType(node, ctx);
            }

            protected override void BeforeChildren(SqlTimestamptzType node, TContext ctx)
            {
                owner.BeforeChildrenTimestamptzType(node, ctx);
            }

            protected override void AfterChildren(SqlTimestamptzType node, TContext ctx)
            {
                // Both values go on unchanged and in order.
                owner.AfterChildrenTimestamptzType(node, ctx);
            }

            protected override void EnterNode(SqlTimestamptzType node, TContext ctx)
            {
                owner.EnterNodeTimestamptzType(node, ctx);
            }

            protected override void ExitNode(SqlTimestamptzType node, TContext ctx)
            {
                // Exceptions from the provider's exit hook are not caught here.
                owner.ExitNodeTimestamptzType(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlTimetzType"/> nodes to the TimetzType hooks.</summary>
        private class TimetzTypeDelegate : AstDelegate<SqlTimetzType, TContext>
        {
            /// <summary>
            /// The sole field added on top of AstDelegate.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Neither constructor argument is checked.
            /// </summary>
            public TimetzTypeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The typed SqlTimetzType node is forwarded without a cast.
            /// </summary>
            protected override void Visit(SqlTimetzType node, TContext ctx)
            {
                owner.VisitTimetzType(node, ctx);
            }

            protected override void BeforeChildren(SqlTimetzType node, TContext ctx)
            {
                owner.BeforeChildrenTimetzType(node, ctx);
            }

            protected override void AfterChildren(SqlTimetzType node, TContext ctx)
            {
                // ctx is not replaced or wrapped before the provider sees it.
                owner.AfterChildrenTimetzType(node, ctx);
            }

            protected override void EnterNode(SqlTimetzType node, TContext ctx)
            {
                owner.EnterNodeTimetzType(node, ctx);
            }

            protected override void ExitNode(SqlTimetzType node, TContext ctx)
            {
                // The method's only statement, so exit handling for TimetzType is the provider's
                // alone.
                owner.ExitNodeTimetzType(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlTrailingTrimSpecification"/> nodes to the TrailingTrimSpecification hooks.</summary>
        private class TrailingTrimSpecificationDelegate : AstDelegate<SqlTrailingTrimSpecification, TContext>
        {
            /// <summary>
            /// Readonly: assigned once, read by all five hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner is stored after the base constructor has run with the request.
            /// </summary>
            public TrailingTrimSpecificationDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// SqlTrailingTrimSpecification, like the Both and Leading kinds above, gets its own
            /// delegate and provider hooks.
            /// </summary>
            protected override void Visit(SqlTrailingTrimSpecification node, TContext ctx)
            {
                owner.VisitTrailingTrimSpecification(node, ctx);
            }

            protected override void BeforeChildren(SqlTrailingTrimSpecification node, TContext ctx)
            {
                owner.BeforeChildrenTrailingTrimSpecification(node, ctx);
            }

            protected override void AfterChildren(SqlTrailingTrimSpecification node, TContext ctx)
            {
                // The forward adds no filtering, so the provider sees every AfterChildren call.
                owner.AfterChildrenTrailingTrimSpecification(node, ctx);
            }

            protected override void EnterNode(SqlTrailingTrimSpecification node, TContext ctx)
            {
                owner.EnterNodeTrailingTrimSpecification(node, ctx);
            }

            protected override void ExitNode(SqlTrailingTrimSpecification node, TContext ctx)
            {
                // A mismatched hook name here would still compile, because EnterNode's provider
                // method takes the same arguments.
                owner.ExitNodeTrailingTrimSpecification(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlTreatExpr"/> nodes to the TreatExpr hooks.</summary>
        private class TreatExprDelegate : AstDelegate<SqlTreatExpr, TContext>
        {
            /// <summary>
            /// This delegate's only state: the provider reference.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The class is private and nested, so only SqlDelegateProvider code calls this
            /// constructor.
            /// </summary>
            public TreatExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The generic base types the node as SqlTreatExpr for every override.
            /// </summary>
            protected override void Visit(SqlTreatExpr node, TContext ctx)
            {
                owner.VisitTreatExpr(node, ctx);
            }

            protected override void BeforeChildren(SqlTreatExpr node, TContext ctx)
            {
                owner.BeforeChildrenTreatExpr(node, ctx);
            }

            protected override void AfterChildren(SqlTreatExpr node, TContext ctx)
            {
                // Node and ctx pass through unchanged.
                owner.AfterChildrenTreatExpr(node, ctx);
            }

            protected override void EnterNode(SqlTreatExpr node, TContext ctx)
            {
                owner.EnterNodeTreatExpr(node, ctx);
            }

            protected override void ExitNode(SqlTreatExpr node, TContext ctx)
            {
                // Provider exceptions leave ExitNode uncaught.
                owner.ExitNodeTreatExpr(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlTrimFunction"/> nodes to the TrimFunction hooks.</summary>
        private class TrimFunctionDelegate : AstDelegate<SqlTrimFunction, TContext>
        {
            /// <summary>
            /// Readonly, so this delegate always forwards to one provider.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Construction only chains to base and stores the owner.
            /// </summary>
            public TrimFunctionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// SqlTrimFunction, SqlTrimOperands and SqlTrimOperandsSpec each have their own
            /// delegate, so this override sees only SqlTrimFunction nodes.
            /// </summary>
            protected override void Visit(SqlTrimFunction node, TContext ctx)
            {
                owner.VisitTrimFunction(node, ctx);
            }

            protected override void BeforeChildren(SqlTrimFunction node, TContext ctx)
            {
                owner.BeforeChildrenTrimFunction(node, ctx);
            }

            protected override void AfterChildren(SqlTrimFunction node, TContext ctx)
            {
                // No guard, so a null owner throws at this call.
                owner.AfterChildrenTrimFunction(node, ctx);
            }

            protected override void EnterNode(SqlTrimFunction node, TContext ctx)
            {
                owner.EnterNodeTrimFunction(node, ctx);
            }

            protected override void ExitNode(SqlTrimFunction node, TContext ctx)
            {
                // Exit behaviour for TrimFunction lives in the provider hook, since this is the
                // only statement.
                owner.ExitNodeTrimFunction(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlTrimOperands"/> nodes to the TrimOperands hooks.</summary>
        private class TrimOperandsDelegate : AstDelegate<SqlTrimOperands, TContext>
        {
            /// <summary>
            /// The single private field the class adds.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is passed straight to AstDelegate.
            /// </summary>
            public TrimOperandsDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node arrives typed as SqlTrimOperands, so the provider overload for that type is
            /// chosen.
            /// </summary>
            protected override void Visit(SqlTrimOperands node, TContext ctx)
            {
                owner.VisitTrimOperands(node, ctx);
            }

            protected override void BeforeChildren(SqlTrimOperands node, TContext ctx)
            {
                owner.BeforeChildrenTrimOperands(node, ctx);
            }

            protected override void AfterChildren(SqlTrimOperands node, TContext ctx)
            {
                // The forward adds no transformation to either argument.
                owner.AfterChildrenTrimOperands(node, ctx);
            }

            protected override void EnterNode(SqlTrimOperands node, TContext ctx)
            {
                owner.EnterNodeTrimOperands(node, ctx);
            }

            protected override void ExitNode(SqlTrimOperands node, TContext ctx)
            {
                // The EnterNode and ExitNode forwards are distinguished only by the method name
                // called.
                owner.ExitNodeTrimOperands(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlTrimOperandsSpec"/> nodes to the TrimOperandsSpec hooks.</summary>
        private class TrimOperandsSpecDelegate : AstDelegate<SqlTrimOperandsSpec, TContext>
        {
            /// <summary>
            /// Readonly, so the provider stays bound for the delegate's life.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Neither argument is validated by the constructor.
            /// </summary>
            public TrimOperandsSpecDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The generic base fixes the node as SqlTrimOperandsSpec.
            /// </summary>
            protected override void Visit(SqlTrimOperandsSpec node, TContext ctx)
            {
                owner.VisitTrimOperandsSpec(node, ctx);
            }

            protected override void BeforeChildren(SqlTrimOperandsSpec node, TContext ctx)
            {
                owner.BeforeChildrenTrimOperandsSpec(node, ctx);
            }

            protected override void AfterChildren(SqlTrimOperandsSpec node, TContext ctx)
            {
                // Both arguments reach the provider unchanged.
                owner.AfterChildrenTrimOperandsSpec(node, ctx);
            }

            protected override void EnterNode(SqlTrimOperandsSpec node, TContext ctx)
            {
                owner.EnterNodeTrimOperandsSpec(node, ctx);
            }

            protected override void ExitNode(SqlTrimOperandsSpec node, TContext ctx)
            {
                // Nothing follows the provider call, so it completes ExitNode.
                owner.ExitNodeTrimOperandsSpec(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlTypeAliasKeyword"/> nodes to the TypeAliasKeyword hooks.</summary>
        private class TypeAliasKeywordDelegate : AstDelegate<SqlTypeAliasKeyword, TContext>
        {
            /// <summary>
            /// The only reference the delegate holds.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Owner first, request second, as in the other delegates here.
            /// </summary>
            public TypeAliasKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The typed SqlTypeAliasKeyword node needs no cast before the provider call.
            /// </summary>
            protected override void Visit(SqlTypeAliasKeyword node, TContext ctx)
            {
                owner.VisitTypeAliasKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlTypeAliasKeyword node, TContext ctx)
            {
                owner.BeforeChildrenTypeAliasKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlTypeAliasKeyword node, TContext ctx)
            {
                // AfterChildren forwards the same arguments as BeforeChildren. Only the method
                // name differs.
                owner.AfterChildrenTypeAliasKeyword(node, ctx);
            }

            protected override void EnterNode(SqlTypeAliasKeyword node, TContext ctx)
            {
                owner.EnterNodeTypeAliasKeyword(node, ctx);
            }

            protected override void ExitNode(SqlTypeAliasKeyword node, TContext ctx)
            {
                // Exceptions from the provider hook propagate uncaught.
                owner.ExitNodeTypeAliasKeyword(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlTypeExpression"/> nodes to the TypeExpression hooks.</summary>
        private class TypeExpressionDelegate : AstDelegate<SqlTypeExpression, TContext>
        {
            /// <summary>
            /// Readonly: this delegate's provider cannot change after construction.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The constructor runs no provider code.
            /// </summary>
            public TypeExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// SqlTypeExpression is the node's static type, fixed by the base's type argument.
            /// </summary>
            protected override void Visit(SqlTypeExpression node, TContext ctx)
            {
                owner.VisitTypeExpression(node, ctx);
            }

            protected override void BeforeChildren(SqlTypeExpression node, TContext ctx)
            {
                owner.BeforeChildrenTypeExpression(node, ctx);
            }

            protected override void AfterChildren(SqlTypeExpression node, TContext ctx)
            {
                // The forward passes node and ctx unchanged, in order.
                owner.AfterChildrenTypeExpression(node, ctx);
            }

            protected override void EnterNode(SqlTypeExpression node, TContext ctx)
            {
                owner.EnterNodeTypeExpression(node, ctx);
            }

            protected override void ExitNode(SqlTypeExpression node, TContext ctx)
            {
                // Exit handling for TypeExpression belongs to the provider hook called here.
                owner.ExitNodeTypeExpression(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlTypeList"/> nodes to the TypeList hooks.</summary>
        private class TypeListDelegate : AstDelegate<SqlTypeList, TContext>
        {
            /// <summary>
            /// The single field, private and readonly.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is handed to AstDelegate. The body stores only the owner.
            /// </summary>
            public TypeListDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// SqlTypeList and SqlTypeListItem have separate delegates, so list and item hooks stay
            /// apart.
            /// </summary>
            protected override void Visit(SqlTypeList node, TContext ctx)
            {
                owner.VisitTypeList(node, ctx);
            }

            protected override void BeforeChildren(SqlTypeList node, TContext ctx)
            {
                owner.BeforeChildrenTypeList(node, ctx);
            }

            protected override void AfterChildren(SqlTypeList node, TContext ctx)
            {
                // If owner were null this line would throw, because nothing guards it.
                owner.AfterChildrenTypeList(node, ctx);
            }

            protected override void EnterNode(SqlTypeList node, TContext ctx)
            {
                owner.EnterNodeTypeList(node, ctx);
            }

            protected override void ExitNode(SqlTypeList node, TContext ctx)
            {
                // The method ends with this call, so the provider decides all exit behaviour.
                owner.ExitNodeTypeList(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlTypeListItem"/> nodes to the TypeListItem hooks.</summary>
        private class TypeListItemDelegate : AstDelegate<SqlTypeListItem, TContext>
        {
            /// <summary>
            /// Readonly, so all hooks of one delegate reach the same provider.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner is stored after the base constructor completes.
            /// </summary>
            public TypeListItemDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The generic base fixes SqlTypeListItem as the node type here.
            /// </summary>
            protected override void Visit(SqlTypeListItem node, TContext ctx)
            {
                owner.VisitTypeListItem(node, ctx);
            }

            protected override void BeforeChildren(SqlTypeListItem node, TContext ctx)
            {
                owner.BeforeChildrenTypeListItem(node, ctx);
            }

            protected override void AfterChildren(SqlTypeListItem node, TContext ctx)
            {
                // Both arguments go on unchanged.
                owner.AfterChildrenTypeListItem(node, ctx);
            }

            protected override void EnterNode(SqlTypeListItem node, TContext ctx)
            {
                owner.EnterNodeTypeListItem(node, ctx);
            }

            protected override void ExitNode(SqlTypeListItem node, TContext ctx)
            {
                // The same argument list as EnterNode, so only the name marks this as the exit
                // forward.
                owner.ExitNodeTypeListItem(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlUniquePredicate"/> nodes to the UniquePredicate hooks.</summary>
        private class UniquePredicateDelegate : AstDelegate<SqlUniquePredicate, TContext>
        {
            /// <summary>
            /// The only state the class adds.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Neither argument is checked, so errors show up later.
            /// </summary>
            public UniquePredicateDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The typed SqlUniquePredicate node is forwarded without a cast.
            /// </summary>
            protected override void Visit(SqlUniquePredicate node, TContext ctx)
            {
                owner.VisitUniquePredicate(node, ctx);
            }

            protected override void BeforeChildren(SqlUniquePredicate node, TContext ctx)
            {
                owner.BeforeChildrenUniquePredicate(node, ctx);
            }

            protected override void AfterChildren(SqlUniquePredicate node, TContext ctx)
            {
                // No filtering happens, so every AfterChildren call reaches the provider.
                owner.AfterChildrenUniquePredicate(node, ctx);
            }

            protected override void EnterNode(SqlUniquePredicate node, TContext ctx)
            {
                owner.EnterNodeUniquePredicate(node, ctx);
            }

            protected override void ExitNode(SqlUniquePredicate node, TContext ctx)
            {
                // Provider exceptions propagate out of this override.
                owner.ExitNodeUniquePredicate(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlUnnestFunction"/> nodes to the UnnestFunction hooks.</summary>
        private class UnnestFunctionDelegate : AstDelegate<SqlUnnestFunction, TContext>
        {
            /// <summary>
            /// Readonly: set once and never reassigned.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Construction only chains and assigns.
            /// </summary>
            public UnnestFunctionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node's static type is SqlUnnestFunction, fixed by AstDelegate's type argument.
            /// </summary>
            protected override void Visit(SqlUnnestFunction node, TContext ctx)
            {
                owner.VisitUnnestFunction(node, ctx);
            }

            protected override void BeforeChildren(SqlUnnestFunction node, TContext ctx)
            {
                owner.BeforeChildrenUnnestFunction(node, ctx);
            }

            protected override void AfterChildren(SqlUnnestFunction node, TContext ctx)
            {
                // ctx and node are forwarded as received.
                owner.AfterChildrenUnnestFunction(node, ctx);
            }

            protected override void EnterNode(SqlUnnestFunction node, TContext ctx)
            {
                owner.EnterNodeUnnestFunction(node, ctx);
            }

            protected override void ExitNode(SqlUnnestFunction node, TContext ctx)
            {
                // The single statement leaves exit behaviour for UnnestFunction to the provider.
                owner.ExitNodeUnnestFunction(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlUnsignedDataType"/> nodes to the UnsignedDataType hooks.</summary>
        private class UnsignedDataTypeDelegate : AstDelegate<SqlUnsignedDataType, TContext>
        {
            /// <summary>
            /// The single private field binding this delegate to a provider.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is for AstDelegate only.
            /// </summary>
            public UnsignedDataTypeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The generic base types the node as SqlUnsignedDataType for every override.
            /// </summary>
            protected override void Visit(SqlUnsignedDataType node, TContext ctx)
            {
                owner.VisitUnsignedDataType(node, ctx);
            }

            protected override void BeforeChildren(SqlUnsignedDataType node, TContext ctx)
            {
                owner.BeforeChildrenUnsignedDataType(node, ctx);
            }

            protected override void AfterChildren(SqlUnsignedDataType node, TContext ctx)
            {
                // A null owner would throw here, since the call is not guarded.
                owner.AfterChildrenUnsignedDataType(node, ctx);
            }

            protected override void EnterNode(SqlUnsignedDataType node, TContext ctx)
            {
                owner.EnterNodeUnsignedDataType(node, ctx);
            }

            protected override void ExitNode(SqlUnsignedDataType node, TContext ctx)
            {
                // Nothing runs after the provider hook returns.
                owner.ExitNodeUnsignedDataType(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlUserDefinedType"/> nodes to the UserDefinedType hooks.</summary>
        private class UserDefinedTypeDelegate : AstDelegate<SqlUserDefinedType, TContext>
        {
            /// <summary>
            /// Readonly, so the provider stays fixed.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Owner and request are taken in the file's usual order.
            /// </summary>
            public UserDefinedTypeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// SqlUserDefinedType is fixed as the node type, so no cast is needed.
            /// </summary>
            protected override void Visit(SqlUserDefinedType node, TContext ctx)
            {
                owner.VisitUserDefinedType(node, ctx);
            }

            protected override void BeforeChildren(SqlUserDefinedType node, TContext ctx)
            {
                owner.BeforeChildrenUserDefinedType(node, ctx);
            }

            protected override void AfterChildren(SqlUserDefinedType node, TContext ctx)
            {
                // The forward passes both values unchanged.
                owner.AfterChildrenUserDefinedType(node, ctx);
            }

            protected override void EnterNode(SqlUserDefinedType node, TContext ctx)
            {
                owner.EnterNodeUserDefinedType(node, ctx);
            }

            protected override void ExitNode(SqlUserDefinedType node, TContext ctx)
            {
                // The EnterNode forward takes identical arguments, so keep the names distinct.
                owner.ExitNodeUserDefinedType(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlUsingExpression"/> nodes to the UsingExpression hooks.</summary>
        private class UsingExpressionDelegate : AstDelegate<SqlUsingExpression, TContext>
        {
            /// <summary>
            /// The only field the class adds.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner is not validated here.
            /// </summary>
            public UsingExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The typed SqlUsingExpression node goes straight to the provider, separate from
            /// SqlOverlayUsingExpression's delegate above.
            /// </summary>
            protected override void Visit(SqlUsingExpression node, TContext ctx)
            {
                owner.VisitUsingExpression(node, ctx);
            }

            protected override void BeforeChildren(SqlUsingExpression node, TContext ctx)
            {
                owner.BeforeChildrenUsingExpression(node, ctx);
            }

            protected override void AfterChildren(SqlUsingExpression node, TContext ctx)
            {
                // No filtering or transformation happens before the call.
                owner.AfterChildrenUsingExpression(node, ctx);
            }

            protected override void EnterNode(SqlUsingExpression node, TContext ctx)
            {
                owner.EnterNodeUsingExpression(node, ctx);
            }

            protected override void ExitNode(SqlUsingExpression node, TContext ctx)
            {
                // Exceptions from the provider hook pass out of ExitNode.
                owner.ExitNodeUsingExpression(node, ctx);
            }
        }

        /// <summary>Dispatches <see cref="SqlValueExpressionInterval"/> nodes to the ValueExpressionInterval hooks.</summary>
        private class ValueExpressionIntervalDelegate : AstDelegate<SqlValueExpressionInterval, TContext>
        {
            /// <summary>
            /// Readonly: the provider is bound once for this delegate.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request reaches AstDelegate. The body stores only the owner.
            /// </summary>
            public ValueExpressionIntervalDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The generic base fixes SqlValueExpressionInterval as the node type for every
            /// override.
            /// </summary>
            protected override void Visit(SqlValueExpressionInterval node, TContext ctx)
            {
                owner.VisitValueExpressionInterval(node, ctx);
            }

            protected override void BeforeChildren(SqlValueExpressionInterval node, TContext ctx)
            {
                owner.BeforeChildrenValueExpressionInterval(node, ctx);
            }

            protected override void AfterChildren(SqlValueExpressionInterval node, TContext ctx)
            {
                // Both arguments reach the provider unchanged.
                owner.AfterChildrenValueExpressionInterval(node, ctx);
            }

            protected override void EnterNode(SqlValueExpressionInterval node, TContext ctx)
            {
                owner.EnterNodeValueExpressionInterval(node, ctx);
            }

            protected override void ExitNode(SqlValueExpressionInterval node, TContext ctx)
            {
                // The body is one call, so exit handling for ValueExpressionInterval lives in the
                // provider.
                owner.ExitNodeValueExpressionInterval(node, ctx);
            }
        }

        // The other half of FetchNameDelegate (SqlDelegateProvider.FetchNameToNaturalQualifiedJoinDelegates.cs): the provider reference, the constructor and the hooks that half does not forward.
        private partial class FetchNameDelegate
        {
            /// <summary>
            /// Private and readonly. Every forward in this class dereferences it.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The constructor takes the same two arguments, in the same order, as the full
            /// delegates above, so callers build it alike.
            /// </summary>
            public FetchNameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                // Stored after base(request) has run, so owner is null during the base
                // constructor.
                this.owner = owner;
            }

            /// <summary>
            /// Only Visit, BeforeChildren and AfterChildren are overridden in this declaration,
            /// each forwarding the typed SqlFetchName node.
            /// </summary>
            protected override void Visit(SqlFetchName node, TContext ctx)
            {
                // Node and ctx pass through unchanged to the provider's VisitFetchName.
                owner.VisitFetchName(node, ctx);
            }

            protected override void BeforeChildren(SqlFetchName node, TContext ctx)
            {
                // No guard on owner, so a null provider throws at this line.
                owner.BeforeChildrenFetchName(node, ctx);
            }

            protected override void AfterChildren(SqlFetchName node, TContext ctx)
            {
                // BeforeChildren and AfterChildren forward the same arguments, so only the method
                // name keeps them apart.
                owner.AfterChildrenFetchName(node, ctx);
            }
        }

        // The other half of AbsoluteReferenceDelegate (SqlDelegateProvider.AbsoluteReferenceToAlterRoleDelegates.cs): the provider reference, the constructor.
        private partial class AbsoluteReferenceDelegate
        {
            /// <summary>
            /// This declaration holds the field and the constructor and overrides no hook.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Same parameter order as every delegate here: owner first, request second.
            /// </summary>
            public AbsoluteReferenceDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                // The owner is not checked for null before it is stored.
                this.owner = owner;
            }
        }

        // The other half of VariantTypeDelegate (SqlDelegateProvider.UpdateStatementAndWindowDelegates.cs): the provider reference, the constructor and the hooks that half does not forward.
        private partial class VariantTypeDelegate
        {
            /// <summary>
            /// Readonly, so the provider stays fixed for every forward this class makes.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes to the base constructor. The body only records the owner.
            /// </summary>
            public VariantTypeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                // The assignment follows the base constructor, so owner is unset until
                // base(request) returns.
                this.owner = owner;
            }

            /// <summary>
            /// Four hooks are overridden in this declaration: Visit, BeforeChildren, AfterChildren
            /// and EnterNode. Each hands the typed SqlVariantType node to the provider.
            /// </summary>
            protected override void Visit(SqlVariantType node, TContext ctx)
            {
                owner.VisitVariantType(node, ctx);
            }

            protected override void BeforeChildren(SqlVariantType node, TContext ctx)
            {
                // The node and ctx reach the provider unchanged.
                owner.BeforeChildrenVariantType(node, ctx);
            }

            protected override void AfterChildren(SqlVariantType node, TContext ctx)
            {
                // The argument list matches the BeforeChildren forward. Only the provider method
                // name differs.
                owner.AfterChildrenVariantType(node, ctx);
            }

            protected override void EnterNode(SqlVariantType node, TContext ctx)
            {
                // No try block surrounds the call, so an exception from EnterNodeVariantType
                // propagates to the caller.
                owner.EnterNodeVariantType(node, ctx);
            }
        }
    }
}
