/*
 * Routes visitor callbacks for a run of dialect node types to the handlers of the more general SQL
 * node kinds that each type is processed as. Each node type has up to five methods, one per
 * VisitorRequest phase (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode). Each method
 * carries a DelegateRequest attribute with that phase and a number that all of that type's
 * handlers share. Every body only forwards the same node and context to the same-phase handler of
 * the general kind, without changing either. Calls written with base. run the inherited
 * implementation directly, so an override of that general handler in a subclass is skipped for
 * these nodes, while unqualified calls let such an override take effect.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

// ReSharper disable once CheckNamespace
namespace Miberia.T12Data.Sql.Ast;

public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    #region ExitNodeBeginEndRequest
    /// <summary>
    /// Registered for the ExitNode phase under number 415. In this file every node type keeps one
    /// number for all of its phase handlers, and each following type takes the next value, up to
    /// 432 at the end.
    /// </summary>
    [DelegateRequest(1, 415, VisitorRequest.ExitNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void ExitNodeBeginEndRequest(TdBeginEndRequest node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Treats the node as a statement when leaving it. The base. prefix calls the inherited
        // ExitNodeStat without virtual dispatch, so an override of ExitNodeStat in a class
        // deriving from this one does not run for this node; removing the prefix would let such an
        // override run.
        base.ExitNodeStat(node, ctx);
    }

    #endregion

    #region VisitBT

    /// <summary>
    /// All five TdBT handlers share number 416 and forward to the general transaction handlers, so
    /// this node is processed exactly as a transaction in every phase unless a subclass overrides
    /// these methods.
    /// </summary>
    [DelegateRequest(1, 416, VisitorRequest.Visit)]
    protected virtual void VisitBT(TdBT node, TContext ctx)
    {
        // The explicit cast gives the argument the static type SqlTransaction, so overload
        // resolution binds using that type rather than TdBT. The call is unqualified, so if
        // VisitTransaction is overridden further down the hierarchy, that override also handles
        // this node.
        VisitTransaction((SqlTransaction)node, ctx);
    }

    #endregion

    #region BeforeChildrenBT

    [DelegateRequest(1, 416, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBT(TdBT node, TContext ctx)
    {
        // No cast here: the argument keeps its static type TdBT, so the compiler picks the best
        // BeforeChildrenTransaction for that type, which is not necessarily the same overload that
        // the Visit phase binds to.
        BeforeChildrenTransaction(node, ctx);
    }

    #endregion

    #region AfterChildrenBT

    [DelegateRequest(1, 416, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBT(TdBT node, TContext ctx)
    {
        // Unqualified like the other TdBT forwards, so a subclass override of
        // AfterChildrenTransaction also applies to this node.
        AfterChildrenTransaction(node, ctx);
    }

    #endregion

    #region EnterNodeBT

    [DelegateRequest(1, 416, VisitorRequest.EnterNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void EnterNodeBT(TdBT node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Forwards entry into the node to the transaction entry handler, keeping EnterNode
        // consistent with the other phases of TdBT.
        EnterNodeTransaction(node, ctx);
    }

    #endregion

    #region ExitNodeBT

    [DelegateRequest(1, 416, VisitorRequest.ExitNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void ExitNodeBT(TdBT node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Ends the transaction handling for this node; the call goes through virtual dispatch when
        // ExitNodeTransaction is virtual, so any subclass override takes part.
        ExitNodeTransaction(node, ctx);
    }

    #endregion

    #region VisitByMultipleColumns

    /// <summary>
    /// TdByMultipleColumns, number 417, is handled as a compound node in all five phases, the same
    /// target that TdCollectColumnAsStatistics, TdCollectColumnSequenceData and TdCollectFromOption
    /// use further down.
    /// </summary>
    [DelegateRequest(1, 417, VisitorRequest.Visit)]
    protected virtual void VisitByMultipleColumns(TdByMultipleColumns node, TContext ctx)
    {
        // Unqualified, so a single override of VisitCompound in a subclass changes the visit of
        // every node type in this file that is routed to the compound handlers.
        VisitCompound(node, ctx);
    }

    #endregion

    #region BeforeChildrenByMultipleColumns

    [DelegateRequest(1, 417, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenByMultipleColumns(TdByMultipleColumns node, TContext ctx)
    {
        // Passes the node with its own static type, so overload resolution picks the best
        // BeforeChildrenCompound for TdByMultipleColumns.
        BeforeChildrenCompound(node, ctx);
    }

    #endregion

    #region AfterChildrenByMultipleColumns

    [DelegateRequest(1, 417, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenByMultipleColumns(TdByMultipleColumns node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    #endregion

    #region EnterNodeByMultipleColumns

    [DelegateRequest(1, 417, VisitorRequest.EnterNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void EnterNodeByMultipleColumns(TdByMultipleColumns node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        EnterNodeCompound(node, ctx);
    }

    #endregion

    #region ExitNodeByMultipleColumns

    [DelegateRequest(1, 417, VisitorRequest.ExitNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void ExitNodeByMultipleColumns(TdByMultipleColumns node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Leaves the node through the general compound handler, matching the other four phases of
        // this node type.
        ExitNodeCompound(node, ctx);
    }

    #endregion

    #region VisitCaseN

    /// <summary>
    /// TdCaseN, number 418, is handled as a plain expression in every phase, and unlike most node
    /// types here all five forwards use base.
    /// </summary>
    [DelegateRequest(1, 418, VisitorRequest.Visit)]
    protected virtual void VisitCaseN(TdCaseN node, TContext ctx)
    {
        // base.VisitExpr runs the inherited expression handler without virtual dispatch. A
        // subclass that overrides VisitExpr must also override VisitCaseN if it wants to change
        // how this node is visited.
        base.VisitExpr(node, ctx);
    }

    #endregion

    #region BeforeChildrenCaseN

    [DelegateRequest(1, 418, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCaseN(TdCaseN node, TContext ctx)
    {
        // Same non-virtual forward for the BeforeChildren phase; an override of BeforeChildrenExpr
        // does not reach TdCaseN.
        base.BeforeChildrenExpr(node, ctx);
    }

    #endregion

    #region AfterChildrenCaseN

    [DelegateRequest(1, 418, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCaseN(TdCaseN node, TContext ctx)
    {
        // Non-virtual forward for AfterChildren, so only an override of AfterChildrenCaseN itself
        // can change this phase for the node.
        base.AfterChildrenExpr(node, ctx);
    }

    #endregion

    #region EnterNodeCaseN

    [DelegateRequest(1, 418, VisitorRequest.EnterNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void EnterNodeCaseN(TdCaseN node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Enters the node as an expression through the inherited handler, bypassing any override
        // of EnterNodeExpr.
        base.EnterNodeExpr(node, ctx);
    }

    #endregion

    #region ExitNodeCaseN

    [DelegateRequest(1, 418, VisitorRequest.ExitNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void ExitNodeCaseN(TdCaseN node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Leaves the node as an expression through the inherited handler, bypassing any override
        // of ExitNodeExpr.
        base.ExitNodeExpr(node, ctx);
    }

    #endregion

    #region VisitCastTargetType

    /// <summary>
    /// TdCastTargetType, number 419, has handlers whose names match the inherited handlers they
    /// call, so each forward depends on its base. prefix.
    /// </summary>
    [DelegateRequest(1, 419, VisitorRequest.Visit)]
    protected virtual void VisitCastTargetType(TdCastTargetType node, TContext ctx)
    {
        // The base. prefix is required: an unqualified VisitCastTargetType(node, ctx) with a
        // TdCastTargetType argument would bind to this very method, because C# prefers applicable
        // methods declared in the more derived class, and it would recurse until the stack
        // overflows.
        base.VisitCastTargetType(node, ctx);
    }

    #endregion

    #region BeforeChildrenCastTargetType

    [DelegateRequest(1, 419, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCastTargetType(TdCastTargetType node, TContext ctx)
    {
        // Same pattern for BeforeChildren: the prefix sends the call to the inherited method of
        // the same name instead of back into this one.
        base.BeforeChildrenCastTargetType(node, ctx);
    }

    #endregion

    #region AfterChildrenCastTargetType

    [DelegateRequest(1, 419, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCastTargetType(TdCastTargetType node, TContext ctx)
    {
        // Same pattern for AfterChildren; keep base. if the body is ever edited.
        base.AfterChildrenCastTargetType(node, ctx);
    }

    #endregion

    #region EnterNodeCastTargetType

    [DelegateRequest(1, 419, VisitorRequest.EnterNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void EnterNodeCastTargetType(TdCastTargetType node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Same-named forward for EnterNode; without base. this call would also resolve to this
        // method itself.
        base.EnterNodeCastTargetType(node, ctx);
    }

    #endregion

    #region ExitNodeCastTargetType

    [DelegateRequest(1, 419, VisitorRequest.ExitNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void ExitNodeCastTargetType(TdCastTargetType node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Same-named forward for ExitNode, relying on base. in the same way.
        base.ExitNodeCastTargetType(node, ctx);
    }

    #endregion

    #region VisitCharacterStringLiteral

    /// <summary>
    /// TdCharacterStringLiteral, number 420, is routed to the literal-expression handlers in every
    /// phase.
    /// </summary>
    [DelegateRequest(1, 420, VisitorRequest.Visit)]
    protected virtual void VisitCharacterStringLiteral(TdCharacterStringLiteral node, TContext ctx)
    {
        // Only the Visit phase casts, here to SqlLiteralExpr; the other phases pass the node with
        // its own static type. If the literal handlers have overloads for different parameter
        // types, Visit and the other phases can therefore bind to different overloads.
        VisitLiteralExpr((SqlLiteralExpr)node, ctx);
    }

    #endregion

    #region BeforeChildrenCharacterStringLiteral

    [DelegateRequest(1, 420, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCharacterStringLiteral(TdCharacterStringLiteral node, TContext ctx)
    {
        // Unqualified, so an override of BeforeChildrenLiteralExpr in a subclass applies to string
        // literals too.
        BeforeChildrenLiteralExpr(node, ctx);
    }

    #endregion

    #region AfterChildrenCharacterStringLiteral

    [DelegateRequest(1, 420, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCharacterStringLiteral(TdCharacterStringLiteral node, TContext ctx)
    {
        AfterChildrenLiteralExpr(node, ctx);
    }

    #endregion

    #region EnterNodeCharacterStringLiteral

    [DelegateRequest(1, 420, VisitorRequest.EnterNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void EnterNodeCharacterStringLiteral(TdCharacterStringLiteral node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Enters the node through the literal-expression entry handler.
        EnterNodeLiteralExpr(node, ctx);
    }

    #endregion

    #region ExitNodeCharacterStringLiteral

    [DelegateRequest(1, 420, VisitorRequest.ExitNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void ExitNodeCharacterStringLiteral(TdCharacterStringLiteral node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Leaves the node through the literal-expression exit handler.
        ExitNodeLiteralExpr(node, ctx);
    }

    #endregion

    #region VisitCircumflexOperator

    /// <summary>
    /// TdCircumflexOperator, number 421, is routed to the NotKeywordBase handlers in every phase.
    /// </summary>
    [DelegateRequest(1, 421, VisitorRequest.Visit)]
    protected virtual void VisitCircumflexOperator(TdCircumflexOperator node, TContext ctx)
    {
        // As with the string literal, only Visit casts, here to SqlNotKeywordBase, which fixes the
        // static type used to choose the overload; the other phases pass TdCircumflexOperator
        // unchanged.
        VisitNotKeywordBase((SqlNotKeywordBase)node, ctx);
    }

    #endregion

    #region BeforeChildrenCircumflexOperator

    [DelegateRequest(1, 421, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCircumflexOperator(TdCircumflexOperator node, TContext ctx)
    {
        // Unqualified forward, so subclass overrides of the NotKeywordBase handlers take effect
        // for this operator.
        BeforeChildrenNotKeywordBase(node, ctx);
    }

    #endregion

    #region AfterChildrenCircumflexOperator

    [DelegateRequest(1, 421, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCircumflexOperator(TdCircumflexOperator node, TContext ctx)
    {
        AfterChildrenNotKeywordBase(node, ctx);
    }

    #endregion

    #region EnterNodeCircumflexOperator

    [DelegateRequest(1, 421, VisitorRequest.EnterNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void EnterNodeCircumflexOperator(TdCircumflexOperator node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Enters the node through the NotKeywordBase entry handler, matching the other phases.
        EnterNodeNotKeywordBase(node, ctx);
    }

    #endregion

    #region ExitNodeCircumflexOperator

    [DelegateRequest(1, 421, VisitorRequest.ExitNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void ExitNodeCircumflexOperator(TdCircumflexOperator node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Leaves the node through the NotKeywordBase exit handler.
        ExitNodeNotKeywordBase(node, ctx);
    }

    #endregion

    #region VisitCM

    /// <summary>
    /// TdCM, number 422, is routed to the MacroStart handlers in every phase. All calls are
    /// unqualified, so overrides of those handlers apply here too.
    /// </summary>
    [DelegateRequest(1, 422, VisitorRequest.Visit)]
    protected virtual void VisitCM(TdCM node, TContext ctx)
    {
        VisitMacroStart(node, ctx);
    }

    #endregion

    #region BeforeChildrenCM

    [DelegateRequest(1, 422, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCM(TdCM node, TContext ctx)
    {
        // Forwards BeforeChildren unchanged; the node keeps its static type TdCM for overload
        // resolution.
        BeforeChildrenMacroStart(node, ctx);
    }

    #endregion

    #region AfterChildrenCM

    [DelegateRequest(1, 422, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCM(TdCM node, TContext ctx)
    {
        AfterChildrenMacroStart(node, ctx);
    }

    #endregion

    #region EnterNodeCM

    [DelegateRequest(1, 422, VisitorRequest.EnterNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void EnterNodeCM(TdCM node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Enters the node through the MacroStart entry handler.
        EnterNodeMacroStart(node, ctx);
    }

    #endregion

    #region ExitNodeCM

    [DelegateRequest(1, 422, VisitorRequest.ExitNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void ExitNodeCM(TdCM node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Leaves the node through the MacroStart exit handler.
        ExitNodeMacroStart(node, ctx);
    }

    #endregion

    #region VisitCollect

    /// <summary>
    /// TdCollect, number 423, is handled as a statement in every phase through base. calls, as the
    /// TdBeginEndRequest exit handler at the top does.
    /// </summary>
    [DelegateRequest(1, 423, VisitorRequest.Visit)]
    protected virtual void VisitCollect(TdCollect node, TContext ctx)
    {
        // Calls the inherited statement handler non-virtually, so an override of VisitStat does
        // not reach this node; VisitCollect itself must be overridden to change it.
        base.VisitStat(node, ctx);
    }

    #endregion

    #region BeforeChildrenCollect

    [DelegateRequest(1, 423, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCollect(TdCollect node, TContext ctx)
    {
        // Non-virtual BeforeChildren forward; the same rule applies to the other phases of
        // TdCollect.
        base.BeforeChildrenStat(node, ctx);
    }

    #endregion

    #region AfterChildrenCollect

    [DelegateRequest(1, 423, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCollect(TdCollect node, TContext ctx)
    {
        base.AfterChildrenStat(node, ctx);
    }

    #endregion

    #region EnterNodeCollect

    [DelegateRequest(1, 423, VisitorRequest.EnterNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void EnterNodeCollect(TdCollect node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Enters the node as a statement through the inherited handler.
        base.EnterNodeStat(node, ctx);
    }

    #endregion

    #region ExitNodeCollect

    [DelegateRequest(1, 423, VisitorRequest.ExitNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void ExitNodeCollect(TdCollect node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Leaves the node as a statement through the inherited handler.
        base.ExitNodeStat(node, ctx);
    }

    #endregion

    #region VisitCollectColumn

    /// <summary>
    /// TdCollectColumn, number 424, goes to the CollectExpr handlers, which TdCollectIndex at the
    /// end of the file also uses.
    /// </summary>
    [DelegateRequest(1, 424, VisitorRequest.Visit)]
    protected virtual void VisitCollectColumn(TdCollectColumn node, TContext ctx)
    {
        // Unqualified, so an override of VisitCollectExpr applies to both TdCollectColumn and
        // TdCollectIndex.
        VisitCollectExpr(node, ctx);
    }

    #endregion

    #region BeforeChildrenCollectColumn

    [DelegateRequest(1, 424, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCollectColumn(TdCollectColumn node, TContext ctx)
    {
        BeforeChildrenCollectExpr(node, ctx);
    }

    #endregion

    #region AfterChildrenCollectColumn

    [DelegateRequest(1, 424, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCollectColumn(TdCollectColumn node, TContext ctx)
    {
        AfterChildrenCollectExpr(node, ctx);
    }

    #endregion

    #region EnterNodeCollectColumn

    [DelegateRequest(1, 424, VisitorRequest.EnterNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void EnterNodeCollectColumn(TdCollectColumn node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Enters the node through the CollectExpr entry handler.
        EnterNodeCollectExpr(node, ctx);
    }

    #endregion

    #region ExitNodeCollectColumn

    [DelegateRequest(1, 424, VisitorRequest.ExitNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void ExitNodeCollectColumn(TdCollectColumn node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Leaves the node through the CollectExpr exit handler.
        ExitNodeCollectExpr(node, ctx);
    }

    #endregion

    #region VisitCollectColumnAsStatistics

    /// <summary>
    /// TdCollectColumnAsStatistics, number 425, is treated as a compound node in every phase.
    /// </summary>
    [DelegateRequest(1, 425, VisitorRequest.Visit)]
    protected virtual void VisitCollectColumnAsStatistics(TdCollectColumnAsStatistics node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    #endregion

    #region BeforeChildrenCollectColumnAsStatistics

    [DelegateRequest(1, 425, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCollectColumnAsStatistics(TdCollectColumnAsStatistics node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    #endregion

    #region AfterChildrenCollectColumnAsStatistics

    [DelegateRequest(1, 425, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCollectColumnAsStatistics(TdCollectColumnAsStatistics node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    #endregion

    #region EnterNodeCollectColumnAsStatistics

    [DelegateRequest(1, 425, VisitorRequest.EnterNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void EnterNodeCollectColumnAsStatistics(TdCollectColumnAsStatistics node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Enters the node through the compound entry handler, like the other compound-routed types
        // here.
        EnterNodeCompound(node, ctx);
    }

    #endregion

    #region ExitNodeCollectColumnAsStatistics

    [DelegateRequest(1, 425, VisitorRequest.ExitNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void ExitNodeCollectColumnAsStatistics(TdCollectColumnAsStatistics node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Leaves the node through the compound exit handler.
        ExitNodeCompound(node, ctx);
    }

    #endregion

    #region VisitCollectColumnMultipleData

    /// <summary>
    /// TdCollectColumnMultipleData, number 426, goes to the CollectColumnOptions handlers, a target
    /// it shares with the partition, single-data and statistics column nodes that follow.
    /// </summary>
    [DelegateRequest(1, 426, VisitorRequest.Visit)]
    protected virtual void VisitCollectColumnMultipleData(TdCollectColumnMultipleData node, TContext ctx)
    {
        // Unqualified, so one override of VisitCollectColumnOptions in a subclass changes the
        // visit of all four node types routed here.
        VisitCollectColumnOptions(node, ctx);
    }

    #endregion

    #region BeforeChildrenCollectColumnMultipleData

    [DelegateRequest(1, 426, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCollectColumnMultipleData(TdCollectColumnMultipleData node, TContext ctx)
    {
        BeforeChildrenCollectColumnOptions(node, ctx);
    }

    #endregion

    #region AfterChildrenCollectColumnMultipleData

    [DelegateRequest(1, 426, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCollectColumnMultipleData(TdCollectColumnMultipleData node, TContext ctx)
    {
        AfterChildrenCollectColumnOptions(node, ctx);
    }

    #endregion

    #region EnterNodeCollectColumnMultipleData

    [DelegateRequest(1, 426, VisitorRequest.EnterNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void EnterNodeCollectColumnMultipleData(TdCollectColumnMultipleData node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Enters the node through the CollectColumnOptions entry handler.
        EnterNodeCollectColumnOptions(node, ctx);
    }

    #endregion

    #region ExitNodeCollectColumnMultipleData

    [DelegateRequest(1, 426, VisitorRequest.ExitNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void ExitNodeCollectColumnMultipleData(TdCollectColumnMultipleData node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        ExitNodeCollectColumnOptions(node, ctx);
    }

    #endregion

    #region VisitCollectColumnPartition

    /// <summary>
    /// TdCollectColumnPartition, number 427, is routed to the CollectColumnOptions handlers in
    /// every phase.
    /// </summary>
    [DelegateRequest(1, 427, VisitorRequest.Visit)]
    protected virtual void VisitCollectColumnPartition(TdCollectColumnPartition node, TContext ctx)
    {
        // Forwards the visit with the node's own static type, so the compiler picks the best
        // CollectColumnOptions overload for TdCollectColumnPartition.
        VisitCollectColumnOptions(node, ctx);
    }

    #endregion

    #region BeforeChildrenCollectColumnPartition

    [DelegateRequest(1, 427, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCollectColumnPartition(TdCollectColumnPartition node, TContext ctx)
    {
        BeforeChildrenCollectColumnOptions(node, ctx);
    }

    #endregion

    #region AfterChildrenCollectColumnPartition

    [DelegateRequest(1, 427, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCollectColumnPartition(TdCollectColumnPartition node, TContext ctx)
    {
        AfterChildrenCollectColumnOptions(node, ctx);
    }

    #endregion

    #region EnterNodeCollectColumnPartition

    [DelegateRequest(1, 427, VisitorRequest.EnterNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void EnterNodeCollectColumnPartition(TdCollectColumnPartition node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Enters the node through the CollectColumnOptions entry handler.
        EnterNodeCollectColumnOptions(node, ctx);
    }

    #endregion

    #region ExitNodeCollectColumnPartition

    [DelegateRequest(1, 427, VisitorRequest.ExitNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void ExitNodeCollectColumnPartition(TdCollectColumnPartition node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        ExitNodeCollectColumnOptions(node, ctx);
    }

    #endregion

    #region VisitCollectColumnSequenceData

    /// <summary>
    /// TdCollectColumnSequenceData, number 428, is treated as a compound node, unlike its
    /// neighbours that go to CollectColumnOptions.
    /// </summary>
    [DelegateRequest(1, 428, VisitorRequest.Visit)]
    protected virtual void VisitCollectColumnSequenceData(TdCollectColumnSequenceData node, TContext ctx)
    {
        // Unqualified forward to the compound visit handler.
        VisitCompound(node, ctx);
    }

    #endregion

    #region BeforeChildrenCollectColumnSequenceData

    [DelegateRequest(1, 428, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCollectColumnSequenceData(TdCollectColumnSequenceData node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    #endregion

    #region AfterChildrenCollectColumnSequenceData

    [DelegateRequest(1, 428, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCollectColumnSequenceData(TdCollectColumnSequenceData node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    #endregion

    #region EnterNodeCollectColumnSequenceData

    [DelegateRequest(1, 428, VisitorRequest.EnterNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void EnterNodeCollectColumnSequenceData(TdCollectColumnSequenceData node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Enters the node through the compound entry handler.
        EnterNodeCompound(node, ctx);
    }

    #endregion

    #region ExitNodeCollectColumnSequenceData

    [DelegateRequest(1, 428, VisitorRequest.ExitNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void ExitNodeCollectColumnSequenceData(TdCollectColumnSequenceData node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        ExitNodeCompound(node, ctx);
    }

    #endregion

    #region VisitCollectColumnSingleData

    /// <summary>
    /// TdCollectColumnSingleData, number 429, is routed to the CollectColumnOptions handlers in
    /// every phase.
    /// </summary>
    [DelegateRequest(1, 429, VisitorRequest.Visit)]
    protected virtual void VisitCollectColumnSingleData(TdCollectColumnSingleData node, TContext ctx)
    {
        // Unqualified forward, so overrides of VisitCollectColumnOptions apply here too.
        VisitCollectColumnOptions(node, ctx);
    }

    #endregion

    #region BeforeChildrenCollectColumnSingleData

    [DelegateRequest(1, 429, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCollectColumnSingleData(TdCollectColumnSingleData node, TContext ctx)
    {
        BeforeChildrenCollectColumnOptions(node, ctx);
    }

    #endregion

    #region AfterChildrenCollectColumnSingleData

    [DelegateRequest(1, 429, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCollectColumnSingleData(TdCollectColumnSingleData node, TContext ctx)
    {
        AfterChildrenCollectColumnOptions(node, ctx);
    }

    #endregion

    #region EnterNodeCollectColumnSingleData

    [DelegateRequest(1, 429, VisitorRequest.EnterNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void EnterNodeCollectColumnSingleData(TdCollectColumnSingleData node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Enters the node through the CollectColumnOptions entry handler.
        EnterNodeCollectColumnOptions(node, ctx);
    }

    #endregion

    #region ExitNodeCollectColumnSingleData

    [DelegateRequest(1, 429, VisitorRequest.ExitNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void ExitNodeCollectColumnSingleData(TdCollectColumnSingleData node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        ExitNodeCollectColumnOptions(node, ctx);
    }

    #endregion

    #region VisitCollectColumnStatistics

    /// <summary>
    /// TdCollectColumnStatistics, number 430, is routed to the CollectColumnOptions handlers in
    /// every phase.
    /// </summary>
    [DelegateRequest(1, 430, VisitorRequest.Visit)]
    protected virtual void VisitCollectColumnStatistics(TdCollectColumnStatistics node, TContext ctx)
    {
        // Forwards the visit unchanged with the node's own static type.
        VisitCollectColumnOptions(node, ctx);
    }

    #endregion

    #region BeforeChildrenCollectColumnStatistics

    [DelegateRequest(1, 430, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCollectColumnStatistics(TdCollectColumnStatistics node, TContext ctx)
    {
        BeforeChildrenCollectColumnOptions(node, ctx);
    }

    #endregion

    #region AfterChildrenCollectColumnStatistics

    [DelegateRequest(1, 430, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCollectColumnStatistics(TdCollectColumnStatistics node, TContext ctx)
    {
        AfterChildrenCollectColumnOptions(node, ctx);
    }

    #endregion

    #region EnterNodeCollectColumnStatistics

    [DelegateRequest(1, 430, VisitorRequest.EnterNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void EnterNodeCollectColumnStatistics(TdCollectColumnStatistics node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Enters the node through the CollectColumnOptions entry handler.
        EnterNodeCollectColumnOptions(node, ctx);
    }

    #endregion

    #region ExitNodeCollectColumnStatistics

    [DelegateRequest(1, 430, VisitorRequest.ExitNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void ExitNodeCollectColumnStatistics(TdCollectColumnStatistics node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        ExitNodeCollectColumnOptions(node, ctx);
    }

    #endregion

    #region VisitCollectFromOption

    /// <summary>
    /// TdCollectFromOption, number 431, is treated as a compound node in every phase.
    /// </summary>
    [DelegateRequest(1, 431, VisitorRequest.Visit)]
    protected virtual void VisitCollectFromOption(TdCollectFromOption node, TContext ctx)
    {
        // Unqualified forward to the compound visit handler.
        VisitCompound(node, ctx);
    }

    #endregion

    #region BeforeChildrenCollectFromOption

    [DelegateRequest(1, 431, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCollectFromOption(TdCollectFromOption node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    #endregion

    #region AfterChildrenCollectFromOption

    [DelegateRequest(1, 431, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCollectFromOption(TdCollectFromOption node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    #endregion

    #region EnterNodeCollectFromOption

    [DelegateRequest(1, 431, VisitorRequest.EnterNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void EnterNodeCollectFromOption(TdCollectFromOption node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        // Enters the node through the compound entry handler.
        EnterNodeCompound(node, ctx);
    }

    #endregion

    #region ExitNodeCollectFromOption

    [DelegateRequest(1, 431, VisitorRequest.ExitNode)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
    protected virtual void ExitNodeCollectFromOption(TdCollectFromOption node, TContext ctx)
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
    {
        ExitNodeCompound(node, ctx);
    }

    #endregion

    #region VisitCollectIndex

    /// <summary>
    /// TdCollectIndex, number 432, is routed to the CollectExpr handlers, as TdCollectColumn is.
    /// </summary>
    [DelegateRequest(1, 432, VisitorRequest.Visit)]
    protected virtual void VisitCollectIndex(TdCollectIndex node, TContext ctx)
    {
        // Unqualified, so an override of VisitCollectExpr changes this node and TdCollectColumn
        // together.
        VisitCollectExpr(node, ctx);
    }

    #endregion

    #region BeforeChildrenCollectIndex

    [DelegateRequest(1, 432, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCollectIndex(TdCollectIndex node, TContext ctx)
    {
        // Forwards BeforeChildren unchanged with the node's own static type.
        BeforeChildrenCollectExpr(node, ctx);
    }

    #endregion

    #region AfterChildrenCollectIndex

    [DelegateRequest(1, 432, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCollectIndex(TdCollectIndex node, TContext ctx)
    {
        // Forwards AfterChildren to the CollectExpr handler, completing that phase for the index
        // node.
        AfterChildrenCollectExpr(node, ctx);
    }

    #endregion
}
