/*
 * Sends visitor callbacks for SQL syntax-tree nodes back to the provider that encloses them. Each
 * nested delegate derives from AstDelegate for a single node type and overrides the traversal
 * hooks. Every override makes exactly one call: to the provider method named after the hook and
 * the node type, passing the typed node and the caller's context through unchanged. No delegate
 * declares any field other than its owner reference, so state built up during a traversal lives in
 * the provider or in the TContext value. Which hooks fire, and when relative to a node's children,
 * is decided by AstDelegate and the visitor driving it.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Collections.Immutable;

namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        private partial class EmptySpecificationDelegate : AstDelegate<SqlEmptySpecification, TContext>
        {
            /// <summary>
            /// The after-children hook for empty-specification nodes goes straight to the provider
            /// with node and ctx untouched. This delegate adds no logic of its own, so any
            /// behaviour for this node lives in AfterChildrenEmptySpecification.
            /// </summary>
            protected override void AfterChildren(SqlEmptySpecification node, TContext ctx)
            {
                // Because this is a nested class, it can call provider members of any
                // accessibility through the owner reference, including private or protected ones.
                this.owner.AfterChildrenEmptySpecification(node, ctx);
            }

            /// <summary>
            /// Each call pairs the hook name with the node type name minus its Sql prefix. Renaming
            /// either the hook or the provider method therefore fails at compile time rather than
            /// silently dropping callbacks.
            /// </summary>
            protected override void EnterNode(SqlEmptySpecification node, TContext ctx)
            {
                this.owner.EnterNodeEmptySpecification(node, ctx);
            }

            /// <summary>
            /// Exit is forwarded in the same one-call shape. Extra work at exit belongs in
            /// ExitNodeEmptySpecification on the provider, not in this class.
            /// </summary>
            protected override void ExitNode(SqlEmptySpecification node, TContext ctx)
            {
                this.owner.ExitNodeEmptySpecification(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SqlEmptyStat nodes. The generic argument binds AstDelegate to that node
        /// type, so every override receives an already-typed node and the provider methods need no
        /// cast or type test.
        /// </summary>
        private class EmptyStatDelegate : AstDelegate<SqlEmptyStat, TContext>
        {
            /// <summary>
            /// Assigned once in the constructor and read by every hook; being readonly, the
            /// delegate stays tied to one provider for its whole lifetime.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes to the AstDelegate constructor, which runs before the owner is
            /// stored. Owner is not checked, so a null provider shows up only as a
            /// NullReferenceException at the first hook call.
            /// </summary>
            public EmptyStatDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit does nothing but call VisitEmptyStat, so what an empty statement contributes
            /// to a traversal is decided entirely by the provider.
            /// </summary>
            protected override void Visit(SqlEmptyStat node, TContext ctx)
            {
                this.owner.VisitEmptyStat(node, ctx);
            }

            /// <summary>
            /// The order in which these overrides are declared has no effect on the order they run
            /// in; only the calling code in AstDelegate sets that.
            /// </summary>
            protected override void BeforeChildren(SqlEmptyStat node, TContext ctx)
            {
                this.owner.BeforeChildrenEmptyStat(node, ctx);
            }
            
            protected override void AfterChildren(SqlEmptyStat node, TContext ctx)
            {
                this.owner.AfterChildrenEmptyStat(node, ctx);
            }
            
            protected override void EnterNode(SqlEmptyStat node, TContext ctx)
            {
                this.owner.EnterNodeEmptyStat(node, ctx);
            }
            
            protected override void ExitNode(SqlEmptyStat node, TContext ctx)
            {
                this.owner.ExitNodeEmptyStat(node, ctx);
            }
        }

        /// <summary>
        /// Five-hook adapter for SqlEndTransaction. If AstDelegate gains another hook these classes
        /// must relay, it needs a matching override here plus a provider method named by the same
        /// hook-plus-node pattern.
        /// </summary>
        private class EndTransactionDelegate : AstDelegate<SqlEndTransaction, TContext>
        {
            /// <summary>
            /// The provider whose EndTransaction methods receive every callback routed through this
            /// instance.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Only the owner is initialised here, so the delegate is ready to forward as soon as
            /// construction returns.
            /// </summary>
            public EndTransactionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlEndTransaction node, TContext ctx)
            {
                this.owner.VisitEndTransaction(node, ctx);
            }

            /// <summary>
            /// BeforeChildren and AfterChildren reach the provider as separate callbacks. Where
            /// they fall relative to the children of an end-transaction node is set by AstDelegate,
            /// not by this class.
            /// </summary>
            protected override void BeforeChildren(SqlEndTransaction node, TContext ctx)
            {
                this.owner.BeforeChildrenEndTransaction(node, ctx);
            }
            
            protected override void AfterChildren(SqlEndTransaction node, TContext ctx)
            {
                this.owner.AfterChildrenEndTransaction(node, ctx);
            }
            
            protected override void EnterNode(SqlEndTransaction node, TContext ctx)
            {
                this.owner.EnterNodeEndTransaction(node, ctx);
            }
            
            protected override void ExitNode(SqlEndTransaction node, TContext ctx)
            {
                this.owner.ExitNodeEndTransaction(node, ctx);
            }
        }

        /// <summary>
        /// Relays every hook for SqlExplain nodes. The ctx argument is forwarded as the same value:
        /// a reference-type context lets provider methods share state across hooks, while a
        /// value-type context passes a fresh copy into each call, and changes to that copy are
        /// lost.
        /// </summary>
        private class ExplainDelegate : AstDelegate<SqlExplain, TContext>
        {
            /// <summary>
            /// Never reassigned after construction, so all hooks of one instance reach the same
            /// provider.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public ExplainDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node is not inspected before forwarding, so whatever AstDelegate passes, null
            /// included, reaches VisitExplain unchanged.
            /// </summary>
            protected override void Visit(SqlExplain node, TContext ctx)
            {
                this.owner.VisitExplain(node, ctx);
            }

            protected override void BeforeChildren(SqlExplain node, TContext ctx)
            {
                this.owner.BeforeChildrenExplain(node, ctx);
            }
            
            protected override void AfterChildren(SqlExplain node, TContext ctx)
            {
                this.owner.AfterChildrenExplain(node, ctx);
            }
            
            protected override void EnterNode(SqlExplain node, TContext ctx)
            {
                this.owner.EnterNodeExplain(node, ctx);
            }
            
            protected override void ExitNode(SqlExplain node, TContext ctx)
            {
                this.owner.ExitNodeExplain(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SqlExtendedStatementName nodes. Each override makes one call and returns,
        /// with no try or catch, so an exception from a provider method propagates straight back
        /// into the traversal.
        /// </summary>
        private class ExtendedStatementNameDelegate : AstDelegate<SqlExtendedStatementName, TContext>
        {
            /// <summary>
            /// Owner reference used by all five overrides; no other field exists here.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public ExtendedStatementNameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The hooks return void, so the provider cannot pass a result back through this
            /// delegate. Anything it produces has to be recorded in ctx or in provider state.
            /// </summary>
            protected override void Visit(SqlExtendedStatementName node, TContext ctx)
            {
                this.owner.VisitExtendedStatementName(node, ctx);
            }

            protected override void BeforeChildren(SqlExtendedStatementName node, TContext ctx)
            {
                this.owner.BeforeChildrenExtendedStatementName(node, ctx);
            }
            
            protected override void AfterChildren(SqlExtendedStatementName node, TContext ctx)
            {
                this.owner.AfterChildrenExtendedStatementName(node, ctx);
            }
            
            protected override void EnterNode(SqlExtendedStatementName node, TContext ctx)
            {
                this.owner.EnterNodeExtendedStatementName(node, ctx);
            }
            
            protected override void ExitNode(SqlExtendedStatementName node, TContext ctx)
            {
                this.owner.ExitNodeExtendedStatementName(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for SqlFetchFirstClause. It is a separate class from
        /// FetchFirstQuantityDelegate because each AstDelegate is bound to a single node type, so
        /// the two node kinds arrive at different provider methods.
        /// </summary>
        private class FetchFirstClauseDelegate : AstDelegate<SqlFetchFirstClause, TContext>
        {
            /// <summary>
            /// Set by the constructor; there is no way to change the provider afterwards.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public FetchFirstClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit goes only to VisitFetchFirstClause. Logic for the clause's quantity belongs in
            /// the FetchFirstQuantity methods instead.
            /// </summary>
            protected override void Visit(SqlFetchFirstClause node, TContext ctx)
            {
                this.owner.VisitFetchFirstClause(node, ctx);
            }

            protected override void BeforeChildren(SqlFetchFirstClause node, TContext ctx)
            {
                this.owner.BeforeChildrenFetchFirstClause(node, ctx);
            }
            
            protected override void AfterChildren(SqlFetchFirstClause node, TContext ctx)
            {
                this.owner.AfterChildrenFetchFirstClause(node, ctx);
            }
            
            protected override void EnterNode(SqlFetchFirstClause node, TContext ctx)
            {
                this.owner.EnterNodeFetchFirstClause(node, ctx);
            }
            
            protected override void ExitNode(SqlFetchFirstClause node, TContext ctx)
            {
                this.owner.ExitNodeFetchFirstClause(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SqlFetchFirstQuantity nodes, built with the same owner-plus-request
        /// constructor as every other delegate here.
        /// </summary>
        private class FetchFirstQuantityDelegate : AstDelegate<SqlFetchFirstQuantity, TContext>
        {
            /// <summary>
            /// Readonly owner, so the provider link cannot be swapped partway through a traversal.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public FetchFirstQuantityDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The typed node is passed through as is; any reading of the quantity value happens in
            /// VisitFetchFirstQuantity.
            /// </summary>
            protected override void Visit(SqlFetchFirstQuantity node, TContext ctx)
            {
                this.owner.VisitFetchFirstQuantity(node, ctx);
            }

            protected override void BeforeChildren(SqlFetchFirstQuantity node, TContext ctx)
            {
                this.owner.BeforeChildrenFetchFirstQuantity(node, ctx);
            }
            
            protected override void AfterChildren(SqlFetchFirstQuantity node, TContext ctx)
            {
                this.owner.AfterChildrenFetchFirstQuantity(node, ctx);
            }
            
            protected override void EnterNode(SqlFetchFirstQuantity node, TContext ctx)
            {
                this.owner.EnterNodeFetchFirstQuantity(node, ctx);
            }
            
            protected override void ExitNode(SqlFetchFirstQuantity node, TContext ctx)
            {
                this.owner.ExitNodeFetchFirstQuantity(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SqlFilterClause to the provider's FilterClause methods, with no
        /// filtering or state of its own.
        /// </summary>
        private class FilterClauseDelegate : AstDelegate<SqlFilterClause, TContext>
        {
            /// <summary>
            /// The provider instance whose methods these hooks call; it is fixed at construction.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public FilterClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit and the four other hooks each map to exactly one provider method, so
            /// overriding FilterClause behaviour needs no change in this class.
            /// </summary>
            protected override void Visit(SqlFilterClause node, TContext ctx)
            {
                this.owner.VisitFilterClause(node, ctx);
            }

            protected override void BeforeChildren(SqlFilterClause node, TContext ctx)
            {
                this.owner.BeforeChildrenFilterClause(node, ctx);
            }
            
            protected override void AfterChildren(SqlFilterClause node, TContext ctx)
            {
                this.owner.AfterChildrenFilterClause(node, ctx);
            }
            
            protected override void EnterNode(SqlFilterClause node, TContext ctx)
            {
                this.owner.EnterNodeFilterClause(node, ctx);
            }
            
            protected override void ExitNode(SqlFilterClause node, TContext ctx)
            {
                this.owner.ExitNodeFilterClause(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SqlFlowInterruptionStatement nodes. Because the overrides are protected,
        /// only code in the AstDelegate hierarchy can invoke them; other code reaches this
        /// behaviour only through the visitor.
        /// </summary>
        private class FlowInterruptionStatementDelegate : AstDelegate<SqlFlowInterruptionStatement, TContext>
        {
            /// <summary>
            /// Stored reference to the enclosing provider; no other field is declared, so nothing
            /// in this class changes between traversals.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public FlowInterruptionStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The single forwarding call means the provider's VisitFlowInterruptionStatement alone
            /// decides how this statement is handled.
            /// </summary>
            protected override void Visit(SqlFlowInterruptionStatement node, TContext ctx)
            {
                this.owner.VisitFlowInterruptionStatement(node, ctx);
            }

            protected override void BeforeChildren(SqlFlowInterruptionStatement node, TContext ctx)
            {
                this.owner.BeforeChildrenFlowInterruptionStatement(node, ctx);
            }
            
            protected override void AfterChildren(SqlFlowInterruptionStatement node, TContext ctx)
            {
                this.owner.AfterChildrenFlowInterruptionStatement(node, ctx);
            }
            
            protected override void EnterNode(SqlFlowInterruptionStatement node, TContext ctx)
            {
                this.owner.EnterNodeFlowInterruptionStatement(node, ctx);
            }
            
            protected override void ExitNode(SqlFlowInterruptionStatement node, TContext ctx)
            {
                this.owner.ExitNodeFlowInterruptionStatement(node, ctx);
            }
        }

        /// <summary>
        /// Forwards every hook for SqlForUpdate nodes to the ForUpdate methods of the provider.
        /// </summary>
        private class ForUpdateDelegate : AstDelegate<SqlForUpdate, TContext>
        {
            /// <summary>
            /// Owner captured once and never reassigned.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The base constructor takes the request first; the owner is assigned afterwards
            /// without a null check.
            /// </summary>
            public ForUpdateDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit is relayed with the same node and ctx values it received.
            /// </summary>
            protected override void Visit(SqlForUpdate node, TContext ctx)
            {
                this.owner.VisitForUpdate(node, ctx);
            }

            protected override void BeforeChildren(SqlForUpdate node, TContext ctx)
            {
                this.owner.BeforeChildrenForUpdate(node, ctx);
            }
            
            protected override void AfterChildren(SqlForUpdate node, TContext ctx)
            {
                this.owner.AfterChildrenForUpdate(node, ctx);
            }
            
            protected override void EnterNode(SqlForUpdate node, TContext ctx)
            {
                this.owner.EnterNodeForUpdate(node, ctx);
            }
            
            protected override void ExitNode(SqlForUpdate node, TContext ctx)
            {
                this.owner.ExitNodeForUpdate(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SqlGoto nodes. It only relays calls to the provider, and any handling of the
        /// node's contents is left to the provider's Goto methods.
        /// </summary>
        private class GotoDelegate : AstDelegate<SqlGoto, TContext>
        {
            /// <summary>
            /// Readonly link to the provider; one delegate instance serves one provider.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public GotoDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Goto handling is decided entirely in VisitGoto and its sibling hook methods on the
            /// provider.
            /// </summary>
            protected override void Visit(SqlGoto node, TContext ctx)
            {
                this.owner.VisitGoto(node, ctx);
            }

            protected override void BeforeChildren(SqlGoto node, TContext ctx)
            {
                this.owner.BeforeChildrenGoto(node, ctx);
            }
            
            protected override void AfterChildren(SqlGoto node, TContext ctx)
            {
                this.owner.AfterChildrenGoto(node, ctx);
            }
            
            protected override void EnterNode(SqlGoto node, TContext ctx)
            {
                this.owner.EnterNodeGoto(node, ctx);
            }
            
            protected override void ExitNode(SqlGoto node, TContext ctx)
            {
                this.owner.ExitNodeGoto(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SqlGroupBy to the GroupBy methods only. SqlGroupByWithStrategy nodes
        /// are served by their own delegate and never call these methods through this class.
        /// </summary>
        private class GroupByDelegate : AstDelegate<SqlGroupBy, TContext>
        {
            /// <summary>
            /// Set once by the constructor and read by each override.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public GroupByDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit hands the typed grouping node to VisitGroupBy without a cast.
            /// </summary>
            protected override void Visit(SqlGroupBy node, TContext ctx)
            {
                this.owner.VisitGroupBy(node, ctx);
            }

            protected override void BeforeChildren(SqlGroupBy node, TContext ctx)
            {
                this.owner.BeforeChildrenGroupBy(node, ctx);
            }
            
            protected override void AfterChildren(SqlGroupBy node, TContext ctx)
            {
                this.owner.AfterChildrenGroupBy(node, ctx);
            }
            
            protected override void EnterNode(SqlGroupBy node, TContext ctx)
            {
                this.owner.EnterNodeGroupBy(node, ctx);
            }
            
            protected override void ExitNode(SqlGroupBy node, TContext ctx)
            {
                this.owner.ExitNodeGroupBy(node, ctx);
            }
        }

        /// <summary>
        /// Calls only the GroupByWithStrategy methods, never the GroupBy ones. Logic meant for both
        /// grouping forms has to be placed in both sets of provider methods.
        /// </summary>
        private class GroupByWithStrategyDelegate : AstDelegate<SqlGroupByWithStrategy, TContext>
        {
            /// <summary>
            /// Owner reference; like the other delegates, it keeps no copy of per-node data.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public GroupByWithStrategyDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwarded separately from VisitGroupBy, so a change to plain GROUP BY handling does
            /// not reach this node type.
            /// </summary>
            protected override void Visit(SqlGroupByWithStrategy node, TContext ctx)
            {
                this.owner.VisitGroupByWithStrategy(node, ctx);
            }

            protected override void BeforeChildren(SqlGroupByWithStrategy node, TContext ctx)
            {
                this.owner.BeforeChildrenGroupByWithStrategy(node, ctx);
            }
            
            protected override void AfterChildren(SqlGroupByWithStrategy node, TContext ctx)
            {
                this.owner.AfterChildrenGroupByWithStrategy(node, ctx);
            }
            
            protected override void EnterNode(SqlGroupByWithStrategy node, TContext ctx)
            {
                this.owner.EnterNodeGroupByWithStrategy(node, ctx);
            }
            
            protected override void ExitNode(SqlGroupByWithStrategy node, TContext ctx)
            {
                this.owner.ExitNodeGroupByWithStrategy(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SqlHavingClause nodes. It relays all five hooks to the HavingClause methods
        /// of the provider.
        /// </summary>
        private class HavingClauseDelegate : AstDelegate<SqlHavingClause, TContext>
        {
            /// <summary>
            /// Fixed provider reference; readonly, so it cannot be swapped during a traversal.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public HavingClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Any evaluation or rewriting of the having condition belongs in VisitHavingClause;
            /// this override only forwards.
            /// </summary>
            protected override void Visit(SqlHavingClause node, TContext ctx)
            {
                this.owner.VisitHavingClause(node, ctx);
            }

            protected override void BeforeChildren(SqlHavingClause node, TContext ctx)
            {
                this.owner.BeforeChildrenHavingClause(node, ctx);
            }
            
            protected override void AfterChildren(SqlHavingClause node, TContext ctx)
            {
                this.owner.AfterChildrenHavingClause(node, ctx);
            }
            
            protected override void EnterNode(SqlHavingClause node, TContext ctx)
            {
                this.owner.EnterNodeHavingClause(node, ctx);
            }
            
            protected override void ExitNode(SqlHavingClause node, TContext ctx)
            {
                this.owner.ExitNodeHavingClause(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for SqlHostParameterName nodes. Node and ctx pass through unchanged, so
        /// the provider receives exactly what the traversal supplied.
        /// </summary>
        private class HostParameterNameDelegate : AstDelegate<SqlHostParameterName, TContext>
        {
            /// <summary>
            /// The provider that receives this delegate's callbacks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public HostParameterNameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit goes to VisitHostParameterName; the parameter name carried by the node is not
            /// read here.
            /// </summary>
            protected override void Visit(SqlHostParameterName node, TContext ctx)
            {
                this.owner.VisitHostParameterName(node, ctx);
            }

            protected override void BeforeChildren(SqlHostParameterName node, TContext ctx)
            {
                this.owner.BeforeChildrenHostParameterName(node, ctx);
            }

            protected override void AfterChildren(SqlHostParameterName node, TContext ctx)
            {
                this.owner.AfterChildrenHostParameterName(node, ctx);
            }

            protected override void EnterNode(SqlHostParameterName node, TContext ctx)
            {
                this.owner.EnterNodeHostParameterName(node, ctx);
            }

            protected override void ExitNode(SqlHostParameterName node, TContext ctx)
            {
                this.owner.ExitNodeHostParameterName(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SqlIdentifierPeriodAsterisk nodes to the IdentifierPeriodAsterisk
        /// methods of the provider.
        /// </summary>
        private class IdentifierPeriodAsteriskDelegate : AstDelegate<SqlIdentifierPeriodAsterisk, TContext>
        {
            /// <summary>
            /// Assigned in the constructor, and that is the only place it is set.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public IdentifierPeriodAsteriskDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Handling of the qualified asterisk lives wholly in VisitIdentifierPeriodAsterisk and
            /// its companion hook methods.
            /// </summary>
            protected override void Visit(SqlIdentifierPeriodAsterisk node, TContext ctx)
            {
                this.owner.VisitIdentifierPeriodAsterisk(node, ctx);
            }

            protected override void BeforeChildren(SqlIdentifierPeriodAsterisk node, TContext ctx)
            {
                this.owner.BeforeChildrenIdentifierPeriodAsterisk(node, ctx);
            }
            
            protected override void AfterChildren(SqlIdentifierPeriodAsterisk node, TContext ctx)
            {
                this.owner.AfterChildrenIdentifierPeriodAsterisk(node, ctx);
            }
            
            protected override void EnterNode(SqlIdentifierPeriodAsterisk node, TContext ctx)
            {
                this.owner.EnterNodeIdentifierPeriodAsterisk(node, ctx);
            }
            
            protected override void ExitNode(SqlIdentifierPeriodAsterisk node, TContext ctx)
            {
                this.owner.ExitNodeIdentifierPeriodAsterisk(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SqlIdentityColumnRestartOption nodes, following the same owner-and-request
        /// construction as every delegate here.
        /// </summary>
        private class IdentityColumnRestartOptionDelegate : AstDelegate<SqlIdentityColumnRestartOption, TContext>
        {
            /// <summary>
            /// Readonly owner reference used by each hook.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public IdentityColumnRestartOptionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node is forwarded typed, so the provider method can use its members directly.
            /// </summary>
            protected override void Visit(SqlIdentityColumnRestartOption node, TContext ctx)
            {
                this.owner.VisitIdentityColumnRestartOption(node, ctx);
            }

            protected override void BeforeChildren(SqlIdentityColumnRestartOption node, TContext ctx)
            {
                this.owner.BeforeChildrenIdentityColumnRestartOption(node, ctx);
            }
            
            protected override void AfterChildren(SqlIdentityColumnRestartOption node, TContext ctx)
            {
                this.owner.AfterChildrenIdentityColumnRestartOption(node, ctx);
            }
            
            protected override void EnterNode(SqlIdentityColumnRestartOption node, TContext ctx)
            {
                this.owner.EnterNodeIdentityColumnRestartOption(node, ctx);
            }
            
            protected override void ExitNode(SqlIdentityColumnRestartOption node, TContext ctx)
            {
                this.owner.ExitNodeIdentityColumnRestartOption(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for SqlIfNotExists nodes. The delegate holds no flag or state of its own,
        /// so whatever the node implies is acted on only in the provider.
        /// </summary>
        private class IfNotExistsDelegate : AstDelegate<SqlIfNotExists, TContext>
        {
            /// <summary>
            /// Provider reference fixed for the delegate's lifetime.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public IfNotExistsDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// A single call to VisitIfNotExists with the unchanged node and ctx.
            /// </summary>
            protected override void Visit(SqlIfNotExists node, TContext ctx)
            {
                this.owner.VisitIfNotExists(node, ctx);
            }

            protected override void BeforeChildren(SqlIfNotExists node, TContext ctx)
            {
                this.owner.BeforeChildrenIfNotExists(node, ctx);
            }
            
            protected override void AfterChildren(SqlIfNotExists node, TContext ctx)
            {
                this.owner.AfterChildrenIfNotExists(node, ctx);
            }
            
            protected override void EnterNode(SqlIfNotExists node, TContext ctx)
            {
                this.owner.EnterNodeIfNotExists(node, ctx);
            }
            
            protected override void ExitNode(SqlIfNotExists node, TContext ctx)
            {
                this.owner.ExitNodeIfNotExists(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SqlImplicitlyTypedValueSpecification nodes. Any type inference or
        /// checking for them happens in the provider methods, not here.
        /// </summary>
        private class ImplicitlyTypedValueSpecificationDelegate : AstDelegate<SqlImplicitlyTypedValueSpecification, TContext>
        {
            /// <summary>
            /// Owner captured at construction; no other field is declared.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public ImplicitlyTypedValueSpecificationDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit passes the node on as is, so the provider sees the same instance the traversal
            /// holds.
            /// </summary>
            protected override void Visit(SqlImplicitlyTypedValueSpecification node, TContext ctx)
            {
                this.owner.VisitImplicitlyTypedValueSpecification(node, ctx);
            }

            protected override void BeforeChildren(SqlImplicitlyTypedValueSpecification node, TContext ctx)
            {
                this.owner.BeforeChildrenImplicitlyTypedValueSpecification(node, ctx);
            }
            
            protected override void AfterChildren(SqlImplicitlyTypedValueSpecification node, TContext ctx)
            {
                this.owner.AfterChildrenImplicitlyTypedValueSpecification(node, ctx);
            }
            
            protected override void EnterNode(SqlImplicitlyTypedValueSpecification node, TContext ctx)
            {
                this.owner.EnterNodeImplicitlyTypedValueSpecification(node, ctx);
            }
            
            protected override void ExitNode(SqlImplicitlyTypedValueSpecification node, TContext ctx)
            {
                this.owner.ExitNodeImplicitlyTypedValueSpecification(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SqlIncludeExcludeNulls nodes that relays each hook to the matching
        /// IncludeExcludeNulls method.
        /// </summary>
        private class IncludeExcludeNullsDelegate : AstDelegate<SqlIncludeExcludeNulls, TContext>
        {
            /// <summary>
            /// Set once and never reassigned, so every hook reaches the same provider.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public IncludeExcludeNullsDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Which of the two null-handling choices the node carries is read by
            /// VisitIncludeExcludeNulls, not by this forwarding call.
            /// </summary>
            protected override void Visit(SqlIncludeExcludeNulls node, TContext ctx)
            {
                this.owner.VisitIncludeExcludeNulls(node, ctx);
            }

            protected override void BeforeChildren(SqlIncludeExcludeNulls node, TContext ctx)
            {
                this.owner.BeforeChildrenIncludeExcludeNulls(node, ctx);
            }
            
            protected override void AfterChildren(SqlIncludeExcludeNulls node, TContext ctx)
            {
                this.owner.AfterChildrenIncludeExcludeNulls(node, ctx);
            }
            
            protected override void EnterNode(SqlIncludeExcludeNulls node, TContext ctx)
            {
                this.owner.EnterNodeIncludeExcludeNulls(node, ctx);
            }
            
            protected override void ExitNode(SqlIncludeExcludeNulls node, TContext ctx)
            {
                this.owner.ExitNodeIncludeExcludeNulls(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for SqlIntervalFractionalPrecision nodes. It is separate from
        /// IntervalQualifierDelegate, so precision and qualifier nodes reach different provider
        /// methods.
        /// </summary>
        private class IntervalFractionalPrecisionDelegate : AstDelegate<SqlIntervalFractionalPrecision, TContext>
        {
            /// <summary>
            /// The provider whose IntervalFractionalPrecision methods receive the callbacks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public IntervalFractionalPrecisionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Any reading or range checking of the precision value is done by the provider method,
            /// not here.
            /// </summary>
            protected override void Visit(SqlIntervalFractionalPrecision node, TContext ctx)
            {
                this.owner.VisitIntervalFractionalPrecision(node, ctx);
            }

            protected override void BeforeChildren(SqlIntervalFractionalPrecision node, TContext ctx)
            {
                this.owner.BeforeChildrenIntervalFractionalPrecision(node, ctx);
            }
            
            protected override void AfterChildren(SqlIntervalFractionalPrecision node, TContext ctx)
            {
                this.owner.AfterChildrenIntervalFractionalPrecision(node, ctx);
            }
            
            protected override void EnterNode(SqlIntervalFractionalPrecision node, TContext ctx)
            {
                this.owner.EnterNodeIntervalFractionalPrecision(node, ctx);
            }
            
            protected override void ExitNode(SqlIntervalFractionalPrecision node, TContext ctx)
            {
                this.owner.ExitNodeIntervalFractionalPrecision(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SqlIntervalQualifier nodes to the IntervalQualifier methods of the
        /// provider.
        /// </summary>
        private class IntervalQualifierDelegate : AstDelegate<SqlIntervalQualifier, TContext>
        {
            /// <summary>
            /// Readonly owner link, set by the constructor below.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public IntervalQualifierDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards the typed qualifier node with the ctx it was given.
            /// </summary>
            protected override void Visit(SqlIntervalQualifier node, TContext ctx)
            {
                this.owner.VisitIntervalQualifier(node, ctx);
            }

            protected override void BeforeChildren(SqlIntervalQualifier node, TContext ctx)
            {
                this.owner.BeforeChildrenIntervalQualifier(node, ctx);
            }
            
            protected override void AfterChildren(SqlIntervalQualifier node, TContext ctx)
            {
                this.owner.AfterChildrenIntervalQualifier(node, ctx);
            }
            
            protected override void EnterNode(SqlIntervalQualifier node, TContext ctx)
            {
                this.owner.EnterNodeIntervalQualifier(node, ctx);
            }
            
            protected override void ExitNode(SqlIntervalQualifier node, TContext ctx)
            {
                this.owner.ExitNodeIntervalQualifier(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SqlInto nodes. Like the others, it adds no behaviour, so changes to INTO
        /// handling are made in the provider's Into methods.
        /// </summary>
        private class IntoDelegate : AstDelegate<SqlInto, TContext>
        {
            /// <summary>
            /// The one field of this delegate; it is never reassigned.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public IntoDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// VisitInto receives the node and ctx unchanged.
            /// </summary>
            protected override void Visit(SqlInto node, TContext ctx)
            {
                this.owner.VisitInto(node, ctx);
            }

            protected override void BeforeChildren(SqlInto node, TContext ctx)
            {
                this.owner.BeforeChildrenInto(node, ctx);
            }
            
            protected override void AfterChildren(SqlInto node, TContext ctx)
            {
                this.owner.AfterChildrenInto(node, ctx);
            }
            
            protected override void EnterNode(SqlInto node, TContext ctx)
            {
                this.owner.EnterNodeInto(node, ctx);
            }
            
            protected override void ExitNode(SqlInto node, TContext ctx)
            {
                this.owner.ExitNodeInto(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for SqlInValueList nodes. The list's items are not walked here;
        /// descending into them is up to AstDelegate and the visitor.
        /// </summary>
        private class InValueListDelegate : AstDelegate<SqlInValueList, TContext>
        {
            /// <summary>
            /// Provider reference used by all five hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public InValueListDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit is relayed once per invocation, with no check on how many values the list
            /// holds.
            /// </summary>
            protected override void Visit(SqlInValueList node, TContext ctx)
            {
                this.owner.VisitInValueList(node, ctx);
            }

            protected override void BeforeChildren(SqlInValueList node, TContext ctx)
            {
                this.owner.BeforeChildrenInValueList(node, ctx);
            }
            
            protected override void AfterChildren(SqlInValueList node, TContext ctx)
            {
                this.owner.AfterChildrenInValueList(node, ctx);
            }
            
            protected override void EnterNode(SqlInValueList node, TContext ctx)
            {
                this.owner.EnterNodeInValueList(node, ctx);
            }
            
            protected override void ExitNode(SqlInValueList node, TContext ctx)
            {
                this.owner.ExitNodeInValueList(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SqlLanguageClause nodes. SqlSpecificLanguage nodes go through their own
        /// delegate and reach different provider methods.
        /// </summary>
        private class LanguageClauseDelegate : AstDelegate<SqlLanguageClause, TContext>
        {
            /// <summary>
            /// Set once at construction and read by each hook.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public LanguageClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// VisitLanguageClause alone decides what this clause does in a traversal.
            /// </summary>
            protected override void Visit(SqlLanguageClause node, TContext ctx)
            {
                this.owner.VisitLanguageClause(node, ctx);
            }

            protected override void BeforeChildren(SqlLanguageClause node, TContext ctx)
            {
                this.owner.BeforeChildrenLanguageClause(node, ctx);
            }
            
            protected override void AfterChildren(SqlLanguageClause node, TContext ctx)
            {
                this.owner.AfterChildrenLanguageClause(node, ctx);
            }
            
            protected override void EnterNode(SqlLanguageClause node, TContext ctx)
            {
                this.owner.EnterNodeLanguageClause(node, ctx);
            }
            
            protected override void ExitNode(SqlLanguageClause node, TContext ctx)
            {
                this.owner.ExitNodeLanguageClause(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SqlSpecificLanguage nodes that calls only the SpecificLanguage methods.
        /// Logic shared with language clauses must be placed in both sets.
        /// </summary>
        private class SpecificLanguageDelegate : AstDelegate<SqlSpecificLanguage, TContext>
        {
            /// <summary>
            /// Readonly owner, so the delegate cannot be re-pointed to another provider.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public SpecificLanguageDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node is forwarded without inspection or conversion.
            /// </summary>
            protected override void Visit(SqlSpecificLanguage node, TContext ctx)
            {
                this.owner.VisitSpecificLanguage(node, ctx);
            }

            protected override void BeforeChildren(SqlSpecificLanguage node, TContext ctx)
            {
                this.owner.BeforeChildrenSpecificLanguage(node, ctx);
            }
            
            protected override void AfterChildren(SqlSpecificLanguage node, TContext ctx)
            {
                this.owner.AfterChildrenSpecificLanguage(node, ctx);
            }
            
            protected override void EnterNode(SqlSpecificLanguage node, TContext ctx)
            {
                this.owner.EnterNodeSpecificLanguage(node, ctx);
            }
            
            protected override void ExitNode(SqlSpecificLanguage node, TContext ctx)
            {
                this.owner.ExitNodeSpecificLanguage(node, ctx);
            }
        }

        /// <summary>
        /// Relays hooks for SqlLb nodes to the Lb methods of the provider. LbTDelegate is a
        /// separate class and calls only the LbT methods.
        /// </summary>
        private class LbDelegate : AstDelegate<SqlLb, TContext>
        {
            /// <summary>
            /// Provider reference fixed at construction.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public LbDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// VisitLb gets the typed node and ctx unchanged.
            /// </summary>
            protected override void Visit(SqlLb node, TContext ctx)
            {
                this.owner.VisitLb(node, ctx);
            }

            protected override void BeforeChildren(SqlLb node, TContext ctx)
            {
                this.owner.BeforeChildrenLb(node, ctx);
            }
            
            protected override void AfterChildren(SqlLb node, TContext ctx)
            {
                this.owner.AfterChildrenLb(node, ctx);
            }
            
            protected override void EnterNode(SqlLb node, TContext ctx)
            {
                this.owner.EnterNodeLb(node, ctx);
            }
            
            protected override void ExitNode(SqlLb node, TContext ctx)
            {
                this.owner.ExitNodeLb(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SqlLbT nodes, kept distinct from LbDelegate so the two node types reach
        /// separate provider methods.
        /// </summary>
        private class LbTDelegate : AstDelegate<SqlLbT, TContext>
        {
            /// <summary>
            /// Owner captured once; no other field is declared.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public LbTDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards to VisitLbT only; VisitLb is not called for this node type.
            /// </summary>
            protected override void Visit(SqlLbT node, TContext ctx)
            {
                this.owner.VisitLbT(node, ctx);
            }

            protected override void BeforeChildren(SqlLbT node, TContext ctx)
            {
                this.owner.BeforeChildrenLbT(node, ctx);
            }
            
            protected override void AfterChildren(SqlLbT node, TContext ctx)
            {
                this.owner.AfterChildrenLbT(node, ctx);
            }
            
            protected override void EnterNode(SqlLbT node, TContext ctx)
            {
                this.owner.EnterNodeLbT(node, ctx);
            }
            
            protected override void ExitNode(SqlLbT node, TContext ctx)
            {
                this.owner.ExitNodeLbT(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for SqlLengthUnit nodes, the last delegate here, with the same
        /// one-call-per-hook shape as all the others.
        /// </summary>
        private class LengthUnitDelegate : AstDelegate<SqlLengthUnit, TContext>
        {
            /// <summary>
            /// Readonly provider link used by every override below.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes to AstDelegate before the owner is stored, and the owner is not
            /// checked.
            /// </summary>
            public LengthUnitDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node's unit is not read here; VisitLengthUnit is where it is handled.
            /// </summary>
            protected override void Visit(SqlLengthUnit node, TContext ctx)
            {
                this.owner.VisitLengthUnit(node, ctx);
            }

            protected override void BeforeChildren(SqlLengthUnit node, TContext ctx)
            {
                this.owner.BeforeChildrenLengthUnit(node, ctx);
            }
            
            protected override void AfterChildren(SqlLengthUnit node, TContext ctx)
            {
                this.owner.AfterChildrenLengthUnit(node, ctx);
            }
            
            protected override void EnterNode(SqlLengthUnit node, TContext ctx)
            {
                this.owner.EnterNodeLengthUnit(node, ctx);
            }
            
            /// <summary>
            /// Exit is forwarded like the other hooks, so this delegate does no cleanup of its own
            /// when a length-unit node is left.
            /// </summary>
            protected override void ExitNode(SqlLengthUnit node, TContext ctx)
            {
                this.owner.ExitNodeLengthUnit(node, ctx);
            }
        }

    }

}
