using System.Resources;
using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
namespace Miberia.DB2.Sql.Ast{
[DelegateProviderRoot(1, 515)]
public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>

{
#region ClientKeyword

[DelegateRequest(1, 318, VisitorRequest.Visit)]
protected virtual void VisitClientKeyword(Db2ClientKeyword node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(1, 318, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenClientKeyword(Db2ClientKeyword node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(1, 318, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenClientKeyword(Db2ClientKeyword node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(1, 318, VisitorRequest.EnterNode)]
protected virtual void EnterNodeClientKeyword(Db2ClientKeyword node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(1, 318, VisitorRequest.ExitNode)]
protected virtual void ExitNodeClientKeyword(Db2ClientKeyword node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentClientKeyword

[DelegateRequest(1, 319, VisitorRequest.Visit)]
protected virtual void VisitCurrentClientKeyword(Db2CurrentClientKeyword node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(1, 319, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenCurrentClientKeyword(Db2CurrentClientKeyword node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(1, 319, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenCurrentClientKeyword(Db2CurrentClientKeyword node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(1, 319, VisitorRequest.EnterNode)]
protected virtual void EnterNodeCurrentClientKeyword(Db2CurrentClientKeyword node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(1, 319, VisitorRequest.ExitNode)]
protected virtual void ExitNodeCurrentClientKeyword(Db2CurrentClientKeyword node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentDbpartitionnum

[DelegateRequest(1, 320, VisitorRequest.Visit)]
protected virtual void VisitCurrentDbpartitionnum(Db2CurrentDbpartitionnum node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(1, 320, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenCurrentDbpartitionnum(Db2CurrentDbpartitionnum node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(1, 320, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenCurrentDbpartitionnum(Db2CurrentDbpartitionnum node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(1, 320, VisitorRequest.EnterNode)]
protected virtual void EnterNodeCurrentDbpartitionnum(Db2CurrentDbpartitionnum node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(1, 320, VisitorRequest.ExitNode)]
protected virtual void ExitNodeCurrentDbpartitionnum(Db2CurrentDbpartitionnum node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentDecfloatRoundingMode

[DelegateRequest(1, 321, VisitorRequest.Visit)]
protected virtual void VisitCurrentDecfloatRoundingMode(Db2CurrentDecfloatRoundingMode node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(1, 321, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenCurrentDecfloatRoundingMode(Db2CurrentDecfloatRoundingMode node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(1, 321, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenCurrentDecfloatRoundingMode(Db2CurrentDecfloatRoundingMode node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(1, 321, VisitorRequest.EnterNode)]
protected virtual void EnterNodeCurrentDecfloatRoundingMode(Db2CurrentDecfloatRoundingMode node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(1, 321, VisitorRequest.ExitNode)]
protected virtual void ExitNodeCurrentDecfloatRoundingMode(Db2CurrentDecfloatRoundingMode node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentDefaultTransformGroup

[DelegateRequest(1, 322, VisitorRequest.Visit)]
protected virtual void VisitCurrentDefaultTransformGroup(Db2CurrentDefaultTransformGroup node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(1, 322, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenCurrentDefaultTransformGroup(Db2CurrentDefaultTransformGroup node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(1, 322, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenCurrentDefaultTransformGroup(Db2CurrentDefaultTransformGroup node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(1, 322, VisitorRequest.EnterNode)]
protected virtual void EnterNodeCurrentDefaultTransformGroup(Db2CurrentDefaultTransformGroup node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(1, 322, VisitorRequest.ExitNode)]
protected virtual void ExitNodeCurrentDefaultTransformGroup(Db2CurrentDefaultTransformGroup node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentDegree

[DelegateRequest(1, 323, VisitorRequest.Visit)]
protected virtual void VisitCurrentDegree(Db2CurrentDegree node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(1, 323, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenCurrentDegree(Db2CurrentDegree node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(1, 323, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenCurrentDegree(Db2CurrentDegree node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(1, 323, VisitorRequest.EnterNode)]
protected virtual void EnterNodeCurrentDegree(Db2CurrentDegree node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(1, 323, VisitorRequest.ExitNode)]
protected virtual void ExitNodeCurrentDegree(Db2CurrentDegree node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentExplainMode

[DelegateRequest(1, 324, VisitorRequest.Visit)]
protected virtual void VisitCurrentExplainMode(Db2CurrentExplainMode node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(1, 324, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenCurrentExplainMode(Db2CurrentExplainMode node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(1, 324, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenCurrentExplainMode(Db2CurrentExplainMode node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(1, 324, VisitorRequest.EnterNode)]
protected virtual void EnterNodeCurrentExplainMode(Db2CurrentExplainMode node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(1, 324, VisitorRequest.ExitNode)]
protected virtual void ExitNodeCurrentExplainMode(Db2CurrentExplainMode node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentExplainSnapshot

[DelegateRequest(1, 325, VisitorRequest.Visit)]
protected virtual void VisitCurrentExplainSnapshot(Db2CurrentExplainSnapshot node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(1, 325, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenCurrentExplainSnapshot(Db2CurrentExplainSnapshot node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(1, 325, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenCurrentExplainSnapshot(Db2CurrentExplainSnapshot node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(1, 325, VisitorRequest.EnterNode)]
protected virtual void EnterNodeCurrentExplainSnapshot(Db2CurrentExplainSnapshot node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(1, 325, VisitorRequest.ExitNode)]
protected virtual void ExitNodeCurrentExplainSnapshot(Db2CurrentExplainSnapshot node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentFederatedAsynchrony

[DelegateRequest(1, 326, VisitorRequest.Visit)]
protected virtual void VisitCurrentFederatedAsynchrony(Db2CurrentFederatedAsynchrony node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(1, 326, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenCurrentFederatedAsynchrony(Db2CurrentFederatedAsynchrony node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(1, 326, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenCurrentFederatedAsynchrony(Db2CurrentFederatedAsynchrony node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(1, 326, VisitorRequest.EnterNode)]
protected virtual void EnterNodeCurrentFederatedAsynchrony(Db2CurrentFederatedAsynchrony node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(1, 326, VisitorRequest.ExitNode)]
protected virtual void ExitNodeCurrentFederatedAsynchrony(Db2CurrentFederatedAsynchrony node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentImplicitXmlparseOption

[DelegateRequest(1, 327, VisitorRequest.Visit)]
protected virtual void VisitCurrentImplicitXmlparseOption(Db2CurrentImplicitXmlparseOption node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(1, 327, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenCurrentImplicitXmlparseOption(Db2CurrentImplicitXmlparseOption node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(1, 327, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenCurrentImplicitXmlparseOption(Db2CurrentImplicitXmlparseOption node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(1, 327, VisitorRequest.EnterNode)]
protected virtual void EnterNodeCurrentImplicitXmlparseOption(Db2CurrentImplicitXmlparseOption node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(1, 327, VisitorRequest.ExitNode)]
protected virtual void ExitNodeCurrentImplicitXmlparseOption(Db2CurrentImplicitXmlparseOption node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentIsolation

[DelegateRequest(1, 328, VisitorRequest.Visit)]
protected virtual void VisitCurrentIsolation(Db2CurrentIsolation node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(1, 328, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenCurrentIsolation(Db2CurrentIsolation node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(1, 328, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenCurrentIsolation(Db2CurrentIsolation node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(1, 328, VisitorRequest.EnterNode)]
protected virtual void EnterNodeCurrentIsolation(Db2CurrentIsolation node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(1, 328, VisitorRequest.ExitNode)]
protected virtual void ExitNodeCurrentIsolation(Db2CurrentIsolation node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentLocaleLcKeyword

[DelegateRequest(1, 329, VisitorRequest.Visit)]
protected virtual void VisitCurrentLocaleLcKeyword(Db2CurrentLocaleLcKeyword node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(1, 329, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenCurrentLocaleLcKeyword(Db2CurrentLocaleLcKeyword node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(1, 329, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenCurrentLocaleLcKeyword(Db2CurrentLocaleLcKeyword node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(1, 329, VisitorRequest.EnterNode)]
protected virtual void EnterNodeCurrentLocaleLcKeyword(Db2CurrentLocaleLcKeyword node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(1, 329, VisitorRequest.ExitNode)]
protected virtual void ExitNodeCurrentLocaleLcKeyword(Db2CurrentLocaleLcKeyword node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentLockTimeout

[DelegateRequest(1, 330, VisitorRequest.Visit)]
protected virtual void VisitCurrentLockTimeout(Db2CurrentLockTimeout node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(1, 330, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenCurrentLockTimeout(Db2CurrentLockTimeout node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(1, 330, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenCurrentLockTimeout(Db2CurrentLockTimeout node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(1, 330, VisitorRequest.EnterNode)]
protected virtual void EnterNodeCurrentLockTimeout(Db2CurrentLockTimeout node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(1, 330, VisitorRequest.ExitNode)]
protected virtual void ExitNodeCurrentLockTimeout(Db2CurrentLockTimeout node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentMaintainedTable

[DelegateRequest(1, 331, VisitorRequest.Visit)]
protected virtual void VisitCurrentMaintainedTable(Db2CurrentMaintainedTable node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(1, 331, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenCurrentMaintainedTable(Db2CurrentMaintainedTable node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(1, 331, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenCurrentMaintainedTable(Db2CurrentMaintainedTable node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(1, 331, VisitorRequest.EnterNode)]
protected virtual void EnterNodeCurrentMaintainedTable(Db2CurrentMaintainedTable node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(1, 331, VisitorRequest.ExitNode)]
protected virtual void ExitNodeCurrentMaintainedTable(Db2CurrentMaintainedTable node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentMdcRolloutMode

[DelegateRequest(1, 332, VisitorRequest.Visit)]
protected virtual void VisitCurrentMdcRolloutMode(Db2CurrentMdcRolloutMode node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(1, 332, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenCurrentMdcRolloutMode(Db2CurrentMdcRolloutMode node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

[DelegateRequest(1, 332, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenCurrentMdcRolloutMode(Db2CurrentMdcRolloutMode node, TContext ctx) { AfterChildrenExpr(node, ctx); }

[DelegateRequest(1, 332, VisitorRequest.EnterNode)]
protected virtual void EnterNodeCurrentMdcRolloutMode(Db2CurrentMdcRolloutMode node, TContext ctx) { EnterNodeExpr(node, ctx); }

[DelegateRequest(1, 332, VisitorRequest.ExitNode)]
protected virtual void ExitNodeCurrentMdcRolloutMode(Db2CurrentMdcRolloutMode node, TContext ctx) { ExitNodeExpr(node, ctx); }

#endregion

#region CurrentOptimizationProfile

[DelegateRequest(1, 333, VisitorRequest.Visit)]
protected virtual void VisitCurrentOptimizationProfile(Db2CurrentOptimizationProfile node, TContext ctx) { VisitExpr(node, ctx); }

[DelegateRequest(1, 333, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenCurrentOptimizationProfile(Db2CurrentOptimizationProfile node, TContext ctx) { BeforeChildrenExpr(node, ctx); }
#endregion

}

}
