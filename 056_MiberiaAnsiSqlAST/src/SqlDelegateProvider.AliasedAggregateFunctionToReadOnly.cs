/*
 * Routes each SQL syntax-tree node type in this part of the provider to the handler of a broader
 * category, with one hook per traversal phase: Visit, EnterNode, BeforeChildren, AfterChildren and
 * ExitNode. Every hook is a protected virtual method tagged with DelegateRequest, whose second
 * value is shared by the hooks of one node type and whose third names the phase it serves. Each
 * body only passes the same node and context on to a category handler such as Compound, Expr,
 * Atom, TableReference, UniqueSpecification, PivotUnpivotClause or RbOrRbT. Because those calls
 * are virtual, a subclass can override one category handler to change every type routed to it, or
 * override a single type's hook to set that type apart. The TContext value passes through
 * unchanged, so any state a traversal keeps lives in the context or in the subclass, not in these
 * methods.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;


namespace Miberia.AnsiSql.AST;

public abstract partial class SqlDelegateProvider<TContext>
{
    /// <summary>
    /// The aliased aggregate function node uses the generic compound handlers in every phase shown
    /// here, so overriding BeforeChildrenCompound also changes this type unless this hook is
    /// overridden as well.
    /// </summary>
    [DelegateRequest(0, 682, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAliasedAggregateFunction(SqlAliasedAggregateFunction node, TContext ctx)
    {
        // No null check is made; node and ctx are passed on exactly as received, so null handling
        // is whatever the compound handler does.
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// An override of this hook replaces the forwarding call below, so it must call base, or
    /// AfterChildrenCompound directly, to keep the compound behavior for this node.
    /// </summary>
    [DelegateRequest(0, 682, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAliasedAggregateFunction(SqlAliasedAggregateFunction node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 682, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAliasedAggregateFunction(SqlAliasedAggregateFunction node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 682, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAliasedAggregateFunction(SqlAliasedAggregateFunction node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// All five SqlPivotForClause hooks carry the same DelegateRequest value and forward to the
    /// compound handlers, so the clause gets no behavior of its own until a subclass overrides one
    /// of them.
    /// </summary>
    [DelegateRequest(0, 683, VisitorRequest.Visit)]
    protected virtual void VisitPivotForClause(SqlPivotForClause node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 683, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPivotForClause(SqlPivotForClause node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 683, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPivotForClause(SqlPivotForClause node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 683, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePivotForClause(SqlPivotForClause node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 683, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePivotForClause(SqlPivotForClause node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// SqlPivotInClause follows the same compound routing as the FOR clause above; the two differ
    /// only in their DelegateRequest value, which keeps their hooks registered separately.
    /// </summary>
    [DelegateRequest(0, 684, VisitorRequest.Visit)]
    protected virtual void VisitPivotInClause(SqlPivotInClause node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 684, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPivotInClause(SqlPivotInClause node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 684, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPivotInClause(SqlPivotInClause node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 684, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePivotInClause(SqlPivotInClause node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 684, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePivotInClause(SqlPivotInClause node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Each single pivot IN item is routed as a compound node; if a subclass needs per-item
    /// handling, overriding this type's hooks leaves the enclosing IN clause and item sequence
    /// untouched.
    /// </summary>
    [DelegateRequest(0, 685, VisitorRequest.Visit)]
    protected virtual void VisitPivotInItem(SqlPivotInItem node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 685, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPivotInItem(SqlPivotInItem node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 685, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPivotInItem(SqlPivotInItem node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 685, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePivotInItem(SqlPivotInItem node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 685, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePivotInItem(SqlPivotInItem node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// The item sequence has its own DelegateRequest value, so a subclass can act on the whole
    /// sequence in these hooks and on each item in the SqlPivotInItem hooks independently.
    /// </summary>
    [DelegateRequest(0, 686, VisitorRequest.Visit)]
    protected virtual void VisitPivotInItemSequence(SqlPivotInItemSequence node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 686, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPivotInItemSequence(SqlPivotInItemSequence node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 686, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPivotInItemSequence(SqlPivotInItemSequence node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 686, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePivotInItemSequence(SqlPivotInItemSequence node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 686, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePivotInItemSequence(SqlPivotInItemSequence node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// The pivot name column list, like the other list-style nodes here, falls back to the compound
    /// handlers in all five phases.
    /// </summary>
    [DelegateRequest(0, 687, VisitorRequest.Visit)]
    protected virtual void VisitPivotNameColumnList(SqlPivotNameColumnList node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 687, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPivotNameColumnList(SqlPivotNameColumnList node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 687, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPivotNameColumnList(SqlPivotNameColumnList node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 687, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePivotNameColumnList(SqlPivotNameColumnList node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 687, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePivotNameColumnList(SqlPivotNameColumnList node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Pivot operations go to the PivotUnpivotClause handlers instead of Compound, sharing them
    /// with SqlUnpivotOperation below.
    /// </summary>
    [DelegateRequest(0, 688, VisitorRequest.Visit)]
    protected virtual void VisitPivotOperation(SqlPivotOperation node, TContext ctx)
    {
        // For example, a SqlPivotOperation visited here calls VisitPivotUnpivotClause; if a
        // subclass overrides only that handler, both pivot and unpivot operations pick up the
        // change, while overriding VisitPivotOperation affects pivots alone.
        VisitPivotUnpivotClause(node, ctx);
    }

    [DelegateRequest(0, 688, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPivotOperation(SqlPivotOperation node, TContext ctx)
    {
        BeforeChildrenPivotUnpivotClause(node, ctx);
    }

    [DelegateRequest(0, 688, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPivotOperation(SqlPivotOperation node, TContext ctx)
    {
        AfterChildrenPivotUnpivotClause(node, ctx);
    }

    /// <summary>
    /// Enter and exit hooks forward to the matching clause-level phase, so the phase is never
    /// swapped on the way: EnterNode goes to EnterNode, ExitNode to ExitNode.
    /// </summary>
    [DelegateRequest(0, 688, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePivotOperation(SqlPivotOperation node, TContext ctx)
    {
        EnterNodePivotUnpivotClause(node, ctx);
    }

    [DelegateRequest(0, 688, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePivotOperation(SqlPivotOperation node, TContext ctx)
    {
        ExitNodePivotUnpivotClause(node, ctx);
    }

    /// <summary>
    /// A single pivot column is routed as a compound node, not as an expression, so the Expr
    /// handlers are not reached through these hooks.
    /// </summary>
    [DelegateRequest(0, 689, VisitorRequest.Visit)]
    protected virtual void VisitPivotSingleColumn(SqlPivotSingleColumn node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 689, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPivotSingleColumn(SqlPivotSingleColumn node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 689, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPivotSingleColumn(SqlPivotSingleColumn node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 689, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePivotSingleColumn(SqlPivotSingleColumn node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 689, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePivotSingleColumn(SqlPivotSingleColumn node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// The pivot/unpivot table reference is handled as a table reference, joining whatever the
    /// TableReference handlers do for other table sources.
    /// </summary>
    [DelegateRequest(0, 690, VisitorRequest.Visit)]
    protected virtual void VisitPivotUnpivotTableReference(SqlPivotUnpivotTableReference node, TContext ctx)
    {
        VisitTableReference(node, ctx);
    }

    /// <summary>
    /// The signature is split over two lines, but the parameters match the other phase hooks for
    /// this type.
    /// </summary>
    [DelegateRequest(0, 690, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPivotUnpivotTableReference(SqlPivotUnpivotTableReference node,
        TContext ctx)
    {
        BeforeChildrenTableReference(node, ctx);
    }

    [DelegateRequest(0, 690, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPivotUnpivotTableReference(SqlPivotUnpivotTableReference node, TContext ctx)
    {
        AfterChildrenTableReference(node, ctx);
    }

    [DelegateRequest(0, 690, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePivotUnpivotTableReference(SqlPivotUnpivotTableReference node, TContext ctx)
    {
        EnterNodeTableReference(node, ctx);
    }

    [DelegateRequest(0, 690, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePivotUnpivotTableReference(SqlPivotUnpivotTableReference node, TContext ctx)
    {
        ExitNodeTableReference(node, ctx);
    }

    /// <summary>
    /// Unpivot operations share the PivotUnpivotClause handlers with pivot operations; overriding
    /// these hooks is the way to treat an unpivot differently from a pivot.
    /// </summary>
    [DelegateRequest(0, 691, VisitorRequest.Visit)]
    protected virtual void VisitUnpivotOperation(SqlUnpivotOperation node, TContext ctx)
    {
        VisitPivotUnpivotClause(node, ctx);
    }

    [DelegateRequest(0, 691, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUnpivotOperation(SqlUnpivotOperation node, TContext ctx)
    {
        BeforeChildrenPivotUnpivotClause(node, ctx);
    }

    [DelegateRequest(0, 691, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUnpivotOperation(SqlUnpivotOperation node, TContext ctx)
    {
        AfterChildrenPivotUnpivotClause(node, ctx);
    }

    [DelegateRequest(0, 691, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUnpivotOperation(SqlUnpivotOperation node, TContext ctx)
    {
        EnterNodePivotUnpivotClause(node, ctx);
    }

    [DelegateRequest(0, 691, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUnpivotOperation(SqlUnpivotOperation node, TContext ctx)
    {
        ExitNodePivotUnpivotClause(node, ctx);
    }

    /// <summary>
    /// The aggregate function list is routed as a compound node in every phase.
    /// </summary>
    [DelegateRequest(0, 692, VisitorRequest.Visit)]
    protected virtual void VisitWithAggregateFunctionList(SqlWithAggregateFunctionList node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 692, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithAggregateFunctionList(SqlWithAggregateFunctionList node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 692, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithAggregateFunctionList(SqlWithAggregateFunctionList node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 692, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithAggregateFunctionList(SqlWithAggregateFunctionList node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 692, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithAggregateFunctionList(SqlWithAggregateFunctionList node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// The preserve-commit action node is routed as a compound node, so it carries no behavior of
    /// its own unless these hooks are overridden.
    /// </summary>
    [DelegateRequest(0, 693, VisitorRequest.Visit)]
    protected virtual void VisitPreserveCommitAction(SqlPreserveCommitAction node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 693, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPreserveCommitAction(SqlPreserveCommitAction node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 693, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPreserveCommitAction(SqlPreserveCommitAction node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 693, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePreserveCommitAction(SqlPreserveCommitAction node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 693, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePreserveCommitAction(SqlPreserveCommitAction node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// A primary key is routed to the UniqueSpecification handlers, so anything a subclass does for
    /// unique specifications also applies to primary keys unless these hooks are overridden.
    /// </summary>
    [DelegateRequest(0, 694, VisitorRequest.Visit)]
    protected virtual void VisitPrimaryKey(SqlPrimaryKey node, TContext ctx)
    {
        // Overriding VisitUniqueSpecification alone is enough to cover both kinds; overriding
        // VisitPrimaryKey without calling base removes primary keys from that shared handling.
        VisitUniqueSpecification(node, ctx);
    }

    [DelegateRequest(0, 694, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPrimaryKey(SqlPrimaryKey node, TContext ctx)
    {
        BeforeChildrenUniqueSpecification(node, ctx);
    }

    [DelegateRequest(0, 694, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPrimaryKey(SqlPrimaryKey node, TContext ctx)
    {
        AfterChildrenUniqueSpecification(node, ctx);
    }

    [DelegateRequest(0, 694, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePrimaryKey(SqlPrimaryKey node, TContext ctx)
    {
        EnterNodeUniqueSpecification(node, ctx);
    }

    [DelegateRequest(0, 694, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePrimaryKey(SqlPrimaryKey node, TContext ctx)
    {
        ExitNodeUniqueSpecification(node, ctx);
    }

    /// <summary>
    /// Punctuators go to the Atom handlers rather than Compound, so they share the handling of
    /// other atom-category nodes.
    /// </summary>
    [DelegateRequest(0, 982, VisitorRequest.Visit)]
    protected virtual void VisitPunctuator(SqlPunctuator node, TContext ctx)
    {
        VisitAtom(node, ctx);
    }

    /// <summary>
    /// The BeforeChildren and AfterChildren hooks are still forwarded for punctuators, so an Atom
    /// handler override sees every phase the dispatcher delivers for this type.
    /// </summary>
    [DelegateRequest(0, 982, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPunctuator(SqlPunctuator node, TContext ctx)
    {
        BeforeChildrenAtom(node, ctx);
    }

    [DelegateRequest(0, 982, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPunctuator(SqlPunctuator node, TContext ctx)
    {
        AfterChildrenAtom(node, ctx);
    }

    [DelegateRequest(0, 982, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePunctuator(SqlPunctuator node, TContext ctx)
    {
        EnterNodeAtom(node, ctx);
    }

    [DelegateRequest(0, 982, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePunctuator(SqlPunctuator node, TContext ctx)
    {
        ExitNodeAtom(node, ctx);
    }

    /// <summary>
    /// A qualified asterisk is routed to the Expr handlers, so expression-level processing in a
    /// subclass also receives it.
    /// </summary>
    [DelegateRequest(0, 695, VisitorRequest.Visit)]
    protected virtual void VisitQualifiedAsterisk(SqlQualifiedAsterisk node, TContext ctx)
    {
        VisitExpr(node, ctx);
    }

    [DelegateRequest(0, 695, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQualifiedAsterisk(SqlQualifiedAsterisk node, TContext ctx)
    {
        BeforeChildrenExpr(node, ctx);
    }

    [DelegateRequest(0, 695, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQualifiedAsterisk(SqlQualifiedAsterisk node, TContext ctx)
    {
        AfterChildrenExpr(node, ctx);
    }

    [DelegateRequest(0, 695, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQualifiedAsterisk(SqlQualifiedAsterisk node, TContext ctx)
    {
        EnterNodeExpr(node, ctx);
    }

    [DelegateRequest(0, 695, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQualifiedAsterisk(SqlQualifiedAsterisk node, TContext ctx)
    {
        ExitNodeExpr(node, ctx);
    }

    /// <summary>
    /// Qualified expressions likewise go to the Expr handlers; together with the qualified asterisk
    /// above, both reach the same expression code in every phase.
    /// </summary>
    [DelegateRequest(0, 696, VisitorRequest.Visit)]
    protected virtual void VisitQualifiedExpression(SqlQualifiedExpression node, TContext ctx)
    {
        VisitExpr(node, ctx);
    }

    [DelegateRequest(0, 696, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQualifiedExpression(SqlQualifiedExpression node, TContext ctx)
    {
        BeforeChildrenExpr(node, ctx);
    }

    [DelegateRequest(0, 696, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQualifiedExpression(SqlQualifiedExpression node, TContext ctx)
    {
        AfterChildrenExpr(node, ctx);
    }

    [DelegateRequest(0, 696, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQualifiedExpression(SqlQualifiedExpression node, TContext ctx)
    {
        EnterNodeExpr(node, ctx);
    }

    [DelegateRequest(0, 696, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQualifiedExpression(SqlQualifiedExpression node, TContext ctx)
    {
        ExitNodeExpr(node, ctx);
    }

    /// <summary>
    /// SqlRb and SqlRbt share the RbOrRbT handlers, so one override of those handlers covers both
    /// types at once.
    /// </summary>
    [DelegateRequest(0, 697, VisitorRequest.Visit)]
    protected virtual void VisitRb(SqlRb node, TContext ctx)
    {
        VisitRbOrRbT(node, ctx);
    }

    [DelegateRequest(0, 697, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRb(SqlRb node, TContext ctx)
    {
        BeforeChildrenRbOrRbT(node, ctx);
    }

    [DelegateRequest(0, 697, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRb(SqlRb node, TContext ctx)
    {
        AfterChildrenRbOrRbT(node, ctx);
    }

    [DelegateRequest(0, 697, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRb(SqlRb node, TContext ctx)
    {
        EnterNodeRbOrRbT(node, ctx);
    }

    [DelegateRequest(0, 697, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRb(SqlRb node, TContext ctx)
    {
        ExitNodeRbOrRbT(node, ctx);
    }

    /// <summary>
    /// This type keeps its own DelegateRequest value, so overriding these hooks separates it from
    /// SqlRb without touching the shared RbOrRbT handlers.
    /// </summary>
    [DelegateRequest(0, 698, VisitorRequest.Visit)]
    protected virtual void VisitRbt(SqlRbt node, TContext ctx)
    {
        VisitRbOrRbT(node, ctx);
    }

    [DelegateRequest(0, 698, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRbt(SqlRbt node, TContext ctx)
    {
        BeforeChildrenRbOrRbT(node, ctx);
    }

    [DelegateRequest(0, 698, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRbt(SqlRbt node, TContext ctx)
    {
        AfterChildrenRbOrRbT(node, ctx);
    }

    [DelegateRequest(0, 698, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRbt(SqlRbt node, TContext ctx)
    {
        EnterNodeRbOrRbT(node, ctx);
    }

    [DelegateRequest(0, 698, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRbt(SqlRbt node, TContext ctx)
    {
        ExitNodeRbOrRbT(node, ctx);
    }

    /// <summary>
    /// The read-only node closes this group and, like most types here, routes every phase to the
    /// compound handlers.
    /// </summary>
    [DelegateRequest(0, 699, VisitorRequest.Visit)]
    protected virtual void VisitReadOnly(SqlReadOnly node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 699, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenReadOnly(SqlReadOnly node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 699, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenReadOnly(SqlReadOnly node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 699, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeReadOnly(SqlReadOnly node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// The exit hook forwards to ExitNodeCompound like the others, so a subclass that pairs Enter
    /// and Exit work for compound nodes also gets matched calls for this type.
    /// </summary>
    [DelegateRequest(0, 699, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeReadOnly(SqlReadOnly node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
}
