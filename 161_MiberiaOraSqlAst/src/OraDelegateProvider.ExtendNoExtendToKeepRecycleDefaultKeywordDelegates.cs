/*
 * Routes visitor callbacks for a group of Ora keyword and name nodes back to the enclosing
 * OraDelegateProvider. Most nested classes derive from AstDelegate for one node type and override
 * Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. Each hook calls the provider
 * method named from the hook name plus the node name, passing the same node and context along
 * unchanged. Apart from the provider reference, the delegates keep no state, so whatever a
 * traversal accumulates travels in TContext or lives in the provider. The AstDelegate base, not
 * these classes, decides when and in what order the hooks fire.
 */
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		private partial class ErrorNullDefaultKeywordDelegate : AstDelegate<OraErrorNullDefaultKeyword, TContext>
		{
			/// <summary>
			/// This part of the partial class covers four hooks for OraErrorNullDefaultKeyword,
			/// each a single call through owner to the provider method of the matching name.
			/// </summary>
			protected override void BeforeChildren(OraErrorNullDefaultKeyword node, TContext ctx)
			{
				// The node reaches the provider with its static type OraErrorNullDefaultKeyword,
				// so the provider method needs no cast.
				owner.BeforeChildrenErrorNullDefaultKeyword(node, ctx);
			}
			protected override void AfterChildren(OraErrorNullDefaultKeyword node, TContext ctx)
			{
				// Exceptions from the provider method are not caught here, so they propagate to
				// whatever invoked the hook.
				owner.AfterChildrenErrorNullDefaultKeyword(node, ctx);
			}
			protected override void EnterNode(OraErrorNullDefaultKeyword node, TContext ctx)
			{
				owner.EnterNodeErrorNullDefaultKeyword(node, ctx);
			}
			protected override void ExitNode(OraErrorNullDefaultKeyword node, TContext ctx)
			{
				owner.ExitNodeErrorNullDefaultKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Forwards every hook for OraExtendNoExtendKeyword to the provider, which holds all
		/// behaviour for this node; the delegate itself adds none.
		/// </summary>
		private class ExtendNoExtendKeywordDelegate : AstDelegate<OraExtendNoExtendKeyword, TContext>
		{
			/// <summary>
			/// Set once in the constructor and readonly, so this delegate stays bound to a single
			/// provider instance for its whole life.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;
			
			/// <summary>
			/// The request goes to the AstDelegate base, and the provider is kept so each hook
			/// below can reach its matching provider method.
			/// </summary>
			public ExtendNoExtendKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			/// <summary>
			/// Visit forwards to VisitExtendNoExtendKeyword. If that provider method is renamed,
			/// this call stops compiling, so the break shows up at build time rather than as a
			/// silent skip.
			/// </summary>
			protected override void Visit(OraExtendNoExtendKeyword node, TContext ctx) {
				owner.VisitExtendNoExtendKeyword(node, ctx);
			}
			protected override void BeforeChildren(OraExtendNoExtendKeyword node, TContext ctx)
			{
				// Because each hook body is one call, the provider's hooks for this node run in
				// exactly the order in which the base invokes these overrides.
				owner.BeforeChildrenExtendNoExtendKeyword(node, ctx);
			}
			protected override void AfterChildren(OraExtendNoExtendKeyword node, TContext ctx)
			{
				owner.AfterChildrenExtendNoExtendKeyword(node, ctx);
			}
			protected override void EnterNode(OraExtendNoExtendKeyword node, TContext ctx)
			{
				owner.EnterNodeExtendNoExtendKeyword(node, ctx);
			}
			protected override void ExitNode(OraExtendNoExtendKeyword node, TContext ctx)
			{
				owner.ExitNodeExtendNoExtendKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraFirstAllKeyword, built to the same shape: a provider and request in the
		/// constructor, then one forwarding call per hook.
		/// </summary>
		private class FirstAllKeywordDelegate : AstDelegate<OraFirstAllKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			
			/// <summary>
			/// A null owner is not checked here; the first hook that fires would then throw a
			/// NullReferenceException.
			/// </summary>
			public FirstAllKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			/// <summary>
			/// The node is passed on as received; no null check or filtering happens in the
			/// delegate.
			/// </summary>
			protected override void Visit(OraFirstAllKeyword node, TContext ctx) {
				owner.VisitFirstAllKeyword(node, ctx);
			}
			protected override void BeforeChildren(OraFirstAllKeyword node, TContext ctx)
			{
				owner.BeforeChildrenFirstAllKeyword(node, ctx);
			}
			protected override void AfterChildren(OraFirstAllKeyword node, TContext ctx)
			{
				owner.AfterChildrenFirstAllKeyword(node, ctx);
			}
			protected override void EnterNode(OraFirstAllKeyword node, TContext ctx)
			{
				owner.EnterNodeFirstAllKeyword(node, ctx);
			}
			protected override void ExitNode(OraFirstAllKeyword node, TContext ctx)
			{
				owner.ExitNodeFirstAllKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraFirstOrLastKeyword; its five overrides map one to one onto the
		/// provider's VisitFirstOrLastKeyword, BeforeChildren…, AfterChildren…, EnterNode… and
		/// ExitNode… methods.
		/// </summary>
		private class FirstOrLastKeywordDelegate : AstDelegate<OraFirstOrLastKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			
			public FirstOrLastKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			protected override void Visit(OraFirstOrLastKeyword node, TContext ctx) {
				owner.VisitFirstOrLastKeyword(node, ctx);
			}
			/// <summary>
			/// As a nested class, this delegate can call provider members whatever their access
			/// level, since C# gives nested types access to the enclosing type's private members.
			/// </summary>
			protected override void BeforeChildren(OraFirstOrLastKeyword node, TContext ctx)
			{
				owner.BeforeChildrenFirstOrLastKeyword(node, ctx);
			}
			protected override void AfterChildren(OraFirstOrLastKeyword node, TContext ctx)
			{
				owner.AfterChildrenFirstOrLastKeyword(node, ctx);
			}
			protected override void EnterNode(OraFirstOrLastKeyword node, TContext ctx)
			{
				owner.EnterNodeFirstOrLastKeyword(node, ctx);
			}
			protected override void ExitNode(OraFirstOrLastKeyword node, TContext ctx)
			{
				owner.ExitNodeFirstOrLastKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraFollowsPrecedesKeyword. It holds no mutable state, so nothing has to be
		/// reset between the nodes it handles.
		/// </summary>
		private class FollowsPrecedesKeywordDelegate : AstDelegate<OraFollowsPrecedesKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			
			public FollowsPrecedesKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			/// <summary>
			/// ctx is handed over as a plain parameter. If TContext is a value type, the provider
			/// method gets a copy, and changes it makes do not carry into later hooks.
			/// </summary>
			protected override void Visit(OraFollowsPrecedesKeyword node, TContext ctx) {
				owner.VisitFollowsPrecedesKeyword(node, ctx);
			}
			protected override void BeforeChildren(OraFollowsPrecedesKeyword node, TContext ctx)
			{
				owner.BeforeChildrenFollowsPrecedesKeyword(node, ctx);
			}
			protected override void AfterChildren(OraFollowsPrecedesKeyword node, TContext ctx)
			{
				owner.AfterChildrenFollowsPrecedesKeyword(node, ctx);
			}
			protected override void EnterNode(OraFollowsPrecedesKeyword node, TContext ctx)
			{
				owner.EnterNodeFollowsPrecedesKeyword(node, ctx);
			}
			protected override void ExitNode(OraFollowsPrecedesKeyword node, TContext ctx)
			{
				owner.ExitNodeFollowsPrecedesKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraForceValidateKeyword, forwarding each of its hooks to the provider
		/// method named after that hook.
		/// </summary>
		private class ForceValidateKeywordDelegate : AstDelegate<OraForceValidateKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			
			/// <summary>
			/// owner shares the enclosing type's TContext, so the context type the base delivers
			/// always matches what the provider methods accept.
			/// </summary>
			public ForceValidateKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			protected override void Visit(OraForceValidateKeyword node, TContext ctx) {
				owner.VisitForceValidateKeyword(node, ctx);
			}
			protected override void BeforeChildren(OraForceValidateKeyword node, TContext ctx)
			{
				owner.BeforeChildrenForceValidateKeyword(node, ctx);
			}
			protected override void AfterChildren(OraForceValidateKeyword node, TContext ctx)
			{
				owner.AfterChildrenForceValidateKeyword(node, ctx);
			}
			protected override void EnterNode(OraForceValidateKeyword node, TContext ctx)
			{
				owner.EnterNodeForceValidateKeyword(node, ctx);
			}
			protected override void ExitNode(OraForceValidateKeyword node, TContext ctx)
			{
				owner.ExitNodeForceValidateKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraForCompressKeyword; like its siblings, it only turns the generic
		/// AstDelegate hooks into calls on node-specific provider methods.
		/// </summary>
		private class ForCompressKeywordDelegate : AstDelegate<OraForCompressKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			
			public ForCompressKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			protected override void Visit(OraForCompressKeyword node, TContext ctx) {
				owner.VisitForCompressKeyword(node, ctx);
			}
			protected override void BeforeChildren(OraForCompressKeyword node, TContext ctx)
			{
				owner.BeforeChildrenForCompressKeyword(node, ctx);
			}
			/// <summary>
			/// AfterChildren and BeforeChildren go to separate provider methods, so work tied to
			/// the node's children can be split around them in the provider.
			/// </summary>
			protected override void AfterChildren(OraForCompressKeyword node, TContext ctx)
			{
				owner.AfterChildrenForCompressKeyword(node, ctx);
			}
			protected override void EnterNode(OraForCompressKeyword node, TContext ctx)
			{
				owner.EnterNodeForCompressKeyword(node, ctx);
			}
			protected override void ExitNode(OraForCompressKeyword node, TContext ctx)
			{
				owner.ExitNodeForCompressKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraForwardReverseKeyword, one forwarding call per hook, with node and ctx
		/// passed through untouched.
		/// </summary>
		private class ForwardReverseKeywordDelegate : AstDelegate<OraForwardReverseKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			
			public ForwardReverseKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			/// <summary>
			/// The delegate returns nothing, so any result of visiting this node has to be recorded
			/// in ctx or in the provider.
			/// </summary>
			protected override void Visit(OraForwardReverseKeyword node, TContext ctx) {
				owner.VisitForwardReverseKeyword(node, ctx);
			}
			protected override void BeforeChildren(OraForwardReverseKeyword node, TContext ctx)
			{
				owner.BeforeChildrenForwardReverseKeyword(node, ctx);
			}
			protected override void AfterChildren(OraForwardReverseKeyword node, TContext ctx)
			{
				owner.AfterChildrenForwardReverseKeyword(node, ctx);
			}
			protected override void EnterNode(OraForwardReverseKeyword node, TContext ctx)
			{
				owner.EnterNodeForwardReverseKeyword(node, ctx);
			}
			protected override void ExitNode(OraForwardReverseKeyword node, TContext ctx)
			{
				owner.ExitNodeForwardReverseKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraFullLeftRightKeyword, in the same pattern: no logic of its own and a
		/// single provider call in each override.
		/// </summary>
		private class FullLeftRightKeywordDelegate : AstDelegate<OraFullLeftRightKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			
			public FullLeftRightKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			protected override void Visit(OraFullLeftRightKeyword node, TContext ctx) {
				owner.VisitFullLeftRightKeyword(node, ctx);
			}
			protected override void BeforeChildren(OraFullLeftRightKeyword node, TContext ctx)
			{
				// Any change to how this node is handled belongs in the provider's
				// FullLeftRightKeyword methods, not here, because this override only forwards.
				owner.BeforeChildrenFullLeftRightKeyword(node, ctx);
			}
			protected override void AfterChildren(OraFullLeftRightKeyword node, TContext ctx)
			{
				owner.AfterChildrenFullLeftRightKeyword(node, ctx);
			}
			protected override void EnterNode(OraFullLeftRightKeyword node, TContext ctx)
			{
				owner.EnterNodeFullLeftRightKeyword(node, ctx);
			}
			protected override void ExitNode(OraFullLeftRightKeyword node, TContext ctx)
			{
				owner.ExitNodeFullLeftRightKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraGlobalOrLocalKeyword; the five hook overrides forward to the provider's
		/// GlobalOrLocalKeyword methods.
		/// </summary>
		private class GlobalOrLocalKeywordDelegate : AstDelegate<OraGlobalOrLocalKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			
			/// <summary>
			/// Each delegate instance is tied to the request passed to its base, so a delegate
			/// serves whatever request it was built with.
			/// </summary>
			public GlobalOrLocalKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			protected override void Visit(OraGlobalOrLocalKeyword node, TContext ctx) {
				owner.VisitGlobalOrLocalKeyword(node, ctx);
			}
			protected override void BeforeChildren(OraGlobalOrLocalKeyword node, TContext ctx)
			{
				owner.BeforeChildrenGlobalOrLocalKeyword(node, ctx);
			}
			protected override void AfterChildren(OraGlobalOrLocalKeyword node, TContext ctx)
			{
				owner.AfterChildrenGlobalOrLocalKeyword(node, ctx);
			}
			protected override void EnterNode(OraGlobalOrLocalKeyword node, TContext ctx)
			{
				owner.EnterNodeGlobalOrLocalKeyword(node, ctx);
			}
			protected override void ExitNode(OraGlobalOrLocalKeyword node, TContext ctx)
			{
				owner.ExitNodeGlobalOrLocalKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraHashListRangeKeyword, mapping its hooks onto the provider's
		/// HashListRangeKeyword methods with no extra steps.
		/// </summary>
		private class HashListRangeKeywordDelegate : AstDelegate<OraHashListRangeKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			
			public HashListRangeKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			protected override void Visit(OraHashListRangeKeyword node, TContext ctx) {
				owner.VisitHashListRangeKeyword(node, ctx);
			}
			protected override void BeforeChildren(OraHashListRangeKeyword node, TContext ctx)
			{
				owner.BeforeChildrenHashListRangeKeyword(node, ctx);
			}
			protected override void AfterChildren(OraHashListRangeKeyword node, TContext ctx)
			{
				owner.AfterChildrenHashListRangeKeyword(node, ctx);
			}
			protected override void EnterNode(OraHashListRangeKeyword node, TContext ctx)
			{
				// EnterNode and ExitNode forward separately, so the provider can pair setup and
				// teardown for this node across the two calls.
				owner.EnterNodeHashListRangeKeyword(node, ctx);
			}
			protected override void ExitNode(OraHashListRangeKeyword node, TContext ctx)
			{
				owner.ExitNodeHashListRangeKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraHierFunctionName. It is a name node, not a keyword, but its forwarding
		/// works the same way as the keyword delegates.
		/// </summary>
		private class HierFunctionNameDelegate : AstDelegate<OraHierFunctionName, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			
			public HierFunctionNameDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			/// <summary>
			/// Forwards to VisitHierFunctionName; the provider method's name follows the node type
			/// name without the Ora prefix.
			/// </summary>
			protected override void Visit(OraHierFunctionName node, TContext ctx) {
				owner.VisitHierFunctionName(node, ctx);
			}
			protected override void BeforeChildren(OraHierFunctionName node, TContext ctx)
			{
				owner.BeforeChildrenHierFunctionName(node, ctx);
			}
			protected override void AfterChildren(OraHierFunctionName node, TContext ctx)
			{
				owner.AfterChildrenHierFunctionName(node, ctx);
			}
			protected override void EnterNode(OraHierFunctionName node, TContext ctx)
			{
				owner.EnterNodeHierFunctionName(node, ctx);
			}
			protected override void ExitNode(OraHierFunctionName node, TContext ctx)
			{
				owner.ExitNodeHierFunctionName(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraHierLeadLagKeyword, with the constructor storing the provider and each
		/// override making one call on it.
		/// </summary>
		private class HierLeadLagKeywordDelegate : AstDelegate<OraHierLeadLagKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			
			public HierLeadLagKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			protected override void Visit(OraHierLeadLagKeyword node, TContext ctx) {
				owner.VisitHierLeadLagKeyword(node, ctx);
			}
			protected override void BeforeChildren(OraHierLeadLagKeyword node, TContext ctx)
			{
				// The provider method runs synchronously inside this hook, so it finishes before
				// control goes back to the base traversal.
				owner.BeforeChildrenHierLeadLagKeyword(node, ctx);
			}
			protected override void AfterChildren(OraHierLeadLagKeyword node, TContext ctx)
			{
				owner.AfterChildrenHierLeadLagKeyword(node, ctx);
			}
			protected override void EnterNode(OraHierLeadLagKeyword node, TContext ctx)
			{
				owner.EnterNodeHierLeadLagKeyword(node, ctx);
			}
			protected override void ExitNode(OraHierLeadLagKeyword node, TContext ctx)
			{
				owner.ExitNodeHierLeadLagKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraHighOrLowKeyword, forwarding each hook to the matching provider method.
		/// </summary>
		private class HighOrLowKeywordDelegate : AstDelegate<OraHighOrLowKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			
			public HighOrLowKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			/// <summary>
			/// The node's contents are not inspected here; any decision about which variant the
			/// node holds is left to the provider.
			/// </summary>
			protected override void Visit(OraHighOrLowKeyword node, TContext ctx) {
				owner.VisitHighOrLowKeyword(node, ctx);
			}
			protected override void BeforeChildren(OraHighOrLowKeyword node, TContext ctx)
			{
				owner.BeforeChildrenHighOrLowKeyword(node, ctx);
			}
			protected override void AfterChildren(OraHighOrLowKeyword node, TContext ctx)
			{
				owner.AfterChildrenHighOrLowKeyword(node, ctx);
			}
			protected override void EnterNode(OraHighOrLowKeyword node, TContext ctx)
			{
				owner.EnterNodeHighOrLowKeyword(node, ctx);
			}
			protected override void ExitNode(OraHighOrLowKeyword node, TContext ctx)
			{
				owner.ExitNodeHighOrLowKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraIdentifierOrIdKeyword, following the same constructor-plus-five-forwards
		/// layout as the other delegates.
		/// </summary>
		private class IdentifierOrIdKeywordDelegate : AstDelegate<OraIdentifierOrIdKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			
			public IdentifierOrIdKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			protected override void Visit(OraIdentifierOrIdKeyword node, TContext ctx) {
				owner.VisitIdentifierOrIdKeyword(node, ctx);
			}
			protected override void BeforeChildren(OraIdentifierOrIdKeyword node, TContext ctx)
			{
				// Hook and provider method pair up by name; keeping that naming lets a reader jump
				// from any override straight to its handler.
				owner.BeforeChildrenIdentifierOrIdKeyword(node, ctx);
			}
			protected override void AfterChildren(OraIdentifierOrIdKeyword node, TContext ctx)
			{
				owner.AfterChildrenIdentifierOrIdKeyword(node, ctx);
			}
			protected override void EnterNode(OraIdentifierOrIdKeyword node, TContext ctx)
			{
				owner.EnterNodeIdentifierOrIdKeyword(node, ctx);
			}
			protected override void ExitNode(OraIdentifierOrIdKeyword node, TContext ctx)
			{
				owner.ExitNodeIdentifierOrIdKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraIgnoreErrorNullKeyword, passing every hook through to the provider's
		/// IgnoreErrorNullKeyword methods.
		/// </summary>
		private class IgnoreErrorNullKeywordDelegate : AstDelegate<OraIgnoreErrorNullKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			
			public IgnoreErrorNullKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			/// <summary>
			/// The same node instance that arrives here is the one the provider sees, so changes
			/// the provider makes to it remain on the tree.
			/// </summary>
			protected override void Visit(OraIgnoreErrorNullKeyword node, TContext ctx) {
				owner.VisitIgnoreErrorNullKeyword(node, ctx);
			}
			protected override void BeforeChildren(OraIgnoreErrorNullKeyword node, TContext ctx)
			{
				owner.BeforeChildrenIgnoreErrorNullKeyword(node, ctx);
			}
			protected override void AfterChildren(OraIgnoreErrorNullKeyword node, TContext ctx)
			{
				owner.AfterChildrenIgnoreErrorNullKeyword(node, ctx);
			}
			protected override void EnterNode(OraIgnoreErrorNullKeyword node, TContext ctx)
			{
				owner.EnterNodeIgnoreErrorNullKeyword(node, ctx);
			}
			protected override void ExitNode(OraIgnoreErrorNullKeyword node, TContext ctx)
			{
				owner.ExitNodeIgnoreErrorNullKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraIgnoreKeepKeyword, one provider call per hook, with no state besides
		/// owner.
		/// </summary>
		private class IgnoreKeepKeywordDelegate : AstDelegate<OraIgnoreKeepKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			
			public IgnoreKeepKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			protected override void Visit(OraIgnoreKeepKeyword node, TContext ctx) {
				owner.VisitIgnoreKeepKeyword(node, ctx);
			}
			protected override void BeforeChildren(OraIgnoreKeepKeyword node, TContext ctx)
			{
				owner.BeforeChildrenIgnoreKeepKeyword(node, ctx);
			}
			protected override void AfterChildren(OraIgnoreKeepKeyword node, TContext ctx)
			{
				// The delegate does not check or guard the return from the provider call, since
				// every provider hook called here returns nothing.
				owner.AfterChildrenIgnoreKeepKeyword(node, ctx);
			}
			protected override void EnterNode(OraIgnoreKeepKeyword node, TContext ctx)
			{
				owner.EnterNodeIgnoreKeepKeyword(node, ctx);
			}
			protected override void ExitNode(OraIgnoreKeepKeyword node, TContext ctx)
			{
				owner.ExitNodeIgnoreKeepKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraImmediateOrDeferredKeyword, forwarding its hooks to the provider
		/// unchanged.
		/// </summary>
		private class ImmediateOrDeferredKeywordDelegate : AstDelegate<OraImmediateOrDeferredKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			
			/// <summary>
			/// The constructor does nothing beyond storing owner and passing request to the base,
			/// so building a delegate runs no provider code.
			/// </summary>
			public ImmediateOrDeferredKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			protected override void Visit(OraImmediateOrDeferredKeyword node, TContext ctx) {
				owner.VisitImmediateOrDeferredKeyword(node, ctx);
			}
			protected override void BeforeChildren(OraImmediateOrDeferredKeyword node, TContext ctx)
			{
				owner.BeforeChildrenImmediateOrDeferredKeyword(node, ctx);
			}
			protected override void AfterChildren(OraImmediateOrDeferredKeyword node, TContext ctx)
			{
				owner.AfterChildrenImmediateOrDeferredKeyword(node, ctx);
			}
			protected override void EnterNode(OraImmediateOrDeferredKeyword node, TContext ctx)
			{
				owner.EnterNodeImmediateOrDeferredKeyword(node, ctx);
			}
			protected override void ExitNode(OraImmediateOrDeferredKeyword node, TContext ctx)
			{
				owner.ExitNodeImmediateOrDeferredKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraIncludeOrExcludeKeyword; the provider's IncludeOrExcludeKeyword methods
		/// receive each hook call.
		/// </summary>
		private class IncludeOrExcludeKeywordDelegate : AstDelegate<OraIncludeOrExcludeKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			
			public IncludeOrExcludeKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			protected override void Visit(OraIncludeOrExcludeKeyword node, TContext ctx) {
				owner.VisitIncludeOrExcludeKeyword(node, ctx);
			}
			protected override void BeforeChildren(OraIncludeOrExcludeKeyword node, TContext ctx)
			{
				// One call and nothing after it, so no delegate step runs once the provider method
				// has returned.
				owner.BeforeChildrenIncludeOrExcludeKeyword(node, ctx);
			}
			protected override void AfterChildren(OraIncludeOrExcludeKeyword node, TContext ctx)
			{
				owner.AfterChildrenIncludeOrExcludeKeyword(node, ctx);
			}
			protected override void EnterNode(OraIncludeOrExcludeKeyword node, TContext ctx)
			{
				owner.EnterNodeIncludeOrExcludeKeyword(node, ctx);
			}
			protected override void ExitNode(OraIncludeOrExcludeKeyword node, TContext ctx)
			{
				owner.ExitNodeIncludeOrExcludeKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraIncrementDecrementKeyword, with the same one-call-per-hook forwarding as
		/// its siblings.
		/// </summary>
		private class IncrementDecrementKeywordDelegate : AstDelegate<OraIncrementDecrementKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			
			public IncrementDecrementKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			protected override void Visit(OraIncrementDecrementKeyword node, TContext ctx) {
				owner.VisitIncrementDecrementKeyword(node, ctx);
			}
			protected override void BeforeChildren(OraIncrementDecrementKeyword node, TContext ctx)
			{
				owner.BeforeChildrenIncrementDecrementKeyword(node, ctx);
			}
			protected override void AfterChildren(OraIncrementDecrementKeyword node, TContext ctx)
			{
				owner.AfterChildrenIncrementDecrementKeyword(node, ctx);
			}
			protected override void EnterNode(OraIncrementDecrementKeyword node, TContext ctx)
			{
				owner.EnterNodeIncrementDecrementKeyword(node, ctx);
			}
			protected override void ExitNode(OraIncrementDecrementKeyword node, TContext ctx)
			{
				owner.ExitNodeIncrementDecrementKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraInsertingDeletingUpdatingKeyword, forwarding each of its five hooks to
		/// the provider method of the same suffix.
		/// </summary>
		private class InsertingDeletingUpdatingKeywordDelegate : AstDelegate<OraInsertingDeletingUpdatingKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			
			public InsertingDeletingUpdatingKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			/// <summary>
			/// Only the node type and the method names differ from the other delegates, so a change
			/// to the forwarding pattern has to be repeated in each class.
			/// </summary>
			protected override void Visit(OraInsertingDeletingUpdatingKeyword node, TContext ctx) {
				owner.VisitInsertingDeletingUpdatingKeyword(node, ctx);
			}
			protected override void BeforeChildren(OraInsertingDeletingUpdatingKeyword node, TContext ctx)
			{
				owner.BeforeChildrenInsertingDeletingUpdatingKeyword(node, ctx);
			}
			protected override void AfterChildren(OraInsertingDeletingUpdatingKeyword node, TContext ctx)
			{
				owner.AfterChildrenInsertingDeletingUpdatingKeyword(node, ctx);
			}
			protected override void EnterNode(OraInsertingDeletingUpdatingKeyword node, TContext ctx)
			{
				owner.EnterNodeInsertingDeletingUpdatingKeyword(node, ctx);
			}
			protected override void ExitNode(OraInsertingDeletingUpdatingKeyword node, TContext ctx)
			{
				owner.ExitNodeInsertingDeletingUpdatingKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraInternalExternalKeyword, whose hooks pass straight to the provider's
		/// InternalExternalKeyword methods.
		/// </summary>
		private class InternalExternalKeywordDelegate : AstDelegate<OraInternalExternalKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			
			public InternalExternalKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			protected override void Visit(OraInternalExternalKeyword node, TContext ctx) {
				owner.VisitInternalExternalKeyword(node, ctx);
			}
			protected override void BeforeChildren(OraInternalExternalKeyword node, TContext ctx)
			{
				owner.BeforeChildrenInternalExternalKeyword(node, ctx);
			}
			protected override void AfterChildren(OraInternalExternalKeyword node, TContext ctx)
			{
				owner.AfterChildrenInternalExternalKeyword(node, ctx);
			}
			protected override void EnterNode(OraInternalExternalKeyword node, TContext ctx)
			{
				owner.EnterNodeInternalExternalKeyword(node, ctx);
			}
			protected override void ExitNode(OraInternalExternalKeyword node, TContext ctx)
			{
				owner.ExitNodeInternalExternalKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraIsAsKeyword, with each override a single call on owner.
		/// </summary>
		private class IsAsKeywordDelegate : AstDelegate<OraIsAsKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			
			public IsAsKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			protected override void Visit(OraIsAsKeyword node, TContext ctx) {
				owner.VisitIsAsKeyword(node, ctx);
			}
			protected override void BeforeChildren(OraIsAsKeyword node, TContext ctx)
			{
				owner.BeforeChildrenIsAsKeyword(node, ctx);
			}
			protected override void AfterChildren(OraIsAsKeyword node, TContext ctx)
			{
				owner.AfterChildrenIsAsKeyword(node, ctx);
			}
			protected override void EnterNode(OraIsAsKeyword node, TContext ctx)
			{
				// ctx is passed through as received, so the provider sees the same context the
				// base supplied to this hook.
				owner.EnterNodeIsAsKeyword(node, ctx);
			}
			protected override void ExitNode(OraIsAsKeyword node, TContext ctx)
			{
				owner.ExitNodeIsAsKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraKeepDropKeyword, forwarding every hook to the provider.
		/// </summary>
		private class KeepDropKeywordDelegate : AstDelegate<OraKeepDropKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			
			public KeepDropKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			protected override void Visit(OraKeepDropKeyword node, TContext ctx) {
				owner.VisitKeepDropKeyword(node, ctx);
			}
			protected override void BeforeChildren(OraKeepDropKeyword node, TContext ctx)
			{
				owner.BeforeChildrenKeepDropKeyword(node, ctx);
			}
			protected override void AfterChildren(OraKeepDropKeyword node, TContext ctx)
			{
				owner.AfterChildrenKeepDropKeyword(node, ctx);
			}
			protected override void EnterNode(OraKeepDropKeyword node, TContext ctx)
			{
				owner.EnterNodeKeepDropKeyword(node, ctx);
			}
			protected override void ExitNode(OraKeepDropKeyword node, TContext ctx)
			{
				owner.ExitNodeKeepDropKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraKeepNoneDefaultKeyword; its hooks pass straight to the provider's
		/// KeepNoneDefaultKeyword methods.
		/// </summary>
		private class KeepNoneDefaultKeywordDelegate : AstDelegate<OraKeepNoneDefaultKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			
			public KeepNoneDefaultKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			protected override void Visit(OraKeepNoneDefaultKeyword node, TContext ctx) {
				owner.VisitKeepNoneDefaultKeyword(node, ctx);
			}
			protected override void BeforeChildren(OraKeepNoneDefaultKeyword node, TContext ctx)
			{
				owner.BeforeChildrenKeepNoneDefaultKeyword(node, ctx);
			}
			protected override void AfterChildren(OraKeepNoneDefaultKeyword node, TContext ctx)
			{
				owner.AfterChildrenKeepNoneDefaultKeyword(node, ctx);
			}
			protected override void EnterNode(OraKeepNoneDefaultKeyword node, TContext ctx)
			{
				owner.EnterNodeKeepNoneDefaultKeyword(node, ctx);
			}
			protected override void ExitNode(OraKeepNoneDefaultKeyword node, TContext ctx)
			{
				owner.ExitNodeKeepNoneDefaultKeyword(node, ctx);
			}
		}

		/// <summary>
		/// Delegate for OraKeepRecycleDefaultKeyword, with the same forwarding layout as every
		/// other full delegate here.
		/// </summary>
		private class KeepRecycleDefaultKeywordDelegate : AstDelegate<OraKeepRecycleDefaultKeyword, TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;
			
			public KeepRecycleDefaultKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}
			/// <summary>
			/// Forwards to VisitKeepRecycleDefaultKeyword, which alone decides what visiting this
			/// node does.
			/// </summary>
			protected override void Visit(OraKeepRecycleDefaultKeyword node, TContext ctx) {
				owner.VisitKeepRecycleDefaultKeyword(node, ctx);
			}
			protected override void BeforeChildren(OraKeepRecycleDefaultKeyword node, TContext ctx)
			{
				owner.BeforeChildrenKeepRecycleDefaultKeyword(node, ctx);
			}
			protected override void AfterChildren(OraKeepRecycleDefaultKeyword node, TContext ctx)
			{
				owner.AfterChildrenKeepRecycleDefaultKeyword(node, ctx);
			}
			protected override void EnterNode(OraKeepRecycleDefaultKeyword node, TContext ctx)
			{
				owner.EnterNodeKeepRecycleDefaultKeyword(node, ctx);
			}
			protected override void ExitNode(OraKeepRecycleDefaultKeyword node, TContext ctx)
			{
				owner.ExitNodeKeepRecycleDefaultKeyword(node, ctx);
			}
		}

		private partial class KeywordDelegate : AstDelegate<OraKeyword, TContext>
		{
			/// <summary>
			/// Readonly reference to the provider through which KeywordDelegate reaches the
			/// provider's methods.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;
		}
	}
}
