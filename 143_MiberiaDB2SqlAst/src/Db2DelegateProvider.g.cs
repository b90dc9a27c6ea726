using System.Resources;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Utilities;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
namespace Miberia.DB2.Sql.Ast{
[ExcludeFromCodeCoverage]
[DelegateProviderRoot(DelegateProviderRequestMask.BeforeChildren | DelegateProviderRequestMask.AfterChildren | DelegateProviderRequestMask.Visit)]
public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>

{
#region ClientKeyword

[DelegateRequest(StopAtThisNode = true)]
protected virtual void VisitClientKeyword(Db2ClientKeyword node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void BeforeChildrenClientKeyword(Db2ClientKeyword node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void AfterChildrenClientKeyword(Db2ClientKeyword node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void EnterNodeClientKeyword(Db2ClientKeyword node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void ExitNodeClientKeyword(Db2ClientKeyword node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentClientKeyword

[DelegateRequest(StopAtThisNode = true)]
protected virtual void VisitCurrentClientKeyword(Db2CurrentClientKeyword node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void BeforeChildrenCurrentClientKeyword(Db2CurrentClientKeyword node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void AfterChildrenCurrentClientKeyword(Db2CurrentClientKeyword node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void EnterNodeCurrentClientKeyword(Db2CurrentClientKeyword node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void ExitNodeCurrentClientKeyword(Db2CurrentClientKeyword node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentDbpartitionnum

[DelegateRequest(StopAtThisNode = true)]
protected virtual void VisitCurrentDbpartitionnum(Db2CurrentDbpartitionnum node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void BeforeChildrenCurrentDbpartitionnum(Db2CurrentDbpartitionnum node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void AfterChildrenCurrentDbpartitionnum(Db2CurrentDbpartitionnum node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void EnterNodeCurrentDbpartitionnum(Db2CurrentDbpartitionnum node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void ExitNodeCurrentDbpartitionnum(Db2CurrentDbpartitionnum node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentDecfloatRoundingMode

[DelegateRequest(StopAtThisNode = true)]
protected virtual void VisitCurrentDecfloatRoundingMode(Db2CurrentDecfloatRoundingMode node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void BeforeChildrenCurrentDecfloatRoundingMode(Db2CurrentDecfloatRoundingMode node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void AfterChildrenCurrentDecfloatRoundingMode(Db2CurrentDecfloatRoundingMode node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void EnterNodeCurrentDecfloatRoundingMode(Db2CurrentDecfloatRoundingMode node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void ExitNodeCurrentDecfloatRoundingMode(Db2CurrentDecfloatRoundingMode node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentDefaultTransformGroup

[DelegateRequest(StopAtThisNode = true)]
protected virtual void VisitCurrentDefaultTransformGroup(Db2CurrentDefaultTransformGroup node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void BeforeChildrenCurrentDefaultTransformGroup(Db2CurrentDefaultTransformGroup node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void AfterChildrenCurrentDefaultTransformGroup(Db2CurrentDefaultTransformGroup node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void EnterNodeCurrentDefaultTransformGroup(Db2CurrentDefaultTransformGroup node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void ExitNodeCurrentDefaultTransformGroup(Db2CurrentDefaultTransformGroup node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentDegree

[DelegateRequest(StopAtThisNode = true)]
protected virtual void VisitCurrentDegree(Db2CurrentDegree node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void BeforeChildrenCurrentDegree(Db2CurrentDegree node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void AfterChildrenCurrentDegree(Db2CurrentDegree node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void EnterNodeCurrentDegree(Db2CurrentDegree node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void ExitNodeCurrentDegree(Db2CurrentDegree node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentExplainMode

[DelegateRequest(StopAtThisNode = true)]
protected virtual void VisitCurrentExplainMode(Db2CurrentExplainMode node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void BeforeChildrenCurrentExplainMode(Db2CurrentExplainMode node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void AfterChildrenCurrentExplainMode(Db2CurrentExplainMode node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void EnterNodeCurrentExplainMode(Db2CurrentExplainMode node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void ExitNodeCurrentExplainMode(Db2CurrentExplainMode node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentExplainSnapshot

[DelegateRequest(StopAtThisNode = true)]
protected virtual void VisitCurrentExplainSnapshot(Db2CurrentExplainSnapshot node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void BeforeChildrenCurrentExplainSnapshot(Db2CurrentExplainSnapshot node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void AfterChildrenCurrentExplainSnapshot(Db2CurrentExplainSnapshot node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void EnterNodeCurrentExplainSnapshot(Db2CurrentExplainSnapshot node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void ExitNodeCurrentExplainSnapshot(Db2CurrentExplainSnapshot node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentFederatedAsynchrony

[DelegateRequest(StopAtThisNode = true)]
protected virtual void VisitCurrentFederatedAsynchrony(Db2CurrentFederatedAsynchrony node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void BeforeChildrenCurrentFederatedAsynchrony(Db2CurrentFederatedAsynchrony node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void AfterChildrenCurrentFederatedAsynchrony(Db2CurrentFederatedAsynchrony node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void EnterNodeCurrentFederatedAsynchrony(Db2CurrentFederatedAsynchrony node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void ExitNodeCurrentFederatedAsynchrony(Db2CurrentFederatedAsynchrony node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentImplicitXmlparseOption

[DelegateRequest(StopAtThisNode = true)]
protected virtual void VisitCurrentImplicitXmlparseOption(Db2CurrentImplicitXmlparseOption node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void BeforeChildrenCurrentImplicitXmlparseOption(Db2CurrentImplicitXmlparseOption node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void AfterChildrenCurrentImplicitXmlparseOption(Db2CurrentImplicitXmlparseOption node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void EnterNodeCurrentImplicitXmlparseOption(Db2CurrentImplicitXmlparseOption node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void ExitNodeCurrentImplicitXmlparseOption(Db2CurrentImplicitXmlparseOption node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentIsolation

[DelegateRequest(StopAtThisNode = true)]
protected virtual void VisitCurrentIsolation(Db2CurrentIsolation node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void BeforeChildrenCurrentIsolation(Db2CurrentIsolation node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void AfterChildrenCurrentIsolation(Db2CurrentIsolation node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void EnterNodeCurrentIsolation(Db2CurrentIsolation node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void ExitNodeCurrentIsolation(Db2CurrentIsolation node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentLocaleLcKeyword

[DelegateRequest(StopAtThisNode = true)]
protected virtual void VisitCurrentLocaleLcKeyword(Db2CurrentLocaleLcKeyword node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void BeforeChildrenCurrentLocaleLcKeyword(Db2CurrentLocaleLcKeyword node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void AfterChildrenCurrentLocaleLcKeyword(Db2CurrentLocaleLcKeyword node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void EnterNodeCurrentLocaleLcKeyword(Db2CurrentLocaleLcKeyword node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void ExitNodeCurrentLocaleLcKeyword(Db2CurrentLocaleLcKeyword node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentLockTimeout

[DelegateRequest(StopAtThisNode = true)]
protected virtual void VisitCurrentLockTimeout(Db2CurrentLockTimeout node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void BeforeChildrenCurrentLockTimeout(Db2CurrentLockTimeout node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void AfterChildrenCurrentLockTimeout(Db2CurrentLockTimeout node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void EnterNodeCurrentLockTimeout(Db2CurrentLockTimeout node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void ExitNodeCurrentLockTimeout(Db2CurrentLockTimeout node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentMaintainedTable

[DelegateRequest(StopAtThisNode = true)]
protected virtual void VisitCurrentMaintainedTable(Db2CurrentMaintainedTable node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void BeforeChildrenCurrentMaintainedTable(Db2CurrentMaintainedTable node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void AfterChildrenCurrentMaintainedTable(Db2CurrentMaintainedTable node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void EnterNodeCurrentMaintainedTable(Db2CurrentMaintainedTable node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void ExitNodeCurrentMaintainedTable(Db2CurrentMaintainedTable node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentMdcRolloutMode

[DelegateRequest(StopAtThisNode = true)]
protected virtual void VisitCurrentMdcRolloutMode(Db2CurrentMdcRolloutMode node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void BeforeChildrenCurrentMdcRolloutMode(Db2CurrentMdcRolloutMode node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void AfterChildrenCurrentMdcRolloutMode(Db2CurrentMdcRolloutMode node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void EnterNodeCurrentMdcRolloutMode(Db2CurrentMdcRolloutMode node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void ExitNodeCurrentMdcRolloutMode(Db2CurrentMdcRolloutMode node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentOptimizationProfile

[DelegateRequest(StopAtThisNode = true)]
protected virtual void VisitCurrentOptimizationProfile(Db2CurrentOptimizationProfile node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(StopAtThisNode = true)]
protected virtual void BeforeChildrenCurrentOptimizationProfile(Db2CurrentOptimizationProfile node, TContext ctx) { BeforeChildrenExpr(node, ctx); }
#endregion

}

}
