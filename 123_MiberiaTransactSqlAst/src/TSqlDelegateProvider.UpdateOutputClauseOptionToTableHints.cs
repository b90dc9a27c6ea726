/*
 * Routes a group of T-SQL node types (update-output clause options, UPDATE STATISTICS parts, table
 * hints and an OpenXml WITH clause) to the handlers of the broader node categories they belong to.
 * Each method is a protected virtual callback tagged with a DelegateRequest attribute that carries
 * a number for its node type and one VisitorRequest phase. Each body passes the same node and
 * context on to the same-named phase handler of a wider category, such as Compound, TableHint,
 * UpdateStatisticsWithValue, UpdateStatisticsWithOptions or UpdateStatisticsAfterName. Because
 * every callback is virtual, a derived provider can override one node type's phase while every
 * other type still reaches the shared category logic. The context value moves through each hop
 * unchanged, so any state a traversal builds up lives in TContext.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{

    /// <summary>
    /// ExitNode callback for node number 523. Within this file it is the only phase declared for
    /// that number, and it hands the update-output clause option on to the ANSI-level update-option
    /// exit handler.
    /// </summary>
    [DelegateRequest(1, 523, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUpdateOutputClauseOption(TSqlUpdateOutputClauseOption node, TContext ctx)
    {
        // The explicit cast fixes the argument's static type as SqlUpdateOption. Overload
        // resolution therefore binds to the handler for that ANSI base type, even if a same-named
        // overload for a more specific T-SQL type exists.
        this.ExitNodeUpdateOption((SqlUpdateOption)node, ctx);
    }

    /// <summary>
    /// Node number 524 uses all five phases, and each one forwards to the matching
    /// UpdateStatisticsWithValue phase. Numbers 526, 527 and 536 share that same target. Overriding
    /// VisitFullscanPersist changes only 524 nodes, while ResampleOnPartitions nodes still reach
    /// VisitUpdateStatisticsWithValue unchanged.
    /// </summary>
    [DelegateRequest(1, 524, VisitorRequest.Visit)]
    protected virtual void VisitFullscanPersist(TSqlFullscanPersist node, TContext ctx)
    {
        this.VisitUpdateStatisticsWithValue(node, ctx);
    }

    /// <summary>
    /// The phase in the attribute and the phase in the method name match, and the forwarded call
    /// keeps that phase. The BeforeChildren step of a 524 node therefore arrives at
    /// BeforeChildrenUpdateStatisticsWithValue and at no other phase.
    /// </summary>
    [DelegateRequest(1, 524, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFullscanPersist(TSqlFullscanPersist node, TContext ctx)
    {
        this.BeforeChildrenUpdateStatisticsWithValue(node, ctx);
    }

    [DelegateRequest(1, 524, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFullscanPersist(TSqlFullscanPersist node, TContext ctx)
    {
        this.AfterChildrenUpdateStatisticsWithValue(node, ctx);
    }

    /// <summary>
    /// No cast is needed here because the node is passed as is. The call compiles only while
    /// TSqlFullscanPersist stays convertible to the parameter type of
    /// EnterNodeUpdateStatisticsWithValue.
    /// </summary>
    [DelegateRequest(1, 524, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFullscanPersist(TSqlFullscanPersist node, TContext ctx)
    {
        this.EnterNodeUpdateStatisticsWithValue(node, ctx);
    }

    [DelegateRequest(1, 524, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFullscanPersist(TSqlFullscanPersist node, TContext ctx)
    {
        this.ExitNodeUpdateStatisticsWithValue(node, ctx);
    }

    /// <summary>
    /// Node number 525 is routed to the generic Compound handlers, not to
    /// UpdateStatisticsWithValue. Category-wide logic in the WithValue handlers does not run for
    /// PersistSamplePercent nodes unless these overrides call it.
    /// </summary>
    [DelegateRequest(1, 525, VisitorRequest.Visit)]
    protected virtual void VisitPersistSamplePercent(TSqlPersistSamplePercent node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    /// <summary>
    /// As an example of the chain, the BeforeChildren step for a 525 node calls
    /// BeforeChildrenPersistSamplePercent, which then calls BeforeChildrenCompound with the same
    /// node and context.
    /// </summary>
    [DelegateRequest(1, 525, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPersistSamplePercent(TSqlPersistSamplePercent node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 525, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPersistSamplePercent(TSqlPersistSamplePercent node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 525, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePersistSamplePercent(TSqlPersistSamplePercent node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 525, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePersistSamplePercent(TSqlPersistSamplePercent node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Node number 526 uses the same five-phase forwarding to UpdateStatisticsWithValue as numbers
    /// 524 and 527.
    /// </summary>
    [DelegateRequest(1, 526, VisitorRequest.Visit)]
    protected virtual void VisitResampleOnPartitions(TSqlResampleOnPartitions node, TContext ctx)
    {
        this.VisitUpdateStatisticsWithValue(node, ctx);
    }

    [DelegateRequest(1, 526, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenResampleOnPartitions(TSqlResampleOnPartitions node, TContext ctx)
    {
        this.BeforeChildrenUpdateStatisticsWithValue(node, ctx);
    }

    [DelegateRequest(1, 526, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenResampleOnPartitions(TSqlResampleOnPartitions node, TContext ctx)
    {
        this.AfterChildrenUpdateStatisticsWithValue(node, ctx);
    }

    [DelegateRequest(1, 526, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeResampleOnPartitions(TSqlResampleOnPartitions node, TContext ctx)
    {
        this.EnterNodeUpdateStatisticsWithValue(node, ctx);
    }

    /// <summary>
    /// An override of this method should call the base version if the shared exit logic of
    /// UpdateStatisticsWithValue must still run for ResampleOnPartitions nodes.
    /// </summary>
    [DelegateRequest(1, 526, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeResampleOnPartitions(TSqlResampleOnPartitions node, TContext ctx)
    {
        this.ExitNodeUpdateStatisticsWithValue(node, ctx);
    }

    /// <summary>
    /// Node number 527 is another UpdateStatisticsWithValue member. A change to any of the
    /// WithValue phase handlers affects this type along with numbers 524, 526 and 536.
    /// </summary>
    [DelegateRequest(1, 527, VisitorRequest.Visit)]
    protected virtual void VisitSamplePersist(TSqlSamplePersist node, TContext ctx)
    {
        this.VisitUpdateStatisticsWithValue(node, ctx);
    }

    [DelegateRequest(1, 527, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSamplePersist(TSqlSamplePersist node, TContext ctx)
    {
        this.BeforeChildrenUpdateStatisticsWithValue(node, ctx);
    }

    [DelegateRequest(1, 527, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSamplePersist(TSqlSamplePersist node, TContext ctx)
    {
        this.AfterChildrenUpdateStatisticsWithValue(node, ctx);
    }

    [DelegateRequest(1, 527, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSamplePersist(TSqlSamplePersist node, TContext ctx)
    {
        this.EnterNodeUpdateStatisticsWithValue(node, ctx);
    }

    [DelegateRequest(1, 527, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSamplePersist(TSqlSamplePersist node, TContext ctx)
    {
        this.ExitNodeUpdateStatisticsWithValue(node, ctx);
    }

    /// <summary>
    /// Node numbers 528 and 529 both forward to UpdateStatisticsAfterName. Shared behaviour for
    /// name-like parts of the statement goes in those handlers, and a per-type override goes here.
    /// </summary>
    [DelegateRequest(1, 528, VisitorRequest.Visit)]
    protected virtual void VisitUpdateStatisticsName(TSqlUpdateStatisticsName node, TContext ctx)
    {
        this.VisitUpdateStatisticsAfterName(node, ctx);
    }

    [DelegateRequest(1, 528, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUpdateStatisticsName(TSqlUpdateStatisticsName node, TContext ctx)
    {
        this.BeforeChildrenUpdateStatisticsAfterName(node, ctx);
    }

    [DelegateRequest(1, 528, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUpdateStatisticsName(TSqlUpdateStatisticsName node, TContext ctx)
    {
        this.AfterChildrenUpdateStatisticsAfterName(node, ctx);
    }

    [DelegateRequest(1, 528, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUpdateStatisticsName(TSqlUpdateStatisticsName node, TContext ctx)
    {
        this.EnterNodeUpdateStatisticsAfterName(node, ctx);
    }

    [DelegateRequest(1, 528, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUpdateStatisticsName(TSqlUpdateStatisticsName node, TContext ctx)
    {
        this.ExitNodeUpdateStatisticsAfterName(node, ctx);
    }

    /// <summary>
    /// The sequence-name variant (number 529) mirrors number 528 phase for phase, so both node
    /// types reach identical UpdateStatisticsAfterName calls.
    /// </summary>
    [DelegateRequest(1, 529, VisitorRequest.Visit)]
    protected virtual void VisitUpdateStatisticsSeqName(TSqlUpdateStatisticsSeqName node, TContext ctx)
    {
        this.VisitUpdateStatisticsAfterName(node, ctx);
    }

    [DelegateRequest(1, 529, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUpdateStatisticsSeqName(TSqlUpdateStatisticsSeqName node, TContext ctx)
    {
        this.BeforeChildrenUpdateStatisticsAfterName(node, ctx);
    }

    [DelegateRequest(1, 529, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUpdateStatisticsSeqName(TSqlUpdateStatisticsSeqName node, TContext ctx)
    {
        this.AfterChildrenUpdateStatisticsAfterName(node, ctx);
    }

    [DelegateRequest(1, 529, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUpdateStatisticsSeqName(TSqlUpdateStatisticsSeqName node, TContext ctx)
    {
        this.EnterNodeUpdateStatisticsAfterName(node, ctx);
    }

    [DelegateRequest(1, 529, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUpdateStatisticsSeqName(TSqlUpdateStatisticsSeqName node, TContext ctx)
    {
        this.ExitNodeUpdateStatisticsAfterName(node, ctx);
    }

    /// <summary>
    /// Node number 530 covers the statement node as a whole. Each phase treats it as an ANSI data
    /// manipulation language node, so the handlers written for that base category apply to it too.
    /// </summary>
    [DelegateRequest(1, 530, VisitorRequest.Visit)]
    protected virtual void VisitUpdateStatisticsStatement(TSqlUpdateStatisticsStatement node, TContext ctx)
    {
        // The cast to SqlDataManipulationLanguage makes the compiler choose the overload for that
        // base type. It follows the same pattern as the SqlUpdateOption cast used for number 523.
        this.VisitDataManipulationLanguage((SqlDataManipulationLanguage)node, ctx);
    }

    [DelegateRequest(1, 530, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUpdateStatisticsStatement(TSqlUpdateStatisticsStatement node, TContext ctx)
    {
        this.BeforeChildrenDataManipulationLanguage((SqlDataManipulationLanguage)node, ctx);
    }

    [DelegateRequest(1, 530, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUpdateStatisticsStatement(TSqlUpdateStatisticsStatement node, TContext ctx)
    {
        this.AfterChildrenDataManipulationLanguage((SqlDataManipulationLanguage)node, ctx);
    }

    [DelegateRequest(1, 530, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUpdateStatisticsStatement(TSqlUpdateStatisticsStatement node, TContext ctx)
    {
        this.EnterNodeDataManipulationLanguage((SqlDataManipulationLanguage)node, ctx);
    }

    [DelegateRequest(1, 530, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUpdateStatisticsStatement(TSqlUpdateStatisticsStatement node, TContext ctx)
    {
        this.ExitNodeDataManipulationLanguage((SqlDataManipulationLanguage)node, ctx);
    }

    /// <summary>
    /// Node number 531 is the WITH wrapper of the statement, and it goes through the plain Compound
    /// handlers. The individual options inside it have their own numbers from 532 onward.
    /// </summary>
    [DelegateRequest(1, 531, VisitorRequest.Visit)]
    protected virtual void VisitUpdateStatisticsWith(TSqlUpdateStatisticsWith node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 531, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUpdateStatisticsWith(TSqlUpdateStatisticsWith node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 531, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUpdateStatisticsWith(TSqlUpdateStatisticsWith node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 531, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUpdateStatisticsWith(TSqlUpdateStatisticsWith node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 531, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUpdateStatisticsWith(TSqlUpdateStatisticsWith node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Node numbers 532 to 535 all forward to UpdateStatisticsWithOptions. Behaviour shared by
    /// every WITH option belongs in those handlers, and per-option behaviour belongs in these
    /// overrides.
    /// </summary>
    [DelegateRequest(1, 532, VisitorRequest.Visit)]
    protected virtual void VisitUpdateStatisticsWithIncremental(TSqlUpdateStatisticsWithIncremental node, TContext ctx)
    {
        this.VisitUpdateStatisticsWithOptions(node, ctx);
    }

    [DelegateRequest(1, 532, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUpdateStatisticsWithIncremental(TSqlUpdateStatisticsWithIncremental node, TContext ctx)
    {
        this.BeforeChildrenUpdateStatisticsWithOptions(node, ctx);
    }

    [DelegateRequest(1, 532, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUpdateStatisticsWithIncremental(TSqlUpdateStatisticsWithIncremental node, TContext ctx)
    {
        this.AfterChildrenUpdateStatisticsWithOptions(node, ctx);
    }

    [DelegateRequest(1, 532, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUpdateStatisticsWithIncremental(TSqlUpdateStatisticsWithIncremental node, TContext ctx)
    {
        this.EnterNodeUpdateStatisticsWithOptions(node, ctx);
    }

    [DelegateRequest(1, 532, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUpdateStatisticsWithIncremental(TSqlUpdateStatisticsWithIncremental node, TContext ctx)
    {
        this.ExitNodeUpdateStatisticsWithOptions(node, ctx);
    }

    /// <summary>
    /// Node number 533 follows the same five-phase pattern, so a keyword option is handled the same
    /// way as the incremental, maxop and norecompute options unless one of these methods is
    /// overridden.
    /// </summary>
    [DelegateRequest(1, 533, VisitorRequest.Visit)]
    protected virtual void VisitUpdateStatisticsWithKeyword(TSqlUpdateStatisticsWithKeyword node, TContext ctx)
    {
        this.VisitUpdateStatisticsWithOptions(node, ctx);
    }

    [DelegateRequest(1, 533, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUpdateStatisticsWithKeyword(TSqlUpdateStatisticsWithKeyword node, TContext ctx)
    {
        this.BeforeChildrenUpdateStatisticsWithOptions(node, ctx);
    }

    [DelegateRequest(1, 533, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUpdateStatisticsWithKeyword(TSqlUpdateStatisticsWithKeyword node, TContext ctx)
    {
        this.AfterChildrenUpdateStatisticsWithOptions(node, ctx);
    }

    [DelegateRequest(1, 533, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUpdateStatisticsWithKeyword(TSqlUpdateStatisticsWithKeyword node, TContext ctx)
    {
        this.EnterNodeUpdateStatisticsWithOptions(node, ctx);
    }

    [DelegateRequest(1, 533, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUpdateStatisticsWithKeyword(TSqlUpdateStatisticsWithKeyword node, TContext ctx)
    {
        this.ExitNodeUpdateStatisticsWithOptions(node, ctx);
    }

    /// <summary>
    /// Node number 534 is routed to UpdateStatisticsWithOptions, not to UpdateStatisticsWithValue,
    /// even though it is a WITH option that may carry a value.
    /// </summary>
    [DelegateRequest(1, 534, VisitorRequest.Visit)]
    protected virtual void VisitUpdateStatisticsWithMaxop(TSqlUpdateStatisticsWithMaxop node, TContext ctx)
    {
        this.VisitUpdateStatisticsWithOptions(node, ctx);
    }

    [DelegateRequest(1, 534, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUpdateStatisticsWithMaxop(TSqlUpdateStatisticsWithMaxop node, TContext ctx)
    {
        this.BeforeChildrenUpdateStatisticsWithOptions(node, ctx);
    }

    [DelegateRequest(1, 534, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUpdateStatisticsWithMaxop(TSqlUpdateStatisticsWithMaxop node, TContext ctx)
    {
        this.AfterChildrenUpdateStatisticsWithOptions(node, ctx);
    }

    [DelegateRequest(1, 534, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUpdateStatisticsWithMaxop(TSqlUpdateStatisticsWithMaxop node, TContext ctx)
    {
        this.EnterNodeUpdateStatisticsWithOptions(node, ctx);
    }

    [DelegateRequest(1, 534, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUpdateStatisticsWithMaxop(TSqlUpdateStatisticsWithMaxop node, TContext ctx)
    {
        this.ExitNodeUpdateStatisticsWithOptions(node, ctx);
    }

    /// <summary>
    /// Node number 535 completes the group of four that feed UpdateStatisticsWithOptions, with one
    /// callback for each phase.
    /// </summary>
    [DelegateRequest(1, 535, VisitorRequest.Visit)]
    protected virtual void VisitUpdateStatisticsWithNorecompute(TSqlUpdateStatisticsWithNorecompute node, TContext ctx)
    {
        this.VisitUpdateStatisticsWithOptions(node, ctx);
    }

    [DelegateRequest(1, 535, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUpdateStatisticsWithNorecompute(TSqlUpdateStatisticsWithNorecompute node, TContext ctx)
    {
        this.BeforeChildrenUpdateStatisticsWithOptions(node, ctx);
    }

    [DelegateRequest(1, 535, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUpdateStatisticsWithNorecompute(TSqlUpdateStatisticsWithNorecompute node, TContext ctx)
    {
        this.AfterChildrenUpdateStatisticsWithOptions(node, ctx);
    }

    [DelegateRequest(1, 535, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUpdateStatisticsWithNorecompute(TSqlUpdateStatisticsWithNorecompute node, TContext ctx)
    {
        this.EnterNodeUpdateStatisticsWithOptions(node, ctx);
    }

    [DelegateRequest(1, 535, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUpdateStatisticsWithNorecompute(TSqlUpdateStatisticsWithNorecompute node, TContext ctx)
    {
        this.ExitNodeUpdateStatisticsWithOptions(node, ctx);
    }

    /// <summary>
    /// Node number 536 joins numbers 524, 526 and 527 in the UpdateStatisticsWithValue category, so
    /// the stats-stream option shares their handling by default.
    /// </summary>
    [DelegateRequest(1, 536, VisitorRequest.Visit)]
    protected virtual void VisitUpdateStatsStreamOption(TSqlUpdateStatsStreamOption node, TContext ctx)
    {
        this.VisitUpdateStatisticsWithValue(node, ctx);
    }

    [DelegateRequest(1, 536, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUpdateStatsStreamOption(TSqlUpdateStatsStreamOption node, TContext ctx)
    {
        this.BeforeChildrenUpdateStatisticsWithValue(node, ctx);
    }

    [DelegateRequest(1, 536, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUpdateStatsStreamOption(TSqlUpdateStatsStreamOption node, TContext ctx)
    {
        this.AfterChildrenUpdateStatisticsWithValue(node, ctx);
    }

    [DelegateRequest(1, 536, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUpdateStatsStreamOption(TSqlUpdateStatsStreamOption node, TContext ctx)
    {
        this.EnterNodeUpdateStatisticsWithValue(node, ctx);
    }

    [DelegateRequest(1, 536, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUpdateStatsStreamOption(TSqlUpdateStatsStreamOption node, TContext ctx)
    {
        this.ExitNodeUpdateStatisticsWithValue(node, ctx);
    }

    /// <summary>
    /// Node number 537, a list of hints, is handled as a generic Compound. Each individual hint
    /// inside it, such as number 538, can be routed separately to TableHint.
    /// </summary>
    [DelegateRequest(1, 537, VisitorRequest.Visit)]
    protected virtual void VisitCommaSeparatedTableHints(TSqlCommaSeparatedTableHints node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 537, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCommaSeparatedTableHints(TSqlCommaSeparatedTableHints node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 537, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCommaSeparatedTableHints(TSqlCommaSeparatedTableHints node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 537, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCommaSeparatedTableHints(TSqlCommaSeparatedTableHints node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 537, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCommaSeparatedTableHints(TSqlCommaSeparatedTableHints node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Node number 538 forwards every phase to the TableHint handlers. Overriding those handlers
    /// changes the behaviour for this keyword hint as well as for any other type routed there.
    /// </summary>
    [DelegateRequest(1, 538, VisitorRequest.Visit)]
    protected virtual void VisitKeywordTableHint(TSqlKeywordTableHint node, TContext ctx)
    {
        this.VisitTableHint(node, ctx);
    }

    [DelegateRequest(1, 538, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenKeywordTableHint(TSqlKeywordTableHint node, TContext ctx)
    {
        this.BeforeChildrenTableHint(node, ctx);
    }

    [DelegateRequest(1, 538, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenKeywordTableHint(TSqlKeywordTableHint node, TContext ctx)
    {
        this.AfterChildrenTableHint(node, ctx);
    }

    [DelegateRequest(1, 538, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeKeywordTableHint(TSqlKeywordTableHint node, TContext ctx)
    {
        this.EnterNodeTableHint(node, ctx);
    }

    [DelegateRequest(1, 538, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeKeywordTableHint(TSqlKeywordTableHint node, TContext ctx)
    {
        this.ExitNodeTableHint(node, ctx);
    }

    /// <summary>
    /// Node number 539 has no category closer than Compound in this file, so all five of its phases
    /// fall through to the generic Compound handlers.
    /// </summary>
    [DelegateRequest(1, 539, VisitorRequest.Visit)]
    protected virtual void VisitOpenXmlWithTableNameClause(TSqlOpenXmlWithTableNameClause node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 539, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOpenXmlWithTableNameClause(TSqlOpenXmlWithTableNameClause node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 539, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOpenXmlWithTableNameClause(TSqlOpenXmlWithTableNameClause node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 539, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOpenXmlWithTableNameClause(TSqlOpenXmlWithTableNameClause node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 539, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOpenXmlWithTableNameClause(TSqlOpenXmlWithTableNameClause node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// For node number 540, this file declares the Visit, BeforeChildren and AfterChildren phases,
    /// and each one forwards to the corresponding Compound handler.
    /// </summary>
    [DelegateRequest(1, 540, VisitorRequest.Visit)]
    protected virtual void VisitTableHints(TSqlTableHints node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 540, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableHints(TSqlTableHints node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    /// The AfterChildren step for a 540 node reaches AfterChildrenCompound with the node and
    /// context unchanged, in the same way as the other Compound-routed types.
    /// </summary>
    [DelegateRequest(1, 540, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableHints(TSqlTableHints node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

}
