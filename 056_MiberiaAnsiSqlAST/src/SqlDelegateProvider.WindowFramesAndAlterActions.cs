/*
 * Routes each window-frame, window-clause and alter-action node type of the SQL AST to the handler
 * of a broader node category, with one method per node type and traversal phase. Each method
 * carries a DelegateRequest attribute. Its second argument is the same for all handlers of one
 * node type, and its third argument names the phase: Visit, BeforeChildren, AfterChildren,
 * EnterNode or ExitNode. Each body only passes the node and the caller's TContext to the
 * same-phase handler of its category, so a specific type behaves like its category until a
 * subclass overrides it. Because each method is protected virtual, a subclass can change one node
 * type by overriding its method, or a whole group by overriding the shared category handler.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST;

public partial class SqlDelegateProvider<TContext>
{
    /// <summary>
    /// SqlWindowFrameExcludeCurrentRow shares the WindowFrameExclusion handlers with the
    /// ExcludeGroup, ExcludeTies and ExcludeNoOthers types below. An override of
    /// BeforeChildrenWindowFrameExclusion therefore reaches all four types, except any type whose
    /// own per-type method is also overridden.
    /// </summary>
    [DelegateRequest(0, 875, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWindowFrameExcludeCurrentRow(SqlWindowFrameExcludeCurrentRow node, TContext ctx)
    {
        // The node is handed on unchanged, so this call only resolves because
        // SqlWindowFrameExcludeCurrentRow converts to the parameter type of the exclusion handler.
        // The context travels with it as the same TContext instance.
        BeforeChildrenWindowFrameExclusion(node, ctx);
    }

    [DelegateRequest(0, 875, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWindowFrameExcludeCurrentRow(SqlWindowFrameExcludeCurrentRow node, TContext ctx)
    {
        AfterChildrenWindowFrameExclusion(node, ctx);
    }

    /// <summary>
    /// The phase is kept when forwarding: EnterNode goes to EnterNode and BeforeChildren goes to
    /// BeforeChildren. Overriding one phase of the exclusion handler therefore leaves the other
    /// four phases of this type untouched.
    /// </summary>
    [DelegateRequest(0, 875, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWindowFrameExcludeCurrentRow(SqlWindowFrameExcludeCurrentRow node, TContext ctx)
    {
        EnterNodeWindowFrameExclusion(node, ctx);
    }

    [DelegateRequest(0, 875, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWindowFrameExcludeCurrentRow(SqlWindowFrameExcludeCurrentRow node, TContext ctx)
    {
        ExitNodeWindowFrameExclusion(node, ctx);
    }

    /// <summary>
    /// All five handlers of SqlWindowFrameExcludeGroup carry 876 in the attribute. Suppose a
    /// subclass overrides only VisitWindowFrameExclusion. VisitWindowFrameExcludeGroup on such a
    /// node then reaches that override, while the other four phases still run the inherited
    /// exclusion handlers.
    /// </summary>
    [DelegateRequest(0, 876, VisitorRequest.Visit)]
    protected virtual void VisitWindowFrameExcludeGroup(SqlWindowFrameExcludeGroup node, TContext ctx)
    {
        VisitWindowFrameExclusion(node, ctx);
    }

    [DelegateRequest(0, 876, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWindowFrameExcludeGroup(SqlWindowFrameExcludeGroup node, TContext ctx)
    {
        BeforeChildrenWindowFrameExclusion(node, ctx);
    }

    [DelegateRequest(0, 876, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWindowFrameExcludeGroup(SqlWindowFrameExcludeGroup node, TContext ctx)
    {
        AfterChildrenWindowFrameExclusion(node, ctx);
    }

    /// <summary>
    /// Overriding this method alone in a subclass changes the EnterNode step for ExcludeGroup nodes
    /// only. The other three exclusion types keep calling EnterNodeWindowFrameExclusion.
    /// </summary>
    [DelegateRequest(0, 876, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWindowFrameExcludeGroup(SqlWindowFrameExcludeGroup node, TContext ctx)
    {
        EnterNodeWindowFrameExclusion(node, ctx);
    }

    [DelegateRequest(0, 876, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWindowFrameExcludeGroup(SqlWindowFrameExcludeGroup node, TContext ctx)
    {
        ExitNodeWindowFrameExclusion(node, ctx);
    }

    /// <summary>
    /// SqlWindowFrameExcludeTies follows the same exclusion routing as the two types above, with
    /// 877 as its shared attribute number across all five phases.
    /// </summary>
    [DelegateRequest(0, 877, VisitorRequest.Visit)]
    protected virtual void VisitWindowFrameExcludeTies(SqlWindowFrameExcludeTies node, TContext ctx)
    {
        VisitWindowFrameExclusion(node, ctx);
    }

    [DelegateRequest(0, 877, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWindowFrameExcludeTies(SqlWindowFrameExcludeTies node, TContext ctx)
    {
        BeforeChildrenWindowFrameExclusion(node, ctx);
    }

    [DelegateRequest(0, 877, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWindowFrameExcludeTies(SqlWindowFrameExcludeTies node, TContext ctx)
    {
        AfterChildrenWindowFrameExclusion(node, ctx);
    }

    [DelegateRequest(0, 877, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWindowFrameExcludeTies(SqlWindowFrameExcludeTies node, TContext ctx)
    {
        EnterNodeWindowFrameExclusion(node, ctx);
    }

    [DelegateRequest(0, 877, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWindowFrameExcludeTies(SqlWindowFrameExcludeTies node, TContext ctx)
    {
        ExitNodeWindowFrameExclusion(node, ctx);
    }

    /// <summary>
    /// SqlWindowFrameExcludeNoOthers is the last of the four types sent to the exclusion handlers.
    /// It uses 878 as its attribute number for every phase.
    /// </summary>
    [DelegateRequest(0, 878, VisitorRequest.Visit)]
    protected virtual void VisitWindowFrameExcludeNoOthers(SqlWindowFrameExcludeNoOthers node, TContext ctx)
    {
        VisitWindowFrameExclusion(node, ctx);
    }

    [DelegateRequest(0, 878, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWindowFrameExcludeNoOthers(SqlWindowFrameExcludeNoOthers node, TContext ctx)
    {
        BeforeChildrenWindowFrameExclusion(node, ctx);
    }

    [DelegateRequest(0, 878, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWindowFrameExcludeNoOthers(SqlWindowFrameExcludeNoOthers node, TContext ctx)
    {
        AfterChildrenWindowFrameExclusion(node, ctx);
    }

    [DelegateRequest(0, 878, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWindowFrameExcludeNoOthers(SqlWindowFrameExcludeNoOthers node, TContext ctx)
    {
        EnterNodeWindowFrameExclusion(node, ctx);
    }

    [DelegateRequest(0, 878, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWindowFrameExcludeNoOthers(SqlWindowFrameExcludeNoOthers node, TContext ctx)
    {
        ExitNodeWindowFrameExclusion(node, ctx);
    }

    /// <summary>
    /// SqlWindowFrameExtent goes straight to the Compound handlers, not to a window-frame category.
    /// SqlAlterIndexAction and SqlAddColumnElement, and the Visit phase of SqlAlterColumnAction,
    /// share those same handlers. An override of a Compound handler therefore affects window
    /// extents and these alter actions together.
    /// </summary>
    [DelegateRequest(0, 879, VisitorRequest.Visit)]
    protected virtual void VisitWindowFrameExtent(SqlWindowFrameExtent node, TContext ctx)
    {
        // Whatever VisitCompound does for general compound nodes is exactly what happens here. No
        // extent-specific step runs before or after it.
        VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 879, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWindowFrameExtent(SqlWindowFrameExtent node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 879, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWindowFrameExtent(SqlWindowFrameExtent node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 879, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWindowFrameExtent(SqlWindowFrameExtent node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 879, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWindowFrameExtent(SqlWindowFrameExtent node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// SqlWindowFrameFollowing is routed to the WindowFrameStart handlers, the same target that
    /// SqlWindowFramePreceding uses below. A change to any WindowFrameStart phase therefore applies
    /// to both following and preceding nodes, unless their per-type methods are overridden
    /// separately.
    /// </summary>
    [DelegateRequest(0, 880, VisitorRequest.Visit)]
    protected virtual void VisitWindowFrameFollowing(SqlWindowFrameFollowing node, TContext ctx)
    {
        // If VisitWindowFrameStart is overridden to read properties of a frame start, that code
        // also receives SqlWindowFrameFollowing nodes through this call.
        VisitWindowFrameStart(node, ctx);
    }

    [DelegateRequest(0, 880, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWindowFrameFollowing(SqlWindowFrameFollowing node, TContext ctx)
    {
        BeforeChildrenWindowFrameStart(node, ctx);
    }

    [DelegateRequest(0, 880, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWindowFrameFollowing(SqlWindowFrameFollowing node, TContext ctx)
    {
        AfterChildrenWindowFrameStart(node, ctx);
    }

    [DelegateRequest(0, 880, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWindowFrameFollowing(SqlWindowFrameFollowing node, TContext ctx)
    {
        EnterNodeWindowFrameStart(node, ctx);
    }

    [DelegateRequest(0, 880, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWindowFrameFollowing(SqlWindowFrameFollowing node, TContext ctx)
    {
        ExitNodeWindowFrameStart(node, ctx);
    }

    /// <summary>
    /// SqlWindowFramePreceding mirrors the Following handlers above with its own attribute number,
    /// 881. A subclass can tell the two apart only by overriding these per-type methods, because
    /// the shared WindowFrameStart handler gets both.
    /// </summary>
    [DelegateRequest(0, 881, VisitorRequest.Visit)]
    protected virtual void VisitWindowFramePreceding(SqlWindowFramePreceding node, TContext ctx)
    {
        VisitWindowFrameStart(node, ctx);
    }

    [DelegateRequest(0, 881, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWindowFramePreceding(SqlWindowFramePreceding node, TContext ctx)
    {
        BeforeChildrenWindowFrameStart(node, ctx);
    }

    [DelegateRequest(0, 881, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWindowFramePreceding(SqlWindowFramePreceding node, TContext ctx)
    {
        AfterChildrenWindowFrameStart(node, ctx);
    }

    [DelegateRequest(0, 881, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWindowFramePreceding(SqlWindowFramePreceding node, TContext ctx)
    {
        EnterNodeWindowFrameStart(node, ctx);
    }

    [DelegateRequest(0, 881, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWindowFramePreceding(SqlWindowFramePreceding node, TContext ctx)
    {
        ExitNodeWindowFrameStart(node, ctx);
    }

    /// <summary>
    /// SqlRowsUnit, SqlGroupsUnit and SqlRangeUnit all forward to the WindowFrameUnits handlers
    /// with their attribute numbers 882, 883 and 884. A single override of a WindowFrameUnits phase
    /// covers all three frame unit kinds.
    /// </summary>
    [DelegateRequest(0, 882, VisitorRequest.Visit)]
    protected virtual void VisitRowsUnit(SqlRowsUnit node, TContext ctx)
    {
        VisitWindowFrameUnits(node, ctx);
    }

    [DelegateRequest(0, 882, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRowsUnit(SqlRowsUnit node, TContext ctx)
    {
        BeforeChildrenWindowFrameUnits(node, ctx);
    }

    [DelegateRequest(0, 882, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRowsUnit(SqlRowsUnit node, TContext ctx)
    {
        AfterChildrenWindowFrameUnits(node, ctx);
    }

    [DelegateRequest(0, 882, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRowsUnit(SqlRowsUnit node, TContext ctx)
    {
        EnterNodeWindowFrameUnits(node, ctx);
    }

    [DelegateRequest(0, 882, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRowsUnit(SqlRowsUnit node, TContext ctx)
    {
        ExitNodeWindowFrameUnits(node, ctx);
    }

    /// <summary>
    /// For SqlGroupsUnit nodes, VisitGroupsUnit reaches VisitWindowFrameUnits, exactly as for rows
    /// and range units. There is no groups-specific logic unless a subclass adds it here.
    /// </summary>
    [DelegateRequest(0, 883, VisitorRequest.Visit)]
    protected virtual void VisitGroupsUnit(SqlGroupsUnit node, TContext ctx)
    {
        VisitWindowFrameUnits(node, ctx);
    }

    [DelegateRequest(0, 883, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenGroupsUnit(SqlGroupsUnit node, TContext ctx)
    {
        BeforeChildrenWindowFrameUnits(node, ctx);
    }

    [DelegateRequest(0, 883, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenGroupsUnit(SqlGroupsUnit node, TContext ctx)
    {
        AfterChildrenWindowFrameUnits(node, ctx);
    }

    [DelegateRequest(0, 883, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeGroupsUnit(SqlGroupsUnit node, TContext ctx)
    {
        EnterNodeWindowFrameUnits(node, ctx);
    }

    [DelegateRequest(0, 883, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeGroupsUnit(SqlGroupsUnit node, TContext ctx)
    {
        ExitNodeWindowFrameUnits(node, ctx);
    }

    /// <summary>
    /// SqlRangeUnit is the third unit type sent to the WindowFrameUnits handlers. Its five methods
    /// share 884 in the attribute.
    /// </summary>
    [DelegateRequest(0, 884, VisitorRequest.Visit)]
    protected virtual void VisitRangeUnit(SqlRangeUnit node, TContext ctx)
    {
        VisitWindowFrameUnits(node, ctx);
    }

    [DelegateRequest(0, 884, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRangeUnit(SqlRangeUnit node, TContext ctx)
    {
        BeforeChildrenWindowFrameUnits(node, ctx);
    }

    [DelegateRequest(0, 884, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRangeUnit(SqlRangeUnit node, TContext ctx)
    {
        AfterChildrenWindowFrameUnits(node, ctx);
    }

    [DelegateRequest(0, 884, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRangeUnit(SqlRangeUnit node, TContext ctx)
    {
        EnterNodeWindowFrameUnits(node, ctx);
    }

    [DelegateRequest(0, 884, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRangeUnit(SqlRangeUnit node, TContext ctx)
    {
        ExitNodeWindowFrameUnits(node, ctx);
    }

    /// <summary>
    /// SqlWindowFunctionExpr forwards straight to the Expr handlers. SqlWindowNameOrSpecification,
    /// SqlWindowPartitionClause, SqlWindowPartitionColumnReference and SqlWindowSpecification do
    /// the same. An override of an Expr handler reaches all five window types in this file, as well
    /// as any other type routed to Expr.
    /// </summary>
    [DelegateRequest(0, 885, VisitorRequest.Visit)]
    protected virtual void VisitWindowFunctionExpr(SqlWindowFunctionExpr node, TContext ctx)
    {
        // No window-specific category lies between this node and VisitExpr here. Overriding
        // VisitExpr therefore changes window functions directly.
        VisitExpr(node, ctx);
    }

    [DelegateRequest(0, 885, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWindowFunctionExpr(SqlWindowFunctionExpr node, TContext ctx)
    {
        BeforeChildrenExpr(node, ctx);
    }

    [DelegateRequest(0, 885, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWindowFunctionExpr(SqlWindowFunctionExpr node, TContext ctx)
    {
        AfterChildrenExpr(node, ctx);
    }

    [DelegateRequest(0, 885, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWindowFunctionExpr(SqlWindowFunctionExpr node, TContext ctx)
    {
        EnterNodeExpr(node, ctx);
    }

    [DelegateRequest(0, 885, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWindowFunctionExpr(SqlWindowFunctionExpr node, TContext ctx)
    {
        ExitNodeExpr(node, ctx);
    }

    /// <summary>
    /// SqlWindowNameOrSpecification is routed to Expr under attribute number 886. It shares the
    /// same plain forwarding pattern as the window function expression.
    /// </summary>
    [DelegateRequest(0, 886, VisitorRequest.Visit)]
    protected virtual void VisitWindowNameOrSpecification(SqlWindowNameOrSpecification node, TContext ctx)
    {
        VisitExpr(node, ctx);
    }

    [DelegateRequest(0, 886, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWindowNameOrSpecification(SqlWindowNameOrSpecification node, TContext ctx)
    {
        BeforeChildrenExpr(node, ctx);
    }

    [DelegateRequest(0, 886, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWindowNameOrSpecification(SqlWindowNameOrSpecification node, TContext ctx)
    {
        AfterChildrenExpr(node, ctx);
    }

    [DelegateRequest(0, 886, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWindowNameOrSpecification(SqlWindowNameOrSpecification node, TContext ctx)
    {
        EnterNodeExpr(node, ctx);
    }

    [DelegateRequest(0, 886, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWindowNameOrSpecification(SqlWindowNameOrSpecification node, TContext ctx)
    {
        ExitNodeExpr(node, ctx);
    }

    /// <summary>
    /// SqlWindowPartitionClause takes the Expr path rather than a clause category, unlike
    /// SqlWindowClause further down, which goes to SelectBodyClause.
    /// </summary>
    [DelegateRequest(0, 887, VisitorRequest.Visit)]
    protected virtual void VisitWindowPartitionClause(SqlWindowPartitionClause node, TContext ctx)
    {
        VisitExpr(node, ctx);
    }

    [DelegateRequest(0, 887, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWindowPartitionClause(SqlWindowPartitionClause node, TContext ctx)
    {
        BeforeChildrenExpr(node, ctx);
    }

    [DelegateRequest(0, 887, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWindowPartitionClause(SqlWindowPartitionClause node, TContext ctx)
    {
        AfterChildrenExpr(node, ctx);
    }

    [DelegateRequest(0, 887, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWindowPartitionClause(SqlWindowPartitionClause node, TContext ctx)
    {
        EnterNodeExpr(node, ctx);
    }

    [DelegateRequest(0, 887, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWindowPartitionClause(SqlWindowPartitionClause node, TContext ctx)
    {
        ExitNodeExpr(node, ctx);
    }

    /// <summary>
    /// SqlWindowPartitionColumnReference uses 888 for all five phases and forwards each phase to
    /// the matching Expr handler.
    /// </summary>
    [DelegateRequest(0, 888, VisitorRequest.Visit)]
    protected virtual void VisitWindowPartitionColumnReference(SqlWindowPartitionColumnReference node, TContext ctx)
    {
        VisitExpr(node, ctx);
    }

    /// <summary>
    /// The wrapped parameter list is only layout. The method is forwarded like the single-line
    /// signatures around it.
    /// </summary>
    [DelegateRequest(0, 888, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWindowPartitionColumnReference(SqlWindowPartitionColumnReference node,
        TContext ctx)
    {
        BeforeChildrenExpr(node, ctx);
    }

    [DelegateRequest(0, 888, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWindowPartitionColumnReference(SqlWindowPartitionColumnReference node,
        TContext ctx)
    {
        AfterChildrenExpr(node, ctx);
    }

    [DelegateRequest(0, 888, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWindowPartitionColumnReference(SqlWindowPartitionColumnReference node, TContext ctx)
    {
        EnterNodeExpr(node, ctx);
    }

    [DelegateRequest(0, 888, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWindowPartitionColumnReference(SqlWindowPartitionColumnReference node, TContext ctx)
    {
        ExitNodeExpr(node, ctx);
    }

    /// <summary>
    /// SqlWindowClause is the only type in this file routed to the SelectBodyClause handlers.
    /// Overriding a SelectBodyClause phase changes window-clause handling together with the other
    /// types that forward there.
    /// </summary>
    [DelegateRequest(0, 889, VisitorRequest.Visit)]
    protected virtual void VisitWindowClause(SqlWindowClause node, TContext ctx)
    {
        // The window clause node is passed on as a select body clause. Code in
        // VisitSelectBodyClause sees it only through that handler's parameter type.
        VisitSelectBodyClause(node, ctx);
    }

    [DelegateRequest(0, 889, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWindowClause(SqlWindowClause node, TContext ctx)
    {
        BeforeChildrenSelectBodyClause(node, ctx);
    }

    [DelegateRequest(0, 889, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWindowClause(SqlWindowClause node, TContext ctx)
    {
        AfterChildrenSelectBodyClause(node, ctx);
    }

    [DelegateRequest(0, 889, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWindowClause(SqlWindowClause node, TContext ctx)
    {
        EnterNodeSelectBodyClause(node, ctx);
    }

    [DelegateRequest(0, 889, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWindowClause(SqlWindowClause node, TContext ctx)
    {
        ExitNodeSelectBodyClause(node, ctx);
    }

    /// <summary>
    /// SqlWindowSpecification is routed to the Expr handlers under 890. It is the last
    /// window-related type in this file before the alter actions.
    /// </summary>
    [DelegateRequest(0, 890, VisitorRequest.Visit)]
    protected virtual void VisitWindowSpecification(SqlWindowSpecification node, TContext ctx)
    {
        VisitExpr(node, ctx);
    }

    [DelegateRequest(0, 890, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWindowSpecification(SqlWindowSpecification node, TContext ctx)
    {
        BeforeChildrenExpr(node, ctx);
    }

    [DelegateRequest(0, 890, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWindowSpecification(SqlWindowSpecification node, TContext ctx)
    {
        AfterChildrenExpr(node, ctx);
    }

    [DelegateRequest(0, 890, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWindowSpecification(SqlWindowSpecification node, TContext ctx)
    {
        EnterNodeExpr(node, ctx);
    }

    [DelegateRequest(0, 890, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWindowSpecification(SqlWindowSpecification node, TContext ctx)
    {
        ExitNodeExpr(node, ctx);
    }

    /// <summary>
    /// SqlAlterIndexAction forwards to the Compound handlers, the same target as
    /// SqlWindowFrameExtent above, and uses 992 for all of its phases.
    /// </summary>
    [DelegateRequest(0, 992, VisitorRequest.Visit)]
    protected virtual void VisitAlterIndexAction(SqlAlterIndexAction node, TContext ctx)
    {
        // A subclass that overrides VisitCompound to handle window extents also runs that code for
        // alter index actions through this call.
        VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 992, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterIndexAction(SqlAlterIndexAction node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 992, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterIndexAction(SqlAlterIndexAction node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 992, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterIndexAction(SqlAlterIndexAction node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 992, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterIndexAction(SqlAlterIndexAction node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// SqlAddColumnElement is routed to Compound too, with attribute number 993 shared across its
    /// five phase handlers.
    /// </summary>
    [DelegateRequest(0, 993, VisitorRequest.Visit)]
    protected virtual void VisitAddColumnElement(SqlAddColumnElement node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(0, 993, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAddColumnElement(SqlAddColumnElement node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 993, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAddColumnElement(SqlAddColumnElement node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(0, 993, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAddColumnElement(SqlAddColumnElement node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(0, 993, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAddColumnElement(SqlAddColumnElement node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Only the Visit phase of SqlAlterColumnAction is declared with 994 in this file. Like the
    /// other alter actions, it forwards to the Compound handler.
    /// </summary>
    [DelegateRequest(0, 994, VisitorRequest.Visit)]
    protected virtual void VisitAlterColumnAction(SqlAlterColumnAction node, TContext ctx)
    {
        // The node reaches VisitCompound unchanged, so an alter column action gets the same Visit
        // behaviour as every other Compound-routed type here.
        VisitCompound(node, ctx);
    }
}
