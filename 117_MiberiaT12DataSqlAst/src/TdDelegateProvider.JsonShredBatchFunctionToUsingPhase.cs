/*
 * Routes visitor callbacks for a set of Td node types onto the general handlers inherited from
 * SqlDelegateProvider. A subclass that handles only broad categories (expressions, compounds,
 * table references and unnest functions) therefore still receives these nodes. Each hook is a
 * protected virtual one-liner tagged with DelegateRequest: its first number is shared by every
 * hook of one node type, and its second argument names the request kind. To change behaviour for
 * one node type and one request, a subclass overrides that hook; otherwise the call falls back to
 * the category handler. The hooks keep no state and pass TContext through unchanged.
 */
namespace Miberia.T12Data.Sql.Ast;

using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

[ExcludeFromCodeCoverage]
[DelegateProviderRoot(1, 871)]
public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Node id 167 is treated as an expression, so entering it falls through to EnterNodeExpr. A
    /// subclass that overrides only EnterNodeExpr still sees JSON shred batch nodes through this
    /// hook.
    /// </summary>
    [DelegateRequest(167, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeJsonShredBatchFunction(TdJsonShredBatchFunction node, TContext ctx) => this.EnterNodeExpr(node, ctx);

    /// <summary>
    /// If this hook is overridden without calling base, ExitNodeExpr no longer fires for this node
    /// type, while EnterNodeExpr still does through the hook above. That leaves any paired enter
    /// and exit work on ctx unbalanced.
    /// </summary>
    [DelegateRequest(167, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeJsonShredBatchFunction(TdJsonShredBatchFunction node, TContext ctx) => this.ExitNodeExpr(node, ctx);

    /// <summary>
    /// Id 168 sends every request kind to the compound handlers. The same pattern repeats for each
    /// node type below: one hook per request kind, each delegating to one category. Switching a
    /// node type to another category therefore means changing all of its hooks together, or Visit,
    /// BeforeChildren, AfterChildren, EnterNode and ExitNode would report the node under different
    /// categories.
    /// </summary>
    [DelegateRequest(168, VisitorRequest.Visit)]
    protected virtual void VisitLocalOrderBy(TdLocalOrderBy node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// Pairs with AfterChildrenLocalOrderBy below, and both go to the compound handlers. An
    /// override of one side should normally be matched on the other so that work done through ctx
    /// stays symmetric.
    /// </summary>
    [DelegateRequest(168, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLocalOrderBy(TdLocalOrderBy node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(168, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLocalOrderBy(TdLocalOrderBy node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(168, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLocalOrderBy(TdLocalOrderBy node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(168, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLocalOrderBy(TdLocalOrderBy node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Id 169 is also a compound. A visitor that only overrides VisitCompound handles null-handling
    /// nodes through this hook with no extra code.
    /// </summary>
    [DelegateRequest(169, VisitorRequest.Visit)]
    protected virtual void VisitNullHandling(TdNullHandling node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(169, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNullHandling(TdNullHandling node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(169, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNullHandling(TdNullHandling node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(169, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNullHandling(TdNullHandling node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(169, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNullHandling(TdNullHandling node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Id 170 takes the compound route as well. It differs from the hooks above only in its
    /// parameter type and its DelegateRequest number.
    /// </summary>
    [DelegateRequest(170, VisitorRequest.Visit)]
    protected virtual void VisitOutput(TdOutput node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(170, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOutput(TdOutput node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(170, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOutput(TdOutput node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(170, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOutput(TdOutput node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(170, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOutput(TdOutput node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Id 171 switches to the expression handlers, so quantile function nodes reach VisitExpr
    /// rather than VisitCompound. Code that counts compounds will not include them.
    /// </summary>
    [DelegateRequest(171, VisitorRequest.Visit)]
    protected virtual void VisitQuantileFunction(TdQuantileFunction node, TContext ctx) => this.VisitExpr(node, ctx);

    /// <summary>
    /// Only the node's static type is narrowed here. The same object is handed to
    /// BeforeChildrenExpr, so an expression handler can downcast it back to TdQuantileFunction if
    /// needed.
    /// </summary>
    [DelegateRequest(171, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQuantileFunction(TdQuantileFunction node, TContext ctx) => this.BeforeChildrenExpr(node, ctx);

    [DelegateRequest(171, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQuantileFunction(TdQuantileFunction node, TContext ctx) => this.AfterChildrenExpr(node, ctx);

    [DelegateRequest(171, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQuantileFunction(TdQuantileFunction node, TContext ctx) => this.EnterNodeExpr(node, ctx);

    [DelegateRequest(171, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQuantileFunction(TdQuantileFunction node, TContext ctx) => this.ExitNodeExpr(node, ctx);

    /// <summary>
    /// Id 172 also goes to the expression handlers. For example, a subclass overriding only
    /// VisitExpr receives a TdRankFunction because this hook forwards node unchanged. Overriding
    /// VisitRankFunction without calling base cuts that path off for rank nodes alone.
    /// </summary>
    [DelegateRequest(172, VisitorRequest.Visit)]
    protected virtual void VisitRankFunction(TdRankFunction node, TContext ctx) => this.VisitExpr(node, ctx);

    [DelegateRequest(172, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRankFunction(TdRankFunction node, TContext ctx) => this.BeforeChildrenExpr(node, ctx);

    [DelegateRequest(172, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRankFunction(TdRankFunction node, TContext ctx) => this.AfterChildrenExpr(node, ctx);

    [DelegateRequest(172, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRankFunction(TdRankFunction node, TContext ctx) => this.EnterNodeExpr(node, ctx);

    [DelegateRequest(172, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRankFunction(TdRankFunction node, TContext ctx) => this.ExitNodeExpr(node, ctx);

    /// <summary>
    /// From id 173 some hooks call through this. and others do not. Both forms bind to the same
    /// inherited method, so the difference has no effect on dispatch.
    /// </summary>
    [DelegateRequest(173, VisitorRequest.Visit)]
    protected virtual void VisitReturnsElements(TdReturnsElements node, TContext ctx) => this.VisitCompound(node, ctx);

    [DelegateRequest(173, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenReturnsElements(TdReturnsElements node, TContext ctx) => this.BeforeChildrenCompound(node, ctx);

    [DelegateRequest(173, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenReturnsElements(TdReturnsElements node, TContext ctx) => this.AfterChildrenCompound(node, ctx);

    [DelegateRequest(173, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeReturnsElements(TdReturnsElements node, TContext ctx) => this.EnterNodeCompound(node, ctx);

    [DelegateRequest(173, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeReturnsElements(TdReturnsElements node, TContext ctx) => this.ExitNodeCompound(node, ctx);

    /// <summary>
    /// Id 174 is handled as a compound, like id 173 above.
    /// </summary>
    [DelegateRequest(174, VisitorRequest.Visit)]
    protected virtual void VisitReturnsNameOrList(TdReturnsNameOrList node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(174, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenReturnsNameOrList(TdReturnsNameOrList node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(174, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenReturnsNameOrList(TdReturnsNameOrList node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(174, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeReturnsNameOrList(TdReturnsNameOrList node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(174, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeReturnsNameOrList(TdReturnsNameOrList node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Id 175 is routed as an expression, not through the table-reference handlers. A visitor that
    /// collects table references through VisitTableReference will not see split-to-table nodes
    /// unless this hook is overridden.
    /// </summary>
    [DelegateRequest(175, VisitorRequest.Visit)]
    protected virtual void VisitSplitToTable(TdSplitToTable node, TContext ctx) => this.VisitExpr(node, ctx);

    [DelegateRequest(175, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSplitToTable(TdSplitToTable node, TContext ctx) => this.BeforeChildrenExpr(node, ctx);

    [DelegateRequest(175, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSplitToTable(TdSplitToTable node, TContext ctx) => this.AfterChildrenExpr(node, ctx);

    [DelegateRequest(175, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSplitToTable(TdSplitToTable node, TContext ctx) => this.EnterNodeExpr(node, ctx);

    [DelegateRequest(175, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSplitToTable(TdSplitToTable node, TContext ctx) => this.ExitNodeExpr(node, ctx);

    /// <summary>
    /// Ids 176, 177 and 178 all go to the compound handlers. A compound visitor therefore treats
    /// the three node types identically, and telling them apart requires overriding the per-type
    /// hooks.
    /// </summary>
    [DelegateRequest(176, VisitorRequest.Visit)]
    protected virtual void VisitSysfnlib(TdSysfnlib node, TContext ctx) => this.VisitCompound(node, ctx);

    [DelegateRequest(176, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSysfnlib(TdSysfnlib node, TContext ctx) => this.BeforeChildrenCompound(node, ctx);

    [DelegateRequest(176, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSysfnlib(TdSysfnlib node, TContext ctx) => this.AfterChildrenCompound(node, ctx);

    [DelegateRequest(176, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSysfnlib(TdSysfnlib node, TContext ctx) => this.EnterNodeCompound(node, ctx);

    [DelegateRequest(176, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSysfnlib(TdSysfnlib node, TContext ctx) => this.ExitNodeCompound(node, ctx);

    [DelegateRequest(177, VisitorRequest.Visit)]
    protected virtual void VisitSysFnLibDot(TdSysFnLibDot node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(177, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSysFnLibDot(TdSysFnLibDot node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(177, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSysFnLibDot(TdSysFnLibDot node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(177, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSysFnLibDot(TdSysFnLibDot node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(177, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSysFnLibDot(TdSysFnLibDot node, TContext ctx) => ExitNodeCompound(node, ctx);

    [DelegateRequest(178, VisitorRequest.Visit)]
    protected virtual void VisitSysLibDot(TdSysLibDot node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(178, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSysLibDot(TdSysLibDot node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(178, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSysLibDot(TdSysLibDot node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(178, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSysLibDot(TdSysLibDot node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(178, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSysLibDot(TdSysLibDot node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Id 179 is routed to the table-reference handlers, so visitors that gather table references
    /// see table function nodes here. Expression handlers do not receive them.
    /// </summary>
    [DelegateRequest(179, VisitorRequest.Visit)]
    protected virtual void VisitTableFunction(TdTableFunction node, TContext ctx) => VisitTableReference(node, ctx);

    /// <summary>
    /// Keeps the table-reference category for BeforeChildren too. If this hook were sent to a
    /// different category than VisitTableFunction, a subclass would observe the node under two
    /// categories in one walk.
    /// </summary>
    [DelegateRequest(179, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableFunction(TdTableFunction node, TContext ctx) => BeforeChildrenTableReference(node, ctx);

    [DelegateRequest(179, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableFunction(TdTableFunction node, TContext ctx) => AfterChildrenTableReference(node, ctx);

    [DelegateRequest(179, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableFunction(TdTableFunction node, TContext ctx) => EnterNodeTableReference(node, ctx);

    [DelegateRequest(179, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableFunction(TdTableFunction node, TContext ctx) => ExitNodeTableReference(node, ctx);

    /// <summary>
    /// Id 180 goes to the expression handlers, so a try-cast node is seen exactly like any other
    /// expression unless these hooks are overridden.
    /// </summary>
    [DelegateRequest(180, VisitorRequest.Visit)]
    protected virtual void VisitTryCast(TdTryCast node, TContext ctx) => this.VisitExpr(node, ctx);

    [DelegateRequest(180, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTryCast(TdTryCast node, TContext ctx) => this.BeforeChildrenExpr(node, ctx);

    [DelegateRequest(180, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTryCast(TdTryCast node, TContext ctx) => this.AfterChildrenExpr(node, ctx);

    [DelegateRequest(180, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTryCast(TdTryCast node, TContext ctx) => this.EnterNodeExpr(node, ctx);

    [DelegateRequest(180, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTryCast(TdTryCast node, TContext ctx) => this.ExitNodeExpr(node, ctx);

    /// <summary>
    /// Id 181 is also handled as an expression. Overriding any single hook here changes only that
    /// request kind for UDF nodes; the other four keep delegating to the expression handlers.
    /// </summary>
    [DelegateRequest(181, VisitorRequest.Visit)]
    protected virtual void VisitUDF(TdUDF node, TContext ctx) => this.VisitExpr(node, ctx);

    [DelegateRequest(181, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUDF(TdUDF node, TContext ctx) => this.BeforeChildrenExpr(node, ctx);

    [DelegateRequest(181, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUDF(TdUDF node, TContext ctx) => this.AfterChildrenExpr(node, ctx);

    [DelegateRequest(181, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUDF(TdUDF node, TContext ctx) => this.EnterNodeExpr(node, ctx);

    [DelegateRequest(181, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUDF(TdUDF node, TContext ctx) => this.ExitNodeExpr(node, ctx);

    /// <summary>
    /// The cast to SqlUnnestFunction selects the inherited overload for the general unnest node.
    /// Without it, C# overload resolution would bind this call to this same method, since the
    /// argument is a TdUnnestFunction. The result would be unbounded self-recursion and a stack
    /// overflow on the first unnest node.
    /// </summary>
    [DelegateRequest(182, VisitorRequest.Visit)]
    protected virtual void VisitUnnestFunction(TdUnnestFunction node, TContext ctx) => this.VisitUnnestFunction((SqlUnnestFunction)node, ctx);

    /// <summary>
    /// The same cast is needed in each of the five unnest hooks. Removing it from any one hook
    /// makes that hook call itself.
    /// </summary>
    [DelegateRequest(182, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUnnestFunction(TdUnnestFunction node, TContext ctx) => this.BeforeChildrenUnnestFunction((SqlUnnestFunction)node, ctx);

    [DelegateRequest(182, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUnnestFunction(TdUnnestFunction node, TContext ctx) => this.AfterChildrenUnnestFunction((SqlUnnestFunction)node, ctx);

    [DelegateRequest(182, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUnnestFunction(TdUnnestFunction node, TContext ctx) => this.EnterNodeUnnestFunction((SqlUnnestFunction)node, ctx);

    /// <summary>
    /// Because the target overload takes SqlUnnestFunction, a subclass that handles general unnest
    /// nodes receives this node type as well, without a separate override.
    /// </summary>
    [DelegateRequest(182, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUnnestFunction(TdUnnestFunction node, TContext ctx) => this.ExitNodeUnnestFunction((SqlUnnestFunction)node, ctx);

    /// <summary>
    /// Id 183 routes Visit to the compound handler, following the same fallback as the other
    /// compound node types above.
    /// </summary>
    [DelegateRequest(183, VisitorRequest.Visit)]
    protected virtual void VisitUsingPhase(TdUsingPhase node, TContext ctx) => VisitCompound(node, ctx);
}
