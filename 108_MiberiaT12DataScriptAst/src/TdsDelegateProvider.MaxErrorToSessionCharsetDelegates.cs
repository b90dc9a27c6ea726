/*
 * Routes each hook of a walk over script AST nodes to a matching method on the enclosing
 * TdsDelegateProvider, through small private adapter classes that each derive from AstDelegate for
 * a single node type. Each adapter holds a read-only reference to the provider and turns every
 * hook it overrides into one call on that provider, passing the typed node and the caller's
 * TContext through unchanged. The adapters keep no other state, so per-walk data has to travel in
 * ctx or live on the provider. The base class decides when a hook fires, and these classes only
 * decide where it goes. Most adapters override Visit, BeforeChildren, AfterChildren, EnterNode and
 * ExitNode, but the MaxError adapter below overrides only the last four, and the SessionCharset
 * adapter overrides all but ExitNode.
 */
using System;
using System.Collections.Immutable;
using System.Security.Permissions;
using Microsoft.CSharp.RuntimeBinder;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
using Sql.Ast;
using System.Diagnostics.CodeAnalysis;

	public abstract partial class TdsDelegateProvider<TContext>:TdDelegateProvider<TContext>
	{
		#region TdsMaxError
		private partial class MaxErrorDelegate : AstDelegate<TdsMaxError, TContext>
		{
			/// <summary>
			/// For TdsMaxError nodes, sends this hook to the provider's BeforeChildrenMaxError. The
			/// node arrives already typed as TdsMaxError, so the provider method needs no cast or
			/// type test.
			/// </summary>
			protected override void BeforeChildren(TdsMaxError node, TContext ctx)
			    => owner.BeforeChildrenMaxError(node,ctx);
			/// <summary>
			/// Sends AfterChildren to the provider's AfterChildrenMaxError with the same node and
			/// context objects that BeforeChildren received for this node.
			/// </summary>
			protected override void AfterChildren(TdsMaxError node, TContext ctx)
			    => owner.AfterChildrenMaxError(node,ctx);
			/// <summary>
			/// Forwards EnterNode to EnterNodeMaxError. Any exception thrown there propagates
			/// straight out, because nothing here catches it.
			/// </summary>
			protected override void EnterNode(TdsMaxError node, TContext ctx)
			    => owner.EnterNodeMaxError(node,ctx);
			/// <summary>
			/// Forwards ExitNode to ExitNodeMaxError. This adapter has no Visit override of its
			/// own, so a TdsMaxError visit gets whatever Visit behaviour AstDelegate gives it.
			/// </summary>
			protected override void ExitNode(TdsMaxError node, TContext ctx)
			    => owner.ExitNodeMaxError(node,ctx);
		} 
		#endregion
		#region TdsMaxReqTimeParameter
		/// <summary>
		/// Binds TdsMaxReqTimeParameter nodes to the provider's MaxReqTimeParameter methods. It has
		/// the same shape as every adapter that follows: one owner field, one constructor and one
		/// forwarding override per hook.
		/// </summary>
		private class MaxReqTimeParameterDelegate : AstDelegate<TdsMaxReqTimeParameter, TContext>
		{
			/// <summary>
			/// The provider that receives every call. Because the field is readonly, an adapter
			/// stays tied to the provider it was built with. A null owner would make every hook
			/// throw NullReferenceException.
			/// </summary>
			private readonly TdsDelegateProvider<TContext> owner;
			/// <summary>
			/// The request goes to the AstDelegate constructor. The owner is assigned only after
			/// that constructor has returned, so any hook reached during base construction would
			/// still see a null owner.
			/// </summary>
			public MaxReqTimeParameterDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			/// <summary>
			/// Visit returns void, so any result the provider computes for this node has to be kept
			/// in ctx or on the provider itself.
			/// </summary>
			protected override void Visit(TdsMaxReqTimeParameter node, TContext ctx)
			    => owner.VisitMaxReqTimeParameter(node,ctx);
			protected override void BeforeChildren(TdsMaxReqTimeParameter node, TContext ctx)
			    => owner.BeforeChildrenMaxReqTimeParameter(node,ctx);
			protected override void AfterChildren(TdsMaxReqTimeParameter node, TContext ctx)
			    => owner.AfterChildrenMaxReqTimeParameter(node,ctx);
			protected override void EnterNode(TdsMaxReqTimeParameter node, TContext ctx)
			    => owner.EnterNodeMaxReqTimeParameter(node,ctx);
			protected override void ExitNode(TdsMaxReqTimeParameter node, TContext ctx)
			    => owner.ExitNodeMaxReqTimeParameter(node,ctx);
		} 
		#endregion
		#region TdsMessageOut
		/// <summary>
		/// Adapter for TdsMessageOut nodes. Each hook maps by name to the provider method built
		/// from the hook name plus MessageOut.
		/// </summary>
		private class MessageOutDelegate : AstDelegate<TdsMessageOut, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			/// <summary>
			/// The adapter keeps only the owner it is given here. If the provider renames or
			/// removes any MessageOut method, this class stops compiling instead of silently
			/// skipping the hook.
			/// </summary>
			public MessageOutDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			protected override void Visit(TdsMessageOut node, TContext ctx)
			    => owner.VisitMessageOut(node,ctx);
			protected override void BeforeChildren(TdsMessageOut node, TContext ctx)
			    => owner.BeforeChildrenMessageOut(node,ctx);
			protected override void AfterChildren(TdsMessageOut node, TContext ctx)
			    => owner.AfterChildrenMessageOut(node,ctx);
			protected override void EnterNode(TdsMessageOut node, TContext ctx)
			    => owner.EnterNodeMessageOut(node,ctx);
			protected override void ExitNode(TdsMessageOut node, TContext ctx)
			    => owner.ExitNodeMessageOut(node,ctx);
		} 
		#endregion
		#region TdsNotify
		/// <summary>
		/// Adapter for TdsNotify nodes. Hooks forward one-to-one to the provider's Notify methods.
		/// </summary>
		private class NotifyDelegate : AstDelegate<TdsNotify, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public NotifyDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			/// <summary>
			/// If TContext is a value type, ctx is passed by value. Changes that VisitNotify makes
			/// to its fields then never reach the caller's copy.
			/// </summary>
			protected override void Visit(TdsNotify node, TContext ctx)
			    => owner.VisitNotify(node,ctx);
			protected override void BeforeChildren(TdsNotify node, TContext ctx)
			    => owner.BeforeChildrenNotify(node,ctx);
			protected override void AfterChildren(TdsNotify node, TContext ctx)
			    => owner.AfterChildrenNotify(node,ctx);
			protected override void EnterNode(TdsNotify node, TContext ctx)
			    => owner.EnterNodeNotify(node,ctx);
			protected override void ExitNode(TdsNotify node, TContext ctx)
			    => owner.ExitNodeNotify(node,ctx);
		} 
		#endregion
		#region TdsNotifyParameter
		/// <summary>
		/// Adapter for TdsNotifyParameter nodes. It is kept separate from the TdsNotify adapter
		/// because each AstDelegate is closed over exactly one node type.
		/// </summary>
		private class NotifyParameterDelegate : AstDelegate<TdsNotifyParameter, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public NotifyParameterDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			protected override void Visit(TdsNotifyParameter node, TContext ctx)
			    => owner.VisitNotifyParameter(node,ctx);
			protected override void BeforeChildren(TdsNotifyParameter node, TContext ctx)
			    => owner.BeforeChildrenNotifyParameter(node,ctx);
			protected override void AfterChildren(TdsNotifyParameter node, TContext ctx)
			    => owner.AfterChildrenNotifyParameter(node,ctx);
			/// <summary>
			/// EnterNode and ExitNode receive the same node and ctx, so the provider can pair the
			/// two calls by using the context alone.
			/// </summary>
			protected override void EnterNode(TdsNotifyParameter node, TContext ctx)
			    => owner.EnterNodeNotifyParameter(node,ctx);
			protected override void ExitNode(TdsNotifyParameter node, TContext ctx)
			    => owner.ExitNodeNotifyParameter(node,ctx);
		} 
		#endregion
		#region TdsNull
		/// <summary>
		/// Adapter for TdsNull nodes. Like its siblings, it adds no logic of its own and only
		/// forwards to the provider's Null methods.
		/// </summary>
		private class NullDelegate : AstDelegate<TdsNull, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public NullDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			/// <summary>
			/// Forwards to VisitNull. A provider subclass changes what happens for this node by
			/// supplying that method, not by editing this adapter.
			/// </summary>
			protected override void Visit(TdsNull node, TContext ctx)
			    => owner.VisitNull(node,ctx);
			protected override void BeforeChildren(TdsNull node, TContext ctx)
			    => owner.BeforeChildrenNull(node,ctx);
			protected override void AfterChildren(TdsNull node, TContext ctx)
			    => owner.AfterChildrenNull(node,ctx);
			protected override void EnterNode(TdsNull node, TContext ctx)
			    => owner.EnterNodeNull(node,ctx);
			protected override void ExitNode(TdsNull node, TContext ctx)
			    => owner.ExitNodeNull(node,ctx);
		} 
		#endregion
		#region TdsOmit
		/// <summary>
		/// Adapter for TdsOmit nodes, bound to the provider's Omit methods.
		/// </summary>
		private class OmitDelegate : AstDelegate<TdsOmit, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public OmitDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			protected override void Visit(TdsOmit node, TContext ctx)
			    => owner.VisitOmit(node,ctx);
			/// <summary>
			/// BeforeChildren and AfterChildren are separate hooks, so the provider can set up
			/// state before the node's children are handled and then undo it afterwards through
			/// ctx.
			/// </summary>
			protected override void BeforeChildren(TdsOmit node, TContext ctx)
			    => owner.BeforeChildrenOmit(node,ctx);
			protected override void AfterChildren(TdsOmit node, TContext ctx)
			    => owner.AfterChildrenOmit(node,ctx);
			protected override void EnterNode(TdsOmit node, TContext ctx)
			    => owner.EnterNodeOmit(node,ctx);
			protected override void ExitNode(TdsOmit node, TContext ctx)
			    => owner.ExitNodeOmit(node,ctx);
		} 
		#endregion
		#region TdsOmitParameters
		/// <summary>
		/// Adapter for TdsOmitParameters nodes, forwarding to the OmitParameters methods.
		/// </summary>
		private class OmitParametersDelegate : AstDelegate<TdsOmitParameters, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public OmitParametersDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			/// <summary>
			/// Calls VisitOmitParameters with the node unchanged. The adapter never copies or
			/// replaces the node.
			/// </summary>
			protected override void Visit(TdsOmitParameters node, TContext ctx)
			    => owner.VisitOmitParameters(node,ctx);
			protected override void BeforeChildren(TdsOmitParameters node, TContext ctx)
			    => owner.BeforeChildrenOmitParameters(node,ctx);
			protected override void AfterChildren(TdsOmitParameters node, TContext ctx)
			    => owner.AfterChildrenOmitParameters(node,ctx);
			protected override void EnterNode(TdsOmitParameters node, TContext ctx)
			    => owner.EnterNodeOmitParameters(node,ctx);
			protected override void ExitNode(TdsOmitParameters node, TContext ctx)
			    => owner.ExitNodeOmitParameters(node,ctx);
		} 
		#endregion
		#region TdsOnParameters
		/// <summary>
		/// Adapter for TdsOnParameters nodes, forwarding to the OnParameters methods.
		/// </summary>
		private class OnParametersDelegate : AstDelegate<TdsOnParameters, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public OnParametersDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			/// <summary>
			/// The provider is reached through the stored owner field rather than through ctx, so
			/// the same context type can be shared by every adapter.
			/// </summary>
			protected override void Visit(TdsOnParameters node, TContext ctx)
			    => owner.VisitOnParameters(node,ctx);
			protected override void BeforeChildren(TdsOnParameters node, TContext ctx)
			    => owner.BeforeChildrenOnParameters(node,ctx);
			protected override void AfterChildren(TdsOnParameters node, TContext ctx)
			    => owner.AfterChildrenOnParameters(node,ctx);
			protected override void EnterNode(TdsOnParameters node, TContext ctx)
			    => owner.EnterNodeOnParameters(node,ctx);
			protected override void ExitNode(TdsOnParameters node, TContext ctx)
			    => owner.ExitNodeOnParameters(node,ctx);
		} 
		#endregion
		#region TdsOs
		/// <summary>
		/// Adapter for TdsOs nodes. Each hook calls the Os-suffixed method of the same hook name on
		/// the provider.
		/// </summary>
		private class OsDelegate : AstDelegate<TdsOs, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public OsDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			protected override void Visit(TdsOs node, TContext ctx)
			    => owner.VisitOs(node,ctx);
			protected override void BeforeChildren(TdsOs node, TContext ctx)
			    => owner.BeforeChildrenOs(node,ctx);
			protected override void AfterChildren(TdsOs node, TContext ctx)
			    => owner.AfterChildrenOs(node,ctx);
			protected override void EnterNode(TdsOs node, TContext ctx)
			    => owner.EnterNodeOs(node,ctx);
			/// <summary>
			/// ExitNode is forwarded like the other hooks. No hook here checks the node for null,
			/// so a null node is handed to ExitNodeOs as it is.
			/// </summary>
			protected override void ExitNode(TdsOs node, TContext ctx)
			    => owner.ExitNodeOs(node,ctx);
		} 
		#endregion
		#region TdsPack
		/// <summary>
		/// Adapter for TdsPack nodes, forwarding to the provider's Pack methods.
		/// </summary>
		private class PackDelegate : AstDelegate<TdsPack, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			/// <summary>
			/// The request is handed to the base class and is not kept here; only the owner
			/// reference is stored by this class.
			/// </summary>
			public PackDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			protected override void Visit(TdsPack node, TContext ctx)
			    => owner.VisitPack(node,ctx);
			protected override void BeforeChildren(TdsPack node, TContext ctx)
			    => owner.BeforeChildrenPack(node,ctx);
			protected override void AfterChildren(TdsPack node, TContext ctx)
			    => owner.AfterChildrenPack(node,ctx);
			protected override void EnterNode(TdsPack node, TContext ctx)
			    => owner.EnterNodePack(node,ctx);
			protected override void ExitNode(TdsPack node, TContext ctx)
			    => owner.ExitNodePack(node,ctx);
		} 
		#endregion
		#region TdsPageBreak
		/// <summary>
		/// Adapter for TdsPageBreak nodes, forwarding to the PageBreak methods.
		/// </summary>
		private class PageBreakDelegate : AstDelegate<TdsPageBreak, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public PageBreakDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			/// <summary>
			/// Forwards to VisitPageBreak. Because the call is a single expression with nothing
			/// after it, whatever that method does is the whole effect of this hook.
			/// </summary>
			protected override void Visit(TdsPageBreak node, TContext ctx)
			    => owner.VisitPageBreak(node,ctx);
			protected override void BeforeChildren(TdsPageBreak node, TContext ctx)
			    => owner.BeforeChildrenPageBreak(node,ctx);
			protected override void AfterChildren(TdsPageBreak node, TContext ctx)
			    => owner.AfterChildrenPageBreak(node,ctx);
			protected override void EnterNode(TdsPageBreak node, TContext ctx)
			    => owner.EnterNodePageBreak(node,ctx);
			protected override void ExitNode(TdsPageBreak node, TContext ctx)
			    => owner.ExitNodePageBreak(node,ctx);
		} 
		#endregion
		#region TdsPageBreakParameters
		/// <summary>
		/// Adapter for TdsPageBreakParameters nodes. It is distinct from the TdsPageBreak adapter
		/// and calls the PageBreakParameters methods instead.
		/// </summary>
		private class PageBreakParametersDelegate : AstDelegate<TdsPageBreakParameters, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public PageBreakParametersDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			protected override void Visit(TdsPageBreakParameters node, TContext ctx)
			    => owner.VisitPageBreakParameters(node,ctx);
			protected override void BeforeChildren(TdsPageBreakParameters node, TContext ctx)
			    => owner.BeforeChildrenPageBreakParameters(node,ctx);
			protected override void AfterChildren(TdsPageBreakParameters node, TContext ctx)
			    => owner.AfterChildrenPageBreakParameters(node,ctx);
			protected override void EnterNode(TdsPageBreakParameters node, TContext ctx)
			    => owner.EnterNodePageBreakParameters(node,ctx);
			protected override void ExitNode(TdsPageBreakParameters node, TContext ctx)
			    => owner.ExitNodePageBreakParameters(node,ctx);
		} 
		#endregion
		#region TdsPageLength
		/// <summary>
		/// Adapter for TdsPageLength nodes, forwarding to the PageLength methods.
		/// </summary>
		private class PageLengthDelegate : AstDelegate<TdsPageLength, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public PageLengthDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			protected override void Visit(TdsPageLength node, TContext ctx)
			    => owner.VisitPageLength(node,ctx);
			protected override void BeforeChildren(TdsPageLength node, TContext ctx)
			    => owner.BeforeChildrenPageLength(node,ctx);
			protected override void AfterChildren(TdsPageLength node, TContext ctx)
			    => owner.AfterChildrenPageLength(node,ctx);
			/// <summary>
			/// Forwards to EnterNodePageLength with the caller's ctx, so several adapters in one
			/// walk all see the same context object when TContext is a reference type.
			/// </summary>
			protected override void EnterNode(TdsPageLength node, TContext ctx)
			    => owner.EnterNodePageLength(node,ctx);
			protected override void ExitNode(TdsPageLength node, TContext ctx)
			    => owner.ExitNodePageLength(node,ctx);
		} 
		#endregion
		#region TdsQuiet
		/// <summary>
		/// Adapter for TdsQuiet nodes, forwarding to the Quiet methods.
		/// </summary>
		private class QuietDelegate : AstDelegate<TdsQuiet, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public QuietDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			/// <summary>
			/// Forwards to VisitQuiet. The adapter makes no decision of its own, so any filtering
			/// for this node belongs in the provider or the base class.
			/// </summary>
			protected override void Visit(TdsQuiet node, TContext ctx)
			    => owner.VisitQuiet(node,ctx);
			protected override void BeforeChildren(TdsQuiet node, TContext ctx)
			    => owner.BeforeChildrenQuiet(node,ctx);
			protected override void AfterChildren(TdsQuiet node, TContext ctx)
			    => owner.AfterChildrenQuiet(node,ctx);
			protected override void EnterNode(TdsQuiet node, TContext ctx)
			    => owner.EnterNodeQuiet(node,ctx);
			protected override void ExitNode(TdsQuiet node, TContext ctx)
			    => owner.ExitNodeQuiet(node,ctx);
		} 
		#endregion
		#region TdsRCParameter
		/// <summary>
		/// Adapter for TdsRCParameter nodes. The RC part of the name is kept exactly as the node
		/// type spells it in the provider method names.
		/// </summary>
		private class RCParameterDelegate : AstDelegate<TdsRCParameter, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public RCParameterDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			protected override void Visit(TdsRCParameter node, TContext ctx)
			    => owner.VisitRCParameter(node,ctx);
			protected override void BeforeChildren(TdsRCParameter node, TContext ctx)
			    => owner.BeforeChildrenRCParameter(node,ctx);
			protected override void AfterChildren(TdsRCParameter node, TContext ctx)
			    => owner.AfterChildrenRCParameter(node,ctx);
			protected override void EnterNode(TdsRCParameter node, TContext ctx)
			    => owner.EnterNodeRCParameter(node,ctx);
			protected override void ExitNode(TdsRCParameter node, TContext ctx)
			    => owner.ExitNodeRCParameter(node,ctx);
		} 
		#endregion
		#region TdsRecordLength
		/// <summary>
		/// Adapter for TdsRecordLength nodes, forwarding to the RecordLength methods.
		/// </summary>
		private class RecordLengthDelegate : AstDelegate<TdsRecordLength, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public RecordLengthDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			/// <summary>
			/// Forwards Visit to VisitRecordLength with the node and ctx exactly as received.
			/// </summary>
			protected override void Visit(TdsRecordLength node, TContext ctx)
			    => owner.VisitRecordLength(node,ctx);
			protected override void BeforeChildren(TdsRecordLength node, TContext ctx)
			    => owner.BeforeChildrenRecordLength(node,ctx);
			protected override void AfterChildren(TdsRecordLength node, TContext ctx)
			    => owner.AfterChildrenRecordLength(node,ctx);
			protected override void EnterNode(TdsRecordLength node, TContext ctx)
			    => owner.EnterNodeRecordLength(node,ctx);
			protected override void ExitNode(TdsRecordLength node, TContext ctx)
			    => owner.ExitNodeRecordLength(node,ctx);
		} 
		#endregion
		#region TdsRecordMode
		/// <summary>
		/// Adapter for TdsRecordMode nodes, forwarding to the RecordMode methods.
		/// </summary>
		private class RecordModeDelegate : AstDelegate<TdsRecordMode, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public RecordModeDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			protected override void Visit(TdsRecordMode node, TContext ctx)
			    => owner.VisitRecordMode(node,ctx);
			protected override void BeforeChildren(TdsRecordMode node, TContext ctx)
			    => owner.BeforeChildrenRecordMode(node,ctx);
			/// <summary>
			/// AfterChildren goes to AfterChildrenRecordMode. The adapter adds nothing between this
			/// call and the other hooks, so their order is the base class's order.
			/// </summary>
			protected override void AfterChildren(TdsRecordMode node, TContext ctx)
			    => owner.AfterChildrenRecordMode(node,ctx);
			protected override void EnterNode(TdsRecordMode node, TContext ctx)
			    => owner.EnterNodeRecordMode(node,ctx);
			protected override void ExitNode(TdsRecordMode node, TContext ctx)
			    => owner.ExitNodeRecordMode(node,ctx);
		} 
		#endregion
		#region TdsRemark
		/// <summary>
		/// Adapter for TdsRemark nodes, forwarding to the Remark methods.
		/// </summary>
		private class RemarkDelegate : AstDelegate<TdsRemark, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public RemarkDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			protected override void Visit(TdsRemark node, TContext ctx)
			    => owner.VisitRemark(node,ctx);
			protected override void BeforeChildren(TdsRemark node, TContext ctx)
			    => owner.BeforeChildrenRemark(node,ctx);
			protected override void AfterChildren(TdsRemark node, TContext ctx)
			    => owner.AfterChildrenRemark(node,ctx);
			protected override void EnterNode(TdsRemark node, TContext ctx)
			    => owner.EnterNodeRemark(node,ctx);
			protected override void ExitNode(TdsRemark node, TContext ctx)
			    => owner.ExitNodeRemark(node,ctx);
		} 
		#endregion
		#region TdsRepeat
		/// <summary>
		/// Adapter for TdsRepeat nodes. TdsRepeatPrevious and TdsRepeatStop each have their own
		/// adapter below.
		/// </summary>
		private class RepeatDelegate : AstDelegate<TdsRepeat, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public RepeatDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			/// <summary>
			/// Forwards to VisitRepeat only. Repeat, RepeatPrevious and RepeatStop nodes never
			/// share a provider method through these adapters.
			/// </summary>
			protected override void Visit(TdsRepeat node, TContext ctx)
			    => owner.VisitRepeat(node,ctx);
			protected override void BeforeChildren(TdsRepeat node, TContext ctx)
			    => owner.BeforeChildrenRepeat(node,ctx);
			protected override void AfterChildren(TdsRepeat node, TContext ctx)
			    => owner.AfterChildrenRepeat(node,ctx);
			protected override void EnterNode(TdsRepeat node, TContext ctx)
			    => owner.EnterNodeRepeat(node,ctx);
			protected override void ExitNode(TdsRepeat node, TContext ctx)
			    => owner.ExitNodeRepeat(node,ctx);
		} 
		#endregion
		#region TdsRepeatPrevious
		/// <summary>
		/// Adapter for TdsRepeatPrevious nodes, forwarding to the RepeatPrevious methods.
		/// </summary>
		private class RepeatPreviousDelegate : AstDelegate<TdsRepeatPrevious, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public RepeatPreviousDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			protected override void Visit(TdsRepeatPrevious node, TContext ctx)
			    => owner.VisitRepeatPrevious(node,ctx);
			protected override void BeforeChildren(TdsRepeatPrevious node, TContext ctx)
			    => owner.BeforeChildrenRepeatPrevious(node,ctx);
			protected override void AfterChildren(TdsRepeatPrevious node, TContext ctx)
			    => owner.AfterChildrenRepeatPrevious(node,ctx);
			protected override void EnterNode(TdsRepeatPrevious node, TContext ctx)
			    => owner.EnterNodeRepeatPrevious(node,ctx);
			protected override void ExitNode(TdsRepeatPrevious node, TContext ctx)
			    => owner.ExitNodeRepeatPrevious(node,ctx);
		} 
		#endregion
		#region TdsRepeatStop
		/// <summary>
		/// Adapter for TdsRepeatStop nodes, forwarding to the RepeatStop methods.
		/// </summary>
		private class RepeatStopDelegate : AstDelegate<TdsRepeatStop, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public RepeatStopDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			protected override void Visit(TdsRepeatStop node, TContext ctx)
			    => owner.VisitRepeatStop(node,ctx);
			protected override void BeforeChildren(TdsRepeatStop node, TContext ctx)
			    => owner.BeforeChildrenRepeatStop(node,ctx);
			protected override void AfterChildren(TdsRepeatStop node, TContext ctx)
			    => owner.AfterChildrenRepeatStop(node,ctx);
			protected override void EnterNode(TdsRepeatStop node, TContext ctx)
			    => owner.EnterNodeRepeatStop(node,ctx);
			protected override void ExitNode(TdsRepeatStop node, TContext ctx)
			    => owner.ExitNodeRepeatStop(node,ctx);
		} 
		#endregion
		#region TdsReportAlign
		/// <summary>
		/// Adapter for TdsReportAlign nodes, forwarding to the ReportAlign methods.
		/// </summary>
		private class ReportAlignDelegate : AstDelegate<TdsReportAlign, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public ReportAlignDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			protected override void Visit(TdsReportAlign node, TContext ctx)
			    => owner.VisitReportAlign(node,ctx);
			protected override void BeforeChildren(TdsReportAlign node, TContext ctx)
			    => owner.BeforeChildrenReportAlign(node,ctx);
			protected override void AfterChildren(TdsReportAlign node, TContext ctx)
			    => owner.AfterChildrenReportAlign(node,ctx);
			protected override void EnterNode(TdsReportAlign node, TContext ctx)
			    => owner.EnterNodeReportAlign(node,ctx);
			protected override void ExitNode(TdsReportAlign node, TContext ctx)
			    => owner.ExitNodeReportAlign(node,ctx);
		} 
		#endregion
		#region TdsRetCancel
		/// <summary>
		/// Adapter for TdsRetCancel nodes, forwarding to the RetCancel methods.
		/// </summary>
		private class RetCancelDelegate : AstDelegate<TdsRetCancel, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public RetCancelDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			protected override void Visit(TdsRetCancel node, TContext ctx)
			    => owner.VisitRetCancel(node,ctx);
			protected override void BeforeChildren(TdsRetCancel node, TContext ctx)
			    => owner.BeforeChildrenRetCancel(node,ctx);
			protected override void AfterChildren(TdsRetCancel node, TContext ctx)
			    => owner.AfterChildrenRetCancel(node,ctx);
			protected override void EnterNode(TdsRetCancel node, TContext ctx)
			    => owner.EnterNodeRetCancel(node,ctx);
			protected override void ExitNode(TdsRetCancel node, TContext ctx)
			    => owner.ExitNodeRetCancel(node,ctx);
		} 
		#endregion
		#region TdsRetLimit
		/// <summary>
		/// Adapter for TdsRetLimit nodes. It is paired with the TdsRetLimitParameter adapter that
		/// follows, and each calls its own set of provider methods.
		/// </summary>
		private class RetLimitDelegate : AstDelegate<TdsRetLimit, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public RetLimitDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			protected override void Visit(TdsRetLimit node, TContext ctx)
			    => owner.VisitRetLimit(node,ctx);
			protected override void BeforeChildren(TdsRetLimit node, TContext ctx)
			    => owner.BeforeChildrenRetLimit(node,ctx);
			protected override void AfterChildren(TdsRetLimit node, TContext ctx)
			    => owner.AfterChildrenRetLimit(node,ctx);
			protected override void EnterNode(TdsRetLimit node, TContext ctx)
			    => owner.EnterNodeRetLimit(node,ctx);
			protected override void ExitNode(TdsRetLimit node, TContext ctx)
			    => owner.ExitNodeRetLimit(node,ctx);
		} 
		#endregion
		#region TdsRetLimitParameter
		/// <summary>
		/// Adapter for TdsRetLimitParameter nodes, forwarding to the RetLimitParameter methods.
		/// </summary>
		private class RetLimitParameterDelegate : AstDelegate<TdsRetLimitParameter, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public RetLimitParameterDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			protected override void Visit(TdsRetLimitParameter node, TContext ctx)
			    => owner.VisitRetLimitParameter(node,ctx);
			protected override void BeforeChildren(TdsRetLimitParameter node, TContext ctx)
			    => owner.BeforeChildrenRetLimitParameter(node,ctx);
			protected override void AfterChildren(TdsRetLimitParameter node, TContext ctx)
			    => owner.AfterChildrenRetLimitParameter(node,ctx);
			protected override void EnterNode(TdsRetLimitParameter node, TContext ctx)
			    => owner.EnterNodeRetLimitParameter(node,ctx);
			protected override void ExitNode(TdsRetLimitParameter node, TContext ctx)
			    => owner.ExitNodeRetLimitParameter(node,ctx);
		} 
		#endregion
		#region TdsRetry
		/// <summary>
		/// Adapter for TdsRetry nodes, forwarding to the Retry methods.
		/// </summary>
		private class RetryDelegate : AstDelegate<TdsRetry, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public RetryDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			protected override void Visit(TdsRetry node, TContext ctx)
			    => owner.VisitRetry(node,ctx);
			protected override void BeforeChildren(TdsRetry node, TContext ctx)
			    => owner.BeforeChildrenRetry(node,ctx);
			protected override void AfterChildren(TdsRetry node, TContext ctx)
			    => owner.AfterChildrenRetry(node,ctx);
			protected override void EnterNode(TdsRetry node, TContext ctx)
			    => owner.EnterNodeRetry(node,ctx);
			protected override void ExitNode(TdsRetry node, TContext ctx)
			    => owner.ExitNodeRetry(node,ctx);
		} 
		#endregion
		#region TdsRTitle
		/// <summary>
		/// Adapter for TdsRTitle nodes. The provider methods carry the RTitle suffix exactly as it
		/// stands.
		/// </summary>
		private class RTitleDelegate : AstDelegate<TdsRTitle, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public RTitleDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			protected override void Visit(TdsRTitle node, TContext ctx)
			    => owner.VisitRTitle(node,ctx);
			protected override void BeforeChildren(TdsRTitle node, TContext ctx)
			    => owner.BeforeChildrenRTitle(node,ctx);
			protected override void AfterChildren(TdsRTitle node, TContext ctx)
			    => owner.AfterChildrenRTitle(node,ctx);
			protected override void EnterNode(TdsRTitle node, TContext ctx)
			    => owner.EnterNodeRTitle(node,ctx);
			protected override void ExitNode(TdsRTitle node, TContext ctx)
			    => owner.ExitNodeRTitle(node,ctx);
		} 
		#endregion
		#region TdsRun
		/// <summary>
		/// Adapter for TdsRun nodes, forwarding to the Run methods.
		/// </summary>
		private class RunDelegate : AstDelegate<TdsRun, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public RunDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			/// <summary>
			/// Forwards to VisitRun. An exception there ends this hook, because nothing here
			/// catches it or retries the call.
			/// </summary>
			protected override void Visit(TdsRun node, TContext ctx)
			    => owner.VisitRun(node,ctx);
			protected override void BeforeChildren(TdsRun node, TContext ctx)
			    => owner.BeforeChildrenRun(node,ctx);
			protected override void AfterChildren(TdsRun node, TContext ctx)
			    => owner.AfterChildrenRun(node,ctx);
			protected override void EnterNode(TdsRun node, TContext ctx)
			    => owner.EnterNodeRun(node,ctx);
			protected override void ExitNode(TdsRun node, TContext ctx)
			    => owner.ExitNodeRun(node,ctx);
		} 
		#endregion
		#region TdsSeparator
		/// <summary>
		/// Adapter for TdsSeparator nodes, forwarding to the Separator methods.
		/// </summary>
		private class SeparatorDelegate : AstDelegate<TdsSeparator, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;
			public SeparatorDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			this.owner = owner;
            }
			protected override void Visit(TdsSeparator node, TContext ctx)
			    => owner.VisitSeparator(node,ctx);
			protected override void BeforeChildren(TdsSeparator node, TContext ctx)
			    => owner.BeforeChildrenSeparator(node,ctx);
			protected override void AfterChildren(TdsSeparator node, TContext ctx)
			    => owner.AfterChildrenSeparator(node,ctx);
			protected override void EnterNode(TdsSeparator node, TContext ctx)
			    => owner.EnterNodeSeparator(node,ctx);
			protected override void ExitNode(TdsSeparator node, TContext ctx)
			    => owner.ExitNodeSeparator(node,ctx);
		} 
		#endregion
		#region TdsSessionCharset
		private partial class SessionCharsetDelegate : AstDelegate<TdsSessionCharset, TContext>
		{
			/// <summary>
			/// The provider for TdsSessionCharset calls. This adapter is declared partial, and the
			/// overrides written here cover Visit, BeforeChildren, AfterChildren and EnterNode.
			/// </summary>
			private readonly TdsDelegateProvider<TContext> owner;
			/// <summary>
			/// Takes the same two arguments as the other adapters, so whatever builds these
			/// adapters can treat this one like its siblings.
			/// </summary>
			public SessionCharsetDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
			// The owner is assigned after the base constructor has run, so the field is set before
			// any hook can be called on a fully built adapter.
			this.owner = owner;
            }
			/// <summary>
			/// Forwards to VisitSessionCharset with the typed node and ctx.
			/// </summary>
			protected override void Visit(TdsSessionCharset node, TContext ctx)
			    => owner.VisitSessionCharset(node,ctx);
			/// <summary>
			/// Sends BeforeChildren to BeforeChildrenSessionCharset.
			/// </summary>
			protected override void BeforeChildren(TdsSessionCharset node, TContext ctx)
			    => owner.BeforeChildrenSessionCharset(node,ctx);
			/// <summary>
			/// Sends AfterChildren to AfterChildrenSessionCharset.
			/// </summary>
			protected override void AfterChildren(TdsSessionCharset node, TContext ctx)
			    => owner.AfterChildrenSessionCharset(node,ctx);
			/// <summary>
			/// EnterNode is the last hook overridden in this class. ExitNode for TdsSessionCharset
			/// gets whatever behaviour AstDelegate or the class's other partial declarations give
			/// it.
			/// </summary>
			protected override void EnterNode(TdsSessionCharset node, TContext ctx)
			    => owner.EnterNodeSessionCharset(node,ctx);
		} 
		#endregion
	}
}
