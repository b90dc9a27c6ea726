using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast;

public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    #region Delegate classes

    private partial class LtEqCDelegate : AstDelegate<Db2LtEqC, TContext>
    {
        /// <summary>
        /// Only the exit step is routed in this declaration. Any other step of a Db2LtEqC visit
        /// goes wherever the rest of this partial class sends it.
        /// </summary>
        protected override void ExitNode(Db2LtEqC node, TContext ctx) => owner.ExitNodeLtEqC(node, ctx);
    }

    /// <summary>
    /// Adapter that sends each visit step of a Db2PrepareInputClause node to the matching owner
    /// handler of the same step. Each handler name is the step name plus the node name without its
    /// Db2 prefix. A derived provider changes behaviour by overriding those handlers, not this
    /// class.
    /// </summary>
    private class PrepareInputClauseDelegate : AstDelegate<Db2PrepareInputClause, TContext>
    {
        /// <summary>
        /// Kept so every step reaches the provider instance that created this adapter. It is set
        /// once in the constructor and never reassigned.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        /// <summary>
        /// The request goes to the base AstDelegate unchanged. The owner is kept here because the
        /// base constructor takes only the request.
        /// </summary>
        public PrepareInputClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            // Every step override dereferences this field, so the adapter depends on being given
            // an owner.
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2PrepareInputClause node, TContext ctx) => owner.VisitPrepareInputClause(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2PrepareInputClause node, TContext ctx) => owner.BeforeChildrenPrepareInputClause(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2PrepareInputClause node, TContext ctx) => owner.AfterChildrenPrepareInputClause(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2PrepareInputClause node, TContext ctx) => owner.EnterNodePrepareInputClause(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2PrepareInputClause node, TContext ctx) => owner.ExitNodePrepareInputClause(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2PrepareOutputClause with the same routing as the other delegates. Each of the
    /// five steps calls the owner handler named after that step plus PrepareOutputClause.
    /// </summary>
    private class PrepareOutputClauseDelegate : AstDelegate<Db2PrepareOutputClause, TContext>
    {
        /// <summary>
        /// Provider that receives every step for this node type. It is assigned only in the
        /// constructor.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        /// <summary>
        /// Only the request is passed to the base. The owner is a separate dependency of this
        /// adapter.
        /// </summary>
        public PrepareOutputClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2PrepareOutputClause node, TContext ctx) => owner.VisitPrepareOutputClause(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2PrepareOutputClause node, TContext ctx) => owner.BeforeChildrenPrepareOutputClause(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2PrepareOutputClause node, TContext ctx) => owner.AfterChildrenPrepareOutputClause(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2PrepareOutputClause node, TContext ctx) => owner.EnterNodePrepareOutputClause(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2PrepareOutputClause node, TContext ctx) => owner.ExitNodePrepareOutputClause(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2PrepareStatement. Visit, BeforeChildren, AfterChildren, EnterNode and
    /// ExitNode each call the matching PrepareStatement handler on the owner and do nothing else.
    /// </summary>
    private class PrepareStatementDelegate : AstDelegate<Db2PrepareStatement, TContext>
    {
        /// <summary>
        /// Target of all five steps. It is readonly, so one adapter always serves the same
        /// provider.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public PrepareStatementDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2PrepareStatement node, TContext ctx) => owner.VisitPrepareStatement(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2PrepareStatement node, TContext ctx) => owner.BeforeChildrenPrepareStatement(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2PrepareStatement node, TContext ctx) => owner.AfterChildrenPrepareStatement(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2PrepareStatement node, TContext ctx) => owner.EnterNodePrepareStatement(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2PrepareStatement node, TContext ctx) => owner.ExitNodePrepareStatement(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2Autonomus. The handler names keep the node's spelling, so renaming either one
    /// means renaming all five owner handlers to match.
    /// </summary>
    private class AutonomusDelegate : AstDelegate<Db2Autonomus, TContext>
    {
        /// <summary>
        /// Provider that receives every Autonomus step.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public AutonomusDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2Autonomus node, TContext ctx) => owner.VisitAutonomus(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2Autonomus node, TContext ctx) => owner.BeforeChildrenAutonomus(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2Autonomus node, TContext ctx) => owner.AfterChildrenAutonomus(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2Autonomus node, TContext ctx) => owner.EnterNodeAutonomus(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2Autonomus node, TContext ctx) => owner.ExitNodeAutonomus(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2CommitOnReturn. Every step is forwarded as is, with no filtering or
    /// reordering.
    /// </summary>
    private class CommitOnReturnDelegate : AstDelegate<Db2CommitOnReturn, TContext>
    {
        /// <summary>
        /// Provider that receives every CommitOnReturn step.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public CommitOnReturnDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2CommitOnReturn node, TContext ctx) => owner.VisitCommitOnReturn(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2CommitOnReturn node, TContext ctx) => owner.BeforeChildrenCommitOnReturn(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2CommitOnReturn node, TContext ctx) => owner.AfterChildrenCommitOnReturn(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2CommitOnReturn node, TContext ctx) => owner.EnterNodeCommitOnReturn(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2CommitOnReturn node, TContext ctx) => owner.ExitNodeCommitOnReturn(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2DataFilter. Each step is routed to the owner handler of the same step.
    /// </summary>
    private class DataFilterDelegate : AstDelegate<Db2DataFilter, TContext>
    {
        /// <summary>
        /// Provider that receives every DataFilter step.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public DataFilterDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2DataFilter node, TContext ctx) => owner.VisitDataFilter(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2DataFilter node, TContext ctx) => owner.BeforeChildrenDataFilter(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2DataFilter node, TContext ctx) => owner.AfterChildrenDataFilter(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2DataFilter node, TContext ctx) => owner.EnterNodeDataFilter(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2DataFilter node, TContext ctx) => owner.ExitNodeDataFilter(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2DispatchClause. Each step is routed to the owner handler of the same step.
    /// </summary>
    private class DispatchClauseDelegate : AstDelegate<Db2DispatchClause, TContext>
    {
        /// <summary>
        /// Provider that receives every DispatchClause step.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public DispatchClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2DispatchClause node, TContext ctx) => owner.VisitDispatchClause(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2DispatchClause node, TContext ctx) => owner.BeforeChildrenDispatchClause(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2DispatchClause node, TContext ctx) => owner.AfterChildrenDispatchClause(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2DispatchClause node, TContext ctx) => owner.EnterNodeDispatchClause(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2DispatchClause node, TContext ctx) => owner.ExitNodeDispatchClause(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2ExploitationRule. Each step is routed to the owner handler of the same step.
    /// </summary>
    private class ExploitationRuleDelegate : AstDelegate<Db2ExploitationRule, TContext>
    {
        /// <summary>
        /// Provider that receives every ExploitationRule step.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public ExploitationRuleDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2ExploitationRule node, TContext ctx) => owner.VisitExploitationRule(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2ExploitationRule node, TContext ctx) => owner.BeforeChildrenExploitationRule(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2ExploitationRule node, TContext ctx) => owner.AfterChildrenExploitationRule(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2ExploitationRule node, TContext ctx) => owner.EnterNodeExploitationRule(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2ExploitationRule node, TContext ctx) => owner.ExitNodeExploitationRule(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2ExpressionAs. Each step is routed to the owner handler of the same step.
    /// </summary>
    private class ExpressionAsDelegate : AstDelegate<Db2ExpressionAs, TContext>
    {
        /// <summary>
        /// Provider that receives every ExpressionAs step.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public ExpressionAsDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2ExpressionAs node, TContext ctx) => owner.VisitExpressionAs(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2ExpressionAs node, TContext ctx) => owner.BeforeChildrenExpressionAs(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2ExpressionAs node, TContext ctx) => owner.AfterChildrenExpressionAs(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2ExpressionAs node, TContext ctx) => owner.EnterNodeExpressionAs(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2ExpressionAs node, TContext ctx) => owner.ExitNodeExpressionAs(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2ExternalAction. Each step is routed to the owner handler of the same step.
    /// </summary>
    private class ExternalActionDelegate : AstDelegate<Db2ExternalAction, TContext>
    {
        /// <summary>
        /// Provider that receives every ExternalAction step.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public ExternalActionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2ExternalAction node, TContext ctx) => owner.VisitExternalAction(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2ExternalAction node, TContext ctx) => owner.BeforeChildrenExternalAction(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2ExternalAction node, TContext ctx) => owner.AfterChildrenExternalAction(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2ExternalAction node, TContext ctx) => owner.EnterNodeExternalAction(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2ExternalAction node, TContext ctx) => owner.ExitNodeExternalAction(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2IndexExploitation. Each step is routed to the owner handler of the same step.
    /// </summary>
    private class IndexExploitationDelegate : AstDelegate<Db2IndexExploitation, TContext>
    {
        /// <summary>
        /// Provider that receives every IndexExploitation step.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public IndexExploitationDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2IndexExploitation node, TContext ctx) => owner.VisitIndexExploitation(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2IndexExploitation node, TContext ctx) => owner.BeforeChildrenIndexExploitation(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2IndexExploitation node, TContext ctx) => owner.AfterChildrenIndexExploitation(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2IndexExploitation node, TContext ctx) => owner.EnterNodeIndexExploitation(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2IndexExploitation node, TContext ctx) => owner.ExitNodeIndexExploitation(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2InheritIsolation. Each step is routed to the owner handler of the same step.
    /// </summary>
    private class InheritIsolationDelegate : AstDelegate<Db2InheritIsolation, TContext>
    {
        /// <summary>
        /// Provider that receives every InheritIsolation step.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public InheritIsolationDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2InheritIsolation node, TContext ctx) => owner.VisitInheritIsolation(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2InheritIsolation node, TContext ctx) => owner.BeforeChildrenInheritIsolation(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2InheritIsolation node, TContext ctx) => owner.AfterChildrenInheritIsolation(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2InheritIsolation node, TContext ctx) => owner.EnterNodeInheritIsolation(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2InheritIsolation node, TContext ctx) => owner.ExitNodeInheritIsolation(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2InheritSpecial. Each step is routed to the owner handler of the same step.
    /// </summary>
    private class InheritSpecialDelegate : AstDelegate<Db2InheritSpecial, TContext>
    {
        /// <summary>
        /// Provider that receives every InheritSpecial step.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public InheritSpecialDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2InheritSpecial node, TContext ctx) => owner.VisitInheritSpecial(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2InheritSpecial node, TContext ctx) => owner.BeforeChildrenInheritSpecial(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2InheritSpecial node, TContext ctx) => owner.AfterChildrenInheritSpecial(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2InheritSpecial node, TContext ctx) => owner.EnterNodeInheritSpecial(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2InheritSpecial node, TContext ctx) => owner.ExitNodeInheritSpecial(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2NullCall. Each step is routed to the owner handler of the same step.
    /// </summary>
    private class NullCallDelegate : AstDelegate<Db2NullCall, TContext>
    {
        /// <summary>
        /// Provider that receives every NullCall step.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public NullCallDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2NullCall node, TContext ctx) => owner.VisitNullCall(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2NullCall node, TContext ctx) => owner.BeforeChildrenNullCall(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2NullCall node, TContext ctx) => owner.AfterChildrenNullCall(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2NullCall node, TContext ctx) => owner.EnterNodeNullCall(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2NullCall node, TContext ctx) => owner.ExitNodeNullCall(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2ParallelClause. Each step is routed to the owner handler of the same step.
    /// </summary>
    private class ParallelClauseDelegate : AstDelegate<Db2ParallelClause, TContext>
    {
        /// <summary>
        /// Provider that receives every ParallelClause step.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public ParallelClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2ParallelClause node, TContext ctx) => owner.VisitParallelClause(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2ParallelClause node, TContext ctx) => owner.BeforeChildrenParallelClause(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2ParallelClause node, TContext ctx) => owner.AfterChildrenParallelClause(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2ParallelClause node, TContext ctx) => owner.EnterNodeParallelClause(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2ParallelClause node, TContext ctx) => owner.ExitNodeParallelClause(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2ParameterCcsid. Each step is routed to the owner handler of the same step.
    /// </summary>
    private class ParameterCcsidDelegate : AstDelegate<Db2ParameterCcsid, TContext>
    {
        /// <summary>
        /// Provider that receives every ParameterCcsid step.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public ParameterCcsidDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2ParameterCcsid node, TContext ctx) => owner.VisitParameterCcsid(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2ParameterCcsid node, TContext ctx) => owner.BeforeChildrenParameterCcsid(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2ParameterCcsid node, TContext ctx) => owner.AfterChildrenParameterCcsid(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2ParameterCcsid node, TContext ctx) => owner.EnterNodeParameterCcsid(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2ParameterCcsid node, TContext ctx) => owner.ExitNodeParameterCcsid(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2PredicateSpecification. Each step is routed to the owner handler of the same
    /// step.
    /// </summary>
    private class PredicateSpecificationDelegate : AstDelegate<Db2PredicateSpecification, TContext>
    {
        /// <summary>
        /// Provider that receives every PredicateSpecification step.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public PredicateSpecificationDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2PredicateSpecification node, TContext ctx) => owner.VisitPredicateSpecification(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2PredicateSpecification node, TContext ctx) => owner.BeforeChildrenPredicateSpecification(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2PredicateSpecification node, TContext ctx) => owner.AfterChildrenPredicateSpecification(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2PredicateSpecification node, TContext ctx) => owner.EnterNodePredicateSpecification(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2PredicateSpecification node, TContext ctx) => owner.ExitNodePredicateSpecification(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2SecuredClause. Each step is routed to the owner handler of the same step.
    /// </summary>
    private class SecuredClauseDelegate : AstDelegate<Db2SecuredClause, TContext>
    {
        /// <summary>
        /// Provider that receives every SecuredClause step.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public SecuredClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2SecuredClause node, TContext ctx) => owner.VisitSecuredClause(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2SecuredClause node, TContext ctx) => owner.BeforeChildrenSecuredClause(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2SecuredClause node, TContext ctx) => owner.AfterChildrenSecuredClause(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2SecuredClause node, TContext ctx) => owner.EnterNodeSecuredClause(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2SecuredClause node, TContext ctx) => owner.ExitNodeSecuredClause(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2IsolationClause. Each step is routed to the owner handler of the same step.
    /// </summary>
    private class IsolationClauseDelegate : AstDelegate<Db2IsolationClause, TContext>
    {
        /// <summary>
        /// Provider that receives every IsolationClause step.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public IsolationClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2IsolationClause node, TContext ctx) => owner.VisitIsolationClause(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2IsolationClause node, TContext ctx) => owner.BeforeChildrenIsolationClause(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2IsolationClause node, TContext ctx) => owner.AfterChildrenIsolationClause(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2IsolationClause node, TContext ctx) => owner.EnterNodeIsolationClause(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2IsolationClause node, TContext ctx) => owner.ExitNodeIsolationClause(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2OptimizeClause. Each step is routed to the owner handler of the same step.
    /// </summary>
    private class OptimizeClauseDelegate : AstDelegate<Db2OptimizeClause, TContext>
    {
        /// <summary>
        /// Provider that receives every OptimizeClause step.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public OptimizeClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2OptimizeClause node, TContext ctx) => owner.VisitOptimizeClause(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2OptimizeClause node, TContext ctx) => owner.BeforeChildrenOptimizeClause(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2OptimizeClause node, TContext ctx) => owner.AfterChildrenOptimizeClause(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2OptimizeClause node, TContext ctx) => owner.EnterNodeOptimizeClause(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2OptimizeClause node, TContext ctx) => owner.ExitNodeOptimizeClause(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2ReadOnlyClause. Each step is routed to the owner handler of the same step.
    /// </summary>
    private class ReadOnlyClauseDelegate : AstDelegate<Db2ReadOnlyClause, TContext>
    {
        /// <summary>
        /// Provider that receives every ReadOnlyClause step.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public ReadOnlyClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2ReadOnlyClause node, TContext ctx) => owner.VisitReadOnlyClause(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2ReadOnlyClause node, TContext ctx) => owner.BeforeChildrenReadOnlyClause(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2ReadOnlyClause node, TContext ctx) => owner.AfterChildrenReadOnlyClause(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2ReadOnlyClause node, TContext ctx) => owner.EnterNodeReadOnlyClause(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2ReadOnlyClause node, TContext ctx) => owner.ExitNodeReadOnlyClause(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2Select. The type argument fixes the node type, so only Db2Select nodes reach
    /// the Select handlers through this adapter.
    /// </summary>
    private class SelectDelegate : AstDelegate<Db2Select, TContext>
    {
        /// <summary>
        /// Provider that receives every Select step.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public SelectDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2Select node, TContext ctx) => owner.VisitSelect(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2Select node, TContext ctx) => owner.BeforeChildrenSelect(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2Select node, TContext ctx) => owner.AfterChildrenSelect(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2Select node, TContext ctx) => owner.EnterNodeSelect(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2Select node, TContext ctx) => owner.ExitNodeSelect(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2UpdateClause. Each step is routed to the owner handler of the same step.
    /// </summary>
    private class UpdateClauseDelegate : AstDelegate<Db2UpdateClause, TContext>
    {
        /// <summary>
        /// Provider that receives every UpdateClause step.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public UpdateClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2UpdateClause node, TContext ctx) => owner.VisitUpdateClause(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2UpdateClause node, TContext ctx) => owner.BeforeChildrenUpdateClause(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2UpdateClause node, TContext ctx) => owner.AfterChildrenUpdateClause(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2UpdateClause node, TContext ctx) => owner.EnterNodeUpdateClause(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2UpdateClause node, TContext ctx) => owner.ExitNodeUpdateClause(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2ValuesClause. This adapter and the one for Db2ValuesRow are separate, so
    /// clause handlers and row handlers run independently for their own node types.
    /// </summary>
    private class ValuesClauseDelegate : AstDelegate<Db2ValuesClause, TContext>
    {
        /// <summary>
        /// Provider that receives every ValuesClause step.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public ValuesClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2ValuesClause node, TContext ctx) => owner.VisitValuesClause(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2ValuesClause node, TContext ctx) => owner.BeforeChildrenValuesClause(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2ValuesClause node, TContext ctx) => owner.AfterChildrenValuesClause(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2ValuesClause node, TContext ctx) => owner.EnterNodeValuesClause(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2ValuesClause node, TContext ctx) => owner.ExitNodeValuesClause(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2ValuesRow. Each step is routed to the owner handler of the same step.
    /// </summary>
    private class ValuesRowDelegate : AstDelegate<Db2ValuesRow, TContext>
    {
        /// <summary>
        /// Provider that receives every ValuesRow step.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public ValuesRowDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2ValuesRow node, TContext ctx) => owner.VisitValuesRow(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2ValuesRow node, TContext ctx) => owner.BeforeChildrenValuesRow(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2ValuesRow node, TContext ctx) => owner.AfterChildrenValuesRow(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2ValuesRow node, TContext ctx) => owner.EnterNodeValuesRow(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2ValuesRow node, TContext ctx) => owner.ExitNodeValuesRow(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2SetVariable. It is separate from the element adapter below, so the statement
    /// and each of its elements get their own handler calls.
    /// </summary>
    private class SetVariableDelegate : AstDelegate<Db2SetVariable, TContext>
    {
        /// <summary>
        /// Provider that receives every SetVariable step.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public SetVariableDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2SetVariable node, TContext ctx) => owner.VisitSetVariable(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2SetVariable node, TContext ctx) => owner.BeforeChildrenSetVariable(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2SetVariable node, TContext ctx) => owner.AfterChildrenSetVariable(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2SetVariable node, TContext ctx) => owner.EnterNodeSetVariable(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2SetVariable node, TContext ctx) => owner.ExitNodeSetVariable(node, ctx);
    }

    /// <summary>
    /// Adapter for Db2SetVariableElement. Each step is routed to the owner handler of the same
    /// step.
    /// </summary>
    private class SetVariableElementDelegate : AstDelegate<Db2SetVariableElement, TContext>
    {
        /// <summary>
        /// Provider that receives every SetVariableElement step.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        public SetVariableElementDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2SetVariableElement node, TContext ctx) => owner.VisitSetVariableElement(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2SetVariableElement node, TContext ctx) => owner.BeforeChildrenSetVariableElement(node, ctx);

        /// <summary>Called after children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void AfterChildren(Db2SetVariableElement node, TContext ctx) => owner.AfterChildrenSetVariableElement(node, ctx);

        /// <summary>Called on entering the node, delegate<v>to</v> the specific handler.</summary>
        protected override void EnterNode(Db2SetVariableElement node, TContext ctx) => owner.EnterNodeSetVariableElement(node, ctx);

        /// <summary>Called on exiting the node, delegate<v>to</v> the specific handler.</summary>
        protected override void ExitNode(Db2SetVariableElement node, TContext ctx) => owner.ExitNodeSetVariableElement(node, ctx);
    }

    private partial class AutoresizeDelegate : AstDelegate<Db2Autoresize, TContext>
    {
        /// <summary>
        /// Provider that receives the Autoresize steps. This declaration overrides only Visit and
        /// BeforeChildren, so any other step is not routed to an Autoresize handler here.
        /// </summary>
        private readonly Db2DelegateProvider<TContext> owner;

        /// <summary>
        /// Only the request is passed to the base. The owner is kept for the step overrides below.
        /// </summary>
        public AutoresizeDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>Does the actual work of visiting.</summary>
        protected override void Visit(Db2Autoresize node, TContext ctx) => owner.VisitAutoresize(node, ctx);

        /// <summary>Called before children are visited, delegate<v>to</v> the specific handler.</summary>
        protected override void BeforeChildren(Db2Autoresize node, TContext ctx) => owner.BeforeChildrenAutoresize(node, ctx);
    }
    #endregion Delegate classes
}
