/*
 * Routes visitor callbacks for nineteen T-SQL node types to the generic compound-node handlers.
 * Each method here is a protected virtual hook for one node type and one visitor phase, and each
 * does nothing but pass its node and context on to the Compound handler for the same phase, so by
 * default these nodes go through the same code as any compound node. The DelegateRequest attribute
 * on each hook carries the number 1, a number for the node type and the phase. The node-type
 * number rises by one per type, from 15 for TSqlAlterAssemblyFrom to 33 for
 * TSqlDefaultLanguageOption. No state is kept here: whatever a phase does comes from the Compound
 * handler or from the TContext value passed through. A derived provider changes how one node type
 * is handled by overriding that type's hooks, and every other type stays on the compound path.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Transact.Sql.Ast
{
	public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// The pair (1, 15) is shared by every hook written for TSqlAlterAssemblyFrom, and only the
		/// VisitorRequest value differs between them. A new hook for this node type follows that
		/// pattern, with the same two numbers and its own phase.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 15, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitAlterAssemblyFrom( TSqlAlterAssemblyFrom node, TContext ctx)
		{
			// The node is passed on as its own static type. This line compiles only because some
			// VisitCompound overload accepts a TSqlAlterAssemblyFrom, so changing that node type's
			// base type can break this call at build time rather than at run time.
			this.VisitCompound(node, ctx);
		}

		/// <summary>
		/// This is the BeforeChildren hook for the same node. An override that does not call
		/// base.BeforeChildrenAlterAssemblyFrom drops whatever BeforeChildrenCompound does, and
		/// only for this node type.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 15, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterAssemblyFrom(TSqlAlterAssemblyFrom node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		/// <summary>
		/// A subclass may override only some of the phases. The hooks it leaves alone keep
		/// forwarding, so it can take over AfterChildren here while Visit, BeforeChildren,
		/// EnterNode and ExitNode stay on the compound handlers.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 15, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterAssemblyFrom(TSqlAlterAssemblyFrom node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// EnterNode and ExitNode are hooks separate from BeforeChildren and AfterChildren. Nothing
		/// in this class part fixes an order among the phases, so an override should not assume one
		/// from this file.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 15, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterAssemblyFrom(TSqlAlterAssemblyFrom node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 15, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterAssemblyFrom(TSqlAlterAssemblyFrom node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Number 16 follows 15 with no gap, and the sequence goes on one number per node type, in
		/// file order, down to 33.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 16, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitAlterAssemblyWith( TSqlAlterAssemblyWith node, TContext ctx)
		{
			// ctx is handed on untouched, because these hooks neither read it nor replace it. Any
			// state a phase needs must already be in ctx or in the provider when the hook runs.
			this.VisitCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 16, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAlterAssemblyWith(TSqlAlterAssemblyWith node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 16, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAlterAssemblyWith(TSqlAlterAssemblyWith node, TContext ctx)
		{
			// The call sits in tail position and nothing follows it. An override that wants to act
			// after the compound behaviour can call base first and then add its own steps.
			this.AfterChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 16, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAlterAssemblyWith(TSqlAlterAssemblyWith node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 16, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAlterAssemblyWith(TSqlAlterAssemblyWith node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// TSqlAssemblyFile takes number 17 and the same forwarding. Nothing in these hooks tells a
		/// file node apart from the option nodes around it.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 17, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitAssemblyFile( TSqlAssemblyFile node, TContext ctx)
		{
			// The hook returns nothing, so its only effect is whatever VisitCompound does with
			// node and ctx. Any result a traversal builds must be collected in ctx or in provider
			// fields.
			this.VisitCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 17, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAssemblyFile(TSqlAssemblyFile node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 17, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAssemblyFile(TSqlAssemblyFile node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 17, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAssemblyFile(TSqlAssemblyFile node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 17, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAssemblyFile(TSqlAssemblyFile node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Numbers 18 to 20 go to three option node types in a row. Each type keeps its own hooks
		/// even though all of them reach the same Compound handlers, so overriding one type's hook
		/// leaves the other two unchanged.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 18, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitAssemblyPermissionSetOption( TSqlAssemblyPermissionSetOption node, TContext ctx)
		{
			// For example, an override of VisitAssemblyPermissionSetOption that records the node
			// and then calls base.VisitAssemblyPermissionSetOption(node, ctx) still reaches
			// VisitCompound. An override that returns early skips it for this node type.
			this.VisitCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 18, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAssemblyPermissionSetOption(TSqlAssemblyPermissionSetOption node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 18, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAssemblyPermissionSetOption(TSqlAssemblyPermissionSetOption node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 18, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAssemblyPermissionSetOption(TSqlAssemblyPermissionSetOption node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 18, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAssemblyPermissionSetOption(TSqlAssemblyPermissionSetOption node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// TSqlAssemblyUncheckedDataOption, number 19, is handled in the same way. None of the
		/// node's fields are read here, so its contents matter only to the Compound handlers or to
		/// an override.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 19, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitAssemblyUncheckedDataOption( TSqlAssemblyUncheckedDataOption node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 19, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAssemblyUncheckedDataOption(TSqlAssemblyUncheckedDataOption node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 19, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAssemblyUncheckedDataOption(TSqlAssemblyUncheckedDataOption node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 19, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAssemblyUncheckedDataOption(TSqlAssemblyUncheckedDataOption node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 19, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAssemblyUncheckedDataOption(TSqlAssemblyUncheckedDataOption node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// TSqlAssemblyVisibilityOption takes number 20. This is the last assembly-named node type
		/// before the sequence moves on to other node kinds.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 20, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitAssemblyVisibilityOption( TSqlAssemblyVisibilityOption node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 20, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAssemblyVisibilityOption(TSqlAssemblyVisibilityOption node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 20, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAssemblyVisibilityOption(TSqlAssemblyVisibilityOption node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 20, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAssemblyVisibilityOption(TSqlAssemblyVisibilityOption node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 20, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAssemblyVisibilityOption(TSqlAssemblyVisibilityOption node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// From 21 on, the same five-hook block repeats for further node types. The first attribute
		/// number stays 1 in every attribute of this class part.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 21, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitAcceleratedRecovery( TSqlAcceleratedRecovery node, TContext ctx)
		{
			// Because the hook is virtual, a subclass that overrides VisitAcceleratedRecovery
			// changes dispatch for that node type alone. Calls that reach VisitCompound by any
			// other route are not affected.
			this.VisitCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 21, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAcceleratedRecovery(TSqlAcceleratedRecovery node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 21, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAcceleratedRecovery(TSqlAcceleratedRecovery node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 21, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAcceleratedRecovery(TSqlAcceleratedRecovery node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 21, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAcceleratedRecovery(TSqlAcceleratedRecovery node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// TSqlAutoCleanup takes number 22. Like the hooks above, these check neither argument for
		/// null, so a null node or ctx is passed straight on and what follows depends on the
		/// Compound handler.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 22, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitAutoCleanup( TSqlAutoCleanup node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 22, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAutoCleanup(TSqlAutoCleanup node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 22, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAutoCleanup(TSqlAutoCleanup node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 22, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAutoCleanup(TSqlAutoCleanup node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 22, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAutoCleanup(TSqlAutoCleanup node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// TSqlAutoCreateStatistics takes number 23. Its hooks mirror the other blocks exactly, so
		/// copying a block and renaming the node type is enough to give a new node type default
		/// compound handling.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 23, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitAutoCreateStatistics( TSqlAutoCreateStatistics node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 23, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAutoCreateStatistics(TSqlAutoCreateStatistics node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 23, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAutoCreateStatistics(TSqlAutoCreateStatistics node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 23, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAutoCreateStatistics(TSqlAutoCreateStatistics node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 23, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAutoCreateStatistics(TSqlAutoCreateStatistics node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// TSqlAutomaticTuning takes number 24, and the phase attribute on each hook matches the
		/// prefix of its method name.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 24, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitAutomaticTuning( TSqlAutomaticTuning node, TContext ctx)
		{
			// Keeping each phase value matched to its method prefix matters: a hook whose
			// attribute named a different phase than the Compound handler it calls would mix two
			// phases for this node type.
			this.VisitCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 24, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAutomaticTuning(TSqlAutomaticTuning node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 24, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAutomaticTuning(TSqlAutomaticTuning node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 24, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAutomaticTuning(TSqlAutomaticTuning node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 24, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAutomaticTuning(TSqlAutomaticTuning node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Numbers 25 to 28 go to four node types whose names begin with Change. Each still has its
		/// own hooks, so a subclass can treat TSqlChangeTrackingOnOff differently from
		/// TSqlChangeTrackingOptionList.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 25, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitChangeRetention( TSqlChangeRetention node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 25, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenChangeRetention(TSqlChangeRetention node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 25, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenChangeRetention(TSqlChangeRetention node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 25, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeChangeRetention(TSqlChangeRetention node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 25, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeChangeRetention(TSqlChangeRetention node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// TSqlChangeTracking takes number 26. Its hooks are independent of the On/Off and
		/// option-list node types that follow, even where one of those appears inside it in a tree.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 26, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitChangeTracking( TSqlChangeTracking node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 26, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenChangeTracking(TSqlChangeTracking node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 26, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenChangeTracking(TSqlChangeTracking node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 26, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeChangeTracking(TSqlChangeTracking node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 26, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeChangeTracking(TSqlChangeTracking node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// TSqlChangeTrackingOnOff takes number 27 and forwards all five phases unchanged.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 27, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitChangeTrackingOnOff( TSqlChangeTrackingOnOff node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 27, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenChangeTrackingOnOff(TSqlChangeTrackingOnOff node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 27, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenChangeTrackingOnOff(TSqlChangeTrackingOnOff node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 27, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeChangeTrackingOnOff(TSqlChangeTrackingOnOff node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 27, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeChangeTrackingOnOff(TSqlChangeTrackingOnOff node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// TSqlChangeTrackingOptionList takes number 28. A list node gets no special treatment
		/// here: any walk over its items happens inside the Compound handlers, not in these hooks.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 28, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitChangeTrackingOptionList( TSqlChangeTrackingOptionList node, TContext ctx)
		{
			// Overriding this Visit hook without calling base would bypass VisitCompound for the
			// list node. Whether its items are still reached then depends on code outside this
			// class part.
			this.VisitCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 28, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenChangeTrackingOptionList(TSqlChangeTrackingOptionList node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 28, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenChangeTrackingOptionList(TSqlChangeTrackingOptionList node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 28, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeChangeTrackingOptionList(TSqlChangeTrackingOptionList node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 28, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeChangeTrackingOptionList(TSqlChangeTrackingOptionList node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// TSqlCleanupPolicy takes number 29.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 29, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitCleanupPolicy( TSqlCleanupPolicy node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 29, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCleanupPolicy(TSqlCleanupPolicy node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 29, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCleanupPolicy(TSqlCleanupPolicy node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 29, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCleanupPolicy(TSqlCleanupPolicy node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 29, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCleanupPolicy(TSqlCleanupPolicy node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// TSqlCompatibilityLevelOption takes number 30. Any value the node holds is not inspected
		/// here, so a level check would belong in an override or in the context.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 30, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitCompatibilityLevelOption( TSqlCompatibilityLevelOption node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 30, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCompatibilityLevelOption(TSqlCompatibilityLevelOption node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 30, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCompatibilityLevelOption(TSqlCompatibilityLevelOption node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 30, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCompatibilityLevelOption(TSqlCompatibilityLevelOption node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 30, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCompatibilityLevelOption(TSqlCompatibilityLevelOption node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// TSqlContainment takes number 31 and forwards like the others.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 31, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitContainment( TSqlContainment node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 31, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenContainment(TSqlContainment node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 31, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenContainment(TSqlContainment node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 31, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeContainment(TSqlContainment node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 31, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeContainment(TSqlContainment node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// TSqlCursorDefault takes number 32, the last number before the final node type of this
		/// class part.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 32, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitCursorDefault( TSqlCursorDefault node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 32, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCursorDefault(TSqlCursorDefault node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 32, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCursorDefault(TSqlCursorDefault node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 32, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCursorDefault(TSqlCursorDefault node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 32, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCursorDefault(TSqlCursorDefault node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// TSqlDefaultLanguageOption takes number 33, the highest DelegateRequest number in this
		/// class part.
		/// </summary>
		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 33, Zenletia.Common.Visitor.VisitorRequest.Visit)]
		protected virtual void VisitDefaultLanguageOption( TSqlDefaultLanguageOption node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 33, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDefaultLanguageOption(TSqlDefaultLanguageOption node, TContext ctx)
		{
			// As elsewhere, node and ctx go on unchanged to the compound handler for the
			// BeforeChildren phase.
			this.BeforeChildrenCompound(node, ctx);
		}
	}
}
