/*
 * Routes traversal hooks for a set of Hv SQL AST node kinds to the hooks of a broader node kind.
 * Every method here is a protected virtual hook tagged with DelegateRequest and a VisitorRequest
 * phase (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode). Each body makes one call:
 * it passes the node and context, unchanged, to the hook of the same phase for the broader kind. A
 * subclass can therefore override either the specific hook or the broader one. Several calls cast
 * the node to its base SQL type so that overload resolution picks the base handler.
 */
using System.Collections.Immutable;
using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;
namespace Miberia.Hv.Sql.Ast;

public abstract partial class HvDelegateProvider<TContext> : SqlDelegateProvider<TContext> {

/// <summary>
/// The five RowFormatSerde hooks pass the node, uncast, to the matching RowFormatOption hooks. A
/// serde row-format node therefore gets whatever row-format-option handling the subclass defines.
/// This holds unless one of these hooks is overridden without calling base, which cuts that phase
/// off from the option handling. A null node is forwarded as null.
/// </summary>
[DelegateRequest(1, 33, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenRowFormatSerde(Miberia.Hv.Sql.Ast.HvRowFormatSerde? node, TContext ctx) {
   BeforeChildrenRowFormatOption(node, ctx);
}

[DelegateRequest(1, 33, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenRowFormatSerde(Miberia.Hv.Sql.Ast.HvRowFormatSerde? node, TContext ctx) {
   AfterChildrenRowFormatOption(node, ctx);
}

[DelegateRequest(1, 33, VisitorRequest.EnterNode)]
protected virtual void EnterNodeRowFormatSerde(Miberia.Hv.Sql.Ast.HvRowFormatSerde? node, TContext ctx) {
   EnterNodeRowFormatOption(node, ctx);
}

[DelegateRequest(1, 33, VisitorRequest.ExitNode)]
protected virtual void ExitNodeRowFormatSerde(Miberia.Hv.Sql.Ast.HvRowFormatSerde? node, TContext ctx) {
   ExitNodeRowFormatOption(node, ctx);
}

/// <summary>
/// The AllocateCursor hooks map each phase onto the general statement hooks. Overriding, for
/// example, EnterNodeStat also changes what happens on entering an allocate-cursor node, unless
/// EnterNodeAllocateCursor is itself overridden and does not call base.
/// </summary>
[DelegateRequest(1, 34, VisitorRequest.Visit)]
protected virtual void VisitAllocateCursor(Miberia.Hv.Sql.Ast.HvAllocateCursor? node, TContext ctx) {
   // The cast to SqlStat? makes the compiler bind to the statement overload of VisitStat. Casting
   // a null reference succeeds, so a null node still reaches the statement hook as null.
   VisitStat((SqlStat?)node, ctx);
}

[DelegateRequest(1, 34, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenAllocateCursor(Miberia.Hv.Sql.Ast.HvAllocateCursor? node, TContext ctx) {
   // Same pattern as the Visit hook above: the cast selects the statement-level BeforeChildren
   // handler.
   BeforeChildrenStat((SqlStat?)node, ctx);
}

[DelegateRequest(1, 34, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenAllocateCursor(Miberia.Hv.Sql.Ast.HvAllocateCursor? node, TContext ctx) {
   AfterChildrenStat((SqlStat?)node, ctx);
}

[DelegateRequest(1, 34, VisitorRequest.EnterNode)]
protected virtual void EnterNodeAllocateCursor(Miberia.Hv.Sql.Ast.HvAllocateCursor? node, TContext ctx) {
   EnterNodeStat((SqlStat?)node, ctx);
}

[DelegateRequest(1, 34, VisitorRequest.ExitNode)]
protected virtual void ExitNodeAllocateCursor(Miberia.Hv.Sql.Ast.HvAllocateCursor? node, TContext ctx) {
   ExitNodeStat((SqlStat?)node, ctx);
}

/// <summary>
/// The Procedure variant and the Result variant below both funnel into the same ProcedureOrResult
/// hooks. Behaviour common to both belongs in those shared hooks. Variant-specific work goes in
/// these overrides, which should call base to keep the shared part running.
/// </summary>
[DelegateRequest(1, 35, VisitorRequest.Visit)]
protected virtual void VisitAllocateCursorProcedure(HvAllocateCursorProcedure? node, TContext ctx) {
   // No cast is used here; the shared hook is resolved from the node's static type as written.
   VisitAllocateCursorProcedureOrResult(node, ctx);
}

[DelegateRequest(1, 35, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenAllocateCursorProcedure(HvAllocateCursorProcedure? node, TContext ctx) {
   BeforeChildrenAllocateCursorProcedureOrResult(node, ctx);
}

[DelegateRequest(1, 35, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenAllocateCursorProcedure(HvAllocateCursorProcedure? node, TContext ctx) {
   AfterChildrenAllocateCursorProcedureOrResult(node, ctx);
}

[DelegateRequest(1, 35, VisitorRequest.EnterNode)]
protected virtual void EnterNodeAllocateCursorProcedure(HvAllocateCursorProcedure? node, TContext ctx) {
   EnterNodeAllocateCursorProcedureOrResult(node, ctx);
}

[DelegateRequest(1, 35, VisitorRequest.ExitNode)]
protected virtual void ExitNodeAllocateCursorProcedure(HvAllocateCursorProcedure? node, TContext ctx) {
   ExitNodeAllocateCursorProcedureOrResult(node, ctx);
}

/// <summary>
/// Mirrors the Procedure group: every phase of an allocate-cursor result node lands in the same
/// ProcedureOrResult hook as the procedure variant. A change to the shared hook therefore affects
/// both node kinds at once.
/// </summary>
[DelegateRequest(1, 36, VisitorRequest.Visit)]
protected virtual void VisitAllocateCursorResult(HvAllocateCursorResult? node, TContext ctx) {
   VisitAllocateCursorProcedureOrResult(node, ctx);
}

[DelegateRequest(1, 36, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenAllocateCursorResult(HvAllocateCursorResult? node, TContext ctx) {
   BeforeChildrenAllocateCursorProcedureOrResult(node, ctx);
}

[DelegateRequest(1, 36, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenAllocateCursorResult(HvAllocateCursorResult? node, TContext ctx) {
   AfterChildrenAllocateCursorProcedureOrResult(node, ctx);
}

[DelegateRequest(1, 36, VisitorRequest.EnterNode)]
protected virtual void EnterNodeAllocateCursorResult(HvAllocateCursorResult? node, TContext ctx) {
   EnterNodeAllocateCursorProcedureOrResult(node, ctx);
}

[DelegateRequest(1, 36, VisitorRequest.ExitNode)]
protected virtual void ExitNodeAllocateCursorResult(HvAllocateCursorResult? node, TContext ctx) {
   ExitNodeAllocateCursorProcedureOrResult(node, ctx);
}

/// <summary>
/// Hv cursor declarations reuse the generic SQL cursor-declaration hooks of the same name for every
/// phase.
/// </summary>
[DelegateRequest(1, 37, VisitorRequest.Visit)]
protected virtual void VisitCursorDeclare(Miberia.Hv.Sql.Ast.HvCursorDeclare? node, TContext ctx) {
   // The cast to SqlCursorDeclare? is what keeps this call from choosing this very method. Without
   // it, the HvCursorDeclare overload would be the best match, and the method would call itself
   // until the stack overflows. The same holds for each same-named forward in this group.
   VisitCursorDeclare((SqlCursorDeclare?)node, ctx);
}

[DelegateRequest(1, 37, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenCursorDeclare(Miberia.Hv.Sql.Ast.HvCursorDeclare? node, TContext ctx) {
   BeforeChildrenCursorDeclare((SqlCursorDeclare?)node, ctx);
}

[DelegateRequest(1, 37, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenCursorDeclare(Miberia.Hv.Sql.Ast.HvCursorDeclare? node, TContext ctx) {
   AfterChildrenCursorDeclare((SqlCursorDeclare?)node, ctx);
}

[DelegateRequest(1, 37, VisitorRequest.EnterNode)]
protected virtual void EnterNodeCursorDeclare(Miberia.Hv.Sql.Ast.HvCursorDeclare? node, TContext ctx) {
   EnterNodeCursorDeclare((SqlCursorDeclare?)node, ctx);
}

[DelegateRequest(1, 37, VisitorRequest.ExitNode)]
protected virtual void ExitNodeCursorDeclare(Miberia.Hv.Sql.Ast.HvCursorDeclare? node, TContext ctx) {
   ExitNodeCursorDeclare((SqlCursorDeclare?)node, ctx);
}

/// <summary>
/// Both Hv expressions and Hv queries (group further down) forward to the QueryOrExpression hooks.
/// Logic that must see both kinds goes there, and logic for only one kind goes in its own override.
/// </summary>
[DelegateRequest(1, 38, VisitorRequest.Visit)]
protected virtual void VisitExpression(Miberia.Hv.Sql.Ast.HvExpression? node, TContext ctx) {
   // The call compiles without a cast, so the node is passed as declared to the shared
   // QueryOrExpression hook.
   VisitQueryOrExpression(node, ctx);
}

[DelegateRequest(1, 38, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenExpression(Miberia.Hv.Sql.Ast.HvExpression? node, TContext ctx) {
   BeforeChildrenQueryOrExpression(node, ctx);
}

[DelegateRequest(1, 38, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenExpression(Miberia.Hv.Sql.Ast.HvExpression? node, TContext ctx) {
   AfterChildrenQueryOrExpression(node, ctx);
}

[DelegateRequest(1, 38, VisitorRequest.EnterNode)]
protected virtual void EnterNodeExpression(Miberia.Hv.Sql.Ast.HvExpression? node, TContext ctx) {
   EnterNodeQueryOrExpression(node, ctx);
}

[DelegateRequest(1, 38, VisitorRequest.ExitNode)]
protected virtual void ExitNodeExpression(Miberia.Hv.Sql.Ast.HvExpression? node, TContext ctx) {
   ExitNodeQueryOrExpression(node, ctx);
}

/// <summary>
/// Hv OPEN statements reuse the generic SQL open-statement hooks, which have the same names as
/// these methods.
/// </summary>
[DelegateRequest(1, 39, VisitorRequest.Visit)]
protected virtual void VisitOpenStatement(Miberia.Hv.Sql.Ast.HvOpenStatement? node, TContext ctx) {
   // As with the cursor declaration, the cast to SqlOpenStatement? picks the base overload.
   // Removing it would make the call resolve back to this method and recurse without end.
   VisitOpenStatement((SqlOpenStatement?)node, ctx);
}

[DelegateRequest(1, 39, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenOpenStatement(Miberia.Hv.Sql.Ast.HvOpenStatement? node, TContext ctx) {
   BeforeChildrenOpenStatement((SqlOpenStatement?)node, ctx);
}

[DelegateRequest(1, 39, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenOpenStatement(Miberia.Hv.Sql.Ast.HvOpenStatement? node, TContext ctx) {
   AfterChildrenOpenStatement((SqlOpenStatement?)node, ctx);
}

[DelegateRequest(1, 39, VisitorRequest.EnterNode)]
protected virtual void EnterNodeOpenStatement(Miberia.Hv.Sql.Ast.HvOpenStatement? node, TContext ctx) {
   EnterNodeOpenStatement((SqlOpenStatement?)node, ctx);
}

[DelegateRequest(1, 39, VisitorRequest.ExitNode)]
protected virtual void ExitNodeOpenStatement(Miberia.Hv.Sql.Ast.HvOpenStatement? node, TContext ctx) {
   ExitNodeOpenStatement((SqlOpenStatement?)node, ctx);
}

/// <summary>
/// Mirrors the Expression group: a query node goes through the same QueryOrExpression hooks for
/// each phase, so both kinds behave alike unless one is overridden.
/// </summary>
[DelegateRequest(1, 40, VisitorRequest.Visit)]
protected virtual void VisitQuery(Miberia.Hv.Sql.Ast.HvQuery? node, TContext ctx) {
   VisitQueryOrExpression(node, ctx);
}

[DelegateRequest(1, 40, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenQuery(Miberia.Hv.Sql.Ast.HvQuery? node, TContext ctx) {
   BeforeChildrenQueryOrExpression(node, ctx);
}

[DelegateRequest(1, 40, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenQuery(Miberia.Hv.Sql.Ast.HvQuery? node, TContext ctx) {
   AfterChildrenQueryOrExpression(node, ctx);
}

[DelegateRequest(1, 40, VisitorRequest.EnterNode)]
protected virtual void EnterNodeQuery(Miberia.Hv.Sql.Ast.HvQuery? node, TContext ctx) {
   EnterNodeQueryOrExpression(node, ctx);
}

[DelegateRequest(1, 40, VisitorRequest.ExitNode)]
protected virtual void ExitNodeQuery(Miberia.Hv.Sql.Ast.HvQuery? node, TContext ctx) {
   ExitNodeQueryOrExpression(node, ctx);
}

/// <summary>
/// Database and table describe nodes both forward every phase to the shared Describe hooks.
/// Describe-wide behaviour therefore lives in one place, and the two specific overrides only need
/// to add what differs.
/// </summary>
[DelegateRequest(1, 41, VisitorRequest.Visit)]
protected virtual void VisitDescribeDatabase(HvDescribeDatabase? node, TContext ctx) {
   VisitDescribe(node, ctx);
}

[DelegateRequest(1, 41, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenDescribeDatabase(HvDescribeDatabase? node, TContext ctx) {
   BeforeChildrenDescribe(node, ctx);
}

[DelegateRequest(1, 41, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenDescribeDatabase(HvDescribeDatabase? node, TContext ctx) {
   AfterChildrenDescribe(node, ctx);
}

[DelegateRequest(1, 41, VisitorRequest.EnterNode)]
protected virtual void EnterNodeDescribeDatabase(HvDescribeDatabase? node, TContext ctx) {
   EnterNodeDescribe(node, ctx);
}

[DelegateRequest(1, 41, VisitorRequest.ExitNode)]
protected virtual void ExitNodeDescribeDatabase(HvDescribeDatabase? node, TContext ctx) {
   ExitNodeDescribe(node, ctx);
}

/// <summary>
/// Same routing as the database variant: each DescribeTable phase lands in the Describe hook of
/// that phase.
/// </summary>
[DelegateRequest(1, 42, VisitorRequest.Visit)]
protected virtual void VisitDescribeTable(HvDescribeTable? node, TContext ctx) {
   VisitDescribe(node, ctx);
}

[DelegateRequest(1, 42, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenDescribeTable(HvDescribeTable? node, TContext ctx) {
   BeforeChildrenDescribe(node, ctx);
}

[DelegateRequest(1, 42, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenDescribeTable(HvDescribeTable? node, TContext ctx) {
   AfterChildrenDescribe(node, ctx);
}

[DelegateRequest(1, 42, VisitorRequest.EnterNode)]
protected virtual void EnterNodeDescribeTable(HvDescribeTable? node, TContext ctx) {
   EnterNodeDescribe(node, ctx);
}

[DelegateRequest(1, 42, VisitorRequest.ExitNode)]
protected virtual void ExitNodeDescribeTable(HvDescribeTable? node, TContext ctx) {
   ExitNodeDescribe(node, ctx);
}

/// <summary>
/// The Bitwise, Div, DoubleEql, Equal and Regexp groups here all forward to the BinaryOperation
/// hooks. Overriding a single BinaryOperation hook changes that phase for all five node kinds.
/// Overriding one of these specific hooks without calling base removes only that node kind from the
/// shared handling.
/// </summary>
[DelegateRequest(1, 43, VisitorRequest.Visit)]
protected virtual void VisitBitwiseExpr(HvBitwiseExpr? node, TContext ctx) {
   VisitBinaryOperation(node, ctx);
}

[DelegateRequest(1, 43, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenBitwiseExpr(HvBitwiseExpr? node, TContext ctx) {
   BeforeChildrenBinaryOperation(node, ctx);
}

[DelegateRequest(1, 43, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenBitwiseExpr(HvBitwiseExpr? node, TContext ctx) {
   AfterChildrenBinaryOperation(node, ctx);
}

[DelegateRequest(1, 43, VisitorRequest.EnterNode)]
protected virtual void EnterNodeBitwiseExpr(HvBitwiseExpr? node, TContext ctx) {
   EnterNodeBinaryOperation(node, ctx);
}

[DelegateRequest(1, 43, VisitorRequest.ExitNode)]
protected virtual void ExitNodeBitwiseExpr(HvBitwiseExpr? node, TContext ctx) {
   ExitNodeBinaryOperation(node, ctx);
}

/// <summary>
/// Cursor-name attributes are forwarded straight to the generic expression hooks for each phase.
/// </summary>
[DelegateRequest(1, 44, VisitorRequest.Visit)]
protected virtual void VisitCursorNameAttribute(HvCursorNameAttribute? node, TContext ctx) {
   // The cast to SqlExpr? binds the call to the expression overload of VisitExpr. A null node is
   // forwarded as null.
   VisitExpr((SqlExpr?)node, ctx);
}

[DelegateRequest(1, 44, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenCursorNameAttribute(HvCursorNameAttribute? node, TContext ctx) {
   BeforeChildrenExpr((SqlExpr?)node, ctx);
}

[DelegateRequest(1, 44, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenCursorNameAttribute(HvCursorNameAttribute? node, TContext ctx) {
   AfterChildrenExpr((SqlExpr?)node, ctx);
}

[DelegateRequest(1, 44, VisitorRequest.EnterNode)]
protected virtual void EnterNodeCursorNameAttribute(HvCursorNameAttribute? node, TContext ctx) {
   EnterNodeExpr((SqlExpr?)node, ctx);
}

[DelegateRequest(1, 44, VisitorRequest.ExitNode)]
protected virtual void ExitNodeCursorNameAttribute(HvCursorNameAttribute? node, TContext ctx) {
   ExitNodeExpr((SqlExpr?)node, ctx);
}

/// <summary>
/// Division nodes take the BinaryOperation path with no extra handling of their own.
/// </summary>
[DelegateRequest(1, 45, VisitorRequest.Visit)]
protected virtual void VisitDivExpr(HvDivExpr? node, TContext ctx) {
   VisitBinaryOperation(node, ctx);
}

[DelegateRequest(1, 45, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenDivExpr(HvDivExpr? node, TContext ctx) {
   BeforeChildrenBinaryOperation(node, ctx);
}

[DelegateRequest(1, 45, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenDivExpr(HvDivExpr? node, TContext ctx) {
   AfterChildrenBinaryOperation(node, ctx);
}

[DelegateRequest(1, 45, VisitorRequest.EnterNode)]
protected virtual void EnterNodeDivExpr(HvDivExpr? node, TContext ctx) {
   EnterNodeBinaryOperation(node, ctx);
}

[DelegateRequest(1, 45, VisitorRequest.ExitNode)]
protected virtual void ExitNodeDivExpr(HvDivExpr? node, TContext ctx) {
   ExitNodeBinaryOperation(node, ctx);
}

/// <summary>
/// Double-equals nodes share the BinaryOperation hooks with the other binary forms here. A subclass
/// that needs to tell them apart must override these specific hooks.
/// </summary>
[DelegateRequest(1, 46, VisitorRequest.Visit)]
protected virtual void VisitDoubleEqlExpr(HvDoubleEqlExpr? node, TContext ctx) {
   VisitBinaryOperation(node, ctx);
}

[DelegateRequest(1, 46, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenDoubleEqlExpr(HvDoubleEqlExpr? node, TContext ctx) {
   BeforeChildrenBinaryOperation(node, ctx);
}

[DelegateRequest(1, 46, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenDoubleEqlExpr(HvDoubleEqlExpr? node, TContext ctx) {
   AfterChildrenBinaryOperation(node, ctx);
}

[DelegateRequest(1, 46, VisitorRequest.EnterNode)]
protected virtual void EnterNodeDoubleEqlExpr(HvDoubleEqlExpr? node, TContext ctx) {
   EnterNodeBinaryOperation(node, ctx);
}

[DelegateRequest(1, 46, VisitorRequest.ExitNode)]
protected virtual void ExitNodeDoubleEqlExpr(HvDoubleEqlExpr? node, TContext ctx) {
   ExitNodeBinaryOperation(node, ctx);
}

/// <summary>
/// Equal nodes also share the BinaryOperation hooks. Any distinction between this node and the
/// double-equals node has to be made in overrides of these methods.
/// </summary>
[DelegateRequest(1, 47, VisitorRequest.Visit)]
protected virtual void VisitEqualExpr(HvEqualExpr? node, TContext ctx) {
   VisitBinaryOperation(node, ctx);
}

[DelegateRequest(1, 47, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenEqualExpr(HvEqualExpr? node, TContext ctx) {
   BeforeChildrenBinaryOperation(node, ctx);
}

[DelegateRequest(1, 47, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenEqualExpr(HvEqualExpr? node, TContext ctx) {
   AfterChildrenBinaryOperation(node, ctx);
}

[DelegateRequest(1, 47, VisitorRequest.EnterNode)]
protected virtual void EnterNodeEqualExpr(HvEqualExpr? node, TContext ctx) {
   EnterNodeBinaryOperation(node, ctx);
}

[DelegateRequest(1, 47, VisitorRequest.ExitNode)]
protected virtual void ExitNodeEqualExpr(HvEqualExpr? node, TContext ctx) {
   ExitNodeBinaryOperation(node, ctx);
}

/// <summary>
/// Regexp nodes are treated as a binary operation in every phase, so they pass through the same
/// BinaryOperation handling as the arithmetic and comparison forms.
/// </summary>
[DelegateRequest(1, 48, VisitorRequest.Visit)]
protected virtual void VisitRegexp(HvRegexp? node, TContext ctx) {
   VisitBinaryOperation(node, ctx);
}

[DelegateRequest(1, 48, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenRegexp(HvRegexp? node, TContext ctx) {
   BeforeChildrenBinaryOperation(node, ctx);
}

[DelegateRequest(1, 48, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenRegexp(HvRegexp? node, TContext ctx) {
   AfterChildrenBinaryOperation(node, ctx);
}

[DelegateRequest(1, 48, VisitorRequest.EnterNode)]
protected virtual void EnterNodeRegexp(HvRegexp? node, TContext ctx) {
   EnterNodeBinaryOperation(node, ctx);
}

[DelegateRequest(1, 48, VisitorRequest.ExitNode)]
protected virtual void ExitNodeRegexp(HvRegexp? node, TContext ctx) {
   ExitNodeBinaryOperation(node, ctx);
}

/// <summary>
/// Type-attribute access nodes reuse the generic type-attribute hooks for every phase.
/// </summary>
[DelegateRequest(1, 49, VisitorRequest.Visit)]
protected virtual void VisitTypeAttributeAccess(HvTypeAttributeAccess? node, TContext ctx) {
   // The cast to SqlTypeAttribute? selects the base VisitTypeAttribute overload, so the call does
   // not resolve back to this method.
   VisitTypeAttribute((SqlTypeAttribute?)node, ctx);
}

[DelegateRequest(1, 49, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenTypeAttributeAccess(HvTypeAttributeAccess? node, TContext ctx) {
   BeforeChildrenTypeAttribute((SqlTypeAttribute?)node, ctx);
}

[DelegateRequest(1, 49, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenTypeAttributeAccess(HvTypeAttributeAccess? node, TContext ctx) {
   AfterChildrenTypeAttribute((SqlTypeAttribute?)node, ctx);
}

[DelegateRequest(1, 49, VisitorRequest.EnterNode)]
protected virtual void EnterNodeTypeAttributeAccess(HvTypeAttributeAccess? node, TContext ctx) {
   EnterNodeTypeAttribute((SqlTypeAttribute?)node, ctx);
}

[DelegateRequest(1, 49, VisitorRequest.ExitNode)]
protected virtual void ExitNodeTypeAttributeAccess(HvTypeAttributeAccess? node, TContext ctx) {
   ExitNodeTypeAttribute((SqlTypeAttribute?)node, ctx);
}

/// <summary>
/// The Visit phase of the not-symbol operator goes to the unary-expression hook without a cast.
/// Overriding VisitUnaryExpr therefore also affects this node unless this method is overridden
/// without calling base.
/// </summary>
[DelegateRequest(1, 50, VisitorRequest.Visit)]
protected virtual void VisitNotSymbolOperator(HvNotSymbolOperator? node, TContext ctx) {
   VisitUnaryExpr(node, ctx);
}

}
