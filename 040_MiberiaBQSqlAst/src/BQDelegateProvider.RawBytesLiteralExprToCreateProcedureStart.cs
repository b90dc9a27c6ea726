/*
 * Supplies default handlers for a run of dialect-specific syntax tree node types, one handler per
 * visitor phase, and every handler does nothing but pass the node and context on to a more general
 * handler. The general targets are the expression, expression-name, compound, binary-operator,
 * LIKE-expression, table-reference and merge-insert-body families, or, for struct bodies,
 * predicates and procedure starts, the same-named handler for the matching Sql node type. Each
 * method carries a DelegateRequestAttribute whose second argument is shared by all handlers of one
 * node type and whose third argument names the phase. Because every method is virtual and only
 * forwards, a subclass can override one phase of one node type without changing how the other node
 * types are handled.
 */
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast;

[DelegateProviderRootAttribute(1, 101)]
public abstract partial class BQDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// A raw bytes literal gets no handling of its own here: after its children, it is treated
    /// exactly like any other expression, and the context object is handed on unchanged, so any
    /// state the general handler keeps in it is shared across these nodes.
    /// </summary>
    [DelegateRequestAttribute(1, 62, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRawBytesLiteralExpr(BQRawBytesLiteralExpr node, TContext ctx) =>
        AfterChildrenExpr(node, ctx);

    /// <summary>
    /// Entering a raw bytes literal forwards to the generic expression entry handler; overriding
    /// this method changes entry handling for this node type only.
    /// </summary>
    [DelegateRequestAttribute(1, 62, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRawBytesLiteralExpr(BQRawBytesLiteralExpr node, TContext ctx) =>
        EnterNodeExpr(node, ctx);

    /// <summary>
    /// The phase value in the attribute and the method name agree for every hook in this class; a
    /// new hook should keep the two in step, as the names alone do not show which value the
    /// attribute carries.
    /// </summary>
    [DelegateRequestAttribute(1, 62, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRawBytesLiteralExpr(BQRawBytesLiteralExpr node, TContext ctx) =>
        ExitNodeExpr(node, ctx);


    /// <summary>
    /// Raw string literals follow the same pattern as raw bytes literals: all their phases fall
    /// through to the generic expression handlers, so the two literal kinds are handled identically
    /// unless one of these methods is overridden.
    /// </summary>
    [DelegateRequestAttribute(1, 63, VisitorRequest.Visit)]
    protected virtual void VisitRawStringLiteralExpr(BQRawStringLiteralExpr node, TContext ctx) =>
        VisitExpr(node, ctx);

    /// <summary>
    /// The second attribute argument changes here, marking the start of the next node type's group
    /// of five hooks.
    /// </summary>
    [DelegateRequestAttribute(1, 63, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRawStringLiteralExpr(BQRawStringLiteralExpr node, TContext ctx) =>
        BeforeChildrenExpr(node, ctx);

    [DelegateRequestAttribute(1, 63, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRawStringLiteralExpr(BQRawStringLiteralExpr node, TContext ctx) =>
        AfterChildrenExpr(node, ctx);

    [DelegateRequestAttribute(1, 63, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRawStringLiteralExpr(BQRawStringLiteralExpr node, TContext ctx) =>
        EnterNodeExpr(node, ctx);

    /// <summary>
    /// Exiting a raw string literal forwards to the generic expression exit handler with the
    /// context unchanged.
    /// </summary>
    [DelegateRequestAttribute(1, 63, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRawStringLiteralExpr(BQRawStringLiteralExpr node, TContext ctx) =>
        ExitNodeExpr(node, ctx);


    /// <summary>
    /// Unlike the neighbouring literal hooks, these nodes go to the expression-name family rather
    /// than the expression family, so they pick up whatever the name handlers do instead of the
    /// plain expression handlers.
    /// </summary>
    [DelegateRequestAttribute(1, 64, VisitorRequest.Visit)]
    protected virtual void VisitExceptReplaceNameExpr(BQExceptReplaceNameExpr node, TContext ctx) =>
        VisitExprName(node, ctx);

    /// <summary>
    /// Before the children of an except/replace name are processed, control passes to the name
    /// handler for the same phase.
    /// </summary>
    [DelegateRequestAttribute(1, 64, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExceptReplaceNameExpr(BQExceptReplaceNameExpr node, TContext ctx) =>
        BeforeChildrenExprName(node, ctx);

    [DelegateRequestAttribute(1, 64, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExceptReplaceNameExpr(BQExceptReplaceNameExpr node, TContext ctx) =>
        AfterChildrenExprName(node, ctx);

    [DelegateRequestAttribute(1, 64, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExceptReplaceNameExpr(BQExceptReplaceNameExpr node, TContext ctx) =>
        EnterNodeExprName(node, ctx);

    /// <summary>
    /// Closes this node type's group; all five of its phases forward to a handler of the same phase
    /// in the expression-name family.
    /// </summary>
    [DelegateRequestAttribute(1, 64, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExceptReplaceNameExpr(BQExceptReplaceNameExpr node, TContext ctx) =>
        ExitNodeExprName(node, ctx);


    /// <summary>
    /// The except/replace operator goes back to the generic expression handlers, even though the
    /// name node in the previous group is routed to the expression-name family.
    /// </summary>
    [DelegateRequestAttribute(1, 65, VisitorRequest.Visit)]
    protected virtual void VisitExceptReplaceOperator(BQExceptReplaceOperator node, TContext ctx) =>
        VisitExpr(node, ctx);

    [DelegateRequestAttribute(1, 65, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExceptReplaceOperator(BQExceptReplaceOperator node, TContext ctx) =>
        BeforeChildrenExpr(node, ctx);

    [DelegateRequestAttribute(1, 65, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExceptReplaceOperator(BQExceptReplaceOperator node, TContext ctx) =>
        AfterChildrenExpr(node, ctx);

    [DelegateRequestAttribute(1, 65, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExceptReplaceOperator(BQExceptReplaceOperator node, TContext ctx) =>
        EnterNodeExpr(node, ctx);

    [DelegateRequestAttribute(1, 65, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExceptReplaceOperator(BQExceptReplaceOperator node, TContext ctx) =>
        ExitNodeExpr(node, ctx);


    /// <summary>
    /// A percent node is handled as a plain expression in every phase; no percent-specific
    /// behaviour exists in this class.
    /// </summary>
    [DelegateRequestAttribute(1, 66, VisitorRequest.Visit)]
    protected virtual void VisitPercent(BQPercent node, TContext ctx) =>
        VisitExpr(node, ctx);

    [DelegateRequestAttribute(1, 66, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPercent(BQPercent node, TContext ctx) =>
        BeforeChildrenExpr(node, ctx);

    [DelegateRequestAttribute(1, 66, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPercent(BQPercent node, TContext ctx) =>
        AfterChildrenExpr(node, ctx);

    [DelegateRequestAttribute(1, 66, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePercent(BQPercent node, TContext ctx) =>
        EnterNodeExpr(node, ctx);

    /// <summary>
    /// Exiting a percent node forwards to the generic expression exit handler.
    /// </summary>
    [DelegateRequestAttribute(1, 66, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePercent(BQPercent node, TContext ctx) =>
        ExitNodeExpr(node, ctx);


    /// <summary>
    /// The cast is needed: given a BQStructBody argument, overload resolution would pick this same
    /// method because its parameter type is more specific, so the call would recurse without end;
    /// casting to SqlStructBody selects the overload that takes the Sql node type instead.
    /// </summary>
    [DelegateRequestAttribute(1, 67, VisitorRequest.Visit)]
    protected virtual void VisitStructBody(BQStructBody node, TContext ctx) =>
        VisitStructBody((SqlStructBody)node, ctx);

    /// <summary>
    /// The same cast pattern applies to all five struct body hooks; dropping the cast from any of
    /// them turns that method into a call to itself.
    /// </summary>
    [DelegateRequestAttribute(1, 67, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStructBody(BQStructBody node, TContext ctx) =>
        BeforeChildrenStructBody((SqlStructBody)node, ctx);

    [DelegateRequestAttribute(1, 67, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStructBody(BQStructBody node, TContext ctx) =>
        AfterChildrenStructBody((SqlStructBody)node, ctx);

    [DelegateRequestAttribute(1, 67, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStructBody(BQStructBody node, TContext ctx) =>
        EnterNodeStructBody((SqlStructBody)node, ctx);

    /// <summary>
    /// Exiting a struct body hands the node, viewed as SqlStructBody, to the struct body exit
    /// handler.
    /// </summary>
    [DelegateRequestAttribute(1, 67, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStructBody(BQStructBody node, TContext ctx) =>
        ExitNodeStructBody((SqlStructBody)node, ctx);


    /// <summary>
    /// The having-max/min clause is treated as a generic compound node in every phase, so it is
    /// handled like any other node routed to the compound handlers.
    /// </summary>
    [DelegateRequestAttribute(1, 68, VisitorRequest.Visit)]
    protected virtual void VisitHavingMaxMin(BQHavingMaxMin node, TContext ctx) =>
        VisitCompound(node, ctx);

    [DelegateRequestAttribute(1, 68, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenHavingMaxMin(BQHavingMaxMin node, TContext ctx) =>
        BeforeChildrenCompound(node, ctx);

    [DelegateRequestAttribute(1, 68, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenHavingMaxMin(BQHavingMaxMin node, TContext ctx) =>
        AfterChildrenCompound(node, ctx);

    [DelegateRequestAttribute(1, 68, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeHavingMaxMin(BQHavingMaxMin node, TContext ctx) =>
        EnterNodeCompound(node, ctx);

    [DelegateRequestAttribute(1, 68, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeHavingMaxMin(BQHavingMaxMin node, TContext ctx) =>
        ExitNodeCompound(node, ctx);


    /// <summary>
    /// The with-offset clause, like the having-max/min clause, goes to the compound handlers with
    /// the context unchanged.
    /// </summary>
    [DelegateRequestAttribute(1, 69, VisitorRequest.Visit)]
    protected virtual void VisitWithOffset(BQWithOffset node, TContext ctx) =>
        VisitCompound(node, ctx);

    [DelegateRequestAttribute(1, 69, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithOffset(BQWithOffset node, TContext ctx) =>
        BeforeChildrenCompound(node, ctx);

    [DelegateRequestAttribute(1, 69, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithOffset(BQWithOffset node, TContext ctx) =>
        AfterChildrenCompound(node, ctx);

    [DelegateRequestAttribute(1, 69, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithOffset(BQWithOffset node, TContext ctx) =>
        EnterNodeCompound(node, ctx);

    [DelegateRequestAttribute(1, 69, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithOffset(BQWithOffset node, TContext ctx) =>
        ExitNodeCompound(node, ctx);


    /// <summary>
    /// A merge-insert row body is routed to the shared merge-insert base body handlers rather than
    /// to the expression or compound families.
    /// </summary>
    [DelegateRequestAttribute(1, 70, VisitorRequest.Visit)]
    protected virtual void VisitMergeInsertRowBody(BQMergeInsertRowBody node, TContext ctx) =>
        VisitMergeInsertBaseBody(node, ctx);

    [DelegateRequestAttribute(1, 70, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMergeInsertRowBody(BQMergeInsertRowBody node, TContext ctx) =>
        BeforeChildrenMergeInsertBaseBody(node, ctx);

    [DelegateRequestAttribute(1, 70, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMergeInsertRowBody(BQMergeInsertRowBody node, TContext ctx) =>
        AfterChildrenMergeInsertBaseBody(node, ctx);

    [DelegateRequestAttribute(1, 70, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMergeInsertRowBody(BQMergeInsertRowBody node, TContext ctx) =>
        EnterNodeMergeInsertBaseBody(node, ctx);

    /// <summary>
    /// Exiting a merge-insert row body forwards to the base body exit handler.
    /// </summary>
    [DelegateRequestAttribute(1, 70, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMergeInsertRowBody(BQMergeInsertRowBody node, TContext ctx) =>
        ExitNodeMergeInsertBaseBody(node, ctx);


    /// <summary>
    /// Logical XOR goes to the binary-operator base handlers, so by default it is handled like any
    /// other node routed there.
    /// </summary>
    [DelegateRequestAttribute(1, 71, VisitorRequest.Visit)]
    protected virtual void VisitLogicalXor(BQLogicalXor node, TContext ctx) =>
        VisitBinaryOperatorBase(node, ctx);

    [DelegateRequestAttribute(1, 71, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLogicalXor(BQLogicalXor node, TContext ctx) =>
        BeforeChildrenBinaryOperatorBase(node, ctx);

    [DelegateRequestAttribute(1, 71, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLogicalXor(BQLogicalXor node, TContext ctx) =>
        AfterChildrenBinaryOperatorBase(node, ctx);

    [DelegateRequestAttribute(1, 71, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLogicalXor(BQLogicalXor node, TContext ctx) =>
        EnterNodeBinaryOperatorBase(node, ctx);

    /// <summary>
    /// Exiting a logical XOR forwards to the binary-operator base exit handler.
    /// </summary>
    [DelegateRequestAttribute(1, 71, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLogicalXor(BQLogicalXor node, TContext ctx) =>
        ExitNodeBinaryOperatorBase(node, ctx);


    /// <summary>
    /// The pivoting FOR part is treated as a generic compound node; overriding one of these five
    /// methods is the way to give it specific handling.
    /// </summary>
    [DelegateRequestAttribute(1, 72, VisitorRequest.Visit)]
    protected virtual void VisitPivotingFor(BQPivotingFor node, TContext ctx) =>
        VisitCompound(node, ctx);

    [DelegateRequestAttribute(1, 72, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPivotingFor(BQPivotingFor node, TContext ctx) =>
        BeforeChildrenCompound(node, ctx);

    [DelegateRequestAttribute(1, 72, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPivotingFor(BQPivotingFor node, TContext ctx) =>
        AfterChildrenCompound(node, ctx);

    [DelegateRequestAttribute(1, 72, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePivotingFor(BQPivotingFor node, TContext ctx) =>
        EnterNodeCompound(node, ctx);

    [DelegateRequestAttribute(1, 72, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePivotingFor(BQPivotingFor node, TContext ctx) =>
        ExitNodeCompound(node, ctx);


    /// <summary>
    /// The pivoting IN part also goes to the compound handlers, so by default it is handled the
    /// same way as the FOR part.
    /// </summary>
    [DelegateRequestAttribute(1, 73, VisitorRequest.Visit)]
    protected virtual void VisitPivotingIn(BQPivotingIn node, TContext ctx) =>
        VisitCompound(node, ctx);

    [DelegateRequestAttribute(1, 73, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPivotingIn(BQPivotingIn node, TContext ctx) =>
        BeforeChildrenCompound(node, ctx);

    [DelegateRequestAttribute(1, 73, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPivotingIn(BQPivotingIn node, TContext ctx) =>
        AfterChildrenCompound(node, ctx);

    [DelegateRequestAttribute(1, 73, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePivotingIn(BQPivotingIn node, TContext ctx) =>
        EnterNodeCompound(node, ctx);

    [DelegateRequestAttribute(1, 73, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePivotingIn(BQPivotingIn node, TContext ctx) =>
        ExitNodeCompound(node, ctx);


    /// <summary>
    /// The pivot/unpivot clause itself is a compound node as well; the pivot-related node types in
    /// these three groups all reach the same compound handlers.
    /// </summary>
    [DelegateRequestAttribute(1, 74, VisitorRequest.Visit)]
    protected virtual void VisitPivotUnpivotClause(BQPivotUnpivotClause node, TContext ctx) =>
        VisitCompound(node, ctx);

    [DelegateRequestAttribute(1, 74, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPivotUnpivotClause(BQPivotUnpivotClause node, TContext ctx) =>
        BeforeChildrenCompound(node, ctx);

    [DelegateRequestAttribute(1, 74, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPivotUnpivotClause(BQPivotUnpivotClause node, TContext ctx) =>
        AfterChildrenCompound(node, ctx);

    [DelegateRequestAttribute(1, 74, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePivotUnpivotClause(BQPivotUnpivotClause node, TContext ctx) =>
        EnterNodeCompound(node, ctx);

    [DelegateRequestAttribute(1, 74, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePivotUnpivotClause(BQPivotUnpivotClause node, TContext ctx) =>
        ExitNodeCompound(node, ctx);


    /// <summary>
    /// A pivot/unpivot table reference is routed to the table reference handlers rather than to the
    /// compound handlers used for the clause it contains.
    /// </summary>
    [DelegateRequestAttribute(1, 75, VisitorRequest.Visit)]
    protected virtual void VisitPivotUnpivotTableReference(BQPivotUnpivotTableReference node, TContext ctx) =>
        VisitTableReference(node, ctx);

    [DelegateRequestAttribute(1, 75, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPivotUnpivotTableReference(BQPivotUnpivotTableReference node, TContext ctx) =>
        BeforeChildrenTableReference(node, ctx);

    [DelegateRequestAttribute(1, 75, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPivotUnpivotTableReference(BQPivotUnpivotTableReference node, TContext ctx) =>
        AfterChildrenTableReference(node, ctx);

    [DelegateRequestAttribute(1, 75, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePivotUnpivotTableReference(BQPivotUnpivotTableReference node, TContext ctx) =>
        EnterNodeTableReference(node, ctx);

    /// <summary>
    /// Exiting a pivot/unpivot table reference forwards to the table reference exit handler.
    /// </summary>
    [DelegateRequestAttribute(1, 75, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePivotUnpivotTableReference(BQPivotUnpivotTableReference node, TContext ctx) =>
        ExitNodeTableReference(node, ctx);


    /// <summary>
    /// A quantified LIKE is routed to the LIKE-expression handlers, so by default it is handled
    /// like any node those handlers receive.
    /// </summary>
    [DelegateRequestAttribute(1, 76, VisitorRequest.Visit)]
    protected virtual void VisitLikeQuantified(BQLikeQuantified node, TContext ctx) =>
        VisitLikeExpression(node, ctx);

    [DelegateRequestAttribute(1, 76, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLikeQuantified(BQLikeQuantified node, TContext ctx) =>
        BeforeChildrenLikeExpression(node, ctx);

    [DelegateRequestAttribute(1, 76, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLikeQuantified(BQLikeQuantified node, TContext ctx) =>
        AfterChildrenLikeExpression(node, ctx);

    [DelegateRequestAttribute(1, 76, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLikeQuantified(BQLikeQuantified node, TContext ctx) =>
        EnterNodeLikeExpression(node, ctx);

    /// <summary>
    /// Exiting a quantified LIKE forwards to the LIKE-expression exit handler.
    /// </summary>
    [DelegateRequestAttribute(1, 76, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLikeQuantified(BQLikeQuantified node, TContext ctx) =>
        ExitNodeLikeExpression(node, ctx);


    /// <summary>
    /// As with struct bodies, the cast to SqlPredicate makes overload resolution pick the predicate
    /// handler for the Sql type instead of this method.
    /// </summary>
    [DelegateRequestAttribute(1, 77, VisitorRequest.Visit)]
    protected virtual void VisitPredicate(BQPredicate node, TContext ctx) =>
        VisitPredicate((SqlPredicate)node, ctx);

    [DelegateRequestAttribute(1, 77, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPredicate(BQPredicate node, TContext ctx) =>
        BeforeChildrenPredicate((SqlPredicate)node, ctx);

    [DelegateRequestAttribute(1, 77, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPredicate(BQPredicate node, TContext ctx) =>
        AfterChildrenPredicate((SqlPredicate)node, ctx);

    [DelegateRequestAttribute(1, 77, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePredicate(BQPredicate node, TContext ctx) =>
        EnterNodePredicate((SqlPredicate)node, ctx);

    /// <summary>
    /// Exiting a predicate hands the node, viewed as SqlPredicate, to the predicate exit handler;
    /// without the cast this would call itself.
    /// </summary>
    [DelegateRequestAttribute(1, 77, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePredicate(BQPredicate node, TContext ctx) =>
        ExitNodePredicate((SqlPredicate)node, ctx);


    /// <summary>
    /// The procedure-start hooks use the same cast to reach the SqlCreateProcedureStart overload
    /// instead of calling themselves.
    /// </summary>
    [DelegateRequestAttribute(1, 78, VisitorRequest.Visit)]
    protected virtual void VisitCreateProcedureStart(BQCreateProcedureStart node, TContext ctx) =>
        VisitCreateProcedureStart((SqlCreateProcedureStart)node, ctx);

    /// <summary>
    /// Before the children of a procedure start are processed, control passes to the Sql
    /// procedure-start handler for the same phase, with the context unchanged.
    /// </summary>
    [DelegateRequestAttribute(1, 78, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateProcedureStart(BQCreateProcedureStart node, TContext ctx) =>
        BeforeChildrenCreateProcedureStart((SqlCreateProcedureStart)node, ctx);
}
