using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;
namespace Miberia.Pg.Sql.Ast{
/// <summary>
/// Represents the base class of Pg delegate providers.
/// </summary>
public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
///<inheritdoc cref="SqlDelegateProvider{TContext}.EnterNodeUpdateTargetName(SqlUpdateTargetName, TContext)"/>
[DelegateRequest(1, 371, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeUpdateTargetName(global::Miberia.Pg.Sql.Ast.PgUpdateTargetName node, TContext ctx) { this.EnterNodeUpdateTargetName((global::Miberia.AnsiSql.AST.SqlUpdateTargetName)node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.ExitNodeUpdateTargetName(SqlUpdateTargetName, TContext)"/>
[DelegateRequest(1, 371, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeUpdateTargetName(global::Miberia.Pg.Sql.Ast.PgUpdateTargetName node, TContext ctx) { this.ExitNodeUpdateTargetName((global::Miberia.AnsiSql.AST.SqlUpdateTargetName)node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.VisitUpdateTarget(SqlUpdateTarget, TContext)"/>
[DelegateRequest(1, 372, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitUpdateTargetOnly(global::Miberia.Pg.Sql.Ast.PgUpdateTargetOnly node, TContext ctx) { VisitUpdateTarget(node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.BeforeChildrenUpdateTarget(SqlUpdateTarget, TContext)"/>
[DelegateRequest(1, 372, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenUpdateTargetOnly(global::Miberia.Pg.Sql.Ast.PgUpdateTargetOnly node, TContext ctx) { BeforeChildrenUpdateTarget(node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.AfterChildrenUpdateTarget(SqlUpdateTarget, TContext)"/>
[DelegateRequest(1, 372, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenUpdateTargetOnly(global::Miberia.Pg.Sql.Ast.PgUpdateTargetOnly node, TContext ctx) { AfterChildrenUpdateTarget(node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.EnterNodeUpdateTarget(SqlUpdateTarget, TContext)"/>
[DelegateRequest(1, 372, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeUpdateTargetOnly(global::Miberia.Pg.Sql.Ast.PgUpdateTargetOnly node, TContext ctx) { EnterNodeUpdateTarget(node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.ExitNodeUpdateTarget(SqlUpdateTarget, TContext)"/>
[DelegateRequest(1, 372, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeUpdateTargetOnly(global::Miberia.Pg.Sql.Ast.PgUpdateTargetOnly node, TContext ctx) { ExitNodeUpdateTarget(node, ctx); }



///<inheritdoc cref="VisitCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 426, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitAlterViewAlterColumnSetOrDrop(global::Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnSetOrDrop node, TContext ctx) { VisitCompound(node, ctx); }



///<inheritdoc cref="BeforeChildrenCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 426, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenAlterViewAlterColumnSetOrDrop(global::Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnSetOrDrop node, TContext ctx) { BeforeChildrenCompound(node, ctx); }



///<inheritdoc cref="AfterChildrenCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 426, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenAlterViewAlterColumnSetOrDrop(global::Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnSetOrDrop node, TContext ctx) { AfterChildrenCompound(node, ctx); }



///<inheritdoc cref="EnterNodeCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 426, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeAlterViewAlterColumnSetOrDrop(global::Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnSetOrDrop node, TContext ctx) { EnterNodeCompound(node, ctx); }



///<inheritdoc cref="ExitNodeCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 426, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeAlterViewAlterColumnSetOrDrop(global::Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnSetOrDrop node, TContext ctx) { ExitNodeCompound(node, ctx); }



///<inheritdoc cref="VisitCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 427, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitAggregateSignature(global::Miberia.Pg.Sql.Ast.PgAggregateSignature node, TContext ctx) { VisitCompound(node, ctx); }



///<inheritdoc cref="BeforeChildrenCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 427, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenAggregateSignature(global::Miberia.Pg.Sql.Ast.PgAggregateSignature node, TContext ctx) { BeforeChildrenCompound(node, ctx); }



///<inheritdoc cref="AfterChildrenCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 427, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenAggregateSignature(global::Miberia.Pg.Sql.Ast.PgAggregateSignature node, TContext ctx) { AfterChildrenCompound(node, ctx); }



///<inheritdoc cref="EnterNodeCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 427, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeAggregateSignature(global::Miberia.Pg.Sql.Ast.PgAggregateSignature node, TContext ctx) { EnterNodeCompound(node, ctx); }



///<inheritdoc cref="ExitNodeCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 427, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeAggregateSignature(global::Miberia.Pg.Sql.Ast.PgAggregateSignature node, TContext ctx) { ExitNodeCompound(node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.VisitCompound(SqlCompound, TContext)"/>
[DelegateRequest(1, 428, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitWithTableOption(global::Miberia.Pg.Sql.Ast.PgWithTableOption node, TContext ctx) { this.VisitCompound(node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.BeforeChildrenCompound(SqlCompound, TContext)"/>
[DelegateRequest(1, 428, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenWithTableOption(global::Miberia.Pg.Sql.Ast.PgWithTableOption node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.AfterChildrenCompound(SqlCompound, TContext)"/>
[DelegateRequest(1, 428, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenWithTableOption(global::Miberia.Pg.Sql.Ast.PgWithTableOption node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.EnterNodeCompound(SqlCompound, TContext)"/>
[DelegateRequest(1, 428, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeWithTableOption(global::Miberia.Pg.Sql.Ast.PgWithTableOption node, TContext ctx) { this.EnterNodeCompound(node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.ExitNodeCompound(SqlCompound, TContext)"/>
[DelegateRequest(1, 428, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeWithTableOption(global::Miberia.Pg.Sql.Ast.PgWithTableOption node, TContext ctx) { this.ExitNodeCompound(node, ctx); }



///<inheritdoc cref="VisitCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 429, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitIndexParameters(global::Miberia.Pg.Sql.Ast.PgIndexParameters node, TContext ctx) { VisitCompound(node, ctx); }



///<inheritdoc cref="BeforeChildrenCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 429, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenIndexParameters(global::Miberia.Pg.Sql.Ast.PgIndexParameters node, TContext ctx) { BeforeChildrenCompound(node, ctx); }



///<inheritdoc cref="AfterChildrenCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 429, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenIndexParameters(global::Miberia.Pg.Sql.Ast.PgIndexParameters node, TContext ctx) { AfterChildrenCompound(node, ctx); }



///<inheritdoc cref="EnterNodeCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 429, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeIndexParameters(global::Miberia.Pg.Sql.Ast.PgIndexParameters node, TContext ctx) { EnterNodeCompound(node, ctx); }



///<inheritdoc cref="ExitNodeCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 429, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeIndexParameters(global::Miberia.Pg.Sql.Ast.PgIndexParameters node, TContext ctx) { ExitNodeCompound(node, ctx); }



///<inheritdoc cref="VisitCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 430, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitForValuesOrDefault(global::Miberia.Pg.Sql.Ast.PgForValuesOrDefault node, TContext ctx) { VisitCompound(node, ctx); }



///<inheritdoc cref="BeforeChildrenCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 430, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenForValuesOrDefault(global::Miberia.Pg.Sql.Ast.PgForValuesOrDefault node, TContext ctx) { BeforeChildrenCompound(node, ctx); }



///<inheritdoc cref="AfterChildrenCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 430, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenForValuesOrDefault(global::Miberia.Pg.Sql.Ast.PgForValuesOrDefault node, TContext ctx) { AfterChildrenCompound(node, ctx); }



///<inheritdoc cref="EnterNodeCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 430, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeForValuesOrDefault(global::Miberia.Pg.Sql.Ast.PgForValuesOrDefault node, TContext ctx) { EnterNodeCompound(node, ctx); }



///<inheritdoc cref="ExitNodeCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 430, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeForValuesOrDefault(global::Miberia.Pg.Sql.Ast.PgForValuesOrDefault node, TContext ctx) { ExitNodeCompound(node, ctx); }



///<inheritdoc cref="VisitCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 431, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitPartitionBoundySpec(global::Miberia.Pg.Sql.Ast.PgPartitionBoundySpec node, TContext ctx) { VisitCompound(node, ctx); }



///<inheritdoc cref="BeforeChildrenCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 431, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenPartitionBoundySpec(global::Miberia.Pg.Sql.Ast.PgPartitionBoundySpec node, TContext ctx) { BeforeChildrenCompound(node, ctx); }



///<inheritdoc cref="AfterChildrenCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 431, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenPartitionBoundySpec(global::Miberia.Pg.Sql.Ast.PgPartitionBoundySpec node, TContext ctx) { AfterChildrenCompound(node, ctx); }



///<inheritdoc cref="EnterNodeCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 431, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodePartitionBoundySpec(global::Miberia.Pg.Sql.Ast.PgPartitionBoundySpec node, TContext ctx) { EnterNodeCompound(node, ctx); }



///<inheritdoc cref="ExitNodeCompound(PgCompound, TContext)"/>
[DelegateRequest(1, 431, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodePartitionBoundySpec(global::Miberia.Pg.Sql.Ast.PgPartitionBoundySpec node, TContext ctx) { ExitNodeCompound(node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.VisitExpr(SqlExpr, TContext)"/>
[DelegateRequest(1, 432, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitBinaryOperatorBase(global::Miberia.Pg.Sql.Ast.PgBinaryOperatorBase node, TContext ctx) { VisitExpr(node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.BeforeChildrenExpr(SqlExpr, TContext)"/>
[DelegateRequest(1, 432, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenBinaryOperatorBase(global::Miberia.Pg.Sql.Ast.PgBinaryOperatorBase node, TContext ctx) { BeforeChildrenExpr(node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.AfterChildrenExpr(SqlExpr, TContext)"/>
[DelegateRequest(1, 432, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenBinaryOperatorBase(global::Miberia.Pg.Sql.Ast.PgBinaryOperatorBase node, TContext ctx) { AfterChildrenExpr(node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.EnterNodeExpr(SqlExpr, TContext)"/>
[DelegateRequest(1, 432, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeBinaryOperatorBase(global::Miberia.Pg.Sql.Ast.PgBinaryOperatorBase node, TContext ctx) { EnterNodeExpr(node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.ExitNodeExpr(SqlExpr, TContext)"/>
[DelegateRequest(1, 432, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeBinaryOperatorBase(global::Miberia.Pg.Sql.Ast.PgBinaryOperatorBase node, TContext ctx) { ExitNodeExpr(node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.VisitExpr(SqlExpr, TContext)"/>
[DelegateRequest(1, 433, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitUnaryExpr(global::Miberia.Pg.Sql.Ast.PgUnaryExpr node, TContext ctx) { VisitExpr(node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.BeforeChildrenExpr(SqlExpr, TContext)"/>
[DelegateRequest(1, 433, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenUnaryExpr(global::Miberia.Pg.Sql.Ast.PgUnaryExpr node, TContext ctx) { BeforeChildrenExpr(node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.AfterChildrenExpr(SqlExpr, TContext)"/>
[DelegateRequest(1, 433, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenUnaryExpr(global::Miberia.Pg.Sql.Ast.PgUnaryExpr node, TContext ctx) { AfterChildrenExpr(node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.EnterNodeExpr(SqlExpr, TContext)"/>
[DelegateRequest(1, 433, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeUnaryExpr(global::Miberia.Pg.Sql.Ast.PgUnaryExpr node, TContext ctx) { EnterNodeExpr(node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.ExitNodeExpr(SqlExpr, TContext)"/>
[DelegateRequest(1, 433, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeUnaryExpr(global::Miberia.Pg.Sql.Ast.PgUnaryExpr node, TContext ctx) { ExitNodeExpr(node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.VisitCompound(SqlCompound, TContext)"/>
[DelegateRequest(1, 434, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitCompound(global::Miberia.Pg.Sql.Ast.PgCompound node, TContext ctx) { this.VisitCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.BeforeChildrenCompound(SqlCompound, TContext)"/>
[DelegateRequest(1, 434, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenCompound(global::Miberia.Pg.Sql.Ast.PgCompound node, TContext ctx) { this.BeforeChildrenCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.AfterChildrenCompound(SqlCompound, TContext)"/>
[DelegateRequest(1, 434, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenCompound(global::Miberia.Pg.Sql.Ast.PgCompound node, TContext ctx) { this.AfterChildrenCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.EnterNodeCompound(SqlCompound, TContext)"/>
[DelegateRequest(1, 434, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeCompound(global::Miberia.Pg.Sql.Ast.PgCompound node, TContext ctx) { this.EnterNodeCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.ExitNodeCompound(SqlCompound, TContext)"/>
[DelegateRequest(1, 434, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeCompound(global::Miberia.Pg.Sql.Ast.PgCompound node, TContext ctx) { this.ExitNodeCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.VisitLanguageName(SqlLanguageName, TContext)"/>
[DelegateRequest(1, 435, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitLanguageName(global::Miberia.Pg.Sql.Ast.PgLanguageName node, TContext ctx) { this.VisitLanguageName((global::Miberia.AnsiSql.AST.SqlLanguageName)node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.BeforeChildrenLanguageName(SqlLanguageName, TContext)"/>
[DelegateRequest(1, 435, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenLanguageName(global::Miberia.Pg.Sql.Ast.PgLanguageName node, TContext ctx) { this.BeforeChildrenLanguageName((global::Miberia.AnsiSql.AST.SqlLanguageName)node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.AfterChildrenLanguageName(SqlLanguageName, TContext)"/>
[DelegateRequest(1, 435, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenLanguageName(global::Miberia.Pg.Sql.Ast.PgLanguageName node, TContext ctx) { this.AfterChildrenLanguageName((global::Miberia.AnsiSql.AST.SqlLanguageName)node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.EnterNodeLanguageName(SqlLanguageName, TContext)"/>
[DelegateRequest(1, 435, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeLanguageName(global::Miberia.Pg.Sql.Ast.PgLanguageName node, TContext ctx) { this.EnterNodeLanguageName((global::Miberia.AnsiSql.AST.SqlLanguageName)node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.ExitNodeLanguageName(SqlLanguageName, TContext)"/>
[DelegateRequest(1, 435, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeLanguageName(global::Miberia.Pg.Sql.Ast.PgLanguageName node, TContext ctx) { this.ExitNodeLanguageName((global::Miberia.AnsiSql.AST.SqlLanguageName)node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.VisitLockStrengthBase(SqlLockStrengthBase, TContext)"/>
[DelegateRequest(1, 436, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitLockStrength(global::Miberia.Pg.Sql.Ast.PgLockStrength node, TContext ctx) { VisitLockStrengthBase(node, ctx); }




///<inheritdoc cref="SqlDelegateProvider{TContext}.BeforeChildrenLockStrengthBase(SqlLockStrengthBase, TContext)"/>
[DelegateRequest(1, 436, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenLockStrength(global::Miberia.Pg.Sql.Ast.PgLockStrength node, TContext ctx) { BeforeChildrenLockStrengthBase(node, ctx); }




///<inheritdoc cref="SqlDelegateProvider{TContext}.AfterChildrenLockStrengthBase(SqlLockStrengthBase, TContext)"/>
[DelegateRequest(1, 436, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenLockStrength(global::Miberia.Pg.Sql.Ast.PgLockStrength node, TContext ctx) { AfterChildrenLockStrengthBase(node, ctx); }




///<inheritdoc cref="SqlDelegateProvider{TContext}.EnterNodeLockStrengthBase(SqlLockStrengthBase, TContext)"/>
[DelegateRequest(1, 436, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeLockStrength(global::Miberia.Pg.Sql.Ast.PgLockStrength node, TContext ctx) { EnterNodeLockStrengthBase(node, ctx); }




///<inheritdoc cref="SqlDelegateProvider{TContext}.ExitNodeLockStrengthBase(SqlLockStrengthBase, TContext)"/>
[DelegateRequest(1, 436, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeLockStrength(global::Miberia.Pg.Sql.Ast.PgLockStrength node, TContext ctx) { ExitNodeLockStrengthBase(node, ctx); }



///<inheritdoc cref="VisitSetQuery(SqlSetQuery, TContext)"/>
[DelegateRequest(1, 437, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitSetQuery(global::Miberia.Pg.Sql.Ast.PgSetQuery node, TContext ctx) { this.VisitSetQuery((global::Miberia.AnsiSql.AST.SqlSetQuery)node, ctx); }



///<inheritdoc cref="BeforeChildrenSetQuery(SqlSetQuery, TContext)"/>
[DelegateRequest(1, 437, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenSetQuery(global::Miberia.Pg.Sql.Ast.PgSetQuery node, TContext ctx) { this.BeforeChildrenSetQuery((global::Miberia.AnsiSql.AST.SqlSetQuery)node, ctx); }



///<inheritdoc cref="AfterChildrenSetQuery(SqlSetQuery, TContext)"/>
[DelegateRequest(1, 437, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenSetQuery(global::Miberia.Pg.Sql.Ast.PgSetQuery node, TContext ctx) { this.AfterChildrenSetQuery((global::Miberia.AnsiSql.AST.SqlSetQuery)node, ctx); }



///<inheritdoc cref="EnterNodeSetQuery(SqlSetQuery, TContext)"/>
[DelegateRequest(1, 437, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeSetQuery(global::Miberia.Pg.Sql.Ast.PgSetQuery node, TContext ctx) { this.EnterNodeSetQuery((global::Miberia.AnsiSql.AST.SqlSetQuery)node, ctx); }



///<inheritdoc cref="ExitNodeSetQuery(SqlSetQuery, TContext)"/>
[DelegateRequest(1, 437, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeSetQuery(global::Miberia.Pg.Sql.Ast.PgSetQuery node, TContext ctx) { this.ExitNodeSetQuery((global::Miberia.AnsiSql.AST.SqlSetQuery)node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.VisitCompound(SqlCompound, TContext)"/>
[DelegateRequest(1, 438, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitWaitOption(global::Miberia.Pg.Sql.Ast.PgWaitOption node, TContext ctx) { this.VisitCompound(node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.BeforeChildrenCompound(SqlCompound, TContext)"/>
[DelegateRequest(1, 438, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenWaitOption(global::Miberia.Pg.Sql.Ast.PgWaitOption node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.AfterChildrenCompound(SqlCompound, TContext)"/>
[DelegateRequest(1, 438, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenWaitOption(global::Miberia.Pg.Sql.Ast.PgWaitOption node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.EnterNodeCompound(SqlCompound, TContext)"/>
[DelegateRequest(1, 438, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeWaitOption(global::Miberia.Pg.Sql.Ast.PgWaitOption node, TContext ctx) { this.EnterNodeCompound(node, ctx); }



///<inheritdoc cref="SqlDelegateProvider{TContext}.ExitNodeCompound(SqlCompound, TContext)"/>
[DelegateRequest(1, 438, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeWaitOption(global::Miberia.Pg.Sql.Ast.PgWaitOption node, TContext ctx) { this.ExitNodeCompound(node, ctx); }


}
}
