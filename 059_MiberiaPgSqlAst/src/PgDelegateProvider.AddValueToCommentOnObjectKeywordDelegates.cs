/*
 * Routes visitor hooks for a set of syntax node types to the provider that owns them. Each node
 * type has a private nested class that derives from AstDelegate with that node type and the
 * provider's TContext. The class is built with the owning provider and a visitor request, passes
 * the request to its base and keeps the provider in a field. When one of its protected hooks is
 * invoked, the override passes the same node and context to the provider method named by joining
 * the hook name and the node type name without its Pg prefix. No hook adds logic of its own, so
 * all behaviour and any state live in the provider and the context.
 */
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// This class is responsible to define the mechanism to invoke
    /// methods specific to the nodes type they are handling.
    /// Usually this is just a huge dispatcher.
    /// </summary>
    public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        private partial class SetSchemaOptionDelegate : AstDelegate<PgSetSchemaOption, TContext>
        {
            /// <summary>
            /// Hands the visitor request to the base constructor unchanged and keeps the provider,
            /// so every later hook call on this delegate reaches that same provider instance.
            /// </summary>
            public SetSchemaOptionDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                // There is no null check, so a null owner goes unnoticed here and only surfaces as
                // a NullReferenceException when the first hook forwards its call.
                this.owner = owner;
            }
            /// <summary>
            /// The provider method name is the hook name followed by the node type name without Pg.
            /// For example, a PgSetSchemaOption node n with context c becomes
            /// owner.VisitSetSchemaOption(n, c).
            /// </summary>
            protected override void Visit(PgSetSchemaOption node, TContext ctx)
            {
                owner.VisitSetSchemaOption(node, ctx);
            }
            /// <summary>
            /// The override does not call base, so whatever the base class defines for this hook
            /// does not run for this node type. The provider method is the hook's entire behaviour.
            /// </summary>
            protected override void BeforeChildren(PgSetSchemaOption node, TContext ctx)
            { 
                owner.BeforeChildrenSetSchemaOption(node, ctx);
            }
            protected override void AfterChildren(PgSetSchemaOption node, TContext ctx)
            {
                owner.AfterChildrenSetSchemaOption(node, ctx);
            }
            /// <summary>
            /// Like the other hooks, it returns nothing. Any result of handling the node must go
            /// through ctx or through state held by the provider.
            /// </summary>
            protected override void EnterNode(PgSetSchemaOption node, TContext ctx)
            {
                owner.EnterNodeSetSchemaOption(node, ctx);
            }
            protected override void ExitNode(PgSetSchemaOption node, TContext ctx)
            {
                owner.ExitNodeSetSchemaOption(node, ctx);
            }
        }
        /// <summary>
        /// Connects PgAddValue nodes to the provider's AddValue methods. Because the class is
        /// private and nested, only the provider can create it, and it may call the provider's
        /// members whatever their accessibility.
        /// </summary>
        private class AddValueDelegate : AstDelegate<PgAddValue, TContext>
        {
            /// <summary>
            /// The field is readonly, so it is set once in the constructor and the delegate stays
            /// bound to one provider for its whole life. All five hooks below read it.
            /// </summary>
            readonly PgDelegateProvider<TContext> owner;
            /// <summary>
            /// The request is not inspected here. It goes straight to the base constructor, which
            /// alone decides what to do with it.
            /// </summary>
            public AddValueDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The base type's first type argument fixes the node as PgAddValue. The forwarding
            /// call therefore needs no cast, and VisitAddValue receives the node already typed.
            /// </summary>
            protected override void Visit(PgAddValue node, TContext ctx)
            {
                owner.VisitAddValue(node, ctx);
            }
            /// <summary>
            /// ctx is passed on exactly as received. When TContext is a reference type, every hook
            /// of this delegate hands the provider the same object, so what one provider method
            /// records in it is visible to the next.
            /// </summary>
            protected override void BeforeChildren(PgAddValue node, TContext ctx)
            { 
                owner.BeforeChildrenAddValue(node, ctx);
            }
            protected override void AfterChildren(PgAddValue node, TContext ctx)
            {
                owner.AfterChildrenAddValue(node, ctx);
            }
            protected override void EnterNode(PgAddValue node, TContext ctx)
            {
                owner.EnterNodeAddValue(node, ctx);
            }
            /// <summary>
            /// There is no try or catch, so an exception thrown by ExitNodeAddValue propagates out
            /// of this hook to whatever invoked it.
            /// </summary>
            protected override void ExitNode(PgAddValue node, TContext ctx)
            {
                owner.ExitNodeAddValue(node, ctx);
            }
        }
        /// <summary>
        /// Being nested in the generic provider, this class uses the same TContext. A provider
        /// built for one context type therefore produces delegates that accept only that context
        /// type.
        /// </summary>
        private class AfterOrBeforeStatementDelegate : AstDelegate<PgAfterOrBeforeStatement, TContext>
        {
            /// <summary>
            /// This field holds the provider the hooks call back into. Because it is never
            /// reassigned, the delegate cannot be moved to another provider after construction.
            /// </summary>
            readonly PgDelegateProvider<TContext> owner;
            public AfterOrBeforeStatementDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// For a PgAfterOrBeforeStatement node n and context c, this makes the single call
            /// owner.VisitAfterOrBeforeStatement(n, c) and nothing else.
            /// </summary>
            protected override void Visit(PgAfterOrBeforeStatement node, TContext ctx)
            {
                owner.VisitAfterOrBeforeStatement(node, ctx);
            }
            protected override void BeforeChildren(PgAfterOrBeforeStatement node, TContext ctx)
            { 
                owner.BeforeChildrenAfterOrBeforeStatement(node, ctx);
            }
            /// <summary>
            /// The override does not call base. Only AfterChildrenAfterOrBeforeStatement runs for
            /// this hook, not any base version.
            /// </summary>
            protected override void AfterChildren(PgAfterOrBeforeStatement node, TContext ctx)
            {
                owner.AfterChildrenAfterOrBeforeStatement(node, ctx);
            }
            protected override void EnterNode(PgAfterOrBeforeStatement node, TContext ctx)
            {
                owner.EnterNodeAfterOrBeforeStatement(node, ctx);
            }
            protected override void ExitNode(PgAfterOrBeforeStatement node, TContext ctx)
            {
                owner.ExitNodeAfterOrBeforeStatement(node, ctx);
            }
        }
        /// <summary>
        /// Forwards the hooks for PgAlterAttributeElement nodes. Renaming a provider method breaks
        /// this class at compile time, because every call is bound by name to a provider member.
        /// </summary>
        private class AlterAttributeElementDelegate : AstDelegate<PgAlterAttributeElement, TContext>
        {
            readonly PgDelegateProvider<TContext> owner;
            /// <summary>
            /// Constructing the delegate does no work beyond storing the provider and passing the
            /// request on, so it can be created before the provider has anything to visit.
            /// </summary>
            public AlterAttributeElementDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PgAlterAttributeElement node, TContext ctx)
            {
                owner.VisitAlterAttributeElement(node, ctx);
            }
            /// <summary>
            /// The node's static type here is PgAlterAttributeElement, so overload resolution on
            /// the provider binds at compile time to BeforeChildrenAlterAttributeElement for that
            /// type.
            /// </summary>
            protected override void BeforeChildren(PgAlterAttributeElement node, TContext ctx)
            { 
                owner.BeforeChildrenAlterAttributeElement(node, ctx);
            }
            protected override void AfterChildren(PgAlterAttributeElement node, TContext ctx)
            {
                owner.AfterChildrenAlterAttributeElement(node, ctx);
            }
            protected override void EnterNode(PgAlterAttributeElement node, TContext ctx)
            {
                owner.EnterNodeAlterAttributeElement(node, ctx);
            }
            /// <summary>
            /// The node and ctx reach the provider unchanged. This hook neither wraps nor filters
            /// them.
            /// </summary>
            protected override void ExitNode(PgAlterAttributeElement node, TContext ctx)
            {
                owner.ExitNodeAlterAttributeElement(node, ctx);
            }
        }
        /// <summary>
        /// Dispatches PgRenameAttributeTo nodes. The delegate type fixes the node type, and the
        /// owner field fixes which provider handles it.
        /// </summary>
        private class RenameAttributeToDelegate : AstDelegate<PgRenameAttributeTo, TContext>
        {
            /// <summary>
            /// The field is shared by all hooks of the instance. Two delegates built with different
            /// providers forward to different providers even for the same node.
            /// </summary>
            readonly PgDelegateProvider<TContext> owner;
            public RenameAttributeToDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// For a PgRenameAttributeTo node n and context c, the resulting call is
            /// owner.VisitRenameAttributeTo(n, c).
            /// </summary>
            protected override void Visit(PgRenameAttributeTo node, TContext ctx)
            {
                owner.VisitRenameAttributeTo(node, ctx);
            }
            protected override void BeforeChildren(PgRenameAttributeTo node, TContext ctx)
            { 
                owner.BeforeChildrenRenameAttributeTo(node, ctx);
            }
            protected override void AfterChildren(PgRenameAttributeTo node, TContext ctx)
            {
                owner.AfterChildrenRenameAttributeTo(node, ctx);
            }
            protected override void EnterNode(PgRenameAttributeTo node, TContext ctx)
            {
                owner.EnterNodeRenameAttributeTo(node, ctx);
            }
            /// <summary>
            /// Exceptions from ExitNodeRenameAttributeTo are neither caught nor translated here.
            /// </summary>
            protected override void ExitNode(PgRenameAttributeTo node, TContext ctx)
            {
                owner.ExitNodeRenameAttributeTo(node, ctx);
            }
        }
        /// <summary>
        /// Forwards PgRenameValue hooks to the provider's RenameValue methods, following the same
        /// naming rule as the other delegates.
        /// </summary>
        private class RenameValueDelegate : AstDelegate<PgRenameValue, TContext>
        {
            readonly PgDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider given by the caller. Nothing here checks that it is the provider
            /// that actually creates or registers this delegate.
            /// </summary>
            public RenameValueDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PgRenameValue node, TContext ctx)
            {
                owner.VisitRenameValue(node, ctx);
            }
            /// <summary>
            /// The delegate keeps no state of its own between hooks. Any ordering information must
            /// be tracked by the provider or by ctx.
            /// </summary>
            protected override void BeforeChildren(PgRenameValue node, TContext ctx)
            { 
                owner.BeforeChildrenRenameValue(node, ctx);
            }
            protected override void AfterChildren(PgRenameValue node, TContext ctx)
            {
                owner.AfterChildrenRenameValue(node, ctx);
            }
            protected override void EnterNode(PgRenameValue node, TContext ctx)
            {
                owner.EnterNodeRenameValue(node, ctx);
            }
            protected override void ExitNode(PgRenameValue node, TContext ctx)
            {
                owner.ExitNodeRenameValue(node, ctx);
            }
        }
        /// <summary>
        /// Handles PgAlterViewAlterColumn nodes. Separate delegates exist for the Drop and Set
        /// variants below, so each variant reaches its own provider method family.
        /// </summary>
        private class AlterViewAlterColumnDelegate : AstDelegate<PgAlterViewAlterColumn, TContext>
        {
            /// <summary>
            /// The field is the delegate's only instance state, so an instance holds nothing tied
            /// to a single node and may be reused across nodes.
            /// </summary>
            readonly PgDelegateProvider<TContext> owner;
            public AlterViewAlterColumnDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// For example, Visit(n, c) on this delegate becomes owner.VisitAlterViewAlterColumn(n,
            /// c).
            /// </summary>
            protected override void Visit(PgAlterViewAlterColumn node, TContext ctx)
            {
                owner.VisitAlterViewAlterColumn(node, ctx);
            }
            protected override void BeforeChildren(PgAlterViewAlterColumn node, TContext ctx)
            { 
                owner.BeforeChildrenAlterViewAlterColumn(node, ctx);
            }
            protected override void AfterChildren(PgAlterViewAlterColumn node, TContext ctx)
            {
                owner.AfterChildrenAlterViewAlterColumn(node, ctx);
            }
            protected override void EnterNode(PgAlterViewAlterColumn node, TContext ctx)
            {
                owner.EnterNodeAlterViewAlterColumn(node, ctx);
            }
            protected override void ExitNode(PgAlterViewAlterColumn node, TContext ctx)
            {
                owner.ExitNodeAlterViewAlterColumn(node, ctx);
            }
        }
        /// <summary>
        /// The node type PgAlterViewAlterColumnDrop maps to the provider methods whose names end in
        /// AlterViewAlterColumnDrop. The naming rule keeps the variant suffix intact.
        /// </summary>
        private class AlterViewAlterColumnDropDelegate : AstDelegate<PgAlterViewAlterColumnDrop, TContext>
        {
            /// <summary>
            /// This field is set once in the constructor and read by each hook override.
            /// </summary>
            readonly PgDelegateProvider<TContext> owner;
            public AlterViewAlterColumnDropDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PgAlterViewAlterColumnDrop node, TContext ctx)
            {
                owner.VisitAlterViewAlterColumnDrop(node, ctx);
            }
            /// <summary>
            /// The override does not call base, so this provider call replaces any base behaviour
            /// for this hook.
            /// </summary>
            protected override void BeforeChildren(PgAlterViewAlterColumnDrop node, TContext ctx)
            { 
                owner.BeforeChildrenAlterViewAlterColumnDrop(node, ctx);
            }
            protected override void AfterChildren(PgAlterViewAlterColumnDrop node, TContext ctx)
            {
                owner.AfterChildrenAlterViewAlterColumnDrop(node, ctx);
            }
            protected override void EnterNode(PgAlterViewAlterColumnDrop node, TContext ctx)
            {
                owner.EnterNodeAlterViewAlterColumnDrop(node, ctx);
            }
            protected override void ExitNode(PgAlterViewAlterColumnDrop node, TContext ctx)
            {
                owner.ExitNodeAlterViewAlterColumnDrop(node, ctx);
            }
        }
        /// <summary>
        /// Forwards PgAlterViewAlterColumnSet hooks. The structure matches the sibling delegates;
        /// only the node type and target method names differ.
        /// </summary>
        private class AlterViewAlterColumnSetDelegate : AstDelegate<PgAlterViewAlterColumnSet, TContext>
        {
            readonly PgDelegateProvider<TContext> owner;
            public AlterViewAlterColumnSetDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// For a PgAlterViewAlterColumnSet node n and context c, this calls
            /// owner.VisitAlterViewAlterColumnSet(n, c).
            /// </summary>
            protected override void Visit(PgAlterViewAlterColumnSet node, TContext ctx)
            {
                owner.VisitAlterViewAlterColumnSet(node, ctx);
            }
            protected override void BeforeChildren(PgAlterViewAlterColumnSet node, TContext ctx)
            { 
                owner.BeforeChildrenAlterViewAlterColumnSet(node, ctx);
            }
            protected override void AfterChildren(PgAlterViewAlterColumnSet node, TContext ctx)
            {
                owner.AfterChildrenAlterViewAlterColumnSet(node, ctx);
            }
            /// <summary>
            /// The node is passed exactly as given. This hook makes no null check on node or ctx,
            /// so those cases are left to the provider method.
            /// </summary>
            protected override void EnterNode(PgAlterViewAlterColumnSet node, TContext ctx)
            {
                owner.EnterNodeAlterViewAlterColumnSet(node, ctx);
            }
            protected override void ExitNode(PgAlterViewAlterColumnSet node, TContext ctx)
            {
                owner.ExitNodeAlterViewAlterColumnSet(node, ctx);
            }
        }
        /// <summary>
        /// Connects PgAlterViewOwnerTo nodes to the provider's AlterViewOwnerTo methods.
        /// </summary>
        private class AlterViewOwnerToDelegate : AstDelegate<PgAlterViewOwnerTo, TContext>
        {
            readonly PgDelegateProvider<TContext> owner;
            /// <summary>
            /// The base receives the request before the owner field is assigned. Base constructor
            /// code therefore runs while owner is still null.
            /// </summary>
            public AlterViewOwnerToDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// This is a single forwarding call with no return value. Results flow only through ctx
            /// or the provider's state.
            /// </summary>
            protected override void Visit(PgAlterViewOwnerTo node, TContext ctx)
            {
                owner.VisitAlterViewOwnerTo(node, ctx);
            }
            protected override void BeforeChildren(PgAlterViewOwnerTo node, TContext ctx)
            { 
                owner.BeforeChildrenAlterViewOwnerTo(node, ctx);
            }
            protected override void AfterChildren(PgAlterViewOwnerTo node, TContext ctx)
            {
                owner.AfterChildrenAlterViewOwnerTo(node, ctx);
            }
            protected override void EnterNode(PgAlterViewOwnerTo node, TContext ctx)
            {
                owner.EnterNodeAlterViewOwnerTo(node, ctx);
            }
            protected override void ExitNode(PgAlterViewOwnerTo node, TContext ctx)
            {
                owner.ExitNodeAlterViewOwnerTo(node, ctx);
            }
        }
        /// <summary>
        /// Dispatches PgAlterViewRename hooks to the provider's AlterViewRename methods.
        /// </summary>
        private class AlterViewRenameDelegate : AstDelegate<PgAlterViewRename, TContext>
        {
            readonly PgDelegateProvider<TContext> owner;
            public AlterViewRenameDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// For example, a PgAlterViewRename node n and context c lead to
            /// owner.VisitAlterViewRename(n, c).
            /// </summary>
            protected override void Visit(PgAlterViewRename node, TContext ctx)
            {
                owner.VisitAlterViewRename(node, ctx);
            }
            protected override void BeforeChildren(PgAlterViewRename node, TContext ctx)
            { 
                owner.BeforeChildrenAlterViewRename(node, ctx);
            }
            /// <summary>
            /// Since the class is nested, it can call AfterChildrenAlterViewRename even if that
            /// member is private to the provider.
            /// </summary>
            protected override void AfterChildren(PgAlterViewRename node, TContext ctx)
            {
                owner.AfterChildrenAlterViewRename(node, ctx);
            }
            protected override void EnterNode(PgAlterViewRename node, TContext ctx)
            {
                owner.EnterNodeAlterViewRename(node, ctx);
            }
            protected override void ExitNode(PgAlterViewRename node, TContext ctx)
            {
                owner.ExitNodeAlterViewRename(node, ctx);
            }
        }
        /// <summary>
        /// Forwards PgAlterViewSetResetExpression hooks. The node type name is carried over in full
        /// into each provider method name.
        /// </summary>
        private class AlterViewSetResetExpressionDelegate : AstDelegate<PgAlterViewSetResetExpression, TContext>
        {
            readonly PgDelegateProvider<TContext> owner;
            public AlterViewSetResetExpressionDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// For a PgAlterViewSetResetExpression node n and context c, this calls
            /// owner.VisitAlterViewSetResetExpression(n, c).
            /// </summary>
            protected override void Visit(PgAlterViewSetResetExpression node, TContext ctx)
            {
                owner.VisitAlterViewSetResetExpression(node, ctx);
            }
            protected override void BeforeChildren(PgAlterViewSetResetExpression node, TContext ctx)
            { 
                owner.BeforeChildrenAlterViewSetResetExpression(node, ctx);
            }
            protected override void AfterChildren(PgAlterViewSetResetExpression node, TContext ctx)
            {
                owner.AfterChildrenAlterViewSetResetExpression(node, ctx);
            }
            protected override void EnterNode(PgAlterViewSetResetExpression node, TContext ctx)
            {
                owner.EnterNodeAlterViewSetResetExpression(node, ctx);
            }
            /// <summary>
            /// Without a try or finally here, a failure in the provider's exit method leaves any
            /// cleanup to the provider or the caller.
            /// </summary>
            protected override void ExitNode(PgAlterViewSetResetExpression node, TContext ctx)
            {
                owner.ExitNodeAlterViewSetResetExpression(node, ctx);
            }
        }
        /// <summary>
        /// Handles PgAlterViewSetSchema nodes. This type is distinct from PgSetSchemaOption, which
        /// has its own delegate at the top of the class.
        /// </summary>
        private class AlterViewSetSchemaDelegate : AstDelegate<PgAlterViewSetSchema, TContext>
        {
            readonly PgDelegateProvider<TContext> owner;
            public AlterViewSetSchemaDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// For a PgAlterViewSetSchema node n and context c, this calls
            /// owner.VisitAlterViewSetSchema(n, c).
            /// </summary>
            protected override void Visit(PgAlterViewSetSchema node, TContext ctx)
            {
                owner.VisitAlterViewSetSchema(node, ctx);
            }
            protected override void BeforeChildren(PgAlterViewSetSchema node, TContext ctx)
            { 
                owner.BeforeChildrenAlterViewSetSchema(node, ctx);
            }
            protected override void AfterChildren(PgAlterViewSetSchema node, TContext ctx)
            {
                owner.AfterChildrenAlterViewSetSchema(node, ctx);
            }
            protected override void EnterNode(PgAlterViewSetSchema node, TContext ctx)
            {
                owner.EnterNodeAlterViewSetSchema(node, ctx);
            }
            protected override void ExitNode(PgAlterViewSetSchema node, TContext ctx)
            {
                owner.ExitNodeAlterViewSetSchema(node, ctx);
            }
        }
        /// <summary>
        /// Forwards PgAnalyzeSkipLocked hooks to the provider's AnalyzeSkipLocked methods.
        /// </summary>
        private class AnalyzeSkipLockedDelegate : AstDelegate<PgAnalyzeSkipLocked, TContext>
        {
            readonly PgDelegateProvider<TContext> owner;
            /// <summary>
            /// Like every constructor in this set, it takes the provider first and the request
            /// second, and passes only the request to the base.
            /// </summary>
            public AnalyzeSkipLockedDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// For a PgAnalyzeSkipLocked node n and context c, this calls
            /// owner.VisitAnalyzeSkipLocked(n, c).
            /// </summary>
            protected override void Visit(PgAnalyzeSkipLocked node, TContext ctx)
            {
                owner.VisitAnalyzeSkipLocked(node, ctx);
            }
            protected override void BeforeChildren(PgAnalyzeSkipLocked node, TContext ctx)
            { 
                owner.BeforeChildrenAnalyzeSkipLocked(node, ctx);
            }
            protected override void AfterChildren(PgAnalyzeSkipLocked node, TContext ctx)
            {
                owner.AfterChildrenAnalyzeSkipLocked(node, ctx);
            }
            protected override void EnterNode(PgAnalyzeSkipLocked node, TContext ctx)
            {
                owner.EnterNodeAnalyzeSkipLocked(node, ctx);
            }
            protected override void ExitNode(PgAnalyzeSkipLocked node, TContext ctx)
            {
                owner.ExitNodeAnalyzeSkipLocked(node, ctx);
            }
        }
        /// <summary>
        /// Dispatches PgAnalyzeSpecification hooks; its provider methods are named with
        /// AnalyzeSpecification.
        /// </summary>
        private class AnalyzeSpecificationDelegate : AstDelegate<PgAnalyzeSpecification, TContext>
        {
            readonly PgDelegateProvider<TContext> owner;
            public AnalyzeSpecificationDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// For a PgAnalyzeSpecification node n and context c, this calls
            /// owner.VisitAnalyzeSpecification(n, c).
            /// </summary>
            protected override void Visit(PgAnalyzeSpecification node, TContext ctx)
            {
                owner.VisitAnalyzeSpecification(node, ctx);
            }
            protected override void BeforeChildren(PgAnalyzeSpecification node, TContext ctx)
            { 
                owner.BeforeChildrenAnalyzeSpecification(node, ctx);
            }
            protected override void AfterChildren(PgAnalyzeSpecification node, TContext ctx)
            {
                owner.AfterChildrenAnalyzeSpecification(node, ctx);
            }
            protected override void EnterNode(PgAnalyzeSpecification node, TContext ctx)
            {
                owner.EnterNodeAnalyzeSpecification(node, ctx);
            }
            protected override void ExitNode(PgAnalyzeSpecification node, TContext ctx)
            {
                owner.ExitNodeAnalyzeSpecification(node, ctx);
            }
        }
        /// <summary>
        /// Forwards PgAnalyzeStatement hooks to the provider's AnalyzeStatement methods.
        /// </summary>
        private class AnalyzeStatementDelegate : AstDelegate<PgAnalyzeStatement, TContext>
        {
            readonly PgDelegateProvider<TContext> owner;
            public AnalyzeStatementDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PgAnalyzeStatement node, TContext ctx)
            {
                owner.VisitAnalyzeStatement(node, ctx);
            }
            /// <summary>
            /// The hook is protected, so only the base class or code in a derived class can invoke
            /// it. Callers outside reach the provider only through that path.
            /// </summary>
            protected override void BeforeChildren(PgAnalyzeStatement node, TContext ctx)
            { 
                owner.BeforeChildrenAnalyzeStatement(node, ctx);
            }
            protected override void AfterChildren(PgAnalyzeStatement node, TContext ctx)
            {
                owner.AfterChildrenAnalyzeStatement(node, ctx);
            }
            protected override void EnterNode(PgAnalyzeStatement node, TContext ctx)
            {
                owner.EnterNodeAnalyzeStatement(node, ctx);
            }
            protected override void ExitNode(PgAnalyzeStatement node, TContext ctx)
            {
                owner.ExitNodeAnalyzeStatement(node, ctx);
            }
        }
        /// <summary>
        /// Handles PgAnalyzeTableColumn nodes through the provider's AnalyzeTableColumn methods.
        /// </summary>
        private class AnalyzeTableColumnDelegate : AstDelegate<PgAnalyzeTableColumn, TContext>
        {
            readonly PgDelegateProvider<TContext> owner;
            public AnalyzeTableColumnDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// For a PgAnalyzeTableColumn node n and context c, this calls
            /// owner.VisitAnalyzeTableColumn(n, c).
            /// </summary>
            protected override void Visit(PgAnalyzeTableColumn node, TContext ctx)
            {
                owner.VisitAnalyzeTableColumn(node, ctx);
            }
            protected override void BeforeChildren(PgAnalyzeTableColumn node, TContext ctx)
            { 
                owner.BeforeChildrenAnalyzeTableColumn(node, ctx);
            }
            protected override void AfterChildren(PgAnalyzeTableColumn node, TContext ctx)
            {
                owner.AfterChildrenAnalyzeTableColumn(node, ctx);
            }
            protected override void EnterNode(PgAnalyzeTableColumn node, TContext ctx)
            {
                owner.EnterNodeAnalyzeTableColumn(node, ctx);
            }
            protected override void ExitNode(PgAnalyzeTableColumn node, TContext ctx)
            {
                owner.ExitNodeAnalyzeTableColumn(node, ctx);
            }
        }
        /// <summary>
        /// Forwards PgAnalyzeVerbose hooks to the provider's AnalyzeVerbose methods.
        /// </summary>
        private class AnalyzeVerboseDelegate : AstDelegate<PgAnalyzeVerbose, TContext>
        {
            readonly PgDelegateProvider<TContext> owner;
            public AnalyzeVerboseDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PgAnalyzeVerbose node, TContext ctx)
            {
                owner.VisitAnalyzeVerbose(node, ctx);
            }
            protected override void BeforeChildren(PgAnalyzeVerbose node, TContext ctx)
            { 
                owner.BeforeChildrenAnalyzeVerbose(node, ctx);
            }
            protected override void AfterChildren(PgAnalyzeVerbose node, TContext ctx)
            {
                owner.AfterChildrenAnalyzeVerbose(node, ctx);
            }
            protected override void EnterNode(PgAnalyzeVerbose node, TContext ctx)
            {
                owner.EnterNodeAnalyzeVerbose(node, ctx);
            }
            protected override void ExitNode(PgAnalyzeVerbose node, TContext ctx)
            {
                // This is the last of the five hooks for this node type and follows the same
                // forwarding rule as the others.
                owner.ExitNodeAnalyzeVerbose(node, ctx);
            }
        }
        /// <summary>
        /// Starts the keyword node delegates. They forward in the same way as the statement
        /// delegates, with the node type PgActionKeyword mapping to ActionKeyword methods.
        /// </summary>
        private class ActionKeywordDelegate : AstDelegate<PgActionKeyword, TContext>
        {
            readonly PgDelegateProvider<TContext> owner;
            public ActionKeywordDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// For a PgActionKeyword node n and context c, this calls owner.VisitActionKeyword(n,
            /// c).
            /// </summary>
            protected override void Visit(PgActionKeyword node, TContext ctx)
            {
                owner.VisitActionKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgActionKeyword node, TContext ctx)
            { 
                owner.BeforeChildrenActionKeyword(node, ctx);
            }
            protected override void AfterChildren(PgActionKeyword node, TContext ctx)
            {
                owner.AfterChildrenActionKeyword(node, ctx);
            }
            protected override void EnterNode(PgActionKeyword node, TContext ctx)
            {
                owner.EnterNodeActionKeyword(node, ctx);
            }
            protected override void ExitNode(PgActionKeyword node, TContext ctx)
            {
                owner.ExitNodeActionKeyword(node, ctx);
            }
        }
        /// <summary>
        /// Forwards PgAfterOrBeforeKeyword hooks. It is separate from
        /// AfterOrBeforeStatementDelegate, so keyword and statement nodes reach different provider
        /// methods.
        /// </summary>
        private class AfterOrBeforeKeywordDelegate : AstDelegate<PgAfterOrBeforeKeyword, TContext>
        {
            readonly PgDelegateProvider<TContext> owner;
            public AfterOrBeforeKeywordDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// For a PgAfterOrBeforeKeyword node n and context c, this calls
            /// owner.VisitAfterOrBeforeKeyword(n, c).
            /// </summary>
            protected override void Visit(PgAfterOrBeforeKeyword node, TContext ctx)
            {
                owner.VisitAfterOrBeforeKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgAfterOrBeforeKeyword node, TContext ctx)
            { 
                owner.BeforeChildrenAfterOrBeforeKeyword(node, ctx);
            }
            protected override void AfterChildren(PgAfterOrBeforeKeyword node, TContext ctx)
            {
                owner.AfterChildrenAfterOrBeforeKeyword(node, ctx);
            }
            protected override void EnterNode(PgAfterOrBeforeKeyword node, TContext ctx)
            {
                owner.EnterNodeAfterOrBeforeKeyword(node, ctx);
            }
            protected override void ExitNode(PgAfterOrBeforeKeyword node, TContext ctx)
            {
                owner.ExitNodeAfterOrBeforeKeyword(node, ctx);
            }
        }
        /// <summary>
        /// Dispatches PgAggregateOptionKeyword hooks to the provider's AggregateOptionKeyword
        /// methods.
        /// </summary>
        private class AggregateOptionKeywordDelegate : AstDelegate<PgAggregateOptionKeyword, TContext>
        {
            readonly PgDelegateProvider<TContext> owner;
            public AggregateOptionKeywordDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PgAggregateOptionKeyword node, TContext ctx)
            {
                owner.VisitAggregateOptionKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgAggregateOptionKeyword node, TContext ctx)
            { 
                owner.BeforeChildrenAggregateOptionKeyword(node, ctx);
            }
            protected override void AfterChildren(PgAggregateOptionKeyword node, TContext ctx)
            {
                owner.AfterChildrenAggregateOptionKeyword(node, ctx);
            }
            protected override void EnterNode(PgAggregateOptionKeyword node, TContext ctx)
            {
                owner.EnterNodeAggregateOptionKeyword(node, ctx);
            }
            protected override void ExitNode(PgAggregateOptionKeyword node, TContext ctx)
            {
                owner.ExitNodeAggregateOptionKeyword(node, ctx);
            }
        }
        /// <summary>
        /// Forwards PgAllSchemaObjectKeyword hooks to the provider's AllSchemaObjectKeyword
        /// methods.
        /// </summary>
        private class AllSchemaObjectKeywordDelegate : AstDelegate<PgAllSchemaObjectKeyword, TContext>
        {
            readonly PgDelegateProvider<TContext> owner;
            public AllSchemaObjectKeywordDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PgAllSchemaObjectKeyword node, TContext ctx)
            {
                owner.VisitAllSchemaObjectKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgAllSchemaObjectKeyword node, TContext ctx)
            { 
                owner.BeforeChildrenAllSchemaObjectKeyword(node, ctx);
            }
            protected override void AfterChildren(PgAllSchemaObjectKeyword node, TContext ctx)
            {
                owner.AfterChildrenAllSchemaObjectKeyword(node, ctx);
            }
            protected override void EnterNode(PgAllSchemaObjectKeyword node, TContext ctx)
            {
                owner.EnterNodeAllSchemaObjectKeyword(node, ctx);
            }
            protected override void ExitNode(PgAllSchemaObjectKeyword node, TContext ctx)
            {
                owner.ExitNodeAllSchemaObjectKeyword(node, ctx);
            }
        }
        /// <summary>
        /// Forwards PgAllUserKeyword hooks to the provider's AllUserKeyword methods.
        /// </summary>
        private class AllUserKeywordDelegate : AstDelegate<PgAllUserKeyword, TContext>
        {
            readonly PgDelegateProvider<TContext> owner;
            public AllUserKeywordDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PgAllUserKeyword node, TContext ctx)
            {
                owner.VisitAllUserKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgAllUserKeyword node, TContext ctx)
            { 
                owner.BeforeChildrenAllUserKeyword(node, ctx);
            }
            protected override void AfterChildren(PgAllUserKeyword node, TContext ctx)
            {
                owner.AfterChildrenAllUserKeyword(node, ctx);
            }
            protected override void EnterNode(PgAllUserKeyword node, TContext ctx)
            {
                owner.EnterNodeAllUserKeyword(node, ctx);
            }
            protected override void ExitNode(PgAllUserKeyword node, TContext ctx)
            {
                owner.ExitNodeAllUserKeyword(node, ctx);
            }
        }
        /// <summary>
        /// Forwards PgAnalyseOrAnalyzeKeyword hooks. The provider method names keep both spellings
        /// exactly as in the type name.
        /// </summary>
        private class AnalyseOrAnalyzeKeywordDelegate : AstDelegate<PgAnalyseOrAnalyzeKeyword, TContext>
        {
            readonly PgDelegateProvider<TContext> owner;
            public AnalyseOrAnalyzeKeywordDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// For a PgAnalyseOrAnalyzeKeyword node n and context c, this calls
            /// owner.VisitAnalyseOrAnalyzeKeyword(n, c).
            /// </summary>
            protected override void Visit(PgAnalyseOrAnalyzeKeyword node, TContext ctx)
            {
                owner.VisitAnalyseOrAnalyzeKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgAnalyseOrAnalyzeKeyword node, TContext ctx)
            { 
                owner.BeforeChildrenAnalyseOrAnalyzeKeyword(node, ctx);
            }
            protected override void AfterChildren(PgAnalyseOrAnalyzeKeyword node, TContext ctx)
            {
                owner.AfterChildrenAnalyseOrAnalyzeKeyword(node, ctx);
            }
            protected override void EnterNode(PgAnalyseOrAnalyzeKeyword node, TContext ctx)
            {
                owner.EnterNodeAnalyseOrAnalyzeKeyword(node, ctx);
            }
            protected override void ExitNode(PgAnalyseOrAnalyzeKeyword node, TContext ctx)
            {
                owner.ExitNodeAnalyseOrAnalyzeKeyword(node, ctx);
            }
        }
        /// <summary>
        /// Dispatches PgClassFamilyKeyword hooks to the provider's ClassFamilyKeyword methods.
        /// </summary>
        private class ClassFamilyKeywordDelegate : AstDelegate<PgClassFamilyKeyword, TContext>
        {
            readonly PgDelegateProvider<TContext> owner;
            public ClassFamilyKeywordDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PgClassFamilyKeyword node, TContext ctx)
            {
                owner.VisitClassFamilyKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgClassFamilyKeyword node, TContext ctx)
            { 
                owner.BeforeChildrenClassFamilyKeyword(node, ctx);
            }
            protected override void AfterChildren(PgClassFamilyKeyword node, TContext ctx)
            {
                owner.AfterChildrenClassFamilyKeyword(node, ctx);
            }
            protected override void EnterNode(PgClassFamilyKeyword node, TContext ctx)
            {
                owner.EnterNodeClassFamilyKeyword(node, ctx);
            }
            protected override void ExitNode(PgClassFamilyKeyword node, TContext ctx)
            {
                owner.ExitNodeClassFamilyKeyword(node, ctx);
            }
        }
        /// <summary>
        /// Forwards PgClusterOidsKeyword hooks to the provider's ClusterOidsKeyword methods.
        /// </summary>
        private class ClusterOidsKeywordDelegate : AstDelegate<PgClusterOidsKeyword, TContext>
        {
            readonly PgDelegateProvider<TContext> owner;
            public ClusterOidsKeywordDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(PgClusterOidsKeyword node, TContext ctx)
            {
                owner.VisitClusterOidsKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgClusterOidsKeyword node, TContext ctx)
            { 
                owner.BeforeChildrenClusterOidsKeyword(node, ctx);
            }
            protected override void AfterChildren(PgClusterOidsKeyword node, TContext ctx)
            {
                owner.AfterChildrenClusterOidsKeyword(node, ctx);
            }
            protected override void EnterNode(PgClusterOidsKeyword node, TContext ctx)
            {
                owner.EnterNodeClusterOidsKeyword(node, ctx);
            }
            protected override void ExitNode(PgClusterOidsKeyword node, TContext ctx)
            {
                owner.ExitNodeClusterOidsKeyword(node, ctx);
            }
        }
        private partial class CommentOnObjectKeywordDelegate : AstDelegate<PgCommentOnObjectKeyword, TContext>
        {
            /// <summary>
            /// Like the other owner fields, it is readonly and assigned only in the constructor
            /// below.
            /// </summary>
            readonly PgDelegateProvider<TContext> owner;
            /// <summary>
            /// Passes the request to the base and records the provider that the hooks below call.
            /// </summary>
            public CommentOnObjectKeywordDelegate(PgDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// For a PgCommentOnObjectKeyword node n and context c, this calls
            /// owner.VisitCommentOnObjectKeyword(n, c).
            /// </summary>
            protected override void Visit(PgCommentOnObjectKeyword node, TContext ctx)
            {
                owner.VisitCommentOnObjectKeyword(node, ctx);
            }
            /// <summary>
            /// The override does not call base, so BeforeChildrenCommentOnObjectKeyword is the
            /// hook's whole behaviour.
            /// </summary>
            protected override void BeforeChildren(PgCommentOnObjectKeyword node, TContext ctx)
            { 
                owner.BeforeChildrenCommentOnObjectKeyword(node, ctx);
            }
            /// <summary>
            /// This is the last override declared in this class body, and like the rest it passes
            /// node and ctx through unchanged.
            /// </summary>
            protected override void AfterChildren(PgCommentOnObjectKeyword node, TContext ctx)
            {
                owner.AfterChildrenCommentOnObjectKeyword(node, ctx);
            }
        }
    }
}
