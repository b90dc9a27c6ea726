/*
 * Supplies overridable per-node hooks for a tree walker over script syntax nodes, with up to five
 * hooks per node kind (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode), each tagged by
 * a DelegateRequest attribute that names the hook kind. Most hooks do nothing themselves. Each one
 * calls the same-kind hook of a more general node, so a call climbs a chain such as
 * StatWithOnOrOFF to StatWithSet to StatWithPoint to Stat, or StatusCodeKeyWord to Expr to
 * Compound. Every forwarding call is virtual, so overriding one general hook, such as
 * EnterNodeCompound, changes the behaviour of every node kind whose chain passes through it,
 * unless a more specific override does not call down. The Compound, Atom and TextComment hooks end
 * their chains with empty bodies.
 */
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.T12Data.Script.Ast;

public abstract partial class TdsDelegateProvider<TContext> : Sql.Ast.TdDelegateProvider<TContext>
{

    #region NodeStatWithOnOrOFF

    /// <summary>
    /// Hook for TdsStatWithOnOrOFF nodes that reuses the StatWithSet hook instead of having its own
    /// behaviour. The node is therefore accepted as a TdsStatWithSet, and any override of
    /// EnterNodeStatWithSet in a derived class also runs for these nodes.
    /// </summary>
    [DelegateRequest(2, 501, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStatWithOnOrOFF(TdsStatWithOnOrOFF node, TContext ctx)
    {
        // Worked chain with no overrides: EnterNodeStatWithOnOrOFF calls EnterNodeStatWithSet,
        // which calls EnterNodeStatWithPoint, which calls EnterNodeStat. That is three virtual
        // hops before any shared behaviour, so dropping this call would cut this node off from all
        // inherited enter logic.
        this.EnterNodeStatWithSet(node, ctx);
    }

    [DelegateRequest(2, 501, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStatWithOnOrOFF(TdsStatWithOnOrOFF node, TContext ctx)
    {
        // Exit mirrors enter through the same chain. Whatever a derived class sets up in the
        // shared StatWithSet enter hook is therefore paired with the matching StatWithSet exit
        // call for this node.
        this.ExitNodeStatWithSet(node, ctx);
    }

    #endregion

    #region NodeStatWithPoint

    /// <summary>
    /// Point-statement hooks are the middle link between the Set and OnOrOFF chains and the general
    /// Stat hooks. Each hook in this region forwards the same hook kind to Stat, never a different
    /// kind.
    /// </summary>
    [DelegateRequest(2, 502, VisitorRequest.Visit)]
    protected virtual void VisitStatWithPoint(TdsStatWithPoint node, TContext ctx)
    {
        this.VisitStat(node, ctx);
    }

    /// <summary>
    /// The BeforeChildren and AfterChildren pair is forwarded separately, so an override of only
    /// one of them at the Stat level sees point statements on that side alone.
    /// </summary>
    [DelegateRequest(2, 502, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStatWithPoint(TdsStatWithPoint node, TContext ctx)
    {
        this.BeforeChildrenStat(node, ctx);
    }

    [DelegateRequest(2, 502, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStatWithPoint(TdsStatWithPoint node, TContext ctx)
    {
        this.AfterChildrenStat(node, ctx);
    }

    [DelegateRequest(2, 502, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStatWithPoint(TdsStatWithPoint node, TContext ctx)
    {
        // EnterNodeStat is reached from three node kinds here: StatWithPoint, StatWithSet and
        // StatWithOnOrOFF. Logic added to it runs for all three unless an intermediate override
        // leaves out its forwarding call.
        this.EnterNodeStat(node, ctx);
    }

    [DelegateRequest(2, 502, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStatWithPoint(TdsStatWithPoint node, TContext ctx)
    {
        this.ExitNodeStat(node, ctx);
    }

    #endregion

    #region NodeStatWithSet

    /// <summary>
    /// Set-statement hooks forward to the Point hooks rather than directly to Stat. An override at
    /// the Point level therefore also intercepts set statements and, through them, on/off
    /// statements.
    /// </summary>
    [DelegateRequest(2, 503, VisitorRequest.Visit)]
    protected virtual void VisitStatWithSet(TdsStatWithSet node, TContext ctx)
    {
        this.VisitStatWithPoint(node, ctx);
    }

    [DelegateRequest(2, 503, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStatWithSet(TdsStatWithSet node, TContext ctx)
    {
        this.BeforeChildrenStatWithPoint(node, ctx);
    }

    [DelegateRequest(2, 503, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStatWithSet(TdsStatWithSet node, TContext ctx)
    {
        this.AfterChildrenStatWithPoint(node, ctx);
    }

    [DelegateRequest(2, 503, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStatWithSet(TdsStatWithSet node, TContext ctx)
    {
        // Calling the Point version keeps the chain moving one level at a time. Calling
        // EnterNodeStat directly here would bypass any override of EnterNodeStatWithPoint for both
        // set and on/off nodes.
        this.EnterNodeStatWithPoint(node, ctx);
    }

    [DelegateRequest(2, 503, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStatWithSet(TdsStatWithSet node, TContext ctx)
    {
        // The exit path climbs through the same three levels as the enter path, so enter and exit
        // overrides placed at the same level stay paired.
        this.ExitNodeStatWithPoint(node, ctx);
    }

    #endregion

    #region NodeTextComment

    /// <summary>
    /// Text-comment hooks are leaves: all five are empty and call nothing, so comment nodes reach
    /// neither the Compound hooks nor any other shared logic. A derived class that wants to react
    /// to comments has to override these hooks directly.
    /// </summary>
    [DelegateRequest(2, 504, VisitorRequest.Visit)]
    protected virtual void VisitTextComment(TdsTextComment node, TContext ctx)
    {
    }

    [DelegateRequest(2, 504, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTextComment(TdsTextComment node, TContext ctx)
    {
    }

    [DelegateRequest(2, 504, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTextComment(TdsTextComment node, TContext ctx)
    {
    }

    [DelegateRequest(2, 504, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTextComment(TdsTextComment node, TContext ctx)
    {
    }

    [DelegateRequest(2, 504, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTextComment(TdsTextComment node, TContext ctx)
    {
    }

    #endregion

    #region NodeCommonImportFormatValues

    /// <summary>
    /// From this region onward, most node kinds forward each hook straight to the Compound hook of
    /// the same kind. An override of a Compound hook applies to all of them, while the specific
    /// hooks stay available for handling one kind at a time.
    /// </summary>
    [DelegateRequest(2, 505, VisitorRequest.Visit)]
    protected virtual void VisitCommonImportFormatValues(TdsCommonImportFormatValues node, TContext ctx)
    {
        // The node is passed on unchanged; only the static parameter type widens to TdsCompound.
        // The compiler accepts this because TdsCommonImportFormatValues converts implicitly to
        // that type.
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 505, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCommonImportFormatValues(TdsCommonImportFormatValues node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 505, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCommonImportFormatValues(TdsCommonImportFormatValues node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 505, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCommonImportFormatValues(TdsCommonImportFormatValues node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 505, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCommonImportFormatValues(TdsCommonImportFormatValues node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    #endregion

    #region NodeCommonImportInModOrHoldFree

    /// <summary>
    /// Same one-step forwarding to Compound as the format-values hooks above. The two import node
    /// kinds share behaviour only at the Compound level.
    /// </summary>
    [DelegateRequest(2, 506, VisitorRequest.Visit)]
    protected virtual void VisitCommonImportInModOrHoldFree(TdsCommonImportInModOrHoldFree node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 506, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCommonImportInModOrHoldFree(TdsCommonImportInModOrHoldFree node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 506, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCommonImportInModOrHoldFree(TdsCommonImportInModOrHoldFree node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 506, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCommonImportInModOrHoldFree(TdsCommonImportInModOrHoldFree node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 506, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCommonImportInModOrHoldFree(TdsCommonImportInModOrHoldFree node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    #endregion

    #region NodeCommonImportPart

    /// <summary>
    /// Overriding a hook here affects only TdsCommonImportPart nodes. Overriding one of the
    /// Compound hooks it calls also affects every sibling node kind that forwards there.
    /// </summary>
    [DelegateRequest(2, 507, VisitorRequest.Visit)]
    protected virtual void VisitCommonImportPart(TdsCommonImportPart node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 507, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCommonImportPart(TdsCommonImportPart node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 507, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCommonImportPart(TdsCommonImportPart node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 507, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCommonImportPart(TdsCommonImportPart node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 507, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCommonImportPart(TdsCommonImportPart node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    #endregion

    #region NodeCommonQuoteOption

    /// <summary>
    /// Quote-option hooks add nothing of their own. With no overrides, each call ends in an empty
    /// Compound body and leaves the context unchanged.
    /// </summary>
    [DelegateRequest(2, 508, VisitorRequest.Visit)]
    protected virtual void VisitCommonQuoteOption(TdsCommonQuoteOption node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 508, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCommonQuoteOption(TdsCommonQuoteOption node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 508, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCommonQuoteOption(TdsCommonQuoteOption node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 508, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCommonQuoteOption(TdsCommonQuoteOption node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 508, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCommonQuoteOption(TdsCommonQuoteOption node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    #endregion

    #region NodeCommonTrimOption

    /// <summary>
    /// The trim-option hooks follow the same pattern as the quote-option hooks. They can be told
    /// apart only by overriding these specific methods, because at the Compound level both arrive
    /// as TdsCompound.
    /// </summary>
    [DelegateRequest(2, 509, VisitorRequest.Visit)]
    protected virtual void VisitCommonTrimOption(TdsCommonTrimOption node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 509, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCommonTrimOption(TdsCommonTrimOption node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 509, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCommonTrimOption(TdsCommonTrimOption node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 509, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCommonTrimOption(TdsCommonTrimOption node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 509, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCommonTrimOption(TdsCommonTrimOption node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    #endregion

    #region NodeStatusCodeKeyWord

    /// <summary>
    /// Status-code keyword hooks pass through the Expr hooks before reaching Compound, which gives
    /// a derived class two levels at which to step in.
    /// </summary>
    [DelegateRequest(2, 510, VisitorRequest.Visit)]
    protected virtual void VisitStatusCodeKeyWord(TdsStatusCodeKeyWord node, TContext ctx)
    {
        // Example with no overrides: VisitStatusCodeKeyWord calls VisitExpr, which calls
        // VisitCompound, whose body is empty, so the visit has no effect. Overriding only
        // VisitExpr changes the result for both expression nodes and status-code keywords.
        this.VisitExpr(node, ctx);
    }

    [DelegateRequest(2, 510, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStatusCodeKeyWord(TdsStatusCodeKeyWord node, TContext ctx)
    {
        this.BeforeChildrenExpr(node, ctx);
    }

    [DelegateRequest(2, 510, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStatusCodeKeyWord(TdsStatusCodeKeyWord node, TContext ctx)
    {
        this.AfterChildrenExpr(node, ctx);
    }

    [DelegateRequest(2, 510, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStatusCodeKeyWord(TdsStatusCodeKeyWord node, TContext ctx)
    {
        this.EnterNodeExpr(node, ctx);
    }

    [DelegateRequest(2, 510, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStatusCodeKeyWord(TdsStatusCodeKeyWord node, TContext ctx)
    {
        this.ExitNodeExpr(node, ctx);
    }

    #endregion

    #region NodeExpr

    /// <summary>
    /// Expr hooks serve TdsExpr directly and TdsStatusCodeKeyWord through the calls above. Removing
    /// a forwarding call here would cut both off from the Compound hooks.
    /// </summary>
    [DelegateRequest(2, 511, VisitorRequest.Visit)]
    protected virtual void VisitExpr(TdsExpr node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 511, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExpr(TdsExpr node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 511, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExpr(TdsExpr node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 511, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExpr(TdsExpr node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 511, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExpr(TdsExpr node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    #endregion

    #region NodeFEExportOption

    /// <summary>
    /// Export-option hooks forward to Compound with no intermediate level, unlike the Expr chain.
    /// </summary>
    [DelegateRequest(2, 512, VisitorRequest.Visit)]
    protected virtual void VisitFEExportOption(TdsFEExportOption node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 512, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFEExportOption(TdsFEExportOption node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 512, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFEExportOption(TdsFEExportOption node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 512, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFEExportOption(TdsFEExportOption node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 512, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFEExportOption(TdsFEExportOption node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    #endregion

    #region NodeFLSetRecordOption

    /// <summary>
    /// Each of the five hooks forwards only to its own Compound counterpart, so the hook kind the
    /// walker requests is preserved all the way down.
    /// </summary>
    [DelegateRequest(2, 513, VisitorRequest.Visit)]
    protected virtual void VisitFLSetRecordOption(TdsFLSetRecordOption node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 513, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLSetRecordOption(TdsFLSetRecordOption node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 513, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLSetRecordOption(TdsFLSetRecordOption node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 513, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLSetRecordOption(TdsFLSetRecordOption node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 513, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLSetRecordOption(TdsFLSetRecordOption node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    #endregion

    #region NodeFLDefineAssign

    /// <summary>
    /// The define-assign hooks do not go through the Expr or Stat hooks. An override of VisitExpr
    /// or EnterNodeStat does not reach these nodes; only a Compound-level or a specific override
    /// does.
    /// </summary>
    [DelegateRequest(2, 514, VisitorRequest.Visit)]
    protected virtual void VisitFLDefineAssign(TdsFLDefineAssign node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 514, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLDefineAssign(TdsFLDefineAssign node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 514, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLDefineAssign(TdsFLDefineAssign node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 514, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLDefineAssign(TdsFLDefineAssign node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 514, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLDefineAssign(TdsFLDefineAssign node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    #endregion

    #region NodeFLNotifyMode

    /// <summary>
    /// FL notify-mode hooks and the ML notify-mode hooks below meet only at the Compound hooks. A
    /// single override that reaches both notify kinds therefore has to sit at the Compound level.
    /// </summary>
    [DelegateRequest(2, 515, VisitorRequest.Visit)]
    protected virtual void VisitFLNotifyMode(TdsFLNotifyMode node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 515, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFLNotifyMode(TdsFLNotifyMode node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 515, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFLNotifyMode(TdsFLNotifyMode node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 515, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFLNotifyMode(TdsFLNotifyMode node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 515, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFLNotifyMode(TdsFLNotifyMode node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    #endregion

    #region NodeAtom

    /// <summary>
    /// Atom hooks are chain ends with empty bodies, and no other hook here forwards to them. Atom
    /// handling therefore stays separate from the Compound chain that most other node kinds share.
    /// </summary>
    [DelegateRequest(2, 516, VisitorRequest.Visit)]
    protected virtual void VisitAtom(TdsAtom node, TContext ctx)
    {
    }

    [DelegateRequest(2, 516, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAtom(TdsAtom node, TContext ctx)
    {
    }

    [DelegateRequest(2, 516, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAtom(TdsAtom node, TContext ctx)
    {
    }

    /// <summary>
    /// Enter and exit for atoms are independent no-ops. An override of one does not need a base
    /// call, because the base does nothing.
    /// </summary>
    [DelegateRequest(2, 516, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAtom(TdsAtom node, TContext ctx)
    {
    }

    [DelegateRequest(2, 516, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAtom(TdsAtom node, TContext ctx)
    {
    }

    #endregion

    #region NodeCompound

    /// <summary>
    /// Compound hooks are the common end of most chains in this class. Their empty bodies make them
    /// the default no-op, so an override that skips the base call loses nothing, yet any override
    /// here runs for every node kind that forwards to it.
    /// </summary>
    [DelegateRequest(2, 517, VisitorRequest.Visit)]
    protected virtual void VisitCompound(TdsCompound node, TContext ctx)
    {
    }

    [DelegateRequest(2, 517, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCompound(TdsCompound node, TContext ctx)
    {
    }

    /// <summary>
    /// AfterChildrenCompound is reached from the AfterChildren hook of each forwarding node kind,
    /// so logic placed here sees those node kinds once their AfterChildren hook is requested.
    /// </summary>
    [DelegateRequest(2, 517, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCompound(TdsCompound node, TContext ctx)
    {
    }

    /// <summary>
    /// The enter and exit chains are independent. An override that stores state in ctx on
    /// EnterNodeCompound gets the matching ExitNodeCompound call only for node kinds whose exit
    /// hook also forwards here.
    /// </summary>
    [DelegateRequest(2, 517, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCompound(TdsCompound node, TContext ctx)
    {
    }

    [DelegateRequest(2, 517, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCompound(TdsCompound node, TContext ctx)
    {
    }

    #endregion

    #region NodeMLBeginOption

    /// <summary>
    /// ML begin-option hooks forward to Compound like the other option nodes. With no overrides,
    /// all five calls end in empty bodies.
    /// </summary>
    [DelegateRequest(2, 518, VisitorRequest.Visit)]
    protected virtual void VisitMLBeginOption(TdsMLBeginOption node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 518, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMLBeginOption(TdsMLBeginOption node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 518, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMLBeginOption(TdsMLBeginOption node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 518, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMLBeginOption(TdsMLBeginOption node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 518, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMLBeginOption(TdsMLBeginOption node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    #endregion

    #region NodeMLDmlLabelAction

    /// <summary>
    /// The label-action hooks take the same single step to Compound. A specific override here can
    /// handle this node kind without affecting the other option nodes.
    /// </summary>
    [DelegateRequest(2, 519, VisitorRequest.Visit)]
    protected virtual void VisitMLDmlLabelAction(TdsMLDmlLabelAction node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 519, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMLDmlLabelAction(TdsMLDmlLabelAction node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 519, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMLDmlLabelAction(TdsMLDmlLabelAction node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 519, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMLDmlLabelAction(TdsMLDmlLabelAction node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(2, 519, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMLDmlLabelAction(TdsMLDmlLabelAction node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    #endregion

    #region NodeMLNotifyMode

    /// <summary>
    /// ML notify-mode hooks forward to Compound like the FL notify-mode hooks above. Both notify
    /// kinds behave the same unless one of them is overridden specifically.
    /// </summary>
    [DelegateRequest(2, 520, VisitorRequest.Visit)]
    protected virtual void VisitMLNotifyMode(TdsMLNotifyMode node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(2, 520, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMLNotifyMode(TdsMLNotifyMode node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 520, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMLNotifyMode(TdsMLNotifyMode node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(2, 520, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMLNotifyMode(TdsMLNotifyMode node, TContext ctx)
    {
        // Forwarding enter to EnterNodeCompound means any context change that an override of that
        // hook makes also happens when entering ML notify-mode nodes.
        this.EnterNodeCompound(node, ctx);
    }

    #endregion

}
