#pragma warning disable 108
namespace Snowflake.SnowConvert.Python.AST
{
	public abstract partial class PyDelegateProvider<TContext>: global::Zenletia.Common.Tools.DelegateProviderBase<TContext>
	{
		/// <summary>
		/// The three PyPositionalPatterns hooks hand the node to the Compound hooks. Unless a
		/// subclass overrides them, positional patterns get exactly the AfterChildren, EnterNode
		/// and ExitNode handling that any compound node gets.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 154, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPositionalPatterns(PyPositionalPatterns node, TContext ctx)
		{
			// If a subclass overrides this method without calling base, positional patterns no
			// longer reach AfterChildrenCompound, and whatever that hook does with ctx skips these
			// nodes.
			this.AfterChildrenCompound(node, ctx);
		}
		/// <summary>
		/// These hooks share the second attribute argument 154, which marks them as one node type.
		/// They differ only in their VisitorRequest value and in the Compound hook each one calls.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 154, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodePositionalPatterns(PyPositionalPatterns node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 154, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodePositionalPatterns(PyPositionalPatterns node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// PySubjectStarNamedExpr has all five hooks, each forwarded to the SubjectExpr hook of the
		/// same kind. All five carry 155 as the second attribute argument, which groups them under
		/// one node type.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 155, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitSubjectStarNamedExpr(PySubjectStarNamedExpr node, TContext ctx)
		{
			// The method does no work of its own. A subclass that needs special handling for just
			// this node kind overrides it and can call base to keep the SubjectExpr handling.
			this.VisitSubjectExpr(node, ctx);
		}
		/// <summary>
		/// BeforeChildren and AfterChildren each forward to the SubjectExpr hook with the same
		/// timing. Crossing them would run SubjectExpr logic on the wrong side of the child nodes.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 155, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSubjectStarNamedExpr(PySubjectStarNamedExpr node, TContext ctx)
		{
			this.BeforeChildrenSubjectExpr(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 155, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSubjectStarNamedExpr(PySubjectStarNamedExpr node, TContext ctx)
		{
			this.AfterChildrenSubjectExpr(node, ctx);
		}
		/// <summary>
		/// EnterNode and ExitNode are forwarded separately. Overriding one of them without the
		/// other leaves the SubjectExpr hook running for the other side, so keep the two symmetric
		/// when ctx is set on entry and cleared on exit.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 155, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSubjectStarNamedExpr(PySubjectStarNamedExpr node, TContext ctx)
		{
			this.EnterNodeSubjectExpr(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 155, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSubjectStarNamedExpr(PySubjectStarNamedExpr node, TContext ctx)
		{
			this.ExitNodeSubjectExpr(node, ctx);
		}
		/// <summary>
		/// PyValuePattern is handled as a closed pattern: each of its five hooks calls the
		/// ClosedPattern hook of the same kind, with node and ctx unchanged.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 156, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitValuePattern(PyValuePattern node, TContext ctx)
		{
			this.VisitClosedPattern(node, ctx);
		}
		/// <summary>
		/// Nothing here touches ctx, so any state change for a value pattern comes from
		/// BeforeChildrenClosedPattern or from an override of it.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 156, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenValuePattern(PyValuePattern node, TContext ctx)
		{
			this.BeforeChildrenClosedPattern(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 156, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenValuePattern(PyValuePattern node, TContext ctx)
		{
			this.AfterChildrenClosedPattern(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 156, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeValuePattern(PyValuePattern node, TContext ctx)
		{
			this.EnterNodeClosedPattern(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 156, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeValuePattern(PyValuePattern node, TContext ctx)
		{
			this.ExitNodeClosedPattern(node, ctx);
		}
		/// <summary>
		/// PyBMaybeSeqPattern and PyPOpenSeqPattern both land on the SequencePattern hooks.
		/// Overriding a SequencePattern method affects both node kinds at once, while overriding a
		/// hook here affects only PyBMaybeSeqPattern.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 157, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitBMaybeSeqPattern(PyBMaybeSeqPattern node, TContext ctx)
		{
			this.VisitSequencePattern(node, ctx);
		}
		/// <summary>
		/// The node is passed through with its concrete type intact, so the SequencePattern hook
		/// receives the PyBMaybeSeqPattern instance and can still tell it apart by runtime type.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 157, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenBMaybeSeqPattern(PyBMaybeSeqPattern node, TContext ctx)
		{
			this.BeforeChildrenSequencePattern(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 157, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenBMaybeSeqPattern(PyBMaybeSeqPattern node, TContext ctx)
		{
			this.AfterChildrenSequencePattern(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 157, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeBMaybeSeqPattern(PyBMaybeSeqPattern node, TContext ctx)
		{
			this.EnterNodeSequencePattern(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 157, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeBMaybeSeqPattern(PyBMaybeSeqPattern node, TContext ctx)
		{
			this.ExitNodeSequencePattern(node, ctx);
		}
		/// <summary>
		/// Same forwarding as the group above, with 158 as the shared second argument. A change
		/// meant for this node kind alone belongs in these five methods, not in the SequencePattern
		/// hooks.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 158, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitPOpenSeqPattern(PyPOpenSeqPattern node, TContext ctx)
		{
			this.VisitSequencePattern(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 158, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPOpenSeqPattern(PyPOpenSeqPattern node, TContext ctx)
		{
			this.BeforeChildrenSequencePattern(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 158, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPOpenSeqPattern(PyPOpenSeqPattern node, TContext ctx)
		{
			this.AfterChildrenSequencePattern(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 158, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodePOpenSeqPattern(PyPOpenSeqPattern node, TContext ctx)
		{
			this.EnterNodeSequencePattern(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 158, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodePOpenSeqPattern(PyPOpenSeqPattern node, TContext ctx)
		{
			this.ExitNodeSequencePattern(node, ctx);
		}
		/// <summary>
		/// PyStarCapturePattern and PyStarWildcard both forward to the StarPattern hooks. The two
		/// star forms therefore share one handler unless either is overridden on its own.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 159, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitStarCapturePattern(PyStarCapturePattern node, TContext ctx)
		{
			this.VisitStarPattern(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 159, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStarCapturePattern(PyStarCapturePattern node, TContext ctx)
		{
			this.BeforeChildrenStarPattern(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 159, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStarCapturePattern(PyStarCapturePattern node, TContext ctx)
		{
			this.AfterChildrenStarPattern(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 159, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStarCapturePattern(PyStarCapturePattern node, TContext ctx)
		{
			this.EnterNodeStarPattern(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 159, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStarCapturePattern(PyStarCapturePattern node, TContext ctx)
		{
			this.ExitNodeStarPattern(node, ctx);
		}
		/// <summary>
		/// The wildcard form reaches VisitStarPattern exactly as the capture form does. Code that
		/// must treat them differently has to override here or check the node's runtime type inside
		/// the StarPattern hook.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 160, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitStarWildcard(PyStarWildcard node, TContext ctx)
		{
			this.VisitStarPattern(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 160, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStarWildcard(PyStarWildcard node, TContext ctx)
		{
			this.BeforeChildrenStarPattern(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 160, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStarWildcard(PyStarWildcard node, TContext ctx)
		{
			this.AfterChildrenStarPattern(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 160, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStarWildcard(PyStarWildcard node, TContext ctx)
		{
			this.EnterNodeStarPattern(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 160, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStarWildcard(PyStarWildcard node, TContext ctx)
		{
			this.ExitNodeStarPattern(node, ctx);
		}
		/// <summary>
		/// PyAnd is routed to the Operator hooks. Here the second argument jumps to 292, and the
		/// methods are not ordered by that value, so their position says nothing about the numbers.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 292, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitAnd(PyAnd node, TContext ctx)
		{
			this.VisitOperator(node, ctx);
		}
		/// <summary>
		/// Among the hooks here, PyAnd is the only node kind sent to the Operator hooks. The timing
		/// is preserved: BeforeChildrenAnd calls BeforeChildrenOperator, and AfterChildrenAnd calls
		/// AfterChildrenOperator.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 292, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAnd(PyAnd node, TContext ctx)
		{
			this.BeforeChildrenOperator(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 292, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAnd(PyAnd node, TContext ctx)
		{
			this.AfterChildrenOperator(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 292, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAnd(PyAnd node, TContext ctx)
		{
			this.EnterNodeOperator(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 292, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAnd(PyAnd node, TContext ctx)
		{
			this.ExitNodeOperator(node, ctx);
		}
		/// <summary>
		/// PyAsync, PyAwait and PyIfKeyword forward to the Keyword hooks, and the Keyword hooks
		/// below forward to the Atom hooks. For example, VisitAwait calls VisitKeyword, which calls
		/// VisitAtom, so unless VisitKeyword is overridden a keyword node reaches Atom handling
		/// through two steps.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 293, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitAsync(PyAsync node, TContext ctx)
		{
			this.VisitKeyword(node, ctx);
		}
		/// <summary>
		/// The Async hooks add nothing to ctx. The Keyword and Atom hooks receive an async node the
		/// same way they receive any other keyword node.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 293, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAsync(PyAsync node, TContext ctx)
		{
			this.BeforeChildrenKeyword(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 293, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAsync(PyAsync node, TContext ctx)
		{
			this.AfterChildrenKeyword(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 293, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAsync(PyAsync node, TContext ctx)
		{
			this.EnterNodeKeyword(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 293, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAsync(PyAsync node, TContext ctx)
		{
			this.ExitNodeKeyword(node, ctx);
		}
		/// <summary>
		/// The call goes through this and is virtual, so overriding VisitKeyword in a subclass also
		/// changes what VisitAwait does, even if VisitAwait itself is not overridden.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 294, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitAwait(PyAwait node, TContext ctx)
		{
			this.VisitKeyword(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 294, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAwait(PyAwait node, TContext ctx)
		{
			this.BeforeChildrenKeyword(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 294, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAwait(PyAwait node, TContext ctx)
		{
			this.AfterChildrenKeyword(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 294, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAwait(PyAwait node, TContext ctx)
		{
			this.EnterNodeKeyword(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 294, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAwait(PyAwait node, TContext ctx)
		{
			this.ExitNodeKeyword(node, ctx);
		}
		/// <summary>
		/// PyBlock, PyColonExpr, PyDecorator and PyDecorators all use the Compound hooks, the same
		/// target as PyPositionalPatterns at the top. Those five node kinds get identical default
		/// handling.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 161, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitBlock(PyBlock node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
		/// <summary>
		/// Block-specific setup before the children must go in an override here.
		/// BeforeChildrenCompound also runs for the colon expression and the decorator nodes.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 161, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenBlock(PyBlock node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 161, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenBlock(PyBlock node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 161, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeBlock(PyBlock node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 161, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeBlock(PyBlock node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode map one-to-one onto the
		/// Compound hook of the same name. Calling BeforeChildrenCompound from AfterChildren, for
		/// instance, would run compound logic at the wrong point of the traversal.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 162, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitColonExpr(PyColonExpr node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 162, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenColonExpr(PyColonExpr node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 162, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenColonExpr(PyColonExpr node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 162, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeColonExpr(PyColonExpr node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 162, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeColonExpr(PyColonExpr node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// PyComma and PyDot go to the Punctuator hooks, so both punctuation node kinds share one
		/// handler by default.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 295, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitComma(PyComma node, TContext ctx)
		{
			this.VisitPunctuator(node, ctx);
		}
		/// <summary>
		/// The Comma hooks call only Punctuator hooks. Keyword and Literal overrides therefore
		/// never run for commas through this path.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 295, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenComma(PyComma node, TContext ctx)
		{
			this.BeforeChildrenPunctuator(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 295, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenComma(PyComma node, TContext ctx)
		{
			this.AfterChildrenPunctuator(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 295, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeComma(PyComma node, TContext ctx)
		{
			this.EnterNodePunctuator(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 295, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeComma(PyComma node, TContext ctx)
		{
			this.ExitNodePunctuator(node, ctx);
		}
		/// <summary>
		/// PyDecorator and PyDecorators have separate attribute numbers, 163 and 164, yet both fall
		/// through to the Compound hooks. Overriding one leaves the other unchanged.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 163, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitDecorator(PyDecorator node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 163, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDecorator(PyDecorator node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 163, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDecorator(PyDecorator node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 163, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDecorator(PyDecorator node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 163, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDecorator(PyDecorator node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 164, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitDecorators(PyDecorators node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}
		/// <summary>
		/// Because PyDecorators keeps five hooks of its own, a subclass can handle it differently
		/// from PyDecorator without touching the Compound hooks.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 164, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDecorators(PyDecorators node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 164, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDecorators(PyDecorators node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 164, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDecorators(PyDecorators node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 164, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDecorators(PyDecorators node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// Dot forwarding mirrors the Comma group. A Dot-only rule goes in these five methods, and
		/// a rule for all punctuators goes in the Punctuator hooks.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 296, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitDot(PyDot node, TContext ctx)
		{
			this.VisitPunctuator(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 296, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDot(PyDot node, TContext ctx)
		{
			this.BeforeChildrenPunctuator(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 296, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDot(PyDot node, TContext ctx)
		{
			this.AfterChildrenPunctuator(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 296, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDot(PyDot node, TContext ctx)
		{
			this.EnterNodePunctuator(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 296, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDot(PyDot node, TContext ctx)
		{
			this.ExitNodePunctuator(node, ctx);
		}
		/// <summary>
		/// PyIfKeyword takes the same route as PyAsync and PyAwait: first the Keyword hooks, then
		/// the Atom hooks through them.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 297, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitIfKeyword(PyIfKeyword node, TContext ctx)
		{
			this.VisitKeyword(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 297, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenIfKeyword(PyIfKeyword node, TContext ctx)
		{
			this.BeforeChildrenKeyword(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 297, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenIfKeyword(PyIfKeyword node, TContext ctx)
		{
			this.AfterChildrenKeyword(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 297, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeIfKeyword(PyIfKeyword node, TContext ctx)
		{
			this.EnterNodeKeyword(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 297, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeIfKeyword(PyIfKeyword node, TContext ctx)
		{
			this.ExitNodeKeyword(node, ctx);
		}
		/// <summary>
		/// The Keyword hooks themselves forward to the Atom hooks, making them the middle step for
		/// PyAsync, PyAwait and PyIfKeyword. A rule for every keyword but not for other atoms
		/// belongs in an override of these methods.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 298, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitKeyword(PyKeyword node, TContext ctx)
		{
			// If an override of VisitKeyword does not call base, VisitAtom is no longer reached
			// for any keyword node. That includes PyAsync, PyAwait and PyIfKeyword while they keep
			// their forwarding.
			this.VisitAtom(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 298, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenKeyword(PyKeyword node, TContext ctx)
		{
			this.BeforeChildrenAtom(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 298, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenKeyword(PyKeyword node, TContext ctx)
		{
			this.AfterChildrenAtom(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 298, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeKeyword(PyKeyword node, TContext ctx)
		{
			this.EnterNodeAtom(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 298, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeKeyword(PyKeyword node, TContext ctx)
		{
			this.ExitNodeAtom(node, ctx);
		}
		/// <summary>
		/// PyLSString and PyLString are both forwarded to the Literal hooks. The two string node
		/// kinds share literal handling unless one of them is overridden here.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 299, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitLSString(PyLSString node, TContext ctx)
		{
			this.VisitLiteral(node, ctx);
		}
		/// <summary>
		/// The second argument, 299 here and 300 for PyLString, ties each method to its node type.
		/// The VisitorRequest value picks which traversal point the method handles.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 299, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLSString(PyLSString node, TContext ctx)
		{
			this.BeforeChildrenLiteral(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 299, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLSString(PyLSString node, TContext ctx)
		{
			this.AfterChildrenLiteral(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 299, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLSString(PyLSString node, TContext ctx)
		{
			this.EnterNodeLiteral(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 299, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLSString(PyLSString node, TContext ctx)
		{
			this.ExitNodeLiteral(node, ctx);
		}
		/// <summary>
		/// This group uses the same mapping as PyLSString, under 300. Overriding a Literal hook
		/// affects both string kinds, while overriding one of these affects only PyLString.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 300, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitLString(PyLString node, TContext ctx)
		{
			this.VisitLiteral(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 300, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLString(PyLString node, TContext ctx)
		{
			this.BeforeChildrenLiteral(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 300, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLString(PyLString node, TContext ctx)
		{
			this.AfterChildrenLiteral(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 300, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLString(PyLString node, TContext ctx)
		{
			this.EnterNodeLiteral(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 300, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLString(PyLString node, TContext ctx)
		{
			// As in every group, ExitNode forwards to its counterpart last in source order.
			// ExitNodeLiteral receives the node and ctx exactly as they arrived, since this method
			// changes neither.
			this.ExitNodeLiteral(node, ctx);
		}
	}
}
