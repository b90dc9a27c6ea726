using System.Collections.Immutable;
using Zenletia.Common.CoreAST;
using Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

public abstract partial class OraDelegateProvider<TContext>:SqlDelegateProvider<TContext>
{


	[DelegateRequest(
		delegateId: 595,
		visitorRequest: VisitorRequest.ExitNode
	)]
	protected virtual void ExitNodeDropAnalyticViewGrant(OraDropAnalyticViewGrant node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 596,
		visitorRequest: VisitorRequest.VisitNode
	)]
	protected virtual void VisitDropAnyContextGrant(OraDropAnyContextGrant node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 596,
		visitorRequest: VisitorRequest.BeforeChildren
	)]
	protected virtual void BeforeChildrenDropAnyContextGrant(OraDropAnyContextGrant node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 596,
		visitorRequest: VisitorRequest.AfterChildren
	)]
	protected virtual void AfterChildrenDropAnyContextGrant(OraDropAnyContextGrant node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 596,
		visitorRequest: VisitorRequest.EnterNode
	)]
	protected virtual void EnterNodeDropAnyContextGrant(OraDropAnyContextGrant node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 596,
		visitorRequest: VisitorRequest.ExitNode
	)]
	protected virtual void ExitNodeDropAnyContextGrant(OraDropAnyContextGrant node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 597,
		visitorRequest: VisitorRequest.VisitNode
	)]
	protected virtual void VisitDropAnyDirectoryGrant(OraDropAnyDirectoryGrant node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 597,
		visitorRequest: VisitorRequest.BeforeChildren
	)]
	protected virtual void BeforeChildrenDropAnyDirectoryGrant(OraDropAnyDirectoryGrant node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 597,
		visitorRequest: VisitorRequest.AfterChildren
	)]
	protected virtual void AfterChildrenDropAnyDirectoryGrant(OraDropAnyDirectoryGrant node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 597,
		visitorRequest: VisitorRequest.EnterNode
	)]
	protected virtual void EnterNodeDropAnyDirectoryGrant(OraDropAnyDirectoryGrant node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 597,
		visitorRequest: VisitorRequest.ExitNode
	)]
	protected virtual void ExitNodeDropAnyDirectoryGrant(OraDropAnyDirectoryGrant node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 598,
		visitorRequest: VisitorRequest.VisitNode
	)]
	protected virtual void VisitDropAnyEditionGrant(OraDropAnyEditionGrant node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 598,
		visitorRequest: VisitorRequest.BeforeChildren
	)]
	protected virtual void BeforeChildrenDropAnyEditionGrant(OraDropAnyEditionGrant node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 598,
		visitorRequest: VisitorRequest.AfterChildren
	)]
	protected virtual void AfterChildrenDropAnyEditionGrant(OraDropAnyEditionGrant node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 598,
		visitorRequest: VisitorRequest.EnterNode
	)]
	protected virtual void EnterNodeDropAnyEditionGrant(OraDropAnyEditionGrant node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 598,
		visitorRequest: VisitorRequest.ExitNode
	)]
	protected virtual void ExitNodeDropAnyEditionGrant(OraDropAnyEditionGrant node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 599,
		visitorRequest: VisitorRequest.VisitNode
	)]
	protected virtual void VisitDropAnyIndexGrant(OraDropAnyIndexGrant node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 599,
		visitorRequest: VisitorRequest.BeforeChildren
	)]
	protected virtual void BeforeChildrenDropAnyIndexGrant(OraDropAnyIndexGrant node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 599,
		visitorRequest: VisitorRequest.AfterChildren
	)]
	protected virtual void AfterChildrenDropAnyIndexGrant(OraDropAnyIndexGrant node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 599,
		visitorRequest: VisitorRequest.EnterNode
	)]
	protected virtual void EnterNodeDropAnyIndexGrant(OraDropAnyIndexGrant node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 599,
		visitorRequest: VisitorRequest.ExitNode
	)]
	protected virtual void ExitNodeDropAnyIndexGrant(OraDropAnyIndexGrant node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 600,
		visitorRequest: VisitorRequest.VisitNode
	)]
	protected virtual void VisitDropAnyProcedureGrant(OraDropAnyProcedureGrant node, TContext ctx)
	{
		VisitDropProcedureGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 600,
		visitorRequest: VisitorRequest.BeforeChildren
	)]
	protected virtual void BeforeChildrenDropAnyProcedureGrant(OraDropAnyProcedureGrant node, TContext ctx)
	{
		BeforeChildrenDropProcedureGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 600,
		visitorRequest: VisitorRequest.AfterChildren
	)]
	protected virtual void AfterChildrenDropAnyProcedureGrant(OraDropAnyProcedureGrant node, TContext ctx)
	{
		AfterChildrenDropProcedureGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 600,
		visitorRequest: VisitorRequest.EnterNode
	)]
	protected virtual void EnterNodeDropAnyProcedureGrant(OraDropAnyProcedureGrant node, TContext ctx)
	{
		EnterNodeDropProcedureGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 600,
		visitorRequest: VisitorRequest.ExitNode
	)]
	protected virtual void ExitNodeDropAnyProcedureGrant(OraDropAnyProcedureGrant node, TContext ctx)
	{
		ExitNodeDropProcedureGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 601,
		visitorRequest: VisitorRequest.VisitNode
	)]
	protected virtual void VisitDropAnyRoleGrant(OraDropAnyRoleGrant node, TContext ctx)
	{
		VisitDropRoleGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 601,
		visitorRequest: VisitorRequest.BeforeChildren
	)]
	protected virtual void BeforeChildrenDropAnyRoleGrant(OraDropAnyRoleGrant node, TContext ctx)
	{
		BeforeChildrenDropRoleGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 601,
		visitorRequest: VisitorRequest.AfterChildren
	)]
	protected virtual void AfterChildrenDropAnyRoleGrant(OraDropAnyRoleGrant node, TContext ctx)
	{
		AfterChildrenDropRoleGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 601,
		visitorRequest: VisitorRequest.EnterNode
	)]
	protected virtual void EnterNodeDropAnyRoleGrant(OraDropAnyRoleGrant node, TContext ctx)
	{
		EnterNodeDropRoleGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 601,
		visitorRequest: VisitorRequest.ExitNode
	)]
	protected virtual void ExitNodeDropAnyRoleGrant(OraDropAnyRoleGrant node, TContext ctx)
	{
		ExitNodeDropRoleGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 602,
		visitorRequest: VisitorRequest.VisitNode
	)]
	protected virtual void VisitDropAnyTableGrant(OraDropAnyTableGrant node, TContext ctx)
	{
		VisitDropTableGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 602,
		visitorRequest: VisitorRequest.BeforeChildren
	)]
	protected virtual void BeforeChildrenDropAnyTableGrant(OraDropAnyTableGrant node, TContext ctx)
	{
		BeforeChildrenDropTableGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 602,
		visitorRequest: VisitorRequest.AfterChildren
	)]
	protected virtual void AfterChildrenDropAnyTableGrant(OraDropAnyTableGrant node, TContext ctx)
	{
		AfterChildrenDropTableGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 602,
		visitorRequest: VisitorRequest.EnterNode
	)]
	protected virtual void EnterNodeDropAnyTableGrant(OraDropAnyTableGrant node, TContext ctx)
	{
		EnterNodeDropTableGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 602,
		visitorRequest: VisitorRequest.ExitNode
	)]
	protected virtual void ExitNodeDropAnyTableGrant(OraDropAnyTableGrant node, TContext ctx)
	{
		ExitNodeDropTableGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 603,
		visitorRequest: VisitorRequest.VisitNode
	)]
	protected virtual void VisitDropAnyTriggerGrant(OraDropAnyTriggerGrant node, TContext ctx)
	{
		VisitDropTriggerGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 603,
		visitorRequest: VisitorRequest.BeforeChildren
	)]
	protected virtual void BeforeChildrenDropAnyTriggerGrant(OraDropAnyTriggerGrant node, TContext ctx)
	{
		BeforeChildrenDropTriggerGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 603,
		visitorRequest: VisitorRequest.AfterChildren
	)]
	protected virtual void AfterChildrenDropAnyTriggerGrant(OraDropAnyTriggerGrant node, TContext ctx)
	{
		AfterChildrenDropTriggerGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 603,
		visitorRequest: VisitorRequest.EnterNode
	)]
	protected virtual void EnterNodeDropAnyTriggerGrant(OraDropAnyTriggerGrant node, TContext ctx)
	{
		EnterNodeDropTriggerGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 603,
		visitorRequest: VisitorRequest.ExitNode
	)]
	protected virtual void ExitNodeDropAnyTriggerGrant(OraDropAnyTriggerGrant node, TContext ctx)
	{
		ExitNodeDropTriggerGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 604,
		visitorRequest: VisitorRequest.VisitNode
	)]
	protected virtual void VisitDropAnyViewGrant(OraDropAnyViewGrant node, TContext ctx)
	{
		VisitDropViewGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 604,
		visitorRequest: VisitorRequest.BeforeChildren
	)]
	protected virtual void BeforeChildrenDropAnyViewGrant(OraDropAnyViewGrant node, TContext ctx)
	{
		BeforeChildrenDropViewGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 604,
		visitorRequest: VisitorRequest.AfterChildren
	)]
	protected virtual void AfterChildrenDropAnyViewGrant(OraDropAnyViewGrant node, TContext ctx)
	{
		AfterChildrenDropViewGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 604,
		visitorRequest: VisitorRequest.EnterNode
	)]
	protected virtual void EnterNodeDropAnyViewGrant(OraDropAnyViewGrant node, TContext ctx)
	{
		EnterNodeDropViewGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 604,
		visitorRequest: VisitorRequest.ExitNode
	)]
	protected virtual void ExitNodeDropAnyViewGrant(OraDropAnyViewGrant node, TContext ctx)
	{
		ExitNodeDropViewGrant(node, ctx);
	}

	[DelegateRequest(
		delegateId: 605,
		visitorRequest: VisitorRequest.VisitNode
	)]
	protected virtual void VisitDropAttributeDimensionGrant(OraDropAttributeDimensionGrant node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 605,
		visitorRequest: VisitorRequest.BeforeChildren
	)]
	protected virtual void BeforeChildrenDropAttributeDimensionGrant(OraDropAttributeDimensionGrant node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 605,
		visitorRequest: VisitorRequest.AfterChildren
	)]
	protected virtual void AfterChildrenDropAttributeDimensionGrant(OraDropAttributeDimensionGrant node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 605,
		visitorRequest: VisitorRequest.EnterNode
	)]
	protected virtual void EnterNodeDropAttributeDimensionGrant(OraDropAttributeDimensionGrant node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 605,
		visitorRequest: VisitorRequest.ExitNode
	)]
	protected virtual void ExitNodeDropAttributeDimensionGrant(OraDropAttributeDimensionGrant node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 606,
		visitorRequest: VisitorRequest.VisitNode
	)]
	protected virtual void VisitDropClusterGrant(OraDropClusterGrant node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 606,
		visitorRequest: VisitorRequest.BeforeChildren
	)]
	protected virtual void BeforeChildrenDropClusterGrant(OraDropClusterGrant node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 606,
		visitorRequest: VisitorRequest.AfterChildren
	)]
	protected virtual void AfterChildrenDropClusterGrant(OraDropClusterGrant node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 606,
		visitorRequest: VisitorRequest.EnterNode
	)]
	protected virtual void EnterNodeDropClusterGrant(OraDropClusterGrant node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 606,
		visitorRequest: VisitorRequest.ExitNode
	)]
	protected virtual void ExitNodeDropClusterGrant(OraDropClusterGrant node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 607,
		visitorRequest: VisitorRequest.VisitNode
	)]
	protected virtual void VisitDropCubeBuildProcessGrant(OraDropCubeBuildProcessGrant node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 607,
		visitorRequest: VisitorRequest.BeforeChildren
	)]
	protected virtual void BeforeChildrenDropCubeBuildProcessGrant(OraDropCubeBuildProcessGrant node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 607,
		visitorRequest: VisitorRequest.AfterChildren
	)]
	protected virtual void AfterChildrenDropCubeBuildProcessGrant(OraDropCubeBuildProcessGrant node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 607,
		visitorRequest: VisitorRequest.EnterNode
	)]
	protected virtual void EnterNodeDropCubeBuildProcessGrant(OraDropCubeBuildProcessGrant node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 607,
		visitorRequest: VisitorRequest.ExitNode
	)]
	protected virtual void ExitNodeDropCubeBuildProcessGrant(OraDropCubeBuildProcessGrant node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 608,
		visitorRequest: VisitorRequest.VisitNode
	)]
	protected virtual void VisitDropCubeGrant(OraDropCubeGrant node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 608,
		visitorRequest: VisitorRequest.BeforeChildren
	)]
	protected virtual void BeforeChildrenDropCubeGrant(OraDropCubeGrant node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 608,
		visitorRequest: VisitorRequest.AfterChildren
	)]
	protected virtual void AfterChildrenDropCubeGrant(OraDropCubeGrant node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 608,
		visitorRequest: VisitorRequest.EnterNode
	)]
	protected virtual void EnterNodeDropCubeGrant(OraDropCubeGrant node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 608,
		visitorRequest: VisitorRequest.ExitNode
	)]
	protected virtual void ExitNodeDropCubeGrant(OraDropCubeGrant node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 609,
		visitorRequest: VisitorRequest.VisitNode
	)]
	protected virtual void VisitDropDatabaseLinkGrant(OraDropDatabaseLinkGrant node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 609,
		visitorRequest: VisitorRequest.BeforeChildren
	)]
	protected virtual void BeforeChildrenDropDatabaseLinkGrant(OraDropDatabaseLinkGrant node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 609,
		visitorRequest: VisitorRequest.AfterChildren
	)]
	protected virtual void AfterChildrenDropDatabaseLinkGrant(OraDropDatabaseLinkGrant node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 609,
		visitorRequest: VisitorRequest.EnterNode
	)]
	protected virtual void EnterNodeDropDatabaseLinkGrant(OraDropDatabaseLinkGrant node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 609,
		visitorRequest: VisitorRequest.ExitNode
	)]
	protected virtual void ExitNodeDropDatabaseLinkGrant(OraDropDatabaseLinkGrant node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 610,
		visitorRequest: VisitorRequest.VisitNode
	)]
	protected virtual void VisitDropDimensionGrant(OraDropDimensionGrant node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 610,
		visitorRequest: VisitorRequest.BeforeChildren
	)]
	protected virtual void BeforeChildrenDropDimensionGrant(OraDropDimensionGrant node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 610,
		visitorRequest: VisitorRequest.AfterChildren
	)]
	protected virtual void AfterChildrenDropDimensionGrant(OraDropDimensionGrant node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 610,
		visitorRequest: VisitorRequest.EnterNode
	)]
	protected virtual void EnterNodeDropDimensionGrant(OraDropDimensionGrant node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 610,
		visitorRequest: VisitorRequest.ExitNode
	)]
	protected virtual void ExitNodeDropDimensionGrant(OraDropDimensionGrant node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 611,
		visitorRequest: VisitorRequest.VisitNode
	)]
	protected virtual void VisitDropHierarchyGrant(OraDropHierarchyGrant node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 611,
		visitorRequest: VisitorRequest.BeforeChildren
	)]
	protected virtual void BeforeChildrenDropHierarchyGrant(OraDropHierarchyGrant node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 611,
		visitorRequest: VisitorRequest.AfterChildren
	)]
	protected virtual void AfterChildrenDropHierarchyGrant(OraDropHierarchyGrant node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 611,
		visitorRequest: VisitorRequest.EnterNode
	)]
	protected virtual void EnterNodeDropHierarchyGrant(OraDropHierarchyGrant node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 611,
		visitorRequest: VisitorRequest.ExitNode
	)]
	protected virtual void ExitNodeDropHierarchyGrant(OraDropHierarchyGrant node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 612,
		visitorRequest: VisitorRequest.VisitNode
	)]
	protected virtual void VisitDropIndexTypeGrant(OraDropIndexTypeGrant node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 612,
		visitorRequest: VisitorRequest.BeforeChildren
	)]
	protected virtual void BeforeChildrenDropIndexTypeGrant(OraDropIndexTypeGrant node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 612,
		visitorRequest: VisitorRequest.AfterChildren
	)]
	protected virtual void AfterChildrenDropIndexTypeGrant(OraDropIndexTypeGrant node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(
		delegateId: 612,
		visitorRequest: VisitorRequest.EnterNode
	)]
	protected virtual void EnterNodeDropIndexTypeGrant(OraDropIndexTypeGrant node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
}
