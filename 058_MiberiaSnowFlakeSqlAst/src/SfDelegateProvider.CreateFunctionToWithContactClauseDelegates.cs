/*
 * Connects visitor callbacks for many Snowflake SQL AST node types, such as procedure and function
 * definitions, routine options, masking and other column policies, and contact clauses, to
 * node-specific handler methods on the enclosing provider. Each nested delegate is bound to one
 * node type through AstDelegate and stores the provider instance passed to its constructor. Every
 * overridden hook calls the provider method named after that hook and node type, passing the node
 * and context through unchanged. The AstDelegate base class decides when and in what order the
 * hooks run, so these classes only route calls. Besides the provider reference, the context
 * argument is the only value passed between hooks.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    /**<summary>Provides implementation patterns to treat every diagram element that could conform the AST.</summary>*/
    public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        private partial class CreateFunctionDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfCreateFunction, TContext>
        {
            /// <summary>
            /// On entry to an SfCreateFunction node, control goes straight to the provider's
            /// EnterNodeCreateFunction. Any setup for a function definition belongs there, not in
            /// this delegate.
            /// </summary>
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfCreateFunction node, TContext ctx)
            {
                // Passes the same node and context it received, so whatever the provider writes
                // into the context is visible to later hooks on this node and its descendants.
                this.owner.EnterNodeCreateFunction(node, ctx);
            }
            /// <summary>
            /// Exit counterpart of EnterNode for SfCreateFunction. Code that pairs enter and exit
            /// actions, such as pushing and popping state on the context, must keep both halves on
            /// the provider.
            /// </summary>
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfCreateFunction node, TContext ctx)
            {
                // Forwards unchanged; this override does no null check on node or ctx, so how null
                // input is handled depends on ExitNodeCreateFunction.
                this.owner.ExitNodeCreateFunction(node, ctx);
            }
        }
        /// <summary>
        /// Binds the SfCreateProcedure node type to the provider by overriding all five AstDelegate
        /// hooks: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. Each override calls
        /// the provider method with the matching prefix.
        /// </summary>
        private class CreateProcedureDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfCreateProcedure, TContext>
        {
            /// <summary>
            /// Provider that receives every forwarded call. It is readonly and set only in the
            /// constructor, so a delegate instance serves one provider for its whole lifetime.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            /// <summary>
            /// Takes the provider that owns this delegate and the visitor request. The request goes
            /// only to the AstDelegate base constructor, and this class does not store it.
            /// </summary>
            public CreateProcedureDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                // Storing the owner is the only work the constructor does. Every override below
                // dereferences this field.
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Visit hook for SfCreateProcedure. For example, when the base class calls Visit with
            /// a procedure node and a context, the call becomes owner.VisitCreateProcedure(node,
            /// ctx) with both arguments unchanged.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfCreateProcedure node, TContext ctx)
            {
                this.owner.VisitCreateProcedure(node, ctx);
            }
            /// <summary>
            /// Hook the base class uses around child traversal. It is routed to
            /// BeforeChildrenCreateProcedure, which is where per-procedure preparation on the
            /// context belongs.
            /// </summary>
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfCreateProcedure node, TContext ctx)
            {
                this.owner.BeforeChildrenCreateProcedure(node, ctx);
            }
            /// <summary>
            /// Matching child-traversal hook, routed to AfterChildrenCreateProcedure. This delegate
            /// adds nothing between the two calls.
            /// </summary>
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfCreateProcedure node, TContext ctx)
            {
                this.owner.AfterChildrenCreateProcedure(node, ctx);
            }
            /// <summary>
            /// Enter hook for SfCreateProcedure, routed to the provider method of the same hook and
            /// node name.
            /// </summary>
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfCreateProcedure node, TContext ctx)
            {
                this.owner.EnterNodeCreateProcedure(node, ctx);
            }
            /// <summary>
            /// Exit hook for SfCreateProcedure. Like every override here it returns void, so any
            /// result must be written to the context or kept by the provider.
            /// </summary>
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfCreateProcedure node, TContext ctx)
            {
                this.owner.ExitNodeCreateProcedure(node, ctx);
            }
        }
        /// <summary>
        /// Routes the five hooks for SfDataMetricOption nodes to the provider methods ending in
        /// DataMetricOption.
        /// </summary>
        private class DataMetricOptionDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfDataMetricOption, TContext>
        {
            /// <summary>
            /// Target of all forwarded DataMetricOption calls. It cannot be reassigned after
            /// construction.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            /// <summary>
            /// Passes the visitor request to AstDelegate and keeps the provider. Building this
            /// delegate with a different provider sends all DataMetricOption hooks to that
            /// provider.
            /// </summary>
            public DataMetricOptionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Example trace: an SfDataMetricOption node reaching Visit produces exactly one call,
            /// owner.VisitDataMetricOption(node, ctx), and nothing else happens in this method.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfDataMetricOption node, TContext ctx)
            {
                this.owner.VisitDataMetricOption(node, ctx);
            }
            /// <summary>
            /// Routed to BeforeChildrenDataMetricOption with the same node and context.
            /// </summary>
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfDataMetricOption node, TContext ctx)
            {
                this.owner.BeforeChildrenDataMetricOption(node, ctx);
            }
            /// <summary>
            /// Routed to AfterChildrenDataMetricOption with the same node and context.
            /// </summary>
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfDataMetricOption node, TContext ctx)
            {
                this.owner.AfterChildrenDataMetricOption(node, ctx);
            }
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfDataMetricOption node, TContext ctx)
            {
                this.owner.EnterNodeDataMetricOption(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfDataMetricOption node, TContext ctx)
            {
                this.owner.ExitNodeDataMetricOption(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SfExecuteAsClause nodes. Its layout is the same as the other delegates in
        /// this provider, and only the node type and the target method names differ.
        /// </summary>
        private class ExecuteAsClauseDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause, TContext>
        {
            /// <summary>
            /// Provider whose ExecuteAsClause methods handle the node. Every hook override reads
            /// this field.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            /// <summary>
            /// Binds this delegate to its provider. The request argument only reaches the base
            /// class.
            /// </summary>
            public ExecuteAsClauseDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Visit for an execute-as clause, routed to owner.VisitExecuteAsClause.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause node, TContext ctx)
            {
                this.owner.VisitExecuteAsClause(node, ctx);
            }
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause node, TContext ctx)
            {
                this.owner.BeforeChildrenExecuteAsClause(node, ctx);
            }
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause node, TContext ctx)
            {
                this.owner.AfterChildrenExecuteAsClause(node, ctx);
            }
            /// <summary>
            /// Enter and exit hooks are routed separately, so a provider can keep state on the
            /// context across an execute-as clause's subtree by pairing EnterNodeExecuteAsClause
            /// with ExitNodeExecuteAsClause.
            /// </summary>
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause node, TContext ctx)
            {
                this.owner.EnterNodeExecuteAsClause(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause node, TContext ctx)
            {
                this.owner.ExitNodeExecuteAsClause(node, ctx);
            }
        }
        /// <summary>
        /// Routes SfExternalOption hooks to the provider's ExternalOption methods.
        /// </summary>
        private class ExternalOptionDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfExternalOption, TContext>
        {
            /// <summary>
            /// Readonly back-reference used as the call target of every ExternalOption hook.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            public ExternalOptionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Visit for SfExternalOption. The node is passed as its concrete type, so the provider
            /// method needs no cast.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfExternalOption node, TContext ctx)
            {
                this.owner.VisitExternalOption(node, ctx);
            }
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfExternalOption node, TContext ctx)
            {
                this.owner.BeforeChildrenExternalOption(node, ctx);
            }
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfExternalOption node, TContext ctx)
            {
                this.owner.AfterChildrenExternalOption(node, ctx);
            }
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfExternalOption node, TContext ctx)
            {
                this.owner.EnterNodeExternalOption(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfExternalOption node, TContext ctx)
            {
                this.owner.ExitNodeExternalOption(node, ctx);
            }
        }
        /// <summary>
        /// Routes SfInlineOption hooks to the provider's InlineOption methods.
        /// </summary>
        private class InlineOptionDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfInlineOption, TContext>
        {
            /// <summary>
            /// Provider for InlineOption calls, fixed at construction.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            public InlineOptionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Visit for SfInlineOption, forwarded unchanged to VisitInlineOption.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfInlineOption node, TContext ctx)
            {
                this.owner.VisitInlineOption(node, ctx);
            }
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfInlineOption node, TContext ctx)
            {
                this.owner.BeforeChildrenInlineOption(node, ctx);
            }
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfInlineOption node, TContext ctx)
            {
                this.owner.AfterChildrenInlineOption(node, ctx);
            }
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfInlineOption node, TContext ctx)
            {
                this.owner.EnterNodeInlineOption(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfInlineOption node, TContext ctx)
            {
                this.owner.ExitNodeInlineOption(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SfMemoizable nodes. A separate delegate, MemoizableOptionDelegate, handles
        /// SfMemoizableOption, so the two node types reach different provider methods.
        /// </summary>
        private class MemoizableDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfMemoizable, TContext>
        {
            /// <summary>
            /// Provider whose Memoizable methods receive each hook.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            public MemoizableDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Trace: Visit(memoizableNode, ctx) calls owner.VisitMemoizable(memoizableNode, ctx).
            /// It does not reach VisitMemoizableOption, which only the option delegate calls.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfMemoizable node, TContext ctx)
            {
                this.owner.VisitMemoizable(node, ctx);
            }
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfMemoizable node, TContext ctx)
            {
                this.owner.BeforeChildrenMemoizable(node, ctx);
            }
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfMemoizable node, TContext ctx)
            {
                this.owner.AfterChildrenMemoizable(node, ctx);
            }
            /// <summary>
            /// Enter hook for SfMemoizable, routed to EnterNodeMemoizable.
            /// </summary>
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfMemoizable node, TContext ctx)
            {
                this.owner.EnterNodeMemoizable(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfMemoizable node, TContext ctx)
            {
                this.owner.ExitNodeMemoizable(node, ctx);
            }
        }
        /// <summary>
        /// Routes SfMemoizableOption hooks to the provider methods ending in MemoizableOption.
        /// </summary>
        private class MemoizableOptionDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfMemoizableOption, TContext>
        {
            /// <summary>
            /// Back-reference used for every MemoizableOption call.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            public MemoizableOptionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Visit for SfMemoizableOption, routed to VisitMemoizableOption.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfMemoizableOption node, TContext ctx)
            {
                this.owner.VisitMemoizableOption(node, ctx);
            }
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfMemoizableOption node, TContext ctx)
            {
                this.owner.BeforeChildrenMemoizableOption(node, ctx);
            }
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfMemoizableOption node, TContext ctx)
            {
                this.owner.AfterChildrenMemoizableOption(node, ctx);
            }
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfMemoizableOption node, TContext ctx)
            {
                this.owner.EnterNodeMemoizableOption(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfMemoizableOption node, TContext ctx)
            {
                this.owner.ExitNodeMemoizableOption(node, ctx);
            }
        }
        /// <summary>
        /// Routes SfNotNull hooks to the provider's NotNull methods. The node type is matched by
        /// the generic argument of AstDelegate, not by any check inside this class.
        /// </summary>
        private class NotNullDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfNotNull, TContext>
        {
            /// <summary>
            /// Provider that handles NotNull hooks. It is set once and never changed.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            public NotNullDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Visit for SfNotNull. The node reference is passed as received, with no copy or
            /// check.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfNotNull node, TContext ctx)
            {
                this.owner.VisitNotNull(node, ctx);
            }
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfNotNull node, TContext ctx)
            {
                this.owner.BeforeChildrenNotNull(node, ctx);
            }
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfNotNull node, TContext ctx)
            {
                this.owner.AfterChildrenNotNull(node, ctx);
            }
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfNotNull node, TContext ctx)
            {
                this.owner.EnterNodeNotNull(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfNotNull node, TContext ctx)
            {
                this.owner.ExitNodeNotNull(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SfNullInput nodes. SfReturnsNullOnNullInput has its own delegate, so each
        /// of these node types reaches only its own provider methods.
        /// </summary>
        private class NullInputDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfNullInput, TContext>
        {
            /// <summary>
            /// Provider for NullInput hook calls.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            public NullInputDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Visit for SfNullInput, routed to VisitNullInput.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfNullInput node, TContext ctx)
            {
                this.owner.VisitNullInput(node, ctx);
            }
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfNullInput node, TContext ctx)
            {
                this.owner.BeforeChildrenNullInput(node, ctx);
            }
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfNullInput node, TContext ctx)
            {
                this.owner.AfterChildrenNullInput(node, ctx);
            }
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfNullInput node, TContext ctx)
            {
                this.owner.EnterNodeNullInput(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfNullInput node, TContext ctx)
            {
                this.owner.ExitNodeNullInput(node, ctx);
            }
        }
        /// <summary>
        /// Routes SfRestrictedCaller hooks to the provider's RestrictedCaller methods.
        /// </summary>
        private class RestrictedCallerDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfRestrictedCaller, TContext>
        {
            /// <summary>
            /// Readonly provider reference used by all five overrides.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            public RestrictedCallerDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Visit for SfRestrictedCaller, forwarded with node and context unchanged.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfRestrictedCaller node, TContext ctx)
            {
                this.owner.VisitRestrictedCaller(node, ctx);
            }
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfRestrictedCaller node, TContext ctx)
            {
                this.owner.BeforeChildrenRestrictedCaller(node, ctx);
            }
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfRestrictedCaller node, TContext ctx)
            {
                this.owner.AfterChildrenRestrictedCaller(node, ctx);
            }
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfRestrictedCaller node, TContext ctx)
            {
                this.owner.EnterNodeRestrictedCaller(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfRestrictedCaller node, TContext ctx)
            {
                this.owner.ExitNodeRestrictedCaller(node, ctx);
            }
        }
        /// <summary>
        /// Routes SfReturnsNullOnNullInput hooks to the provider methods whose names end in
        /// ReturnsNullOnNullInput.
        /// </summary>
        private class ReturnsNullOnNullInputDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfReturnsNullOnNullInput, TContext>
        {
            /// <summary>
            /// Provider that receives the ReturnsNullOnNullInput calls.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            public ReturnsNullOnNullInputDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Visit for SfReturnsNullOnNullInput, routed to VisitReturnsNullOnNullInput.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfReturnsNullOnNullInput node, TContext ctx)
            {
                this.owner.VisitReturnsNullOnNullInput(node, ctx);
            }
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfReturnsNullOnNullInput node, TContext ctx)
            {
                this.owner.BeforeChildrenReturnsNullOnNullInput(node, ctx);
            }
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfReturnsNullOnNullInput node, TContext ctx)
            {
                this.owner.AfterChildrenReturnsNullOnNullInput(node, ctx);
            }
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfReturnsNullOnNullInput node, TContext ctx)
            {
                this.owner.EnterNodeReturnsNullOnNullInput(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfReturnsNullOnNullInput node, TContext ctx)
            {
                this.owner.ExitNodeReturnsNullOnNullInput(node, ctx);
            }
        }
        /// <summary>
        /// Routes SfRoutineBody hooks to the provider's RoutineBody methods.
        /// </summary>
        private class RoutineBodyDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfRoutineBody, TContext>
        {
            /// <summary>
            /// Back-reference for every RoutineBody call. The delegate keeps no other state.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            public RoutineBodyDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Visit for SfRoutineBody. Whatever the routine body contains is left to
            /// VisitRoutineBody; this method does not inspect the node.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfRoutineBody node, TContext ctx)
            {
                this.owner.VisitRoutineBody(node, ctx);
            }
            /// <summary>
            /// BeforeChildren for a routine body, routed to BeforeChildrenRoutineBody.
            /// </summary>
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfRoutineBody node, TContext ctx)
            {
                this.owner.BeforeChildrenRoutineBody(node, ctx);
            }
            /// <summary>
            /// AfterChildren for a routine body, routed to AfterChildrenRoutineBody.
            /// </summary>
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfRoutineBody node, TContext ctx)
            {
                this.owner.AfterChildrenRoutineBody(node, ctx);
            }
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfRoutineBody node, TContext ctx)
            {
                this.owner.EnterNodeRoutineBody(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfRoutineBody node, TContext ctx)
            {
                this.owner.ExitNodeRoutineBody(node, ctx);
            }
        }
        /// <summary>
        /// Routes SfScopedTemporary hooks to the provider's ScopedTemporary methods.
        /// </summary>
        private class ScopedTemporaryDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfScopedTemporary, TContext>
        {
            /// <summary>
            /// Provider for ScopedTemporary calls, assigned in the constructor only.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            public ScopedTemporaryDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Visit for SfScopedTemporary, routed to VisitScopedTemporary.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfScopedTemporary node, TContext ctx)
            {
                this.owner.VisitScopedTemporary(node, ctx);
            }
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfScopedTemporary node, TContext ctx)
            {
                this.owner.BeforeChildrenScopedTemporary(node, ctx);
            }
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfScopedTemporary node, TContext ctx)
            {
                this.owner.AfterChildrenScopedTemporary(node, ctx);
            }
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfScopedTemporary node, TContext ctx)
            {
                this.owner.EnterNodeScopedTemporary(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfScopedTemporary node, TContext ctx)
            {
                this.owner.ExitNodeScopedTemporary(node, ctx);
            }
        }
        /// <summary>
        /// Routes SfProcedureScopedType hooks to the provider methods ending in
        /// ProcedureScopedType. Session-scoped types use SessionScopedTypeDelegate instead.
        /// </summary>
        private class ProcedureScopedTypeDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfProcedureScopedType, TContext>
        {
            /// <summary>
            /// Target provider for ProcedureScopedType calls.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            public ProcedureScopedTypeDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Visit for SfProcedureScopedType, routed to VisitProcedureScopedType.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfProcedureScopedType node, TContext ctx)
            {
                this.owner.VisitProcedureScopedType(node, ctx);
            }
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfProcedureScopedType node, TContext ctx)
            {
                this.owner.BeforeChildrenProcedureScopedType(node, ctx);
            }
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfProcedureScopedType node, TContext ctx)
            {
                this.owner.AfterChildrenProcedureScopedType(node, ctx);
            }
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfProcedureScopedType node, TContext ctx)
            {
                this.owner.EnterNodeProcedureScopedType(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfProcedureScopedType node, TContext ctx)
            {
                this.owner.ExitNodeProcedureScopedType(node, ctx);
            }
        }
        /// <summary>
        /// Routes SfSessionScopedType hooks to the provider's SessionScopedType methods.
        /// </summary>
        private class SessionScopedTypeDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfSessionScopedType, TContext>
        {
            /// <summary>
            /// Readonly provider reference for SessionScopedType calls.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            public SessionScopedTypeDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Visit for SfSessionScopedType, routed unchanged.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfSessionScopedType node, TContext ctx)
            {
                this.owner.VisitSessionScopedType(node, ctx);
            }
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfSessionScopedType node, TContext ctx)
            {
                this.owner.BeforeChildrenSessionScopedType(node, ctx);
            }
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfSessionScopedType node, TContext ctx)
            {
                this.owner.AfterChildrenSessionScopedType(node, ctx);
            }
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfSessionScopedType node, TContext ctx)
            {
                this.owner.EnterNodeSessionScopedType(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfSessionScopedType node, TContext ctx)
            {
                this.owner.ExitNodeSessionScopedType(node, ctx);
            }
        }
        /// <summary>
        /// Routes SfStrictOption hooks to the provider's StrictOption methods.
        /// </summary>
        private class StrictOptionDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfStrictOption, TContext>
        {
            /// <summary>
            /// Provider that receives StrictOption calls.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            public StrictOptionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Visit for SfStrictOption, routed to VisitStrictOption.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfStrictOption node, TContext ctx)
            {
                this.owner.VisitStrictOption(node, ctx);
            }
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfStrictOption node, TContext ctx)
            {
                this.owner.BeforeChildrenStrictOption(node, ctx);
            }
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfStrictOption node, TContext ctx)
            {
                this.owner.AfterChildrenStrictOption(node, ctx);
            }
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfStrictOption node, TContext ctx)
            {
                this.owner.EnterNodeStrictOption(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfStrictOption node, TContext ctx)
            {
                this.owner.ExitNodeStrictOption(node, ctx);
            }
        }
        /// <summary>
        /// Routes SfCreateStorageIntegration hooks to the provider's CreateStorageIntegration
        /// methods.
        /// </summary>
        private class CreateStorageIntegrationDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfCreateStorageIntegration, TContext>
        {
            /// <summary>
            /// Provider for storage-integration calls, fixed for this instance's lifetime.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            public CreateStorageIntegrationDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Visit for SfCreateStorageIntegration. Example: one call here results in exactly one
            /// call to VisitCreateStorageIntegration.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfCreateStorageIntegration node, TContext ctx)
            {
                this.owner.VisitCreateStorageIntegration(node, ctx);
            }
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfCreateStorageIntegration node, TContext ctx)
            {
                this.owner.BeforeChildrenCreateStorageIntegration(node, ctx);
            }
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfCreateStorageIntegration node, TContext ctx)
            {
                this.owner.AfterChildrenCreateStorageIntegration(node, ctx);
            }
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfCreateStorageIntegration node, TContext ctx)
            {
                this.owner.EnterNodeCreateStorageIntegration(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfCreateStorageIntegration node, TContext ctx)
            {
                this.owner.ExitNodeCreateStorageIntegration(node, ctx);
            }
        }
        /// <summary>
        /// Routes SfCreateMaskingPolicy hooks to the provider's CreateMaskingPolicy methods. The
        /// policy body node has its own delegate, MaskingPolicyBodyDelegate.
        /// </summary>
        private class CreateMaskingPolicyDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfCreateMaskingPolicy, TContext>
        {
            /// <summary>
            /// Provider whose CreateMaskingPolicy methods handle each hook.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            public CreateMaskingPolicyDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Visit for SfCreateMaskingPolicy, routed to VisitCreateMaskingPolicy.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfCreateMaskingPolicy node, TContext ctx)
            {
                this.owner.VisitCreateMaskingPolicy(node, ctx);
            }
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfCreateMaskingPolicy node, TContext ctx)
            {
                this.owner.BeforeChildrenCreateMaskingPolicy(node, ctx);
            }
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfCreateMaskingPolicy node, TContext ctx)
            {
                this.owner.AfterChildrenCreateMaskingPolicy(node, ctx);
            }
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfCreateMaskingPolicy node, TContext ctx)
            {
                this.owner.EnterNodeCreateMaskingPolicy(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfCreateMaskingPolicy node, TContext ctx)
            {
                this.owner.ExitNodeCreateMaskingPolicy(node, ctx);
            }
        }
        /// <summary>
        /// Routes SfMaskingPolicyBody hooks to the provider methods ending in MaskingPolicyBody.
        /// </summary>
        private class MaskingPolicyBodyDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfMaskingPolicyBody, TContext>
        {
            /// <summary>
            /// Back-reference used by the MaskingPolicyBody overrides.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            public MaskingPolicyBodyDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Visit for SfMaskingPolicyBody, routed unchanged.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfMaskingPolicyBody node, TContext ctx)
            {
                this.owner.VisitMaskingPolicyBody(node, ctx);
            }
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfMaskingPolicyBody node, TContext ctx)
            {
                this.owner.BeforeChildrenMaskingPolicyBody(node, ctx);
            }
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfMaskingPolicyBody node, TContext ctx)
            {
                this.owner.AfterChildrenMaskingPolicyBody(node, ctx);
            }
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfMaskingPolicyBody node, TContext ctx)
            {
                this.owner.EnterNodeMaskingPolicyBody(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfMaskingPolicyBody node, TContext ctx)
            {
                this.owner.ExitNodeMaskingPolicyBody(node, ctx);
            }
        }
        /// <summary>
        /// Routes SfNameDataType hooks to the provider's NameDataType methods.
        /// </summary>
        private class NameDataTypeDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfNameDataType, TContext>
        {
            /// <summary>
            /// Provider for NameDataType calls.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            public NameDataTypeDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Visit for SfNameDataType, routed to VisitNameDataType.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfNameDataType node, TContext ctx)
            {
                this.owner.VisitNameDataType(node, ctx);
            }
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfNameDataType node, TContext ctx)
            {
                this.owner.BeforeChildrenNameDataType(node, ctx);
            }
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfNameDataType node, TContext ctx)
            {
                this.owner.AfterChildrenNameDataType(node, ctx);
            }
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfNameDataType node, TContext ctx)
            {
                this.owner.EnterNodeNameDataType(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfNameDataType node, TContext ctx)
            {
                this.owner.ExitNodeNameDataType(node, ctx);
            }
        }
        /// <summary>
        /// Routes SfColumnWithMaskingPolicy hooks. The masking, projection and tokenization column
        /// variants each have their own delegate, so a provider can handle them separately.
        /// </summary>
        private class ColumnWithMaskingPolicyDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfColumnWithMaskingPolicy, TContext>
        {
            /// <summary>
            /// Provider for ColumnWithMaskingPolicy calls.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            public ColumnWithMaskingPolicyDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Visit for SfColumnWithMaskingPolicy, routed to VisitColumnWithMaskingPolicy.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfColumnWithMaskingPolicy node, TContext ctx)
            {
                this.owner.VisitColumnWithMaskingPolicy(node, ctx);
            }
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfColumnWithMaskingPolicy node, TContext ctx)
            {
                this.owner.BeforeChildrenColumnWithMaskingPolicy(node, ctx);
            }
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfColumnWithMaskingPolicy node, TContext ctx)
            {
                this.owner.AfterChildrenColumnWithMaskingPolicy(node, ctx);
            }
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfColumnWithMaskingPolicy node, TContext ctx)
            {
                this.owner.EnterNodeColumnWithMaskingPolicy(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfColumnWithMaskingPolicy node, TContext ctx)
            {
                this.owner.ExitNodeColumnWithMaskingPolicy(node, ctx);
            }
        }
        /// <summary>
        /// Routes SfColumnWithProjectionPolicy hooks to the provider's ColumnWithProjectionPolicy
        /// methods.
        /// </summary>
        private class ColumnWithProjectionPolicyDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfColumnWithProjectionPolicy, TContext>
        {
            /// <summary>
            /// Readonly provider reference for projection-policy column calls.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            public ColumnWithProjectionPolicyDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Visit for SfColumnWithProjectionPolicy, forwarded unchanged.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfColumnWithProjectionPolicy node, TContext ctx)
            {
                this.owner.VisitColumnWithProjectionPolicy(node, ctx);
            }
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfColumnWithProjectionPolicy node, TContext ctx)
            {
                this.owner.BeforeChildrenColumnWithProjectionPolicy(node, ctx);
            }
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfColumnWithProjectionPolicy node, TContext ctx)
            {
                this.owner.AfterChildrenColumnWithProjectionPolicy(node, ctx);
            }
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfColumnWithProjectionPolicy node, TContext ctx)
            {
                this.owner.EnterNodeColumnWithProjectionPolicy(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfColumnWithProjectionPolicy node, TContext ctx)
            {
                this.owner.ExitNodeColumnWithProjectionPolicy(node, ctx);
            }
        }
        /// <summary>
        /// Routes SfColumnWithTokenizationPolicy hooks to the provider's
        /// ColumnWithTokenizationPolicy methods.
        /// </summary>
        private class ColumnWithTokenizationPolicyDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfColumnWithTokenizationPolicy, TContext>
        {
            /// <summary>
            /// Provider for tokenization-policy column calls.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            public ColumnWithTokenizationPolicyDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Visit for SfColumnWithTokenizationPolicy, routed to
            /// VisitColumnWithTokenizationPolicy.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfColumnWithTokenizationPolicy node, TContext ctx)
            {
                this.owner.VisitColumnWithTokenizationPolicy(node, ctx);
            }
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfColumnWithTokenizationPolicy node, TContext ctx)
            {
                this.owner.BeforeChildrenColumnWithTokenizationPolicy(node, ctx);
            }
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfColumnWithTokenizationPolicy node, TContext ctx)
            {
                this.owner.AfterChildrenColumnWithTokenizationPolicy(node, ctx);
            }
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfColumnWithTokenizationPolicy node, TContext ctx)
            {
                this.owner.EnterNodeColumnWithTokenizationPolicy(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfColumnWithTokenizationPolicy node, TContext ctx)
            {
                this.owner.ExitNodeColumnWithTokenizationPolicy(node, ctx);
            }
        }
        /// <summary>
        /// Routes SfContactPurposePair hooks to the provider's ContactPurposePair methods.
        /// </summary>
        private class ContactPurposePairDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfContactPurposePair, TContext>
        {
            /// <summary>
            /// Provider that receives ContactPurposePair calls.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            public ContactPurposePairDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Visit for SfContactPurposePair, routed unchanged.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfContactPurposePair node, TContext ctx)
            {
                this.owner.VisitContactPurposePair(node, ctx);
            }
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfContactPurposePair node, TContext ctx)
            {
                this.owner.BeforeChildrenContactPurposePair(node, ctx);
            }
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfContactPurposePair node, TContext ctx)
            {
                this.owner.AfterChildrenContactPurposePair(node, ctx);
            }
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfContactPurposePair node, TContext ctx)
            {
                this.owner.EnterNodeContactPurposePair(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfContactPurposePair node, TContext ctx)
            {
                this.owner.ExitNodeContactPurposePair(node, ctx);
            }
        }
        /// <summary>
        /// Routes SfPrivacyPolicyEntityKey hooks to the provider's PrivacyPolicyEntityKey methods.
        /// </summary>
        private class PrivacyPolicyEntityKeyDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfPrivacyPolicyEntityKey, TContext>
        {
            /// <summary>
            /// Back-reference for PrivacyPolicyEntityKey calls.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            public PrivacyPolicyEntityKeyDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Visit for SfPrivacyPolicyEntityKey, routed to VisitPrivacyPolicyEntityKey.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfPrivacyPolicyEntityKey node, TContext ctx)
            {
                this.owner.VisitPrivacyPolicyEntityKey(node, ctx);
            }
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfPrivacyPolicyEntityKey node, TContext ctx)
            {
                this.owner.BeforeChildrenPrivacyPolicyEntityKey(node, ctx);
            }
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfPrivacyPolicyEntityKey node, TContext ctx)
            {
                this.owner.AfterChildrenPrivacyPolicyEntityKey(node, ctx);
            }
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfPrivacyPolicyEntityKey node, TContext ctx)
            {
                this.owner.EnterNodePrivacyPolicyEntityKey(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfPrivacyPolicyEntityKey node, TContext ctx)
            {
                this.owner.ExitNodePrivacyPolicyEntityKey(node, ctx);
            }
        }
        /// <summary>
        /// Routes SfWithAggregationPolicy hooks to the provider's WithAggregationPolicy methods.
        /// </summary>
        private class WithAggregationPolicyDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfWithAggregationPolicy, TContext>
        {
            /// <summary>
            /// Provider for aggregation-policy calls, set once in the constructor.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
            #region Constructor
            public WithAggregationPolicyDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            #endregion
            /// <summary>
            /// Visit for SfWithAggregationPolicy, routed to VisitWithAggregationPolicy.
            /// </summary>
            protected override void Visit(Miberia.SnowFlake.Sql.Ast.SfWithAggregationPolicy node, TContext ctx)
            {
                this.owner.VisitWithAggregationPolicy(node, ctx);
            }
            protected override void BeforeChildren(Miberia.SnowFlake.Sql.Ast.SfWithAggregationPolicy node, TContext ctx)
            {
                this.owner.BeforeChildrenWithAggregationPolicy(node, ctx);
            }
            protected override void AfterChildren(Miberia.SnowFlake.Sql.Ast.SfWithAggregationPolicy node, TContext ctx)
            {
                this.owner.AfterChildrenWithAggregationPolicy(node, ctx);
            }
            protected override void EnterNode(Miberia.SnowFlake.Sql.Ast.SfWithAggregationPolicy node, TContext ctx)
            {
                this.owner.EnterNodeWithAggregationPolicy(node, ctx);
            }
            protected override void ExitNode(Miberia.SnowFlake.Sql.Ast.SfWithAggregationPolicy node, TContext ctx)
            {
                this.owner.ExitNodeWithAggregationPolicy(node, ctx);
            }
        }
        private partial class WithContactClauseDelegate : AstDelegate<Miberia.SnowFlake.Sql.Ast.SfWithContactClause, TContext>
        {
            /// <summary>
            /// Readonly provider reference for the SfWithContactClause delegate. Like the other
            /// owner fields, it is the target of the node's forwarded hook calls.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;
        }
    }
}
