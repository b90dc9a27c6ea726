/*
 * Gives each node type in this group a set of overridable traversal hooks, one per VisitorRequest
 * phase, and by default each hook hands the node to the hook of a broader category: Compound,
 * Expr, TptOperatorTypeOption or TptValueExpression. Every hook carries a DelegateRequest
 * attribute. Its second number is shared by all hooks of one node type and runs from 363 to 381
 * here, and its third argument names the phase the hook answers. A derived provider overrides a
 * single hook to change one node type in one phase, while every other node and phase keeps the
 * category default. The node and the caller's TContext pass through unchanged, so any state a
 * traversal keeps has to live in ctx.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast;
public abstract partial class TdsDelegateProvider<TContext>
  : TdDelegateProvider<TContext>
{
  /// <summary>
  /// TptMultiloadInmod hooks are tagged 363 and forward to the TptOperatorTypeOption hooks. By
  /// default this node is handled exactly like the other operator-type options in this file:
  /// TptOperatorTypeWithSchema, TptOsCommand and TptProducerConsumerGenericOperator.
  /// </summary>
  [DelegateRequest(2, 363, VisitorRequest.AfterChildren)]

  protected virtual void AfterChildrenTptMultiloadInmod(TdsTptMultiloadInmod node, TContext ctx)
  {
    // Overriding this method replaces the shared step for this node type only, because the other
    // option nodes still call AfterChildrenTptOperatorTypeOption directly from their own hooks.
    this.AfterChildrenTptOperatorTypeOption(node, ctx);
  }

  /// <summary>
  /// EnterNode and ExitNode should keep forwarding to the same category. If only one of them were
  /// redirected, the category's enter and exit steps would no longer pair up for this node.
  /// </summary>
  [DelegateRequest(2, 363, VisitorRequest.EnterNode)]

  protected virtual void EnterNodeTptMultiloadInmod(TdsTptMultiloadInmod node, TContext ctx)
  {
    this.EnterNodeTptOperatorTypeOption(node, ctx);
  }

  [DelegateRequest(2, 363, VisitorRequest.ExitNode)]

  protected virtual void ExitNodeTptMultiloadInmod(TdsTptMultiloadInmod node, TContext ctx)
  {
    this.ExitNodeTptOperatorTypeOption(node, ctx);
  }

  /// <summary>
  /// TptNullDatatype, tagged 364, is treated as an expression. All five phases go to the Expr hooks
  /// rather than to Compound, so handlers written against Expr see this node without needing an
  /// override of their own.
  /// </summary>
  [DelegateRequest(2, 364, VisitorRequest.Visit)]

  protected virtual void VisitTptNullDatatype(TdsTptNullDatatype node, TContext ctx)
  {
    // Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode each forward to the same-named
    // Expr phase. No phase is mapped across to a different one, so the ordering between phases is
    // whatever the caller imposes.
    this.VisitExpr(node, ctx);
  }

  [DelegateRequest(2, 364, VisitorRequest.BeforeChildren)]

  protected virtual void BeforeChildrenTptNullDatatype(TdsTptNullDatatype node, TContext ctx)
  {
    this.BeforeChildrenExpr(node, ctx);
  }

  [DelegateRequest(2, 364, VisitorRequest.AfterChildren)]

  protected virtual void AfterChildrenTptNullDatatype(TdsTptNullDatatype node, TContext ctx)
  {
    this.AfterChildrenExpr(node, ctx);
  }

  [DelegateRequest(2, 364, VisitorRequest.EnterNode)]

  protected virtual void EnterNodeTptNullDatatype(TdsTptNullDatatype node, TContext ctx)
  {
    this.EnterNodeExpr(node, ctx);
  }

  [DelegateRequest(2, 364, VisitorRequest.ExitNode)]

  protected virtual void ExitNodeTptNullDatatype(TdsTptNullDatatype node, TContext ctx)
  {
    this.ExitNodeExpr(node, ctx);
  }

  /// <summary>
  /// TptNullPredicate, tagged 365, also maps to Expr in every phase. A handler that must tell it
  /// apart from TptNullDatatype needs an override here or a check of the runtime node type, because
  /// both reach identical Expr hooks.
  /// </summary>
  [DelegateRequest(2, 365, VisitorRequest.Visit)]

  protected virtual void VisitTptNullPredicate(TdsTptNullPredicate node, TContext ctx)
  {
    this.VisitExpr(node, ctx);
  }

  [DelegateRequest(2, 365, VisitorRequest.BeforeChildren)]

  protected virtual void BeforeChildrenTptNullPredicate(TdsTptNullPredicate node, TContext ctx)
  {
    this.BeforeChildrenExpr(node, ctx);
  }

  [DelegateRequest(2, 365, VisitorRequest.AfterChildren)]

  protected virtual void AfterChildrenTptNullPredicate(TdsTptNullPredicate node, TContext ctx)
  {
    this.AfterChildrenExpr(node, ctx);
  }

  [DelegateRequest(2, 365, VisitorRequest.EnterNode)]

  protected virtual void EnterNodeTptNullPredicate(TdsTptNullPredicate node, TContext ctx)
  {
    this.EnterNodeExpr(node, ctx);
  }

  [DelegateRequest(2, 365, VisitorRequest.ExitNode)]

  protected virtual void ExitNodeTptNullPredicate(TdsTptNullPredicate node, TContext ctx)
  {
    this.ExitNodeExpr(node, ctx);
  }

  /// <summary>
  /// TptNumericValueExpression, tagged 366, forwards to the TptValueExpression hooks instead of
  /// going straight to Expr, which adds one level of delegation. For example, its EnterNode step
  /// runs EnterNodeTptNumericValueExpression, then EnterNodeTptValueExpression, then whatever that
  /// hook calls in turn.
  /// </summary>
  [DelegateRequest(2, 366, VisitorRequest.Visit)]

  protected virtual void VisitTptNumericValueExpression(TdsTptNumericValueExpression node, TContext ctx)
  {
    // Overriding VisitTptValueExpression changes this node's Visit step as well, because the call
    // is made through this. Overriding only this method leaves every other value expression
    // unaffected.
    this.VisitTptValueExpression(node, ctx);
  }

  [DelegateRequest(2, 366, VisitorRequest.BeforeChildren)]

  protected virtual void BeforeChildrenTptNumericValueExpression(TdsTptNumericValueExpression node, TContext ctx)
  {
    this.BeforeChildrenTptValueExpression(node, ctx);
  }

  [DelegateRequest(2, 366, VisitorRequest.AfterChildren)]

  protected virtual void AfterChildrenTptNumericValueExpression(TdsTptNumericValueExpression node, TContext ctx)
  {
    this.AfterChildrenTptValueExpression(node, ctx);
  }

  [DelegateRequest(2, 366, VisitorRequest.EnterNode)]

  protected virtual void EnterNodeTptNumericValueExpression(TdsTptNumericValueExpression node, TContext ctx)
  {
    this.EnterNodeTptValueExpression(node, ctx);
  }

  [DelegateRequest(2, 366, VisitorRequest.ExitNode)]

  protected virtual void ExitNodeTptNumericValueExpression(TdsTptNumericValueExpression node, TContext ctx)
  {
    this.ExitNodeTptValueExpression(node, ctx);
  }

  /// <summary>
  /// TptOfOperator, tagged 367, is the first of several nodes here that fall back to the Compound
  /// hooks. Compound is the default this file uses for nodes that are not routed to Expr,
  /// TptValueExpression or the operator-type option hooks.
  /// </summary>
  [DelegateRequest(2, 367, VisitorRequest.Visit)]

  protected virtual void VisitTptOfOperator(TdsTptOfOperator node, TContext ctx)
  {
    // Despite its name, this node is not routed to TptOperatorTypeOption. Overrides of the option
    // hooks therefore never see it.
    this.VisitCompound(node, ctx);
  }

  [DelegateRequest(2, 367, VisitorRequest.BeforeChildren)]

  protected virtual void BeforeChildrenTptOfOperator(TdsTptOfOperator node, TContext ctx)
  {
    this.BeforeChildrenCompound(node, ctx);
  }

  [DelegateRequest(2, 367, VisitorRequest.AfterChildren)]

  protected virtual void AfterChildrenTptOfOperator(TdsTptOfOperator node, TContext ctx)
  {
    this.AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(2, 367, VisitorRequest.EnterNode)]

  protected virtual void EnterNodeTptOfOperator(TdsTptOfOperator node, TContext ctx)
  {
    this.EnterNodeCompound(node, ctx);
  }

  [DelegateRequest(2, 367, VisitorRequest.ExitNode)]

  protected virtual void ExitNodeTptOfOperator(TdsTptOfOperator node, TContext ctx)
  {
    this.ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// TptOperatorSpecification, tagged 368, maps to Compound in every phase. Code that collects
  /// operator-type options through the TptOperatorTypeOption hooks will not receive this node
  /// unless it is overridden here.
  /// </summary>
  [DelegateRequest(2, 368, VisitorRequest.Visit)]

  protected virtual void VisitTptOperatorSpecification(TdsTptOperatorSpecification node, TContext ctx)
  {
    this.VisitCompound(node, ctx);
  }

  [DelegateRequest(2, 368, VisitorRequest.BeforeChildren)]

  protected virtual void BeforeChildrenTptOperatorSpecification(TdsTptOperatorSpecification node, TContext ctx)
  {
    this.BeforeChildrenCompound(node, ctx);
  }

  [DelegateRequest(2, 368, VisitorRequest.AfterChildren)]

  protected virtual void AfterChildrenTptOperatorSpecification(TdsTptOperatorSpecification node, TContext ctx)
  {
    this.AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(2, 368, VisitorRequest.EnterNode)]

  protected virtual void EnterNodeTptOperatorSpecification(TdsTptOperatorSpecification node, TContext ctx)
  {
    this.EnterNodeCompound(node, ctx);
  }

  [DelegateRequest(2, 368, VisitorRequest.ExitNode)]

  protected virtual void ExitNodeTptOperatorSpecification(TdsTptOperatorSpecification node, TContext ctx)
  {
    this.ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// TptOperatorTypeWithSchema, tagged 369, goes to TptOperatorTypeOption in all five phases. It
  /// shares that target with TptMultiloadInmod, TptOsCommand and
  /// TptProducerConsumerGenericOperator.
  /// </summary>
  [DelegateRequest(2, 369, VisitorRequest.Visit)]

  protected virtual void VisitTptOperatorTypeWithSchema(TdsTptOperatorTypeWithSchema node, TContext ctx)
  {
    // Because the same category hook serves several node types, a change made inside
    // VisitTptOperatorTypeOption affects all of them at once. Override this hook instead when only
    // this node type should differ.
    this.VisitTptOperatorTypeOption(node, ctx);
  }

  [DelegateRequest(2, 369, VisitorRequest.BeforeChildren)]

  protected virtual void BeforeChildrenTptOperatorTypeWithSchema(TdsTptOperatorTypeWithSchema node, TContext ctx)
  {
    this.BeforeChildrenTptOperatorTypeOption(node, ctx);
  }

  [DelegateRequest(2, 369, VisitorRequest.AfterChildren)]

  protected virtual void AfterChildrenTptOperatorTypeWithSchema(TdsTptOperatorTypeWithSchema node, TContext ctx)
  {
    this.AfterChildrenTptOperatorTypeOption(node, ctx);
  }

  [DelegateRequest(2, 369, VisitorRequest.EnterNode)]

  protected virtual void EnterNodeTptOperatorTypeWithSchema(TdsTptOperatorTypeWithSchema node, TContext ctx)
  {
    this.EnterNodeTptOperatorTypeOption(node, ctx);
  }

  [DelegateRequest(2, 369, VisitorRequest.ExitNode)]

  protected virtual void ExitNodeTptOperatorTypeWithSchema(TdsTptOperatorTypeWithSchema node, TContext ctx)
  {
    this.ExitNodeTptOperatorTypeOption(node, ctx);
  }

  /// <summary>
  /// TptOsCommand, tagged 370, is another operator-type option. Each of its five phases forwards to
  /// the matching TptOperatorTypeOption phase.
  /// </summary>
  [DelegateRequest(2, 370, VisitorRequest.Visit)]

  protected virtual void VisitTptOsCommand(TdsTptOsCommand node, TContext ctx)
  {
    this.VisitTptOperatorTypeOption(node, ctx);
  }

  [DelegateRequest(2, 370, VisitorRequest.BeforeChildren)]

  protected virtual void BeforeChildrenTptOsCommand(TdsTptOsCommand node, TContext ctx)
  {
    this.BeforeChildrenTptOperatorTypeOption(node, ctx);
  }

  [DelegateRequest(2, 370, VisitorRequest.AfterChildren)]

  protected virtual void AfterChildrenTptOsCommand(TdsTptOsCommand node, TContext ctx)
  {
    this.AfterChildrenTptOperatorTypeOption(node, ctx);
  }

  [DelegateRequest(2, 370, VisitorRequest.EnterNode)]

  protected virtual void EnterNodeTptOsCommand(TdsTptOsCommand node, TContext ctx)
  {
    this.EnterNodeTptOperatorTypeOption(node, ctx);
  }

  [DelegateRequest(2, 370, VisitorRequest.ExitNode)]

  protected virtual void ExitNodeTptOsCommand(TdsTptOsCommand node, TContext ctx)
  {
    this.ExitNodeTptOperatorTypeOption(node, ctx);
  }

  /// <summary>
  /// TptOutputSchemaSpec, tagged 371, falls back to Compound in every phase, like the other
  /// specification nodes in this file.
  /// </summary>
  [DelegateRequest(2, 371, VisitorRequest.Visit)]

  protected virtual void VisitTptOutputSchemaSpec(TdsTptOutputSchemaSpec node, TContext ctx)
  {
    this.VisitCompound(node, ctx);
  }

  [DelegateRequest(2, 371, VisitorRequest.BeforeChildren)]

  protected virtual void BeforeChildrenTptOutputSchemaSpec(TdsTptOutputSchemaSpec node, TContext ctx)
  {
    this.BeforeChildrenCompound(node, ctx);
  }

  [DelegateRequest(2, 371, VisitorRequest.AfterChildren)]

  protected virtual void AfterChildrenTptOutputSchemaSpec(TdsTptOutputSchemaSpec node, TContext ctx)
  {
    this.AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(2, 371, VisitorRequest.EnterNode)]

  protected virtual void EnterNodeTptOutputSchemaSpec(TdsTptOutputSchemaSpec node, TContext ctx)
  {
    this.EnterNodeCompound(node, ctx);
  }

  [DelegateRequest(2, 371, VisitorRequest.ExitNode)]

  protected virtual void ExitNodeTptOutputSchemaSpec(TdsTptOutputSchemaSpec node, TContext ctx)
  {
    this.ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// TptParenthesizedDelimitedTableName, tagged 372, goes to Compound.
  /// TptParenthesizedValueExpression goes to Expr instead, so the word Parenthesized alone does not
  /// predict which category a node reaches.
  /// </summary>
  [DelegateRequest(2, 372, VisitorRequest.Visit)]

  protected virtual void VisitTptParenthesizedDelimitedTableName(TdsTptParenthesizedDelimitedTableName node, TContext ctx)
  {
    this.VisitCompound(node, ctx);
  }

  [DelegateRequest(2, 372, VisitorRequest.BeforeChildren)]

  protected virtual void BeforeChildrenTptParenthesizedDelimitedTableName(TdsTptParenthesizedDelimitedTableName node, TContext ctx)
  {
    this.BeforeChildrenCompound(node, ctx);
  }

  [DelegateRequest(2, 372, VisitorRequest.AfterChildren)]

  protected virtual void AfterChildrenTptParenthesizedDelimitedTableName(TdsTptParenthesizedDelimitedTableName node, TContext ctx)
  {
    this.AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(2, 372, VisitorRequest.EnterNode)]

  protected virtual void EnterNodeTptParenthesizedDelimitedTableName(TdsTptParenthesizedDelimitedTableName node, TContext ctx)
  {
    this.EnterNodeCompound(node, ctx);
  }

  [DelegateRequest(2, 372, VisitorRequest.ExitNode)]

  protected virtual void ExitNodeTptParenthesizedDelimitedTableName(TdsTptParenthesizedDelimitedTableName node, TContext ctx)
  {
    this.ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// TptParenthesizedValueExpression, tagged 373, is routed to Expr in all five phases. An Expr
  /// handler therefore sees the parenthesized node itself, as well as any expression nodes the
  /// traversal reaches beneath it.
  /// </summary>
  [DelegateRequest(2, 373, VisitorRequest.Visit)]

  protected virtual void VisitTptParenthesizedValueExpression(TdsTptParenthesizedValueExpression node, TContext ctx)
  {
    this.VisitExpr(node, ctx);
  }

  [DelegateRequest(2, 373, VisitorRequest.BeforeChildren)]

  protected virtual void BeforeChildrenTptParenthesizedValueExpression(TdsTptParenthesizedValueExpression node, TContext ctx)
  {
    this.BeforeChildrenExpr(node, ctx);
  }

  [DelegateRequest(2, 373, VisitorRequest.AfterChildren)]

  protected virtual void AfterChildrenTptParenthesizedValueExpression(TdsTptParenthesizedValueExpression node, TContext ctx)
  {
    this.AfterChildrenExpr(node, ctx);
  }

  [DelegateRequest(2, 373, VisitorRequest.EnterNode)]

  protected virtual void EnterNodeTptParenthesizedValueExpression(TdsTptParenthesizedValueExpression node, TContext ctx)
  {
    this.EnterNodeExpr(node, ctx);
  }

  [DelegateRequest(2, 373, VisitorRequest.ExitNode)]

  protected virtual void ExitNodeTptParenthesizedValueExpression(TdsTptParenthesizedValueExpression node, TContext ctx)
  {
    this.ExitNodeExpr(node, ctx);
  }

  /// <summary>
  /// TptProducerConsumerGenericOperator, tagged 374, is the last operator-type option here. Its
  /// hooks mirror those of TptOsCommand and TptOperatorTypeWithSchema phase for phase.
  /// </summary>
  [DelegateRequest(2, 374, VisitorRequest.Visit)]

  protected virtual void VisitTptProducerConsumerGenericOperator(TdsTptProducerConsumerGenericOperator node, TContext ctx)
  {
    this.VisitTptOperatorTypeOption(node, ctx);
  }

  [DelegateRequest(2, 374, VisitorRequest.BeforeChildren)]

  protected virtual void BeforeChildrenTptProducerConsumerGenericOperator(TdsTptProducerConsumerGenericOperator node, TContext ctx)
  {
    this.BeforeChildrenTptOperatorTypeOption(node, ctx);
  }

  [DelegateRequest(2, 374, VisitorRequest.AfterChildren)]

  protected virtual void AfterChildrenTptProducerConsumerGenericOperator(TdsTptProducerConsumerGenericOperator node, TContext ctx)
  {
    this.AfterChildrenTptOperatorTypeOption(node, ctx);
  }

  [DelegateRequest(2, 374, VisitorRequest.EnterNode)]

  protected virtual void EnterNodeTptProducerConsumerGenericOperator(TdsTptProducerConsumerGenericOperator node, TContext ctx)
  {
    this.EnterNodeTptOperatorTypeOption(node, ctx);
  }

  [DelegateRequest(2, 374, VisitorRequest.ExitNode)]

  protected virtual void ExitNodeTptProducerConsumerGenericOperator(TdsTptProducerConsumerGenericOperator node, TContext ctx)
  {
    this.ExitNodeTptOperatorTypeOption(node, ctx);
  }

  /// <summary>
  /// TptProducerOperatorName, tagged 375, forwards every phase to Compound. It is not linked to the
  /// TptProducerConsumerGenericOperator hooks, so overriding those does not reach this node.
  /// </summary>
  [DelegateRequest(2, 375, VisitorRequest.Visit)]

  protected virtual void VisitTptProducerOperatorName(TdsTptProducerOperatorName node, TContext ctx)
  {
    this.VisitCompound(node, ctx);
  }

  [DelegateRequest(2, 375, VisitorRequest.BeforeChildren)]

  protected virtual void BeforeChildrenTptProducerOperatorName(TdsTptProducerOperatorName node, TContext ctx)
  {
    this.BeforeChildrenCompound(node, ctx);
  }

  [DelegateRequest(2, 375, VisitorRequest.AfterChildren)]

  protected virtual void AfterChildrenTptProducerOperatorName(TdsTptProducerOperatorName node, TContext ctx)
  {
    this.AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(2, 375, VisitorRequest.EnterNode)]

  protected virtual void EnterNodeTptProducerOperatorName(TdsTptProducerOperatorName node, TContext ctx)
  {
    this.EnterNodeCompound(node, ctx);
  }

  [DelegateRequest(2, 375, VisitorRequest.ExitNode)]

  protected virtual void ExitNodeTptProducerOperatorName(TdsTptProducerOperatorName node, TContext ctx)
  {
    this.ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// TptProducerOperatorSpec, tagged 376, forwards each phase to the same-named Compound hook.
  /// </summary>
  [DelegateRequest(2, 376, VisitorRequest.Visit)]

  protected virtual void VisitTptProducerOperatorSpec(TdsTptProducerOperatorSpec node, TContext ctx)
  {
    this.VisitCompound(node, ctx);
  }

  [DelegateRequest(2, 376, VisitorRequest.BeforeChildren)]

  protected virtual void BeforeChildrenTptProducerOperatorSpec(TdsTptProducerOperatorSpec node, TContext ctx)
  {
    this.BeforeChildrenCompound(node, ctx);
  }

  [DelegateRequest(2, 376, VisitorRequest.AfterChildren)]

  protected virtual void AfterChildrenTptProducerOperatorSpec(TdsTptProducerOperatorSpec node, TContext ctx)
  {
    this.AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(2, 376, VisitorRequest.EnterNode)]

  protected virtual void EnterNodeTptProducerOperatorSpec(TdsTptProducerOperatorSpec node, TContext ctx)
  {
    this.EnterNodeCompound(node, ctx);
  }

  [DelegateRequest(2, 376, VisitorRequest.ExitNode)]

  protected virtual void ExitNodeTptProducerOperatorSpec(TdsTptProducerOperatorSpec node, TContext ctx)
  {
    this.ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// TptProducerTemplateSpec, tagged 377, forwards to Compound in every phase. It is independent of
  /// TptProducerOperatorSpec, so each needs its own override for separate handling.
  /// </summary>
  [DelegateRequest(2, 377, VisitorRequest.Visit)]

  protected virtual void VisitTptProducerTemplateSpec(TdsTptProducerTemplateSpec node, TContext ctx)
  {
    this.VisitCompound(node, ctx);
  }

  [DelegateRequest(2, 377, VisitorRequest.BeforeChildren)]

  protected virtual void BeforeChildrenTptProducerTemplateSpec(TdsTptProducerTemplateSpec node, TContext ctx)
  {
    this.BeforeChildrenCompound(node, ctx);
  }

  [DelegateRequest(2, 377, VisitorRequest.AfterChildren)]

  protected virtual void AfterChildrenTptProducerTemplateSpec(TdsTptProducerTemplateSpec node, TContext ctx)
  {
    this.AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(2, 377, VisitorRequest.EnterNode)]

  protected virtual void EnterNodeTptProducerTemplateSpec(TdsTptProducerTemplateSpec node, TContext ctx)
  {
    this.EnterNodeCompound(node, ctx);
  }

  [DelegateRequest(2, 377, VisitorRequest.ExitNode)]

  protected virtual void ExitNodeTptProducerTemplateSpec(TdsTptProducerTemplateSpec node, TContext ctx)
  {
    this.ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// TptQuerySpecification, tagged 378, goes to Compound and not to Expr. Expression-oriented
  /// handlers attached to the Expr hooks do not see it.
  /// </summary>
  [DelegateRequest(2, 378, VisitorRequest.Visit)]

  protected virtual void VisitTptQuerySpecification(TdsTptQuerySpecification node, TContext ctx)
  {
    this.VisitCompound(node, ctx);
  }

  [DelegateRequest(2, 378, VisitorRequest.BeforeChildren)]

  protected virtual void BeforeChildrenTptQuerySpecification(TdsTptQuerySpecification node, TContext ctx)
  {
    this.BeforeChildrenCompound(node, ctx);
  }

  [DelegateRequest(2, 378, VisitorRequest.AfterChildren)]

  protected virtual void AfterChildrenTptQuerySpecification(TdsTptQuerySpecification node, TContext ctx)
  {
    this.AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(2, 378, VisitorRequest.EnterNode)]

  protected virtual void EnterNodeTptQuerySpecification(TdsTptQuerySpecification node, TContext ctx)
  {
    this.EnterNodeCompound(node, ctx);
  }

  [DelegateRequest(2, 378, VisitorRequest.ExitNode)]

  protected virtual void ExitNodeTptQuerySpecification(TdsTptQuerySpecification node, TContext ctx)
  {
    this.ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// TptQuotedQuery, tagged 379, also falls back to Compound. To treat it like
  /// TptQuerySpecification, override both node types or the shared Compound hooks.
  /// </summary>
  [DelegateRequest(2, 379, VisitorRequest.Visit)]

  protected virtual void VisitTptQuotedQuery(TdsTptQuotedQuery node, TContext ctx)
  {
    this.VisitCompound(node, ctx);
  }

  [DelegateRequest(2, 379, VisitorRequest.BeforeChildren)]

  protected virtual void BeforeChildrenTptQuotedQuery(TdsTptQuotedQuery node, TContext ctx)
  {
    this.BeforeChildrenCompound(node, ctx);
  }

  [DelegateRequest(2, 379, VisitorRequest.AfterChildren)]

  protected virtual void AfterChildrenTptQuotedQuery(TdsTptQuotedQuery node, TContext ctx)
  {
    this.AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(2, 379, VisitorRequest.EnterNode)]

  protected virtual void EnterNodeTptQuotedQuery(TdsTptQuotedQuery node, TContext ctx)
  {
    this.EnterNodeCompound(node, ctx);
  }

  [DelegateRequest(2, 379, VisitorRequest.ExitNode)]

  protected virtual void ExitNodeTptQuotedQuery(TdsTptQuotedQuery node, TContext ctx)
  {
    this.ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// TptSchemaColumnSpecification, tagged 380, forwards each phase to the same-named Compound hook.
  /// </summary>
  [DelegateRequest(2, 380, VisitorRequest.Visit)]

  protected virtual void VisitTptSchemaColumnSpecification(TdsTptSchemaColumnSpecification node, TContext ctx)
  {
    this.VisitCompound(node, ctx);
  }

  [DelegateRequest(2, 380, VisitorRequest.BeforeChildren)]

  protected virtual void BeforeChildrenTptSchemaColumnSpecification(TdsTptSchemaColumnSpecification node, TContext ctx)
  {
    this.BeforeChildrenCompound(node, ctx);
  }

  [DelegateRequest(2, 380, VisitorRequest.AfterChildren)]

  protected virtual void AfterChildrenTptSchemaColumnSpecification(TdsTptSchemaColumnSpecification node, TContext ctx)
  {
    this.AfterChildrenCompound(node, ctx);
  }

  [DelegateRequest(2, 380, VisitorRequest.EnterNode)]

  protected virtual void EnterNodeTptSchemaColumnSpecification(TdsTptSchemaColumnSpecification node, TContext ctx)
  {
    this.EnterNodeCompound(node, ctx);
  }

  [DelegateRequest(2, 380, VisitorRequest.ExitNode)]

  protected virtual void ExitNodeTptSchemaColumnSpecification(TdsTptSchemaColumnSpecification node, TContext ctx)
  {
    this.ExitNodeCompound(node, ctx);
  }

  /// <summary>
  /// TptSchemaElementList is tagged 381 and forwards its Visit step to VisitCompound, following the
  /// same Compound pattern as the other schema nodes.
  /// </summary>
  [DelegateRequest(2, 381, VisitorRequest.Visit)]

  protected virtual void VisitTptSchemaElementList(TdsTptSchemaElementList node, TContext ctx)
  {
    this.VisitCompound(node, ctx);
  }
}
