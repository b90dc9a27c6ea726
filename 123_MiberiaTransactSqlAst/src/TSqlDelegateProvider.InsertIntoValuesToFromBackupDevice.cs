/*
 * Maps T-SQL-specific syntax-tree node types onto the handling of broader node categories, so a
 * visitor built on this provider treats, for instance, a bracketed identifier as an identifier
 * unless a subclass overrides the T-SQL hook. Each method shown is a protected virtual hook with a
 * DelegateRequest attribute; the hooks of one node type share a number, and each pairs it with a
 * request kind: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Each hook passes the
 * node and the caller's context object unchanged to the hook of the same request kind for the
 * broader category. Where that call binds to another hook in this file, handling passes through
 * two levels before it reaches the general hook. The context is neither read nor changed here, so
 * any state lives in TContext and in what the general hooks do with it.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {


        /// <summary>
        /// Overriding this method changes exit handling for T-SQL insert-with-values nodes only,
        /// while overriding the SqlInsertIntoValues overload also reaches these nodes, because this
        /// hook forwards there. The method has the same name as the general hook. Without the cast
        /// inside, overload resolution would choose this more specific overload, and the method
        /// would call itself until the stack overflowed.
        /// </summary>
        [DelegateRequest(1, 342, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInsertIntoValues(TSqlInsertIntoValues node, TContext ctx)
        {
            // Like the other hooks here, the cast to SqlInsertIntoValues selects the general hook
            // of the same name, including any override of it. Any handling the base visitor gives
            // this node at exit therefore still runs. An override that skips this call also skips
            // that handling.
            ExitNodeInsertIntoValues((SqlInsertIntoValues)node, ctx);
        }


        /// <summary>
        /// The five hooks for a variable used as an insertion target each forward to the
        /// insertion-target hook of the same stage. A visitor that handles only SqlInsertionTarget
        /// therefore still sees variable targets at every stage.
        /// </summary>
        [DelegateRequest(1, 343, VisitorRequest.Visit)]
        protected virtual void VisitInsertionTargetVariable(TSqlInsertionTargetVariable node, TContext ctx)
        {
            // Because of the cast, the call binds to the SqlInsertionTarget overload even if a
            // more specific VisitInsertionTarget overload exists.
            VisitInsertionTarget((SqlInsertionTarget)node, ctx);
        }


        [DelegateRequest(1, 343, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInsertionTargetVariable(TSqlInsertionTargetVariable node, TContext ctx)
        {
            // Each stage forwards to its own counterpart. A BeforeChildren hook never reaches the
            // general Visit or AfterChildren hooks, so an override that changes one stage leaves
            // the other four as they were.
            BeforeChildrenInsertionTarget((SqlInsertionTarget)node, ctx);
        }


        [DelegateRequest(1, 343, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInsertionTargetVariable(TSqlInsertionTargetVariable node, TContext ctx)
        {
            AfterChildrenInsertionTarget((SqlInsertionTarget)node, ctx);
        }


        [DelegateRequest(1, 343, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInsertionTargetVariable(TSqlInsertionTargetVariable node, TContext ctx)
        {
            EnterNodeInsertionTarget((SqlInsertionTarget)node, ctx);
        }


        [DelegateRequest(1, 343, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInsertionTargetVariable(TSqlInsertionTargetVariable node, TContext ctx)
        {
            ExitNodeInsertionTarget((SqlInsertionTarget)node, ctx);
        }


        /// <summary>
        /// The hooks for the at-prefixed name node send it through the general name hooks. They
        /// cast to SqlName just as the variable-target hooks cast to their base type.
        /// </summary>
        [DelegateRequest(1, 344, VisitorRequest.Visit)]
        protected virtual void VisitAtName(TSqlAtName node, TContext ctx)
        {
            // The cast fixes the target as the SqlName overload, so a VisitName overload declared
            // for a narrower type is never chosen for this node.
            VisitName((SqlName)node, ctx);
        }


        [DelegateRequest(1, 344, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtName(TSqlAtName node, TContext ctx)
        {
            BeforeChildrenName((SqlName)node, ctx);
        }


        [DelegateRequest(1, 344, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtName(TSqlAtName node, TContext ctx)
        {
            AfterChildrenName((SqlName)node, ctx);
        }


        [DelegateRequest(1, 344, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtName(TSqlAtName node, TContext ctx)
        {
            EnterNodeName((SqlName)node, ctx);
        }


        [DelegateRequest(1, 344, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtName(TSqlAtName node, TContext ctx)
        {
            ExitNodeName((SqlName)node, ctx);
        }


        /// <summary>
        /// The bracketed identifier node is handled as a plain identifier at every stage, and the
        /// cast to SqlIdent picks the general identifier hooks.
        /// </summary>
        [DelegateRequest(1, 601, VisitorRequest.Visit)]
        protected virtual void VisitBracketedIdent(TSqlBracketedIdent node, TContext ctx)
        {
            // Any handling that depends on the brackets belongs in an override of this hook,
            // because the identifier hooks receive the node typed only as SqlIdent.
            VisitIdent((SqlIdent)node, ctx);
        }


        [DelegateRequest(1, 601, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBracketedIdent(TSqlBracketedIdent node, TContext ctx)
        {
            BeforeChildrenIdent((SqlIdent)node, ctx);
        }


        [DelegateRequest(1, 601, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBracketedIdent(TSqlBracketedIdent node, TContext ctx)
        {
            AfterChildrenIdent((SqlIdent)node, ctx);
        }


        [DelegateRequest(1, 601, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBracketedIdent(TSqlBracketedIdent node, TContext ctx)
        {
            EnterNodeIdent((SqlIdent)node, ctx);
        }


        [DelegateRequest(1, 601, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBracketedIdent(TSqlBracketedIdent node, TContext ctx)
        {
            ExitNodeIdent((SqlIdent)node, ctx);
        }


        /// <summary>
        /// These hooks pass the node with no cast, unlike the groups above.
        /// </summary>
        [DelegateRequest(1, 345, VisitorRequest.Visit)]
        protected virtual void VisitDotSimpleName(TSqlDotSimpleName node, TContext ctx)
        {
            // With no cast, the compiler picks the VisitName overload that best matches
            // TSqlDotSimpleName's static type. Adding or removing a narrower VisitName overload
            // can therefore change which hook runs here without any edit to this line.
            VisitName(node, ctx);
        }


        [DelegateRequest(1, 345, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDotSimpleName(TSqlDotSimpleName node, TContext ctx)
        {
            BeforeChildrenName(node, ctx);
        }


        [DelegateRequest(1, 345, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDotSimpleName(TSqlDotSimpleName node, TContext ctx)
        {
            AfterChildrenName(node, ctx);
        }


        [DelegateRequest(1, 345, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDotSimpleName(TSqlDotSimpleName node, TContext ctx)
        {
            EnterNodeName(node, ctx);
        }


        [DelegateRequest(1, 345, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDotSimpleName(TSqlDotSimpleName node, TContext ctx)
        {
            ExitNodeName(node, ctx);
        }


        /// <summary>
        /// The hooks for the string-literal alias identifier forward to the identifier hooks
        /// without a cast, so, as with the dotted simple name, the overload is chosen by the node's
        /// static type.
        /// </summary>
        [DelegateRequest(1, 602, VisitorRequest.Visit)]
        protected virtual void VisitStringLiteralAliasIdent(TSqlStringLiteralAliasIdent node, TContext ctx)
        {
            // If the chosen VisitIdent overload has a parameter of this exact node type, it is
            // this method's own counterpart and not a general hook. Check that no such overload
            // exists before relying on this line.
            VisitIdent(node, ctx);
        }


        [DelegateRequest(1, 602, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStringLiteralAliasIdent(TSqlStringLiteralAliasIdent node, TContext ctx)
        {
            BeforeChildrenIdent(node, ctx);
        }


        [DelegateRequest(1, 602, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStringLiteralAliasIdent(TSqlStringLiteralAliasIdent node, TContext ctx)
        {
            AfterChildrenIdent(node, ctx);
        }


        [DelegateRequest(1, 602, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStringLiteralAliasIdent(TSqlStringLiteralAliasIdent node, TContext ctx)
        {
            EnterNodeIdent(node, ctx);
        }


        [DelegateRequest(1, 602, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStringLiteralAliasIdent(TSqlStringLiteralAliasIdent node, TContext ctx)
        {
            ExitNodeIdent(node, ctx);
        }


        /// <summary>
        /// The system-name hooks forward to the name hooks without a cast, the same as the dotted
        /// simple name group.
        /// </summary>
        [DelegateRequest(1, 346, VisitorRequest.Visit)]
        protected virtual void VisitSysName(TSqlSysName node, TContext ctx)
        {
            VisitName(node, ctx);
        }


        [DelegateRequest(1, 346, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSysName(TSqlSysName node, TContext ctx)
        {
            BeforeChildrenName(node, ctx);
        }


        [DelegateRequest(1, 346, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSysName(TSqlSysName node, TContext ctx)
        {
            AfterChildrenName(node, ctx);
        }


        [DelegateRequest(1, 346, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSysName(TSqlSysName node, TContext ctx)
        {
            EnterNodeName(node, ctx);
        }


        [DelegateRequest(1, 346, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSysName(TSqlSysName node, TContext ctx)
        {
            ExitNodeName(node, ctx);
        }


        /// <summary>
        /// The compound assignment operator is routed through the operator hooks, not straight to
        /// the atom hooks.
        /// </summary>
        [DelegateRequest(1, 603, VisitorRequest.Visit)]
        protected virtual void VisitCompoundAssignmentOperator(TSqlCompoundAssignmentOperator node, TContext ctx)
        {
            // The node keeps its own type here, so this binds to the most specific applicable
            // VisitOperator overload. If that is the TSqlOperator hook further down, the node then
            // goes on to the atom hooks, which makes a two-step chain. An override of the operator
            // hook would then affect compound assignment operators too.
            VisitOperator(node, ctx);
        }


        [DelegateRequest(1, 603, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompoundAssignmentOperator(TSqlCompoundAssignmentOperator node, TContext ctx)
        {
            BeforeChildrenOperator(node, ctx);
        }


        [DelegateRequest(1, 603, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompoundAssignmentOperator(TSqlCompoundAssignmentOperator node, TContext ctx)
        {
            AfterChildrenOperator(node, ctx);
        }


        [DelegateRequest(1, 603, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompoundAssignmentOperator(TSqlCompoundAssignmentOperator node, TContext ctx)
        {
            EnterNodeOperator(node, ctx);
        }


        [DelegateRequest(1, 603, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompoundAssignmentOperator(TSqlCompoundAssignmentOperator node, TContext ctx)
        {
            ExitNodeOperator(node, ctx);
        }


        /// <summary>
        /// The legacy not-greater-than form forwards to the not-greater-than hooks and not to the
        /// evaluation-operation hooks. Both spellings then share one path.
        /// </summary>
        [DelegateRequest(1, 347, VisitorRequest.Visit)]
        protected virtual void VisitLegacyNotGt(TSqlLegacyNotGt node, TContext ctx)
        {
            // The not-greater-than hook chosen here depends on overload resolution for
            // TSqlLegacyNotGt. If it is the TSqlNotGreaterThan hook in this file, that hook
            // forwards again to the evaluation-operation hooks.
            VisitNotGreaterThan(node, ctx);
        }


        [DelegateRequest(1, 347, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLegacyNotGt(TSqlLegacyNotGt node, TContext ctx)
        {
            BeforeChildrenNotGreaterThan(node, ctx);
        }


        [DelegateRequest(1, 347, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLegacyNotGt(TSqlLegacyNotGt node, TContext ctx)
        {
            AfterChildrenNotGreaterThan(node, ctx);
        }


        [DelegateRequest(1, 347, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLegacyNotGt(TSqlLegacyNotGt node, TContext ctx)
        {
            EnterNodeNotGreaterThan(node, ctx);
        }


        [DelegateRequest(1, 347, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLegacyNotGt(TSqlLegacyNotGt node, TContext ctx)
        {
            ExitNodeNotGreaterThan(node, ctx);
        }


        /// <summary>
        /// The legacy not-less-than form mirrors the legacy not-greater-than group, forwarding each
        /// stage to the matching not-less-than hook.
        /// </summary>
        [DelegateRequest(1, 348, VisitorRequest.Visit)]
        protected virtual void VisitLegacyNotLt(TSqlLegacyNotLt node, TContext ctx)
        {
            VisitNotLessThan(node, ctx);
        }


        [DelegateRequest(1, 348, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLegacyNotLt(TSqlLegacyNotLt node, TContext ctx)
        {
            BeforeChildrenNotLessThan(node, ctx);
        }


        [DelegateRequest(1, 348, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLegacyNotLt(TSqlLegacyNotLt node, TContext ctx)
        {
            AfterChildrenNotLessThan(node, ctx);
        }


        [DelegateRequest(1, 348, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLegacyNotLt(TSqlLegacyNotLt node, TContext ctx)
        {
            EnterNodeNotLessThan(node, ctx);
        }


        [DelegateRequest(1, 348, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLegacyNotLt(TSqlLegacyNotLt node, TContext ctx)
        {
            ExitNodeNotLessThan(node, ctx);
        }


        /// <summary>
        /// The not-greater-than hooks hand the node to the evaluation-operation hooks. Because the
        /// legacy hooks call these methods by name, an override here can also run for legacy nodes
        /// when their calls bind to this overload.
        /// </summary>
        [DelegateRequest(1, 349, VisitorRequest.Visit)]
        protected virtual void VisitNotGreaterThan(TSqlNotGreaterThan node, TContext ctx)
        {
            // The node is passed without a cast, so the evaluation-operation overload is chosen by
            // the static type of TSqlNotGreaterThan.
            VisitEvaluationOperation(node, ctx);
        }


        [DelegateRequest(1, 349, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNotGreaterThan(TSqlNotGreaterThan node, TContext ctx)
        {
            BeforeChildrenEvaluationOperation(node, ctx);
        }


        [DelegateRequest(1, 349, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNotGreaterThan(TSqlNotGreaterThan node, TContext ctx)
        {
            AfterChildrenEvaluationOperation(node, ctx);
        }


        [DelegateRequest(1, 349, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNotGreaterThan(TSqlNotGreaterThan node, TContext ctx)
        {
            EnterNodeEvaluationOperation(node, ctx);
        }


        [DelegateRequest(1, 349, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNotGreaterThan(TSqlNotGreaterThan node, TContext ctx)
        {
            ExitNodeEvaluationOperation(node, ctx);
        }


        /// <summary>
        /// The not-less-than hooks follow the same pattern as the not-greater-than hooks and feed
        /// the same evaluation-operation hooks, so handling written there applies to both
        /// comparisons.
        /// </summary>
        [DelegateRequest(1, 350, VisitorRequest.Visit)]
        protected virtual void VisitNotLessThan(TSqlNotLessThan node, TContext ctx)
        {
            VisitEvaluationOperation(node, ctx);
        }


        [DelegateRequest(1, 350, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNotLessThan(TSqlNotLessThan node, TContext ctx)
        {
            BeforeChildrenEvaluationOperation(node, ctx);
        }


        [DelegateRequest(1, 350, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNotLessThan(TSqlNotLessThan node, TContext ctx)
        {
            AfterChildrenEvaluationOperation(node, ctx);
        }


        [DelegateRequest(1, 350, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNotLessThan(TSqlNotLessThan node, TContext ctx)
        {
            EnterNodeEvaluationOperation(node, ctx);
        }


        [DelegateRequest(1, 350, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNotLessThan(TSqlNotLessThan node, TContext ctx)
        {
            ExitNodeEvaluationOperation(node, ctx);
        }


        /// <summary>
        /// The T-SQL operator node is handled as an atom at every stage. It may be the middle step
        /// for the compound assignment operator hooks above.
        /// </summary>
        [DelegateRequest(1, 604, VisitorRequest.Visit)]
        protected virtual void VisitOperator(TSqlOperator node, TContext ctx)
        {
            // The cast fixes the call to the SqlAtom overload, so this forwarding ends here rather
            // than going through another T-SQL-specific hook.
            VisitAtom((SqlAtom)node, ctx);
        }


        [DelegateRequest(1, 604, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOperator(TSqlOperator node, TContext ctx)
        {
            BeforeChildrenAtom((SqlAtom)node, ctx);
        }


        [DelegateRequest(1, 604, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOperator(TSqlOperator node, TContext ctx)
        {
            AfterChildrenAtom((SqlAtom)node, ctx);
        }


        [DelegateRequest(1, 604, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOperator(TSqlOperator node, TContext ctx)
        {
            EnterNodeAtom((SqlAtom)node, ctx);
        }


        [DelegateRequest(1, 604, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOperator(TSqlOperator node, TContext ctx)
        {
            ExitNodeAtom((SqlAtom)node, ctx);
        }


        /// <summary>
        /// The scope resolution node is treated as a calculation operation, so a visitor that walks
        /// calculation operations also walks scope resolutions unless this group is overridden.
        /// </summary>
        [DelegateRequest(1, 351, VisitorRequest.Visit)]
        protected virtual void VisitScopeResolution(TSqlScopeResolution node, TContext ctx)
        {
            // The call has no cast, so the calculation-operation overload is chosen by the node's
            // static type.
            VisitCalculationOperation(node, ctx);
        }


        [DelegateRequest(1, 351, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenScopeResolution(TSqlScopeResolution node, TContext ctx)
        {
            BeforeChildrenCalculationOperation(node, ctx);
        }


        [DelegateRequest(1, 351, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenScopeResolution(TSqlScopeResolution node, TContext ctx)
        {
            AfterChildrenCalculationOperation(node, ctx);
        }


        [DelegateRequest(1, 351, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeScopeResolution(TSqlScopeResolution node, TContext ctx)
        {
            EnterNodeCalculationOperation(node, ctx);
        }


        [DelegateRequest(1, 351, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeScopeResolution(TSqlScopeResolution node, TContext ctx)
        {
            ExitNodeCalculationOperation(node, ctx);
        }


        /// <summary>
        /// The file or filegroup option is handled as a generic compound node at each stage.
        /// </summary>
        [DelegateRequest(1, 352, VisitorRequest.Visit)]
        protected virtual void VisitFileFilegroupOption(TSqlFileFilegroupOption node, TContext ctx)
        {
            // Compound handling is the only handling this node gets unless this hook is
            // overridden, because the call goes straight to the compound hooks.
            VisitCompound(node, ctx);
        }


        [DelegateRequest(1, 352, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFileFilegroupOption(TSqlFileFilegroupOption node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 352, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFileFilegroupOption(TSqlFileFilegroupOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 352, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFileFilegroupOption(TSqlFileFilegroupOption node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 352, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFileFilegroupOption(TSqlFileFilegroupOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// The file-or-filegroups node also forwards to the compound hooks, so both file-related
        /// groups share compound handling.
        /// </summary>
        [DelegateRequest(1, 353, VisitorRequest.Visit)]
        protected virtual void VisitFileOrFilegroups(TSqlFileOrFilegroups node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }


        [DelegateRequest(1, 353, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFileOrFilegroups(TSqlFileOrFilegroups node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 353, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFileOrFilegroups(TSqlFileOrFilegroups node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }


        [DelegateRequest(1, 353, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFileOrFilegroups(TSqlFileOrFilegroups node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }


        [DelegateRequest(1, 353, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFileOrFilegroups(TSqlFileOrFilegroups node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// The file password restore option goes through the restore-option hooks, not straight to
        /// the compound hooks.
        /// </summary>
        [DelegateRequest(1, 354, VisitorRequest.Visit)]
        protected virtual void VisitFilePasswordRestoreOption(TSqlFilePasswordRestoreOption node, TContext ctx)
        {
            // The overload of the restore-option hook is chosen by this node's static type,
            // because the call has no cast.
            VisitRestoreOption(node, ctx);
        }


        [DelegateRequest(1, 354, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFilePasswordRestoreOption(TSqlFilePasswordRestoreOption node, TContext ctx)
        {
            BeforeChildrenRestoreOption(node, ctx);
        }


        [DelegateRequest(1, 354, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFilePasswordRestoreOption(TSqlFilePasswordRestoreOption node, TContext ctx)
        {
            AfterChildrenRestoreOption(node, ctx);
        }


        [DelegateRequest(1, 354, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFilePasswordRestoreOption(TSqlFilePasswordRestoreOption node, TContext ctx)
        {
            EnterNodeRestoreOption(node, ctx);
        }


        [DelegateRequest(1, 354, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFilePasswordRestoreOption(TSqlFilePasswordRestoreOption node, TContext ctx)
        {
            ExitNodeRestoreOption(node, ctx);
        }


        /// <summary>
        /// The filestream WITH option is also a restore option at each stage, so restore-option
        /// handling covers it along with the file password option.
        /// </summary>
        [DelegateRequest(1, 355, VisitorRequest.Visit)]
        protected virtual void VisitFilestreamWithOption(TSqlFilestreamWithOption node, TContext ctx)
        {
            VisitRestoreOption(node, ctx);
        }


        [DelegateRequest(1, 355, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFilestreamWithOption(TSqlFilestreamWithOption node, TContext ctx)
        {
            BeforeChildrenRestoreOption(node, ctx);
        }


        [DelegateRequest(1, 355, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFilestreamWithOption(TSqlFilestreamWithOption node, TContext ctx)
        {
            AfterChildrenRestoreOption(node, ctx);
        }


        [DelegateRequest(1, 355, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFilestreamWithOption(TSqlFilestreamWithOption node, TContext ctx)
        {
            EnterNodeRestoreOption(node, ctx);
        }


        [DelegateRequest(1, 355, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFilestreamWithOption(TSqlFilestreamWithOption node, TContext ctx)
        {
            ExitNodeRestoreOption(node, ctx);
        }


        /// <summary>
        /// The backup-device source node is handled as a compound node.
        /// </summary>
        [DelegateRequest(1, 356, VisitorRequest.Visit)]
        protected virtual void VisitFromBackupDevice(TSqlFromBackupDevice node, TContext ctx)
        {
            // The node is passed without a cast, so the compiler chooses the compound overload
            // that best matches TSqlFromBackupDevice.
            VisitCompound(node, ctx);
        }
    }
}
