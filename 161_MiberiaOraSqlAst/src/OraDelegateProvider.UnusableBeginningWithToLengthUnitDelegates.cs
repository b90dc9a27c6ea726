/*
 * Connects a series of Ora-prefixed syntax node types to the generic AstDelegate<TNode, TContext>
 * base, with one nested delegate class per node type inside the abstract provider. Each delegate
 * keeps the provider that created it and passes its VisitorRequest to the base constructor.
 * Twenty-five of them override the same five hooks: Visit, BeforeChildren, AfterChildren,
 * EnterNode and ExitNode. Each hook passes its node and context to the provider method whose name
 * is the hook name followed by the node name. The delegates declare no field other than the owner
 * reference and contain no logic of their own. All behaviour and shared state therefore live in
 * the provider's methods and in the TContext value passed through them, and the base class decides
 * when each hook runs. LengthUnitDelegate, at the end, stores its owner the same way but overrides
 * none of the hooks in this declaration.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Zenletia.Common;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Routes callbacks for OraUnusableBeginningWith nodes. The class is private and nested, so
        /// only code inside OraDelegateProvider can create it. Its TContext is the enclosing
        /// provider's type parameter, so every hook receives a context of exactly the type the
        /// provider was built for.
        /// </summary>
        private class UnusableBeginningWithDelegate : AstDelegate<OraUnusableBeginningWith, TContext>
        {
            /// <summary>
            /// Assigned once in the constructor and read by every hook. Because it is readonly, a
            /// delegate instance stays tied to the provider that created it for its whole lifetime.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to the base constructor untouched; this class neither inspects it
            /// nor keeps its own copy. There is no null check on owner, so a null owner only shows
            /// up later, as a NullReferenceException on the first hook call.
            /// </summary>
            public UnusableBeginningWithDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                // This runs only after base(request) has finished, so owner is still null for the
                // whole time the base constructor is executing.
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitUnusableBeginningWith with the node already typed as
            /// OraUnusableBeginningWith, so the provider method needs no cast. The hook returns
            /// void, so any result must be kept in ctx or in the provider's own state.
            /// </summary>
            protected override void Visit(OraUnusableBeginningWith node, TContext ctx)
            {
                owner.VisitUnusableBeginningWith(node, ctx);
            }
            /// <summary>
            /// Each of the five overrides calls exactly one provider method and nothing else. The
            /// provider's methods therefore run in exactly the order in which the base class
            /// invokes these hooks.
            /// </summary>
            protected override void BeforeChildren(OraUnusableBeginningWith node, TContext ctx)
            {
                owner.BeforeChildrenUnusableBeginningWith(node, ctx);
            }

            /// <summary>
            /// Paired by name with BeforeChildren. The delegate keeps nothing between the two
            /// calls, so anything needed after the children are processed must be carried in ctx or
            /// in provider fields.
            /// </summary>
            protected override void AfterChildren(OraUnusableBeginningWith node, TContext ctx)
            {
                owner.AfterChildrenUnusableBeginningWith(node, ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode also forward one to one. The delegate keeps no depth counter
            /// or stack, so nested nodes of this type are tracked only if the provider does it.
            /// </summary>
            protected override void EnterNode(OraUnusableBeginningWith node, TContext ctx)
            {
                owner.EnterNodeUnusableBeginningWith(node, ctx);
            }

            /// <summary>
            /// Nothing here catches exceptions, so anything thrown by ExitNodeUnusableBeginningWith
            /// propagates to whatever invoked the hook.
            /// </summary>
            protected override void ExitNode(OraUnusableBeginningWith node, TContext ctx)
            {
                owner.ExitNodeUnusableBeginningWith(node, ctx);
            }
        }
        /// <summary>
        /// Same forwarding shape for OraUnusableEditionsClause nodes. Each hook passes its node and
        /// ctx, unchanged, to the provider method with the matching name suffix.
        /// </summary>
        private class UnusableEditionsClauseDelegate : AstDelegate<OraUnusableEditionsClause, TContext>
        {
            /// <summary>
            /// Typed as the enclosing generic provider. As a nested class, the delegate can call
            /// the provider's members whatever their access level.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// Does nothing beyond storing owner and passing request on, so creating the delegate
            /// causes no call into the provider from this code.
            /// </summary>
            public UnusableEditionsClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit is overridden alongside EnterNode and ExitNode. Which of these the base runs
            /// for a given node is decided by AstDelegate, not by this class.
            /// </summary>
            protected override void Visit(OraUnusableEditionsClause node, TContext ctx)
            {
                owner.VisitUnusableEditionsClause(node, ctx);
            }
            protected override void BeforeChildren(OraUnusableEditionsClause node, TContext ctx)
            {
                owner.BeforeChildrenUnusableEditionsClause(node, ctx);
            }

            protected override void AfterChildren(OraUnusableEditionsClause node, TContext ctx)
            {
                owner.AfterChildrenUnusableEditionsClause(node, ctx);
            }

            protected override void EnterNode(OraUnusableEditionsClause node, TContext ctx)
            {
                owner.EnterNodeUnusableEditionsClause(node, ctx);
            }

            protected override void ExitNode(OraUnusableEditionsClause node, TContext ctx)
            {
                owner.ExitNodeUnusableEditionsClause(node, ctx);
            }
        }
        /// <summary>
        /// Handles OraUpdateStatement nodes. All the provider methods it calls end in
        /// UpdateStatement, so renaming one of them breaks only the single line that forwards to
        /// it.
        /// </summary>
        private class UpdateStatementDelegate : AstDelegate<OraUpdateStatement, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The constructor keeps no copy of request; any later use of it goes through the base
            /// class.
            /// </summary>
            public UpdateStatementDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// ctx is passed by value, not by ref. If TContext is a value type, changes the
            /// provider makes to its parameter are not visible to the code that called this hook.
            /// </summary>
            protected override void Visit(OraUpdateStatement node, TContext ctx)
            {
                owner.VisitUpdateStatement(node, ctx);
            }
            protected override void BeforeChildren(OraUpdateStatement node, TContext ctx)
            {
                owner.BeforeChildrenUpdateStatement(node, ctx);
            }

            protected override void AfterChildren(OraUpdateStatement node, TContext ctx)
            {
                owner.AfterChildrenUpdateStatement(node, ctx);
            }

            protected override void EnterNode(OraUpdateStatement node, TContext ctx)
            {
                owner.EnterNodeUpdateStatement(node, ctx);
            }

            protected override void ExitNode(OraUpdateStatement node, TContext ctx)
            {
                owner.ExitNodeUpdateStatement(node, ctx);
            }
        }
        /// <summary>
        /// Binds OraUpdateTargetName to its five provider methods. The base type is closed over
        /// OraUpdateTargetName, so the overrides' signatures accept no other node type.
        /// </summary>
        private class UpdateTargetNameDelegate : AstDelegate<OraUpdateTargetName, TContext>
        {
            /// <summary>
            /// Never reassigned, so every call this delegate makes goes to the same provider
            /// instance, even if the provider's own state changes between calls.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
            public UpdateTargetNameDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// One forwarding statement and no guard, so a null node is passed on as it is and any
            /// check belongs in VisitUpdateTargetName.
            /// </summary>
            protected override void Visit(OraUpdateTargetName node, TContext ctx)
            {
                owner.VisitUpdateTargetName(node, ctx);
            }
            protected override void BeforeChildren(OraUpdateTargetName node, TContext ctx)
            {
                owner.BeforeChildrenUpdateTargetName(node, ctx);
            }

            protected override void AfterChildren(OraUpdateTargetName node, TContext ctx)
            {
                owner.AfterChildrenUpdateTargetName(node, ctx);
            }

            protected override void EnterNode(OraUpdateTargetName node, TContext ctx)
            {
                owner.EnterNodeUpdateTargetName(node, ctx);
            }

            protected override void ExitNode(OraUpdateTargetName node, TContext ctx)
            {
                owner.ExitNodeUpdateTargetName(node, ctx);
            }
        }
        /// <summary>
        /// Forwarding delegate for OraUsageQueue nodes, with the same five-hook shape as the
        /// classes above.
        /// </summary>
        private class UsageQueueDelegate : AstDelegate<OraUsageQueue, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// Both arguments are required. request has no default value and is always handed to
            /// AstDelegate before owner is stored.
            /// </summary>
            public UsageQueueDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraUsageQueue node, TContext ctx)
            {
                owner.VisitUsageQueue(node, ctx);
            }
            protected override void BeforeChildren(OraUsageQueue node, TContext ctx)
            {
                owner.BeforeChildrenUsageQueue(node, ctx);
            }

            /// <summary>
            /// The delegate adds nothing of its own here, so changes to what happens after an
            /// OraUsageQueue node's children belong in AfterChildrenUsageQueue, not in this class.
            /// </summary>
            protected override void AfterChildren(OraUsageQueue node, TContext ctx)
            {
                owner.AfterChildrenUsageQueue(node, ctx);
            }

            protected override void EnterNode(OraUsageQueue node, TContext ctx)
            {
                owner.EnterNodeUsageQueue(node, ctx);
            }

            protected override void ExitNode(OraUsageQueue node, TContext ctx)
            {
                owner.ExitNodeUsageQueue(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraValuesPassword nodes. The delegate reads no property of the node and passes it
        /// on whole, so whatever the node holds is dealt with in the provider methods, not here.
        /// </summary>
        private class ValuesPasswordDelegate : AstDelegate<OraValuesPassword, TContext>
        {
            /// <summary>
            /// Holds only the provider reference and nothing about any node, so one instance can
            /// serve any number of OraValuesPassword nodes in turn.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
            public ValuesPasswordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Passes the node on without logging or transforming it, so its contents reach only
            /// wherever VisitValuesPassword sends them.
            /// </summary>
            protected override void Visit(OraValuesPassword node, TContext ctx)
            {
                owner.VisitValuesPassword(node, ctx);
            }
            protected override void BeforeChildren(OraValuesPassword node, TContext ctx)
            {
                owner.BeforeChildrenValuesPassword(node, ctx);
            }

            protected override void AfterChildren(OraValuesPassword node, TContext ctx)
            {
                owner.AfterChildrenValuesPassword(node, ctx);
            }

            protected override void EnterNode(OraValuesPassword node, TContext ctx)
            {
                owner.EnterNodeValuesPassword(node, ctx);
            }

            protected override void ExitNode(OraValuesPassword node, TContext ctx)
            {
                owner.ExitNodeValuesPassword(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraVersionsClause nodes to the provider methods whose names end in
        /// VersionsClause.
        /// </summary>
        private class VersionsClauseDelegate : AstDelegate<OraVersionsClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public VersionsClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// All five overrides return void and pass no result back. A provider method that needs
            /// to report something must write it into ctx or into its own fields.
            /// </summary>
            protected override void Visit(OraVersionsClause node, TContext ctx)
            {
                owner.VisitVersionsClause(node, ctx);
            }
            protected override void BeforeChildren(OraVersionsClause node, TContext ctx)
            {
                owner.BeforeChildrenVersionsClause(node, ctx);
            }

            protected override void AfterChildren(OraVersionsClause node, TContext ctx)
            {
                owner.AfterChildrenVersionsClause(node, ctx);
            }

            /// <summary>
            /// The enter and exit forwards share no local state in this class, so matching an
            /// EnterNodeVersionsClause call with its ExitNodeVersionsClause call is left to the
            /// provider.
            /// </summary>
            protected override void EnterNode(OraVersionsClause node, TContext ctx)
            {
                owner.EnterNodeVersionsClause(node, ctx);
            }

            protected override void ExitNode(OraVersionsClause node, TContext ctx)
            {
                owner.ExitNodeVersionsClause(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraWait nodes. Like the other classes here it overrides all five hooks, not just
        /// some, so each matching provider method for OraWait is called whenever the base invokes
        /// that hook.
        /// </summary>
        private class WaitDelegate : AstDelegate<OraWait, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public WaitDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The node's static type here is OraWait, so overload resolution selects VisitWait at
            /// compile time, and no runtime type test is needed.
            /// </summary>
            protected override void Visit(OraWait node, TContext ctx)
            {
                owner.VisitWait(node, ctx);
            }
            protected override void BeforeChildren(OraWait node, TContext ctx)
            {
                owner.BeforeChildrenWait(node, ctx);
            }

            protected override void AfterChildren(OraWait node, TContext ctx)
            {
                owner.AfterChildrenWait(node, ctx);
            }

            protected override void EnterNode(OraWait node, TContext ctx)
            {
                owner.EnterNodeWait(node, ctx);
            }

            protected override void ExitNode(OraWait node, TContext ctx)
            {
                owner.ExitNodeWait(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraAddCalcsClause nodes. Adding a new node kind in this style takes one nested
        /// class of this shape plus the five provider methods whose names it calls.
        /// </summary>
        private class AddCalcsClauseDelegate : AstDelegate<OraAddCalcsClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// Same constructor contract as the other delegates: request goes to the base and the
            /// provider reference is kept for the hooks.
            /// </summary>
            public AddCalcsClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraAddCalcsClause node, TContext ctx)
            {
                owner.VisitAddCalcsClause(node, ctx);
            }
            protected override void BeforeChildren(OraAddCalcsClause node, TContext ctx)
            {
                owner.BeforeChildrenAddCalcsClause(node, ctx);
            }

            protected override void AfterChildren(OraAddCalcsClause node, TContext ctx)
            {
                owner.AfterChildrenAddCalcsClause(node, ctx);
            }

            /// <summary>
            /// EnterNodeAddCalcsClause receives exactly the arguments this hook got, in the same
            /// order: node first, then ctx.
            /// </summary>
            protected override void EnterNode(OraAddCalcsClause node, TContext ctx)
            {
                owner.EnterNodeAddCalcsClause(node, ctx);
            }

            protected override void ExitNode(OraAddCalcsClause node, TContext ctx)
            {
                owner.ExitNodeAddCalcsClause(node, ctx);
            }
        }
        /// <summary>
        /// The OraCalcMeasClause delegate; its hook names and the provider method names match by
        /// the CalcMeasClause suffix.
        /// </summary>
        private class CalcMeasClauseDelegate : AstDelegate<OraCalcMeasClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public CalcMeasClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Adds no pre- or post-processing around VisitCalcMeasClause, so the visit result
            /// depends only on the provider method and ctx.
            /// </summary>
            protected override void Visit(OraCalcMeasClause node, TContext ctx)
            {
                owner.VisitCalcMeasClause(node, ctx);
            }
            protected override void BeforeChildren(OraCalcMeasClause node, TContext ctx)
            {
                owner.BeforeChildrenCalcMeasClause(node, ctx);
            }

            protected override void AfterChildren(OraCalcMeasClause node, TContext ctx)
            {
                owner.AfterChildrenCalcMeasClause(node, ctx);
            }

            protected override void EnterNode(OraCalcMeasClause node, TContext ctx)
            {
                owner.EnterNodeCalcMeasClause(node, ctx);
            }

            protected override void ExitNode(OraCalcMeasClause node, TContext ctx)
            {
                owner.ExitNodeCalcMeasClause(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraFilterClauseHierAlias nodes. The node type and the provider method names share
        /// the FilterClauseHierAlias suffix used in every forwarding call below.
        /// </summary>
        private class FilterClauseHierAliasDelegate : AstDelegate<OraFilterClauseHierAlias, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public FilterClauseHierAliasDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The call binds to VisitFilterClauseHierAlias at compile time, so a missing or
            /// renamed provider method fails the build rather than the traversal.
            /// </summary>
            protected override void Visit(OraFilterClauseHierAlias node, TContext ctx)
            {
                owner.VisitFilterClauseHierAlias(node, ctx);
            }
            protected override void BeforeChildren(OraFilterClauseHierAlias node, TContext ctx)
            {
                owner.BeforeChildrenFilterClauseHierAlias(node, ctx);
            }

            protected override void AfterChildren(OraFilterClauseHierAlias node, TContext ctx)
            {
                owner.AfterChildrenFilterClauseHierAlias(node, ctx);
            }

            protected override void EnterNode(OraFilterClauseHierAlias node, TContext ctx)
            {
                owner.EnterNodeFilterClauseHierAlias(node, ctx);
            }

            protected override void ExitNode(OraFilterClauseHierAlias node, TContext ctx)
            {
                owner.ExitNodeFilterClauseHierAlias(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraFilterClauseMeasures nodes. It is separate from the OraFilterClauseHierAlias
        /// delegate, so the two node kinds never share provider methods through this code.
        /// </summary>
        private class FilterClauseMeasuresDelegate : AstDelegate<OraFilterClauseMeasures, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public FilterClauseMeasuresDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraFilterClauseMeasures node, TContext ctx)
            {
                owner.VisitFilterClauseMeasures(node, ctx);
            }
            /// <summary>
            /// The call happens on the same thread and in the same call as the hook, so by the time
            /// this override returns, BeforeChildrenFilterClauseMeasures has finished.
            /// </summary>
            protected override void BeforeChildren(OraFilterClauseMeasures node, TContext ctx)
            {
                owner.BeforeChildrenFilterClauseMeasures(node, ctx);
            }

            protected override void AfterChildren(OraFilterClauseMeasures node, TContext ctx)
            {
                owner.AfterChildrenFilterClauseMeasures(node, ctx);
            }

            protected override void EnterNode(OraFilterClauseMeasures node, TContext ctx)
            {
                owner.EnterNodeFilterClauseMeasures(node, ctx);
            }

            protected override void ExitNode(OraFilterClauseMeasures node, TContext ctx)
            {
                owner.ExitNodeFilterClauseMeasures(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraFilterClauses nodes. This is a node type of its own, distinct from the two
        /// filter-clause kinds above, with its own delegate and its own five provider methods.
        /// </summary>
        private class FilterClausesDelegate : AstDelegate<OraFilterClauses, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public FilterClausesDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Each hook on this delegate calls exactly one provider method, so a single
            /// OraFilterClauses node never causes a call to the provider methods for the other
            /// filter-clause types from here.
            /// </summary>
            protected override void Visit(OraFilterClauses node, TContext ctx)
            {
                owner.VisitFilterClauses(node, ctx);
            }
            protected override void BeforeChildren(OraFilterClauses node, TContext ctx)
            {
                owner.BeforeChildrenFilterClauses(node, ctx);
            }

            protected override void AfterChildren(OraFilterClauses node, TContext ctx)
            {
                owner.AfterChildrenFilterClauses(node, ctx);
            }

            protected override void EnterNode(OraFilterClauses node, TContext ctx)
            {
                owner.EnterNodeFilterClauses(node, ctx);
            }

            protected override void ExitNode(OraFilterClauses node, TContext ctx)
            {
                owner.ExitNodeFilterClauses(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraHierarchiesClause nodes to the provider methods whose names end in
        /// HierarchiesClause.
        /// </summary>
        private class HierarchiesClauseDelegate : AstDelegate<OraHierarchiesClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public HierarchiesClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitHierarchiesClause gets the node with no wrapping, so it sees the same object
            /// the base passed in.
            /// </summary>
            protected override void Visit(OraHierarchiesClause node, TContext ctx)
            {
                owner.VisitHierarchiesClause(node, ctx);
            }
            protected override void BeforeChildren(OraHierarchiesClause node, TContext ctx)
            {
                owner.BeforeChildrenHierarchiesClause(node, ctx);
            }

            protected override void AfterChildren(OraHierarchiesClause node, TContext ctx)
            {
                owner.AfterChildrenHierarchiesClause(node, ctx);
            }

            protected override void EnterNode(OraHierarchiesClause node, TContext ctx)
            {
                owner.EnterNodeHierarchiesClause(node, ctx);
            }

            protected override void ExitNode(OraHierarchiesClause node, TContext ctx)
            {
                owner.ExitNodeHierarchiesClause(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraSearchOderName nodes. That name is spelled the same way in the node type, the
        /// delegate and the provider methods, so a rename must change all three together.
        /// </summary>
        private class SearchOderNameDelegate : AstDelegate<OraSearchOderName, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public SearchOderNameDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitSearchOderName. Every method called in this class uses the same
            /// suffix.
            /// </summary>
            protected override void Visit(OraSearchOderName node, TContext ctx)
            {
                owner.VisitSearchOderName(node, ctx);
            }
            protected override void BeforeChildren(OraSearchOderName node, TContext ctx)
            {
                owner.BeforeChildrenSearchOderName(node, ctx);
            }

            protected override void AfterChildren(OraSearchOderName node, TContext ctx)
            {
                owner.AfterChildrenSearchOderName(node, ctx);
            }

            protected override void EnterNode(OraSearchOderName node, TContext ctx)
            {
                owner.EnterNodeSearchOderName(node, ctx);
            }

            protected override void ExitNode(OraSearchOderName node, TContext ctx)
            {
                owner.ExitNodeSearchOderName(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraSubAvClause nodes. C# identifiers are case-sensitive, so SubAv here and Subav
        /// in the next class name distinct node types and distinct provider methods.
        /// </summary>
        private class SubAvClauseDelegate : AstDelegate<OraSubAvClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public SubAvClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Calls VisitSubAvClause, with a capital A, which is not the same method as the
            /// VisitSubavFactoringClause called by the next delegate.
            /// </summary>
            protected override void Visit(OraSubAvClause node, TContext ctx)
            {
                owner.VisitSubAvClause(node, ctx);
            }
            protected override void BeforeChildren(OraSubAvClause node, TContext ctx)
            {
                owner.BeforeChildrenSubAvClause(node, ctx);
            }

            protected override void AfterChildren(OraSubAvClause node, TContext ctx)
            {
                owner.AfterChildrenSubAvClause(node, ctx);
            }

            protected override void EnterNode(OraSubAvClause node, TContext ctx)
            {
                owner.EnterNodeSubAvClause(node, ctx);
            }

            protected override void ExitNode(OraSubAvClause node, TContext ctx)
            {
                owner.ExitNodeSubAvClause(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraSubavFactoringClause nodes to the provider methods whose names end in
        /// SubavFactoringClause.
        /// </summary>
        private class SubavFactoringClauseDelegate : AstDelegate<OraSubavFactoringClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public SubavFactoringClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraSubavFactoringClause node, TContext ctx)
            {
                owner.VisitSubavFactoringClause(node, ctx);
            }
            /// <summary>
            /// The node is already typed as OraSubavFactoringClause, so
            /// BeforeChildrenSubavFactoringClause can use its members without a cast.
            /// </summary>
            protected override void BeforeChildren(OraSubavFactoringClause node, TContext ctx)
            {
                owner.BeforeChildrenSubavFactoringClause(node, ctx);
            }

            protected override void AfterChildren(OraSubavFactoringClause node, TContext ctx)
            {
                owner.AfterChildrenSubavFactoringClause(node, ctx);
            }

            protected override void EnterNode(OraSubavFactoringClause node, TContext ctx)
            {
                owner.EnterNodeSubavFactoringClause(node, ctx);
            }

            protected override void ExitNode(OraSubavFactoringClause node, TContext ctx)
            {
                owner.ExitNodeSubavFactoringClause(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraWithCte nodes. It is a separate type from OraWithContext below, even though
        /// the names start the same way, and each has its own delegate.
        /// </summary>
        private class WithCteDelegate : AstDelegate<OraWithCte, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public WithCteDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitWithCte only. Nothing in this class calls any WithContext method.
            /// </summary>
            protected override void Visit(OraWithCte node, TContext ctx)
            {
                owner.VisitWithCte(node, ctx);
            }
            protected override void BeforeChildren(OraWithCte node, TContext ctx)
            {
                owner.BeforeChildrenWithCte(node, ctx);
            }

            protected override void AfterChildren(OraWithCte node, TContext ctx)
            {
                owner.AfterChildrenWithCte(node, ctx);
            }

            protected override void EnterNode(OraWithCte node, TContext ctx)
            {
                owner.EnterNodeWithCte(node, ctx);
            }

            protected override void ExitNode(OraWithCte node, TContext ctx)
            {
                owner.ExitNodeWithCte(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraWithContext nodes to the provider methods whose names end in WithContext.
        /// </summary>
        private class WithContextDelegate : AstDelegate<OraWithContext, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// As with every delegate here, passing a different provider instance sends all of this
            /// object's hooks to that instance instead.
            /// </summary>
            public WithContextDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraWithContext node, TContext ctx)
            {
                owner.VisitWithContext(node, ctx);
            }
            protected override void BeforeChildren(OraWithContext node, TContext ctx)
            {
                owner.BeforeChildrenWithContext(node, ctx);
            }

            protected override void AfterChildren(OraWithContext node, TContext ctx)
            {
                owner.AfterChildrenWithContext(node, ctx);
            }

            protected override void EnterNode(OraWithContext node, TContext ctx)
            {
                owner.EnterNodeWithContext(node, ctx);
            }

            protected override void ExitNode(OraWithContext node, TContext ctx)
            {
                owner.ExitNodeWithContext(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraWriteClause nodes to the provider methods whose names end in WriteClause.
        /// </summary>
        private class WriteClauseDelegate : AstDelegate<OraWriteClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public WriteClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraWriteClause node, TContext ctx)
            {
                owner.VisitWriteClause(node, ctx);
            }
            protected override void BeforeChildren(OraWriteClause node, TContext ctx)
            {
                owner.BeforeChildrenWriteClause(node, ctx);
            }

            /// <summary>
            /// AfterChildrenWriteClause is called with the same ctx value this hook received, so
            /// whatever the provider stored in ctx during earlier hooks is available there.
            /// </summary>
            protected override void AfterChildren(OraWriteClause node, TContext ctx)
            {
                owner.AfterChildrenWriteClause(node, ctx);
            }

            protected override void EnterNode(OraWriteClause node, TContext ctx)
            {
                owner.EnterNodeWriteClause(node, ctx);
            }

            protected override void ExitNode(OraWriteClause node, TContext ctx)
            {
                owner.ExitNodeWriteClause(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraXmlRegularColumnDefinition nodes, the longest node name in this set, with the
        /// same five one-line forwards as the others.
        /// </summary>
        private class XmlRegularColumnDefinitionDelegate : AstDelegate<OraXmlRegularColumnDefinition, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public XmlRegularColumnDefinitionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// This node is forwarded without looking at its type or shape. Any handling specific
            /// to column definitions happens inside VisitXmlRegularColumnDefinition.
            /// </summary>
            protected override void Visit(OraXmlRegularColumnDefinition node, TContext ctx)
            {
                owner.VisitXmlRegularColumnDefinition(node, ctx);
            }
            protected override void BeforeChildren(OraXmlRegularColumnDefinition node, TContext ctx)
            {
                owner.BeforeChildrenXmlRegularColumnDefinition(node, ctx);
            }

            protected override void AfterChildren(OraXmlRegularColumnDefinition node, TContext ctx)
            {
                owner.AfterChildrenXmlRegularColumnDefinition(node, ctx);
            }

            protected override void EnterNode(OraXmlRegularColumnDefinition node, TContext ctx)
            {
                owner.EnterNodeXmlRegularColumnDefinition(node, ctx);
            }

            protected override void ExitNode(OraXmlRegularColumnDefinition node, TContext ctx)
            {
                owner.ExitNodeXmlRegularColumnDefinition(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraQStringLiteral nodes. OraQStringLiteralExpr has its own delegate below, so the
        /// two node types call different sets of provider methods.
        /// </summary>
        private class QStringLiteralDelegate : AstDelegate<OraQStringLiteral, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public QStringLiteralDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Calls VisitQStringLiteral, not VisitQStringLiteralExpr; the two delegates never
            /// forward to each other's methods.
            /// </summary>
            protected override void Visit(OraQStringLiteral node, TContext ctx)
            {
                owner.VisitQStringLiteral(node, ctx);
            }
            protected override void BeforeChildren(OraQStringLiteral node, TContext ctx)
            {
                owner.BeforeChildrenQStringLiteral(node, ctx);
            }

            protected override void AfterChildren(OraQStringLiteral node, TContext ctx)
            {
                owner.AfterChildrenQStringLiteral(node, ctx);
            }

            protected override void EnterNode(OraQStringLiteral node, TContext ctx)
            {
                owner.EnterNodeQStringLiteral(node, ctx);
            }

            protected override void ExitNode(OraQStringLiteral node, TContext ctx)
            {
                owner.ExitNodeQStringLiteral(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraQStringLiteralExpr nodes to the provider methods whose names end in
        /// QStringLiteralExpr.
        /// </summary>
        private class QStringLiteralExprDelegate : AstDelegate<OraQStringLiteralExpr, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public QStringLiteralExprDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The provider method receives the node already typed as OraQStringLiteralExpr,
            /// without conversion to OraQStringLiteral or any other type.
            /// </summary>
            protected override void Visit(OraQStringLiteralExpr node, TContext ctx)
            {
                owner.VisitQStringLiteralExpr(node, ctx);
            }
            protected override void BeforeChildren(OraQStringLiteralExpr node, TContext ctx)
            {
                owner.BeforeChildrenQStringLiteralExpr(node, ctx);
            }

            protected override void AfterChildren(OraQStringLiteralExpr node, TContext ctx)
            {
                owner.AfterChildrenQStringLiteralExpr(node, ctx);
            }

            protected override void EnterNode(OraQStringLiteralExpr node, TContext ctx)
            {
                owner.EnterNodeQStringLiteralExpr(node, ctx);
            }

            protected override void ExitNode(OraQStringLiteralExpr node, TContext ctx)
            {
                owner.ExitNodeQStringLiteralExpr(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraUStringLiteral nodes. It is kept apart from the OraUStringLiteralExpr delegate
        /// in the same way as the Q pair above.
        /// </summary>
        private class UStringLiteralDelegate : AstDelegate<OraUStringLiteral, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public UStringLiteralDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitUStringLiteral with the node and ctx as received.
            /// </summary>
            protected override void Visit(OraUStringLiteral node, TContext ctx)
            {
                owner.VisitUStringLiteral(node, ctx);
            }
            protected override void BeforeChildren(OraUStringLiteral node, TContext ctx)
            {
                owner.BeforeChildrenUStringLiteral(node, ctx);
            }

            protected override void AfterChildren(OraUStringLiteral node, TContext ctx)
            {
                owner.AfterChildrenUStringLiteral(node, ctx);
            }

            protected override void EnterNode(OraUStringLiteral node, TContext ctx)
            {
                owner.EnterNodeUStringLiteral(node, ctx);
            }

            protected override void ExitNode(OraUStringLiteral node, TContext ctx)
            {
                owner.ExitNodeUStringLiteral(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraUStringLiteralExpr nodes, the last of the delegates in this set that override
        /// all five hooks.
        /// </summary>
        private class UStringLiteralExprDelegate : AstDelegate<OraUStringLiteralExpr, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public UStringLiteralExprDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Calls VisitUStringLiteralExpr; like every override here, it returns as soon as that
            /// call returns.
            /// </summary>
            protected override void Visit(OraUStringLiteralExpr node, TContext ctx)
            {
                owner.VisitUStringLiteralExpr(node, ctx);
            }
            protected override void BeforeChildren(OraUStringLiteralExpr node, TContext ctx)
            {
                owner.BeforeChildrenUStringLiteralExpr(node, ctx);
            }

            protected override void AfterChildren(OraUStringLiteralExpr node, TContext ctx)
            {
                owner.AfterChildrenUStringLiteralExpr(node, ctx);
            }

            protected override void EnterNode(OraUStringLiteralExpr node, TContext ctx)
            {
                owner.EnterNodeUStringLiteralExpr(node, ctx);
            }

            protected override void ExitNode(OraUStringLiteralExpr node, TContext ctx)
            {
                owner.ExitNodeUStringLiteralExpr(node, ctx);
            }
        }
        private partial class LengthUnitDelegate : AstDelegate<OraLengthUnit, TContext>
        {
            /// <summary>
            /// Unlike the delegates above, this declaration of LengthUnitDelegate overrides no
            /// hooks. It only stores the provider reference in the same way as the others.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// Same contract as the other constructors: request goes to
            /// AstDelegate&lt;OraLengthUnit, TContext&gt; and owner is kept without a null check.
            /// </summary>
            public LengthUnitDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                // Assigned after the base constructor has run, so owner is null for as long as
                // base(request) is executing.
                this.owner = owner;
            }
        }
    }
}
