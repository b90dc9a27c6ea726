/*
 * Forwards visitor hooks for one syntax-node type at a time to the enclosing provider. Each nested
 * delegate derives from AstDelegate for a single node class and keeps the provider passed to it.
 * Every hook it overrides (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode) calls the
 * provider method named after that hook and node type, passing the node and context on unchanged.
 * The delegates hold no state beyond that provider reference, so any state kept during a walk
 * lives in the provider or in the context. When and in what order the hooks fire is decided by
 * AstDelegate and the VisitorRequest, not here.
 */
using System.Collections.Immutable;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        private partial class ModelIterateClauseDelegate : AstDelegate<OraModelIterateClause, TContext>
        {
            /// <summary>
            /// Passes the node and context unchanged to BeforeChildrenModelIterateClause. The
            /// override adds no logic of its own, so what happens at this point of the walk is
            /// written in the provider method.
            /// </summary>
            protected override void BeforeChildren(OraModelIterateClause node, TContext ctx)
            {
                owner.BeforeChildrenModelIterateClause(node, ctx);
            }
            /// <summary>
            /// Passes straight through to AfterChildrenModelIterateClause. Any exception thrown
            /// there leaves this override, because nothing here catches it.
            /// </summary>
            protected override void AfterChildren(OraModelIterateClause node, TContext ctx)
            {
                owner.AfterChildrenModelIterateClause(node, ctx);
            }
            /// <summary>
            /// EnterNodeModelIterateClause gets the same node instance and context the base handed
            /// in. Nothing is checked first, so a null node reaches the provider as it is.
            /// </summary>
            protected override void EnterNode(OraModelIterateClause node, TContext ctx)
            {
                owner.EnterNodeModelIterateClause(node, ctx);
            }
            /// <summary>
            /// Closes the pairing with EnterNodeModelIterateClause on the provider side. Both calls
            /// come from the base for the same node, so the provider can use the two to bracket its
            /// own per-node work.
            /// </summary>
            protected override void ExitNode(OraModelIterateClause node, TContext ctx)
            {
                owner.ExitNodeModelIterateClause(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraModelRulesClause callbacks to the provider. Because AstDelegate is closed over
        /// OraModelRulesClause, the compiler makes sure that each provider method it reaches
        /// receives that exact node type, so the provider needs no cast.
        /// </summary>
        private class ModelRulesClauseDelegate : AstDelegate<OraModelRulesClause, TContext>
        {
            /// <summary>
            /// The provider that every hook below calls back into. It is readonly and assigned
            /// once, in the constructor, and it is the delegate's only field, so one instance
            /// always routes to the same provider.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to the base constructor, which runs before this body. The owner is
            /// therefore set only after base construction has finished, and from then on every hook
            /// can reach it.
            /// </summary>
            public ModelRulesClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Hands the whole visit to VisitModelRulesClause and does nothing before or after the
            /// call. All behaviour for this node belongs in the provider method.
            /// </summary>
            protected override void Visit(OraModelRulesClause node, TContext ctx)
            {
                owner.VisitModelRulesClause(node, ctx);
            }
            /// <summary>
            /// Nested inside the provider, this class may call the provider's members whatever
            /// their accessibility, so the provider can keep its per-node methods non-public.
            /// </summary>
            protected override void BeforeChildren(OraModelRulesClause node, TContext ctx)
            {
                owner.BeforeChildrenModelRulesClause(node, ctx);
            }
            /// <summary>
            /// The counterpart of BeforeChildrenModelRulesClause. The base decides when each of the
            /// two fires, and this override only relays the call.
            /// </summary>
            protected override void AfterChildren(OraModelRulesClause node, TContext ctx)
            {
                owner.AfterChildrenModelRulesClause(node, ctx);
            }
            /// <summary>
            /// Relays the entry hook with the context untouched. Anything the provider stores in
            /// the context object here stays visible to the later hooks that receive that same
            /// object.
            /// </summary>
            protected override void EnterNode(OraModelRulesClause node, TContext ctx)
            {
                owner.EnterNodeModelRulesClause(node, ctx);
            }
            /// <summary>
            /// Relays the exit hook to ExitNodeModelRulesClause. No cleanup happens in the delegate
            /// itself, so any undoing of state set on entry has to be done by the provider.
            /// </summary>
            protected override void ExitNode(OraModelRulesClause node, TContext ctx)
            {
                owner.ExitNodeModelRulesClause(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraModelRulesClauseRules nodes. Its hooks follow the same one-to-one scheme:
        /// each override calls exactly one provider method whose name is the hook name followed by
        /// ModelRulesClauseRules.
        /// </summary>
        private class ModelRulesClauseRulesDelegate : AstDelegate<OraModelRulesClauseRules, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// Both arguments are stored or passed on as given, and neither is checked. A null
            /// owner would surface only later, as a failure on the first hook call.
            /// </summary>
            public ModelRulesClauseRulesDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Delegates the visit without inspecting the node. Which child nodes an
            /// OraModelRulesClauseRules has, and whether they are walked, is not decided here.
            /// </summary>
            protected override void Visit(OraModelRulesClauseRules node, TContext ctx)
            {
                owner.VisitModelRulesClauseRules(node, ctx);
            }
            protected override void BeforeChildren(OraModelRulesClauseRules node, TContext ctx)
            {
                owner.BeforeChildrenModelRulesClauseRules(node, ctx);
            }
            protected override void AfterChildren(OraModelRulesClauseRules node, TContext ctx)
            {
                owner.AfterChildrenModelRulesClauseRules(node, ctx);
            }
            protected override void EnterNode(OraModelRulesClauseRules node, TContext ctx)
            {
                owner.EnterNodeModelRulesClauseRules(node, ctx);
            }
            /// <summary>
            /// Relays the exit hook. The provider method sees the same node reference that its
            /// entry hook received, so it can match the two up by identity.
            /// </summary>
            protected override void ExitNode(OraModelRulesClauseRules node, TContext ctx)
            {
                owner.ExitNodeModelRulesClauseRules(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraModelRulesElement. Like its siblings, it keeps only the provider
        /// reference, so every instance created with the same provider behaves the same way.
        /// </summary>
        private class ModelRulesElementDelegate : AstDelegate<OraModelRulesElement, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            public ModelRulesElementDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node argument is already typed as OraModelRulesElement by the generic base, so
            /// VisitModelRulesElement receives it with no conversion.
            /// </summary>
            protected override void Visit(OraModelRulesElement node, TContext ctx)
            {
                owner.VisitModelRulesElement(node, ctx);
            }
            protected override void BeforeChildren(OraModelRulesElement node, TContext ctx)
            {
                owner.BeforeChildrenModelRulesElement(node, ctx);
            }
            protected override void AfterChildren(OraModelRulesElement node, TContext ctx)
            {
                owner.AfterChildrenModelRulesElement(node, ctx);
            }
            /// <summary>
            /// Entry and exit for this node type reach the provider through
            /// EnterNodeModelRulesElement and ExitNodeModelRulesElement. Keeping them in step is up
            /// to the provider.
            /// </summary>
            protected override void EnterNode(OraModelRulesElement node, TContext ctx)
            {
                owner.EnterNodeModelRulesElement(node, ctx);
            }
            protected override void ExitNode(OraModelRulesElement node, TContext ctx)
            {
                owner.ExitNodeModelRulesElement(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraMultiColumnForLoop. All five hooks forward to the provider members
        /// suffixed MultiColumnForLoop, and the argument order (node first, context second) is kept
        /// on every call.
        /// </summary>
        private class MultiColumnForLoopDelegate : AstDelegate<OraMultiColumnForLoop, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            public MultiColumnForLoopDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Thin forward. Adding work here instead of in VisitMultiColumnForLoop would make this
            /// node type behave differently from the others, which all leave their logic to the
            /// provider.
            /// </summary>
            protected override void Visit(OraMultiColumnForLoop node, TContext ctx)
            {
                owner.VisitMultiColumnForLoop(node, ctx);
            }
            /// <summary>
            /// Relays to BeforeChildrenMultiColumnForLoop. The base decides whether children exist
            /// and when this runs.
            /// </summary>
            protected override void BeforeChildren(OraMultiColumnForLoop node, TContext ctx)
            {
                owner.BeforeChildrenMultiColumnForLoop(node, ctx);
            }
            protected override void AfterChildren(OraMultiColumnForLoop node, TContext ctx)
            {
                owner.AfterChildrenMultiColumnForLoop(node, ctx);
            }
            protected override void EnterNode(OraMultiColumnForLoop node, TContext ctx)
            {
                owner.EnterNodeMultiColumnForLoop(node, ctx);
            }
            protected override void ExitNode(OraMultiColumnForLoop node, TContext ctx)
            {
                owner.ExitNodeMultiColumnForLoop(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraPartitionByExpression. A changed provider method signature for this node
        /// type has to be matched here, because these overrides name the provider members directly.
        /// </summary>
        private class PartitionByExpressionDelegate : AstDelegate<OraPartitionByExpression, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The same constructor shape is used by every delegate in the provider: owner first,
            /// then the request that goes to AstDelegate.
            /// </summary>
            public PartitionByExpressionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitPartitionByExpression with the node and context exactly as
            /// received.
            /// </summary>
            protected override void Visit(OraPartitionByExpression node, TContext ctx)
            {
                owner.VisitPartitionByExpression(node, ctx);
            }
            protected override void BeforeChildren(OraPartitionByExpression node, TContext ctx)
            {
                owner.BeforeChildrenPartitionByExpression(node, ctx);
            }
            protected override void AfterChildren(OraPartitionByExpression node, TContext ctx)
            {
                owner.AfterChildrenPartitionByExpression(node, ctx);
            }
            protected override void EnterNode(OraPartitionByExpression node, TContext ctx)
            {
                owner.EnterNodePartitionByExpression(node, ctx);
            }
            /// <summary>
            /// Exit hook. Because there is no try/finally here, if the provider throws during an
            /// earlier hook for this node, this one is not reached by anything in this class.
            /// </summary>
            protected override void ExitNode(OraPartitionByExpression node, TContext ctx)
            {
                owner.ExitNodePartitionByExpression(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraReferenceModel. It adds no state or checks, so the result of visiting
        /// such a node depends only on the provider and the context passed in.
        /// </summary>
        private class ReferenceModelDelegate : AstDelegate<OraReferenceModel, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            public ReferenceModelDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards to VisitReferenceModel. The return type is void, so any outcome has
            /// to be recorded in the provider or the context.
            /// </summary>
            protected override void Visit(OraReferenceModel node, TContext ctx)
            {
                owner.VisitReferenceModel(node, ctx);
            }
            protected override void BeforeChildren(OraReferenceModel node, TContext ctx)
            {
                owner.BeforeChildrenReferenceModel(node, ctx);
            }
            protected override void AfterChildren(OraReferenceModel node, TContext ctx)
            {
                owner.AfterChildrenReferenceModel(node, ctx);
            }
            /// <summary>
            /// Entry relay for OraReferenceModel, with the context passed along unchanged.
            /// </summary>
            protected override void EnterNode(OraReferenceModel node, TContext ctx)
            {
                owner.EnterNodeReferenceModel(node, ctx);
            }
            protected override void ExitNode(OraReferenceModel node, TContext ctx)
            {
                owner.ExitNodeReferenceModel(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraReturnRowClause nodes. Each override holds a single call, which makes the
        /// delegate a fixed map from hook to provider method.
        /// </summary>
        private class ReturnRowClauseDelegate : AstDelegate<OraReturnRowClause, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            public ReturnRowClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the visit unchanged to VisitReturnRowClause.
            /// </summary>
            protected override void Visit(OraReturnRowClause node, TContext ctx)
            {
                owner.VisitReturnRowClause(node, ctx);
            }
            protected override void BeforeChildren(OraReturnRowClause node, TContext ctx)
            {
                owner.BeforeChildrenReturnRowClause(node, ctx);
            }
            /// <summary>
            /// After-children relay. The provider method runs whenever the base invokes this hook,
            /// with no condition added here.
            /// </summary>
            protected override void AfterChildren(OraReturnRowClause node, TContext ctx)
            {
                owner.AfterChildrenReturnRowClause(node, ctx);
            }
            protected override void EnterNode(OraReturnRowClause node, TContext ctx)
            {
                owner.EnterNodeReturnRowClause(node, ctx);
            }
            protected override void ExitNode(OraReturnRowClause node, TContext ctx)
            {
                owner.ExitNodeReturnRowClause(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraSingleColumnForLoop, built the same way as the multi-column one. Each has
        /// its own provider methods, so the two node types can be handled apart.
        /// </summary>
        private class SingleColumnForLoopDelegate : AstDelegate<OraSingleColumnForLoop, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            public SingleColumnForLoopDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitSingleColumnForLoop. The node's type keeps single- and multi-column
            /// loops apart without any type test.
            /// </summary>
            protected override void Visit(OraSingleColumnForLoop node, TContext ctx)
            {
                owner.VisitSingleColumnForLoop(node, ctx);
            }
            protected override void BeforeChildren(OraSingleColumnForLoop node, TContext ctx)
            {
                owner.BeforeChildrenSingleColumnForLoop(node, ctx);
            }
            protected override void AfterChildren(OraSingleColumnForLoop node, TContext ctx)
            {
                owner.AfterChildrenSingleColumnForLoop(node, ctx);
            }
            protected override void EnterNode(OraSingleColumnForLoop node, TContext ctx)
            {
                owner.EnterNodeSingleColumnForLoop(node, ctx);
            }
            /// <summary>
            /// Exit relay to ExitNodeSingleColumnForLoop.
            /// </summary>
            protected override void ExitNode(OraSingleColumnForLoop node, TContext ctx)
            {
                owner.ExitNodeSingleColumnForLoop(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraSingleColumnIn. The provider receives the node as that type, and any
        /// reading of its contents is done there.
        /// </summary>
        private class SingleColumnInDelegate : AstDelegate<OraSingleColumnIn, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            public SingleColumnInDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards to VisitSingleColumnIn with no extra work.
            /// </summary>
            protected override void Visit(OraSingleColumnIn node, TContext ctx)
            {
                owner.VisitSingleColumnIn(node, ctx);
            }
            protected override void BeforeChildren(OraSingleColumnIn node, TContext ctx)
            {
                owner.BeforeChildrenSingleColumnIn(node, ctx);
            }
            protected override void AfterChildren(OraSingleColumnIn node, TContext ctx)
            {
                owner.AfterChildrenSingleColumnIn(node, ctx);
            }
            protected override void EnterNode(OraSingleColumnIn node, TContext ctx)
            {
                // Entry relay. The same ctx object reaches every hook for this node, and it is
                // never replaced here.
                owner.EnterNodeSingleColumnIn(node, ctx);
            }
            protected override void ExitNode(OraSingleColumnIn node, TContext ctx)
            {
                owner.ExitNodeSingleColumnIn(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraSingleColumnLike, with the same five-hook forwarding as its neighbours.
        /// </summary>
        private class SingleColumnLikeDelegate : AstDelegate<OraSingleColumnLike, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            public SingleColumnLikeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the visit to VisitSingleColumnLike without touching the node.
            /// </summary>
            protected override void Visit(OraSingleColumnLike node, TContext ctx)
            {
                owner.VisitSingleColumnLike(node, ctx);
            }
            protected override void BeforeChildren(OraSingleColumnLike node, TContext ctx)
            {
                owner.BeforeChildrenSingleColumnLike(node, ctx);
            }
            /// <summary>
            /// After-children relay to AfterChildrenSingleColumnLike.
            /// </summary>
            protected override void AfterChildren(OraSingleColumnLike node, TContext ctx)
            {
                owner.AfterChildrenSingleColumnLike(node, ctx);
            }
            protected override void EnterNode(OraSingleColumnLike node, TContext ctx)
            {
                owner.EnterNodeSingleColumnLike(node, ctx);
            }
            protected override void ExitNode(OraSingleColumnLike node, TContext ctx)
            {
                owner.ExitNodeSingleColumnLike(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraUntilCondition. Its handling is changed only in the provider's
        /// UntilCondition methods; this class just passes calls through.
        /// </summary>
        private class UntilConditionDelegate : AstDelegate<OraUntilCondition, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            public UntilConditionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards to VisitUntilCondition.
            /// </summary>
            protected override void Visit(OraUntilCondition node, TContext ctx)
            {
                owner.VisitUntilCondition(node, ctx);
            }
            protected override void BeforeChildren(OraUntilCondition node, TContext ctx)
            {
                owner.BeforeChildrenUntilCondition(node, ctx);
            }
            /// <summary>
            /// After-children relay. Nothing here depends on how many children the node has, and a
            /// node with none still gets this call whenever the base makes it.
            /// </summary>
            protected override void AfterChildren(OraUntilCondition node, TContext ctx)
            {
                owner.AfterChildrenUntilCondition(node, ctx);
            }
            protected override void EnterNode(OraUntilCondition node, TContext ctx)
            {
                owner.EnterNodeUntilCondition(node, ctx);
            }
            protected override void ExitNode(OraUntilCondition node, TContext ctx)
            {
                owner.ExitNodeUntilCondition(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraAnalyticClause. The provider gets analytic-clause nodes through methods
        /// of their own, kept apart from the Over… node types handled further down.
        /// </summary>
        private class AnalyticClauseDelegate : AstDelegate<OraAnalyticClause, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            public AnalyticClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitAnalyticClause unchanged.
            /// </summary>
            protected override void Visit(OraAnalyticClause node, TContext ctx)
            {
                owner.VisitAnalyticClause(node, ctx);
            }
            protected override void BeforeChildren(OraAnalyticClause node, TContext ctx)
            {
                owner.BeforeChildrenAnalyticClause(node, ctx);
            }
            protected override void AfterChildren(OraAnalyticClause node, TContext ctx)
            {
                owner.AfterChildrenAnalyticClause(node, ctx);
            }
            protected override void EnterNode(OraAnalyticClause node, TContext ctx)
            {
                // Entry relay for OraAnalyticClause.
                owner.EnterNodeAnalyticClause(node, ctx);
            }
            protected override void ExitNode(OraAnalyticClause node, TContext ctx)
            {
                owner.ExitNodeAnalyticClause(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraConnectBy nodes, forwarding each hook to the provider member suffixed
        /// ConnectBy.
        /// </summary>
        private class ConnectByDelegate : AstDelegate<OraConnectBy, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            public ConnectByDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards to VisitConnectBy, with node and context as received.
            /// </summary>
            protected override void Visit(OraConnectBy node, TContext ctx)
            {
                owner.VisitConnectBy(node, ctx);
            }
            protected override void BeforeChildren(OraConnectBy node, TContext ctx)
            {
                owner.BeforeChildrenConnectBy(node, ctx);
            }
            protected override void AfterChildren(OraConnectBy node, TContext ctx)
            {
                owner.AfterChildrenConnectBy(node, ctx);
            }
            protected override void EnterNode(OraConnectBy node, TContext ctx)
            {
                owner.EnterNodeConnectBy(node, ctx);
            }
            /// <summary>
            /// Exit relay to ExitNodeConnectBy.
            /// </summary>
            protected override void ExitNode(OraConnectBy node, TContext ctx)
            {
                owner.ExitNodeConnectBy(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraNestedQuery. If such nodes occur inside one another, each occurrence gets
        /// its own calls with its own node instance, so per-level state has to be tracked by the
        /// provider or the context.
        /// </summary>
        private class NestedQueryDelegate : AstDelegate<OraNestedQuery, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            public NestedQueryDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the visit to VisitNestedQuery.
            /// </summary>
            protected override void Visit(OraNestedQuery node, TContext ctx)
            {
                owner.VisitNestedQuery(node, ctx);
            }
            protected override void BeforeChildren(OraNestedQuery node, TContext ctx)
            {
                owner.BeforeChildrenNestedQuery(node, ctx);
            }
            protected override void AfterChildren(OraNestedQuery node, TContext ctx)
            {
                owner.AfterChildrenNestedQuery(node, ctx);
            }
            /// <summary>
            /// Entry relay. Under nesting, the provider can tell outer from inner calls only by the
            /// node argument or by what it keeps in the context.
            /// </summary>
            protected override void EnterNode(OraNestedQuery node, TContext ctx)
            {
                owner.EnterNodeNestedQuery(node, ctx);
            }
            protected override void ExitNode(OraNestedQuery node, TContext ctx)
            {
                owner.ExitNodeNestedQuery(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraOnConditionOrUsing. It is one node type, so both forms the name suggests
        /// reach the same provider methods, and any telling apart happens there.
        /// </summary>
        private class OnConditionOrUsingDelegate : AstDelegate<OraOnConditionOrUsing, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            public OnConditionOrUsingDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitOnConditionOrUsing unchanged.
            /// </summary>
            protected override void Visit(OraOnConditionOrUsing node, TContext ctx)
            {
                owner.VisitOnConditionOrUsing(node, ctx);
            }
            protected override void BeforeChildren(OraOnConditionOrUsing node, TContext ctx)
            {
                owner.BeforeChildrenOnConditionOrUsing(node, ctx);
            }
            protected override void AfterChildren(OraOnConditionOrUsing node, TContext ctx)
            {
                owner.AfterChildrenOnConditionOrUsing(node, ctx);
            }
            /// <summary>
            /// Entry relay for OraOnConditionOrUsing.
            /// </summary>
            protected override void EnterNode(OraOnConditionOrUsing node, TContext ctx)
            {
                owner.EnterNodeOnConditionOrUsing(node, ctx);
            }
            protected override void ExitNode(OraOnConditionOrUsing node, TContext ctx)
            {
                owner.ExitNodeOnConditionOrUsing(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraOrderBy. It is separate from the delegate for
        /// OraOrderByClauseWithWindowingClause, so the two node types reach different provider
        /// methods.
        /// </summary>
        private class OrderByDelegate : AstDelegate<OraOrderBy, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            public OrderByDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the visit to VisitOrderBy.
            /// </summary>
            protected override void Visit(OraOrderBy node, TContext ctx)
            {
                owner.VisitOrderBy(node, ctx);
            }
            protected override void BeforeChildren(OraOrderBy node, TContext ctx)
            {
                owner.BeforeChildrenOrderBy(node, ctx);
            }
            /// <summary>
            /// After-children relay to AfterChildrenOrderBy.
            /// </summary>
            protected override void AfterChildren(OraOrderBy node, TContext ctx)
            {
                owner.AfterChildrenOrderBy(node, ctx);
            }
            protected override void EnterNode(OraOrderBy node, TContext ctx)
            {
                owner.EnterNodeOrderBy(node, ctx);
            }
            protected override void ExitNode(OraOrderBy node, TContext ctx)
            {
                owner.ExitNodeOrderBy(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraOrderByClauseWithWindowingClause, following the same hook-to-method
        /// naming as the rest, with the full node type name as the suffix.
        /// </summary>
        private class OrderByClauseWithWindowingClauseDelegate : AstDelegate<OraOrderByClauseWithWindowingClause, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            public OrderByClauseWithWindowingClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitOrderByClauseWithWindowingClause with no added work.
            /// </summary>
            protected override void Visit(OraOrderByClauseWithWindowingClause node, TContext ctx)
            {
                owner.VisitOrderByClauseWithWindowingClause(node, ctx);
            }
            protected override void BeforeChildren(OraOrderByClauseWithWindowingClause node, TContext ctx)
            {
                owner.BeforeChildrenOrderByClauseWithWindowingClause(node, ctx);
            }
            protected override void AfterChildren(OraOrderByClauseWithWindowingClause node, TContext ctx)
            {
                owner.AfterChildrenOrderByClauseWithWindowingClause(node, ctx);
            }
            protected override void EnterNode(OraOrderByClauseWithWindowingClause node, TContext ctx)
            {
                owner.EnterNodeOrderByClauseWithWindowingClause(node, ctx);
            }
            /// <summary>
            /// Exit relay.
            /// </summary>
            protected override void ExitNode(OraOrderByClauseWithWindowingClause node, TContext ctx)
            {
                owner.ExitNodeOrderByClauseWithWindowingClause(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraOverAnalyticClause. It and the delegate that follows it cover different
        /// node types, and each reaches its own provider methods.
        /// </summary>
        private class OverAnalyticClauseDelegate : AstDelegate<OraOverAnalyticClause, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            public OverAnalyticClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitOverAnalyticClause.
            /// </summary>
            protected override void Visit(OraOverAnalyticClause node, TContext ctx)
            {
                owner.VisitOverAnalyticClause(node, ctx);
            }
            protected override void BeforeChildren(OraOverAnalyticClause node, TContext ctx)
            {
                owner.BeforeChildrenOverAnalyticClause(node, ctx);
            }
            protected override void AfterChildren(OraOverAnalyticClause node, TContext ctx)
            {
                owner.AfterChildrenOverAnalyticClause(node, ctx);
            }
            protected override void EnterNode(OraOverAnalyticClause node, TContext ctx)
            {
                // Entry relay for OraOverAnalyticClause.
                owner.EnterNodeOverAnalyticClause(node, ctx);
            }
            protected override void ExitNode(OraOverAnalyticClause node, TContext ctx)
            {
                owner.ExitNodeOverAnalyticClause(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraOverAnalyticClauseExpr. Its provider methods are separate from those for
        /// OraOverAnalyticClause, so changing one does not affect the other.
        /// </summary>
        private class OverAnalyticClauseExprDelegate : AstDelegate<OraOverAnalyticClauseExpr, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            public OverAnalyticClauseExprDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitOverAnalyticClauseExpr unchanged.
            /// </summary>
            protected override void Visit(OraOverAnalyticClauseExpr node, TContext ctx)
            {
                owner.VisitOverAnalyticClauseExpr(node, ctx);
            }
            protected override void BeforeChildren(OraOverAnalyticClauseExpr node, TContext ctx)
            {
                owner.BeforeChildrenOverAnalyticClauseExpr(node, ctx);
            }
            protected override void AfterChildren(OraOverAnalyticClauseExpr node, TContext ctx)
            {
                owner.AfterChildrenOverAnalyticClauseExpr(node, ctx);
            }
            /// <summary>
            /// Entry relay. The context is shared with whatever hooks the base fires for related
            /// nodes only if the same ctx object is passed to them.
            /// </summary>
            protected override void EnterNode(OraOverAnalyticClauseExpr node, TContext ctx)
            {
                owner.EnterNodeOverAnalyticClauseExpr(node, ctx);
            }
            protected override void ExitNode(OraOverAnalyticClauseExpr node, TContext ctx)
            {
                owner.ExitNodeOverAnalyticClauseExpr(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraOverWindowPartitionClause, forwarding all five hooks.
        /// </summary>
        private class OverWindowPartitionClauseDelegate : AstDelegate<OraOverWindowPartitionClause, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            public OverWindowPartitionClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitOverWindowPartitionClause.
            /// </summary>
            protected override void Visit(OraOverWindowPartitionClause node, TContext ctx)
            {
                owner.VisitOverWindowPartitionClause(node, ctx);
            }
            protected override void BeforeChildren(OraOverWindowPartitionClause node, TContext ctx)
            {
                owner.BeforeChildrenOverWindowPartitionClause(node, ctx);
            }
            protected override void AfterChildren(OraOverWindowPartitionClause node, TContext ctx)
            {
                owner.AfterChildrenOverWindowPartitionClause(node, ctx);
            }
            protected override void EnterNode(OraOverWindowPartitionClause node, TContext ctx)
            {
                owner.EnterNodeOverWindowPartitionClause(node, ctx);
            }
            protected override void ExitNode(OraOverWindowPartitionClause node, TContext ctx)
            {
                // Exit relay to ExitNodeOverWindowPartitionClause.
                owner.ExitNodeOverWindowPartitionClause(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraQueryPartitionClause. It is a different node type from
        /// OraPartitionByExpression and OraOverWindowPartitionClause, and each of them has its own
        /// provider methods.
        /// </summary>
        private class QueryPartitionClauseDelegate : AstDelegate<OraQueryPartitionClause, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            public QueryPartitionClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the visit to VisitQueryPartitionClause.
            /// </summary>
            protected override void Visit(OraQueryPartitionClause node, TContext ctx)
            {
                owner.VisitQueryPartitionClause(node, ctx);
            }
            protected override void BeforeChildren(OraQueryPartitionClause node, TContext ctx)
            {
                owner.BeforeChildrenQueryPartitionClause(node, ctx);
            }
            /// <summary>
            /// After-children relay.
            /// </summary>
            protected override void AfterChildren(OraQueryPartitionClause node, TContext ctx)
            {
                owner.AfterChildrenQueryPartitionClause(node, ctx);
            }
            protected override void EnterNode(OraQueryPartitionClause node, TContext ctx)
            {
                owner.EnterNodeQueryPartitionClause(node, ctx);
            }
            protected override void ExitNode(OraQueryPartitionClause node, TContext ctx)
            {
                owner.ExitNodeQueryPartitionClause(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraRowLimitingClause. The provider receives the node as it is, and it reads
        /// any limits the node carries.
        /// </summary>
        private class RowLimitingClauseDelegate : AstDelegate<OraRowLimitingClause, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            public RowLimitingClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitRowLimitingClause unchanged.
            /// </summary>
            protected override void Visit(OraRowLimitingClause node, TContext ctx)
            {
                owner.VisitRowLimitingClause(node, ctx);
            }
            protected override void BeforeChildren(OraRowLimitingClause node, TContext ctx)
            {
                owner.BeforeChildrenRowLimitingClause(node, ctx);
            }
            protected override void AfterChildren(OraRowLimitingClause node, TContext ctx)
            {
                owner.AfterChildrenRowLimitingClause(node, ctx);
            }
            protected override void EnterNode(OraRowLimitingClause node, TContext ctx)
            {
                // Entry relay for OraRowLimitingClause.
                owner.EnterNodeRowLimitingClause(node, ctx);
            }
            protected override void ExitNode(OraRowLimitingClause node, TContext ctx)
            {
                owner.ExitNodeRowLimitingClause(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraSelect. It is kept apart from the OraSelectBody delegate, so the provider
        /// gets separate calls for the two node types.
        /// </summary>
        private class SelectDelegate : AstDelegate<OraSelect, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            public SelectDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the visit to VisitSelect.
            /// </summary>
            protected override void Visit(OraSelect node, TContext ctx)
            {
                owner.VisitSelect(node, ctx);
            }
            protected override void BeforeChildren(OraSelect node, TContext ctx)
            {
                owner.BeforeChildrenSelect(node, ctx);
            }
            protected override void AfterChildren(OraSelect node, TContext ctx)
            {
                owner.AfterChildrenSelect(node, ctx);
            }
            /// <summary>
            /// Entry relay. How entry for OraSelect is ordered against entry for an OraSelectBody
            /// beneath it is decided by the base walk, not here.
            /// </summary>
            protected override void EnterNode(OraSelect node, TContext ctx)
            {
                owner.EnterNodeSelect(node, ctx);
            }
            protected override void ExitNode(OraSelect node, TContext ctx)
            {
                owner.ExitNodeSelect(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraSelectBody, forwarding each hook to the provider member suffixed
        /// SelectBody.
        /// </summary>
        private class SelectBodyDelegate : AstDelegate<OraSelectBody, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            public SelectBodyDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitSelectBody with the node and context unchanged.
            /// </summary>
            protected override void Visit(OraSelectBody node, TContext ctx)
            {
                owner.VisitSelectBody(node, ctx);
            }
            protected override void BeforeChildren(OraSelectBody node, TContext ctx)
            {
                owner.BeforeChildrenSelectBody(node, ctx);
            }
            protected override void AfterChildren(OraSelectBody node, TContext ctx)
            {
                owner.AfterChildrenSelectBody(node, ctx);
            }
            protected override void EnterNode(OraSelectBody node, TContext ctx)
            {
                owner.EnterNodeSelectBody(node, ctx);
            }
            /// <summary>
            /// Exit relay to ExitNodeSelectBody.
            /// </summary>
            protected override void ExitNode(OraSelectBody node, TContext ctx)
            {
                owner.ExitNodeSelectBody(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraSetQuantifierUnique. Like every delegate here, it keeps only the provider
        /// reference and passes each call straight through.
        /// </summary>
        private class SetQuantifierUniqueDelegate : AstDelegate<OraSetQuantifierUnique, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            public SetQuantifierUniqueDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the visit to VisitSetQuantifierUnique.
            /// </summary>
            protected override void Visit(OraSetQuantifierUnique node, TContext ctx)
            {
                owner.VisitSetQuantifierUnique(node, ctx);
            }
            protected override void BeforeChildren(OraSetQuantifierUnique node, TContext ctx)
            {
                owner.BeforeChildrenSetQuantifierUnique(node, ctx);
            }
            /// <summary>
            /// After-children relay. Whether this node has any children is not examined here; the
            /// base decides when the call is made.
            /// </summary>
            protected override void AfterChildren(OraSetQuantifierUnique node, TContext ctx)
            {
                owner.AfterChildrenSetQuantifierUnique(node, ctx);
            }
            protected override void EnterNode(OraSetQuantifierUnique node, TContext ctx)
            {
                owner.EnterNodeSetQuantifierUnique(node, ctx);
            }
            protected override void ExitNode(OraSetQuantifierUnique node, TContext ctx)
            {
                // Last of the forwards: the provider's exit method for this node type runs
                // whenever the base fires ExitNode for it.
                owner.ExitNodeSetQuantifierUnique(node, ctx);
            }
        }
    }
}
