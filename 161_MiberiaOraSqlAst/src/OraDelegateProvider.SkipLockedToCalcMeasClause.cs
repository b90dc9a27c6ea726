/*
 * Maps visitor callbacks for a run of Oracle-specific syntax-tree node types onto handlers for
 * broader node categories, so these node types need no logic of their own. Each node type gets up
 * to five hooks (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode), and each hook carries
 * a DelegateRequest attribute whose second argument is shared by all hooks of one node type, from
 * 1124 through 1141 here. Most hooks forward to the Compound handlers, the two Unusable ones to
 * the Clause handlers, and the rest to their ANSI counterparts through a cast. Every hook is a
 * protected virtual one-liner, so a subclass can override one phase of one node type and leave
 * every other hook forwarding as before.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
    /// <summary>
    /// Entry into a set-transaction statement goes to the general transaction-control handler
    /// rather than to Compound, so any override of EnterNodeTransactionControlLanguage also runs
    /// for this Oracle node. The attribute value 1124 ties this hook to the same node type as the
    /// exit hook below.
    /// </summary>
    [DelegateRequest(1, 1124, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetTransactionStatement(OraSetTransactionStatement node, TContext ctx) => EnterNodeTransactionControlLanguage(node, ctx);
        /// <summary>
        /// Mirrors the enter hook above: leaving a set-transaction statement runs the
        /// transaction-control exit logic. Overriding only one of the pair in a subclass makes
        /// enter and exit handling diverge for this node type, which matters if the shared handlers
        /// push and pop state on ctx.
        /// </summary>
        [DelegateRequest(1, 1124, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetTransactionStatement(OraSetTransactionStatement node, TContext ctx) => ExitNodeTransactionControlLanguage(node, ctx);
        /// <summary>
        /// The five SkipLocked hooks, all tagged 1125, each pass the node unchanged to the Compound
        /// handler of the same phase. No cast is written because the Compound handlers accept the
        /// node through an implicit conversion, and no Oracle-specific overload of those names
        /// exists here to compete.
        /// </summary>
        [DelegateRequest(1, 1125, VisitorRequest.Visit)]
        protected virtual void VisitSkipLocked(OraSkipLocked node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 1125, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSkipLocked(OraSkipLocked node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 1125, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSkipLocked(OraSkipLocked node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 1125, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSkipLocked(OraSkipLocked node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 1125, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSkipLocked(OraSkipLocked node, TContext ctx) => ExitNodeCompound(node, ctx);
        /// <summary>
        /// The explicit cast to SqlStat is what makes this work: without it, overload resolution
        /// would pick this same OraStat method as the best match and the call would recurse until
        /// the stack overflowed. With the cast, the call binds to the ANSI overload that takes
        /// SqlStat, so Oracle stat nodes reuse the generic handling. The four following Stat hooks
        /// rely on the same cast for the same reason.
        /// </summary>
        [DelegateRequest(1, 1126, VisitorRequest.Visit)]
        protected virtual void VisitStat(OraStat node, TContext ctx) => VisitStat((SqlStat)node, ctx);
        [DelegateRequest(1, 1126, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStat(OraStat node, TContext ctx) => BeforeChildrenStat((SqlStat)node, ctx);
        [DelegateRequest(1, 1126, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStat(OraStat node, TContext ctx) => AfterChildrenStat((SqlStat)node, ctx);
        [DelegateRequest(1, 1126, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStat(OraStat node, TContext ctx) => EnterNodeStat((SqlStat)node, ctx);
        [DelegateRequest(1, 1126, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStat(OraStat node, TContext ctx) => ExitNodeStat((SqlStat)node, ctx);
        /// <summary>
        /// Substitutable-at-all-levels nodes (1127) have no special handling; all five phases go to
        /// the Compound handlers, the same treatment as SkipLocked above.
        /// </summary>
        [DelegateRequest(1, 1127, VisitorRequest.Visit)]
        protected virtual void VisitSubstitutableAtAllLevels(OraSubstitutableAtAllLevels node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 1127, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSubstitutableAtAllLevels(OraSubstitutableAtAllLevels node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 1127, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSubstitutableAtAllLevels(OraSubstitutableAtAllLevels node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 1127, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSubstitutableAtAllLevels(OraSubstitutableAtAllLevels node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 1127, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSubstitutableAtAllLevels(OraSubstitutableAtAllLevels node, TContext ctx) => ExitNodeCompound(node, ctx);
        /// <summary>
        /// A system-generated node is treated as a unique specification: the cast selects the
        /// SqlUniqueSpecification overloads of the ANSI provider, so logic written there for unique
        /// specifications also runs for this Oracle node. The cast must stay, because no
        /// OraSystemGenerated overload named UniqueSpecification appears here, and the call needs
        /// to reach the base-type overload.
        /// </summary>
        [DelegateRequest(1, 1128, VisitorRequest.Visit)]
        protected virtual void VisitSystemGenerated(OraSystemGenerated node, TContext ctx) => VisitUniqueSpecification((SqlUniqueSpecification)node, ctx);
        [DelegateRequest(1, 1128, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSystemGenerated(OraSystemGenerated node, TContext ctx) => BeforeChildrenUniqueSpecification((SqlUniqueSpecification)node, ctx);
        [DelegateRequest(1, 1128, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSystemGenerated(OraSystemGenerated node, TContext ctx) => AfterChildrenUniqueSpecification((SqlUniqueSpecification)node, ctx);
        [DelegateRequest(1, 1128, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSystemGenerated(OraSystemGenerated node, TContext ctx) => EnterNodeUniqueSpecification((SqlUniqueSpecification)node, ctx);
        [DelegateRequest(1, 1128, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSystemGenerated(OraSystemGenerated node, TContext ctx) => ExitNodeUniqueSpecification((SqlUniqueSpecification)node, ctx);
        /// <summary>
        /// Nodes tagged 1129 get the plain Compound behaviour in every phase.
        /// </summary>
        [DelegateRequest(1, 1129, VisitorRequest.Visit)]
        protected virtual void VisitDropAllOrReuseStorage(OraDropAllOrReuseStorage node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 1129, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropAllOrReuseStorage(OraDropAllOrReuseStorage node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 1129, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropAllOrReuseStorage(OraDropAllOrReuseStorage node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 1129, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropAllOrReuseStorage(OraDropAllOrReuseStorage node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 1129, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropAllOrReuseStorage(OraDropAllOrReuseStorage node, TContext ctx) => ExitNodeCompound(node, ctx);
        /// <summary>
        /// Materialized-view-log nodes (1130) forward each phase to Compound; overriding
        /// VisitCompound in a subclass would therefore also change how these nodes are visited.
        /// </summary>
        [DelegateRequest(1, 1130, VisitorRequest.Visit)]
        protected virtual void VisitMaterializedViewLog(OraMaterializedViewLog node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 1130, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMaterializedViewLog(OraMaterializedViewLog node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 1130, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMaterializedViewLog(OraMaterializedViewLog node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 1130, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMaterializedViewLog(OraMaterializedViewLog node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 1130, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMaterializedViewLog(OraMaterializedViewLog node, TContext ctx) => ExitNodeCompound(node, ctx);
        /// <summary>
        /// Unlike most neighbours, this node type (1131) routes to the Clause handlers rather than
        /// Compound, so it is handled the way a clause is. Changing it to Compound would alter
        /// which base logic runs for it in all five phases.
        /// </summary>
        [DelegateRequest(1, 1131, VisitorRequest.Visit)]
        protected virtual void VisitUnusableBefore(OraUnusableBefore node, TContext ctx) => VisitClause(node, ctx);
        [DelegateRequest(1, 1131, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnusableBefore(OraUnusableBefore node, TContext ctx) => BeforeChildrenClause(node, ctx);
        [DelegateRequest(1, 1131, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnusableBefore(OraUnusableBefore node, TContext ctx) => AfterChildrenClause(node, ctx);
        [DelegateRequest(1, 1131, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnusableBefore(OraUnusableBefore node, TContext ctx) => EnterNodeClause(node, ctx);
        [DelegateRequest(1, 1131, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnusableBefore(OraUnusableBefore node, TContext ctx) => ExitNodeClause(node, ctx);
        /// <summary>
        /// Same Clause routing as the previous node type, under its own value 1132; the two are
        /// separate node types that happen to share handlers.
        /// </summary>
        [DelegateRequest(1, 1132, VisitorRequest.Visit)]
        protected virtual void VisitUnusableBeginningWith(OraUnusableBeginningWith node, TContext ctx) => VisitClause(node, ctx);
        [DelegateRequest(1, 1132, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnusableBeginningWith(OraUnusableBeginningWith node, TContext ctx) => BeforeChildrenClause(node, ctx);
        [DelegateRequest(1, 1132, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnusableBeginningWith(OraUnusableBeginningWith node, TContext ctx) => AfterChildrenClause(node, ctx);
        [DelegateRequest(1, 1132, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnusableBeginningWith(OraUnusableBeginningWith node, TContext ctx) => EnterNodeClause(node, ctx);
        [DelegateRequest(1, 1132, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnusableBeginningWith(OraUnusableBeginningWith node, TContext ctx) => ExitNodeClause(node, ctx);
        /// <summary>
        /// Value 1133 routes to Compound, not to Clause, so only Compound overrides affect it.
        /// </summary>
        [DelegateRequest(1, 1133, VisitorRequest.Visit)]
        protected virtual void VisitUnusableEditionsClause(OraUnusableEditionsClause node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 1133, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnusableEditionsClause(OraUnusableEditionsClause node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 1133, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnusableEditionsClause(OraUnusableEditionsClause node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 1133, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnusableEditionsClause(OraUnusableEditionsClause node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 1133, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnusableEditionsClause(OraUnusableEditionsClause node, TContext ctx) => ExitNodeCompound(node, ctx);
        /// <summary>
        /// Oracle update statements reuse the ANSI update-statement logic: the cast to
        /// SqlUpdateStatement binds to the base overload instead of this method, which would
        /// otherwise call itself forever. A subclass that overrides the SqlUpdateStatement overload
        /// therefore changes behaviour for Oracle update statements too, unless it also overrides
        /// these OraUpdateStatement hooks.
        /// </summary>
        [DelegateRequest(1, 1134, VisitorRequest.Visit)]
        protected virtual void VisitUpdateStatement(OraUpdateStatement node, TContext ctx) => VisitUpdateStatement((SqlUpdateStatement)node, ctx);
        [DelegateRequest(1, 1134, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUpdateStatement(OraUpdateStatement node, TContext ctx) => BeforeChildrenUpdateStatement((SqlUpdateStatement)node, ctx);
        [DelegateRequest(1, 1134, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUpdateStatement(OraUpdateStatement node, TContext ctx) => AfterChildrenUpdateStatement((SqlUpdateStatement)node, ctx);
        [DelegateRequest(1, 1134, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUpdateStatement(OraUpdateStatement node, TContext ctx) => EnterNodeUpdateStatement((SqlUpdateStatement)node, ctx);
        [DelegateRequest(1, 1134, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUpdateStatement(OraUpdateStatement node, TContext ctx) => ExitNodeUpdateStatement((SqlUpdateStatement)node, ctx);
        /// <summary>
        /// Update target names follow the same cast-and-forward pattern as update statements: each
        /// phase lands on the SqlUpdateTargetName overload, and dropping the cast would turn the
        /// call into infinite self-recursion.
        /// </summary>
        [DelegateRequest(1, 1135, VisitorRequest.Visit)]
        protected virtual void VisitUpdateTargetName(OraUpdateTargetName node, TContext ctx) => VisitUpdateTargetName((SqlUpdateTargetName)node, ctx);
        [DelegateRequest(1, 1135, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUpdateTargetName(OraUpdateTargetName node, TContext ctx) => BeforeChildrenUpdateTargetName((SqlUpdateTargetName)node, ctx);
        [DelegateRequest(1, 1135, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUpdateTargetName(OraUpdateTargetName node, TContext ctx) => AfterChildrenUpdateTargetName((SqlUpdateTargetName)node, ctx);
        [DelegateRequest(1, 1135, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUpdateTargetName(OraUpdateTargetName node, TContext ctx) => EnterNodeUpdateTargetName((SqlUpdateTargetName)node, ctx);
        [DelegateRequest(1, 1135, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUpdateTargetName(OraUpdateTargetName node, TContext ctx) => ExitNodeUpdateTargetName((SqlUpdateTargetName)node, ctx);
        /// <summary>
        /// Usage-queue nodes (1136) take the default Compound path in every phase.
        /// </summary>
        [DelegateRequest(1, 1136, VisitorRequest.Visit)]
        protected virtual void VisitUsageQueue(OraUsageQueue node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 1136, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUsageQueue(OraUsageQueue node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 1136, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUsageQueue(OraUsageQueue node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 1136, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUsageQueue(OraUsageQueue node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 1136, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUsageQueue(OraUsageQueue node, TContext ctx) => ExitNodeCompound(node, ctx);
        /// <summary>
        /// Nodes tagged 1137 are visited like any compound node, with all five phases forwarding to
        /// Compound.
        /// </summary>
        [DelegateRequest(1, 1137, VisitorRequest.Visit)]
        protected virtual void VisitValuesPassword(OraValuesPassword node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 1137, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenValuesPassword(OraValuesPassword node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 1137, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenValuesPassword(OraValuesPassword node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 1137, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeValuesPassword(OraValuesPassword node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 1137, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeValuesPassword(OraValuesPassword node, TContext ctx) => ExitNodeCompound(node, ctx);
        /// <summary>
        /// Versions-clause nodes (1138) forward to Compound in each phase; the name says clause,
        /// but they do not use the Clause handlers that the Unusable nodes above use.
        /// </summary>
        [DelegateRequest(1, 1138, VisitorRequest.Visit)]
        protected virtual void VisitVersionsClause(OraVersionsClause node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 1138, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenVersionsClause(OraVersionsClause node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 1138, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenVersionsClause(OraVersionsClause node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 1138, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeVersionsClause(OraVersionsClause node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 1138, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeVersionsClause(OraVersionsClause node, TContext ctx) => ExitNodeCompound(node, ctx);
        /// <summary>
        /// Wait nodes (1139) use the Compound handlers for all five phases.
        /// </summary>
        [DelegateRequest(1, 1139, VisitorRequest.Visit)]
        protected virtual void VisitWait(OraWait node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 1139, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWait(OraWait node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 1139, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWait(OraWait node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 1139, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWait(OraWait node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 1139, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWait(OraWait node, TContext ctx) => ExitNodeCompound(node, ctx);
        /// <summary>
        /// Nodes tagged 1140 forward each phase to Compound without any Oracle-specific step.
        /// </summary>
        [DelegateRequest(1, 1140, VisitorRequest.Visit)]
        protected virtual void VisitAddCalcsClause(OraAddCalcsClause node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 1140, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAddCalcsClause(OraAddCalcsClause node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 1140, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAddCalcsClause(OraAddCalcsClause node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(1, 1140, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAddCalcsClause(OraAddCalcsClause node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 1140, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAddCalcsClause(OraAddCalcsClause node, TContext ctx) => ExitNodeCompound(node, ctx);
        /// <summary>
        /// Calc-meas-clause nodes share value 1141 across their hooks and, like most node types
        /// here, forward straight to Compound.
        /// </summary>
        [DelegateRequest(1, 1141, VisitorRequest.Visit)]
        protected virtual void VisitCalcMeasClause(OraCalcMeasClause node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(1, 1141, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCalcMeasClause(OraCalcMeasClause node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 1141, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCalcMeasClause(OraCalcMeasClause node, TContext ctx) => AfterChildrenCompound(node, ctx);
        /// <summary>
        /// Entering a calc-meas-clause node runs EnterNodeCompound with the node and the caller's
        /// context passed through unchanged.
        /// </summary>
        [DelegateRequest(1, 1141, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCalcMeasClause(OraCalcMeasClause node, TContext ctx) => EnterNodeCompound(node, ctx);
    }
}
