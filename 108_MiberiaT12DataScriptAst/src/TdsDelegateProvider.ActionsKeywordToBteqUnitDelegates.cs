/*
 * Routes visitor callbacks for a set of TDS node types to per-type methods on the enclosing
 * provider. Each nested class names one node type through AstDelegate<TNode, TContext> and keeps a
 * readonly reference to the provider that built it. Every class below with overrides forwards the
 * same five hooks, Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode, passing node and
 * ctx along unchanged. The delegates hold no state besides that reference, so anything shared
 * during a traversal has to live in the provider or in the context object. TContext is constrained
 * to a reference type, so the provider methods receive the same context instance the delegate was
 * handed, not a copy.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// DelegateProvider used to process ASTs that use the TDS object model.
	/// This class allows to get different delegates for different purposes.
	/// This class should not be referenced by user code.
	/// </summary>
	
	[ExcludeFromCodeCoverage]
		[DelegateProviderBase.DelegateProviderRoot(2, 498)]
	public abstract partial class TdsDelegateProvider<TContext>: TdDelegateProvider<TContext> where TContext : class
	{
		#region Delegates for Sql.TdsActionsKeyword

		/// <summary>
		/// Binds TdsActionsKeyword, through the AstDelegate type argument, to the provider's five
		/// ActionsKeyword methods; every override below passes node and ctx through without
		/// inspecting, checking or replacing them.
		/// </summary>
		private class ActionsKeywordDelegate : AstDelegate<TdsActionsKeyword, TContext>
		{
			/// <summary>
			/// The provider instance that created this delegate; being readonly, it stays the
			/// target of every hook call for the delegate's whole lifetime.
			/// </summary>
			private readonly TdsDelegateProvider<TContext> owner;

			/// <summary>
			/// The request goes straight to the AstDelegate base, and no member shown in this class
			/// reads it again.
			/// </summary>
			public ActionsKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				// No null check is made, so a null owner lets construction succeed and the first
				// hook call then throws NullReferenceException.
				this.owner = owner;
			}

			/// <summary>
			/// Adds no work before or after the call, so whatever VisitActionsKeyword does is the
			/// entire effect of this hook.
			/// </summary>
			protected override void Visit(TdsActionsKeyword node, TContext ctx)
			{
				owner.VisitActionsKeyword(node, ctx);
			}

			/// <summary>
			/// BeforeChildren and AfterChildren go to separate provider methods, so the provider
			/// can handle each one differently; the order in which they fire is decided by the base
			/// traversal, not by this class.
			/// </summary>
			protected override void BeforeChildren(TdsActionsKeyword node, TContext ctx)
			{
				owner.BeforeChildrenActionsKeyword(node, ctx);
			}

			protected override void AfterChildren(TdsActionsKeyword node, TContext ctx)
			{
				owner.AfterChildrenActionsKeyword(node, ctx);
			}

			/// <summary>
			/// Nothing here catches exceptions, so an exception thrown by EnterNodeActionsKeyword
			/// or ExitNodeActionsKeyword propagates straight to whatever invoked the hook.
			/// </summary>
			protected override void EnterNode(TdsActionsKeyword node, TContext ctx)
			{
				owner.EnterNodeActionsKeyword(node, ctx);
			}

			protected override void ExitNode(TdsActionsKeyword node, TContext ctx)
			{
				owner.ExitNodeActionsKeyword(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsAttrOrAttributesKeyword

		/// <summary>
		/// Same forwarding shape for TdsAttrOrAttributesKeyword: each hook calls the provider
		/// method named by the hook plus the type suffix, for example AfterChildren calls
		/// AfterChildrenAttrOrAttributesKeyword(node, ctx).
		/// </summary>
		private class AttrOrAttributesKeywordDelegate : AstDelegate<TdsAttrOrAttributesKeyword, TContext>
		{
			/// <summary>
			/// Assigned once in the constructor and only read afterwards, in each of the five
			/// hooks.
			/// </summary>
			private readonly TdsDelegateProvider<TContext> owner;

			public AttrOrAttributesKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The typed node parameter lets the provider method receive a
			/// TdsAttrOrAttributesKeyword directly, with no cast anywhere in this class.
			/// </summary>
			protected override void Visit(TdsAttrOrAttributesKeyword node, TContext ctx)
			{
				owner.VisitAttrOrAttributesKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdsAttrOrAttributesKeyword node, TContext ctx)
			{
				owner.BeforeChildrenAttrOrAttributesKeyword(node, ctx);
			}

			protected override void AfterChildren(TdsAttrOrAttributesKeyword node, TContext ctx)
			{
				owner.AfterChildrenAttrOrAttributesKeyword(node, ctx);
			}

			protected override void EnterNode(TdsAttrOrAttributesKeyword node, TContext ctx)
			{
				owner.EnterNodeAttrOrAttributesKeyword(node, ctx);
			}

			protected override void ExitNode(TdsAttrOrAttributesKeyword node, TContext ctx)
			{
				owner.ExitNodeAttrOrAttributesKeyword(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsCharOrCharacterKeyword

		/// <summary>
		/// Dispatch adapter for TdsCharOrCharacterKeyword; each hook names its provider method
		/// explicitly, so renaming any CharOrCharacterKeyword method on the provider means changing
		/// the matching call here.
		/// </summary>
		private class CharOrCharacterKeywordDelegate : AstDelegate<TdsCharOrCharacterKeyword, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			/// <summary>
			/// Like every constructor shown in this file, it passes the request up and stores the
			/// owner; nothing else is set up, so the delegate is usable as soon as it exists.
			/// </summary>
			public CharOrCharacterKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdsCharOrCharacterKeyword node, TContext ctx)
			{
				owner.VisitCharOrCharacterKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdsCharOrCharacterKeyword node, TContext ctx)
			{
				owner.BeforeChildrenCharOrCharacterKeyword(node, ctx);
			}

			protected override void AfterChildren(TdsCharOrCharacterKeyword node, TContext ctx)
			{
				owner.AfterChildrenCharOrCharacterKeyword(node, ctx);
			}

			protected override void EnterNode(TdsCharOrCharacterKeyword node, TContext ctx)
			{
				owner.EnterNodeCharOrCharacterKeyword(node, ctx);
			}

			protected override void ExitNode(TdsCharOrCharacterKeyword node, TContext ctx)
			{
				owner.ExitNodeCharOrCharacterKeyword(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsComma

		/// <summary>
		/// Forwards hooks for TdsComma nodes to the provider's Comma methods, handing ctx on
		/// exactly as received, so a provider method sees the very context object the traversal
		/// supplied.
		/// </summary>
		private class CommaDelegate : AstDelegate<TdsComma, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public CommaDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdsComma node, TContext ctx)
			{
				// Visit has its own target, VisitComma, separate from EnterNodeComma and
				// ExitNodeComma, so changing one of those calls here leaves the other hooks
				// unaffected.
				owner.VisitComma(node, ctx);
			}

			protected override void BeforeChildren(TdsComma node, TContext ctx)
			{
				owner.BeforeChildrenComma(node, ctx);
			}

			protected override void AfterChildren(TdsComma node, TContext ctx)
			{
				owner.AfterChildrenComma(node, ctx);
			}

			protected override void EnterNode(TdsComma node, TContext ctx)
			{
				owner.EnterNodeComma(node, ctx);
			}

			protected override void ExitNode(TdsComma node, TContext ctx)
			{
				owner.ExitNodeComma(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsConsumerOrProducerKeyword

		/// <summary>
		/// Binds TdsConsumerOrProducerKeyword nodes to the provider's ConsumerOrProducerKeyword
		/// hooks, one call per hook and no branching.
		/// </summary>
		private class ConsumerOrProducerKeywordDelegate : AstDelegate<TdsConsumerOrProducerKeyword, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public ConsumerOrProducerKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdsConsumerOrProducerKeyword node, TContext ctx)
			{
				// Every hook returns void, so any result of handling the node must be recorded in
				// ctx or in provider state; nothing flows back through this delegate.
				owner.VisitConsumerOrProducerKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdsConsumerOrProducerKeyword node, TContext ctx)
			{
				owner.BeforeChildrenConsumerOrProducerKeyword(node, ctx);
			}

			protected override void AfterChildren(TdsConsumerOrProducerKeyword node, TContext ctx)
			{
				owner.AfterChildrenConsumerOrProducerKeyword(node, ctx);
			}

			protected override void EnterNode(TdsConsumerOrProducerKeyword node, TContext ctx)
			{
				owner.EnterNodeConsumerOrProducerKeyword(node, ctx);
			}

			protected override void ExitNode(TdsConsumerOrProducerKeyword node, TContext ctx)
			{
				owner.ExitNodeConsumerOrProducerKeyword(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsExecExecuteKeyword

		/// <summary>
		/// Adapter for TdsExecExecuteKeyword; its five overrides map one to one onto the provider's
		/// ExecExecuteKeyword methods in the same order as the other delegates in this file.
		/// </summary>
		private class ExecExecuteKeywordDelegate : AstDelegate<TdsExecExecuteKeyword, TContext>
		{
			/// <summary>
			/// Holding the provider rather than individual method references means all five
			/// ExecExecuteKeyword calls are resolved against the one object stored here.
			/// </summary>
			private readonly TdsDelegateProvider<TContext> owner;

			public ExecExecuteKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdsExecExecuteKeyword node, TContext ctx)
			{
				owner.VisitExecExecuteKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdsExecExecuteKeyword node, TContext ctx)
			{
				owner.BeforeChildrenExecExecuteKeyword(node, ctx);
			}

			protected override void AfterChildren(TdsExecExecuteKeyword node, TContext ctx)
			{
				owner.AfterChildrenExecExecuteKeyword(node, ctx);
			}

			protected override void EnterNode(TdsExecExecuteKeyword node, TContext ctx)
			{
				owner.EnterNodeExecExecuteKeyword(node, ctx);
			}

			protected override void ExitNode(TdsExecExecuteKeyword node, TContext ctx)
			{
				// ExitNode is forwarded as-is; any cleanup tied to leaving the node belongs in
				// ExitNodeExecExecuteKeyword, since this class does none.
				owner.ExitNodeExecExecuteKeyword(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsFormatValuesKeywords

		/// <summary>
		/// Uses the plural FormatValuesKeywords in both the node type and the provider method
		/// names, so the calls below keep that spelling, unlike the singular Keyword used by most
		/// neighbours.
		/// </summary>
		private class FormatValuesKeywordsDelegate : AstDelegate<TdsFormatValuesKeywords, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			/// <summary>
			/// The owner passed here should be the provider that owns this nested type; the generic
			/// TContext of the delegate and of the owner are the same parameter, so the ctx types
			/// line up without conversion.
			/// </summary>
			public FormatValuesKeywordsDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdsFormatValuesKeywords node, TContext ctx)
			{
				owner.VisitFormatValuesKeywords(node, ctx);
			}

			protected override void BeforeChildren(TdsFormatValuesKeywords node, TContext ctx)
			{
				owner.BeforeChildrenFormatValuesKeywords(node, ctx);
			}

			protected override void AfterChildren(TdsFormatValuesKeywords node, TContext ctx)
			{
				owner.AfterChildrenFormatValuesKeywords(node, ctx);
			}

			protected override void EnterNode(TdsFormatValuesKeywords node, TContext ctx)
			{
				owner.EnterNodeFormatValuesKeywords(node, ctx);
			}

			protected override void ExitNode(TdsFormatValuesKeywords node, TContext ctx)
			{
				owner.ExitNodeFormatValuesKeywords(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsForThruKeyword

		/// <summary>
		/// Routes TdsForThruKeyword nodes to the provider's ForThruKeyword methods; the delegate
		/// itself never branches on node contents.
		/// </summary>
		private class ForThruKeywordDelegate : AstDelegate<TdsForThruKeyword, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public ForThruKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Passes the node reference unchanged, so VisitForThruKeyword may read or modify that
			/// node but cannot swap it for another one through this call.
			/// </summary>
			protected override void Visit(TdsForThruKeyword node, TContext ctx)
			{
				owner.VisitForThruKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdsForThruKeyword node, TContext ctx)
			{
				owner.BeforeChildrenForThruKeyword(node, ctx);
			}

			protected override void AfterChildren(TdsForThruKeyword node, TContext ctx)
			{
				owner.AfterChildrenForThruKeyword(node, ctx);
			}

			protected override void EnterNode(TdsForThruKeyword node, TContext ctx)
			{
				owner.EnterNodeForThruKeyword(node, ctx);
			}

			protected override void ExitNode(TdsForThruKeyword node, TContext ctx)
			{
				owner.ExitNodeForThruKeyword(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsHoldFreeKeyword

		/// <summary>
		/// Forwarding delegate for TdsHoldFreeKeyword; all five hooks share the same owner and none
		/// keeps anything between calls, so one instance can serve any number of nodes.
		/// </summary>
		private class HoldFreeKeywordDelegate : AstDelegate<TdsHoldFreeKeyword, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public HoldFreeKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdsHoldFreeKeyword node, TContext ctx)
			{
				owner.VisitHoldFreeKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdsHoldFreeKeyword node, TContext ctx)
			{
				owner.BeforeChildrenHoldFreeKeyword(node, ctx);
			}

			protected override void AfterChildren(TdsHoldFreeKeyword node, TContext ctx)
			{
				owner.AfterChildrenHoldFreeKeyword(node, ctx);
			}

			protected override void EnterNode(TdsHoldFreeKeyword node, TContext ctx)
			{
				owner.EnterNodeHoldFreeKeyword(node, ctx);
			}

			protected override void ExitNode(TdsHoldFreeKeyword node, TContext ctx)
			{
				owner.ExitNodeHoldFreeKeyword(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsIdent

		/// <summary>
		/// Connects TdsIdent nodes to the provider's Ident methods: VisitIdent,
		/// BeforeChildrenIdent, AfterChildrenIdent, EnterNodeIdent and ExitNodeIdent.
		/// </summary>
		private class IdentDelegate : AstDelegate<TdsIdent, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public IdentDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdsIdent node, TContext ctx)
			{
				owner.VisitIdent(node, ctx);
			}

			protected override void BeforeChildren(TdsIdent node, TContext ctx)
			{
				// Invoked before the node's children are processed by the base traversal; any
				// per-node setup the provider needs for the children goes in BeforeChildrenIdent.
				owner.BeforeChildrenIdent(node, ctx);
			}

			protected override void AfterChildren(TdsIdent node, TContext ctx)
			{
				owner.AfterChildrenIdent(node, ctx);
			}

			protected override void EnterNode(TdsIdent node, TContext ctx)
			{
				owner.EnterNodeIdent(node, ctx);
			}

			protected override void ExitNode(TdsIdent node, TContext ctx)
			{
				owner.ExitNodeIdent(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsInsertUpdateKeyword

		/// <summary>
		/// Binds TdsInsertUpdateKeyword to its provider methods; the shape is identical to every
		/// other delegate here, differing only in node type and method suffix.
		/// </summary>
		private class InsertUpdateKeywordDelegate : AstDelegate<TdsInsertUpdateKeyword, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public InsertUpdateKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdsInsertUpdateKeyword node, TContext ctx)
			{
				owner.VisitInsertUpdateKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdsInsertUpdateKeyword node, TContext ctx)
			{
				owner.BeforeChildrenInsertUpdateKeyword(node, ctx);
			}

			protected override void AfterChildren(TdsInsertUpdateKeyword node, TContext ctx)
			{
				owner.AfterChildrenInsertUpdateKeyword(node, ctx);
			}

			protected override void EnterNode(TdsInsertUpdateKeyword node, TContext ctx)
			{
				owner.EnterNodeInsertUpdateKeyword(node, ctx);
			}

			protected override void ExitNode(TdsInsertUpdateKeyword node, TContext ctx)
			{
				owner.ExitNodeInsertUpdateKeyword(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsKeyword

		/// <summary>
		/// Delegate for the TdsKeyword type itself, whose hooks go to VisitKeyword,
		/// BeforeChildrenKeyword and the rest, a set separate from the methods used by the more
		/// specific keyword delegates in this file.
		/// </summary>
		private class KeywordDelegate : AstDelegate<TdsKeyword, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public KeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdsKeyword node, TContext ctx)
			{
				// The argument keeps its static type TdsKeyword, so the provider method receives
				// exactly that type as declared here.
				owner.VisitKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdsKeyword node, TContext ctx)
			{
				owner.BeforeChildrenKeyword(node, ctx);
			}

			protected override void AfterChildren(TdsKeyword node, TContext ctx)
			{
				owner.AfterChildrenKeyword(node, ctx);
			}

			protected override void EnterNode(TdsKeyword node, TContext ctx)
			{
				owner.EnterNodeKeyword(node, ctx);
			}

			protected override void ExitNode(TdsKeyword node, TContext ctx)
			{
				owner.ExitNodeKeyword(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsLeadingOrTrailingKeyword

		/// <summary>
		/// Handles TdsLeadingOrTrailingKeyword; it is distinct from
		/// LeadingTrailingBothKeywordDelegate further down, and each of the two node types has its
		/// own set of provider methods.
		/// </summary>
		private class LeadingOrTrailingKeywordDelegate : AstDelegate<TdsLeadingOrTrailingKeyword, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public LeadingOrTrailingKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdsLeadingOrTrailingKeyword node, TContext ctx)
			{
				owner.VisitLeadingOrTrailingKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdsLeadingOrTrailingKeyword node, TContext ctx)
			{
				owner.BeforeChildrenLeadingOrTrailingKeyword(node, ctx);
			}

			protected override void AfterChildren(TdsLeadingOrTrailingKeyword node, TContext ctx)
			{
				owner.AfterChildrenLeadingOrTrailingKeyword(node, ctx);
			}

			protected override void EnterNode(TdsLeadingOrTrailingKeyword node, TContext ctx)
			{
				owner.EnterNodeLeadingOrTrailingKeyword(node, ctx);
			}

			protected override void ExitNode(TdsLeadingOrTrailingKeyword node, TContext ctx)
			{
				owner.ExitNodeLeadingOrTrailingKeyword(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsLeadingTrailingBothKeyword

		/// <summary>
		/// Forwards TdsLeadingTrailingBothKeyword hooks to the LeadingTrailingBothKeyword methods,
		/// not to the LeadingOrTrailingKeyword ones used by the delegate above.
		/// </summary>
		private class LeadingTrailingBothKeywordDelegate : AstDelegate<TdsLeadingTrailingBothKeyword, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public LeadingTrailingBothKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdsLeadingTrailingBothKeyword node, TContext ctx)
			{
				owner.VisitLeadingTrailingBothKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdsLeadingTrailingBothKeyword node, TContext ctx)
			{
				owner.BeforeChildrenLeadingTrailingBothKeyword(node, ctx);
			}

			protected override void AfterChildren(TdsLeadingTrailingBothKeyword node, TContext ctx)
			{
				owner.AfterChildrenLeadingTrailingBothKeyword(node, ctx);
			}

			protected override void EnterNode(TdsLeadingTrailingBothKeyword node, TContext ctx)
			{
				owner.EnterNodeLeadingTrailingBothKeyword(node, ctx);
			}

			protected override void ExitNode(TdsLeadingTrailingBothKeyword node, TContext ctx)
			{
				owner.ExitNodeLeadingTrailingBothKeyword(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsLiteral

		/// <summary>
		/// Routes TdsLiteral nodes to the provider's Literal methods, with node and ctx passed
		/// through and no result returned.
		/// </summary>
		private class LiteralDelegate : AstDelegate<TdsLiteral, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public LiteralDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdsLiteral node, TContext ctx)
			{
				owner.VisitLiteral(node, ctx);
			}

			protected override void BeforeChildren(TdsLiteral node, TContext ctx)
			{
				owner.BeforeChildrenLiteral(node, ctx);
			}

			protected override void AfterChildren(TdsLiteral node, TContext ctx)
			{
				owner.AfterChildrenLiteral(node, ctx);
			}

			/// <summary>
			/// EnterNode and ExitNode are forwarded independently of Visit, so a provider that only
			/// needs one of them can leave the others doing whatever the provider defines for them.
			/// </summary>
			protected override void EnterNode(TdsLiteral node, TContext ctx)
			{
				owner.EnterNodeLiteral(node, ctx);
			}

			protected override void ExitNode(TdsLiteral node, TContext ctx)
			{
				owner.ExitNodeLiteral(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsMarkIgnoreKeyword

		/// <summary>
		/// Adapter for TdsMarkIgnoreKeyword; like the rest, it dispatches without looking at the
		/// node, so any distinction between its variants is made in the provider.
		/// </summary>
		private class MarkIgnoreKeywordDelegate : AstDelegate<TdsMarkIgnoreKeyword, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public MarkIgnoreKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdsMarkIgnoreKeyword node, TContext ctx)
			{
				owner.VisitMarkIgnoreKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdsMarkIgnoreKeyword node, TContext ctx)
			{
				owner.BeforeChildrenMarkIgnoreKeyword(node, ctx);
			}

			protected override void AfterChildren(TdsMarkIgnoreKeyword node, TContext ctx)
			{
				owner.AfterChildrenMarkIgnoreKeyword(node, ctx);
			}

			protected override void EnterNode(TdsMarkIgnoreKeyword node, TContext ctx)
			{
				owner.EnterNodeMarkIgnoreKeyword(node, ctx);
			}

			protected override void ExitNode(TdsMarkIgnoreKeyword node, TContext ctx)
			{
				owner.ExitNodeMarkIgnoreKeyword(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsMissingExtraKeyword

		/// <summary>
		/// Binds TdsMissingExtraKeyword nodes to their five provider methods, keeping the same
		/// hook-to-method pairing as every delegate in this file.
		/// </summary>
		private class MissingExtraKeywordDelegate : AstDelegate<TdsMissingExtraKeyword, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public MissingExtraKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdsMissingExtraKeyword node, TContext ctx)
			{
				owner.VisitMissingExtraKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdsMissingExtraKeyword node, TContext ctx)
			{
				owner.BeforeChildrenMissingExtraKeyword(node, ctx);
			}

			protected override void AfterChildren(TdsMissingExtraKeyword node, TContext ctx)
			{
				owner.AfterChildrenMissingExtraKeyword(node, ctx);
			}

			protected override void EnterNode(TdsMissingExtraKeyword node, TContext ctx)
			{
				owner.EnterNodeMissingExtraKeyword(node, ctx);
			}

			protected override void ExitNode(TdsMissingExtraKeyword node, TContext ctx)
			{
				owner.ExitNodeMissingExtraKeyword(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsNlString

		/// <summary>
		/// Forwards TdsNlString hooks to the NlString methods on the provider; the delegate does
		/// not touch the node's contents.
		/// </summary>
		private class NlStringDelegate : AstDelegate<TdsNlString, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public NlStringDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdsNlString node, TContext ctx)
			{
				owner.VisitNlString(node, ctx);
			}

			protected override void BeforeChildren(TdsNlString node, TContext ctx)
			{
				owner.BeforeChildrenNlString(node, ctx);
			}

			protected override void AfterChildren(TdsNlString node, TContext ctx)
			{
				owner.AfterChildrenNlString(node, ctx);
			}

			protected override void EnterNode(TdsNlString node, TContext ctx)
			{
				owner.EnterNodeNlString(node, ctx);
			}

			protected override void ExitNode(TdsNlString node, TContext ctx)
			{
				owner.ExitNodeNlString(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsNullsOrBlanksKeyword

		/// <summary>
		/// Dispatch for TdsNullsOrBlanksKeyword, one provider call per hook, with no state kept
		/// between those calls.
		/// </summary>
		private class NullsOrBlanksKeywordDelegate : AstDelegate<TdsNullsOrBlanksKeyword, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public NullsOrBlanksKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdsNullsOrBlanksKeyword node, TContext ctx)
			{
				owner.VisitNullsOrBlanksKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdsNullsOrBlanksKeyword node, TContext ctx)
			{
				owner.BeforeChildrenNullsOrBlanksKeyword(node, ctx);
			}

			protected override void AfterChildren(TdsNullsOrBlanksKeyword node, TContext ctx)
			{
				owner.AfterChildrenNullsOrBlanksKeyword(node, ctx);
			}

			protected override void EnterNode(TdsNullsOrBlanksKeyword node, TContext ctx)
			{
				owner.EnterNodeNullsOrBlanksKeyword(node, ctx);
			}

			protected override void ExitNode(TdsNullsOrBlanksKeyword node, TContext ctx)
			{
				owner.ExitNodeNullsOrBlanksKeyword(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsOnOffKeywords

		/// <summary>
		/// Uses the plural OnOffKeywords for both node type and provider method suffix, so these
		/// calls must keep that exact spelling.
		/// </summary>
		private class OnOffKeywordsDelegate : AstDelegate<TdsOnOffKeywords, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public OnOffKeywordsDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdsOnOffKeywords node, TContext ctx)
			{
				owner.VisitOnOffKeywords(node, ctx);
			}

			protected override void BeforeChildren(TdsOnOffKeywords node, TContext ctx)
			{
				owner.BeforeChildrenOnOffKeywords(node, ctx);
			}

			protected override void AfterChildren(TdsOnOffKeywords node, TContext ctx)
			{
				owner.AfterChildrenOnOffKeywords(node, ctx);
			}

			protected override void EnterNode(TdsOnOffKeywords node, TContext ctx)
			{
				owner.EnterNodeOnOffKeywords(node, ctx);
			}

			protected override void ExitNode(TdsOnOffKeywords node, TContext ctx)
			{
				owner.ExitNodeOnOffKeywords(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsOperator

		/// <summary>
		/// Routes TdsOperator nodes to the provider's Operator methods, a set distinct from the
		/// OperatorTypesKeyword methods used by the next delegate.
		/// </summary>
		private class OperatorDelegate : AstDelegate<TdsOperator, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public OperatorDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdsOperator node, TContext ctx)
			{
				owner.VisitOperator(node, ctx);
			}

			protected override void BeforeChildren(TdsOperator node, TContext ctx)
			{
				owner.BeforeChildrenOperator(node, ctx);
			}

			protected override void AfterChildren(TdsOperator node, TContext ctx)
			{
				owner.AfterChildrenOperator(node, ctx);
			}

			protected override void EnterNode(TdsOperator node, TContext ctx)
			{
				owner.EnterNodeOperator(node, ctx);
			}

			protected override void ExitNode(TdsOperator node, TContext ctx)
			{
				owner.ExitNodeOperator(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsOperatorTypesKeyword

		/// <summary>
		/// Forwards TdsOperatorTypesKeyword hooks; apart from the node type and method suffix, it
		/// matches OperatorDelegate line for line.
		/// </summary>
		private class OperatorTypesKeywordDelegate : AstDelegate<TdsOperatorTypesKeyword, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public OperatorTypesKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdsOperatorTypesKeyword node, TContext ctx)
			{
				owner.VisitOperatorTypesKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdsOperatorTypesKeyword node, TContext ctx)
			{
				owner.BeforeChildrenOperatorTypesKeyword(node, ctx);
			}

			protected override void AfterChildren(TdsOperatorTypesKeyword node, TContext ctx)
			{
				owner.AfterChildrenOperatorTypesKeyword(node, ctx);
			}

			protected override void EnterNode(TdsOperatorTypesKeyword node, TContext ctx)
			{
				owner.EnterNodeOperatorTypesKeyword(node, ctx);
			}

			protected override void ExitNode(TdsOperatorTypesKeyword node, TContext ctx)
			{
				owner.ExitNodeOperatorTypesKeyword(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsOptionalYesKeyword

		/// <summary>
		/// Binds TdsOptionalYesKeyword to its provider methods; because the owner is fixed at
		/// construction, a delegate built for one provider never calls into another.
		/// </summary>
		private class OptionalYesKeywordDelegate : AstDelegate<TdsOptionalYesKeyword, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public OptionalYesKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdsOptionalYesKeyword node, TContext ctx)
			{
				owner.VisitOptionalYesKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdsOptionalYesKeyword node, TContext ctx)
			{
				owner.BeforeChildrenOptionalYesKeyword(node, ctx);
			}

			protected override void AfterChildren(TdsOptionalYesKeyword node, TContext ctx)
			{
				owner.AfterChildrenOptionalYesKeyword(node, ctx);
			}

			protected override void EnterNode(TdsOptionalYesKeyword node, TContext ctx)
			{
				owner.EnterNodeOptionalYesKeyword(node, ctx);
			}

			protected override void ExitNode(TdsOptionalYesKeyword node, TContext ctx)
			{
				owner.ExitNodeOptionalYesKeyword(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsPunctuator

		/// <summary>
		/// Adapter for TdsPunctuator nodes, separate from the TdsComma and TdsSemiColon delegates,
		/// each of which has its own set of provider methods.
		/// </summary>
		private class PunctuatorDelegate : AstDelegate<TdsPunctuator, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public PunctuatorDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdsPunctuator node, TContext ctx)
			{
				owner.VisitPunctuator(node, ctx);
			}

			protected override void BeforeChildren(TdsPunctuator node, TContext ctx)
			{
				owner.BeforeChildrenPunctuator(node, ctx);
			}

			protected override void AfterChildren(TdsPunctuator node, TContext ctx)
			{
				owner.AfterChildrenPunctuator(node, ctx);
			}

			protected override void EnterNode(TdsPunctuator node, TContext ctx)
			{
				owner.EnterNodePunctuator(node, ctx);
			}

			protected override void ExitNode(TdsPunctuator node, TContext ctx)
			{
				owner.ExitNodePunctuator(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsSemiColon

		/// <summary>
		/// Forwards TdsSemiColon hooks to methods whose suffix is spelled SemiColon with a capital
		/// C, matching the node type name.
		/// </summary>
		private class SemiColonDelegate : AstDelegate<TdsSemiColon, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public SemiColonDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdsSemiColon node, TContext ctx)
			{
				owner.VisitSemiColon(node, ctx);
			}

			protected override void BeforeChildren(TdsSemiColon node, TContext ctx)
			{
				owner.BeforeChildrenSemiColon(node, ctx);
			}

			protected override void AfterChildren(TdsSemiColon node, TContext ctx)
			{
				owner.AfterChildrenSemiColon(node, ctx);
			}

			protected override void EnterNode(TdsSemiColon node, TContext ctx)
			{
				owner.EnterNodeSemiColon(node, ctx);
			}

			protected override void ExitNode(TdsSemiColon node, TContext ctx)
			{
				owner.ExitNodeSemiColon(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsUpdateDeleteKeyword

		/// <summary>
		/// Routes TdsUpdateDeleteKeyword nodes to the provider's UpdateDeleteKeyword methods, each
		/// hook calling exactly one of them.
		/// </summary>
		private class UpdateDeleteKeywordDelegate : AstDelegate<TdsUpdateDeleteKeyword, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public UpdateDeleteKeywordDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdsUpdateDeleteKeyword node, TContext ctx)
			{
				owner.VisitUpdateDeleteKeyword(node, ctx);
			}

			protected override void BeforeChildren(TdsUpdateDeleteKeyword node, TContext ctx)
			{
				owner.BeforeChildrenUpdateDeleteKeyword(node, ctx);
			}

			protected override void AfterChildren(TdsUpdateDeleteKeyword node, TContext ctx)
			{
				owner.AfterChildrenUpdateDeleteKeyword(node, ctx);
			}

			protected override void EnterNode(TdsUpdateDeleteKeyword node, TContext ctx)
			{
				owner.EnterNodeUpdateDeleteKeyword(node, ctx);
			}

			protected override void ExitNode(TdsUpdateDeleteKeyword node, TContext ctx)
			{
				owner.ExitNodeUpdateDeleteKeyword(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsAutoKeyRetrieve

		/// <summary>
		/// Forwarding delegate for TdsAutoKeyRetrieve; its method suffix is AutoKeyRetrieve with no
		/// Keyword ending, so the provider methods it calls are named accordingly.
		/// </summary>
		private class AutoKeyRetrieveDelegate : AstDelegate<TdsAutoKeyRetrieve, TContext>
		{
			private readonly TdsDelegateProvider<TContext> owner;

			public AutoKeyRetrieveDelegate(TdsDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(TdsAutoKeyRetrieve node, TContext ctx)
			{
				// As with the other Visit overrides, the call is the whole body, so the handling
				// of this node is entirely up to VisitAutoKeyRetrieve.
				owner.VisitAutoKeyRetrieve(node, ctx);
			}

			protected override void BeforeChildren(TdsAutoKeyRetrieve node, TContext ctx)
			{
				owner.BeforeChildrenAutoKeyRetrieve(node, ctx);
			}

			protected override void AfterChildren(TdsAutoKeyRetrieve node, TContext ctx)
			{
				owner.AfterChildrenAutoKeyRetrieve(node, ctx);
			}

			protected override void EnterNode(TdsAutoKeyRetrieve node, TContext ctx)
			{
				owner.EnterNodeAutoKeyRetrieve(node, ctx);
			}

			protected override void ExitNode(TdsAutoKeyRetrieve node, TContext ctx)
			{
				owner.ExitNodeAutoKeyRetrieve(node, ctx);
			}
		}
		
		#endregion

		#region Delegates for Sql.TdsBteqUnit

		private partial class BteqUnitDelegate : AstDelegate<TdsBteqUnit, TContext>
		{
			/// <summary>
			/// Provider reference for the partial BteqUnitDelegate; this declaration contributes
			/// only the field, which, being readonly, can be assigned only in a constructor or
			/// field initializer of that class.
			/// </summary>
			private readonly TdsDelegateProvider<TContext> owner;
		}
		#endregion
	}
}
