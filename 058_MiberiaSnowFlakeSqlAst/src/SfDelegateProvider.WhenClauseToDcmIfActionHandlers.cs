/*
 * Routes visitor callbacks for a group of Snowflake AST node types to the handlers of broader node
 * kinds, so each node behaves like its category unless a subclass steps in. Each node type gets
 * protected virtual hooks, one per VisitorRequest value (Visit, BeforeChildren, AfterChildren,
 * EnterNode, ExitNode). Each hook hands the same node and context straight to the same-named hook
 * of a general kind: compound, data definition language, DcmClause or DcmSignature. The
 * DelegateRequest attribute tags each hook with a pair of numbers and the request it answers; the
 * hooks of one node type share a pair, and the second number rises by one per type, from 20 to 38.
 * No hook keeps state of its own, so anything shared between phases has to travel in the TContext
 * argument.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// The when-clause node falls back to the generic compound handling. Because this hook is
    /// virtual, a subclass can override it to change when-clause visits alone, while every other
    /// node routed to VisitCompound keeps the shared behaviour.
    /// </summary>
    [DelegateRequest(1, 20, VisitorRequest.Visit)]
    protected virtual void VisitWhenClause(SfWhenClause node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// Each phase hook forwards to the phase of the same name on the compound handler. Keeping that
    /// pairing matters: wiring BeforeChildren to AfterChildrenCompound would run compound logic at
    /// the wrong point of the walk without any compile error, since both share one signature.
    /// </summary>
    [DelegateRequest(1, 20, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWhenClause(SfWhenClause node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// An override of this hook replaces the call to AfterChildrenCompound entirely, so it must
    /// call base.AfterChildrenWhenClause to keep the compound behaviour as well as its own.
    /// </summary>
    [DelegateRequest(1, 20, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWhenClause(SfWhenClause node, TContext ctx) => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// EnterNode and ExitNode form a pair of override points apart from the BeforeChildren and
    /// AfterChildren pair, so code can be attached at either level independently.
    /// </summary>
    [DelegateRequest(1, 20, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWhenClause(SfWhenClause node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// All five when-clause hooks carry the same number pair (1, 20) and differ only in the
    /// VisitorRequest value, which is what tells them apart for the same node type.
    /// </summary>
    [DelegateRequest(1, 20, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWhenClause(SfWhenClause node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Project creation is handled as a data definition language statement, not as a DcmClause, so
    /// overrides of the DataDefinitionLanguage hooks reach it, while overrides of the DcmClause
    /// hooks do not. Its hooks share the pair (1, 21).
    /// </summary>
    [DelegateRequest(1, 21, VisitorRequest.Visit)]
    protected virtual void VisitCreateDcmProject(SfCreateDcmProject node, TContext ctx) =>
        VisitDataDefinitionLanguage(node, ctx);

    /// <summary>
    /// Split over two lines only for length; like the one-line forwarders, it passes node and
    /// context through unchanged and returns nothing.
    /// </summary>
    [DelegateRequest(1, 21, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateDcmProject(SfCreateDcmProject node, TContext ctx) =>
        BeforeChildrenDataDefinitionLanguage(node, ctx);

    [DelegateRequest(1, 21, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateDcmProject(SfCreateDcmProject node, TContext ctx) =>
        AfterChildrenDataDefinitionLanguage(node, ctx);

    [DelegateRequest(1, 21, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateDcmProject(SfCreateDcmProject node, TContext ctx) =>
        EnterNodeDataDefinitionLanguage(node, ctx);

    [DelegateRequest(1, 21, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateDcmProject(SfCreateDcmProject node, TContext ctx) =>
        ExitNodeDataDefinitionLanguage(node, ctx);

    /// <summary>
    /// The first of the node types here that fall back to the DcmClause hooks. The others are
    /// AllowedValues, AsCopy, AsQuery, AsRoutine, Assignment, FromClause, IfAction, Language,
    /// OnTable and Returns. A subclass that overrides, say, VisitDcmClause therefore changes all
    /// eleven at once, except for any node whose own hook it also overrides without calling base.
    /// </summary>
    [DelegateRequest(1, 22, VisitorRequest.Visit)]
    protected virtual void VisitDcmAfter(SfDcmAfter node, TContext ctx) => VisitDcmClause(node, ctx);

    [DelegateRequest(1, 22, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmAfter(SfDcmAfter node, TContext ctx) => BeforeChildrenDcmClause(node, ctx);

    [DelegateRequest(1, 22, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmAfter(SfDcmAfter node, TContext ctx) => AfterChildrenDcmClause(node, ctx);

    [DelegateRequest(1, 22, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmAfter(SfDcmAfter node, TContext ctx) => EnterNodeDcmClause(node, ctx);

    [DelegateRequest(1, 22, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmAfter(SfDcmAfter node, TContext ctx) => ExitNodeDcmClause(node, ctx);

    /// <summary>
    /// To extend the DcmClause behaviour for allowed values instead of replacing it, an override
    /// should call base.VisitDcmAllowedValues before or after its own work. This pattern holds for
    /// every forwarder in this class.
    /// </summary>
    [DelegateRequest(1, 23, VisitorRequest.Visit)]
    protected virtual void VisitDcmAllowedValues(SfDcmAllowedValues node, TContext ctx) =>
        VisitDcmClause(node, ctx);

    [DelegateRequest(1, 23, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmAllowedValues(SfDcmAllowedValues node, TContext ctx) =>
        BeforeChildrenDcmClause(node, ctx);

    [DelegateRequest(1, 23, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmAllowedValues(SfDcmAllowedValues node, TContext ctx) =>
        AfterChildrenDcmClause(node, ctx);

    [DelegateRequest(1, 23, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmAllowedValues(SfDcmAllowedValues node, TContext ctx) =>
        EnterNodeDcmClause(node, ctx);

    [DelegateRequest(1, 23, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmAllowedValues(SfDcmAllowedValues node, TContext ctx) =>
        ExitNodeDcmClause(node, ctx);

    /// <summary>
    /// Uses the pair (1, 24). The AsCopy, AsQuery and AsRoutine variants (pairs 24 to 26) get
    /// separate hooks, so each variant can be handled on its own while all three still reach the
    /// shared DcmClause logic by default.
    /// </summary>
    [DelegateRequest(1, 24, VisitorRequest.Visit)]
    protected virtual void VisitDcmAsCopy(SfDcmAsCopy node, TContext ctx) => VisitDcmClause(node, ctx);

    [DelegateRequest(1, 24, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmAsCopy(SfDcmAsCopy node, TContext ctx) => BeforeChildrenDcmClause(node, ctx);

    [DelegateRequest(1, 24, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmAsCopy(SfDcmAsCopy node, TContext ctx) => AfterChildrenDcmClause(node, ctx);

    [DelegateRequest(1, 24, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmAsCopy(SfDcmAsCopy node, TContext ctx) => EnterNodeDcmClause(node, ctx);

    [DelegateRequest(1, 24, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmAsCopy(SfDcmAsCopy node, TContext ctx) => ExitNodeDcmClause(node, ctx);

    /// <summary>
    /// Although the node's name mentions a query, its hooks fall back to DcmClause and not to the
    /// compound handler used for the when-clause and DcmSelect nodes.
    /// </summary>
    [DelegateRequest(1, 25, VisitorRequest.Visit)]
    protected virtual void VisitDcmAsQuery(SfDcmAsQuery node, TContext ctx) => VisitDcmClause(node, ctx);

    [DelegateRequest(1, 25, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmAsQuery(SfDcmAsQuery node, TContext ctx) =>
        BeforeChildrenDcmClause(node, ctx);

    [DelegateRequest(1, 25, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmAsQuery(SfDcmAsQuery node, TContext ctx) => AfterChildrenDcmClause(node, ctx);

    [DelegateRequest(1, 25, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmAsQuery(SfDcmAsQuery node, TContext ctx) => EnterNodeDcmClause(node, ctx);

    [DelegateRequest(1, 25, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmAsQuery(SfDcmAsQuery node, TContext ctx) => ExitNodeDcmClause(node, ctx);

    /// <summary>
    /// Tagged (1, 26); all five hooks below forward to the DcmClause phase of the same name.
    /// </summary>
    [DelegateRequest(1, 26, VisitorRequest.Visit)]
    protected virtual void VisitDcmAsRoutine(SfDcmAsRoutine node, TContext ctx) => VisitDcmClause(node, ctx);

    [DelegateRequest(1, 26, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmAsRoutine(SfDcmAsRoutine node, TContext ctx) =>
        BeforeChildrenDcmClause(node, ctx);

    [DelegateRequest(1, 26, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmAsRoutine(SfDcmAsRoutine node, TContext ctx) =>
        AfterChildrenDcmClause(node, ctx);

    [DelegateRequest(1, 26, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmAsRoutine(SfDcmAsRoutine node, TContext ctx) => EnterNodeDcmClause(node, ctx);

    [DelegateRequest(1, 26, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmAsRoutine(SfDcmAsRoutine node, TContext ctx) => ExitNodeDcmClause(node, ctx);

    /// <summary>
    /// The assignment node, pair (1, 27), is treated as one more DcmClause. It has no distinct
    /// default behaviour of its own.
    /// </summary>
    [DelegateRequest(1, 27, VisitorRequest.Visit)]
    protected virtual void VisitDcmAssignment(SfDcmAssignment node, TContext ctx) => VisitDcmClause(node, ctx);

    [DelegateRequest(1, 27, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmAssignment(SfDcmAssignment node, TContext ctx) =>
        BeforeChildrenDcmClause(node, ctx);

    [DelegateRequest(1, 27, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmAssignment(SfDcmAssignment node, TContext ctx) =>
        AfterChildrenDcmClause(node, ctx);

    [DelegateRequest(1, 27, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmAssignment(SfDcmAssignment node, TContext ctx) => EnterNodeDcmClause(node, ctx);

    [DelegateRequest(1, 27, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmAssignment(SfDcmAssignment node, TContext ctx) => ExitNodeDcmClause(node, ctx);

    /// <summary>
    /// Like project creation and the raw block node, the define node falls back to the data
    /// definition language hooks. Those three are the only DDL-routed types in this class:
    /// CreateDcmProject (21), DcmDefine (28) and DcmRawBlock (36).
    /// </summary>
    [DelegateRequest(1, 28, VisitorRequest.Visit)]
    protected virtual void VisitDcmDefine(SfDcmDefine node, TContext ctx) => VisitDataDefinitionLanguage(node, ctx);

    [DelegateRequest(1, 28, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmDefine(SfDcmDefine node, TContext ctx) =>
        BeforeChildrenDataDefinitionLanguage(node, ctx);

    [DelegateRequest(1, 28, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmDefine(SfDcmDefine node, TContext ctx) =>
        AfterChildrenDataDefinitionLanguage(node, ctx);

    [DelegateRequest(1, 28, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmDefine(SfDcmDefine node, TContext ctx) =>
        EnterNodeDataDefinitionLanguage(node, ctx);

    [DelegateRequest(1, 28, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmDefine(SfDcmDefine node, TContext ctx) => ExitNodeDataDefinitionLanguage(node, ctx);

    /// <summary>
    /// DcmFrom goes to the compound hooks, while DcmFromClause just below goes to the DcmClause
    /// hooks. Despite their similar names, an override of the DcmClause hooks reaches only the
    /// second.
    /// </summary>
    [DelegateRequest(1, 29, VisitorRequest.Visit)]
    protected virtual void VisitDcmFrom(SfDcmFrom node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(1, 29, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmFrom(SfDcmFrom node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 29, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmFrom(SfDcmFrom node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 29, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmFrom(SfDcmFrom node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 29, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmFrom(SfDcmFrom node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Pair (1, 30). Its five hooks forward to the matching DcmClause phases.
    /// </summary>
    [DelegateRequest(1, 30, VisitorRequest.Visit)]
    protected virtual void VisitDcmFromClause(SfDcmFromClause node, TContext ctx) => VisitDcmClause(node, ctx);

    [DelegateRequest(1, 30, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmFromClause(SfDcmFromClause node, TContext ctx) =>
        BeforeChildrenDcmClause(node, ctx);

    [DelegateRequest(1, 30, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmFromClause(SfDcmFromClause node, TContext ctx) =>
        AfterChildrenDcmClause(node, ctx);

    [DelegateRequest(1, 30, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmFromClause(SfDcmFromClause node, TContext ctx) => EnterNodeDcmClause(node, ctx);

    [DelegateRequest(1, 30, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmFromClause(SfDcmFromClause node, TContext ctx) => ExitNodeDcmClause(node, ctx);

    /// <summary>
    /// The if-action node, pair (1, 31), keeps the plain DcmClause fallback for every phase.
    /// </summary>
    [DelegateRequest(1, 31, VisitorRequest.Visit)]
    protected virtual void VisitDcmIfAction(SfDcmIfAction node, TContext ctx) => VisitDcmClause(node, ctx);

    [DelegateRequest(1, 31, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmIfAction(SfDcmIfAction node, TContext ctx) =>
        BeforeChildrenDcmClause(node, ctx);

    [DelegateRequest(1, 31, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmIfAction(SfDcmIfAction node, TContext ctx) =>
        AfterChildrenDcmClause(node, ctx);

    [DelegateRequest(1, 31, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmIfAction(SfDcmIfAction node, TContext ctx) => EnterNodeDcmClause(node, ctx);

    [DelegateRequest(1, 31, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmIfAction(SfDcmIfAction node, TContext ctx) => ExitNodeDcmClause(node, ctx);

    /// <summary>
    /// Pair (1, 32). Every hook of the language node forwards unchanged to the DcmClause hook of
    /// the same phase.
    /// </summary>
    [DelegateRequest(1, 32, VisitorRequest.Visit)]
    protected virtual void VisitDcmLanguage(SfDcmLanguage node, TContext ctx) => VisitDcmClause(node, ctx);

    [DelegateRequest(1, 32, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmLanguage(SfDcmLanguage node, TContext ctx) =>
        BeforeChildrenDcmClause(node, ctx);

    [DelegateRequest(1, 32, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmLanguage(SfDcmLanguage node, TContext ctx) =>
        AfterChildrenDcmClause(node, ctx);

    [DelegateRequest(1, 32, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmLanguage(SfDcmLanguage node, TContext ctx) => EnterNodeDcmClause(node, ctx);

    [DelegateRequest(1, 32, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmLanguage(SfDcmLanguage node, TContext ctx) => ExitNodeDcmClause(node, ctx);

    /// <summary>
    /// The metric-parameters node is the first of two routed to the DcmSignature hooks; the other
    /// is DcmParameters (35). Overriding a DcmSignature hook therefore affects both, and no
    /// DcmClause override reaches them.
    /// </summary>
    [DelegateRequest(1, 33, VisitorRequest.Visit)]
    protected virtual void VisitDcmMetricParameters(SfDcmMetricParameters node, TContext ctx) =>
        VisitDcmSignature(node, ctx);

    [DelegateRequest(1, 33, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmMetricParameters(SfDcmMetricParameters node, TContext ctx) =>
        BeforeChildrenDcmSignature(node, ctx);

    [DelegateRequest(1, 33, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmMetricParameters(SfDcmMetricParameters node, TContext ctx) =>
        AfterChildrenDcmSignature(node, ctx);

    [DelegateRequest(1, 33, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmMetricParameters(SfDcmMetricParameters node, TContext ctx) =>
        EnterNodeDcmSignature(node, ctx);

    [DelegateRequest(1, 33, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmMetricParameters(SfDcmMetricParameters node, TContext ctx) =>
        ExitNodeDcmSignature(node, ctx);

    /// <summary>
    /// The on-table node, pair (1, 34), goes back to the DcmClause fallback used by most node types
    /// in this class.
    /// </summary>
    [DelegateRequest(1, 34, VisitorRequest.Visit)]
    protected virtual void VisitDcmOnTable(SfDcmOnTable node, TContext ctx) => VisitDcmClause(node, ctx);

    [DelegateRequest(1, 34, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmOnTable(SfDcmOnTable node, TContext ctx) =>
        BeforeChildrenDcmClause(node, ctx);

    [DelegateRequest(1, 34, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmOnTable(SfDcmOnTable node, TContext ctx) => AfterChildrenDcmClause(node, ctx);

    [DelegateRequest(1, 34, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmOnTable(SfDcmOnTable node, TContext ctx) => EnterNodeDcmClause(node, ctx);

    [DelegateRequest(1, 34, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmOnTable(SfDcmOnTable node, TContext ctx) => ExitNodeDcmClause(node, ctx);

    /// <summary>
    /// Shares the DcmSignature fallback with DcmMetricParameters above. A subclass that needs plain
    /// parameters to differ from metric parameters has to override one of these node-specific
    /// hooks.
    /// </summary>
    [DelegateRequest(1, 35, VisitorRequest.Visit)]
    protected virtual void VisitDcmParameters(SfDcmParameters node, TContext ctx) => VisitDcmSignature(node, ctx);

    [DelegateRequest(1, 35, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmParameters(SfDcmParameters node, TContext ctx) =>
        BeforeChildrenDcmSignature(node, ctx);

    [DelegateRequest(1, 35, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmParameters(SfDcmParameters node, TContext ctx) =>
        AfterChildrenDcmSignature(node, ctx);

    [DelegateRequest(1, 35, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmParameters(SfDcmParameters node, TContext ctx) =>
        EnterNodeDcmSignature(node, ctx);

    [DelegateRequest(1, 35, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmParameters(SfDcmParameters node, TContext ctx) => ExitNodeDcmSignature(node, ctx);

    /// <summary>
    /// Raw blocks, pair (1, 36), are routed as data definition language, so their hooks follow the
    /// same path as project creation and define.
    /// </summary>
    [DelegateRequest(1, 36, VisitorRequest.Visit)]
    protected virtual void VisitDcmRawBlock(SfDcmRawBlock node, TContext ctx) =>
        VisitDataDefinitionLanguage(node, ctx);

    [DelegateRequest(1, 36, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmRawBlock(SfDcmRawBlock node, TContext ctx) =>
        BeforeChildrenDataDefinitionLanguage(node, ctx);

    [DelegateRequest(1, 36, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmRawBlock(SfDcmRawBlock node, TContext ctx) =>
        AfterChildrenDataDefinitionLanguage(node, ctx);

    [DelegateRequest(1, 36, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmRawBlock(SfDcmRawBlock node, TContext ctx) =>
        EnterNodeDataDefinitionLanguage(node, ctx);

    [DelegateRequest(1, 36, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmRawBlock(SfDcmRawBlock node, TContext ctx) =>
        ExitNodeDataDefinitionLanguage(node, ctx);

    /// <summary>
    /// The returns node, pair (1, 37), is handled as a DcmClause in every phase.
    /// </summary>
    [DelegateRequest(1, 37, VisitorRequest.Visit)]
    protected virtual void VisitDcmReturns(SfDcmReturns node, TContext ctx) => VisitDcmClause(node, ctx);

    [DelegateRequest(1, 37, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmReturns(SfDcmReturns node, TContext ctx) =>
        BeforeChildrenDcmClause(node, ctx);

    [DelegateRequest(1, 37, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmReturns(SfDcmReturns node, TContext ctx) =>
        AfterChildrenDcmClause(node, ctx);

    [DelegateRequest(1, 37, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmReturns(SfDcmReturns node, TContext ctx) => EnterNodeDcmClause(node, ctx);

    [DelegateRequest(1, 37, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmReturns(SfDcmReturns node, TContext ctx) => ExitNodeDcmClause(node, ctx);

    /// <summary>
    /// The select node, pair (1, 38), falls back to the compound handling like the when-clause and
    /// DcmFrom nodes. Its Visit hook is the only one declared in this class for that node.
    /// </summary>
    [DelegateRequest(1, 38, VisitorRequest.Visit)]
    protected virtual void VisitDcmSelect(SfDcmSelect node, TContext ctx) => VisitCompound(node, ctx);
}
