/*
 * Routes traversal events for a set of SQL keyword node types back into the enclosing
 * SqlDelegateProvider. Each nested delegate derives from AstDelegate for one node type and keeps a
 * readonly reference to the provider. Most also override the hooks Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode, each passing the node and context unchanged to the
 * provider method named by the hook followed by the node type name without its Sql prefix. The
 * delegates hold no per-node state, so all behaviour for a node type is decided by the provider's
 * methods.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST;

public abstract partial class SqlDelegateProvider<TContext>
    : DelegateProviderBase<TContext>
{
	#region ConditionalUnconditionalKeywordDelegate

    private partial class ConditionalUnconditionalKeywordDelegate : AstDelegate<SqlConditionalUnconditionalKeyword, TContext>
    {
		/// <summary>
		/// Passes the node and context straight to the provider's method of the same hook and node
		/// type, and adds no logic of its own, so what happens at this point for
		/// SqlConditionalUnconditionalKeyword nodes is decided entirely by the provider.
		/// </summary>
		protected override void AfterChildren(SqlConditionalUnconditionalKeyword node, TContext ctx) 
        {
			// Nothing here catches exceptions, so anything the provider method throws leaves the
			// hook and reaches whatever is driving the traversal.
			this.owner.AfterChildrenConditionalUnconditionalKeyword(node, ctx);
		}


		/// <summary>
		/// Paired with ExitNode below. The delegate keeps no record between the two calls, so any
		/// state that must last from entry to exit has to live in ctx or in the provider.
		/// </summary>
		protected override void EnterNode(SqlConditionalUnconditionalKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeConditionalUnconditionalKeyword(node, ctx);
		}


		protected override void ExitNode(SqlConditionalUnconditionalKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeConditionalUnconditionalKeyword(node, ctx);
		}
    }

    #endregion

	#region ConditionHandlerKeywordDelegate

    /// <summary>
    /// Binds the SqlConditionHandlerKeyword node type to the provider. As a private class nested in
    /// the generic provider, it shares the provider's TContext, so the ctx its hooks receive is the
    /// type the provider's methods take, and only code inside SqlDelegateProvider can construct it.
    /// </summary>
    private class ConditionHandlerKeywordDelegate : AstDelegate<SqlConditionHandlerKeyword, TContext>
    {
        /// <summary>
        /// Assigned once by the constructor and never changed. Every hook dereferences it, so a
        /// delegate built with a null owner throws NullReferenceException on its first hook call
        /// rather than at construction.
        /// </summary>
        private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// The request goes to the AstDelegate constructor first. C# runs the base constructor
		/// before this body, so owner is still null while the base constructor executes.
		/// </summary>
		public ConditionHandlerKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		/// <summary>
		/// A nested type may call private and protected members of its enclosing class through an
		/// instance, so the provider's per-node methods can be forwarded to here even if they are
		/// not public.
		/// </summary>
		protected override void Visit(SqlConditionHandlerKeyword node, TContext ctx) 
        {
			this.owner.VisitConditionHandlerKeyword(node, ctx);
		}


		/// <summary>
		/// The called method's name is built from the hook name and the node type name. If a
		/// provider method is renamed, this call must change with it or the class no longer
		/// compiles.
		/// </summary>
		protected override void BeforeChildren(SqlConditionHandlerKeyword node, TContext ctx) 
        {
			this.owner.BeforeChildrenConditionHandlerKeyword(node, ctx);
		}


		protected override void AfterChildren(SqlConditionHandlerKeyword node, TContext ctx) 
        {
			this.owner.AfterChildrenConditionHandlerKeyword(node, ctx);
		}


		protected override void EnterNode(SqlConditionHandlerKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeConditionHandlerKeyword(node, ctx);
		}


		protected override void ExitNode(SqlConditionHandlerKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeConditionHandlerKeyword(node, ctx);
		}
    }

    #endregion

	#region ConditionHandlerValueKeywordDelegate

    /// <summary>
    /// Same relay pattern as the previous delegate, but for SqlConditionHandlerValueKeyword. The
    /// two node types have separate provider methods, so changing the ConditionHandlerKeyword
    /// handlers does not change how nodes routed here are handled.
    /// </summary>
    private class ConditionHandlerValueKeywordDelegate : AstDelegate<SqlConditionHandlerValueKeyword, TContext>
    {
        /// <summary>
        /// Readonly, so the delegate stays tied to one provider instance for its whole life;
        /// pointing at a different provider requires constructing a new delegate.
        /// </summary>
        private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// The VisitorRequest is not stored by this class; it is handed only to the base
		/// constructor, so any use of it happens in AstDelegate.
		/// </summary>
		public ConditionHandlerValueKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		/// <summary>
		/// Node and ctx are neither checked nor replaced before the call, so the provider method
		/// sees exactly the objects the traversal passed in.
		/// </summary>
		protected override void Visit(SqlConditionHandlerValueKeyword node, TContext ctx) 
        {
			this.owner.VisitConditionHandlerValueKeyword(node, ctx);
		}


		protected override void BeforeChildren(SqlConditionHandlerValueKeyword node, TContext ctx) 
        {
			this.owner.BeforeChildrenConditionHandlerValueKeyword(node, ctx);
		}


		protected override void AfterChildren(SqlConditionHandlerValueKeyword node, TContext ctx) 
        {
			this.owner.AfterChildrenConditionHandlerValueKeyword(node, ctx);
		}


		protected override void EnterNode(SqlConditionHandlerValueKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeConditionHandlerValueKeyword(node, ctx);
		}


		protected override void ExitNode(SqlConditionHandlerValueKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeConditionHandlerValueKeyword(node, ctx);
		}
    }

    #endregion

	#region ContinueRestartKeywordDelegate

    /// <summary>
    /// Relays events for SqlContinueRestartKeyword nodes. Handling for this node type is changed in
    /// the provider's ContinueRestartKeyword methods; this class only passes the calls on.
    /// </summary>
    private class ContinueRestartKeywordDelegate : AstDelegate<SqlContinueRestartKeyword, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// SqlDelegateProvider is abstract, so the owner passed here is an instance of some derived
		/// provider class, and the forwarded calls reach that instance's methods.
		/// </summary>
		public ContinueRestartKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		protected override void Visit(SqlContinueRestartKeyword node, TContext ctx) 
        {
			this.owner.VisitContinueRestartKeyword(node, ctx);
		}


		protected override void BeforeChildren(SqlContinueRestartKeyword node, TContext ctx) 
        {
			this.owner.BeforeChildrenContinueRestartKeyword(node, ctx);
		}


		protected override void AfterChildren(SqlContinueRestartKeyword node, TContext ctx) 
        {
			this.owner.AfterChildrenContinueRestartKeyword(node, ctx);
		}


		/// <summary>
		/// EnterNode and ExitNode are distinct hooks from BeforeChildren and AfterChildren, and
		/// each maps to its own provider method, so handling written for one pair does not run for
		/// the other.
		/// </summary>
		protected override void EnterNode(SqlContinueRestartKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeContinueRestartKeyword(node, ctx);
		}


		protected override void ExitNode(SqlContinueRestartKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeContinueRestartKeyword(node, ctx);
		}
    }

    #endregion

	#region CrossOuterKeywordDelegate

    /// <summary>
    /// Relays SqlCrossOuterKeyword events. It has no fields besides owner, so it keeps no data from
    /// one node's hooks to the next node it handles.
    /// </summary>
    private class CrossOuterKeywordDelegate : AstDelegate<SqlCrossOuterKeyword, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// Each parameter is used once: owner is kept for forwarding and request goes to the base
		/// class.
		/// </summary>
		public CrossOuterKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		protected override void Visit(SqlCrossOuterKeyword node, TContext ctx) 
        {
			this.owner.VisitCrossOuterKeyword(node, ctx);
		}


		protected override void BeforeChildren(SqlCrossOuterKeyword node, TContext ctx) 
        {
			this.owner.BeforeChildrenCrossOuterKeyword(node, ctx);
		}


		protected override void AfterChildren(SqlCrossOuterKeyword node, TContext ctx) 
        {
			this.owner.AfterChildrenCrossOuterKeyword(node, ctx);
		}


		protected override void EnterNode(SqlCrossOuterKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeCrossOuterKeyword(node, ctx);
		}


		protected override void ExitNode(SqlCrossOuterKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeCrossOuterKeyword(node, ctx);
		}
    }

    #endregion

	#region DatetimeFieldKeywordDelegate

    /// <summary>
    /// Handles SqlDatetimeFieldKeyword, a separate node type from the SqlDateTimeKeyword handled by
    /// the next delegate. The two names differ only in the case of one letter, so renames and new
    /// provider methods must match the exact casing.
    /// </summary>
    private class DatetimeFieldKeywordDelegate : AstDelegate<SqlDatetimeFieldKeyword, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;

		public DatetimeFieldKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		protected override void Visit(SqlDatetimeFieldKeyword node, TContext ctx) 
        {
			// Forwards to VisitDatetimeFieldKeyword, the lower-case-t method; calling the DateTime
			// variant here would send this node to the wrong handler or fail to compile because of
			// the different node parameter type.
			this.owner.VisitDatetimeFieldKeyword(node, ctx);
		}


		protected override void BeforeChildren(SqlDatetimeFieldKeyword node, TContext ctx) 
        {
			this.owner.BeforeChildrenDatetimeFieldKeyword(node, ctx);
		}


		protected override void AfterChildren(SqlDatetimeFieldKeyword node, TContext ctx) 
        {
			this.owner.AfterChildrenDatetimeFieldKeyword(node, ctx);
		}


		protected override void EnterNode(SqlDatetimeFieldKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeDatetimeFieldKeyword(node, ctx);
		}


		protected override void ExitNode(SqlDatetimeFieldKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeDatetimeFieldKeyword(node, ctx);
		}
    }

    #endregion

	#region DateTimeKeywordDelegate

    /// <summary>
    /// Handles SqlDateTimeKeyword nodes; its provider methods use the upper-case-T spelling, in
    /// contrast to the delegate above.
    /// </summary>
    private class DateTimeKeywordDelegate : AstDelegate<SqlDateTimeKeyword, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;

		public DateTimeKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		protected override void Visit(SqlDateTimeKeyword node, TContext ctx) 
        {
			this.owner.VisitDateTimeKeyword(node, ctx);
		}


		protected override void BeforeChildren(SqlDateTimeKeyword node, TContext ctx) 
        {
			this.owner.BeforeChildrenDateTimeKeyword(node, ctx);
		}


		protected override void AfterChildren(SqlDateTimeKeyword node, TContext ctx) 
        {
			this.owner.AfterChildrenDateTimeKeyword(node, ctx);
		}


		protected override void EnterNode(SqlDateTimeKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeDateTimeKeyword(node, ctx);
		}


		protected override void ExitNode(SqlDateTimeKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeDateTimeKeyword(node, ctx);
		}
    }

    #endregion

	#region DeclareOrExceptionKeywordDelegate

    /// <summary>
    /// Relays events for SqlDeclareOrExceptionKeyword nodes to the provider's
    /// DeclareOrExceptionKeyword methods.
    /// </summary>
    private class DeclareOrExceptionKeywordDelegate : AstDelegate<SqlDeclareOrExceptionKeyword, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;

		public DeclareOrExceptionKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		protected override void Visit(SqlDeclareOrExceptionKeyword node, TContext ctx) 
        {
			// The hook returns void, so the provider method cannot pass a result back through this
			// delegate.
			this.owner.VisitDeclareOrExceptionKeyword(node, ctx);
		}


		protected override void BeforeChildren(SqlDeclareOrExceptionKeyword node, TContext ctx) 
        {
			this.owner.BeforeChildrenDeclareOrExceptionKeyword(node, ctx);
		}


		protected override void AfterChildren(SqlDeclareOrExceptionKeyword node, TContext ctx) 
        {
			this.owner.AfterChildrenDeclareOrExceptionKeyword(node, ctx);
		}


		protected override void EnterNode(SqlDeclareOrExceptionKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeDeclareOrExceptionKeyword(node, ctx);
		}


		protected override void ExitNode(SqlDeclareOrExceptionKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeDeclareOrExceptionKeyword(node, ctx);
		}
    }

    #endregion

	#region DeferredImmediateKeywordDelegate

    /// <summary>
    /// Relays SqlDeferredImmediateKeyword events. Like every full delegate in this block, it
    /// overrides five hooks, one provider call each, with no branching.
    /// </summary>
    private class DeferredImmediateKeywordDelegate : AstDelegate<SqlDeferredImmediateKeyword, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;

		public DeferredImmediateKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		protected override void Visit(SqlDeferredImmediateKeyword node, TContext ctx) 
        {
			// Because the call is unconditional, the provider method runs for every
			// SqlDeferredImmediateKeyword node that reaches this hook.
			this.owner.VisitDeferredImmediateKeyword(node, ctx);
		}


		protected override void BeforeChildren(SqlDeferredImmediateKeyword node, TContext ctx) 
        {
			this.owner.BeforeChildrenDeferredImmediateKeyword(node, ctx);
		}


		protected override void AfterChildren(SqlDeferredImmediateKeyword node, TContext ctx) 
        {
			this.owner.AfterChildrenDeferredImmediateKeyword(node, ctx);
		}


		protected override void EnterNode(SqlDeferredImmediateKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeDeferredImmediateKeyword(node, ctx);
		}


		protected override void ExitNode(SqlDeferredImmediateKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeDeferredImmediateKeyword(node, ctx);
		}
    }

    #endregion

	#region DeletePreserveKeywordDelegate

    /// <summary>
    /// Relays events for SqlDeletePreserveKeyword nodes; a new hook for this node type needs both
    /// an override here and a matching provider method.
    /// </summary>
    private class DeletePreserveKeywordDelegate : AstDelegate<SqlDeletePreserveKeyword, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;

		public DeletePreserveKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		protected override void Visit(SqlDeletePreserveKeyword node, TContext ctx) 
        {
			// The node argument is typed as SqlDeletePreserveKeyword, so the provider method
			// receives the specific node type and needs no cast.
			this.owner.VisitDeletePreserveKeyword(node, ctx);
		}


		protected override void BeforeChildren(SqlDeletePreserveKeyword node, TContext ctx) 
        {
			this.owner.BeforeChildrenDeletePreserveKeyword(node, ctx);
		}


		protected override void AfterChildren(SqlDeletePreserveKeyword node, TContext ctx) 
        {
			this.owner.AfterChildrenDeletePreserveKeyword(node, ctx);
		}


		protected override void EnterNode(SqlDeletePreserveKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeDeletePreserveKeyword(node, ctx);
		}


		protected override void ExitNode(SqlDeletePreserveKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeDeletePreserveKeyword(node, ctx);
		}
    }

    #endregion

	#region DepthBreadthKeywordDelegate

    /// <summary>
    /// Relays SqlDepthBreadthKeyword events. The words in the type name describe the node and have
    /// no effect on how this delegate visits anything: each hook is a single forwarding call.
    /// </summary>
    private class DepthBreadthKeywordDelegate : AstDelegate<SqlDepthBreadthKeyword, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;

		public DepthBreadthKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		protected override void Visit(SqlDepthBreadthKeyword node, TContext ctx) 
        {
			// No child traversal happens in this method; any walking of children belongs to the
			// base class or to the provider.
			this.owner.VisitDepthBreadthKeyword(node, ctx);
		}


		protected override void BeforeChildren(SqlDepthBreadthKeyword node, TContext ctx) 
        {
			this.owner.BeforeChildrenDepthBreadthKeyword(node, ctx);
		}


		protected override void AfterChildren(SqlDepthBreadthKeyword node, TContext ctx) 
        {
			this.owner.AfterChildrenDepthBreadthKeyword(node, ctx);
		}


		protected override void EnterNode(SqlDepthBreadthKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeDepthBreadthKeyword(node, ctx);
		}


		protected override void ExitNode(SqlDepthBreadthKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeDepthBreadthKeyword(node, ctx);
		}
    }

    #endregion

	#region EmptyErrorKeywordDelegate

    /// <summary>
    /// Relays events for SqlEmptyErrorKeyword nodes to the provider's EmptyErrorKeyword methods.
    /// </summary>
    private class EmptyErrorKeywordDelegate : AstDelegate<SqlEmptyErrorKeyword, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;

		public EmptyErrorKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		protected override void Visit(SqlEmptyErrorKeyword node, TContext ctx) 
        {
			// As in the other hooks, the context passes through without being copied or wrapped,
			// so the provider works on the same ctx argument the hook got.
			this.owner.VisitEmptyErrorKeyword(node, ctx);
		}


		protected override void BeforeChildren(SqlEmptyErrorKeyword node, TContext ctx) 
        {
			this.owner.BeforeChildrenEmptyErrorKeyword(node, ctx);
		}


		protected override void AfterChildren(SqlEmptyErrorKeyword node, TContext ctx) 
        {
			this.owner.AfterChildrenEmptyErrorKeyword(node, ctx);
		}


		protected override void EnterNode(SqlEmptyErrorKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeEmptyErrorKeyword(node, ctx);
		}


		protected override void ExitNode(SqlEmptyErrorKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeEmptyErrorKeyword(node, ctx);
		}
    }

    #endregion

	#region EnabledDisabledKeywordDelegate

    /// <summary>
    /// Handles SqlEnabledDisabledKeyword, which is a separate node type from the
    /// SqlEnableDisableKeyword handled next; their provider methods are separate too and must not
    /// be mixed up.
    /// </summary>
    private class EnabledDisabledKeywordDelegate : AstDelegate<SqlEnabledDisabledKeyword, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;

		public EnabledDisabledKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		protected override void Visit(SqlEnabledDisabledKeyword node, TContext ctx) 
        {
			// Targets the EnabledDisabled method family; the EnableDisable family belongs to the
			// following delegate.
			this.owner.VisitEnabledDisabledKeyword(node, ctx);
		}


		protected override void BeforeChildren(SqlEnabledDisabledKeyword node, TContext ctx) 
        {
			this.owner.BeforeChildrenEnabledDisabledKeyword(node, ctx);
		}


		protected override void AfterChildren(SqlEnabledDisabledKeyword node, TContext ctx) 
        {
			this.owner.AfterChildrenEnabledDisabledKeyword(node, ctx);
		}


		protected override void EnterNode(SqlEnabledDisabledKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeEnabledDisabledKeyword(node, ctx);
		}


		protected override void ExitNode(SqlEnabledDisabledKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeEnabledDisabledKeyword(node, ctx);
		}
    }

    #endregion

	#region EnableDisableKeywordDelegate

    /// <summary>
    /// Handles SqlEnableDisableKeyword nodes, using the provider methods whose names contain
    /// EnableDisable.
    /// </summary>
    private class EnableDisableKeywordDelegate : AstDelegate<SqlEnableDisableKeyword, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;

		public EnableDisableKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		protected override void Visit(SqlEnableDisableKeyword node, TContext ctx) 
        {
			this.owner.VisitEnableDisableKeyword(node, ctx);
		}


		protected override void BeforeChildren(SqlEnableDisableKeyword node, TContext ctx) 
        {
			this.owner.BeforeChildrenEnableDisableKeyword(node, ctx);
		}


		protected override void AfterChildren(SqlEnableDisableKeyword node, TContext ctx) 
        {
			this.owner.AfterChildrenEnableDisableKeyword(node, ctx);
		}


		protected override void EnterNode(SqlEnableDisableKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeEnableDisableKeyword(node, ctx);
		}


		protected override void ExitNode(SqlEnableDisableKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeEnableDisableKeyword(node, ctx);
		}
    }

    #endregion

	#region ErrorStateOptionsKeywordDelegate

    /// <summary>
    /// Relays events for SqlErrorStateOptionsKeyword nodes; the overrides mirror those of its
    /// siblings one for one.
    /// </summary>
    private class ErrorStateOptionsKeywordDelegate : AstDelegate<SqlErrorStateOptionsKeyword, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;

		public ErrorStateOptionsKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		protected override void Visit(SqlErrorStateOptionsKeyword node, TContext ctx) 
        {
			// Declared protected override, so it is called through the base class's traversal and
			// is not meant to be invoked by the provider directly.
			this.owner.VisitErrorStateOptionsKeyword(node, ctx);
		}


		protected override void BeforeChildren(SqlErrorStateOptionsKeyword node, TContext ctx) 
        {
			this.owner.BeforeChildrenErrorStateOptionsKeyword(node, ctx);
		}


		protected override void AfterChildren(SqlErrorStateOptionsKeyword node, TContext ctx) 
        {
			this.owner.AfterChildrenErrorStateOptionsKeyword(node, ctx);
		}


		protected override void EnterNode(SqlErrorStateOptionsKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeErrorStateOptionsKeyword(node, ctx);
		}


		protected override void ExitNode(SqlErrorStateOptionsKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeErrorStateOptionsKeyword(node, ctx);
		}
    }

    #endregion

	#region ExecuteExecKeywordDelegate

    /// <summary>
    /// Relays SqlExecuteExecKeyword events to the provider's ExecuteExecKeyword methods.
    /// </summary>
    private class ExecuteExecKeywordDelegate : AstDelegate<SqlExecuteExecKeyword, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// Taking the provider explicitly, instead of relying on shared static state, lets separate
		/// provider instances each have their own delegates.
		/// </summary>
		public ExecuteExecKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		protected override void Visit(SqlExecuteExecKeyword node, TContext ctx) 
        {
			this.owner.VisitExecuteExecKeyword(node, ctx);
		}


		protected override void BeforeChildren(SqlExecuteExecKeyword node, TContext ctx) 
        {
			this.owner.BeforeChildrenExecuteExecKeyword(node, ctx);
		}


		protected override void AfterChildren(SqlExecuteExecKeyword node, TContext ctx) 
        {
			this.owner.AfterChildrenExecuteExecKeyword(node, ctx);
		}


		protected override void EnterNode(SqlExecuteExecKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeExecuteExecKeyword(node, ctx);
		}


		protected override void ExitNode(SqlExecuteExecKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeExecuteExecKeyword(node, ctx);
		}
    }

    #endregion

	#region FinalInstantiableKeywordDelegate

    /// <summary>
    /// Relays events for SqlFinalInstantiableKeyword nodes. The private access keeps the class out
    /// of the public API, so its shape can change without affecting callers outside the provider.
    /// </summary>
    private class FinalInstantiableKeywordDelegate : AstDelegate<SqlFinalInstantiableKeyword, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;

		public FinalInstantiableKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		protected override void Visit(SqlFinalInstantiableKeyword node, TContext ctx) 
        {
			// A single statement with no guard means an empty provider method makes this hook a
			// no-op for the node type.
			this.owner.VisitFinalInstantiableKeyword(node, ctx);
		}


		protected override void BeforeChildren(SqlFinalInstantiableKeyword node, TContext ctx) 
        {
			this.owner.BeforeChildrenFinalInstantiableKeyword(node, ctx);
		}


		protected override void AfterChildren(SqlFinalInstantiableKeyword node, TContext ctx) 
        {
			this.owner.AfterChildrenFinalInstantiableKeyword(node, ctx);
		}


		protected override void EnterNode(SqlFinalInstantiableKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeFinalInstantiableKeyword(node, ctx);
		}


		protected override void ExitNode(SqlFinalInstantiableKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeFinalInstantiableKeyword(node, ctx);
		}
    }

    #endregion

	#region FirstNextKeywordDelegate

    /// <summary>
    /// Relays SqlFirstNextKeyword events to the provider's FirstNextKeyword methods.
    /// </summary>
    private class FirstNextKeywordDelegate : AstDelegate<SqlFirstNextKeyword, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;

		public FirstNextKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		protected override void Visit(SqlFirstNextKeyword node, TContext ctx) 
        {
			this.owner.VisitFirstNextKeyword(node, ctx);
		}


		protected override void BeforeChildren(SqlFirstNextKeyword node, TContext ctx) 
        {
			this.owner.BeforeChildrenFirstNextKeyword(node, ctx);
		}


		protected override void AfterChildren(SqlFirstNextKeyword node, TContext ctx) 
        {
			this.owner.AfterChildrenFirstNextKeyword(node, ctx);
		}


		protected override void EnterNode(SqlFirstNextKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeFirstNextKeyword(node, ctx);
		}


		protected override void ExitNode(SqlFirstNextKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeFirstNextKeyword(node, ctx);
		}
    }

    #endregion

	#region FlowInterruptionActionDelegate

    /// <summary>
    /// Relays events for SqlFlowInterruptionAction nodes. Unlike its neighbours, the node type name
    /// has no Keyword suffix, so the provider methods are named VisitFlowInterruptionAction and so
    /// on, without Keyword.
    /// </summary>
    private class FlowInterruptionActionDelegate : AstDelegate<SqlFlowInterruptionAction, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;

		public FlowInterruptionActionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		protected override void Visit(SqlFlowInterruptionAction node, TContext ctx) 
        {
			// Follow the exact node type name when adding provider methods for this delegate;
			// appending Keyword would produce a method this call does not use.
			this.owner.VisitFlowInterruptionAction(node, ctx);
		}


		protected override void BeforeChildren(SqlFlowInterruptionAction node, TContext ctx) 
        {
			this.owner.BeforeChildrenFlowInterruptionAction(node, ctx);
		}


		protected override void AfterChildren(SqlFlowInterruptionAction node, TContext ctx) 
        {
			this.owner.AfterChildrenFlowInterruptionAction(node, ctx);
		}


		protected override void EnterNode(SqlFlowInterruptionAction node, TContext ctx) 
        {
			this.owner.EnterNodeFlowInterruptionAction(node, ctx);
		}


		protected override void ExitNode(SqlFlowInterruptionAction node, TContext ctx) 
        {
			this.owner.ExitNodeFlowInterruptionAction(node, ctx);
		}
    }

    #endregion

	#region FromOrInKeywordDelegate

    /// <summary>
    /// Handles SqlFromOrInKeyword nodes, a separate type from the SqlFromToKeyword handled by the
    /// next delegate.
    /// </summary>
    private class FromOrInKeywordDelegate : AstDelegate<SqlFromOrInKeyword, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;

		public FromOrInKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		protected override void Visit(SqlFromOrInKeyword node, TContext ctx) 
        {
			// Calls the FromOrIn family; the FromTo methods are reached only through the next
			// delegate.
			this.owner.VisitFromOrInKeyword(node, ctx);
		}


		protected override void BeforeChildren(SqlFromOrInKeyword node, TContext ctx) 
        {
			this.owner.BeforeChildrenFromOrInKeyword(node, ctx);
		}


		protected override void AfterChildren(SqlFromOrInKeyword node, TContext ctx) 
        {
			this.owner.AfterChildrenFromOrInKeyword(node, ctx);
		}


		protected override void EnterNode(SqlFromOrInKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeFromOrInKeyword(node, ctx);
		}


		protected override void ExitNode(SqlFromOrInKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeFromOrInKeyword(node, ctx);
		}
    }

    #endregion

	#region FromToKeywordDelegate

    /// <summary>
    /// Handles SqlFromToKeyword nodes with the provider's FromToKeyword methods.
    /// </summary>
    private class FromToKeywordDelegate : AstDelegate<SqlFromToKeyword, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;

		public FromToKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		protected override void Visit(SqlFromToKeyword node, TContext ctx) 
        {
			this.owner.VisitFromToKeyword(node, ctx);
		}


		protected override void BeforeChildren(SqlFromToKeyword node, TContext ctx) 
        {
			this.owner.BeforeChildrenFromToKeyword(node, ctx);
		}


		protected override void AfterChildren(SqlFromToKeyword node, TContext ctx) 
        {
			this.owner.AfterChildrenFromToKeyword(node, ctx);
		}


		protected override void EnterNode(SqlFromToKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeFromToKeyword(node, ctx);
		}


		protected override void ExitNode(SqlFromToKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeFromToKeyword(node, ctx);
		}
    }

    #endregion

	#region IncludeExcludeKeywordDelegate

    /// <summary>
    /// Handles SqlIncludeExcludeKeyword, while the next delegate handles the separate
    /// SqlIncludingOrExcludingKeyword type; each has its own set of five provider methods.
    /// </summary>
    private class IncludeExcludeKeywordDelegate : AstDelegate<SqlIncludeExcludeKeyword, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;

		public IncludeExcludeKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		protected override void Visit(SqlIncludeExcludeKeyword node, TContext ctx) 
        {
			this.owner.VisitIncludeExcludeKeyword(node, ctx);
		}


		protected override void BeforeChildren(SqlIncludeExcludeKeyword node, TContext ctx) 
        {
			this.owner.BeforeChildrenIncludeExcludeKeyword(node, ctx);
		}


		protected override void AfterChildren(SqlIncludeExcludeKeyword node, TContext ctx) 
        {
			this.owner.AfterChildrenIncludeExcludeKeyword(node, ctx);
		}


		protected override void EnterNode(SqlIncludeExcludeKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeIncludeExcludeKeyword(node, ctx);
		}


		protected override void ExitNode(SqlIncludeExcludeKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeIncludeExcludeKeyword(node, ctx);
		}
    }

    #endregion

	#region IncludingOrExcludingKeywordDelegate

    /// <summary>
    /// Handles SqlIncludingOrExcludingKeyword nodes. Its provider methods include OrExcluding in
    /// the name, which sets them apart from the IncludeExclude family above.
    /// </summary>
    private class IncludingOrExcludingKeywordDelegate : AstDelegate<SqlIncludingOrExcludingKeyword, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;

		public IncludingOrExcludingKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		protected override void Visit(SqlIncludingOrExcludingKeyword node, TContext ctx) 
        {
			this.owner.VisitIncludingOrExcludingKeyword(node, ctx);
		}


		protected override void BeforeChildren(SqlIncludingOrExcludingKeyword node, TContext ctx) 
        {
			this.owner.BeforeChildrenIncludingOrExcludingKeyword(node, ctx);
		}


		protected override void AfterChildren(SqlIncludingOrExcludingKeyword node, TContext ctx) 
        {
			this.owner.AfterChildrenIncludingOrExcludingKeyword(node, ctx);
		}


		protected override void EnterNode(SqlIncludingOrExcludingKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeIncludingOrExcludingKeyword(node, ctx);
		}


		protected override void ExitNode(SqlIncludingOrExcludingKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeIncludingOrExcludingKeyword(node, ctx);
		}
    }

    #endregion

	#region InstanceStaticConstructorKeywordDelegate

    /// <summary>
    /// Relays events for SqlInstanceStaticConstructorKeyword nodes to the matching provider
    /// methods.
    /// </summary>
    private class InstanceStaticConstructorKeywordDelegate : AstDelegate<SqlInstanceStaticConstructorKeyword, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;

		public InstanceStaticConstructorKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		protected override void Visit(SqlInstanceStaticConstructorKeyword node, TContext ctx) 
        {
			// Because owner is the only route to the handler, replacing the provider instance
			// requires a new delegate; the field cannot be pointed elsewhere later.
			this.owner.VisitInstanceStaticConstructorKeyword(node, ctx);
		}


		protected override void BeforeChildren(SqlInstanceStaticConstructorKeyword node, TContext ctx) 
        {
			this.owner.BeforeChildrenInstanceStaticConstructorKeyword(node, ctx);
		}


		protected override void AfterChildren(SqlInstanceStaticConstructorKeyword node, TContext ctx) 
        {
			this.owner.AfterChildrenInstanceStaticConstructorKeyword(node, ctx);
		}


		protected override void EnterNode(SqlInstanceStaticConstructorKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeInstanceStaticConstructorKeyword(node, ctx);
		}


		protected override void ExitNode(SqlInstanceStaticConstructorKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeInstanceStaticConstructorKeyword(node, ctx);
		}
    }

    #endregion

	#region KeepOmitKeywordDelegate

    /// <summary>
    /// Relays SqlKeepOmitKeyword events to the provider's KeepOmitKeyword methods.
    /// </summary>
    private class KeepOmitKeywordDelegate : AstDelegate<SqlKeepOmitKeyword, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;

		public KeepOmitKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		protected override void Visit(SqlKeepOmitKeyword node, TContext ctx) 
        {
			this.owner.VisitKeepOmitKeyword(node, ctx);
		}


		protected override void BeforeChildren(SqlKeepOmitKeyword node, TContext ctx) 
        {
			this.owner.BeforeChildrenKeepOmitKeyword(node, ctx);
		}


		protected override void AfterChildren(SqlKeepOmitKeyword node, TContext ctx) 
        {
			this.owner.AfterChildrenKeepOmitKeyword(node, ctx);
		}


		protected override void EnterNode(SqlKeepOmitKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeKeepOmitKeyword(node, ctx);
		}


		protected override void ExitNode(SqlKeepOmitKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeKeepOmitKeyword(node, ctx);
		}
    }

    #endregion

	#region KeywordDelegate

    /// <summary>
    /// Bound to SqlKeyword itself, forwarding to provider methods named with the plain Keyword
    /// suffix. This class only relays; it does not choose which delegate a given node is handed to.
    /// </summary>
    private class KeywordDelegate : AstDelegate<SqlKeyword, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;

		public KeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}
		

		protected override void Visit(SqlKeyword node, TContext ctx) 
        {
			// VisitKeyword receives the node typed as SqlKeyword, so code there sees only members
			// available on that type.
			this.owner.VisitKeyword(node, ctx);
		}


		protected override void BeforeChildren(SqlKeyword node, TContext ctx) 
        {
			this.owner.BeforeChildrenKeyword(node, ctx);
		}


		protected override void AfterChildren(SqlKeyword node, TContext ctx) 
        {
			this.owner.AfterChildrenKeyword(node, ctx);
		}


		protected override void EnterNode(SqlKeyword node, TContext ctx) 
        {
			this.owner.EnterNodeKeyword(node, ctx);
		}


		protected override void ExitNode(SqlKeyword node, TContext ctx) 
        {
			this.owner.ExitNodeKeyword(node, ctx);
		}
    }

    #endregion

	#region LanguageNameKeywordDelegate

    private partial class LanguageNameKeywordDelegate : AstDelegate<SqlLanguageNameKeyword, TContext>
    {
        /// <summary>
        /// Readonly, so only a constructor of this class can assign it; the hooks of this delegate
        /// reach the provider for SqlLanguageNameKeyword nodes through this reference.
        /// </summary>
        private readonly SqlDelegateProvider<TContext> owner;
    }

    #endregion
}
