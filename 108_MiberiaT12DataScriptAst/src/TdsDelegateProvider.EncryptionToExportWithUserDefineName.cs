/*
 * Routes the visitor callbacks for nineteen script node types, from TdsEncryption through
 * TdsExportWithUserDefineName, to the hooks of a broader node category. Each type gets five
 * virtual hooks, one for each VisitorRequest phase: Visit, BeforeChildren, AfterChildren,
 * EnterNode and ExitNode. Each hook carries a DelegateRequest attribute whose first argument is 2
 * and whose second argument is shared by all five hooks of that type. Every hook passes the node
 * and ctx unchanged to the same-phase hook of the broader category, so by default a node takes on
 * that category's behavior. The export nodes chain in two steps: data, DIF, indicator-data and
 * report exports pass through the ExportFile hooks, and those in turn call the Export hooks. None
 * of these methods keep state of their own, so anything carried between phases has to travel in
 * ctx.
 */
namespace Miberia.T12Data.Script.Ast
{
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using Zenletia.Common.Visitor;
    using Miberia.T12Data.Sql.Ast;

    public abstract partial class TdsDelegateProvider<TContext> : TdDelegateProvider<TContext>
    {
        /// <summary>
        /// All five Encryption hooks defer to the StatWithOnOrOFF hook of the same phase. Override
        /// these hooks to change Encryption nodes alone. Override a StatWithOnOrOFF hook instead to
        /// change Encryption, ErrorOnDBSWarning and ExportEject together, because all three route
        /// there in this file.
        /// </summary>
        [DelegateRequest(2, 11, VisitorRequest.Visit)]
        protected virtual void VisitEncryption(TdsEncryption node, TContext ctx)
        {
            // The call is virtual, so a derived class that overrides VisitStatWithOnOrOFF takes
            // over this node's Visit phase as well, without touching this method.
            VisitStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 11, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEncryption(TdsEncryption node, TContext ctx)
        {
            BeforeChildrenStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 11, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEncryption(TdsEncryption node, TContext ctx)
        {
            AfterChildrenStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 11, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEncryption(TdsEncryption node, TContext ctx)
        {
            EnterNodeStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 11, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEncryption(TdsEncryption node, TContext ctx)
        {
            ExitNodeStatWithOnOrOFF(node, ctx);
        }

        /// <summary>
        /// EnvVariableCall nodes go straight to the plain Stat hooks in every phase, as ExecuteFile
        /// does. No OnOrOFF, Set or Point step sits in between.
        /// </summary>
        [DelegateRequest(2, 12, VisitorRequest.Visit)]
        protected virtual void VisitEnvVariableCall(TdsEnvVariableCall node, TContext ctx)
        {
            VisitStat(node, ctx);
        }

        /// <summary>
        /// Each phase forwards only to its own counterpart and never to another phase's hook. That
        /// pairing lets the general handler see the phases in the same order the visitor fires
        /// them.
        /// </summary>
        [DelegateRequest(2, 12, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEnvVariableCall(TdsEnvVariableCall node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(2, 12, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEnvVariableCall(TdsEnvVariableCall node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }

        [DelegateRequest(2, 12, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEnvVariableCall(TdsEnvVariableCall node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }

        [DelegateRequest(2, 12, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEnvVariableCall(TdsEnvVariableCall node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// ErroNoParameters is handled as a compound node: each hook hands the node to the Compound
        /// hook of the same phase. ExitOnDelayOnParameter and ExitOrQuitArguments route the same
        /// way.
        /// </summary>
        [DelegateRequest(2, 13, VisitorRequest.Visit)]
        protected virtual void VisitErroNoParameters(TdsErroNoParameters node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 13, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenErroNoParameters(TdsErroNoParameters node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 13, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenErroNoParameters(TdsErroNoParameters node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode are forwarded just like the other three phases. An override that
        /// drops the forwarding call here leaves EnterNodeCompound unrun for this node type only.
        /// </summary>
        [DelegateRequest(2, 13, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeErroNoParameters(TdsErroNoParameters node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 13, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeErroNoParameters(TdsErroNoParameters node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// ErrorLevel goes through the StatWithSet hooks, which ErrorOut and ExitOnDelay also use.
        /// An override of a StatWithSet hook therefore changes all three types, except where one of
        /// them overrides its own hook for that phase.
        /// </summary>
        [DelegateRequest(2, 14, VisitorRequest.Visit)]
        protected virtual void VisitErrorLevel(TdsErrorLevel node, TContext ctx)
        {
            VisitStatWithSet(node, ctx);
        }

        [DelegateRequest(2, 14, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenErrorLevel(TdsErrorLevel node, TContext ctx)
        {
            BeforeChildrenStatWithSet(node, ctx);
        }

        [DelegateRequest(2, 14, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenErrorLevel(TdsErrorLevel node, TContext ctx)
        {
            AfterChildrenStatWithSet(node, ctx);
        }

        [DelegateRequest(2, 14, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeErrorLevel(TdsErrorLevel node, TContext ctx)
        {
            EnterNodeStatWithSet(node, ctx);
        }

        [DelegateRequest(2, 14, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeErrorLevel(TdsErrorLevel node, TContext ctx)
        {
            ExitNodeStatWithSet(node, ctx);
        }

        /// <summary>
        /// ErrorOnDBSWarning follows the same path as Encryption and ExportEject: all five of its
        /// phases end in the StatWithOnOrOFF hooks.
        /// </summary>
        [DelegateRequest(2, 15, VisitorRequest.Visit)]
        protected virtual void VisitErrorOnDBSWarning(TdsErrorOnDBSWarning node, TContext ctx)
        {
            VisitStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 15, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenErrorOnDBSWarning(TdsErrorOnDBSWarning node, TContext ctx)
        {
            BeforeChildrenStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 15, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenErrorOnDBSWarning(TdsErrorOnDBSWarning node, TContext ctx)
        {
            AfterChildrenStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 15, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeErrorOnDBSWarning(TdsErrorOnDBSWarning node, TContext ctx)
        {
            EnterNodeStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 15, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeErrorOnDBSWarning(TdsErrorOnDBSWarning node, TContext ctx)
        {
            ExitNodeStatWithOnOrOFF(node, ctx);
        }

        /// <summary>
        /// ErrorOut uses the pair (2, 16) on every phase. The second argument is the same across
        /// one type's five hooks and differs between types, so a hook group copied without changing
        /// it would give two node types the same pair.
        /// </summary>
        [DelegateRequest(2, 16, VisitorRequest.Visit)]
        protected virtual void VisitErrorOut(TdsErrorOut node, TContext ctx)
        {
            VisitStatWithSet(node, ctx);
        }

        [DelegateRequest(2, 16, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenErrorOut(TdsErrorOut node, TContext ctx)
        {
            BeforeChildrenStatWithSet(node, ctx);
        }

        [DelegateRequest(2, 16, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenErrorOut(TdsErrorOut node, TContext ctx)
        {
            AfterChildrenStatWithSet(node, ctx);
        }

        [DelegateRequest(2, 16, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeErrorOut(TdsErrorOut node, TContext ctx)
        {
            EnterNodeStatWithSet(node, ctx);
        }

        [DelegateRequest(2, 16, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeErrorOut(TdsErrorOut node, TContext ctx)
        {
            ExitNodeStatWithSet(node, ctx);
        }

        /// <summary>
        /// ExecuteFile uses the plain Stat hooks, so a Stat override reaches both ExecuteFile and
        /// EnvVariableCall nodes.
        /// </summary>
        [DelegateRequest(2, 17, VisitorRequest.Visit)]
        protected virtual void VisitExecuteFile(TdsExecuteFile node, TContext ctx)
        {
            VisitStat(node, ctx);
        }

        [DelegateRequest(2, 17, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteFile(TdsExecuteFile node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(2, 17, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteFile(TdsExecuteFile node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }

        [DelegateRequest(2, 17, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteFile(TdsExecuteFile node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }

        [DelegateRequest(2, 17, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteFile(TdsExecuteFile node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// ExitOnDelay takes the StatWithSet path, while ExitOnDelayOnParameter below takes the
        /// Compound path. Overriding the general hook of one path therefore leaves the other type
        /// unaffected.
        /// </summary>
        [DelegateRequest(2, 18, VisitorRequest.Visit)]
        protected virtual void VisitExitOnDelay(TdsExitOnDelay node, TContext ctx)
        {
            VisitStatWithSet(node, ctx);
        }

        [DelegateRequest(2, 18, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExitOnDelay(TdsExitOnDelay node, TContext ctx)
        {
            BeforeChildrenStatWithSet(node, ctx);
        }

        [DelegateRequest(2, 18, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExitOnDelay(TdsExitOnDelay node, TContext ctx)
        {
            AfterChildrenStatWithSet(node, ctx);
        }

        [DelegateRequest(2, 18, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExitOnDelay(TdsExitOnDelay node, TContext ctx)
        {
            EnterNodeStatWithSet(node, ctx);
        }

        [DelegateRequest(2, 18, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExitOnDelay(TdsExitOnDelay node, TContext ctx)
        {
            ExitNodeStatWithSet(node, ctx);
        }

        /// <summary>
        /// ExitOnDelayOnParameter forwards every phase to Compound and shares that path with
        /// ErroNoParameters and ExitOrQuitArguments.
        /// </summary>
        [DelegateRequest(2, 19, VisitorRequest.Visit)]
        protected virtual void VisitExitOnDelayOnParameter(TdsExitOnDelayOnParameter node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 19, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExitOnDelayOnParameter(TdsExitOnDelayOnParameter node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 19, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExitOnDelayOnParameter(TdsExitOnDelayOnParameter node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 19, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExitOnDelayOnParameter(TdsExitOnDelayOnParameter node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 19, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExitOnDelayOnParameter(TdsExitOnDelayOnParameter node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// ExitOrQuit is the only type in this file that reaches the StatWithPoint hooks. Within
        /// this file, changing those hooks affects ExitOrQuit alone.
        /// </summary>
        [DelegateRequest(2, 20, VisitorRequest.Visit)]
        protected virtual void VisitExitOrQuit(TdsExitOrQuit node, TContext ctx)
        {
            VisitStatWithPoint(node, ctx);
        }

        [DelegateRequest(2, 20, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExitOrQuit(TdsExitOrQuit node, TContext ctx)
        {
            BeforeChildrenStatWithPoint(node, ctx);
        }

        [DelegateRequest(2, 20, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExitOrQuit(TdsExitOrQuit node, TContext ctx)
        {
            AfterChildrenStatWithPoint(node, ctx);
        }

        [DelegateRequest(2, 20, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExitOrQuit(TdsExitOrQuit node, TContext ctx)
        {
            EnterNodeStatWithPoint(node, ctx);
        }

        [DelegateRequest(2, 20, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExitOrQuit(TdsExitOrQuit node, TContext ctx)
        {
            ExitNodeStatWithPoint(node, ctx);
        }

        /// <summary>
        /// ExitOrQuitArguments is routed to Compound rather than to StatWithPoint, so it does not
        /// share ExitOrQuit's handling.
        /// </summary>
        [DelegateRequest(2, 21, VisitorRequest.Visit)]
        protected virtual void VisitExitOrQuitArguments(TdsExitOrQuitArguments node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(2, 21, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExitOrQuitArguments(TdsExitOrQuitArguments node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 21, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExitOrQuitArguments(TdsExitOrQuitArguments node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(2, 21, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExitOrQuitArguments(TdsExitOrQuitArguments node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(2, 21, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExitOrQuitArguments(TdsExitOrQuitArguments node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// ExportData reaches Export in two steps. Worked trace for its Visit phase:
        /// VisitExportData calls VisitExportFile, which calls VisitExport. An override at either
        /// step cuts the chain there for this node.
        /// </summary>
        [DelegateRequest(2, 22, VisitorRequest.Visit)]
        protected virtual void VisitExportData(TdsExportData node, TContext ctx)
        {
            // The call targets VisitExportFile rather than VisitExport, so any behavior added in
            // an override of VisitExportFile also applies to data exports.
            VisitExportFile(node, ctx);
        }

        [DelegateRequest(2, 22, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExportData(TdsExportData node, TContext ctx)
        {
            BeforeChildrenExportFile(node, ctx);
        }

        [DelegateRequest(2, 22, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExportData(TdsExportData node, TContext ctx)
        {
            AfterChildrenExportFile(node, ctx);
        }

        [DelegateRequest(2, 22, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExportData(TdsExportData node, TContext ctx)
        {
            EnterNodeExportFile(node, ctx);
        }

        [DelegateRequest(2, 22, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExportData(TdsExportData node, TContext ctx)
        {
            ExitNodeExportFile(node, ctx);
        }

        /// <summary>
        /// ExportDif mirrors ExportData and goes through the ExportFile hooks, then on to Export.
        /// </summary>
        [DelegateRequest(2, 23, VisitorRequest.Visit)]
        protected virtual void VisitExportDif(TdsExportDif node, TContext ctx)
        {
            VisitExportFile(node, ctx);
        }

        /// <summary>
        /// Because of the intermediate step, BeforeChildrenExport is reached for a DIF export only
        /// through BeforeChildrenExportFile. An override of the ExportFile hook that does not call
        /// onward stops Export from running here as well.
        /// </summary>
        [DelegateRequest(2, 23, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExportDif(TdsExportDif node, TContext ctx)
        {
            BeforeChildrenExportFile(node, ctx);
        }

        [DelegateRequest(2, 23, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExportDif(TdsExportDif node, TContext ctx)
        {
            AfterChildrenExportFile(node, ctx);
        }

        [DelegateRequest(2, 23, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExportDif(TdsExportDif node, TContext ctx)
        {
            EnterNodeExportFile(node, ctx);
        }

        [DelegateRequest(2, 23, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExportDif(TdsExportDif node, TContext ctx)
        {
            ExitNodeExportFile(node, ctx);
        }

        /// <summary>
        /// ExportEject shares the Export prefix but never reaches the Export hooks in this file. It
        /// takes the StatWithOnOrOFF path that Encryption and ErrorOnDBSWarning use.
        /// </summary>
        [DelegateRequest(2, 24, VisitorRequest.Visit)]
        protected virtual void VisitExportEject(TdsExportEject node, TContext ctx)
        {
            VisitStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 24, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExportEject(TdsExportEject node, TContext ctx)
        {
            BeforeChildrenStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 24, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExportEject(TdsExportEject node, TContext ctx)
        {
            AfterChildrenStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 24, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExportEject(TdsExportEject node, TContext ctx)
        {
            EnterNodeStatWithOnOrOFF(node, ctx);
        }

        [DelegateRequest(2, 24, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExportEject(TdsExportEject node, TContext ctx)
        {
            ExitNodeStatWithOnOrOFF(node, ctx);
        }

        /// <summary>
        /// The ExportFile hooks serve TdsExportFile nodes and also act as the middle step for
        /// ExportData, ExportDif, ExportIndicData and ExportReport. An override here changes five
        /// node types at once.
        /// </summary>
        [DelegateRequest(2, 25, VisitorRequest.Visit)]
        protected virtual void VisitExportFile(TdsExportFile node, TContext ctx)
        {
            // Forwarding to VisitExport keeps these five types on the same final path that
            // ExportReset and ExportWithUserDefineName reach directly.
            VisitExport(node, ctx);
        }

        [DelegateRequest(2, 25, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExportFile(TdsExportFile node, TContext ctx)
        {
            BeforeChildrenExport(node, ctx);
        }

        [DelegateRequest(2, 25, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExportFile(TdsExportFile node, TContext ctx)
        {
            AfterChildrenExport(node, ctx);
        }

        [DelegateRequest(2, 25, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExportFile(TdsExportFile node, TContext ctx)
        {
            EnterNodeExport(node, ctx);
        }

        [DelegateRequest(2, 25, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExportFile(TdsExportFile node, TContext ctx)
        {
            ExitNodeExport(node, ctx);
        }

        /// <summary>
        /// ExportIndicData joins the four-type group that reaches Export through the ExportFile
        /// hooks.
        /// </summary>
        [DelegateRequest(2, 26, VisitorRequest.Visit)]
        protected virtual void VisitExportIndicData(TdsExportIndicData node, TContext ctx)
        {
            VisitExportFile(node, ctx);
        }

        [DelegateRequest(2, 26, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExportIndicData(TdsExportIndicData node, TContext ctx)
        {
            BeforeChildrenExportFile(node, ctx);
        }

        [DelegateRequest(2, 26, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExportIndicData(TdsExportIndicData node, TContext ctx)
        {
            AfterChildrenExportFile(node, ctx);
        }

        [DelegateRequest(2, 26, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExportIndicData(TdsExportIndicData node, TContext ctx)
        {
            EnterNodeExportFile(node, ctx);
        }

        [DelegateRequest(2, 26, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExportIndicData(TdsExportIndicData node, TContext ctx)
        {
            ExitNodeExportFile(node, ctx);
        }

        /// <summary>
        /// ExportReport completes that group. Worked trace for its AfterChildren phase:
        /// AfterChildrenExportReport calls AfterChildrenExportFile, which calls
        /// AfterChildrenExport, so three virtual methods run, or can be overridden, for each report
        /// node.
        /// </summary>
        [DelegateRequest(2, 27, VisitorRequest.Visit)]
        protected virtual void VisitExportReport(TdsExportReport node, TContext ctx)
        {
            VisitExportFile(node, ctx);
        }

        [DelegateRequest(2, 27, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExportReport(TdsExportReport node, TContext ctx)
        {
            BeforeChildrenExportFile(node, ctx);
        }

        [DelegateRequest(2, 27, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExportReport(TdsExportReport node, TContext ctx)
        {
            AfterChildrenExportFile(node, ctx);
        }

        [DelegateRequest(2, 27, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExportReport(TdsExportReport node, TContext ctx)
        {
            EnterNodeExportFile(node, ctx);
        }

        [DelegateRequest(2, 27, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExportReport(TdsExportReport node, TContext ctx)
        {
            ExitNodeExportFile(node, ctx);
        }

        /// <summary>
        /// ExportReset skips the ExportFile step and calls Export directly, so overrides of the
        /// ExportFile hooks do not affect it.
        /// </summary>
        [DelegateRequest(2, 28, VisitorRequest.Visit)]
        protected virtual void VisitExportReset(TdsExportReset node, TContext ctx)
        {
            VisitExport(node, ctx);
        }

        [DelegateRequest(2, 28, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExportReset(TdsExportReset node, TContext ctx)
        {
            BeforeChildrenExport(node, ctx);
        }

        [DelegateRequest(2, 28, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExportReset(TdsExportReset node, TContext ctx)
        {
            AfterChildrenExport(node, ctx);
        }

        [DelegateRequest(2, 28, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExportReset(TdsExportReset node, TContext ctx)
        {
            EnterNodeExport(node, ctx);
        }

        [DelegateRequest(2, 28, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExportReset(TdsExportReset node, TContext ctx)
        {
            ExitNodeExport(node, ctx);
        }

        /// <summary>
        /// ExportWithUserDefineName also goes straight to Export. Counting every route in this
        /// file, seven node types end in the Export hooks: three call them directly and four arrive
        /// through ExportFile.
        /// </summary>
        [DelegateRequest(2, 29, VisitorRequest.Visit)]
        protected virtual void VisitExportWithUserDefineName(TdsExportWithUserDefineName node, TContext ctx)
        {
            VisitExport(node, ctx);
        }

        [DelegateRequest(2, 29, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExportWithUserDefineName(TdsExportWithUserDefineName node, TContext ctx)
        {
            BeforeChildrenExport(node, ctx);
        }

        [DelegateRequest(2, 29, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExportWithUserDefineName(TdsExportWithUserDefineName node, TContext ctx)
        {
            AfterChildrenExport(node, ctx);
        }

        [DelegateRequest(2, 29, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExportWithUserDefineName(TdsExportWithUserDefineName node, TContext ctx)
        {
            EnterNodeExport(node, ctx);
        }

        [DelegateRequest(2, 29, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExportWithUserDefineName(TdsExportWithUserDefineName node, TContext ctx)
        {
            // As with every hook here, the node is passed on as the broader type the target hook
            // accepts. The target sees only that type's members unless it casts back.
            ExitNodeExport(node, ctx);
        }
    }
}
