/*
 * Routes visitor callbacks for a set of SQL keyword node types to shared handlers, so each type
 * gets its own overridable entry point without duplicating logic. Every method here is protected
 * virtual, takes the typed node plus the caller's TContext, and forwards both unchanged to a more
 * general handler of the same request kind. Almost all types forward to the Keyword handlers;
 * SqlDatetimeFieldKeyword alone forwards to the ExtractKeywordBase handlers. Each method carries a
 * DelegateRequestAttribute with a leading 0, a per-type number and one VisitorRequest member. No
 * handler keeps state of its own, so anything built up during a walk lives in ctx or in the
 * subclass. The using static directive brings the static members and nested types of the
 * non-generic DelegateProviderBase into scope for this file.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
namespace Miberia.AnsiSql.AST
{
	public abstract partial class SqlDelegateProvider<TContext>
		: Zenletia.Common.Tools.DelegateProviderBase<TContext>
	{
		/// <summary>
		/// Exit handler for SqlConditionHandlerKeyword, tagged 906. In this file no two methods
		/// share both the tag number and the VisitorRequest member, so the pair picks out exactly
		/// one method. Overriding this method changes exit handling for this node type only; other
		/// keyword types still reach ExitNodeKeyword through their own methods.
		/// </summary>
		[DelegateRequestAttribute(0, 906, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeConditionHandlerKeyword(SqlConditionHandlerKeyword node, TContext ctx)
		{
			// The call compiles only because SqlConditionHandlerKeyword converts implicitly to the
			// node parameter of ExitNodeKeyword. An override that skips
			// base.ExitNodeConditionHandlerKeyword drops the shared keyword exit behaviour for
			// this type.
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// SqlConditionHandlerValueKeyword gets all five request kinds under tag 907: Visit,
		/// BeforeChildren, AfterChildren, EnterNode and ExitNode. Each forwards to the Keyword
		/// handler with the same request name, so a new override should match its request kind to
		/// the one named in its attribute.
		/// </summary>
		[DelegateRequestAttribute(0, 907, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitConditionHandlerValueKeyword(SqlConditionHandlerValueKeyword node, TContext ctx)
		{
			// ctx is passed through untouched, so the Keyword handler sees the same context object
			// the visitor supplied for this node.
			VisitKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 907, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenConditionHandlerValueKeyword(SqlConditionHandlerValueKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		/// <summary>
		/// The AfterChildren hook forwards to AfterChildrenKeyword, not BeforeChildrenKeyword.
		/// Swapping the two would run the shared keyword logic on the wrong side of the child
		/// traversal.
		/// </summary>
		[DelegateRequestAttribute(0, 907, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenConditionHandlerValueKeyword(SqlConditionHandlerValueKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 907, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeConditionHandlerValueKeyword(SqlConditionHandlerValueKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 907, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeConditionHandlerValueKeyword(SqlConditionHandlerValueKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// SqlContinueRestartKeyword, tag 908. Suppose a subclass overrides only
		/// VisitContinueRestartKeyword. Visit handling then changes for this type alone, while its
		/// BeforeChildren, AfterChildren, EnterNode and ExitNode requests still reach the generic
		/// keyword handlers below.
		/// </summary>
		[DelegateRequestAttribute(0, 908, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitContinueRestartKeyword(SqlContinueRestartKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 908, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenContinueRestartKeyword(SqlContinueRestartKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 908, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenContinueRestartKeyword(SqlContinueRestartKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 908, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeContinueRestartKeyword(SqlContinueRestartKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 908, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeContinueRestartKeyword(SqlContinueRestartKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// SqlCrossOuterKeyword, tag 909, follows the same five-way forwarding. Because every
		/// method is virtual, a subclass can specialise any single request kind for this type
		/// without touching the others.
		/// </summary>
		[DelegateRequestAttribute(0, 909, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitCrossOuterKeyword(SqlCrossOuterKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 909, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCrossOuterKeyword(SqlCrossOuterKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 909, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCrossOuterKeyword(SqlCrossOuterKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 909, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCrossOuterKeyword(SqlCrossOuterKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		/// <summary>
		/// This is the last handler for tag 909. The next group uses 38, which falls outside the
		/// 906–923 run the other types use, so tags in this file are not one contiguous sequence.
		/// </summary>
		[DelegateRequestAttribute(0, 909, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCrossOuterKeyword(SqlCrossOuterKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// SqlDatetimeFieldKeyword, tag 38, is the one group here that forwards to the
		/// ExtractKeywordBase handlers instead of the Keyword handlers. Changing a Keyword handler
		/// therefore does not reach this type through these methods. Do not confuse it with
		/// SqlDateTimeKeyword at tag 910, which uses the Keyword family.
		/// </summary>
		[DelegateRequestAttribute(0, 38, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitDatetimeFieldKeyword(SqlDatetimeFieldKeyword node, TContext ctx)
		{
			// The node must convert implicitly to the parameter type of VisitExtractKeywordBase.
			// Changing SqlDatetimeFieldKeyword's base type could break this call at compile time.
			VisitExtractKeywordBase(node, ctx);
		}

		[DelegateRequestAttribute(0, 38, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDatetimeFieldKeyword(SqlDatetimeFieldKeyword node, TContext ctx)
		{
			BeforeChildrenExtractKeywordBase(node, ctx);
		}

		[DelegateRequestAttribute(0, 38, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDatetimeFieldKeyword(SqlDatetimeFieldKeyword node, TContext ctx)
		{
			AfterChildrenExtractKeywordBase(node, ctx);
		}

		[DelegateRequestAttribute(0, 38, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDatetimeFieldKeyword(SqlDatetimeFieldKeyword node, TContext ctx)
		{
			EnterNodeExtractKeywordBase(node, ctx);
		}

		[DelegateRequestAttribute(0, 38, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDatetimeFieldKeyword(SqlDatetimeFieldKeyword node, TContext ctx)
		{
			// Even the exit hook stays within the ExtractKeywordBase family, so all five request
			// kinds for this type take one consistent route.
			ExitNodeExtractKeywordBase(node, ctx);
		}

		/// <summary>
		/// SqlDateTimeKeyword, tag 910, differs from SqlDatetimeFieldKeyword only in the letter
		/// case of its name. It has a separate tag and forwards to the Keyword handlers, so
		/// overriding one group leaves the other unchanged.
		/// </summary>
		[DelegateRequestAttribute(0, 910, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitDateTimeKeyword(SqlDateTimeKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 910, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDateTimeKeyword(SqlDateTimeKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 910, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDateTimeKeyword(SqlDateTimeKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 910, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDateTimeKeyword(SqlDateTimeKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 910, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDateTimeKeyword(SqlDateTimeKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// SqlDeclareOrExceptionKeyword, tag 911. Each of the five methods forwards to the matching
		/// Keyword handler, giving this type default keyword behaviour unless a subclass overrides
		/// a specific request.
		/// </summary>
		[DelegateRequestAttribute(0, 911, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitDeclareOrExceptionKeyword(SqlDeclareOrExceptionKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 911, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDeclareOrExceptionKeyword(SqlDeclareOrExceptionKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 911, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDeclareOrExceptionKeyword(SqlDeclareOrExceptionKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 911, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDeclareOrExceptionKeyword(SqlDeclareOrExceptionKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 911, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDeclareOrExceptionKeyword(SqlDeclareOrExceptionKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// SqlDeferredImmediateKeyword, tag 912, uses the same forwarding pattern. Tags rise by one
		/// for each node type in the 906–923 run, so in that run a tag identifies its node type.
		/// </summary>
		[DelegateRequestAttribute(0, 912, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitDeferredImmediateKeyword(SqlDeferredImmediateKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 912, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDeferredImmediateKeyword(SqlDeferredImmediateKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 912, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDeferredImmediateKeyword(SqlDeferredImmediateKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 912, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDeferredImmediateKeyword(SqlDeferredImmediateKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 912, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDeferredImmediateKeyword(SqlDeferredImmediateKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// SqlDeletePreserveKeyword, tag 913. An override here can call
		/// base.VisitDeletePreserveKeyword to keep the shared keyword handling and then add
		/// type-specific work before or after it.
		/// </summary>
		[DelegateRequestAttribute(0, 913, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitDeletePreserveKeyword(SqlDeletePreserveKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 913, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDeletePreserveKeyword(SqlDeletePreserveKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 913, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDeletePreserveKeyword(SqlDeletePreserveKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 913, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDeletePreserveKeyword(SqlDeletePreserveKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 913, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDeletePreserveKeyword(SqlDeletePreserveKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// SqlDepthBreadthKeyword, tag 914. All five hooks are thin forwards, so the observable
		/// behaviour for this type is exactly that of the Keyword handlers until something
		/// overrides them.
		/// </summary>
		[DelegateRequestAttribute(0, 914, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitDepthBreadthKeyword(SqlDepthBreadthKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 914, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDepthBreadthKeyword(SqlDepthBreadthKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 914, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDepthBreadthKeyword(SqlDepthBreadthKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 914, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDepthBreadthKeyword(SqlDepthBreadthKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 914, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDepthBreadthKeyword(SqlDepthBreadthKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// SqlEmptyErrorKeyword, tag 915. Every method returns void, so a handler's effects must go
		/// through ctx or through the subclass's own fields.
		/// </summary>
		[DelegateRequestAttribute(0, 915, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitEmptyErrorKeyword(SqlEmptyErrorKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 915, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenEmptyErrorKeyword(SqlEmptyErrorKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 915, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenEmptyErrorKeyword(SqlEmptyErrorKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 915, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeEmptyErrorKeyword(SqlEmptyErrorKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 915, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeEmptyErrorKeyword(SqlEmptyErrorKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// SqlEnabledDisabledKeyword, tag 916. Do not confuse it with SqlEnableDisableKeyword at
		/// tag 917. They are distinct node types with separate method groups, and overriding one
		/// does not affect the other.
		/// </summary>
		[DelegateRequestAttribute(0, 916, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitEnabledDisabledKeyword(SqlEnabledDisabledKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 916, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenEnabledDisabledKeyword(SqlEnabledDisabledKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 916, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenEnabledDisabledKeyword(SqlEnabledDisabledKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 916, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeEnabledDisabledKeyword(SqlEnabledDisabledKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 916, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeEnabledDisabledKeyword(SqlEnabledDisabledKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// SqlEnableDisableKeyword, tag 917, is the second of the two similarly named types. Its
		/// five methods mirror the tag 916 group but are dispatched separately.
		/// </summary>
		[DelegateRequestAttribute(0, 917, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitEnableDisableKeyword(SqlEnableDisableKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 917, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenEnableDisableKeyword(SqlEnableDisableKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 917, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenEnableDisableKeyword(SqlEnableDisableKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 917, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeEnableDisableKeyword(SqlEnableDisableKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 917, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeEnableDisableKeyword(SqlEnableDisableKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// SqlErrorStateOptionsKeyword, tag 918. Each method forwards to the Keyword handler of the
		/// same request kind, with node and ctx unchanged.
		/// </summary>
		[DelegateRequestAttribute(0, 918, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitErrorStateOptionsKeyword(SqlErrorStateOptionsKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 918, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenErrorStateOptionsKeyword(SqlErrorStateOptionsKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 918, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenErrorStateOptionsKeyword(SqlErrorStateOptionsKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 918, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeErrorStateOptionsKeyword(SqlErrorStateOptionsKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 918, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeErrorStateOptionsKeyword(SqlErrorStateOptionsKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// SqlExecuteExecKeyword, tag 919. Like the other groups, all five request kinds end in the
		/// shared keyword handlers, so changing how keywords are handled in general needs no edit
		/// here.
		/// </summary>
		[DelegateRequestAttribute(0, 919, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitExecuteExecKeyword(SqlExecuteExecKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 919, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenExecuteExecKeyword(SqlExecuteExecKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 919, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenExecuteExecKeyword(SqlExecuteExecKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 919, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeExecuteExecKeyword(SqlExecuteExecKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 919, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeExecuteExecKeyword(SqlExecuteExecKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// SqlFinalInstantiableKeyword, tag 920. A subclass can narrow its behaviour to this node
		/// type by overriding any of these five methods rather than the generic keyword handler.
		/// </summary>
		[DelegateRequestAttribute(0, 920, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitFinalInstantiableKeyword(SqlFinalInstantiableKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 920, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFinalInstantiableKeyword(SqlFinalInstantiableKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 920, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFinalInstantiableKeyword(SqlFinalInstantiableKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 920, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFinalInstantiableKeyword(SqlFinalInstantiableKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 920, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFinalInstantiableKeyword(SqlFinalInstantiableKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// SqlFirstNextKeyword, tag 921. Its forwarding matches the neighbouring groups, so the
		/// Keyword handlers receive it as a plain keyword node unless an override intervenes.
		/// </summary>
		[DelegateRequestAttribute(0, 921, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitFirstNextKeyword(SqlFirstNextKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 921, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFirstNextKeyword(SqlFirstNextKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 921, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFirstNextKeyword(SqlFirstNextKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 921, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFirstNextKeyword(SqlFirstNextKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 921, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFirstNextKeyword(SqlFirstNextKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// SqlFlowInterruptionAction, tag 922, has no Keyword suffix in its name, yet all five
		/// hooks forward to the Keyword handlers. This only compiles if the type converts
		/// implicitly to their node parameter.
		/// </summary>
		[DelegateRequestAttribute(0, 922, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitFlowInterruptionAction(SqlFlowInterruptionAction node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 922, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFlowInterruptionAction(SqlFlowInterruptionAction node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 922, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFlowInterruptionAction(SqlFlowInterruptionAction node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 922, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFlowInterruptionAction(SqlFlowInterruptionAction node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}

		/// <summary>
		/// The exit hook for tag 922 also ends in ExitNodeKeyword, so flow-interruption nodes share
		/// keyword exit handling like the other types here.
		/// </summary>
		[DelegateRequestAttribute(0, 922, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFlowInterruptionAction(SqlFlowInterruptionAction node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// SqlFromOrInKeyword, tag 923, is the highest tag in this file. Three request kinds are
		/// declared here: Visit, BeforeChildren and AfterChildren. Each forwards to the matching
		/// Keyword handler.
		/// </summary>
		[DelegateRequestAttribute(0, 923, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitFromOrInKeyword(SqlFromOrInKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 923, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFromOrInKeyword(SqlFromOrInKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequestAttribute(0, 923, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFromOrInKeyword(SqlFromOrInKeyword node, TContext ctx)
		{
			// This is the final forward in the tag 923 group. Its request kind matches
			// AfterChildrenKeyword, so the shared after-children logic runs for this node type
			// too.
			AfterChildrenKeyword(node, ctx);
		}
	}
}
