using System.Collections.Immutable;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

public abstract partial class OraDelegateProvider<TContext>:SqlDelegateProvider<TContext>
{


	[DelegateRequest(595, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDropAnalyticViewGrant(OraDropAnalyticViewGrant node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	[DelegateRequest(596, VisitorRequest.Visit)]
	protected virtual void VisitDropAnyContextGrant(OraDropAnyContextGrant node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(596, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDropAnyContextGrant(OraDropAnyContextGrant node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(596, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDropAnyContextGrant(OraDropAnyContextGrant node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(596, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDropAnyContextGrant(OraDropAnyContextGrant node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(596, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDropAnyContextGrant(OraDropAnyContextGrant node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	[DelegateRequest(597, VisitorRequest.Visit)]
	protected virtual void VisitDropAnyDirectoryGrant(OraDropAnyDirectoryGrant node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(597, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDropAnyDirectoryGrant(OraDropAnyDirectoryGrant node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(597, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDropAnyDirectoryGrant(OraDropAnyDirectoryGrant node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(597, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDropAnyDirectoryGrant(OraDropAnyDirectoryGrant node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(597, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDropAnyDirectoryGrant(OraDropAnyDirectoryGrant node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	[DelegateRequest(598, VisitorRequest.Visit)]
	protected virtual void VisitDropAnyEditionGrant(OraDropAnyEditionGrant node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(598, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDropAnyEditionGrant(OraDropAnyEditionGrant node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(598, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDropAnyEditionGrant(OraDropAnyEditionGrant node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(598, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDropAnyEditionGrant(OraDropAnyEditionGrant node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(598, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDropAnyEditionGrant(OraDropAnyEditionGrant node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	[DelegateRequest(599, VisitorRequest.Visit)]
	protected virtual void VisitDropAnyIndexGrant(OraDropAnyIndexGrant node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(599, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDropAnyIndexGrant(OraDropAnyIndexGrant node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(599, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDropAnyIndexGrant(OraDropAnyIndexGrant node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(599, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDropAnyIndexGrant(OraDropAnyIndexGrant node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(599, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDropAnyIndexGrant(OraDropAnyIndexGrant node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	[DelegateRequest(600, VisitorRequest.Visit)]
	protected virtual void VisitDropAnyProcedureGrant(OraDropAnyProcedureGrant node, TContext ctx)
	{
		VisitDropProcedureGrant(node, ctx);
	}

	[DelegateRequest(600, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDropAnyProcedureGrant(OraDropAnyProcedureGrant node, TContext ctx)
	{
		BeforeChildrenDropProcedureGrant(node, ctx);
	}

	[DelegateRequest(600, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDropAnyProcedureGrant(OraDropAnyProcedureGrant node, TContext ctx)
	{
		AfterChildrenDropProcedureGrant(node, ctx);
	}

	[DelegateRequest(600, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDropAnyProcedureGrant(OraDropAnyProcedureGrant node, TContext ctx)
	{
		EnterNodeDropProcedureGrant(node, ctx);
	}

	[DelegateRequest(600, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDropAnyProcedureGrant(OraDropAnyProcedureGrant node, TContext ctx)
	{
		ExitNodeDropProcedureGrant(node, ctx);
	}

	[DelegateRequest(601, VisitorRequest.Visit)]
	protected virtual void VisitDropAnyRoleGrant(OraDropAnyRoleGrant node, TContext ctx)
	{
		VisitDropRoleGrant(node, ctx);
	}

	[DelegateRequest(601, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDropAnyRoleGrant(OraDropAnyRoleGrant node, TContext ctx)
	{
		BeforeChildrenDropRoleGrant(node, ctx);
	}

	[DelegateRequest(601, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDropAnyRoleGrant(OraDropAnyRoleGrant node, TContext ctx)
	{
		AfterChildrenDropRoleGrant(node, ctx);
	}

	[DelegateRequest(601, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDropAnyRoleGrant(OraDropAnyRoleGrant node, TContext ctx)
	{
		EnterNodeDropRoleGrant(node, ctx);
	}

	[DelegateRequest(601, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDropAnyRoleGrant(OraDropAnyRoleGrant node, TContext ctx)
	{
		ExitNodeDropRoleGrant(node, ctx);
	}

	[DelegateRequest(602, VisitorRequest.Visit)]
	protected virtual void VisitDropAnyTableGrant(OraDropAnyTableGrant node, TContext ctx)
	{
		VisitDropTableGrant(node, ctx);
	}

	[DelegateRequest(602, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDropAnyTableGrant(OraDropAnyTableGrant node, TContext ctx)
	{
		BeforeChildrenDropTableGrant(node, ctx);
	}

	[DelegateRequest(602, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDropAnyTableGrant(OraDropAnyTableGrant node, TContext ctx)
	{
		AfterChildrenDropTableGrant(node, ctx);
	}

	[DelegateRequest(602, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDropAnyTableGrant(OraDropAnyTableGrant node, TContext ctx)
	{
		EnterNodeDropTableGrant(node, ctx);
	}

	[DelegateRequest(602, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDropAnyTableGrant(OraDropAnyTableGrant node, TContext ctx)
	{
		ExitNodeDropTableGrant(node, ctx);
	}

	[DelegateRequest(603, VisitorRequest.Visit)]
	protected virtual void VisitDropAnyTriggerGrant(OraDropAnyTriggerGrant node, TContext ctx)
	{
		VisitDropTriggerGrant(node, ctx);
	}

	[DelegateRequest(603, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDropAnyTriggerGrant(OraDropAnyTriggerGrant node, TContext ctx)
	{
		BeforeChildrenDropTriggerGrant(node, ctx);
	}

	[DelegateRequest(603, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDropAnyTriggerGrant(OraDropAnyTriggerGrant node, TContext ctx)
	{
		AfterChildrenDropTriggerGrant(node, ctx);
	}

	[DelegateRequest(603, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDropAnyTriggerGrant(OraDropAnyTriggerGrant node, TContext ctx)
	{
		EnterNodeDropTriggerGrant(node, ctx);
	}

	[DelegateRequest(603, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDropAnyTriggerGrant(OraDropAnyTriggerGrant node, TContext ctx)
	{
		ExitNodeDropTriggerGrant(node, ctx);
	}

	[DelegateRequest(604, VisitorRequest.Visit)]
	protected virtual void VisitDropAnyViewGrant(OraDropAnyViewGrant node, TContext ctx)
	{
		VisitDropViewGrant(node, ctx);
	}

	[DelegateRequest(604, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDropAnyViewGrant(OraDropAnyViewGrant node, TContext ctx)
	{
		BeforeChildrenDropViewGrant(node, ctx);
	}

	[DelegateRequest(604, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDropAnyViewGrant(OraDropAnyViewGrant node, TContext ctx)
	{
		AfterChildrenDropViewGrant(node, ctx);
	}

	[DelegateRequest(604, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDropAnyViewGrant(OraDropAnyViewGrant node, TContext ctx)
	{
		EnterNodeDropViewGrant(node, ctx);
	}

	[DelegateRequest(604, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDropAnyViewGrant(OraDropAnyViewGrant node, TContext ctx)
	{
		ExitNodeDropViewGrant(node, ctx);
	}

	[DelegateRequest(605, VisitorRequest.Visit)]
	protected virtual void VisitDropAttributeDimensionGrant(OraDropAttributeDimensionGrant node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(605, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDropAttributeDimensionGrant(OraDropAttributeDimensionGrant node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(605, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDropAttributeDimensionGrant(OraDropAttributeDimensionGrant node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(605, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDropAttributeDimensionGrant(OraDropAttributeDimensionGrant node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(605, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDropAttributeDimensionGrant(OraDropAttributeDimensionGrant node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	[DelegateRequest(606, VisitorRequest.Visit)]
	protected virtual void VisitDropClusterGrant(OraDropClusterGrant node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(606, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDropClusterGrant(OraDropClusterGrant node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(606, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDropClusterGrant(OraDropClusterGrant node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(606, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDropClusterGrant(OraDropClusterGrant node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(606, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDropClusterGrant(OraDropClusterGrant node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	[DelegateRequest(607, VisitorRequest.Visit)]
	protected virtual void VisitDropCubeBuildProcessGrant(OraDropCubeBuildProcessGrant node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(607, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDropCubeBuildProcessGrant(OraDropCubeBuildProcessGrant node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(607, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDropCubeBuildProcessGrant(OraDropCubeBuildProcessGrant node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(607, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDropCubeBuildProcessGrant(OraDropCubeBuildProcessGrant node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(607, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDropCubeBuildProcessGrant(OraDropCubeBuildProcessGrant node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	[DelegateRequest(608, VisitorRequest.Visit)]
	protected virtual void VisitDropCubeGrant(OraDropCubeGrant node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(608, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDropCubeGrant(OraDropCubeGrant node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(608, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDropCubeGrant(OraDropCubeGrant node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(608, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDropCubeGrant(OraDropCubeGrant node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(608, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDropCubeGrant(OraDropCubeGrant node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	[DelegateRequest(609, VisitorRequest.Visit)]
	protected virtual void VisitDropDatabaseLinkGrant(OraDropDatabaseLinkGrant node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(609, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDropDatabaseLinkGrant(OraDropDatabaseLinkGrant node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(609, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDropDatabaseLinkGrant(OraDropDatabaseLinkGrant node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(609, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDropDatabaseLinkGrant(OraDropDatabaseLinkGrant node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(609, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDropDatabaseLinkGrant(OraDropDatabaseLinkGrant node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	[DelegateRequest(610, VisitorRequest.Visit)]
	protected virtual void VisitDropDimensionGrant(OraDropDimensionGrant node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(610, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDropDimensionGrant(OraDropDimensionGrant node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(610, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDropDimensionGrant(OraDropDimensionGrant node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(610, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDropDimensionGrant(OraDropDimensionGrant node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(610, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDropDimensionGrant(OraDropDimensionGrant node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	[DelegateRequest(611, VisitorRequest.Visit)]
	protected virtual void VisitDropHierarchyGrant(OraDropHierarchyGrant node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(611, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDropHierarchyGrant(OraDropHierarchyGrant node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(611, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDropHierarchyGrant(OraDropHierarchyGrant node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(611, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDropHierarchyGrant(OraDropHierarchyGrant node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}

	[DelegateRequest(611, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDropHierarchyGrant(OraDropHierarchyGrant node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}

	[DelegateRequest(612, VisitorRequest.Visit)]
	protected virtual void VisitDropIndexTypeGrant(OraDropIndexTypeGrant node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}

	[DelegateRequest(612, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDropIndexTypeGrant(OraDropIndexTypeGrant node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}

	[DelegateRequest(612, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDropIndexTypeGrant(OraDropIndexTypeGrant node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}

	[DelegateRequest(612, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDropIndexTypeGrant(OraDropIndexTypeGrant node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
}
