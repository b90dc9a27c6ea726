/*
 * Routes tree-walk callbacks for Snowflake-specific AST node types back to the enclosing
 * SfDelegateProvider. Each nested delegate class binds one node type to AstDelegate<TNode,
 * TContext> and hands its VisitorRequest to the base constructor. It also keeps a reference to the
 * provider that created it. When the base visitor invokes a hook such as Visit, BeforeChildren,
 * AfterChildren, EnterNode or ExitNode, the override passes the same node and context to the
 * provider method whose name is the hook name followed by the node name. The delegates hold no
 * data beyond that provider reference, so all behaviour and shared data live in the provider and
 * in the TContext value passed along.
 */
#pragma warning disable CS0598
#region using

using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

#endregion

namespace Miberia.SnowFlake.Sql.Ast;

#region class SfDelegateProvider

public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext> {

#region SfMergeUsing

private partial class MergeUsingDelegate
  : AstDelegate<SfMergeUsing, TContext> {

  /// <summary>
  /// Forwards the exit hook for merge-using nodes, passing the node and context to
  /// ExitNodeMergeUsing unchanged. The override does not call base.ExitNode, so the base class's
  /// own ExitNode body does not run for this node type.
  /// </summary>
  protected override void ExitNode(SfMergeUsing node, TContext ctx) => owner.ExitNodeMergeUsing(node, ctx);

}

#endregion

#region SfMultiTableInsert

/// <summary>
/// The primary constructor passes request straight to the AstDelegate base constructor. The hook
/// bodies use owner, so the instance keeps it. Because the class is nested inside
/// SfDelegateProvider, it can call provider members of any accessibility, and code outside the
/// provider cannot create it.
/// </summary>
private class MultiTableInsertDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfMultiTableInsert, TContext>(request) {

  /// <summary>
  /// The provider receives the node already typed as SfMultiTableInsert, so its handler needs no
  /// cast. The delegate adds no logic between receiving the call and forwarding it.
  /// </summary>
  protected override void Visit(SfMultiTableInsert node, TContext ctx) => owner.VisitMultiTableInsert(node, ctx);

  protected override void BeforeChildren(SfMultiTableInsert node, TContext ctx) => owner.BeforeChildrenMultiTableInsert(node, ctx);

  protected override void AfterChildren(SfMultiTableInsert node, TContext ctx) => owner.AfterChildrenMultiTableInsert(node, ctx);

  protected override void EnterNode(SfMultiTableInsert node, TContext ctx) => owner.EnterNodeMultiTableInsert(node, ctx);

  protected override void ExitNode(SfMultiTableInsert node, TContext ctx) => owner.ExitNodeMultiTableInsert(node, ctx);

}

#endregion

#region SfRemoveStage

/// <summary>
/// Follows the same forwarding pattern as the other delegates. Renaming any of the RemoveStage
/// methods on the provider, or changing their signatures, stops these overrides from compiling,
/// which keeps the two sides in step.
/// </summary>
private class RemoveStageDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfRemoveStage, TContext>(request) {

  /// <summary>
  /// No try or catch surrounds the forwarded call, so an exception thrown by the provider's handler
  /// leaves the delegate unchanged and reaches whoever invoked the hook.
  /// </summary>
  protected override void Visit(SfRemoveStage node, TContext ctx) => owner.VisitRemoveStage(node, ctx);

  protected override void BeforeChildren(SfRemoveStage node, TContext ctx) => owner.BeforeChildrenRemoveStage(node, ctx);

  protected override void AfterChildren(SfRemoveStage node, TContext ctx) => owner.AfterChildrenRemoveStage(node, ctx);

  protected override void EnterNode(SfRemoveStage node, TContext ctx) => owner.EnterNodeRemoveStage(node, ctx);

  protected override void ExitNode(SfRemoveStage node, TContext ctx) => owner.ExitNodeRemoveStage(node, ctx);

}

#endregion

#region SfStageTableFactor

/// <summary>
/// The generic argument binds this delegate to SfStageTableFactor, so its hooks accept only that
/// node type. TContext is the provider's own type parameter, which ties the context type to the
/// provider that owns the delegate.
/// </summary>
private class StageTableFactorDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfStageTableFactor, TContext>(request) {

  protected override void Visit(SfStageTableFactor node, TContext ctx) => owner.VisitStageTableFactor(node, ctx);

  protected override void BeforeChildren(SfStageTableFactor node, TContext ctx) => owner.BeforeChildrenStageTableFactor(node, ctx);

  protected override void AfterChildren(SfStageTableFactor node, TContext ctx) => owner.AfterChildrenStageTableFactor(node, ctx);

  protected override void EnterNode(SfStageTableFactor node, TContext ctx) => owner.EnterNodeStageTableFactor(node, ctx);

  protected override void ExitNode(SfStageTableFactor node, TContext ctx) => owner.ExitNodeStageTableFactor(node, ctx);

}

#endregion

#region SfTruncateTableStatement

/// <summary>
/// Holds no mutable fields, so one instance can be invoked for any number of
/// SfTruncateTableStatement nodes without carrying data from one to the next. Data for a walk has
/// to travel in ctx or in the provider.
/// </summary>
private class TruncateTableStatementDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfTruncateTableStatement, TContext>(request) {

  /// <summary>
  /// The hooks return void, so anything the provider's handler computes must be recorded in ctx or
  /// in provider state to be seen later.
  /// </summary>
  protected override void Visit(SfTruncateTableStatement node, TContext ctx) => owner.VisitTruncateTableStatement(node, ctx);

  protected override void BeforeChildren(SfTruncateTableStatement node, TContext ctx) => owner.BeforeChildrenTruncateTableStatement(node, ctx);

  protected override void AfterChildren(SfTruncateTableStatement node, TContext ctx) => owner.AfterChildrenTruncateTableStatement(node, ctx);

  protected override void EnterNode(SfTruncateTableStatement node, TContext ctx) => owner.EnterNodeTruncateTableStatement(node, ctx);

  protected override void ExitNode(SfTruncateTableStatement node, TContext ctx) => owner.ExitNodeTruncateTableStatement(node, ctx);

}

#endregion

#region SfUnconditionalMultiTableInsertValues

/// <summary>
/// Routes the five hooks for unconditional multi-table insert values to the provider methods with
/// the matching suffix. Those names are long, so a mismatch in any one of them shows up as a
/// compile error here.
/// </summary>
private class UnconditionalMultiTableInsertValuesDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfUnconditionalMultiTableInsertValues, TContext>(request) {

  protected override void Visit(SfUnconditionalMultiTableInsertValues node, TContext ctx) => owner.VisitUnconditionalMultiTableInsertValues(node, ctx);

  protected override void BeforeChildren(SfUnconditionalMultiTableInsertValues node, TContext ctx) => owner.BeforeChildrenUnconditionalMultiTableInsertValues(node, ctx);

  protected override void AfterChildren(SfUnconditionalMultiTableInsertValues node, TContext ctx) => owner.AfterChildrenUnconditionalMultiTableInsertValues(node, ctx);

  protected override void EnterNode(SfUnconditionalMultiTableInsertValues node, TContext ctx) => owner.EnterNodeUnconditionalMultiTableInsertValues(node, ctx);

  protected override void ExitNode(SfUnconditionalMultiTableInsertValues node, TContext ctx) => owner.ExitNodeUnconditionalMultiTableInsertValues(node, ctx);

}

#endregion

#region SfSqlEntity

#region SfCliVariableNameExpr

/// <summary>
/// The delegates in this region share the same five-hook shape, and only the node type and the
/// target method names differ. Grouping them by region has no effect on dispatch.
/// </summary>
private class CliVariableNameExprDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfCliVariableNameExpr, TContext>(request) {

  /// <summary>
  /// None of these overrides calls base, so each one replaces the base hook outright and the base
  /// hook's own body does not run for this node type.
  /// </summary>
  protected override void Visit(SfCliVariableNameExpr node, TContext ctx) => owner.VisitCliVariableNameExpr(node, ctx);

  protected override void BeforeChildren(SfCliVariableNameExpr node, TContext ctx) => owner.BeforeChildrenCliVariableNameExpr(node, ctx);

  protected override void AfterChildren(SfCliVariableNameExpr node, TContext ctx) => owner.AfterChildrenCliVariableNameExpr(node, ctx);

  protected override void EnterNode(SfCliVariableNameExpr node, TContext ctx) => owner.EnterNodeCliVariableNameExpr(node, ctx);

  protected override void ExitNode(SfCliVariableNameExpr node, TContext ctx) => owner.ExitNodeCliVariableNameExpr(node, ctx);

}

#endregion

#region SfDecfloatLiteral

/// <summary>
/// owner is the provider passed at construction, and nothing here checks it for null. A null owner
/// would make the first hook call throw a NullReferenceException.
/// </summary>
private class DecfloatLiteralDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfDecfloatLiteral, TContext>(request) {

  protected override void Visit(SfDecfloatLiteral node, TContext ctx) => owner.VisitDecfloatLiteral(node, ctx);

  protected override void BeforeChildren(SfDecfloatLiteral node, TContext ctx) => owner.BeforeChildrenDecfloatLiteral(node, ctx);

  protected override void AfterChildren(SfDecfloatLiteral node, TContext ctx) => owner.AfterChildrenDecfloatLiteral(node, ctx);

  protected override void EnterNode(SfDecfloatLiteral node, TContext ctx) => owner.EnterNodeDecfloatLiteral(node, ctx);

  protected override void ExitNode(SfDecfloatLiteral node, TContext ctx) => owner.ExitNodeDecfloatLiteral(node, ctx);

}

#endregion

#region SfDollarQuotedStringExpr

private class DollarQuotedStringExprDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfDollarQuotedStringExpr, TContext>(request) {

  /// <summary>
  /// ctx is never read or checked here, so a null or default TContext reaches the provider exactly
  /// as the base passed it.
  /// </summary>
  protected override void Visit(SfDollarQuotedStringExpr node, TContext ctx) => owner.VisitDollarQuotedStringExpr(node, ctx);

  protected override void BeforeChildren(SfDollarQuotedStringExpr node, TContext ctx) => owner.BeforeChildrenDollarQuotedStringExpr(node, ctx);

  protected override void AfterChildren(SfDollarQuotedStringExpr node, TContext ctx) => owner.AfterChildrenDollarQuotedStringExpr(node, ctx);

  protected override void EnterNode(SfDollarQuotedStringExpr node, TContext ctx) => owner.EnterNodeDollarQuotedStringExpr(node, ctx);

  protected override void ExitNode(SfDollarQuotedStringExpr node, TContext ctx) => owner.ExitNodeDollarQuotedStringExpr(node, ctx);

}

#endregion

#region SfLambdaExpression

/// <summary>
/// The delegate reads no property of the node, so everything about the lambda's contents is left to
/// the provider's LambdaExpression methods.
/// </summary>
private class LambdaExpressionDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfLambdaExpression, TContext>(request) {

  protected override void Visit(SfLambdaExpression node, TContext ctx) => owner.VisitLambdaExpression(node, ctx);

  protected override void BeforeChildren(SfLambdaExpression node, TContext ctx) => owner.BeforeChildrenLambdaExpression(node, ctx);

  protected override void AfterChildren(SfLambdaExpression node, TContext ctx) => owner.AfterChildrenLambdaExpression(node, ctx);

  protected override void EnterNode(SfLambdaExpression node, TContext ctx) => owner.EnterNodeLambdaExpression(node, ctx);

  protected override void ExitNode(SfLambdaExpression node, TContext ctx) => owner.ExitNodeLambdaExpression(node, ctx);

}

#endregion

#region SfMultiLineLiteralExpr

/// <summary>
/// EnterNode and Visit go to different provider methods, so a provider may handle a multi-line
/// literal in either or both. The delegate does not choose between them.
/// </summary>
private class MultiLineLiteralExprDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfMultiLineLiteralExpr, TContext>(request) {

  protected override void Visit(SfMultiLineLiteralExpr node, TContext ctx) => owner.VisitMultiLineLiteralExpr(node, ctx);

  protected override void BeforeChildren(SfMultiLineLiteralExpr node, TContext ctx) => owner.BeforeChildrenMultiLineLiteralExpr(node, ctx);

  protected override void AfterChildren(SfMultiLineLiteralExpr node, TContext ctx) => owner.AfterChildrenMultiLineLiteralExpr(node, ctx);

  protected override void EnterNode(SfMultiLineLiteralExpr node, TContext ctx) => owner.EnterNodeMultiLineLiteralExpr(node, ctx);

  protected override void ExitNode(SfMultiLineLiteralExpr node, TContext ctx) => owner.ExitNodeMultiLineLiteralExpr(node, ctx);

}

#endregion

#region SfPeriodLiteral

/// <summary>
/// Forwards period-literal nodes. Without changing the delegate, the provider's five PeriodLiteral
/// methods are the only place to add behaviour for this node type.
/// </summary>
private class PeriodLiteralDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfPeriodLiteral, TContext>(request) {

  protected override void Visit(SfPeriodLiteral node, TContext ctx) => owner.VisitPeriodLiteral(node, ctx);

  protected override void BeforeChildren(SfPeriodLiteral node, TContext ctx) => owner.BeforeChildrenPeriodLiteral(node, ctx);

  protected override void AfterChildren(SfPeriodLiteral node, TContext ctx) => owner.AfterChildrenPeriodLiteral(node, ctx);

  protected override void EnterNode(SfPeriodLiteral node, TContext ctx) => owner.EnterNodePeriodLiteral(node, ctx);

  protected override void ExitNode(SfPeriodLiteral node, TContext ctx) => owner.ExitNodePeriodLiteral(node, ctx);

}

#endregion

#region SfSelectAsterisk

/// <summary>
/// Each instance hands its VisitorRequest to the base class. What that request controls is decided
/// by AstDelegate, not by this class.
/// </summary>
private class SelectAsteriskDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfSelectAsterisk, TContext>(request) {

  protected override void Visit(SfSelectAsterisk node, TContext ctx) => owner.VisitSelectAsterisk(node, ctx);

  protected override void BeforeChildren(SfSelectAsterisk node, TContext ctx) => owner.BeforeChildrenSelectAsterisk(node, ctx);

  protected override void AfterChildren(SfSelectAsterisk node, TContext ctx) => owner.AfterChildrenSelectAsterisk(node, ctx);

  protected override void EnterNode(SfSelectAsterisk node, TContext ctx) => owner.EnterNodeSelectAsterisk(node, ctx);

  protected override void ExitNode(SfSelectAsterisk node, TContext ctx) => owner.ExitNodeSelectAsterisk(node, ctx);

}

#endregion

#region SfSemiStructuredAccessExpression

/// <summary>
/// Calls go to the owner instance given at construction. Two providers therefore each hold their
/// own delegates and never share handlers through them.
/// </summary>
private class SemiStructuredAccessExpressionDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfSemiStructuredAccessExpression, TContext>(request) {

  protected override void Visit(SfSemiStructuredAccessExpression node, TContext ctx) => owner.VisitSemiStructuredAccessExpression(node, ctx);

  protected override void BeforeChildren(SfSemiStructuredAccessExpression node, TContext ctx) => owner.BeforeChildrenSemiStructuredAccessExpression(node, ctx);

  protected override void AfterChildren(SfSemiStructuredAccessExpression node, TContext ctx) => owner.AfterChildrenSemiStructuredAccessExpression(node, ctx);

  protected override void EnterNode(SfSemiStructuredAccessExpression node, TContext ctx) => owner.EnterNodeSemiStructuredAccessExpression(node, ctx);

  protected override void ExitNode(SfSemiStructuredAccessExpression node, TContext ctx) => owner.ExitNodeSemiStructuredAccessExpression(node, ctx);

}

#endregion

#region SfSpreadExpression

/// <summary>
/// Each hook makes one call with no branching, so the provider method runs exactly once each time
/// the base invokes the matching hook.
/// </summary>
private class SpreadExpressionDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfSpreadExpression, TContext>(request) {

  protected override void Visit(SfSpreadExpression node, TContext ctx) => owner.VisitSpreadExpression(node, ctx);

  protected override void BeforeChildren(SfSpreadExpression node, TContext ctx) => owner.BeforeChildrenSpreadExpression(node, ctx);

  protected override void AfterChildren(SfSpreadExpression node, TContext ctx) => owner.AfterChildrenSpreadExpression(node, ctx);

  protected override void EnterNode(SfSpreadExpression node, TContext ctx) => owner.EnterNodeSpreadExpression(node, ctx);

  protected override void ExitNode(SfSpreadExpression node, TContext ctx) => owner.ExitNodeSpreadExpression(node, ctx);

}

#endregion

#region SfValueExpressionInterval

/// <summary>
/// Closes the SfSqlEntity group. Dispatch depends only on the generic node type, not on which
/// region a delegate sits in.
/// </summary>
private class ValueExpressionIntervalDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfValueExpressionInterval, TContext>(request) {

  protected override void Visit(SfValueExpressionInterval node, TContext ctx) => owner.VisitValueExpressionInterval(node, ctx);

  protected override void BeforeChildren(SfValueExpressionInterval node, TContext ctx) => owner.BeforeChildrenValueExpressionInterval(node, ctx);

  protected override void AfterChildren(SfValueExpressionInterval node, TContext ctx) => owner.AfterChildrenValueExpressionInterval(node, ctx);

  protected override void EnterNode(SfValueExpressionInterval node, TContext ctx) => owner.EnterNodeValueExpressionInterval(node, ctx);

  protected override void ExitNode(SfValueExpressionInterval node, TContext ctx) => owner.ExitNodeValueExpressionInterval(node, ctx);

}

#endregion

#endregion

#region SfDataTypeSize

/// <summary>
/// The generic argument fixes the node type, so any attempt to pass a different node type to these
/// overrides is rejected at compile time.
/// </summary>
private class DataTypeSizeDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfDataTypeSize, TContext>(request) {

  protected override void Visit(SfDataTypeSize node, TContext ctx) => owner.VisitDataTypeSize(node, ctx);

  protected override void BeforeChildren(SfDataTypeSize node, TContext ctx) => owner.BeforeChildrenDataTypeSize(node, ctx);

  protected override void AfterChildren(SfDataTypeSize node, TContext ctx) => owner.AfterChildrenDataTypeSize(node, ctx);

  protected override void EnterNode(SfDataTypeSize node, TContext ctx) => owner.EnterNodeDataTypeSize(node, ctx);

  protected override void ExitNode(SfDataTypeSize node, TContext ctx) => owner.ExitNodeDataTypeSize(node, ctx);

}

#endregion

#region SfLtrim

/// <summary>
/// SfLtrim, SfRtrim and SfTrim each get a separate delegate that forwards to a separate method
/// family. Any handling common to the three has to be arranged inside the provider.
/// </summary>
private class LtrimDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfLtrim, TContext>(request) {

  protected override void Visit(SfLtrim node, TContext ctx) => owner.VisitLtrim(node, ctx);

  protected override void BeforeChildren(SfLtrim node, TContext ctx) => owner.BeforeChildrenLtrim(node, ctx);

  protected override void AfterChildren(SfLtrim node, TContext ctx) => owner.AfterChildrenLtrim(node, ctx);

  protected override void EnterNode(SfLtrim node, TContext ctx) => owner.EnterNodeLtrim(node, ctx);

  protected override void ExitNode(SfLtrim node, TContext ctx) => owner.ExitNodeLtrim(node, ctx);

}

#endregion

#region SfRtrim

/// <summary>
/// Matches the Ltrim delegate but calls the Rtrim methods. Nothing here shares code between the
/// two, so a change to one has to be repeated in the other by hand.
/// </summary>
private class RtrimDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfRtrim, TContext>(request) {

  protected override void Visit(SfRtrim node, TContext ctx) => owner.VisitRtrim(node, ctx);

  protected override void BeforeChildren(SfRtrim node, TContext ctx) => owner.BeforeChildrenRtrim(node, ctx);

  protected override void AfterChildren(SfRtrim node, TContext ctx) => owner.AfterChildrenRtrim(node, ctx);

  protected override void EnterNode(SfRtrim node, TContext ctx) => owner.EnterNodeRtrim(node, ctx);

  protected override void ExitNode(SfRtrim node, TContext ctx) => owner.ExitNodeRtrim(node, ctx);

}

#endregion

#region SfSampleClause

/// <summary>
/// The sample clause, seed and sequence node types each have their own delegate. A provider can
/// therefore hook any one of them without these classes calling it for the others.
/// </summary>
private class SampleClauseDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfSampleClause, TContext>(request) {

  protected override void Visit(SfSampleClause node, TContext ctx) => owner.VisitSampleClause(node, ctx);

  protected override void BeforeChildren(SfSampleClause node, TContext ctx) => owner.BeforeChildrenSampleClause(node, ctx);

  protected override void AfterChildren(SfSampleClause node, TContext ctx) => owner.AfterChildrenSampleClause(node, ctx);

  protected override void EnterNode(SfSampleClause node, TContext ctx) => owner.EnterNodeSampleClause(node, ctx);

  protected override void ExitNode(SfSampleClause node, TContext ctx) => owner.ExitNodeSampleClause(node, ctx);

}

#endregion

#region SfSampleSeed

/// <summary>
/// Forwards seed nodes to the SampleSeed methods, passing on the same node and context objects the
/// base passed in.
/// </summary>
private class SampleSeedDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfSampleSeed, TContext>(request) {

  protected override void Visit(SfSampleSeed node, TContext ctx) => owner.VisitSampleSeed(node, ctx);

  protected override void BeforeChildren(SfSampleSeed node, TContext ctx) => owner.BeforeChildrenSampleSeed(node, ctx);

  protected override void AfterChildren(SfSampleSeed node, TContext ctx) => owner.AfterChildrenSampleSeed(node, ctx);

  protected override void EnterNode(SfSampleSeed node, TContext ctx) => owner.EnterNodeSampleSeed(node, ctx);

  protected override void ExitNode(SfSampleSeed node, TContext ctx) => owner.ExitNodeSampleSeed(node, ctx);

}

#endregion

#region SfSampleSequence

/// <summary>
/// Forwards sequence nodes. Like its neighbours, it keeps no record of which hooks have already run
/// for a given node.
/// </summary>
private class SampleSequenceDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfSampleSequence, TContext>(request) {

  protected override void Visit(SfSampleSequence node, TContext ctx) => owner.VisitSampleSequence(node, ctx);

  protected override void BeforeChildren(SfSampleSequence node, TContext ctx) => owner.BeforeChildrenSampleSequence(node, ctx);

  protected override void AfterChildren(SfSampleSequence node, TContext ctx) => owner.AfterChildrenSampleSequence(node, ctx);

  protected override void EnterNode(SfSampleSequence node, TContext ctx) => owner.EnterNodeSampleSequence(node, ctx);

  protected override void ExitNode(SfSampleSequence node, TContext ctx) => owner.ExitNodeSampleSequence(node, ctx);

}

#endregion

#region SfTrim

/// <summary>
/// Routes plain trim nodes to the Trim methods, which are distinct from the Ltrim and Rtrim
/// families above.
/// </summary>
private class TrimDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfTrim, TContext>(request) {

  protected override void Visit(SfTrim node, TContext ctx) => owner.VisitTrim(node, ctx);

  protected override void BeforeChildren(SfTrim node, TContext ctx) => owner.BeforeChildrenTrim(node, ctx);

  protected override void AfterChildren(SfTrim node, TContext ctx) => owner.AfterChildrenTrim(node, ctx);

  protected override void EnterNode(SfTrim node, TContext ctx) => owner.EnterNodeTrim(node, ctx);

  protected override void ExitNode(SfTrim node, TContext ctx) => owner.ExitNodeTrim(node, ctx);

}

#endregion

#region NestedProcedureDefinition

#region SfNestedProcedureBody

/// <summary>
/// The body, definition and heading delegates are independent, and each forwards only its own node
/// type. A provider that tracks a whole nested procedure must carry data across their calls in ctx
/// or in its own fields.
/// </summary>
private class NestedProcedureBodyDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfNestedProcedureBody, TContext>(request) {

  protected override void Visit(SfNestedProcedureBody node, TContext ctx) => owner.VisitNestedProcedureBody(node, ctx);

  protected override void BeforeChildren(SfNestedProcedureBody node, TContext ctx) => owner.BeforeChildrenNestedProcedureBody(node, ctx);

  protected override void AfterChildren(SfNestedProcedureBody node, TContext ctx) => owner.AfterChildrenNestedProcedureBody(node, ctx);

  protected override void EnterNode(SfNestedProcedureBody node, TContext ctx) => owner.EnterNodeNestedProcedureBody(node, ctx);

  protected override void ExitNode(SfNestedProcedureBody node, TContext ctx) => owner.ExitNodeNestedProcedureBody(node, ctx);

}

#endregion

#region SfNestedProcedureDefinition

/// <summary>
/// Definition nodes go to the NestedProcedureDefinition methods. Any link between a definition and
/// its heading or body is left to the provider.
/// </summary>
private class NestedProcedureDefinitionDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfNestedProcedureDefinition, TContext>(request) {

  protected override void Visit(SfNestedProcedureDefinition node, TContext ctx) => owner.VisitNestedProcedureDefinition(node, ctx);

  protected override void BeforeChildren(SfNestedProcedureDefinition node, TContext ctx) => owner.BeforeChildrenNestedProcedureDefinition(node, ctx);

  protected override void AfterChildren(SfNestedProcedureDefinition node, TContext ctx) => owner.AfterChildrenNestedProcedureDefinition(node, ctx);

  protected override void EnterNode(SfNestedProcedureDefinition node, TContext ctx) => owner.EnterNodeNestedProcedureDefinition(node, ctx);

  protected override void ExitNode(SfNestedProcedureDefinition node, TContext ctx) => owner.ExitNodeNestedProcedureDefinition(node, ctx);

}

#endregion

#region SfNestedProcedureHeading

/// <summary>
/// Heading nodes are routed the same way, and the five overrides map one to one onto the provider's
/// NestedProcedureHeading methods.
/// </summary>
private class NestedProcedureHeadingDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfNestedProcedureHeading, TContext>(request) {

  protected override void Visit(SfNestedProcedureHeading node, TContext ctx) => owner.VisitNestedProcedureHeading(node, ctx);

  protected override void BeforeChildren(SfNestedProcedureHeading node, TContext ctx) => owner.BeforeChildrenNestedProcedureHeading(node, ctx);

  protected override void AfterChildren(SfNestedProcedureHeading node, TContext ctx) => owner.AfterChildrenNestedProcedureHeading(node, ctx);

  protected override void EnterNode(SfNestedProcedureHeading node, TContext ctx) => owner.EnterNodeNestedProcedureHeading(node, ctx);

  protected override void ExitNode(SfNestedProcedureHeading node, TContext ctx) => owner.ExitNodeNestedProcedureHeading(node, ctx);

}

#endregion

#endregion

#region SfPivotAnyOrderBy

/// <summary>
/// Forwards all five hooks for SfPivotAnyOrderBy to the matching provider methods, in the same
/// primary-constructor form as the delegates above.
/// </summary>
private class PivotAnyOrderByDelegate(
    SfDelegateProvider<TContext> owner,
    VisitorRequest request)
  : AstDelegate<SfPivotAnyOrderBy, TContext>(request) {

  protected override void Visit(SfPivotAnyOrderBy node, TContext ctx) => owner.VisitPivotAnyOrderBy(node, ctx);

  protected override void BeforeChildren(SfPivotAnyOrderBy node, TContext ctx) => owner.BeforeChildrenPivotAnyOrderBy(node, ctx);

  protected override void AfterChildren(SfPivotAnyOrderBy node, TContext ctx) => owner.AfterChildrenPivotAnyOrderBy(node, ctx);

  protected override void EnterNode(SfPivotAnyOrderBy node, TContext ctx) => owner.EnterNodePivotAnyOrderBy(node, ctx);

  protected override void ExitNode(SfPivotAnyOrderBy node, TContext ctx) => owner.ExitNodePivotAnyOrderBy(node, ctx);

}

#endregion

#region SfPivotDefaultOnNull

private partial class PivotDefaultOnNullDelegate
  : AstDelegate<SfPivotDefaultOnNull, TContext> {

  /// <summary>
  /// Readonly, so the provider reference is fixed once the constructor finishes. It is this
  /// delegate's only link back to its provider.
  /// </summary>
  private readonly SfDelegateProvider<TContext> owner;

  /// <summary>
  /// Uses an explicit constructor instead of a primary one. Request is handed to the AstDelegate
  /// base first, and owner is stored afterwards.
  /// </summary>
  public PivotDefaultOnNullDelegate(
      SfDelegateProvider<TContext> owner,
      VisitorRequest request)
    : base(request) {
    // The field is assigned without a null check, so a null provider is accepted here. It would
    // only fail when a member is later called through the field.
    this.owner = owner;
  }

}

#endregion

}

#endregion
