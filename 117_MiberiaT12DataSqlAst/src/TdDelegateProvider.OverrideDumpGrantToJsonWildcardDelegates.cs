/*
 * Sends the AST traversal hooks for the TdOverride…Grant, TdRestoreGrant, TdUdt…Grant, TdHelpView
 * and TdJson… node types back to the enclosing provider. Each nested class ties one node type to
 * AstDelegate and overrides five hooks: Visit, BeforeChildren, AfterChildren, EnterNode and
 * ExitNode. Each hook passes the node and context unchanged to the provider method whose name is
 * the hook name followed by the node type without its Td prefix. These classes add no logic, so a
 * node type's behaviour lives in those provider methods. Nothing here decides when, or in what
 * order, the hooks fire.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
	private partial class OverrideDumpGrantDelegate : AstDelegate<TdOverrideDumpGrant, TContext>
	{
		/// <summary>
		/// The request goes untouched to the AstDelegate base and is never read here. owner is not
		/// null-checked, and every hook below dereferences it, so callers must pass a real
		/// provider.
		/// </summary>
		public OverrideDumpGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			// Every hook relies on this assignment, and it happens in the constructor, so it is in
			// place before any hook can run.
			this.owner = owner;
		}
		/// <summary>
		/// The hook name and the node type together pick the target. Here Visit on a
		/// TdOverrideDumpGrant becomes owner.VisitOverrideDumpGrant(node, ctx). The return is void,
		/// so any result must be recorded through ctx or the provider.
		/// </summary>
		protected override void Visit(TdOverrideDumpGrant node, TContext ctx) => owner.VisitOverrideDumpGrant(node, ctx);
		/// <summary>
		/// The remaining hooks follow the same rule with their own prefix. For example,
		/// BeforeChildren on this node reaches BeforeChildrenOverrideDumpGrant, and ExitNode
		/// reaches ExitNodeOverrideDumpGrant.
		/// </summary>
		protected override void BeforeChildren(TdOverrideDumpGrant node, TContext ctx) => owner.BeforeChildrenOverrideDumpGrant(node, ctx);
		protected override void AfterChildren(TdOverrideDumpGrant node, TContext ctx) => owner.AfterChildrenOverrideDumpGrant(node, ctx);
		protected override void EnterNode(TdOverrideDumpGrant node, TContext ctx) => owner.EnterNodeOverrideDumpGrant(node, ctx);
		protected override void ExitNode(TdOverrideDumpGrant node, TContext ctx) => owner.ExitNodeOverrideDumpGrant(node, ctx);
	}

	/// <summary>
	/// Routes TdOverrideInsertGrant nodes to the provider's …OverrideInsertGrant methods. Because
	/// the class is private and nested, only TdDelegateProvider code can create one.
	/// </summary>
	private class OverrideInsertGrantDelegate : AstDelegate<TdOverrideInsertGrant, TContext>
	{
		/// <summary>
		/// Being readonly, this reference is fixed once the constructor has run. Every hook on this
		/// delegate therefore reaches the same provider for the delegate's whole life.
		/// </summary>
		private readonly TdDelegateProvider<TContext> owner;
		/// <summary>
		/// Takes the provider and the traversal request. Only the provider is kept; the request is
		/// handed to the base.
		/// </summary>
		public OverrideInsertGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdOverrideInsertGrant node, TContext ctx) => owner.VisitOverrideInsertGrant(node, ctx);
		protected override void BeforeChildren(TdOverrideInsertGrant node, TContext ctx) => owner.BeforeChildrenOverrideInsertGrant(node, ctx);
		protected override void AfterChildren(TdOverrideInsertGrant node, TContext ctx) => owner.AfterChildrenOverrideInsertGrant(node, ctx);
		protected override void EnterNode(TdOverrideInsertGrant node, TContext ctx) => owner.EnterNodeOverrideInsertGrant(node, ctx);
		protected override void ExitNode(TdOverrideInsertGrant node, TContext ctx) => owner.ExitNodeOverrideInsertGrant(node, ctx);
	}

	/// <summary>
	/// Routes TdOverrideRestoreGrant nodes to the …OverrideRestoreGrant methods. For example,
	/// ExitNode calls owner.ExitNodeOverrideRestoreGrant(node, ctx). This is separate from
	/// RestoreGrantDelegate below, which handles TdRestoreGrant and calls the …RestoreGrant methods
	/// instead.
	/// </summary>
	private class OverrideRestoreGrantDelegate : AstDelegate<TdOverrideRestoreGrant, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public OverrideRestoreGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdOverrideRestoreGrant node, TContext ctx) => owner.VisitOverrideRestoreGrant(node, ctx);
		protected override void BeforeChildren(TdOverrideRestoreGrant node, TContext ctx) => owner.BeforeChildrenOverrideRestoreGrant(node, ctx);
		protected override void AfterChildren(TdOverrideRestoreGrant node, TContext ctx) => owner.AfterChildrenOverrideRestoreGrant(node, ctx);
		protected override void EnterNode(TdOverrideRestoreGrant node, TContext ctx) => owner.EnterNodeOverrideRestoreGrant(node, ctx);
		protected override void ExitNode(TdOverrideRestoreGrant node, TContext ctx) => owner.ExitNodeOverrideRestoreGrant(node, ctx);
	}

	/// <summary>
	/// Routes TdOverrideSelectGrant nodes. The AstDelegate type argument fixes the node type, so
	/// each hook already receives a TdOverrideSelectGrant and calls VisitOverrideSelectGrant and
	/// its siblings without a cast.
	/// </summary>
	private class OverrideSelectGrantDelegate : AstDelegate<TdOverrideSelectGrant, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public OverrideSelectGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdOverrideSelectGrant node, TContext ctx) => owner.VisitOverrideSelectGrant(node, ctx);
		protected override void BeforeChildren(TdOverrideSelectGrant node, TContext ctx) => owner.BeforeChildrenOverrideSelectGrant(node, ctx);
		protected override void AfterChildren(TdOverrideSelectGrant node, TContext ctx) => owner.AfterChildrenOverrideSelectGrant(node, ctx);
		protected override void EnterNode(TdOverrideSelectGrant node, TContext ctx) => owner.EnterNodeOverrideSelectGrant(node, ctx);
		protected override void ExitNode(TdOverrideSelectGrant node, TContext ctx) => owner.ExitNodeOverrideSelectGrant(node, ctx);
	}

	/// <summary>
	/// Last of the five Override-prefixed grant delegates (Dump, Insert, Restore, Select, Update).
	/// Each of them targets its own group of five provider methods.
	/// </summary>
	private class OverrideUpdateGrantDelegate : AstDelegate<TdOverrideUpdateGrant, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public OverrideUpdateGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		/// <summary>
		/// ctx is passed as received. TContext is unconstrained, so if it is a value type each
		/// provider method works on a copy, and changes it makes never reach the caller. Hooks can
		/// share state through ctx only when TContext is a reference type.
		/// </summary>
		protected override void Visit(TdOverrideUpdateGrant node, TContext ctx) => owner.VisitOverrideUpdateGrant(node, ctx);
		protected override void BeforeChildren(TdOverrideUpdateGrant node, TContext ctx) => owner.BeforeChildrenOverrideUpdateGrant(node, ctx);
		protected override void AfterChildren(TdOverrideUpdateGrant node, TContext ctx) => owner.AfterChildrenOverrideUpdateGrant(node, ctx);
		protected override void EnterNode(TdOverrideUpdateGrant node, TContext ctx) => owner.EnterNodeOverrideUpdateGrant(node, ctx);
		protected override void ExitNode(TdOverrideUpdateGrant node, TContext ctx) => owner.ExitNodeOverrideUpdateGrant(node, ctx);
	}

	/// <summary>
	/// Handles plain TdRestoreGrant nodes. For example, EnterNode reaches
	/// owner.EnterNodeRestoreGrant, not the OverrideRestoreGrant method with the same hook prefix.
	/// </summary>
	private class RestoreGrantDelegate : AstDelegate<TdRestoreGrant, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public RestoreGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdRestoreGrant node, TContext ctx) => owner.VisitRestoreGrant(node, ctx);
		protected override void BeforeChildren(TdRestoreGrant node, TContext ctx) => owner.BeforeChildrenRestoreGrant(node, ctx);
		protected override void AfterChildren(TdRestoreGrant node, TContext ctx) => owner.AfterChildrenRestoreGrant(node, ctx);
		protected override void EnterNode(TdRestoreGrant node, TContext ctx) => owner.EnterNodeRestoreGrant(node, ctx);
		protected override void ExitNode(TdRestoreGrant node, TContext ctx) => owner.ExitNodeRestoreGrant(node, ctx);
	}

	/// <summary>
	/// Routes TdRollbackDatabaseGrant nodes to the …RollbackDatabaseGrant methods. The Rollforward
	/// delegate that follows is a separate type with its own targets, so changing one does not
	/// affect the other.
	/// </summary>
	private class RollbackDatabaseGrantDelegate : AstDelegate<TdRollbackDatabaseGrant, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public RollbackDatabaseGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdRollbackDatabaseGrant node, TContext ctx) => owner.VisitRollbackDatabaseGrant(node, ctx);
		protected override void BeforeChildren(TdRollbackDatabaseGrant node, TContext ctx) => owner.BeforeChildrenRollbackDatabaseGrant(node, ctx);
		protected override void AfterChildren(TdRollbackDatabaseGrant node, TContext ctx) => owner.AfterChildrenRollbackDatabaseGrant(node, ctx);
		protected override void EnterNode(TdRollbackDatabaseGrant node, TContext ctx) => owner.EnterNodeRollbackDatabaseGrant(node, ctx);
		protected override void ExitNode(TdRollbackDatabaseGrant node, TContext ctx) => owner.ExitNodeRollbackDatabaseGrant(node, ctx);
	}

	/// <summary>
	/// Routes TdRollforwardDatabaseGrant nodes. For example, AfterChildren calls
	/// owner.AfterChildrenRollforwardDatabaseGrant(node, ctx).
	/// </summary>
	private class RollforwardDatabaseGrantDelegate : AstDelegate<TdRollforwardDatabaseGrant, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public RollforwardDatabaseGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdRollforwardDatabaseGrant node, TContext ctx) => owner.VisitRollforwardDatabaseGrant(node, ctx);
		protected override void BeforeChildren(TdRollforwardDatabaseGrant node, TContext ctx) => owner.BeforeChildrenRollforwardDatabaseGrant(node, ctx);
		protected override void AfterChildren(TdRollforwardDatabaseGrant node, TContext ctx) => owner.AfterChildrenRollforwardDatabaseGrant(node, ctx);
		protected override void EnterNode(TdRollforwardDatabaseGrant node, TContext ctx) => owner.EnterNodeRollforwardDatabaseGrant(node, ctx);
		protected override void ExitNode(TdRollforwardDatabaseGrant node, TContext ctx) => owner.ExitNodeRollforwardDatabaseGrant(node, ctx);
	}

	/// <summary>
	/// Routes TdSetResourceRateGrant nodes to the …SetResourceRateGrant methods. It is kept apart
	/// from the session-rate delegate below even though the two bodies match.
	/// </summary>
	private class SetResourceRateGrantDelegate : AstDelegate<TdSetResourceRateGrant, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public SetResourceRateGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdSetResourceRateGrant node, TContext ctx) => owner.VisitSetResourceRateGrant(node, ctx);
		protected override void BeforeChildren(TdSetResourceRateGrant node, TContext ctx) => owner.BeforeChildrenSetResourceRateGrant(node, ctx);
		protected override void AfterChildren(TdSetResourceRateGrant node, TContext ctx) => owner.AfterChildrenSetResourceRateGrant(node, ctx);
		protected override void EnterNode(TdSetResourceRateGrant node, TContext ctx) => owner.EnterNodeSetResourceRateGrant(node, ctx);
		protected override void ExitNode(TdSetResourceRateGrant node, TContext ctx) => owner.ExitNodeSetResourceRateGrant(node, ctx);
	}

	/// <summary>
	/// Routes TdSetSessionRateGrant nodes. For example, Visit reaches
	/// owner.VisitSetSessionRateGrant with the node and context as received.
	/// </summary>
	private class SetSessionRateGrantDelegate : AstDelegate<TdSetSessionRateGrant, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public SetSessionRateGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdSetSessionRateGrant node, TContext ctx) => owner.VisitSetSessionRateGrant(node, ctx);
		protected override void BeforeChildren(TdSetSessionRateGrant node, TContext ctx) => owner.BeforeChildrenSetSessionRateGrant(node, ctx);
		protected override void AfterChildren(TdSetSessionRateGrant node, TContext ctx) => owner.AfterChildrenSetSessionRateGrant(node, ctx);
		protected override void EnterNode(TdSetSessionRateGrant node, TContext ctx) => owner.EnterNodeSetSessionRateGrant(node, ctx);
		protected override void ExitNode(TdSetSessionRateGrant node, TContext ctx) => owner.ExitNodeSetSessionRateGrant(node, ctx);
	}

	/// <summary>
	/// Routes TdUdtGrant nodes to the …UdtGrant methods. The three Udt… delegates after it each
	/// have their own node type and provider methods.
	/// </summary>
	private class UdtGrantDelegate : AstDelegate<TdUdtGrant, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public UdtGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdUdtGrant node, TContext ctx) => owner.VisitUdtGrant(node, ctx);
		protected override void BeforeChildren(TdUdtGrant node, TContext ctx) => owner.BeforeChildrenUdtGrant(node, ctx);
		protected override void AfterChildren(TdUdtGrant node, TContext ctx) => owner.AfterChildrenUdtGrant(node, ctx);
		protected override void EnterNode(TdUdtGrant node, TContext ctx) => owner.EnterNodeUdtGrant(node, ctx);
		protected override void ExitNode(TdUdtGrant node, TContext ctx) => owner.ExitNodeUdtGrant(node, ctx);
	}

	/// <summary>
	/// Routes TdUdtmethodGrant nodes. The provider method names keep the node name's casing
	/// exactly, as in VisitUdtmethodGrant or ExitNodeUdtmethodGrant, so a provider method spelled
	/// in another casing is a different method.
	/// </summary>
	private class UdtmethodGrantDelegate : AstDelegate<TdUdtmethodGrant, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public UdtmethodGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdUdtmethodGrant node, TContext ctx) => owner.VisitUdtmethodGrant(node, ctx);
		protected override void BeforeChildren(TdUdtmethodGrant node, TContext ctx) => owner.BeforeChildrenUdtmethodGrant(node, ctx);
		protected override void AfterChildren(TdUdtmethodGrant node, TContext ctx) => owner.AfterChildrenUdtmethodGrant(node, ctx);
		protected override void EnterNode(TdUdtmethodGrant node, TContext ctx) => owner.EnterNodeUdtmethodGrant(node, ctx);
		protected override void ExitNode(TdUdtmethodGrant node, TContext ctx) => owner.ExitNodeUdtmethodGrant(node, ctx);
	}

	/// <summary>
	/// Routes TdUdttypeGrant nodes. For example, BeforeChildren reaches
	/// owner.BeforeChildrenUdttypeGrant(node, ctx).
	/// </summary>
	private class UdttypeGrantDelegate : AstDelegate<TdUdttypeGrant, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public UdttypeGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdUdttypeGrant node, TContext ctx) => owner.VisitUdttypeGrant(node, ctx);
		protected override void BeforeChildren(TdUdttypeGrant node, TContext ctx) => owner.BeforeChildrenUdttypeGrant(node, ctx);
		protected override void AfterChildren(TdUdttypeGrant node, TContext ctx) => owner.AfterChildrenUdttypeGrant(node, ctx);
		protected override void EnterNode(TdUdttypeGrant node, TContext ctx) => owner.EnterNodeUdttypeGrant(node, ctx);
		protected override void ExitNode(TdUdttypeGrant node, TContext ctx) => owner.ExitNodeUdttypeGrant(node, ctx);
	}

	/// <summary>
	/// Routes TdUdtusageGrant nodes to the …UdtusageGrant methods, one provider method per hook.
	/// </summary>
	private class UdtusageGrantDelegate : AstDelegate<TdUdtusageGrant, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public UdtusageGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdUdtusageGrant node, TContext ctx) => owner.VisitUdtusageGrant(node, ctx);
		protected override void BeforeChildren(TdUdtusageGrant node, TContext ctx) => owner.BeforeChildrenUdtusageGrant(node, ctx);
		protected override void AfterChildren(TdUdtusageGrant node, TContext ctx) => owner.AfterChildrenUdtusageGrant(node, ctx);
		protected override void EnterNode(TdUdtusageGrant node, TContext ctx) => owner.EnterNodeUdtusageGrant(node, ctx);
		protected override void ExitNode(TdUdtusageGrant node, TContext ctx) => owner.ExitNodeUdtusageGrant(node, ctx);
	}

	/// <summary>
	/// Routes TdWithDatasetSchemaGrant nodes. For example, EnterNode calls
	/// owner.EnterNodeWithDatasetSchemaGrant, and that call is the whole body.
	/// </summary>
	private class WithDatasetSchemaGrantDelegate : AstDelegate<TdWithDatasetSchemaGrant, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public WithDatasetSchemaGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdWithDatasetSchemaGrant node, TContext ctx) => owner.VisitWithDatasetSchemaGrant(node, ctx);
		protected override void BeforeChildren(TdWithDatasetSchemaGrant node, TContext ctx) => owner.BeforeChildrenWithDatasetSchemaGrant(node, ctx);
		protected override void AfterChildren(TdWithDatasetSchemaGrant node, TContext ctx) => owner.AfterChildrenWithDatasetSchemaGrant(node, ctx);
		protected override void EnterNode(TdWithDatasetSchemaGrant node, TContext ctx) => owner.EnterNodeWithDatasetSchemaGrant(node, ctx);
		protected override void ExitNode(TdWithDatasetSchemaGrant node, TContext ctx) => owner.ExitNodeWithDatasetSchemaGrant(node, ctx);
	}

	/// <summary>
	/// Routes TdZoneOverrideGrant nodes to the …ZoneOverrideGrant methods. It is a separate target
	/// from the OverrideDumpGrant…OverrideUpdateGrant group above, despite the shared word in the
	/// name.
	/// </summary>
	private class ZoneOverrideGrantDelegate : AstDelegate<TdZoneOverrideGrant, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public ZoneOverrideGrantDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdZoneOverrideGrant node, TContext ctx) => owner.VisitZoneOverrideGrant(node, ctx);
		protected override void BeforeChildren(TdZoneOverrideGrant node, TContext ctx) => owner.BeforeChildrenZoneOverrideGrant(node, ctx);
		protected override void AfterChildren(TdZoneOverrideGrant node, TContext ctx) => owner.AfterChildrenZoneOverrideGrant(node, ctx);
		protected override void EnterNode(TdZoneOverrideGrant node, TContext ctx) => owner.EnterNodeZoneOverrideGrant(node, ctx);
		protected override void ExitNode(TdZoneOverrideGrant node, TContext ctx) => owner.ExitNodeZoneOverrideGrant(node, ctx);
	}

	/// <summary>
	/// The only delegate here for a node type that is neither a grant nor a JSON path node. Its
	/// hooks reach the provider's …HelpView methods, for example VisitHelpView.
	/// </summary>
	private class HelpViewDelegate : AstDelegate<TdHelpView, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public HelpViewDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdHelpView node, TContext ctx) => owner.VisitHelpView(node, ctx);
		protected override void BeforeChildren(TdHelpView node, TContext ctx) => owner.BeforeChildrenHelpView(node, ctx);
		protected override void AfterChildren(TdHelpView node, TContext ctx) => owner.AfterChildrenHelpView(node, ctx);
		protected override void EnterNode(TdHelpView node, TContext ctx) => owner.EnterNodeHelpView(node, ctx);
		protected override void ExitNode(TdHelpView node, TContext ctx) => owner.ExitNodeHelpView(node, ctx);
	}

	/// <summary>
	/// First of the TdJson… delegates. It routes TdJsonArrayAccess nodes. For example, Visit
	/// becomes owner.VisitJsonArrayAccess(node, ctx).
	/// </summary>
	private class JsonArrayAccessDelegate : AstDelegate<TdJsonArrayAccess, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public JsonArrayAccessDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdJsonArrayAccess node, TContext ctx) => owner.VisitJsonArrayAccess(node, ctx);
		protected override void BeforeChildren(TdJsonArrayAccess node, TContext ctx) => owner.BeforeChildrenJsonArrayAccess(node, ctx);
		protected override void AfterChildren(TdJsonArrayAccess node, TContext ctx) => owner.AfterChildrenJsonArrayAccess(node, ctx);
		protected override void EnterNode(TdJsonArrayAccess node, TContext ctx) => owner.EnterNodeJsonArrayAccess(node, ctx);
		protected override void ExitNode(TdJsonArrayAccess node, TContext ctx) => owner.ExitNodeJsonArrayAccess(node, ctx);
	}

	/// <summary>
	/// Routes TdJsonArrayStep nodes. The more specific step types that follow each have their own
	/// delegate and their own provider methods.
	/// </summary>
	private class JsonArrayStepDelegate : AstDelegate<TdJsonArrayStep, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public JsonArrayStepDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdJsonArrayStep node, TContext ctx) => owner.VisitJsonArrayStep(node, ctx);
		protected override void BeforeChildren(TdJsonArrayStep node, TContext ctx) => owner.BeforeChildrenJsonArrayStep(node, ctx);
		protected override void AfterChildren(TdJsonArrayStep node, TContext ctx) => owner.AfterChildrenJsonArrayStep(node, ctx);
		protected override void EnterNode(TdJsonArrayStep node, TContext ctx) => owner.EnterNodeJsonArrayStep(node, ctx);
		protected override void ExitNode(TdJsonArrayStep node, TContext ctx) => owner.ExitNodeJsonArrayStep(node, ctx);
	}

	/// <summary>
	/// Routes TdJsonArrayStepIndexList nodes to the …JsonArrayStepIndexList methods, such as
	/// AfterChildrenJsonArrayStepIndexList.
	/// </summary>
	private class JsonArrayStepIndexListDelegate : AstDelegate<TdJsonArrayStepIndexList, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public JsonArrayStepIndexListDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdJsonArrayStepIndexList node, TContext ctx) => owner.VisitJsonArrayStepIndexList(node, ctx);
		protected override void BeforeChildren(TdJsonArrayStepIndexList node, TContext ctx) => owner.BeforeChildrenJsonArrayStepIndexList(node, ctx);
		protected override void AfterChildren(TdJsonArrayStepIndexList node, TContext ctx) => owner.AfterChildrenJsonArrayStepIndexList(node, ctx);
		protected override void EnterNode(TdJsonArrayStepIndexList node, TContext ctx) => owner.EnterNodeJsonArrayStepIndexList(node, ctx);
		protected override void ExitNode(TdJsonArrayStepIndexList node, TContext ctx) => owner.ExitNodeJsonArrayStepIndexList(node, ctx);
	}

	/// <summary>
	/// Routes TdJsonArrayStepInteger nodes. For example, ExitNode calls
	/// owner.ExitNodeJsonArrayStepInteger.
	/// </summary>
	private class JsonArrayStepIntegerDelegate : AstDelegate<TdJsonArrayStepInteger, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public JsonArrayStepIntegerDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdJsonArrayStepInteger node, TContext ctx) => owner.VisitJsonArrayStepInteger(node, ctx);
		protected override void BeforeChildren(TdJsonArrayStepInteger node, TContext ctx) => owner.BeforeChildrenJsonArrayStepInteger(node, ctx);
		protected override void AfterChildren(TdJsonArrayStepInteger node, TContext ctx) => owner.AfterChildrenJsonArrayStepInteger(node, ctx);
		protected override void EnterNode(TdJsonArrayStepInteger node, TContext ctx) => owner.EnterNodeJsonArrayStepInteger(node, ctx);
		protected override void ExitNode(TdJsonArrayStepInteger node, TContext ctx) => owner.ExitNodeJsonArrayStepInteger(node, ctx);
	}

	/// <summary>
	/// Routes TdJsonArrayStepPointer nodes to the …JsonArrayStepPointer methods, with no extra
	/// handling.
	/// </summary>
	private class JsonArrayStepPointerDelegate : AstDelegate<TdJsonArrayStepPointer, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public JsonArrayStepPointerDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdJsonArrayStepPointer node, TContext ctx) => owner.VisitJsonArrayStepPointer(node, ctx);
		protected override void BeforeChildren(TdJsonArrayStepPointer node, TContext ctx) => owner.BeforeChildrenJsonArrayStepPointer(node, ctx);
		protected override void AfterChildren(TdJsonArrayStepPointer node, TContext ctx) => owner.AfterChildrenJsonArrayStepPointer(node, ctx);
		protected override void EnterNode(TdJsonArrayStepPointer node, TContext ctx) => owner.EnterNodeJsonArrayStepPointer(node, ctx);
		protected override void ExitNode(TdJsonArrayStepPointer node, TContext ctx) => owner.ExitNodeJsonArrayStepPointer(node, ctx);
	}

	/// <summary>
	/// Routes TdJsonArrayStepSlice nodes to the …JsonArrayStepSlice methods.
	/// TdJsonArrayStepSlicePart nodes go through their own delegate next, not through these hooks.
	/// </summary>
	private class JsonArrayStepSliceDelegate : AstDelegate<TdJsonArrayStepSlice, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public JsonArrayStepSliceDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdJsonArrayStepSlice node, TContext ctx) => owner.VisitJsonArrayStepSlice(node, ctx);
		protected override void BeforeChildren(TdJsonArrayStepSlice node, TContext ctx) => owner.BeforeChildrenJsonArrayStepSlice(node, ctx);
		protected override void AfterChildren(TdJsonArrayStepSlice node, TContext ctx) => owner.AfterChildrenJsonArrayStepSlice(node, ctx);
		protected override void EnterNode(TdJsonArrayStepSlice node, TContext ctx) => owner.EnterNodeJsonArrayStepSlice(node, ctx);
		protected override void ExitNode(TdJsonArrayStepSlice node, TContext ctx) => owner.ExitNodeJsonArrayStepSlice(node, ctx);
	}

	/// <summary>
	/// Routes TdJsonArrayStepSlicePart nodes. For example, EnterNode reaches
	/// owner.EnterNodeJsonArrayStepSlicePart(node, ctx).
	/// </summary>
	private class JsonArrayStepSlicePartDelegate : AstDelegate<TdJsonArrayStepSlicePart, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public JsonArrayStepSlicePartDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdJsonArrayStepSlicePart node, TContext ctx) => owner.VisitJsonArrayStepSlicePart(node, ctx);
		protected override void BeforeChildren(TdJsonArrayStepSlicePart node, TContext ctx) => owner.BeforeChildrenJsonArrayStepSlicePart(node, ctx);
		protected override void AfterChildren(TdJsonArrayStepSlicePart node, TContext ctx) => owner.AfterChildrenJsonArrayStepSlicePart(node, ctx);
		protected override void EnterNode(TdJsonArrayStepSlicePart node, TContext ctx) => owner.EnterNodeJsonArrayStepSlicePart(node, ctx);
		protected override void ExitNode(TdJsonArrayStepSlicePart node, TContext ctx) => owner.ExitNodeJsonArrayStepSlicePart(node, ctx);
	}

	/// <summary>
	/// Routes TdJsonEntityReference nodes to the …JsonEntityReference methods, one call per hook.
	/// </summary>
	private class JsonEntityReferenceDelegate : AstDelegate<TdJsonEntityReference, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public JsonEntityReferenceDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdJsonEntityReference node, TContext ctx) => owner.VisitJsonEntityReference(node, ctx);
		protected override void BeforeChildren(TdJsonEntityReference node, TContext ctx) => owner.BeforeChildrenJsonEntityReference(node, ctx);
		protected override void AfterChildren(TdJsonEntityReference node, TContext ctx) => owner.AfterChildrenJsonEntityReference(node, ctx);
		protected override void EnterNode(TdJsonEntityReference node, TContext ctx) => owner.EnterNodeJsonEntityReference(node, ctx);
		protected override void ExitNode(TdJsonEntityReference node, TContext ctx) => owner.ExitNodeJsonEntityReference(node, ctx);
	}

	/// <summary>
	/// Routes TdJsonObjectMemberAccess nodes. For example, BeforeChildren reaches
	/// owner.BeforeChildrenJsonObjectMemberAccess.
	/// </summary>
	private class JsonObjectMemberAccessDelegate : AstDelegate<TdJsonObjectMemberAccess, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public JsonObjectMemberAccessDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdJsonObjectMemberAccess node, TContext ctx) => owner.VisitJsonObjectMemberAccess(node, ctx);
		protected override void BeforeChildren(TdJsonObjectMemberAccess node, TContext ctx) => owner.BeforeChildrenJsonObjectMemberAccess(node, ctx);
		protected override void AfterChildren(TdJsonObjectMemberAccess node, TContext ctx) => owner.AfterChildrenJsonObjectMemberAccess(node, ctx);
		protected override void EnterNode(TdJsonObjectMemberAccess node, TContext ctx) => owner.EnterNodeJsonObjectMemberAccess(node, ctx);
		protected override void ExitNode(TdJsonObjectMemberAccess node, TContext ctx) => owner.ExitNodeJsonObjectMemberAccess(node, ctx);
	}

	/// <summary>
	/// Routes TdJsonWildcardAccess nodes to the …JsonWildcardAccess methods. Like every delegate
	/// here, it holds only the provider reference it was given.
	/// </summary>
	private class JsonWildcardAccessDelegate : AstDelegate<TdJsonWildcardAccess, TContext>
	{
		private readonly TdDelegateProvider<TContext> owner;
		public JsonWildcardAccessDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
		{
			this.owner = owner;
		}
		protected override void Visit(TdJsonWildcardAccess node, TContext ctx) => owner.VisitJsonWildcardAccess(node, ctx);
		protected override void BeforeChildren(TdJsonWildcardAccess node, TContext ctx) => owner.BeforeChildrenJsonWildcardAccess(node, ctx);
		protected override void AfterChildren(TdJsonWildcardAccess node, TContext ctx) => owner.AfterChildrenJsonWildcardAccess(node, ctx);
		protected override void EnterNode(TdJsonWildcardAccess node, TContext ctx) => owner.EnterNodeJsonWildcardAccess(node, ctx);
		/// <summary>
		/// Ends the forwarding pattern used in every class here: exactly one provider call per
		/// hook, with nothing done before or after it.
		/// </summary>
		protected override void ExitNode(TdJsonWildcardAccess node, TContext ctx) => owner.ExitNodeJsonWildcardAccess(node, ctx);
	}
}
