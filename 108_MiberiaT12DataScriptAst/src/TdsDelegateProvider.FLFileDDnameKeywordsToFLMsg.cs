/*
 * Routes a set of script AST node types to the visitor callbacks of a broader node category, so
 * these nodes get default handling without their own logic. Each hook is a protected virtual
 * method tagged with DelegateRequestAttribute. The attribute's first argument is 2 throughout, and
 * its second number is shared by all hooks of one node type. Its VisitorRequest value names the
 * stage: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Each hook passes its node
 * and ctx unchanged to the same stage of a category handler: Keyword, Compound, Stat,
 * StatWithPoint or FLDefineAssign. No state is kept here. A subclass changes one node type by
 * overriding its hook, or a whole category by overriding the category handler.
 */
using System.Runtime.ExceptionServices;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using AST = Zenletia.Common.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
    public abstract partial class TdsDelegateProvider<TContext> : TdDelegateProvider<TContext>
    {
    
        /// <summary>
        /// The TdsFLFileDDnameKeywords hooks, all tagged 483, forward to the Keyword handlers, so
        /// this node is treated like any other keyword unless one of these five is overridden. The
        /// node is passed as-is, so the Keyword handler sees it only through its own parameter
        /// type. A subclass that needs members specific to this node type must override here rather
        /// than in VisitKeyword.
        /// </summary>
        [DelegateRequestAttribute(2,483,VisitorRequest.Visit)]
        protected virtual void VisitFLFileDDnameKeywords(TdsFLFileDDnameKeywords node, TContext ctx) {
            // An override that skips this call also skips whatever a subclass put into
            // VisitKeyword, for this node type only.
            VisitKeyword(node, ctx);
        }
        [DelegateRequestAttribute(2,483,VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFLFileDDnameKeywords(TdsFLFileDDnameKeywords node, TContext ctx) {
            BeforeChildrenKeyword(node, ctx);
        }
        [DelegateRequestAttribute(2,483,VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFLFileDDnameKeywords(TdsFLFileDDnameKeywords node, TContext ctx) {
            AfterChildrenKeyword(node, ctx);
        }
        [DelegateRequestAttribute(2,483,VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFLFileDDnameKeywords(TdsFLFileDDnameKeywords node, TContext ctx) {
            EnterNodeKeyword(node, ctx);
        }
        [DelegateRequestAttribute(2,483,VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFLFileDDnameKeywords(TdsFLFileDDnameKeywords node, TContext ctx) {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// TdsFLHighOrMediumKeyword follows the same keyword routing under number 484, stage for
        /// stage. A change made to one stage of keyword handling therefore reaches this node too,
        /// unless its own hook is overridden.
        /// </summary>
        [DelegateRequestAttribute(2,484,VisitorRequest.Visit)]
        protected virtual void VisitFLHighOrMediumKeyword(TdsFLHighOrMediumKeyword node, TContext ctx) {
            VisitKeyword(node, ctx);
        }
        [DelegateRequestAttribute(2,484,VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFLHighOrMediumKeyword(TdsFLHighOrMediumKeyword node, TContext ctx) {
            BeforeChildrenKeyword(node, ctx);
        }
        [DelegateRequestAttribute(2,484,VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFLHighOrMediumKeyword(TdsFLHighOrMediumKeyword node, TContext ctx) {
            AfterChildrenKeyword(node, ctx);
        }
        [DelegateRequestAttribute(2,484,VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFLHighOrMediumKeyword(TdsFLHighOrMediumKeyword node, TContext ctx) {
            EnterNodeKeyword(node, ctx);
        }
        [DelegateRequestAttribute(2,484,VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFLHighOrMediumKeyword(TdsFLHighOrMediumKeyword node, TContext ctx) {
            ExitNodeKeyword(node, ctx);
        }


        /// <summary>
        /// TdsFLLogOffOrQuitKeyword, number 485, also falls back to the Keyword handlers. The
        /// similarly named TdsFLLogOffOrQuit further down goes to the Stat handlers instead, so by
        /// default the two are handled by different categories.
        /// </summary>
        [DelegateRequestAttribute(2,485,VisitorRequest.Visit)]
        protected virtual void VisitFLLogOffOrQuitKeyword(TdsFLLogOffOrQuitKeyword node, TContext ctx) {
            VisitKeyword(node, ctx);
        }
        [DelegateRequestAttribute(2,485,VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFLLogOffOrQuitKeyword(TdsFLLogOffOrQuitKeyword node, TContext ctx) {
            BeforeChildrenKeyword(node, ctx);
        }
        [DelegateRequestAttribute(2,485,VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFLLogOffOrQuitKeyword(TdsFLLogOffOrQuitKeyword node, TContext ctx) {
            AfterChildrenKeyword(node, ctx);
        }
        [DelegateRequestAttribute(2,485,VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFLLogOffOrQuitKeyword(TdsFLLogOffOrQuitKeyword node, TContext ctx) {
            EnterNodeKeyword(node, ctx);
        }
        [DelegateRequestAttribute(2,485,VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFLLogOffOrQuitKeyword(TdsFLLogOffOrQuitKeyword node, TContext ctx) {
            ExitNodeKeyword(node, ctx);
        }
        /// <summary>
        /// For TdsFLDelimiterOrLiteral, number 192, the hooks here are AfterChildren, EnterNode and
        /// ExitNode. Each forwards to the Compound handler of the same stage.
        /// </summary>
        [DelegateRequestAttribute(2,192,VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFLDelimiterOrLiteral(TdsFLDelimiterOrLiteral node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequestAttribute(2,192,VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFLDelimiterOrLiteral(TdsFLDelimiterOrLiteral node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequestAttribute(2,192,VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFLDelimiterOrLiteral(TdsFLDelimiterOrLiteral node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// TdsFLEndLoading, number 193, uses the Stat handlers. It shares them with FLErrLimit,
        /// FLHelp, FLHelpTable, FLLogOffOrQuit and FLLogOn in this class part. Overriding
        /// VisitStat, for example, changes the Visit stage for all six at once, unless their own
        /// hooks are overridden.
        /// </summary>
        [DelegateRequestAttribute(2,193,VisitorRequest.Visit)]
        protected virtual void VisitFLEndLoading(TdsFLEndLoading node, TContext ctx) {
            // Passes the node on unchanged; nothing in these hooks reads the node's members.
            VisitStat(node, ctx);
        }
        [DelegateRequestAttribute(2,193,VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFLEndLoading(TdsFLEndLoading node, TContext ctx) {
            BeforeChildrenStat(node, ctx);
        }
        [DelegateRequestAttribute(2,193,VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFLEndLoading(TdsFLEndLoading node, TContext ctx) {
            AfterChildrenStat(node, ctx);
        }
        [DelegateRequestAttribute(2,193,VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFLEndLoading(TdsFLEndLoading node, TContext ctx) {
            EnterNodeStat(node, ctx);
        }
        [DelegateRequestAttribute(2,193,VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFLEndLoading(TdsFLEndLoading node, TContext ctx) {
            ExitNodeStat(node, ctx);
        }
        /// <summary>
        /// TdsFLErrLimit, number 194, is one more node routed to Stat. A visitor that needs this
        /// node's own members must override a hook and read them from node before, or instead of,
        /// calling the Stat handler.
        /// </summary>
        [DelegateRequestAttribute(2,194,VisitorRequest.Visit)]
        protected virtual void VisitFLErrLimit(TdsFLErrLimit node, TContext ctx) {
            VisitStat(node, ctx);
        }
        [DelegateRequestAttribute(2,194,VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFLErrLimit(TdsFLErrLimit node, TContext ctx) {
            BeforeChildrenStat(node, ctx);
        }
        [DelegateRequestAttribute(2,194,VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFLErrLimit(TdsFLErrLimit node, TContext ctx) {
            AfterChildrenStat(node, ctx);
        }
        [DelegateRequestAttribute(2,194,VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFLErrLimit(TdsFLErrLimit node, TContext ctx) {
            EnterNodeStat(node, ctx);
        }
        [DelegateRequestAttribute(2,194,VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFLErrLimit(TdsFLErrLimit node, TContext ctx) {
            ExitNodeStat(node, ctx);
        }
        /// <summary>
        /// TdsFLExit, number 195, is routed to Compound, not Stat. Through these hooks, then, it
        /// never reaches VisitStat, and a Stat override alone does not change its handling. The
        /// related TdsFLExitKeyword is routed to Keyword instead.
        /// </summary>
        [DelegateRequestAttribute(2,195,VisitorRequest.Visit)]
        protected virtual void VisitFLExit(TdsFLExit node, TContext ctx) {
            VisitCompound(node, ctx);
        }
        [DelegateRequestAttribute(2,195,VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFLExit(TdsFLExit node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequestAttribute(2,195,VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFLExit(TdsFLExit node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequestAttribute(2,195,VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFLExit(TdsFLExit node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequestAttribute(2,195,VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFLExit(TdsFLExit node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// TdsFLExitKeyword, number 482, sits between the 195 and 196 groups. The number is carried
        /// by the attribute, not by the method's place in the file. Its five hooks forward to
        /// Keyword, as the other keyword nodes' hooks do.
        /// </summary>
        [DelegateRequestAttribute(2,482,VisitorRequest.Visit)]
        protected virtual void VisitFLExitKeyword(TdsFLExitKeyword node, TContext ctx) {
            VisitKeyword(node, ctx);
        }
        [DelegateRequestAttribute(2,482,VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFLExitKeyword(TdsFLExitKeyword node, TContext ctx) {
            BeforeChildrenKeyword(node, ctx);
        }
        [DelegateRequestAttribute(2,482,VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFLExitKeyword(TdsFLExitKeyword node, TContext ctx) {
            AfterChildrenKeyword(node, ctx);
        }
        [DelegateRequestAttribute(2,482,VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFLExitKeyword(TdsFLExitKeyword node, TContext ctx) {
            EnterNodeKeyword(node, ctx);
        }
        [DelegateRequestAttribute(2,482,VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFLExitKeyword(TdsFLExitKeyword node, TContext ctx) {
            ExitNodeKeyword(node, ctx);
        }
        /// <summary>
        /// TdsFLFieldName, number 196, and TdsFLFieldNameSequence, number 197, both forward to
        /// Compound, so by default they receive identical handling. Telling them apart requires
        /// overriding their specific hooks, since the Compound handler gets each node through the
        /// same call.
        /// </summary>
        [DelegateRequestAttribute(2,196,VisitorRequest.Visit)]
        protected virtual void VisitFLFieldName(TdsFLFieldName node, TContext ctx) {
            VisitCompound(node, ctx);
        }
        [DelegateRequestAttribute(2,196,VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFLFieldName(TdsFLFieldName node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequestAttribute(2,196,VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFLFieldName(TdsFLFieldName node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequestAttribute(2,196,VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFLFieldName(TdsFLFieldName node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequestAttribute(2,196,VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFLFieldName(TdsFLFieldName node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// The sequence node's default matches that of a single field name; the only difference is
        /// which hook the dispatcher picks for the node type.
        /// </summary>
        [DelegateRequestAttribute(2,197,VisitorRequest.Visit)]
        protected virtual void VisitFLFieldNameSequence(TdsFLFieldNameSequence node, TContext ctx) {
            VisitCompound(node, ctx);
        }
        [DelegateRequestAttribute(2,197,VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFLFieldNameSequence(TdsFLFieldNameSequence node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequestAttribute(2,197,VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFLFieldNameSequence(TdsFLFieldNameSequence node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequestAttribute(2,197,VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFLFieldNameSequence(TdsFLFieldNameSequence node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequestAttribute(2,197,VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFLFieldNameSequence(TdsFLFieldNameSequence node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// TdsFLFileDDnameAssign, number 198, forwards to the FLDefineAssign hooks rather than to a
        /// category handler, which gives two levels of overriding. A subclass can override this
        /// hook for this node alone. Overriding the FLDefineAssign hook instead changes this node
        /// and TdsFLINMODAssign (201) together.
        /// </summary>
        [DelegateRequestAttribute(2,198,VisitorRequest.Visit)]
        protected virtual void VisitFLFileDDnameAssign(TdsFLFileDDnameAssign node, TContext ctx) {
            // This is a virtual call, so a subclass override of VisitFLDefineAssign runs here as
            // well.
            VisitFLDefineAssign(node, ctx);
        }
        [DelegateRequestAttribute(2,198,VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFLFileDDnameAssign(TdsFLFileDDnameAssign node, TContext ctx) {
            BeforeChildrenFLDefineAssign(node, ctx);
        }
        [DelegateRequestAttribute(2,198,VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFLFileDDnameAssign(TdsFLFileDDnameAssign node, TContext ctx) {
            AfterChildrenFLDefineAssign(node, ctx);
        }
        [DelegateRequestAttribute(2,198,VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFLFileDDnameAssign(TdsFLFileDDnameAssign node, TContext ctx) {
            EnterNodeFLDefineAssign(node, ctx);
        }
        [DelegateRequestAttribute(2,198,VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFLFileDDnameAssign(TdsFLFileDDnameAssign node, TContext ctx) {
            ExitNodeFLDefineAssign(node, ctx);
        }
        /// <summary>
        /// TdsFLHelp, number 199, and TdsFLHelpTable, number 200, have separate hooks but identical
        /// Stat routing. The two node types behave differently only once a subclass overrides one
        /// of them.
        /// </summary>
        [DelegateRequestAttribute(2,199,VisitorRequest.Visit)]
        protected virtual void VisitFLHelp(TdsFLHelp node, TContext ctx) {
            VisitStat(node, ctx);
        }
        [DelegateRequestAttribute(2,199,VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFLHelp(TdsFLHelp node, TContext ctx) {
            BeforeChildrenStat(node, ctx);
        }
        [DelegateRequestAttribute(2,199,VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFLHelp(TdsFLHelp node, TContext ctx) {
            AfterChildrenStat(node, ctx);
        }
        [DelegateRequestAttribute(2,199,VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFLHelp(TdsFLHelp node, TContext ctx) {
            EnterNodeStat(node, ctx);
        }
        [DelegateRequestAttribute(2,199,VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFLHelp(TdsFLHelp node, TContext ctx) {
            ExitNodeStat(node, ctx);
        }
        [DelegateRequestAttribute(2,200,VisitorRequest.Visit)]
        protected virtual void VisitFLHelpTable(TdsFLHelpTable node, TContext ctx) {
            VisitStat(node, ctx);
        }
        [DelegateRequestAttribute(2,200,VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFLHelpTable(TdsFLHelpTable node, TContext ctx) {
            BeforeChildrenStat(node, ctx);
        }
        [DelegateRequestAttribute(2,200,VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFLHelpTable(TdsFLHelpTable node, TContext ctx) {
            AfterChildrenStat(node, ctx);
        }
        [DelegateRequestAttribute(2,200,VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFLHelpTable(TdsFLHelpTable node, TContext ctx) {
            EnterNodeStat(node, ctx);
        }
        [DelegateRequestAttribute(2,200,VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFLHelpTable(TdsFLHelpTable node, TContext ctx) {
            ExitNodeStat(node, ctx);
        }
        /// <summary>
        /// TdsFLINMODAssign, number 201, shares the FLDefineAssign routing with
        /// TdsFLFileDDnameAssign. Both forwarding calls compile only while each node type stays
        /// assignable to the parameter type of the FLDefineAssign hooks. Changing that parameter
        /// type therefore affects both groups.
        /// </summary>
        [DelegateRequestAttribute(2,201,VisitorRequest.Visit)]
        protected virtual void VisitFLINMODAssign(TdsFLINMODAssign node, TContext ctx) {
            VisitFLDefineAssign(node, ctx);
        }
        [DelegateRequestAttribute(2,201,VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFLINMODAssign(TdsFLINMODAssign node, TContext ctx) {
            BeforeChildrenFLDefineAssign(node, ctx);
        }
        [DelegateRequestAttribute(2,201,VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFLINMODAssign(TdsFLINMODAssign node, TContext ctx) {
            AfterChildrenFLDefineAssign(node, ctx);
        }
        [DelegateRequestAttribute(2,201,VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFLINMODAssign(TdsFLINMODAssign node, TContext ctx) {
            EnterNodeFLDefineAssign(node, ctx);
        }
        [DelegateRequestAttribute(2,201,VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFLINMODAssign(TdsFLINMODAssign node, TContext ctx) {
            ExitNodeFLDefineAssign(node, ctx);
        }
        /// <summary>
        /// TdsFLLogData, number 202, and TdsFLLogMech, number 203, are routed to StatWithPoint
        /// rather than Stat. Overriding only the Stat handlers therefore does not reach them
        /// through these hooks.
        /// </summary>
        [DelegateRequestAttribute(2,202,VisitorRequest.Visit)]
        protected virtual void VisitFLLogData(TdsFLLogData node, TContext ctx) {
            // Hands the node to VisitStatWithPoint unchanged; any handling of its contents belongs
            // to that handler or to an override of this hook.
            VisitStatWithPoint(node, ctx);
        }
        [DelegateRequestAttribute(2,202,VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFLLogData(TdsFLLogData node, TContext ctx) {
            BeforeChildrenStatWithPoint(node, ctx);
        }
        [DelegateRequestAttribute(2,202,VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFLLogData(TdsFLLogData node, TContext ctx) {
            AfterChildrenStatWithPoint(node, ctx);
        }
        [DelegateRequestAttribute(2,202,VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFLLogData(TdsFLLogData node, TContext ctx) {
            EnterNodeStatWithPoint(node, ctx);
        }
        [DelegateRequestAttribute(2,202,VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFLLogData(TdsFLLogData node, TContext ctx) {
            ExitNodeStatWithPoint(node, ctx);
        }
        [DelegateRequestAttribute(2,203,VisitorRequest.Visit)]
        protected virtual void VisitFLLogMech(TdsFLLogMech node, TContext ctx) {
            VisitStatWithPoint(node, ctx);
        }
        [DelegateRequestAttribute(2,203,VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFLLogMech(TdsFLLogMech node, TContext ctx) {
            BeforeChildrenStatWithPoint(node, ctx);
        }
        [DelegateRequestAttribute(2,203,VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFLLogMech(TdsFLLogMech node, TContext ctx) {
            AfterChildrenStatWithPoint(node, ctx);
        }
        [DelegateRequestAttribute(2,203,VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFLLogMech(TdsFLLogMech node, TContext ctx) {
            EnterNodeStatWithPoint(node, ctx);
        }
        [DelegateRequestAttribute(2,203,VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFLLogMech(TdsFLLogMech node, TContext ctx) {
            ExitNodeStatWithPoint(node, ctx);
        }
        /// <summary>
        /// TdsFLLogOffOrQuit, number 204, and TdsFLLogOn, number 205, both take the Stat route.
        /// With no overrides, they are handled the same as each other and as FLEndLoading.
        /// </summary>
        [DelegateRequestAttribute(2,204,VisitorRequest.Visit)]
        protected virtual void VisitFLLogOffOrQuit(TdsFLLogOffOrQuit node, TContext ctx) {
            VisitStat(node, ctx);
        }
        [DelegateRequestAttribute(2,204,VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFLLogOffOrQuit(TdsFLLogOffOrQuit node, TContext ctx) {
            BeforeChildrenStat(node, ctx);
        }
        [DelegateRequestAttribute(2,204,VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFLLogOffOrQuit(TdsFLLogOffOrQuit node, TContext ctx) {
            AfterChildrenStat(node, ctx);
        }
        [DelegateRequestAttribute(2,204,VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFLLogOffOrQuit(TdsFLLogOffOrQuit node, TContext ctx) {
            EnterNodeStat(node, ctx);
        }
        [DelegateRequestAttribute(2,204,VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFLLogOffOrQuit(TdsFLLogOffOrQuit node, TContext ctx) {
            ExitNodeStat(node, ctx);
        }
        [DelegateRequestAttribute(2,205,VisitorRequest.Visit)]
        protected virtual void VisitFLLogOn(TdsFLLogOn node, TContext ctx) {
            VisitStat(node, ctx);
        }
        [DelegateRequestAttribute(2,205,VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFLLogOn(TdsFLLogOn node, TContext ctx) {
            BeforeChildrenStat(node, ctx);
        }
        [DelegateRequestAttribute(2,205,VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFLLogOn(TdsFLLogOn node, TContext ctx) {
            AfterChildrenStat(node, ctx);
        }
        [DelegateRequestAttribute(2,205,VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFLLogOn(TdsFLLogOn node, TContext ctx) {
            EnterNodeStat(node, ctx);
        }
        [DelegateRequestAttribute(2,205,VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFLLogOn(TdsFLLogOn node, TContext ctx) {
            ExitNodeStat(node, ctx);
        }
        /// <summary>
        /// TdsFLMsg, number 206, forwards to Compound, as FLExit and FLFieldName do. Its five hooks
        /// cover every VisitorRequest stage used in this class part.
        /// </summary>
        [DelegateRequestAttribute(2,206,VisitorRequest.Visit)]
        protected virtual void VisitFLMsg(TdsFLMsg node, TContext ctx) {
            VisitCompound(node, ctx);
        }
        [DelegateRequestAttribute(2,206,VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFLMsg(TdsFLMsg node, TContext ctx) {
            BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequestAttribute(2,206,VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFLMsg(TdsFLMsg node, TContext ctx) {
            AfterChildrenCompound(node, ctx);
        }
        [DelegateRequestAttribute(2,206,VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFLMsg(TdsFLMsg node, TContext ctx) {
            EnterNodeCompound(node, ctx);
        }
        [DelegateRequestAttribute(2,206,VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFLMsg(TdsFLMsg node, TContext ctx) {
            ExitNodeCompound(node, ctx);
        }
    }
}
