/*
 * Routes tree-walk callbacks for a group of PostgreSQL AST node types to the enclosing provider.
 * Each nested class derives from AstDelegate for one node type and overrides five hooks: Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode. Each hook passes the node and context
 * unchanged to the owner method whose name joins the hook name and the node name. The only state
 * an adapter keeps is the provider reference set in its constructor, so per-walk data travels in
 * the context. When the hooks run is decided by the AstDelegate base and the VisitorRequest it
 * receives, not here; five adapters cast the node to an Sql type first.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Provides default traversal delegates for a Miberia.Pg.Sql Program Tree.<br/>
    /// </summary>
    /// <namespace>Miberia.Pg.Sql.Ast</namespace>
    public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {

        #region RaiseStat Delegate

        /// <summary>
        /// AstDelegate for RaiseStat.
        /// </summary>
        private partial class RaiseStatDelegate : AstDelegate<PgRaiseStat, TContext>
        {
            /// <summary>
            /// Takes the provider whose hooks this adapter calls and the VisitorRequest, which only
            /// the AstDelegate base constructor consumes.
            /// </summary>
            public RaiseStatDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // Saves the provider so each override below can forward to it; nothing here checks
                // it for null, so a null owner shows up as a NullReferenceException when the first
                // hook runs.
                this.owner = owner;
            }

            /// <summary>
            /// Forwards a visited raise statement to the provider's VisitRaiseStat with the same
            /// node and context, so all behavior for this node lives on the provider.
            /// </summary>
            protected override void Visit(PgRaiseStat node, TContext ctx)
            {
                owner.VisitRaiseStat(node, ctx);
            }

            /// <summary>
            /// Like every override in this adapter, this adds no logic: it calls the provider's
            /// matching RaiseStat hook once and returns.
            /// </summary>
            protected override void BeforeChildren(PgRaiseStat node, TContext ctx)
            {
                owner.BeforeChildrenRaiseStat(node, ctx);
            }

            protected override void AfterChildren(PgRaiseStat node, TContext ctx)
            {
                owner.AfterChildrenRaiseStat(node, ctx);
            }

            protected override void EnterNode(PgRaiseStat node, TContext ctx)
            {
                owner.EnterNodeRaiseStat(node, ctx);
            }

            protected override void ExitNode(PgRaiseStat node, TContext ctx)
            {
                owner.ExitNodeRaiseStat(node, ctx);
            }
        }

        #endregion RaiseStat Delegate

        #region ReturnExecuteCommand Delegate

        /// <summary>
        /// AstDelegate for ReturnExecuteCommand.
        /// </summary>
        private class ReturnExecuteCommandDelegate : AstDelegate<PgReturnExecuteCommand, TContext>
        {
            /// <summary>
            /// Provider whose ReturnExecuteCommand hooks receive every callback; readonly, so it
            /// stays the one set by the constructor for the adapter's lifetime.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Pairs this adapter with one provider instance; the request object is handed to
            /// AstDelegate and not kept here.
            /// </summary>
            public ReturnExecuteCommandDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // Without this assignment each forwarding call below would dereference a null
                // owner and throw.
                this.owner = owner;
            }

            /// <summary>
            /// Passes the node with its static type PgReturnExecuteCommand, so the call binds to
            /// the provider's ReturnExecuteCommand-specific method rather than a base-type one.
            /// </summary>
            protected override void Visit(PgReturnExecuteCommand node, TContext ctx)
            {
                owner.VisitReturnExecuteCommand(node, ctx);
            }

            protected override void BeforeChildren(PgReturnExecuteCommand node, TContext ctx)
            {
                owner.BeforeChildrenReturnExecuteCommand(node, ctx);
            }

            protected override void AfterChildren(PgReturnExecuteCommand node, TContext ctx)
            {
                owner.AfterChildrenReturnExecuteCommand(node, ctx);
            }

            /// <summary>
            /// Enter and exit forward just as the child hooks do; this adapter imposes no pairing
            /// between them, the base decides whether and when each runs.
            /// </summary>
            protected override void EnterNode(PgReturnExecuteCommand node, TContext ctx)
            {
                owner.EnterNodeReturnExecuteCommand(node, ctx);
            }

            protected override void ExitNode(PgReturnExecuteCommand node, TContext ctx)
            {
                owner.ExitNodeReturnExecuteCommand(node, ctx);
            }
        }

        #endregion ReturnExecuteCommand Delegate

        #region ReturnNextExpression Delegate

        /// <summary>
        /// AstDelegate for ReturnNextExpression.
        /// </summary>
        private class ReturnNextExpressionDelegate : AstDelegate<PgReturnNextExpression, TContext>
        {
            /// <summary>
            /// The adapter's only field; it keeps no state of its own, so anything a hook needs to
            /// remember between calls must go in ctx or on the provider.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Binds the adapter for PgReturnNextExpression nodes to its provider; the request goes
            /// to the base unchanged.
            /// </summary>
            public ReturnNextExpressionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // Stores the provider reference used by all five overrides; it is not checked for
                // null here.
                this.owner = owner;
            }

            /// <summary>
            /// Hands the node and context unchanged to VisitReturnNextExpression; what the owner
            /// does with them is the full behavior for this hook.
            /// </summary>
            protected override void Visit(PgReturnNextExpression node, TContext ctx)
            {
                owner.VisitReturnNextExpression(node, ctx);
            }

            protected override void BeforeChildren(PgReturnNextExpression node, TContext ctx)
            {
                owner.BeforeChildrenReturnNextExpression(node, ctx);
            }

            protected override void AfterChildren(PgReturnNextExpression node, TContext ctx)
            {
                owner.AfterChildrenReturnNextExpression(node, ctx);
            }

            protected override void EnterNode(PgReturnNextExpression node, TContext ctx)
            {
                owner.EnterNodeReturnNextExpression(node, ctx);
            }

            protected override void ExitNode(PgReturnNextExpression node, TContext ctx)
            {
                owner.ExitNodeReturnNextExpression(node, ctx);
            }
        }

        #endregion ReturnNextExpression Delegate

        #region ReturnQuery Delegate

        /// <summary>
        /// AstDelegate for ReturnQuery.
        /// </summary>
        private class ReturnQueryDelegate : AstDelegate<PgReturnQuery, TContext>
        {
            /// <summary>
            /// Provider that receives the PgReturnQuery callbacks; read-only after construction.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Creates the forwarding adapter for PgReturnQuery; the request is consumed by the
            /// AstDelegate base constructor.
            /// </summary>
            public ReturnQueryDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // Keeps the provider so the hooks can reach its ReturnQuery methods.
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the visit of a PgReturnQuery node to VisitReturnQuery without inspecting or
            /// changing the node.
            /// </summary>
            protected override void Visit(PgReturnQuery node, TContext ctx)
            {
                owner.VisitReturnQuery(node, ctx);
            }

            protected override void BeforeChildren(PgReturnQuery node, TContext ctx)
            {
                owner.BeforeChildrenReturnQuery(node, ctx);
            }

            /// <summary>
            /// The after-children hook forwards as the before-children hook does; the base class,
            /// not this adapter, places it relative to the child walk.
            /// </summary>
            protected override void AfterChildren(PgReturnQuery node, TContext ctx)
            {
                owner.AfterChildrenReturnQuery(node, ctx);
            }

            protected override void EnterNode(PgReturnQuery node, TContext ctx)
            {
                owner.EnterNodeReturnQuery(node, ctx);
            }

            protected override void ExitNode(PgReturnQuery node, TContext ctx)
            {
                owner.ExitNodeReturnQuery(node, ctx);
            }
        }

        #endregion ReturnQuery Delegate

        #region AdminRoleOption Delegate

        /// <summary>
        /// AstDelegate for AdminRoleOption.
        /// </summary>
        private class AdminRoleOptionDelegate : AstDelegate<PgAdminRoleOption, TContext>
        {
            /// <summary>
            /// Owner whose AdminRoleOption methods do the real work; the adapter itself keeps
            /// nothing else.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Links this adapter for PgAdminRoleOption nodes to its provider; the request is
            /// passed straight to the base.
            /// </summary>
            public AdminRoleOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // All five overrides read this field, so it must be set before the base invokes
                // any hook.
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitAdminRoleOption with the node typed as PgAdminRoleOption, selecting
            /// the role-option-specific hook on the owner.
            /// </summary>
            protected override void Visit(PgAdminRoleOption node, TContext ctx)
            {
                owner.VisitAdminRoleOption(node, ctx);
            }

            protected override void BeforeChildren(PgAdminRoleOption node, TContext ctx)
            {
                owner.BeforeChildrenAdminRoleOption(node, ctx);
            }

            protected override void AfterChildren(PgAdminRoleOption node, TContext ctx)
            {
                owner.AfterChildrenAdminRoleOption(node, ctx);
            }

            protected override void EnterNode(PgAdminRoleOption node, TContext ctx)
            {
                owner.EnterNodeAdminRoleOption(node, ctx);
            }

            protected override void ExitNode(PgAdminRoleOption node, TContext ctx)
            {
                owner.ExitNodeAdminRoleOption(node, ctx);
            }
        }

        #endregion AdminRoleOption Delegate

        #region ConnectionLimitOption Delegate

        /// <summary>
        /// AstDelegate for ConnectionLimitOption.
        /// </summary>
        private class ConnectionLimitOptionDelegate : AstDelegate<PgConnectionLimitOption, TContext>
        {
            /// <summary>
            /// Provider reference for the PgConnectionLimitOption hooks; readonly, set once.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Same shape as the other adapters: the provider is stored, the request goes to
            /// AstDelegate.
            /// </summary>
            public ConnectionLimitOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // Stores the provider; a null value is accepted here and would fail on the first
                // forwarded call.
                this.owner = owner;
            }

            /// <summary>
            /// Passes the connection-limit node and context to VisitConnectionLimitOption
            /// unchanged; the adapter reads no property of the node.
            /// </summary>
            protected override void Visit(PgConnectionLimitOption node, TContext ctx)
            {
                owner.VisitConnectionLimitOption(node, ctx);
            }

            protected override void BeforeChildren(PgConnectionLimitOption node, TContext ctx)
            {
                owner.BeforeChildrenConnectionLimitOption(node, ctx);
            }

            protected override void AfterChildren(PgConnectionLimitOption node, TContext ctx)
            {
                owner.AfterChildrenConnectionLimitOption(node, ctx);
            }

            protected override void EnterNode(PgConnectionLimitOption node, TContext ctx)
            {
                owner.EnterNodeConnectionLimitOption(node, ctx);
            }

            protected override void ExitNode(PgConnectionLimitOption node, TContext ctx)
            {
                owner.ExitNodeConnectionLimitOption(node, ctx);
            }
        }

        #endregion ConnectionLimitOption Delegate

        #region InGroupRoleOption Delegate

        /// <summary>
        /// AstDelegate for InGroupRoleOption.
        /// </summary>
        private class InGroupRoleOptionDelegate : AstDelegate<PgInGroupRoleOption, TContext>
        {
            /// <summary>
            /// Provider receiving the PgInGroupRoleOption callbacks.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Creates the adapter for PgInGroupRoleOption nodes; the request only configures the
            /// base.
            /// </summary>
            public InGroupRoleOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // Saves the owner used by the five forwarding overrides below.
                this.owner = owner;
            }

            /// <summary>
            /// Visit is forwarded as-is to VisitInGroupRoleOption; any filtering or output belongs
            /// to the owner.
            /// </summary>
            protected override void Visit(PgInGroupRoleOption node, TContext ctx)
            {
                owner.VisitInGroupRoleOption(node, ctx);
            }

            protected override void BeforeChildren(PgInGroupRoleOption node, TContext ctx)
            {
                owner.BeforeChildrenInGroupRoleOption(node, ctx);
            }

            protected override void AfterChildren(PgInGroupRoleOption node, TContext ctx)
            {
                owner.AfterChildrenInGroupRoleOption(node, ctx);
            }

            protected override void EnterNode(PgInGroupRoleOption node, TContext ctx)
            {
                owner.EnterNodeInGroupRoleOption(node, ctx);
            }

            protected override void ExitNode(PgInGroupRoleOption node, TContext ctx)
            {
                owner.ExitNodeInGroupRoleOption(node, ctx);
            }
        }

        #endregion InGroupRoleOption Delegate

        #region InRoleRoleOption Delegate

        /// <summary>
        /// AstDelegate for InRoleRoleOption.
        /// </summary>
        private class InRoleRoleOptionDelegate : AstDelegate<PgInRoleRoleOption, TContext>
        {
            /// <summary>
            /// Provider for the PgInRoleRoleOption hooks; kept for the adapter's lifetime.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Ties this adapter to one provider; separate providers need separate adapter
            /// instances because the owner field cannot be reassigned.
            /// </summary>
            public InRoleRoleOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // Records the owner; the request has already been consumed by the base constructor
                // at this point.
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the visit of a PgInRoleRoleOption node to VisitInRoleRoleOption with the
            /// same context object.
            /// </summary>
            protected override void Visit(PgInRoleRoleOption node, TContext ctx)
            {
                owner.VisitInRoleRoleOption(node, ctx);
            }

            protected override void BeforeChildren(PgInRoleRoleOption node, TContext ctx)
            {
                owner.BeforeChildrenInRoleRoleOption(node, ctx);
            }

            protected override void AfterChildren(PgInRoleRoleOption node, TContext ctx)
            {
                owner.AfterChildrenInRoleRoleOption(node, ctx);
            }

            protected override void EnterNode(PgInRoleRoleOption node, TContext ctx)
            {
                owner.EnterNodeInRoleRoleOption(node, ctx);
            }

            protected override void ExitNode(PgInRoleRoleOption node, TContext ctx)
            {
                owner.ExitNodeInRoleRoleOption(node, ctx);
            }
        }

        #endregion InRoleRoleOption Delegate

        #region KeywordRoleOption Delegate

        /// <summary>
        /// AstDelegate for KeywordRoleOption.
        /// </summary>
        private class KeywordRoleOptionDelegate : AstDelegate<PgKeywordRoleOption, TContext>
        {
            /// <summary>
            /// Owner whose KeywordRoleOption methods handle this node type.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Builds the PgKeywordRoleOption adapter; the request flows to AstDelegate and is not
            /// stored here.
            /// </summary>
            public KeywordRoleOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // Keeps the provider so the hooks can call back into it.
                this.owner = owner;
            }

            /// <summary>
            /// Visit is relayed to VisitKeywordRoleOption with the node and context exactly as
            /// received.
            /// </summary>
            protected override void Visit(PgKeywordRoleOption node, TContext ctx)
            {
                owner.VisitKeywordRoleOption(node, ctx);
            }

            protected override void BeforeChildren(PgKeywordRoleOption node, TContext ctx)
            {
                owner.BeforeChildrenKeywordRoleOption(node, ctx);
            }

            protected override void AfterChildren(PgKeywordRoleOption node, TContext ctx)
            {
                owner.AfterChildrenKeywordRoleOption(node, ctx);
            }

            protected override void EnterNode(PgKeywordRoleOption node, TContext ctx)
            {
                owner.EnterNodeKeywordRoleOption(node, ctx);
            }

            protected override void ExitNode(PgKeywordRoleOption node, TContext ctx)
            {
                owner.ExitNodeKeywordRoleOption(node, ctx);
            }
        }

        #endregion KeywordRoleOption Delegate

        #region PasswordRoleOption Delegate

        /// <summary>
        /// AstDelegate for PasswordRoleOption.
        /// </summary>
        private class PasswordRoleOptionDelegate : AstDelegate<PgPasswordRoleOption, TContext>
        {
            /// <summary>
            /// Provider that receives callbacks for PgPasswordRoleOption nodes.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Connects the adapter for PgPasswordRoleOption to its provider; the request is handed
            /// to the base.
            /// </summary>
            public PasswordRoleOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // Stores the owner; the node's contents are never read by this adapter, only
                // passed along.
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitPasswordRoleOption, leaving any handling of the node's data to the
            /// owner.
            /// </summary>
            protected override void Visit(PgPasswordRoleOption node, TContext ctx)
            {
                owner.VisitPasswordRoleOption(node, ctx);
            }

            protected override void BeforeChildren(PgPasswordRoleOption node, TContext ctx)
            {
                owner.BeforeChildrenPasswordRoleOption(node, ctx);
            }

            protected override void AfterChildren(PgPasswordRoleOption node, TContext ctx)
            {
                owner.AfterChildrenPasswordRoleOption(node, ctx);
            }

            protected override void EnterNode(PgPasswordRoleOption node, TContext ctx)
            {
                owner.EnterNodePasswordRoleOption(node, ctx);
            }

            protected override void ExitNode(PgPasswordRoleOption node, TContext ctx)
            {
                owner.ExitNodePasswordRoleOption(node, ctx);
            }
        }

        #endregion PasswordRoleOption Delegate

        #region SysidRoleOption Delegate

        /// <summary>
        /// AstDelegate for SysidRoleOption.
        /// </summary>
        private class SysidRoleOptionDelegate : AstDelegate<PgSysidRoleOption, TContext>
        {
            /// <summary>
            /// Provider reference for the PgSysidRoleOption hooks; readonly.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Creates the PgSysidRoleOption adapter; only the base constructor sees the request.
            /// </summary>
            public SysidRoleOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // Saves the owner for use by each override.
                this.owner = owner;
            }

            /// <summary>
            /// Sends the visited PgSysidRoleOption node and context to VisitSysidRoleOption
            /// unchanged.
            /// </summary>
            protected override void Visit(PgSysidRoleOption node, TContext ctx)
            {
                owner.VisitSysidRoleOption(node, ctx);
            }

            protected override void BeforeChildren(PgSysidRoleOption node, TContext ctx)
            {
                owner.BeforeChildrenSysidRoleOption(node, ctx);
            }

            protected override void AfterChildren(PgSysidRoleOption node, TContext ctx)
            {
                owner.AfterChildrenSysidRoleOption(node, ctx);
            }

            protected override void EnterNode(PgSysidRoleOption node, TContext ctx)
            {
                owner.EnterNodeSysidRoleOption(node, ctx);
            }

            protected override void ExitNode(PgSysidRoleOption node, TContext ctx)
            {
                owner.ExitNodeSysidRoleOption(node, ctx);
            }
        }

        #endregion SysidRoleOption Delegate

        #region UserNameRoleOption Delegate

        /// <summary>
        /// AstDelegate for UserNameRoleOption.
        /// </summary>
        private class UserNameRoleOptionDelegate : AstDelegate<PgUserNameRoleOption, TContext>
        {
            /// <summary>
            /// Owner providing the UserNameRoleOption hooks for this node type.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Binds the PgUserNameRoleOption adapter to one provider; the request configures
            /// AstDelegate.
            /// </summary>
            public UserNameRoleOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // Stores the provider; no validation takes place here.
                this.owner = owner;
            }

            /// <summary>
            /// Relays the visit to VisitUserNameRoleOption with the node still typed as
            /// PgUserNameRoleOption.
            /// </summary>
            protected override void Visit(PgUserNameRoleOption node, TContext ctx)
            {
                owner.VisitUserNameRoleOption(node, ctx);
            }

            protected override void BeforeChildren(PgUserNameRoleOption node, TContext ctx)
            {
                owner.BeforeChildrenUserNameRoleOption(node, ctx);
            }

            protected override void AfterChildren(PgUserNameRoleOption node, TContext ctx)
            {
                owner.AfterChildrenUserNameRoleOption(node, ctx);
            }

            protected override void EnterNode(PgUserNameRoleOption node, TContext ctx)
            {
                owner.EnterNodeUserNameRoleOption(node, ctx);
            }

            protected override void ExitNode(PgUserNameRoleOption node, TContext ctx)
            {
                owner.ExitNodeUserNameRoleOption(node, ctx);
            }
        }

        #endregion UserNameRoleOption Delegate

        #region ValidUntilRoleOption Delegate

        /// <summary>
        /// AstDelegate for ValidUntilRoleOption.
        /// </summary>
        private class ValidUntilRoleOptionDelegate : AstDelegate<PgValidUntilRoleOption, TContext>
        {
            /// <summary>
            /// Provider receiving the PgValidUntilRoleOption callbacks.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Creates the adapter for PgValidUntilRoleOption; the request is passed to the base
            /// unchanged.
            /// </summary>
            public ValidUntilRoleOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // Keeps the owner reference used by all five hooks.
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitValidUntilRoleOption; the adapter neither reads nor alters the
            /// node.
            /// </summary>
            protected override void Visit(PgValidUntilRoleOption node, TContext ctx)
            {
                owner.VisitValidUntilRoleOption(node, ctx);
            }

            protected override void BeforeChildren(PgValidUntilRoleOption node, TContext ctx)
            {
                owner.BeforeChildrenValidUntilRoleOption(node, ctx);
            }

            protected override void AfterChildren(PgValidUntilRoleOption node, TContext ctx)
            {
                owner.AfterChildrenValidUntilRoleOption(node, ctx);
            }

            protected override void EnterNode(PgValidUntilRoleOption node, TContext ctx)
            {
                owner.EnterNodeValidUntilRoleOption(node, ctx);
            }

            protected override void ExitNode(PgValidUntilRoleOption node, TContext ctx)
            {
                owner.ExitNodeValidUntilRoleOption(node, ctx);
            }
        }

        #endregion ValidUntilRoleOption Delegate

        #region WithRoleOption Delegate

        /// <summary>
        /// AstDelegate for WithRoleOption.
        /// </summary>
        private class WithRoleOptionDelegate : AstDelegate<PgWithRoleOption, TContext>
        {
            /// <summary>
            /// Provider whose WithRoleOption methods this adapter calls.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Links the PgWithRoleOption adapter to its provider; the request goes straight to
            /// AstDelegate.
            /// </summary>
            public WithRoleOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // Records the owner; every hook below depends on it being non-null.
                this.owner = owner;
            }

            /// <summary>
            /// Passes the visited PgWithRoleOption node and context to VisitWithRoleOption.
            /// </summary>
            protected override void Visit(PgWithRoleOption node, TContext ctx)
            {
                owner.VisitWithRoleOption(node, ctx);
            }

            protected override void BeforeChildren(PgWithRoleOption node, TContext ctx)
            {
                owner.BeforeChildrenWithRoleOption(node, ctx);
            }

            protected override void AfterChildren(PgWithRoleOption node, TContext ctx)
            {
                owner.AfterChildrenWithRoleOption(node, ctx);
            }

            protected override void EnterNode(PgWithRoleOption node, TContext ctx)
            {
                owner.EnterNodeWithRoleOption(node, ctx);
            }

            protected override void ExitNode(PgWithRoleOption node, TContext ctx)
            {
                owner.ExitNodeWithRoleOption(node, ctx);
            }
        }

        #endregion WithRoleOption Delegate

        #region AsColumnDefinition Delegate

        /// <summary>
        /// AstDelegate for AsColumnDefinition.
        /// </summary>
        private class AsColumnDefinitionDelegate : AstDelegate<PgAsColumnDefinition, TContext>
        {
            /// <summary>
            /// Owner reference for the PgAsColumnDefinition hooks; readonly after construction.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Builds the adapter for PgAsColumnDefinition nodes; the request is consumed by the
            /// base.
            /// </summary>
            public AsColumnDefinitionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // Stores the provider the hooks forward to.
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the visit to VisitAsColumnDefinition with the node and context as received.
            /// </summary>
            protected override void Visit(PgAsColumnDefinition node, TContext ctx)
            {
                owner.VisitAsColumnDefinition(node, ctx);
            }

            protected override void BeforeChildren(PgAsColumnDefinition node, TContext ctx)
            {
                owner.BeforeChildrenAsColumnDefinition(node, ctx);
            }

            protected override void AfterChildren(PgAsColumnDefinition node, TContext ctx)
            {
                owner.AfterChildrenAsColumnDefinition(node, ctx);
            }

            protected override void EnterNode(PgAsColumnDefinition node, TContext ctx)
            {
                owner.EnterNodeAsColumnDefinition(node, ctx);
            }

            protected override void ExitNode(PgAsColumnDefinition node, TContext ctx)
            {
                owner.ExitNodeAsColumnDefinition(node, ctx);
            }
        }

        #endregion AsColumnDefinition Delegate

        #region IntoClause Delegate

        /// <summary>
        /// AstDelegate for IntoClause.
        /// </summary>
        private class IntoClauseDelegate : AstDelegate<PgIntoClause, TContext>
        {
            /// <summary>
            /// Provider receiving callbacks for PgIntoClause nodes.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Creates the PgIntoClause adapter; only AstDelegate uses the request.
            /// </summary>
            public IntoClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // Saves the owner; the adapter's behavior is fully defined by the owner's
                // IntoClause methods.
                this.owner = owner;
            }

            /// <summary>
            /// Relays the visit to VisitIntoClause without any checks on the node.
            /// </summary>
            protected override void Visit(PgIntoClause node, TContext ctx)
            {
                owner.VisitIntoClause(node, ctx);
            }

            protected override void BeforeChildren(PgIntoClause node, TContext ctx)
            {
                owner.BeforeChildrenIntoClause(node, ctx);
            }

            protected override void AfterChildren(PgIntoClause node, TContext ctx)
            {
                owner.AfterChildrenIntoClause(node, ctx);
            }

            protected override void EnterNode(PgIntoClause node, TContext ctx)
            {
                owner.EnterNodeIntoClause(node, ctx);
            }

            protected override void ExitNode(PgIntoClause node, TContext ctx)
            {
                owner.ExitNodeIntoClause(node, ctx);
            }
        }

        #endregion IntoClause Delegate

        #region NestedQuery Delegate

        /// <summary>
        /// AstDelegate for NestedQuery.
        /// </summary>
        private class NestedQueryDelegate : AstDelegate<PgNestedQuery, TContext>
        {
            /// <summary>
            /// Provider whose NestedQuery hooks accept the Sql-level node type, which is why every
            /// call below casts.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Builds the adapter for PgNestedQuery nodes; the request is passed to the AstDelegate
            /// base.
            /// </summary>
            public NestedQueryDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // Stores the owner used by the casting hooks below.
                this.owner = owner;
            }

            /// <summary>
            /// Forwarding here differs from most adapters in this class: the node is cast before
            /// the call.
            /// </summary>
            protected override void Visit(PgNestedQuery node, TContext ctx)
            {
                // The cast to SqlNestedQuery makes the call bind at compile time to the owner
                // overload taking SqlNestedQuery, so Pg nested queries go through the same
                // NestedQuery hook as the Sql-level node.
                owner.VisitNestedQuery((SqlNestedQuery)node, ctx);
            }

            protected override void BeforeChildren(PgNestedQuery node, TContext ctx)
            {
                // Same cast as in Visit, keeping all five hooks bound to the SqlNestedQuery
                // overloads; changing one alone would send a single hook to a different overload
                // than the others.
                owner.BeforeChildrenNestedQuery((SqlNestedQuery)node, ctx);
            }

            protected override void AfterChildren(PgNestedQuery node, TContext ctx)
            {
                owner.AfterChildrenNestedQuery((SqlNestedQuery)node, ctx);
            }

            protected override void EnterNode(PgNestedQuery node, TContext ctx)
            {
                // EnterNode and ExitNode also forward the cast node, so any code the owner runs
                // for SqlNestedQuery applies here at every hook.
                owner.EnterNodeNestedQuery((SqlNestedQuery)node, ctx);
            }

            protected override void ExitNode(PgNestedQuery node, TContext ctx)
            {
                owner.ExitNodeNestedQuery((SqlNestedQuery)node, ctx);
            }
        }

        #endregion NestedQuery Delegate

        #region OnExpression Delegate

        /// <summary>
        /// AstDelegate for OnExpression.
        /// </summary>
        private class OnExpressionDelegate : AstDelegate<PgOnExpression, TContext>
        {
            /// <summary>
            /// Provider receiving the PgOnExpression callbacks; unlike the nested-query adapter, no
            /// cast is applied here.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Creates the PgOnExpression adapter; the request only configures the base.
            /// </summary>
            public OnExpressionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // Keeps the owner reference for the hooks.
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitOnExpression with the node still typed as PgOnExpression.
            /// </summary>
            protected override void Visit(PgOnExpression node, TContext ctx)
            {
                owner.VisitOnExpression(node, ctx);
            }

            protected override void BeforeChildren(PgOnExpression node, TContext ctx)
            {
                owner.BeforeChildrenOnExpression(node, ctx);
            }

            protected override void AfterChildren(PgOnExpression node, TContext ctx)
            {
                owner.AfterChildrenOnExpression(node, ctx);
            }

            protected override void EnterNode(PgOnExpression node, TContext ctx)
            {
                owner.EnterNodeOnExpression(node, ctx);
            }

            protected override void ExitNode(PgOnExpression node, TContext ctx)
            {
                owner.ExitNodeOnExpression(node, ctx);
            }
        }

        #endregion OnExpression Delegate

        #region SelectExpr Delegate

        /// <summary>
        /// AstDelegate for SelectExpr.
        /// </summary>
        private class SelectExprDelegate : AstDelegate<PgSelectExpr, TContext>
        {
            /// <summary>
            /// Provider whose SelectExpr hooks take the Sql-level node, so each call in this
            /// adapter casts.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Builds the adapter for PgSelectExpr nodes; the request goes to AstDelegate.
            /// </summary>
            public SelectExprDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // Stores the owner the casting hooks call into.
                this.owner = owner;
            }

            protected override void Visit(PgSelectExpr node, TContext ctx)
            {
                // Casting to SqlSelectExpr fixes the call to the owner overload for SqlSelectExpr,
                // so select expressions share that handling rather than a Pg-typed hook.
                owner.VisitSelectExpr((SqlSelectExpr)node, ctx);
            }

            protected override void BeforeChildren(PgSelectExpr node, TContext ctx)
            {
                // Each hook applies the identical cast, keeping all five calls on the
                // SqlSelectExpr overload set.
                owner.BeforeChildrenSelectExpr((SqlSelectExpr)node, ctx);
            }

            protected override void AfterChildren(PgSelectExpr node, TContext ctx)
            {
                owner.AfterChildrenSelectExpr((SqlSelectExpr)node, ctx);
            }

            protected override void EnterNode(PgSelectExpr node, TContext ctx)
            {
                owner.EnterNodeSelectExpr((SqlSelectExpr)node, ctx);
            }

            protected override void ExitNode(PgSelectExpr node, TContext ctx)
            {
                owner.ExitNodeSelectExpr((SqlSelectExpr)node, ctx);
            }
        }

        #endregion SelectExpr Delegate

        #region SetQuantifierDistinct Delegate

        /// <summary>
        /// AstDelegate for SetQuantifierDistinct.
        /// </summary>
        private class SetQuantifierDistinctDelegate : AstDelegate<PgSetQuantifierDistinct, TContext>
        {
            /// <summary>
            /// Provider for the SetQuantifierDistinct hooks, reached through the Sql-level node
            /// type.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Creates the PgSetQuantifierDistinct adapter; only the base uses the request.
            /// </summary>
            public SetQuantifierDistinctDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // Saves the owner for the casting hooks below.
                this.owner = owner;
            }

            protected override void Visit(PgSetQuantifierDistinct node, TContext ctx)
            {
                // The cast to SqlSetQuantifierDistinct binds the call to the owner overload for
                // SqlSetQuantifierDistinct, so the DISTINCT quantifier node is processed by the
                // Sql-level hook.
                owner.VisitSetQuantifierDistinct((SqlSetQuantifierDistinct)node, ctx);
            }

            protected override void BeforeChildren(PgSetQuantifierDistinct node, TContext ctx)
            {
                // Like the other four hooks here, this casts first so all five stay on the same
                // overload set.
                owner.BeforeChildrenSetQuantifierDistinct((SqlSetQuantifierDistinct)node, ctx);
            }

            protected override void AfterChildren(PgSetQuantifierDistinct node, TContext ctx)
            {
                owner.AfterChildrenSetQuantifierDistinct((SqlSetQuantifierDistinct)node, ctx);
            }

            protected override void EnterNode(PgSetQuantifierDistinct node, TContext ctx)
            {
                owner.EnterNodeSetQuantifierDistinct((SqlSetQuantifierDistinct)node, ctx);
            }

            protected override void ExitNode(PgSetQuantifierDistinct node, TContext ctx)
            {
                owner.ExitNodeSetQuantifierDistinct((SqlSetQuantifierDistinct)node, ctx);
            }
        }

        #endregion SetQuantifierDistinct Delegate

        #region NameWithAsterisk Delegate

        /// <summary>
        /// AstDelegate for NameWithAsterisk.
        /// </summary>
        private class NameWithAsteriskDelegate : AstDelegate<PgNameWithAsterisk, TContext>
        {
            /// <summary>
            /// Provider receiving callbacks for PgNameWithAsterisk nodes, which are forwarded
            /// without a cast.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Builds the PgNameWithAsterisk adapter; the request is consumed by AstDelegate.
            /// </summary>
            public NameWithAsteriskDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // Keeps the owner reference each hook uses.
                this.owner = owner;
            }

            /// <summary>
            /// Relays the visit to VisitNameWithAsterisk with the node typed as PgNameWithAsterisk.
            /// </summary>
            protected override void Visit(PgNameWithAsterisk node, TContext ctx)
            {
                owner.VisitNameWithAsterisk(node, ctx);
            }

            protected override void BeforeChildren(PgNameWithAsterisk node, TContext ctx)
            {
                owner.BeforeChildrenNameWithAsterisk(node, ctx);
            }

            protected override void AfterChildren(PgNameWithAsterisk node, TContext ctx)
            {
                owner.AfterChildrenNameWithAsterisk(node, ctx);
            }

            protected override void EnterNode(PgNameWithAsterisk node, TContext ctx)
            {
                owner.EnterNodeNameWithAsterisk(node, ctx);
            }

            protected override void ExitNode(PgNameWithAsterisk node, TContext ctx)
            {
                owner.ExitNodeNameWithAsterisk(node, ctx);
            }
        }

        #endregion NameWithAsterisk Delegate

        #region RevokeOperationOption Delegate

        /// <summary>
        /// AstDelegate for RevokeOperationOption.
        /// </summary>
        private class RevokeOperationOptionDelegate : AstDelegate<PgRevokeOperationOption, TContext>
        {
            /// <summary>
            /// Provider whose RevokeOperationOption hooks take the Sql-level node, hence the casts
            /// below.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Creates the PgRevokeOperationOption adapter; the request goes to the base.
            /// </summary>
            public RevokeOperationOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // Stores the owner the hooks forward to.
                this.owner = owner;
            }

            protected override void Visit(PgRevokeOperationOption node, TContext ctx)
            {
                // Casting to SqlRevokeOperationOption binds the call to the owner overload for
                // SqlRevokeOperationOption, so this Pg node follows the Sql-level handling.
                owner.VisitRevokeOperationOption((SqlRevokeOperationOption)node, ctx);
            }

            protected override void BeforeChildren(PgRevokeOperationOption node, TContext ctx)
            {
                // Every hook in this adapter casts the same way, so the five callbacks stay
                // consistent with each other.
                owner.BeforeChildrenRevokeOperationOption((SqlRevokeOperationOption)node, ctx);
            }

            protected override void AfterChildren(PgRevokeOperationOption node, TContext ctx)
            {
                owner.AfterChildrenRevokeOperationOption((SqlRevokeOperationOption)node, ctx);
            }

            protected override void EnterNode(PgRevokeOperationOption node, TContext ctx)
            {
                owner.EnterNodeRevokeOperationOption((SqlRevokeOperationOption)node, ctx);
            }

            protected override void ExitNode(PgRevokeOperationOption node, TContext ctx)
            {
                owner.ExitNodeRevokeOperationOption((SqlRevokeOperationOption)node, ctx);
            }
        }

        #endregion RevokeOperationOption Delegate

        #region TruncateTableStatement Delegate

        /// <summary>
        /// AstDelegate for TruncateTableStatement.
        /// </summary>
        private class TruncateTableStatementDelegate : AstDelegate<PgTruncateTableStatement, TContext>
        {
            /// <summary>
            /// Provider whose TruncateTableStatement hooks take the Sql-level node; each call below
            /// casts to it.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Builds the PgTruncateTableStatement adapter; the request only configures
            /// AstDelegate.
            /// </summary>
            public TruncateTableStatementDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // Saves the owner used by the casting hooks.
                this.owner = owner;
            }

            protected override void Visit(PgTruncateTableStatement node, TContext ctx)
            {
                // The cast to SqlTruncateTableStatement selects the owner overload for
                // SqlTruncateTableStatement at compile time, sending Pg truncate statements
                // through the Sql-level hook.
                owner.VisitTruncateTableStatement((SqlTruncateTableStatement)node, ctx);
            }

            protected override void BeforeChildren(PgTruncateTableStatement node, TContext ctx)
            {
                // Same cast as in Visit; the remaining hooks repeat it so all five bind to the
                // same overload set.
                owner.BeforeChildrenTruncateTableStatement((SqlTruncateTableStatement)node, ctx);
            }

            protected override void AfterChildren(PgTruncateTableStatement node, TContext ctx)
            {
                owner.AfterChildrenTruncateTableStatement((SqlTruncateTableStatement)node, ctx);
            }

            protected override void EnterNode(PgTruncateTableStatement node, TContext ctx)
            {
                owner.EnterNodeTruncateTableStatement((SqlTruncateTableStatement)node, ctx);
            }

            protected override void ExitNode(PgTruncateTableStatement node, TContext ctx)
            {
                owner.ExitNodeTruncateTableStatement((SqlTruncateTableStatement)node, ctx);
            }
        }

        #endregion TruncateTableStatement Delegate

        #region ArraySizeType Delegate

        /// <summary>
        /// AstDelegate for ArraySizeType.
        /// </summary>
        private class ArraySizeTypeDelegate : AstDelegate<PgArraySizeType, TContext>
        {
            /// <summary>
            /// Provider receiving callbacks for PgArraySizeType nodes; forwarded without casting.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Creates the PgArraySizeType adapter; the request is handed to the base.
            /// </summary>
            public ArraySizeTypeDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // Keeps the owner reference for the hooks.
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the visit to VisitArraySizeType with the node and context unchanged.
            /// </summary>
            protected override void Visit(PgArraySizeType node, TContext ctx)
            {
                owner.VisitArraySizeType(node, ctx);
            }

            protected override void BeforeChildren(PgArraySizeType node, TContext ctx)
            {
                owner.BeforeChildrenArraySizeType(node, ctx);
            }

            protected override void AfterChildren(PgArraySizeType node, TContext ctx)
            {
                owner.AfterChildrenArraySizeType(node, ctx);
            }

            protected override void EnterNode(PgArraySizeType node, TContext ctx)
            {
                owner.EnterNodeArraySizeType(node, ctx);
            }

            protected override void ExitNode(PgArraySizeType node, TContext ctx)
            {
                owner.ExitNodeArraySizeType(node, ctx);
            }
        }

        #endregion ArraySizeType Delegate

        #region ArrayType Delegate

        /// <summary>
        /// AstDelegate for ArrayType.
        /// </summary>
        private class ArrayTypeDelegate : AstDelegate<PgArrayType, TContext>
        {
            /// <summary>
            /// Provider whose ArrayType methods receive the PgArrayType callbacks.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;

            /// <summary>
            /// Builds the adapter for PgArrayType nodes; only AstDelegate sees the request.
            /// </summary>
            public ArrayTypeDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                 : base(request)
            {
                // Stores the owner each forwarding hook below depends on.
                this.owner = owner;
            }

            /// <summary>
            /// Relays the visit to VisitArrayType with the node still typed as PgArrayType.
            /// </summary>
            protected override void Visit(PgArrayType node, TContext ctx)
            {
                owner.VisitArrayType(node, ctx);
            }

            protected override void BeforeChildren(PgArrayType node, TContext ctx)
            {
                owner.BeforeChildrenArrayType(node, ctx);
            }

            protected override void AfterChildren(PgArrayType node, TContext ctx)
            {
                owner.AfterChildrenArrayType(node, ctx);
            }

            /// <summary>
            /// Enter and exit are forwarded as plain calls; this adapter sets no pairing or
            /// ordering between them.
            /// </summary>
            protected override void EnterNode(PgArrayType node, TContext ctx)
            {
                owner.EnterNodeArrayType(node, ctx);
            }

            protected override void ExitNode(PgArrayType node, TContext ctx)
            {
                owner.ExitNodeArrayType(node, ctx);
            }
        }

        #endregion ArrayType Delegate
    }
}
