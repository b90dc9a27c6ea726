/*
 * Connects SQL grant-statement AST node types (Alter, Create, Delete, Drop and Execute grants,
 * plus granted names) to per-kind handler methods on the enclosing provider. Each nested class
 * derives from AstDelegate for exactly one node type and holds the provider it reports to. In
 * every overridden hook it makes one call to the provider method named by joining the hook name
 * and the node kind, passing the node and context on unchanged. The fields declared here are only
 * owner references, so per-node and per-traversal state has to live in the context object or in
 * the provider. AstDelegate, not this code, decides when and in what order the hooks fire.
 */
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        private partial class AlterExternalProcedureGrantDelegate : AstDelegate<SqlAlterExternalProcedureGrant, TContext>
        {
            /// <summary>
            /// Each override here hands the SqlAlterExternalProcedureGrant node and the context to
            /// the owner method that carries the same hook name. For example, AfterChildren goes to
            /// AfterChildrenAlterExternalProcedureGrant. The class adds no logic between receiving
            /// a hook and forwarding it.
            /// </summary>
            protected override void AfterChildren(SqlAlterExternalProcedureGrant node, TContext ctx)
            {
                owner.AfterChildrenAlterExternalProcedureGrant(node, ctx);
            }
            /// <summary>
            /// EnterNode and ExitNode are forwarded as two separate calls. Anything the owner opens
            /// in EnterNodeAlterExternalProcedureGrant must be closed by its own ExitNode handler,
            /// because nothing here pairs the two.
            /// </summary>
            protected override void EnterNode(SqlAlterExternalProcedureGrant node, TContext ctx)
            {
                owner.EnterNodeAlterExternalProcedureGrant(node, ctx);
            }
            protected override void ExitNode(SqlAlterExternalProcedureGrant node, TContext ctx)
            {
                owner.ExitNodeAlterExternalProcedureGrant(node, ctx);
            }
        }
        /// <summary>
        /// Binds SqlAlterFunctionGrant nodes to the provider's AlterFunctionGrant handlers. Because
        /// this is a nested type, it can call the provider's members even if they are private, so
        /// those handlers need not be public. Because the class is private, only code inside
        /// SqlDelegateProvider&lt;TContext&gt; can construct it.
        /// </summary>
        private class AlterFunctionGrantDelegate : AstDelegate<SqlAlterFunctionGrant, TContext>
        {
            /// <summary>
            /// The provider this delegate reports to. It is readonly, so it is set once in the
            /// constructor, and every hook on this instance reaches that same provider for the
            /// instance's whole life.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to AstDelegate's constructor, which runs before this body stores
            /// owner. Any hook invoked from inside the base constructor would therefore still see
            /// owner unset.
            /// </summary>
            public AlterFunctionGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards without inspecting the node. ctx is passed by value, so if TContext is a
            /// struct the owner receives a copy, and changes it makes to that parameter do not come
            /// back to this delegate or its caller.
            /// </summary>
            protected override void Visit(SqlAlterFunctionGrant node, TContext ctx)
            {
                owner.VisitAlterFunctionGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlAlterFunctionGrant node, TContext ctx)
            {
                owner.BeforeChildrenAlterFunctionGrant(node, ctx);
            }
            protected override void AfterChildren(SqlAlterFunctionGrant node, TContext ctx)
            {
                owner.AfterChildrenAlterFunctionGrant(node, ctx);
            }
            protected override void EnterNode(SqlAlterFunctionGrant node, TContext ctx)
            {
                owner.EnterNodeAlterFunctionGrant(node, ctx);
            }
            protected override void ExitNode(SqlAlterFunctionGrant node, TContext ctx)
            {
                owner.ExitNodeAlterFunctionGrant(node, ctx);
            }
        }
        /// <summary>
        /// Same forwarding shape as the function variant, but bound to SqlAlterProcedureGrant. The
        /// two node types are separate here, so through this class a procedure grant reaches only
        /// the AlterProcedureGrant handlers and never the AlterFunctionGrant ones.
        /// </summary>
        private class AlterProcedureGrantDelegate : AstDelegate<SqlAlterProcedureGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// The constructor stores owner exactly as passed and does nothing with request except
            /// hand it to the base.
            /// </summary>
            public AlterProcedureGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// All five hooks return void, and nothing here reads a result from the owner. An owner
            /// handler can pass information on only through ctx, the node, or the provider's own
            /// fields.
            /// </summary>
            protected override void Visit(SqlAlterProcedureGrant node, TContext ctx)
            {
                owner.VisitAlterProcedureGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlAlterProcedureGrant node, TContext ctx)
            {
                owner.BeforeChildrenAlterProcedureGrant(node, ctx);
            }
            protected override void AfterChildren(SqlAlterProcedureGrant node, TContext ctx)
            {
                owner.AfterChildrenAlterProcedureGrant(node, ctx);
            }
            protected override void EnterNode(SqlAlterProcedureGrant node, TContext ctx)
            {
                owner.EnterNodeAlterProcedureGrant(node, ctx);
            }
            protected override void ExitNode(SqlAlterProcedureGrant node, TContext ctx)
            {
                owner.ExitNodeAlterProcedureGrant(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlCreateAuthorizationGrant nodes. The hook name and the node kind together pick
        /// the target method; for example, BeforeChildren on this node calls
        /// BeforeChildrenCreateAuthorizationGrant. Renaming any of those provider methods requires
        /// renaming the call here as well, or compilation fails.
        /// </summary>
        private class CreateAuthorizationGrantDelegate : AstDelegate<SqlCreateAuthorizationGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public CreateAuthorizationGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// There is no try/catch, so an exception thrown by VisitCreateAuthorizationGrant
            /// leaves this method at once. It travels unchanged to whatever invoked Visit.
            /// </summary>
            protected override void Visit(SqlCreateAuthorizationGrant node, TContext ctx)
            {
                owner.VisitCreateAuthorizationGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlCreateAuthorizationGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateAuthorizationGrant(node, ctx);
            }
            protected override void AfterChildren(SqlCreateAuthorizationGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateAuthorizationGrant(node, ctx);
            }
            protected override void EnterNode(SqlCreateAuthorizationGrant node, TContext ctx)
            {
                owner.EnterNodeCreateAuthorizationGrant(node, ctx);
            }
            protected override void ExitNode(SqlCreateAuthorizationGrant node, TContext ctx)
            {
                owner.ExitNodeCreateAuthorizationGrant(node, ctx);
            }
        }
        /// <summary>
        /// Forwards SqlCreateExternalProcedureGrant hooks. The nested class reuses the enclosing
        /// TContext, so a provider built as SqlDelegateProvider&lt;StringBuilder&gt; yields
        /// delegates whose ctx is a StringBuilder. The owner's handlers must accept exactly that
        /// type.
        /// </summary>
        private class CreateExternalProcedureGrantDelegate : AstDelegate<SqlCreateExternalProcedureGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public CreateExternalProcedureGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlCreateExternalProcedureGrant node, TContext ctx)
            {
                owner.VisitCreateExternalProcedureGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlCreateExternalProcedureGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateExternalProcedureGrant(node, ctx);
            }
            protected override void AfterChildren(SqlCreateExternalProcedureGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateExternalProcedureGrant(node, ctx);
            }
            protected override void EnterNode(SqlCreateExternalProcedureGrant node, TContext ctx)
            {
                owner.EnterNodeCreateExternalProcedureGrant(node, ctx);
            }
            protected override void ExitNode(SqlCreateExternalProcedureGrant node, TContext ctx)
            {
                owner.ExitNodeCreateExternalProcedureGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlCreateFunctionGrant. Its overrides receive the node already typed as
        /// SqlCreateFunctionGrant, so neither this class nor the owner's handlers need a cast to
        /// reach function-grant members.
        /// </summary>
        private class CreateFunctionGrantDelegate : AstDelegate<SqlCreateFunctionGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public CreateFunctionGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Each override makes exactly one call, so the number of owner calls per node equals
            /// the number of hooks the base fires. If all five fire once for one
            /// SqlCreateFunctionGrant, the owner sees five calls.
            /// </summary>
            protected override void Visit(SqlCreateFunctionGrant node, TContext ctx)
            {
                owner.VisitCreateFunctionGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlCreateFunctionGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateFunctionGrant(node, ctx);
            }
            protected override void AfterChildren(SqlCreateFunctionGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateFunctionGrant(node, ctx);
            }
            protected override void EnterNode(SqlCreateFunctionGrant node, TContext ctx)
            {
                owner.EnterNodeCreateFunctionGrant(node, ctx);
            }
            protected override void ExitNode(SqlCreateFunctionGrant node, TContext ctx)
            {
                owner.ExitNodeCreateFunctionGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlCreateProcedureGrant. It holds nothing but owner, so one instance could
        /// serve many nodes in turn. Per-node state has to be kept in ctx or in the provider, not
        /// here.
        /// </summary>
        private class CreateProcedureGrantDelegate : AstDelegate<SqlCreateProcedureGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public CreateProcedureGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlCreateProcedureGrant node, TContext ctx)
            {
                owner.VisitCreateProcedureGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlCreateProcedureGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateProcedureGrant(node, ctx);
            }
            protected override void AfterChildren(SqlCreateProcedureGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateProcedureGrant(node, ctx);
            }
            protected override void EnterNode(SqlCreateProcedureGrant node, TContext ctx)
            {
                owner.EnterNodeCreateProcedureGrant(node, ctx);
            }
            protected override void ExitNode(SqlCreateProcedureGrant node, TContext ctx)
            {
                owner.ExitNodeCreateProcedureGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlCreateProfileGrant. SqlDelegateProvider is abstract, so owner is always
        /// an instance of some concrete derived provider, and these calls reach that instance's
        /// members.
        /// </summary>
        private class CreateProfileGrantDelegate : AstDelegate<SqlCreateProfileGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public CreateProfileGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit here and BeforeChildren below are independent calls. The owner sees them in
            /// whatever order AstDelegate fires them, because nothing here reorders, merges or
            /// skips them.
            /// </summary>
            protected override void Visit(SqlCreateProfileGrant node, TContext ctx)
            {
                owner.VisitCreateProfileGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlCreateProfileGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateProfileGrant(node, ctx);
            }
            protected override void AfterChildren(SqlCreateProfileGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateProfileGrant(node, ctx);
            }
            protected override void EnterNode(SqlCreateProfileGrant node, TContext ctx)
            {
                owner.EnterNodeCreateProfileGrant(node, ctx);
            }
            protected override void ExitNode(SqlCreateProfileGrant node, TContext ctx)
            {
                owner.ExitNodeCreateProfileGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlCreateRoleGrant. To add handling for a role grant, put the code in the
        /// provider's CreateRoleGrant handlers. Editing this class only changes which provider
        /// method each hook reaches.
        /// </summary>
        private class CreateRoleGrantDelegate : AstDelegate<SqlCreateRoleGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public CreateRoleGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlCreateRoleGrant node, TContext ctx)
            {
                owner.VisitCreateRoleGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlCreateRoleGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateRoleGrant(node, ctx);
            }
            protected override void AfterChildren(SqlCreateRoleGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateRoleGrant(node, ctx);
            }
            protected override void EnterNode(SqlCreateRoleGrant node, TContext ctx)
            {
                owner.EnterNodeCreateRoleGrant(node, ctx);
            }
            protected override void ExitNode(SqlCreateRoleGrant node, TContext ctx)
            {
                owner.ExitNodeCreateRoleGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlCreateTableGrant. Calls are paired with hooks by name alone. A call put
        /// under the wrong hook, such as ExitNodeCreateTableGrant inside EnterNode, would still
        /// compile because both take the same arguments, so each call's prefix must match the
        /// overridden hook.
        /// </summary>
        private class CreateTableGrantDelegate : AstDelegate<SqlCreateTableGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public CreateTableGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlCreateTableGrant node, TContext ctx)
            {
                owner.VisitCreateTableGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlCreateTableGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateTableGrant(node, ctx);
            }
            protected override void AfterChildren(SqlCreateTableGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateTableGrant(node, ctx);
            }
            protected override void EnterNode(SqlCreateTableGrant node, TContext ctx)
            {
                owner.EnterNodeCreateTableGrant(node, ctx);
            }
            protected override void ExitNode(SqlCreateTableGrant node, TContext ctx)
            {
                owner.ExitNodeCreateTableGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlCreateTriggerGrant. Nothing here checks node or ctx for null, so
        /// whatever the base passes, null included, reaches the owner's CreateTriggerGrant handlers
        /// as is.
        /// </summary>
        private class CreateTriggerGrantDelegate : AstDelegate<SqlCreateTriggerGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public CreateTriggerGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlCreateTriggerGrant node, TContext ctx)
            {
                owner.VisitCreateTriggerGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlCreateTriggerGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateTriggerGrant(node, ctx);
            }
            protected override void AfterChildren(SqlCreateTriggerGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateTriggerGrant(node, ctx);
            }
            protected override void EnterNode(SqlCreateTriggerGrant node, TContext ctx)
            {
                owner.EnterNodeCreateTriggerGrant(node, ctx);
            }
            protected override void ExitNode(SqlCreateTriggerGrant node, TContext ctx)
            {
                owner.ExitNodeCreateTriggerGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlCreateUserGrant. ctx flows through untouched. If the traversal passes
        /// the same reference-type context down the tree, a handler for an outer node can leave
        /// data in it for the CreateUserGrant handlers of nodes beneath it.
        /// </summary>
        private class CreateUserGrantDelegate : AstDelegate<SqlCreateUserGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public CreateUserGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlCreateUserGrant node, TContext ctx)
            {
                owner.VisitCreateUserGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlCreateUserGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateUserGrant(node, ctx);
            }
            protected override void AfterChildren(SqlCreateUserGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateUserGrant(node, ctx);
            }
            protected override void EnterNode(SqlCreateUserGrant node, TContext ctx)
            {
                owner.EnterNodeCreateUserGrant(node, ctx);
            }
            protected override void ExitNode(SqlCreateUserGrant node, TContext ctx)
            {
                owner.ExitNodeCreateUserGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlCreateViewGrant. The overrides add no condition, so every hook this
        /// delegate receives for a view grant produces exactly one owner call.
        /// </summary>
        private class CreateViewGrantDelegate : AstDelegate<SqlCreateViewGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public CreateViewGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlCreateViewGrant node, TContext ctx)
            {
                owner.VisitCreateViewGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlCreateViewGrant node, TContext ctx)
            {
                owner.BeforeChildrenCreateViewGrant(node, ctx);
            }
            protected override void AfterChildren(SqlCreateViewGrant node, TContext ctx)
            {
                owner.AfterChildrenCreateViewGrant(node, ctx);
            }
            protected override void EnterNode(SqlCreateViewGrant node, TContext ctx)
            {
                owner.EnterNodeCreateViewGrant(node, ctx);
            }
            protected override void ExitNode(SqlCreateViewGrant node, TContext ctx)
            {
                owner.ExitNodeCreateViewGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlDeleteGrant, which is a separate node type from SqlDropGrant further
        /// down. Each has its own owner methods, so logic written for DropGrant does not run for a
        /// delete grant through these delegates.
        /// </summary>
        private class DeleteGrantDelegate : AstDelegate<SqlDeleteGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DeleteGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDeleteGrant node, TContext ctx)
            {
                owner.VisitDeleteGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlDeleteGrant node, TContext ctx)
            {
                owner.BeforeChildrenDeleteGrant(node, ctx);
            }
            protected override void AfterChildren(SqlDeleteGrant node, TContext ctx)
            {
                owner.AfterChildrenDeleteGrant(node, ctx);
            }
            protected override void EnterNode(SqlDeleteGrant node, TContext ctx)
            {
                owner.EnterNodeDeleteGrant(node, ctx);
            }
            protected override void ExitNode(SqlDeleteGrant node, TContext ctx)
            {
                owner.ExitNodeDeleteGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlDropAuthorizationGrant. It mirrors the CreateAuthorizationGrant delegate
        /// but is bound to a different node type and a different set of owner handlers, so the two
        /// stay independent of each other.
        /// </summary>
        private class DropAuthorizationGrantDelegate : AstDelegate<SqlDropAuthorizationGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DropAuthorizationGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDropAuthorizationGrant node, TContext ctx)
            {
                owner.VisitDropAuthorizationGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlDropAuthorizationGrant node, TContext ctx)
            {
                owner.BeforeChildrenDropAuthorizationGrant(node, ctx);
            }
            protected override void AfterChildren(SqlDropAuthorizationGrant node, TContext ctx)
            {
                owner.AfterChildrenDropAuthorizationGrant(node, ctx);
            }
            protected override void EnterNode(SqlDropAuthorizationGrant node, TContext ctx)
            {
                owner.EnterNodeDropAuthorizationGrant(node, ctx);
            }
            protected override void ExitNode(SqlDropAuthorizationGrant node, TContext ctx)
            {
                owner.ExitNodeDropAuthorizationGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlDropFunctionGrant. Its hooks are protected overrides, so outside code
        /// cannot call them directly on this class. Because the class is private, the provider
        /// alone decides when such delegates are created.
        /// </summary>
        private class DropFunctionGrantDelegate : AstDelegate<SqlDropFunctionGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DropFunctionGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDropFunctionGrant node, TContext ctx)
            {
                owner.VisitDropFunctionGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlDropFunctionGrant node, TContext ctx)
            {
                owner.BeforeChildrenDropFunctionGrant(node, ctx);
            }
            protected override void AfterChildren(SqlDropFunctionGrant node, TContext ctx)
            {
                owner.AfterChildrenDropFunctionGrant(node, ctx);
            }
            protected override void EnterNode(SqlDropFunctionGrant node, TContext ctx)
            {
                owner.EnterNodeDropFunctionGrant(node, ctx);
            }
            protected override void ExitNode(SqlDropFunctionGrant node, TContext ctx)
            {
                owner.ExitNodeDropFunctionGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlDropGrant. The order in which the overrides are declared inside the
        /// class has no effect on when the hooks run; that is up to the caller of the hooks.
        /// </summary>
        private class DropGrantDelegate : AstDelegate<SqlDropGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DropGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDropGrant node, TContext ctx)
            {
                owner.VisitDropGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlDropGrant node, TContext ctx)
            {
                owner.BeforeChildrenDropGrant(node, ctx);
            }
            protected override void AfterChildren(SqlDropGrant node, TContext ctx)
            {
                owner.AfterChildrenDropGrant(node, ctx);
            }
            protected override void EnterNode(SqlDropGrant node, TContext ctx)
            {
                owner.EnterNodeDropGrant(node, ctx);
            }
            protected override void ExitNode(SqlDropGrant node, TContext ctx)
            {
                owner.ExitNodeDropGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlDropProcedureGrant. The owner parameter is typed
        /// SqlDelegateProvider&lt;TContext&gt;, so a delegate made for one context type cannot
        /// report to a provider of another. For example, a delegate nested in
        /// SqlDelegateProvider&lt;int&gt; cannot take a SqlDelegateProvider&lt;string&gt;.
        /// </summary>
        private class DropProcedureGrantDelegate : AstDelegate<SqlDropProcedureGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DropProcedureGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDropProcedureGrant node, TContext ctx)
            {
                owner.VisitDropProcedureGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlDropProcedureGrant node, TContext ctx)
            {
                owner.BeforeChildrenDropProcedureGrant(node, ctx);
            }
            protected override void AfterChildren(SqlDropProcedureGrant node, TContext ctx)
            {
                owner.AfterChildrenDropProcedureGrant(node, ctx);
            }
            protected override void EnterNode(SqlDropProcedureGrant node, TContext ctx)
            {
                owner.EnterNodeDropProcedureGrant(node, ctx);
            }
            protected override void ExitNode(SqlDropProcedureGrant node, TContext ctx)
            {
                owner.ExitNodeDropProcedureGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlDropProfileGrant. Each call passes the node first and ctx second, the
        /// same order as the override's own parameters, so the provider's handlers take the shape
        /// (SqlDropProfileGrant, TContext).
        /// </summary>
        private class DropProfileGrantDelegate : AstDelegate<SqlDropProfileGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DropProfileGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDropProfileGrant node, TContext ctx)
            {
                owner.VisitDropProfileGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlDropProfileGrant node, TContext ctx)
            {
                owner.BeforeChildrenDropProfileGrant(node, ctx);
            }
            protected override void AfterChildren(SqlDropProfileGrant node, TContext ctx)
            {
                owner.AfterChildrenDropProfileGrant(node, ctx);
            }
            protected override void EnterNode(SqlDropProfileGrant node, TContext ctx)
            {
                owner.EnterNodeDropProfileGrant(node, ctx);
            }
            protected override void ExitNode(SqlDropProfileGrant node, TContext ctx)
            {
                owner.ExitNodeDropProfileGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlDropRoleGrant. It holds owner as a field rather than receiving it per
        /// call, so the provider must exist before the delegate and stays reachable for as long as
        /// the delegate does.
        /// </summary>
        private class DropRoleGrantDelegate : AstDelegate<SqlDropRoleGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DropRoleGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDropRoleGrant node, TContext ctx)
            {
                owner.VisitDropRoleGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlDropRoleGrant node, TContext ctx)
            {
                owner.BeforeChildrenDropRoleGrant(node, ctx);
            }
            protected override void AfterChildren(SqlDropRoleGrant node, TContext ctx)
            {
                owner.AfterChildrenDropRoleGrant(node, ctx);
            }
            protected override void EnterNode(SqlDropRoleGrant node, TContext ctx)
            {
                owner.EnterNodeDropRoleGrant(node, ctx);
            }
            protected override void ExitNode(SqlDropRoleGrant node, TContext ctx)
            {
                owner.ExitNodeDropRoleGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlDropTableGrant. The overrides only call out, so stepping through a
        /// table-grant traversal in a debugger lands directly in the provider's DropTableGrant
        /// handlers, where the behaviour for this node lives.
        /// </summary>
        private class DropTableGrantDelegate : AstDelegate<SqlDropTableGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DropTableGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDropTableGrant node, TContext ctx)
            {
                owner.VisitDropTableGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlDropTableGrant node, TContext ctx)
            {
                owner.BeforeChildrenDropTableGrant(node, ctx);
            }
            protected override void AfterChildren(SqlDropTableGrant node, TContext ctx)
            {
                owner.AfterChildrenDropTableGrant(node, ctx);
            }
            protected override void EnterNode(SqlDropTableGrant node, TContext ctx)
            {
                owner.EnterNodeDropTableGrant(node, ctx);
            }
            protected override void ExitNode(SqlDropTableGrant node, TContext ctx)
            {
                owner.ExitNodeDropTableGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlDropTriggerGrant. Which provider method each hook calls is fixed at
        /// compile time by the name written here; it is not looked up at run time from the node's
        /// type.
        /// </summary>
        private class DropTriggerGrantDelegate : AstDelegate<SqlDropTriggerGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DropTriggerGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDropTriggerGrant node, TContext ctx)
            {
                owner.VisitDropTriggerGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlDropTriggerGrant node, TContext ctx)
            {
                owner.BeforeChildrenDropTriggerGrant(node, ctx);
            }
            protected override void AfterChildren(SqlDropTriggerGrant node, TContext ctx)
            {
                owner.AfterChildrenDropTriggerGrant(node, ctx);
            }
            protected override void EnterNode(SqlDropTriggerGrant node, TContext ctx)
            {
                owner.EnterNodeDropTriggerGrant(node, ctx);
            }
            protected override void ExitNode(SqlDropTriggerGrant node, TContext ctx)
            {
                owner.ExitNodeDropTriggerGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlDropUserGrant. The constructor takes owner explicitly, so whichever
        /// provider is passed in is the one all five hooks will call.
        /// </summary>
        private class DropUserGrantDelegate : AstDelegate<SqlDropUserGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DropUserGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDropUserGrant node, TContext ctx)
            {
                owner.VisitDropUserGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlDropUserGrant node, TContext ctx)
            {
                owner.BeforeChildrenDropUserGrant(node, ctx);
            }
            protected override void AfterChildren(SqlDropUserGrant node, TContext ctx)
            {
                owner.AfterChildrenDropUserGrant(node, ctx);
            }
            protected override void EnterNode(SqlDropUserGrant node, TContext ctx)
            {
                owner.EnterNodeDropUserGrant(node, ctx);
            }
            protected override void ExitNode(SqlDropUserGrant node, TContext ctx)
            {
                owner.ExitNodeDropUserGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlDropViewGrant. The Create and Drop view-grant delegates share no
        /// instance or field, so each one forwards only its own node type.
        /// </summary>
        private class DropViewGrantDelegate : AstDelegate<SqlDropViewGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DropViewGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDropViewGrant node, TContext ctx)
            {
                owner.VisitDropViewGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlDropViewGrant node, TContext ctx)
            {
                owner.BeforeChildrenDropViewGrant(node, ctx);
            }
            protected override void AfterChildren(SqlDropViewGrant node, TContext ctx)
            {
                owner.AfterChildrenDropViewGrant(node, ctx);
            }
            protected override void EnterNode(SqlDropViewGrant node, TContext ctx)
            {
                owner.EnterNodeDropViewGrant(node, ctx);
            }
            protected override void ExitNode(SqlDropViewGrant node, TContext ctx)
            {
                owner.ExitNodeDropViewGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlExecuteFunctionGrant, distinct from the general SqlExecuteGrant delegate
        /// that follows. Adding logic to VisitExecuteGrant does not change what this class calls.
        /// </summary>
        private class ExecuteFunctionGrantDelegate : AstDelegate<SqlExecuteFunctionGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public ExecuteFunctionGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlExecuteFunctionGrant node, TContext ctx)
            {
                owner.VisitExecuteFunctionGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlExecuteFunctionGrant node, TContext ctx)
            {
                owner.BeforeChildrenExecuteFunctionGrant(node, ctx);
            }
            protected override void AfterChildren(SqlExecuteFunctionGrant node, TContext ctx)
            {
                owner.AfterChildrenExecuteFunctionGrant(node, ctx);
            }
            protected override void EnterNode(SqlExecuteFunctionGrant node, TContext ctx)
            {
                owner.EnterNodeExecuteFunctionGrant(node, ctx);
            }
            protected override void ExitNode(SqlExecuteFunctionGrant node, TContext ctx)
            {
                owner.ExitNodeExecuteFunctionGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlExecuteGrant. ctx is not passed by ref, so reassigning ctx inside a
        /// handler never replaces the context variable held by whoever fired the hook. Mutating a
        /// reference-type context, however, is seen by everyone holding it.
        /// </summary>
        private class ExecuteGrantDelegate : AstDelegate<SqlExecuteGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public ExecuteGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlExecuteGrant node, TContext ctx)
            {
                owner.VisitExecuteGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlExecuteGrant node, TContext ctx)
            {
                owner.BeforeChildrenExecuteGrant(node, ctx);
            }
            protected override void AfterChildren(SqlExecuteGrant node, TContext ctx)
            {
                owner.AfterChildrenExecuteGrant(node, ctx);
            }
            protected override void EnterNode(SqlExecuteGrant node, TContext ctx)
            {
                owner.EnterNodeExecuteGrant(node, ctx);
            }
            protected override void ExitNode(SqlExecuteGrant node, TContext ctx)
            {
                owner.ExitNodeExecuteGrant(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlExecuteProcedureGrant. Like the function variant, it only forwards, so
        /// any check on a procedure execute grant belongs in the owner's ExecuteProcedureGrant
        /// handlers.
        /// </summary>
        private class ExecuteProcedureGrantDelegate : AstDelegate<SqlExecuteProcedureGrant, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public ExecuteProcedureGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlExecuteProcedureGrant node, TContext ctx)
            {
                owner.VisitExecuteProcedureGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlExecuteProcedureGrant node, TContext ctx)
            {
                owner.BeforeChildrenExecuteProcedureGrant(node, ctx);
            }
            protected override void AfterChildren(SqlExecuteProcedureGrant node, TContext ctx)
            {
                owner.AfterChildrenExecuteProcedureGrant(node, ctx);
            }
            protected override void EnterNode(SqlExecuteProcedureGrant node, TContext ctx)
            {
                owner.EnterNodeExecuteProcedureGrant(node, ctx);
            }
            protected override void ExitNode(SqlExecuteProcedureGrant node, TContext ctx)
            {
                owner.ExitNodeExecuteProcedureGrant(node, ctx);
            }
        }
        private partial class GrantedNamesDelegate : AstDelegate<SqlGrantedNames, TContext>
        {
            /// <summary>
            /// Reference to the provider that receives this delegate's SqlGrantedNames hooks. It is
            /// readonly and fixed when the delegate is built.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;
            public GrantedNamesDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards a SqlGrantedNames node to VisitGrantedNames without filtering. Whatever
            /// names the node holds, none or repeated ones included, reach the owner unchanged.
            /// </summary>
            protected override void Visit(SqlGrantedNames node, TContext ctx)
            {
                owner.VisitGrantedNames(node, ctx);
            }
            /// <summary>
            /// BeforeChildrenGrantedNames receives the same ctx given to this hook. Anything the
            /// owner sets up there in a reference-type context is available to code that reads that
            /// context after this call returns.
            /// </summary>
            protected override void BeforeChildren(SqlGrantedNames node, TContext ctx)
            {
                owner.BeforeChildrenGrantedNames(node, ctx);
            }
        }
    }
}
