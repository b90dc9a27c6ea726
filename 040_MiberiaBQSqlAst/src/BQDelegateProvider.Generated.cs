/*
 * Sends visitor callbacks for BQ dialect AST nodes to hook methods on the enclosing provider, one
 * group of hooks per node type. Each private nested delegate is tied to a single node type through
 * AstDelegate<TNode, TContext> and overrides five hooks: Visit, BeforeChildren, AfterChildren,
 * EnterNode and ExitNode. Each override passes the node and the context, unchanged, to the
 * provider method named by the hook followed by the node type's name without its BQ prefix. The
 * delegates hold nothing except the owner reference, so state that must carry across hooks or
 * nodes has to live in the context or the provider. The order in which the hooks run is set by
 * whatever calls these overrides; the nested classes do not decide it.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.BQ.Sql.Ast;
/// <summary>
/// Delegate provider for the BQ dialect.
/// </summary>
public abstract partial class BQDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    #region BQExceptReplaceOperator

    private partial class ExceptReplaceOperatorDelegate : AstDelegate<BQExceptReplaceOperator, TContext>
    {
        /// <summary>
        /// Hands the node and ctx to VisitExceptReplaceOperator exactly as received, with no null
        /// check or conversion, so a null node or context reaches the provider method untouched.
        /// </summary>
        protected override void Visit(BQExceptReplaceOperator node, TContext ctx)
        {
            owner.VisitExceptReplaceOperator(node, ctx);
        }

        /// <summary>
        /// BeforeChildren and AfterChildren go to two separate provider methods, so a provider
        /// subclass can act on either side of the node's children without changing this nested
        /// class.
        /// </summary>
        protected override void BeforeChildren(BQExceptReplaceOperator node, TContext ctx)
        {
            owner.BeforeChildrenExceptReplaceOperator(node, ctx);
        }

        protected override void AfterChildren(BQExceptReplaceOperator node, TContext ctx)
        {
            owner.AfterChildrenExceptReplaceOperator(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode are a second pair, forwarded apart from BeforeChildren and
        /// AfterChildren; overriding one provider hook leaves the other four for this node type as
        /// they were.
        /// </summary>
        protected override void EnterNode(BQExceptReplaceOperator node, TContext ctx)
        {
            owner.EnterNodeExceptReplaceOperator(node, ctx);
        }

        protected override void ExitNode(BQExceptReplaceOperator node, TContext ctx)
        {
            owner.ExitNodeExceptReplaceOperator(node, ctx);
        }
    }

    #endregion

    #region BQPercent

    /// <summary>
    /// Ties BQPercent nodes to the provider: the generic argument fixes the node type every
    /// override below receives, and every override calls a provider method whose name ends in
    /// Percent.
    /// </summary>
    private class PercentDelegate : AstDelegate<BQPercent, TContext>
    {
        /// <summary>
        /// Assigned once in the constructor and readonly afterwards, so every hook this delegate
        /// runs goes to the same provider instance for the delegate's whole life.
        /// </summary>
        private readonly BQDelegateProvider<TContext> owner;

        /// <summary>
        /// The VisitorRequest is passed to the AstDelegate base unchanged; the constructor's only
        /// other job is to store the back-reference that the five overrides call through.
        /// </summary>
        public PercentDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Adds no logic of its own, so any effect of visiting a BQPercent node comes entirely from
        /// the provider's VisitPercent.
        /// </summary>
        protected override void Visit(BQPercent node, TContext ctx)
        {
            owner.VisitPercent(node, ctx);
        }

        protected override void BeforeChildren(BQPercent node, TContext ctx)
        {
            owner.BeforeChildrenPercent(node, ctx);
        }

        protected override void AfterChildren(BQPercent node, TContext ctx)
        {
            owner.AfterChildrenPercent(node, ctx);
        }

        protected override void EnterNode(BQPercent node, TContext ctx)
        {
            owner.EnterNodePercent(node, ctx);
        }

        protected override void ExitNode(BQPercent node, TContext ctx)
        {
            owner.ExitNodePercent(node, ctx);
        }
    }

    #endregion

    #region BQStructBody

    /// <summary>
    /// Uses the same shape for BQStructBody nodes: one readonly owner, a constructor that passes
    /// the request to the base, and five one-line forwarding overrides.
    /// </summary>
    private class StructBodyDelegate : AstDelegate<BQStructBody, TContext>
    {
        /// <summary>
        /// Typed as the BQ provider itself, and because this class is nested in it, the hooks below
        /// can call any of the provider's members, private ones included.
        /// </summary>
        private readonly BQDelegateProvider<TContext> owner;

        public StructBodyDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(BQStructBody node, TContext ctx)
        {
            owner.VisitStructBody(node, ctx);
        }

        /// <summary>
        /// If BeforeChildrenStructBody throws, the exception leaves this override unhandled;
        /// nothing here catches it or skips the provider call.
        /// </summary>
        protected override void BeforeChildren(BQStructBody node, TContext ctx)
        {
            owner.BeforeChildrenStructBody(node, ctx);
        }

        protected override void AfterChildren(BQStructBody node, TContext ctx)
        {
            owner.AfterChildrenStructBody(node, ctx);
        }

        protected override void EnterNode(BQStructBody node, TContext ctx)
        {
            owner.EnterNodeStructBody(node, ctx);
        }

        protected override void ExitNode(BQStructBody node, TContext ctx)
        {
            owner.ExitNodeStructBody(node, ctx);
        }
    }

    #endregion

    #region BQHavingMaxMin

    /// <summary>
    /// Creating a HavingMaxMinDelegate is possible only inside BQDelegateProvider, because the
    /// class is private; its public constructor cannot be reached from anywhere else.
    /// </summary>
    private class HavingMaxMinDelegate : AstDelegate<BQHavingMaxMin, TContext>
    {
        private readonly BQDelegateProvider<TContext> owner;

        /// <summary>
        /// Because the class is nested in the generic provider, the owner must be a provider with
        /// the same TContext, so a delegate cannot be paired with a provider of a different context
        /// type.
        /// </summary>
        public HavingMaxMinDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The node arrives already typed as BQHavingMaxMin, so the provider's VisitHavingMaxMin
        /// receives the specific node type and needs no cast.
        /// </summary>
        protected override void Visit(BQHavingMaxMin node, TContext ctx)
        {
            owner.VisitHavingMaxMin(node, ctx);
        }

        protected override void BeforeChildren(BQHavingMaxMin node, TContext ctx)
        {
            owner.BeforeChildrenHavingMaxMin(node, ctx);
        }

        protected override void AfterChildren(BQHavingMaxMin node, TContext ctx)
        {
            owner.AfterChildrenHavingMaxMin(node, ctx);
        }

        protected override void EnterNode(BQHavingMaxMin node, TContext ctx)
        {
            owner.EnterNodeHavingMaxMin(node, ctx);
        }

        protected override void ExitNode(BQHavingMaxMin node, TContext ctx)
        {
            owner.ExitNodeHavingMaxMin(node, ctx);
        }
    }

    #endregion

    #region BQWithOffset

    /// <summary>
    /// Handles BQWithOffset nodes; WithOffset is also one of the ids the template reader lists
    /// under its Compound group.
    /// </summary>
    private class WithOffsetDelegate : AstDelegate<BQWithOffset, TContext>
    {
        private readonly BQDelegateProvider<TContext> owner;

        /// <summary>
        /// Each delegate keeps its own owner reference, so two delegates built with different
        /// providers send their hooks to different objects even for the same node type.
        /// </summary>
        public WithOffsetDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(BQWithOffset node, TContext ctx)
        {
            owner.VisitWithOffset(node, ctx);
        }

        protected override void BeforeChildren(BQWithOffset node, TContext ctx)
        {
            owner.BeforeChildrenWithOffset(node, ctx);
        }

        protected override void AfterChildren(BQWithOffset node, TContext ctx)
        {
            owner.AfterChildrenWithOffset(node, ctx);
        }

        /// <summary>
        /// EnterNodeWithOffset gets the same ctx argument this override received; the delegate
        /// never swaps in or wraps the context.
        /// </summary>
        protected override void EnterNode(BQWithOffset node, TContext ctx)
        {
            owner.EnterNodeWithOffset(node, ctx);
        }

        protected override void ExitNode(BQWithOffset node, TContext ctx)
        {
            owner.ExitNodeWithOffset(node, ctx);
        }
    }

    #endregion

    #region BQMergeInsertRowBody

    /// <summary>
    /// Connects BQMergeInsertRowBody nodes to the provider methods ending in MergeInsertRowBody;
    /// all five hooks follow the pattern used throughout this class.
    /// </summary>
    private class MergeInsertRowBodyDelegate : AstDelegate<BQMergeInsertRowBody, TContext>
    {
        private readonly BQDelegateProvider<TContext> owner;

        public MergeInsertRowBodyDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// A change to how these nodes are visited belongs in the provider's
        /// VisitMergeInsertRowBody, since this override does nothing beyond the call.
        /// </summary>
        protected override void Visit(BQMergeInsertRowBody node, TContext ctx)
        {
            owner.VisitMergeInsertRowBody(node, ctx);
        }

        protected override void BeforeChildren(BQMergeInsertRowBody node, TContext ctx)
        {
            owner.BeforeChildrenMergeInsertRowBody(node, ctx);
        }

        protected override void AfterChildren(BQMergeInsertRowBody node, TContext ctx)
        {
            owner.AfterChildrenMergeInsertRowBody(node, ctx);
        }

        protected override void EnterNode(BQMergeInsertRowBody node, TContext ctx)
        {
            owner.EnterNodeMergeInsertRowBody(node, ctx);
        }

        protected override void ExitNode(BQMergeInsertRowBody node, TContext ctx)
        {
            owner.ExitNodeMergeInsertRowBody(node, ctx);
        }
    }

    #endregion

    #region BQLogicalXor

    /// <summary>
    /// Handles BQLogicalXor nodes; LogicalXor is the only id the template reader lists under
    /// BinaryOperatorBase.
    /// </summary>
    private class LogicalXorDelegate : AstDelegate<BQLogicalXor, TContext>
    {
        private readonly BQDelegateProvider<TContext> owner;

        public LogicalXorDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Visits an XOR node by calling VisitLogicalXor with the node and context as given; no
        /// operand is read or checked here.
        /// </summary>
        protected override void Visit(BQLogicalXor node, TContext ctx)
        {
            owner.VisitLogicalXor(node, ctx);
        }

        protected override void BeforeChildren(BQLogicalXor node, TContext ctx)
        {
            owner.BeforeChildrenLogicalXor(node, ctx);
        }

        /// <summary>
        /// AfterChildrenLogicalXor gets the node once more, so anything the provider recorded in
        /// ctx during BeforeChildren or the children's own hooks can be read there.
        /// </summary>
        protected override void AfterChildren(BQLogicalXor node, TContext ctx)
        {
            owner.AfterChildrenLogicalXor(node, ctx);
        }

        protected override void EnterNode(BQLogicalXor node, TContext ctx)
        {
            owner.EnterNodeLogicalXor(node, ctx);
        }

        protected override void ExitNode(BQLogicalXor node, TContext ctx)
        {
            owner.ExitNodeLogicalXor(node, ctx);
        }
    }

    #endregion

    #region BQPivotingFor

    /// <summary>
    /// Routes BQPivotingFor nodes, whose id the template reader also groups under Compound together
    /// with PivotingIn and PivotUnpivotClause.
    /// </summary>
    private class PivotingForDelegate : AstDelegate<BQPivotingFor, TContext>
    {
        private readonly BQDelegateProvider<TContext> owner;

        public PivotingForDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitPivotingFor; renaming that provider method means changing this call as
        /// well, because the delegate names it directly.
        /// </summary>
        protected override void Visit(BQPivotingFor node, TContext ctx)
        {
            owner.VisitPivotingFor(node, ctx);
        }

        protected override void BeforeChildren(BQPivotingFor node, TContext ctx)
        {
            owner.BeforeChildrenPivotingFor(node, ctx);
        }

        protected override void AfterChildren(BQPivotingFor node, TContext ctx)
        {
            owner.AfterChildrenPivotingFor(node, ctx);
        }

        protected override void EnterNode(BQPivotingFor node, TContext ctx)
        {
            owner.EnterNodePivotingFor(node, ctx);
        }

        protected override void ExitNode(BQPivotingFor node, TContext ctx)
        {
            owner.ExitNodePivotingFor(node, ctx);
        }
    }

    #endregion

    #region BQPivotingIn

    /// <summary>
    /// Mirrors PivotingForDelegate for BQPivotingIn nodes; the two forward to separate provider
    /// methods, so the FOR and IN parts of a pivot can be handled apart.
    /// </summary>
    private class PivotingInDelegate : AstDelegate<BQPivotingIn, TContext>
    {
        private readonly BQDelegateProvider<TContext> owner;

        public PivotingInDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(BQPivotingIn node, TContext ctx)
        {
            owner.VisitPivotingIn(node, ctx);
        }

        protected override void BeforeChildren(BQPivotingIn node, TContext ctx)
        {
            owner.BeforeChildrenPivotingIn(node, ctx);
        }

        protected override void AfterChildren(BQPivotingIn node, TContext ctx)
        {
            owner.AfterChildrenPivotingIn(node, ctx);
        }

        /// <summary>
        /// EnterNodePivotingIn receives the node unchanged; any sharing with the PivotingFor hooks
        /// has to go through ctx or the provider's own fields.
        /// </summary>
        protected override void EnterNode(BQPivotingIn node, TContext ctx)
        {
            owner.EnterNodePivotingIn(node, ctx);
        }

        protected override void ExitNode(BQPivotingIn node, TContext ctx)
        {
            owner.ExitNodePivotingIn(node, ctx);
        }
    }

    #endregion

    #region BQPivotUnpivotClause

    /// <summary>
    /// Handles BQPivotUnpivotClause nodes; this and PivotUnpivotTableReferenceDelegate below are
    /// separate node types, each with its own five provider hooks.
    /// </summary>
    private class PivotUnpivotClauseDelegate : AstDelegate<BQPivotUnpivotClause, TContext>
    {
        private readonly BQDelegateProvider<TContext> owner;

        public PivotUnpivotClauseDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The call goes to VisitPivotUnpivotClause without inspecting the node, so the whole visit
        /// of this clause is decided by the provider.
        /// </summary>
        protected override void Visit(BQPivotUnpivotClause node, TContext ctx)
        {
            owner.VisitPivotUnpivotClause(node, ctx);
        }

        protected override void BeforeChildren(BQPivotUnpivotClause node, TContext ctx)
        {
            owner.BeforeChildrenPivotUnpivotClause(node, ctx);
        }

        protected override void AfterChildren(BQPivotUnpivotClause node, TContext ctx)
        {
            owner.AfterChildrenPivotUnpivotClause(node, ctx);
        }

        protected override void EnterNode(BQPivotUnpivotClause node, TContext ctx)
        {
            owner.EnterNodePivotUnpivotClause(node, ctx);
        }

        protected override void ExitNode(BQPivotUnpivotClause node, TContext ctx)
        {
            owner.ExitNodePivotUnpivotClause(node, ctx);
        }
    }

    #endregion

    #region BQPivotUnpivotTableReference

    /// <summary>
    /// Routes BQPivotUnpivotTableReference nodes to the provider methods ending in
    /// PivotUnpivotTableReference.
    /// </summary>
    private class PivotUnpivotTableReferenceDelegate : AstDelegate<BQPivotUnpivotTableReference, TContext>
    {
        private readonly BQDelegateProvider<TContext> owner;

        public PivotUnpivotTableReferenceDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(BQPivotUnpivotTableReference node, TContext ctx)
        {
            owner.VisitPivotUnpivotTableReference(node, ctx);
        }

        protected override void BeforeChildren(BQPivotUnpivotTableReference node, TContext ctx)
        {
            owner.BeforeChildrenPivotUnpivotTableReference(node, ctx);
        }

        protected override void AfterChildren(BQPivotUnpivotTableReference node, TContext ctx)
        {
            owner.AfterChildrenPivotUnpivotTableReference(node, ctx);
        }

        protected override void EnterNode(BQPivotUnpivotTableReference node, TContext ctx)
        {
            owner.EnterNodePivotUnpivotTableReference(node, ctx);
        }

        protected override void ExitNode(BQPivotUnpivotTableReference node, TContext ctx)
        {
            owner.ExitNodePivotUnpivotTableReference(node, ctx);
        }
    }

    #endregion

    #region BQLikeQuantified

    /// <summary>
    /// Binds BQLikeQuantified nodes; its five overrides keep the same one-call-per-hook form as
    /// every other delegate here.
    /// </summary>
    private class LikeQuantifiedDelegate : AstDelegate<BQLikeQuantified, TContext>
    {
        private readonly BQDelegateProvider<TContext> owner;

        public LikeQuantifiedDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// VisitLikeQuantified receives the node already narrowed to BQLikeQuantified, so the
        /// provider can read that type's members without a type test.
        /// </summary>
        protected override void Visit(BQLikeQuantified node, TContext ctx)
        {
            owner.VisitLikeQuantified(node, ctx);
        }

        protected override void BeforeChildren(BQLikeQuantified node, TContext ctx)
        {
            owner.BeforeChildrenLikeQuantified(node, ctx);
        }

        protected override void AfterChildren(BQLikeQuantified node, TContext ctx)
        {
            owner.AfterChildrenLikeQuantified(node, ctx);
        }

        protected override void EnterNode(BQLikeQuantified node, TContext ctx)
        {
            owner.EnterNodeLikeQuantified(node, ctx);
        }

        protected override void ExitNode(BQLikeQuantified node, TContext ctx)
        {
            owner.ExitNodeLikeQuantified(node, ctx);
        }
    }

    #endregion

    #region BQPredicate

    /// <summary>
    /// Handles BQPredicate nodes; Predicate also appears among the template reader's Keyword ids as
    /// PredicateKeyword, a separate constant.
    /// </summary>
    private class PredicateDelegate : AstDelegate<BQPredicate, TContext>
    {
        private readonly BQDelegateProvider<TContext> owner;

        public PredicateDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(BQPredicate node, TContext ctx)
        {
            owner.VisitPredicate(node, ctx);
        }

        protected override void BeforeChildren(BQPredicate node, TContext ctx)
        {
            owner.BeforeChildrenPredicate(node, ctx);
        }

        protected override void AfterChildren(BQPredicate node, TContext ctx)
        {
            owner.AfterChildrenPredicate(node, ctx);
        }

        /// <summary>
        /// EnterNodePredicate is called with the same ctx this override received; no state is saved
        /// in the delegate between the enter and exit calls.
        /// </summary>
        protected override void EnterNode(BQPredicate node, TContext ctx)
        {
            owner.EnterNodePredicate(node, ctx);
        }

        protected override void ExitNode(BQPredicate node, TContext ctx)
        {
            owner.ExitNodePredicate(node, ctx);
        }
    }

    #endregion

    #region BQCreateProcedureStart

    /// <summary>
    /// Routes BQCreateProcedureStart nodes, with the same readonly owner and constructor layout as
    /// its siblings.
    /// </summary>
    private class CreateProcedureStartDelegate : AstDelegate<BQCreateProcedureStart, TContext>
    {
        private readonly BQDelegateProvider<TContext> owner;

        public CreateProcedureStartDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(BQCreateProcedureStart node, TContext ctx)
        {
            owner.VisitCreateProcedureStart(node, ctx);
        }

        protected override void BeforeChildren(BQCreateProcedureStart node, TContext ctx)
        {
            owner.BeforeChildrenCreateProcedureStart(node, ctx);
        }

        protected override void AfterChildren(BQCreateProcedureStart node, TContext ctx)
        {
            owner.AfterChildrenCreateProcedureStart(node, ctx);
        }

        protected override void EnterNode(BQCreateProcedureStart node, TContext ctx)
        {
            owner.EnterNodeCreateProcedureStart(node, ctx);
        }

        protected override void ExitNode(BQCreateProcedureStart node, TContext ctx)
        {
            owner.ExitNodeCreateProcedureStart(node, ctx);
        }
    }

    #endregion

    #region BQRoutineBody

    /// <summary>
    /// Handles BQRoutineBody nodes; every hook goes to a provider method ending in RoutineBody.
    /// </summary>
    private class RoutineBodyDelegate : AstDelegate<BQRoutineBody, TContext>
    {
        private readonly BQDelegateProvider<TContext> owner;

        public RoutineBodyDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(BQRoutineBody node, TContext ctx)
        {
            owner.VisitRoutineBody(node, ctx);
        }

        protected override void BeforeChildren(BQRoutineBody node, TContext ctx)
        {
            owner.BeforeChildrenRoutineBody(node, ctx);
        }

        protected override void AfterChildren(BQRoutineBody node, TContext ctx)
        {
            owner.AfterChildrenRoutineBody(node, ctx);
        }

        protected override void EnterNode(BQRoutineBody node, TContext ctx)
        {
            owner.EnterNodeRoutineBody(node, ctx);
        }

        protected override void ExitNode(BQRoutineBody node, TContext ctx)
        {
            owner.ExitNodeRoutineBody(node, ctx);
        }
    }

    #endregion

    #region BQAsStructValue

    /// <summary>
    /// Binds BQAsStructValue nodes; AsStructValue is also listed under the template reader's
    /// Compound group.
    /// </summary>
    private class AsStructValueDelegate : AstDelegate<BQAsStructValue, TContext>
    {
        private readonly BQDelegateProvider<TContext> owner;

        public AsStructValueDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(BQAsStructValue node, TContext ctx)
        {
            owner.VisitAsStructValue(node, ctx);
        }

        protected override void BeforeChildren(BQAsStructValue node, TContext ctx)
        {
            owner.BeforeChildrenAsStructValue(node, ctx);
        }

        protected override void AfterChildren(BQAsStructValue node, TContext ctx)
        {
            owner.AfterChildrenAsStructValue(node, ctx);
        }

        protected override void EnterNode(BQAsStructValue node, TContext ctx)
        {
            owner.EnterNodeAsStructValue(node, ctx);
        }

        protected override void ExitNode(BQAsStructValue node, TContext ctx)
        {
            owner.ExitNodeAsStructValue(node, ctx);
        }
    }

    #endregion

    #region BQWithDifferentialPrivacyClause

    /// <summary>
    /// Routes BQWithDifferentialPrivacyClause nodes, which the template reader also places in the
    /// Compound group.
    /// </summary>
    private class WithDifferentialPrivacyClauseDelegate : AstDelegate<BQWithDifferentialPrivacyClause, TContext>
    {
        private readonly BQDelegateProvider<TContext> owner;

        public WithDifferentialPrivacyClauseDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Hands the clause node to VisitWithDifferentialPrivacyClause as received, leaving every
        /// check of its contents to the provider.
        /// </summary>
        protected override void Visit(BQWithDifferentialPrivacyClause node, TContext ctx)
        {
            owner.VisitWithDifferentialPrivacyClause(node, ctx);
        }

        protected override void BeforeChildren(BQWithDifferentialPrivacyClause node, TContext ctx)
        {
            owner.BeforeChildrenWithDifferentialPrivacyClause(node, ctx);
        }

        protected override void AfterChildren(BQWithDifferentialPrivacyClause node, TContext ctx)
        {
            owner.AfterChildrenWithDifferentialPrivacyClause(node, ctx);
        }

        protected override void EnterNode(BQWithDifferentialPrivacyClause node, TContext ctx)
        {
            owner.EnterNodeWithDifferentialPrivacyClause(node, ctx);
        }

        protected override void ExitNode(BQWithDifferentialPrivacyClause node, TContext ctx)
        {
            owner.ExitNodeWithDifferentialPrivacyClause(node, ctx);
        }
    }

    #endregion

    #region BQAlterMaterializedViewStatement

    /// <summary>
    /// Handles BQAlterMaterializedViewStatement nodes, forwarding each of the five hooks to the
    /// provider method with the same hook prefix.
    /// </summary>
    private class AlterMaterializedViewStatementDelegate : AstDelegate<BQAlterMaterializedViewStatement, TContext>
    {
        private readonly BQDelegateProvider<TContext> owner;

        public AlterMaterializedViewStatementDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(BQAlterMaterializedViewStatement node, TContext ctx)
        {
            owner.VisitAlterMaterializedViewStatement(node, ctx);
        }

        protected override void BeforeChildren(BQAlterMaterializedViewStatement node, TContext ctx)
        {
            owner.BeforeChildrenAlterMaterializedViewStatement(node, ctx);
        }

        protected override void AfterChildren(BQAlterMaterializedViewStatement node, TContext ctx)
        {
            owner.AfterChildrenAlterMaterializedViewStatement(node, ctx);
        }

        protected override void EnterNode(BQAlterMaterializedViewStatement node, TContext ctx)
        {
            owner.EnterNodeAlterMaterializedViewStatement(node, ctx);
        }

        protected override void ExitNode(BQAlterMaterializedViewStatement node, TContext ctx)
        {
            owner.ExitNodeAlterMaterializedViewStatement(node, ctx);
        }
    }

    #endregion

    #region BQAlterViewSetOption

    /// <summary>
    /// Routes BQAlterViewSetOption nodes; AlterViewSetOption is the last id in the template
    /// reader's Compound list.
    /// </summary>
    private class AlterViewSetOptionDelegate : AstDelegate<BQAlterViewSetOption, TContext>
    {
        private readonly BQDelegateProvider<TContext> owner;

        public AlterViewSetOptionDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(BQAlterViewSetOption node, TContext ctx)
        {
            owner.VisitAlterViewSetOption(node, ctx);
        }

        protected override void BeforeChildren(BQAlterViewSetOption node, TContext ctx)
        {
            owner.BeforeChildrenAlterViewSetOption(node, ctx);
        }

        protected override void AfterChildren(BQAlterViewSetOption node, TContext ctx)
        {
            owner.AfterChildrenAlterViewSetOption(node, ctx);
        }

        protected override void EnterNode(BQAlterViewSetOption node, TContext ctx)
        {
            owner.EnterNodeAlterViewSetOption(node, ctx);
        }

        protected override void ExitNode(BQAlterViewSetOption node, TContext ctx)
        {
            owner.ExitNodeAlterViewSetOption(node, ctx);
        }
    }

    #endregion

    #region BQNameOption

    /// <summary>
    /// Handles BQNameOption nodes, the last node type this class covers; each of its five overrides
    /// passes node and ctx to the provider method ending in NameOption.
    /// </summary>
    private class NameOptionDelegate : AstDelegate<BQNameOption, TContext>
    {
        private readonly BQDelegateProvider<TContext> owner;

        public NameOptionDelegate(BQDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(BQNameOption node, TContext ctx)
        {
            owner.VisitNameOption(node, ctx);
        }

        protected override void BeforeChildren(BQNameOption node, TContext ctx)
        {
            owner.BeforeChildrenNameOption(node, ctx);
        }

        protected override void AfterChildren(BQNameOption node, TContext ctx)
        {
            owner.AfterChildrenNameOption(node, ctx);
        }

        protected override void EnterNode(BQNameOption node, TContext ctx)
        {
            owner.EnterNodeNameOption(node, ctx);
        }

        protected override void ExitNode(BQNameOption node, TContext ctx)
        {
            owner.ExitNodeNameOption(node, ctx);
        }
    }

    #endregion
}
