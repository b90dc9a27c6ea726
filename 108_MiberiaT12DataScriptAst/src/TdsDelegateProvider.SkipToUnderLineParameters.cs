/*
 * Sends each visitor callback for a group of script syntax tree node types to a shared handler for
 * a broader node category, so a derived provider can react to one node kind or to a whole
 * category. Every method here is a protected virtual hook tagged with DelegateRequest. The tag
 * holds a number pair that is the same across a region, plus a VisitorRequest kind that matches
 * the hook's name prefix. Each hook passes its node and context, unchanged, to the category hook
 * for the same request kind: Compound, Stat, StatWithOnOrOFF, StatWithSet or StatWithPoint. These
 * methods keep no state, so anything a traversal gathers has to travel in the TContext value
 * passed through every call.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast {
    public abstract partial class TdsDelegateProvider<TContext> : TdDelegateProvider<TContext> {

        #region TdsSkip

        /// <summary>
        /// The TdsSkip hooks carry the pair (2, 106) and send the node to the Compound category, so
        /// EnterNodeCompound and ExitNodeCompound also run for TdsSkip nodes while these methods
        /// keep their default bodies.
        /// </summary>
        [DelegateRequest(2, 106, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSkip(TdsSkip node, TContext ctx) {
            // A derived class that overrides this hook and does not call EnterNodeCompound or base
            // stops the shared compound entry logic from running for TdsSkip through this path.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// The exit counterpart of the hook above uses the same number pair, so entry and exit for
        /// TdsSkip stay under one tag and differ only in VisitorRequest.
        /// </summary>
        [DelegateRequest(2, 106, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSkip(TdsSkip node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }
        #endregion TdsSkip

        #region TdsSkipDouble

        /// <summary>
        /// Every TdsSkipDouble hook carries the pair (2, 107), and only the VisitorRequest value
        /// differs between them. Keep the pair in step across the region when renumbering.
        /// </summary>
        [DelegateRequest(2, 107, VisitorRequest.Visit)]
        protected virtual void VisitSkipDouble(TdsSkipDouble node, TContext ctx) {
            // TdsSkipDouble goes to the StatWithOnOrOFF category, while its Parameters region
            // below goes to Compound, so the statement and its argument node reach different
            // shared handlers.
            VisitStatWithOnOrOFF(node, ctx);
        }

        /// <summary>
        /// Forwards without touching ctx, so whatever the StatWithOnOrOFF handler records before
        /// the children are processed is visible to later hooks through the same context.
        /// </summary>
        [DelegateRequest(2, 107, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSkipDouble(TdsSkipDouble node, TContext ctx) {
            BeforeChildrenStatWithOnOrOFF(node, ctx);
        }

        /// <summary>
        /// The after-children step mirrors the before-children step above. An override of only one
        /// of the two leaves the other on the shared StatWithOnOrOFF path.
        /// </summary>
        [DelegateRequest(2, 107, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSkipDouble(TdsSkipDouble node, TContext ctx) {
            AfterChildrenStatWithOnOrOFF(node, ctx);
        }

        /// <summary>
        /// The entry and exit hooks follow the same one-line forwarding as the other request kinds,
        /// with no extra work for this node type.
        /// </summary>
        [DelegateRequest(2, 107, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSkipDouble(TdsSkipDouble node, TContext ctx) {
            EnterNodeStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 107, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSkipDouble(TdsSkipDouble node, TContext ctx) {
            ExitNodeStatWithOnOrOFF(node, ctx);
        }
        #endregion TdsSkipDouble

        #region TdsSkipDoubleParameters

        /// <summary>
        /// TdsSkipDoubleParameters uses (2, 108), one above its statement's pair. Each region in
        /// this file takes the next number in the order the regions appear.
        /// </summary>
        [DelegateRequest(2, 108, VisitorRequest.Visit)]
        protected virtual void VisitSkipDoubleParameters(TdsSkipDoubleParameters node, TContext ctx) {
            // Parameters nodes are treated as plain compounds, so any generic child handling in
            // VisitCompound applies to them unchanged.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 108, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSkipDoubleParameters(TdsSkipDoubleParameters node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 108, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSkipDoubleParameters(TdsSkipDoubleParameters node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 108, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSkipDoubleParameters(TdsSkipDoubleParameters node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 108, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSkipDoubleParameters(TdsSkipDoubleParameters node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }
        #endregion TdsSkipDoubleParameters

        #region TdsSkipLine

        /// <summary>
        /// TdsSkipLine, tagged (2, 109), follows the same StatWithOnOrOFF routing as TdsSkipDouble.
        /// A change to the shared category handler therefore affects both statements at once.
        /// </summary>
        [DelegateRequest(2, 109, VisitorRequest.Visit)]
        protected virtual void VisitSkipLine(TdsSkipLine node, TContext ctx) {
            // Calling the category method directly, rather than base, means an override of
            // VisitStatWithOnOrOFF in a derived class is still honoured here.
            VisitStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 109, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSkipLine(TdsSkipLine node, TContext ctx) {
            BeforeChildrenStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 109, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSkipLine(TdsSkipLine node, TContext ctx) {
            AfterChildrenStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 109, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSkipLine(TdsSkipLine node, TContext ctx) {
            EnterNodeStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 109, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSkipLine(TdsSkipLine node, TContext ctx) {
            ExitNodeStatWithOnOrOFF(node, ctx);
        }
        #endregion TdsSkipLine

        #region TdsSkipLineParameters

        /// <summary>
        /// TdsSkipLineParameters, tagged (2, 110), is handled exactly like TdsSkipDoubleParameters:
        /// all hooks go to the Compound category.
        /// </summary>
        [DelegateRequest(2, 110, VisitorRequest.Visit)]
        protected virtual void VisitSkipLineParameters(TdsSkipLineParameters node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 110, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSkipLineParameters(TdsSkipLineParameters node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 110, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSkipLineParameters(TdsSkipLineParameters node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 110, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSkipLineParameters(TdsSkipLineParameters node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 110, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSkipLineParameters(TdsSkipLineParameters node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }
        #endregion TdsSkipLineParameters

        #region TdsStatementIndependence

        /// <summary>
        /// TdsStatementIndependence, tagged (2, 111), is another StatWithOnOrOFF statement. Unlike
        /// SkipLine and SkipDouble, it has no Parameters region following it in this file.
        /// </summary>
        [DelegateRequest(2, 111, VisitorRequest.Visit)]
        protected virtual void VisitStatementIndependence(TdsStatementIndependence node, TContext ctx) {
            // The node reaches the shared handler only through this call, so a derived override
            // must call VisitStatWithOnOrOFF or base to keep the common on/off handling.
            VisitStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 111, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStatementIndependence(TdsStatementIndependence node, TContext ctx) {
            BeforeChildrenStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 111, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStatementIndependence(TdsStatementIndependence node, TContext ctx) {
            AfterChildrenStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 111, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStatementIndependence(TdsStatementIndependence node, TContext ctx) {
            EnterNodeStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 111, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStatementIndependence(TdsStatementIndependence node, TContext ctx) {
            ExitNodeStatWithOnOrOFF(node, ctx);
        }
        #endregion TdsStatementIndependence

        #region TdsStatementSColon

        /// <summary>
        /// TdsStatementSColon, tagged (2, 112), is the only node type here routed to the general
        /// Stat category rather than to a more specific statement category or to Compound.
        /// </summary>
        [DelegateRequest(2, 112, VisitorRequest.Visit)]
        protected virtual void VisitStatementSColon(TdsStatementSColon node, TContext ctx) {
            // Because it goes to VisitStat directly, this node skips whatever the StatWithOnOrOFF,
            // StatWithSet and StatWithPoint hooks would add for other statements.
            VisitStat(node, ctx);
        }

        [DelegateRequest(2, 112, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStatementSColon(TdsStatementSColon node, TContext ctx) {
            // The before-children step stays on the Stat category too, so the Stat handlers see
            // this node type for every request kind.
            BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(2, 112, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStatementSColon(TdsStatementSColon node, TContext ctx) {
            AfterChildrenStat(node, ctx);
        }

        [DelegateRequest(2, 112, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStatementSColon(TdsStatementSColon node, TContext ctx) {
            EnterNodeStat(node, ctx);
        }

        [DelegateRequest(2, 112, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStatementSColon(TdsStatementSColon node, TContext ctx) {
            ExitNodeStat(node, ctx);
        }
        #endregion TdsStatementSColon

        #region TdsSuppress

        /// <summary>
        /// TdsSuppress, tagged (2, 113), returns to StatWithOnOrOFF routing and is followed by its
        /// own Parameters region.
        /// </summary>
        [DelegateRequest(2, 113, VisitorRequest.Visit)]
        protected virtual void VisitSuppress(TdsSuppress node, TContext ctx) {
            VisitStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 113, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSuppress(TdsSuppress node, TContext ctx) {
            BeforeChildrenStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 113, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSuppress(TdsSuppress node, TContext ctx) {
            AfterChildrenStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 113, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSuppress(TdsSuppress node, TContext ctx) {
            EnterNodeStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 113, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSuppress(TdsSuppress node, TContext ctx) {
            ExitNodeStatWithOnOrOFF(node, ctx);
        }
        #endregion TdsSuppress

        #region TdsSuppressParameters

        /// <summary>
        /// TdsSuppressParameters, tagged (2, 114), sends all of its hooks to Compound, like the
        /// other Parameters nodes.
        /// </summary>
        [DelegateRequest(2, 114, VisitorRequest.Visit)]
        protected virtual void VisitSuppressParameters(TdsSuppressParameters node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 114, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSuppressParameters(TdsSuppressParameters node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 114, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSuppressParameters(TdsSuppressParameters node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 114, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSuppressParameters(TdsSuppressParameters node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 114, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSuppressParameters(TdsSuppressParameters node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }
        #endregion TdsSuppressParameters

        #region TdsTdp

        /// <summary>
        /// TdsTdp, tagged (2, 115), is routed to the StatWithSet category, which it shares with
        /// TdsTimemsg in the next region.
        /// </summary>
        [DelegateRequest(2, 115, VisitorRequest.Visit)]
        protected virtual void VisitTdp(TdsTdp node, TContext ctx) {
            // A derived class can handle both TdsTdp and TdsTimemsg in one place by overriding
            // VisitStatWithSet. It overrides VisitTdp only when TdsTdp alone needs different
            // treatment.
            VisitStatWithSet(node, ctx);
        }

        [DelegateRequest(2, 115, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTdp(TdsTdp node, TContext ctx) {
            BeforeChildrenStatWithSet(node, ctx);
        }

        [DelegateRequest(2, 115, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTdp(TdsTdp node, TContext ctx) {
            AfterChildrenStatWithSet(node, ctx);
        }

        [DelegateRequest(2, 115, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTdp(TdsTdp node, TContext ctx) {
            EnterNodeStatWithSet(node, ctx);
        }

        [DelegateRequest(2, 115, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTdp(TdsTdp node, TContext ctx) {
            ExitNodeStatWithSet(node, ctx);
        }
        #endregion TdsTdp

        #region TdsTimemsg

        /// <summary>
        /// TdsTimemsg, tagged (2, 116), uses the same StatWithSet forwarding for all request kinds
        /// as TdsTdp above.
        /// </summary>
        [DelegateRequest(2, 116, VisitorRequest.Visit)]
        protected virtual void VisitTimemsg(TdsTimemsg node, TContext ctx) {
            VisitStatWithSet(node, ctx);
        }

        [DelegateRequest(2, 116, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimemsg(TdsTimemsg node, TContext ctx) {
            BeforeChildrenStatWithSet(node, ctx);
        }

        [DelegateRequest(2, 116, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimemsg(TdsTimemsg node, TContext ctx) {
            AfterChildrenStatWithSet(node, ctx);
        }

        [DelegateRequest(2, 116, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimemsg(TdsTimemsg node, TContext ctx) {
            EnterNodeStatWithSet(node, ctx);
        }

        [DelegateRequest(2, 116, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimemsg(TdsTimemsg node, TContext ctx) {
            ExitNodeStatWithSet(node, ctx);
        }
        #endregion TdsTimemsg

        #region TdsTitleDashes

        /// <summary>
        /// TdsTitleDashes, tagged (2, 117), uses StatWithOnOrOFF routing and is followed by its
        /// Parameters region, tagged 118.
        /// </summary>
        [DelegateRequest(2, 117, VisitorRequest.Visit)]
        protected virtual void VisitTitleDashes(TdsTitleDashes node, TContext ctx) {
            VisitStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 117, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTitleDashes(TdsTitleDashes node, TContext ctx) {
            BeforeChildrenStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 117, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTitleDashes(TdsTitleDashes node, TContext ctx) {
            AfterChildrenStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 117, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTitleDashes(TdsTitleDashes node, TContext ctx) {
            EnterNodeStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 117, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTitleDashes(TdsTitleDashes node, TContext ctx) {
            ExitNodeStatWithOnOrOFF(node, ctx);
        }
        #endregion TdsTitleDashes

        #region TdsTitleDashesParameters

        /// <summary>
        /// TdsTitleDashesParameters sends every hook to Compound, matching the other Parameters
        /// regions.
        /// </summary>
        [DelegateRequest(2, 118, VisitorRequest.Visit)]
        protected virtual void VisitTitleDashesParameters(TdsTitleDashesParameters node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 118, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTitleDashesParameters(TdsTitleDashesParameters node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 118, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTitleDashesParameters(TdsTitleDashesParameters node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 118, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTitleDashesParameters(TdsTitleDashesParameters node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 118, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTitleDashesParameters(TdsTitleDashesParameters node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }
        #endregion TdsTitleDashesParameters

        #region TdsTitles

        /// <summary>
        /// TdsTitles, tagged (2, 119), is a StatWithOnOrOFF statement with no Parameters region
        /// after it.
        /// </summary>
        [DelegateRequest(2, 119, VisitorRequest.Visit)]
        protected virtual void VisitTitles(TdsTitles node, TContext ctx) {
            VisitStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 119, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTitles(TdsTitles node, TContext ctx) {
            BeforeChildrenStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 119, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTitles(TdsTitles node, TContext ctx) {
            AfterChildrenStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 119, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTitles(TdsTitles node, TContext ctx) {
            EnterNodeStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 119, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTitles(TdsTitles node, TContext ctx) {
            ExitNodeStatWithOnOrOFF(node, ctx);
        }
        #endregion TdsTitles

        #region TdsTmsmmsg

        /// <summary>
        /// TdsTmsmmsg, tagged (2, 120), is routed to the StatWithPoint category, which it shares
        /// with TdsTso further down.
        /// </summary>
        [DelegateRequest(2, 120, VisitorRequest.Visit)]
        protected virtual void VisitTmsmmsg(TdsTmsmmsg node, TContext ctx) {
            // Overriding VisitStatWithPoint in a derived class affects both TdsTmsmmsg and TdsTso
            // while their own hooks keep this forwarding body.
            VisitStatWithPoint(node, ctx);
        }

        [DelegateRequest(2, 120, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTmsmmsg(TdsTmsmmsg node, TContext ctx) {
            BeforeChildrenStatWithPoint(node, ctx);
        }

        [DelegateRequest(2, 120, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTmsmmsg(TdsTmsmmsg node, TContext ctx) {
            AfterChildrenStatWithPoint(node, ctx);
        }

        [DelegateRequest(2, 120, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTmsmmsg(TdsTmsmmsg node, TContext ctx) {
            EnterNodeStatWithPoint(node, ctx);
        }

        [DelegateRequest(2, 120, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTmsmmsg(TdsTmsmmsg node, TContext ctx) {
            ExitNodeStatWithPoint(node, ctx);
        }
        #endregion TdsTmsmmsg

        #region TdsTotCols

        /// <summary>
        /// TdsTotCols, tagged (2, 121), is sent to Compound even though it is not a Parameters
        /// node, so it gets generic compound handling for all request kinds.
        /// </summary>
        [DelegateRequest(2, 121, VisitorRequest.Visit)]
        protected virtual void VisitTotCols(TdsTotCols node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 121, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTotCols(TdsTotCols node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 121, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTotCols(TdsTotCols node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 121, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTotCols(TdsTotCols node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 121, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTotCols(TdsTotCols node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }
        #endregion TdsTotCols

        #region TdsTrimTrailingSpaces

        /// <summary>
        /// TdsTrimTrailingSpaces, tagged (2, 122), follows the same StatWithOnOrOFF routing as the
        /// other on/off statements in this file.
        /// </summary>
        [DelegateRequest(2, 122, VisitorRequest.Visit)]
        protected virtual void VisitTrimTrailingSpaces(TdsTrimTrailingSpaces node, TContext ctx) {
            VisitStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 122, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTrimTrailingSpaces(TdsTrimTrailingSpaces node, TContext ctx) {
            BeforeChildrenStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 122, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTrimTrailingSpaces(TdsTrimTrailingSpaces node, TContext ctx) {
            AfterChildrenStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 122, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTrimTrailingSpaces(TdsTrimTrailingSpaces node, TContext ctx) {
            EnterNodeStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 122, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTrimTrailingSpaces(TdsTrimTrailingSpaces node, TContext ctx) {
            ExitNodeStatWithOnOrOFF(node, ctx);
        }
        #endregion TdsTrimTrailingSpaces

        #region TdsTso

        /// <summary>
        /// TdsTso, tagged (2, 123), uses StatWithPoint routing. For a Visit request, the call path
        /// is VisitTso to VisitStatWithPoint, with ctx unchanged.
        /// </summary>
        [DelegateRequest(2, 123, VisitorRequest.Visit)]
        protected virtual void VisitTso(TdsTso node, TContext ctx) {
            VisitStatWithPoint(node, ctx);
        }

        [DelegateRequest(2, 123, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTso(TdsTso node, TContext ctx) {
            BeforeChildrenStatWithPoint(node, ctx);
        }

        [DelegateRequest(2, 123, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTso(TdsTso node, TContext ctx) {
            AfterChildrenStatWithPoint(node, ctx);
        }

        [DelegateRequest(2, 123, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTso(TdsTso node, TContext ctx) {
            EnterNodeStatWithPoint(node, ctx);
        }

        [DelegateRequest(2, 123, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTso(TdsTso node, TContext ctx) {
            // Worked example: a TdsTso node's ExitNode callback is the method tagged (2, 123,
            // ExitNode). It runs ExitNodeTso, which calls ExitNodeStatWithPoint(node, ctx). Any
            // result is left in ctx, because the hook returns nothing.
            ExitNodeStatWithPoint(node, ctx);
        }
        #endregion TdsTso

        #region TdsUnderLine

        /// <summary>
        /// TdsUnderLine, tagged (2, 124), is the last StatWithOnOrOFF statement in this file and is
        /// followed by its Parameters region.
        /// </summary>
        [DelegateRequest(2, 124, VisitorRequest.Visit)]
        protected virtual void VisitUnderLine(TdsUnderLine node, TContext ctx) {
            VisitStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 124, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnderLine(TdsUnderLine node, TContext ctx) {
            BeforeChildrenStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 124, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnderLine(TdsUnderLine node, TContext ctx) {
            AfterChildrenStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 124, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnderLine(TdsUnderLine node, TContext ctx) {
            EnterNodeStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 124, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnderLine(TdsUnderLine node, TContext ctx) {
            ExitNodeStatWithOnOrOFF(node, ctx);
        }
        #endregion TdsUnderLine

        #region TdsUnderLineParameters

        /// <summary>
        /// TdsUnderLineParameters takes the pair (2, 125), the highest in this file, and sends its
        /// Visit hook to Compound, like the other Parameters nodes.
        /// </summary>
        [DelegateRequest(2, 125, VisitorRequest.Visit)]
        protected virtual void VisitUnderLineParameters(TdsUnderLineParameters node, TContext ctx) {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 125, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnderLineParameters(TdsUnderLineParameters node, TContext ctx) {
            // The before-children hook forwards to BeforeChildrenCompound with the same node and
            // context, keeping this node on the shared compound path.
            BeforeChildrenCompound(node, ctx);
        }
        #endregion TdsUnderLineParameters

    }
}
