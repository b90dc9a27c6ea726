/*
 * Routes a walk over this dialect's node kinds to overridable per-kind hooks. CreateDelegate maps
 * a node-kind number in the dialect's own language extent to a small nested delegate, and hands
 * every other request to the base provider. Each delegate keeps the provider that built it. It
 * forwards its five phases (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode) to the
 * provider hook of the same phase and kind. Each kind hook falls back to a broader one such as
 * Filter, Aggregation, OrderByColumn, Stat or Compound. The Compound, Stat and InsertIntoBody
 * hooks cast to base SQL node types to reach the base provider's overloads.
 */
namespace Miberia.Druid.Sql.Ast
{
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using static Zenletia.Common.Tools.DelegateProviderBase;

    /// <summary>
    /// The class is abstract, so a concrete walker derives from it and overrides only the hooks it
    /// needs. TContext is the caller's context object, passed unchanged to every delegate and hook,
    /// and the class constraint requires it to be a reference type. The class declares no fields of
    /// its own, so per-walk state lives in TContext or in the base provider. The root attribute
    /// pairs the root provider identifier with the DrCompound kind number. ExcludeFromCodeCoverage
    /// keeps this pure forwarding code out of coverage counts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DelegateProviderRoot(DrDelegateProviderIdentifiers.RootDelegateProviderId, (int)DrExtent.DrCompound)]
    public abstract class DrDelegateProvider<TContext> : SqlDelegateProvider<TContext> where TContext : class
    {
        #region Constructors

        /// <summary>
        /// Binds the provider to the dialect's shared DrLanguageServices instance. The explicit
        /// cast to LanguageServices makes the argument match the base constructor's parameter type.
        /// A subclass that needs other language services uses the second constructor instead.
        /// </summary>
        protected DrDelegateProvider()
            : base((LanguageServices)DrLanguageServices.Instance)
        {
        }

        /// <summary>
        /// Lets a subclass pass its own language services. The object goes straight to the base
        /// constructor, and nothing here checks it or keeps a reference of its own.
        /// </summary>
        protected DrDelegateProvider(LanguageServices language)
            : base(language)
        {
        }
        #endregion // Constructors

        #region CreateDelegate

        /// <summary>
        /// Builds a new delegate on every call for a language extent, node kind and visitor
        /// request. Nothing here caches the result, so two calls with the same arguments give two
        /// separate delegate objects. The request value is passed unchanged to whichever delegate
        /// is built, and this provider becomes that delegate's owner, so the delegate's calls reach
        /// this instance's overrides.
        /// </summary>
        protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
        {
            // Only the dialect's own language identifier is matched here. A request for any other
            // extent skips the switch and is answered by the base provider. This holds even when
            // its astType number equals one of the dialect's kind numbers, because kind numbers
            // are only compared once the extent matches.
            if (languageExtent == DrDelegateProviderIdentifiers.Language)
            {
                // The switch maps 39 node kinds to 39 nested delegates, one each. The category
                // kinds DrCompound, DrStat, DrAggregation, DrFilter and DrOrderByColumn have hooks
                // further down but no case here. A request carrying one of those numbers therefore
                // drops out of the switch and goes to the base provider. Case labels are
                // constants, so their order does not change which delegate is chosen, and a
                // repeated label would not compile.
                switch (astType)
                {
                    // Example: a languageExtent equal to the dialect identifier and an astType
                    // equal to DrKeyword return a KeywordDelegate. Its Visit then runs
                    // VisitKeyword, which by default hands the node to the inherited VisitAtom.
                    case (int)DrExtent.DrKeyword: return new KeywordDelegate(this, request);
                    case (int)DrExtent.DrClusteredBy: return new ClusteredByDelegate(this, request);
                    case (int)DrExtent.DrInsertIntoBody: return new InsertIntoBodyDelegate(this, request);
                    case (int)DrExtent.DrPartitionedBy: return new PartitionedByDelegate(this, request);
                    // From here the filter and aggregation kinds appear in one alphabetical run.
                    // The category hook a kind falls back to is decided by its own hooks further
                    // down, not by its place in this list.
                    case (int)DrExtent.DrAndFilter: return new AndFilterDelegate(this, request);
                    case (int)DrExtent.DrAnyValueAggregation: return new AnyValueAggregationDelegate(this, request);
                    case (int)DrExtent.DrApproxCountDistinctAggregation: return new ApproxCountDistinctAggregationDelegate(this, request);
                    case (int)DrExtent.DrContainsFilter: return new ContainsFilterDelegate(this, request);
                    case (int)DrExtent.DrCountAggregation: return new CountAggregationDelegate(this, request);
                    case (int)DrExtent.DrDimension: return new DimensionDelegate(this, request);
                    case (int)DrExtent.DrEarliestAggregation: return new EarliestAggregationDelegate(this, request);
                    // FilteredAggregation counts as an aggregation for dispatch. Its hooks fall
                    // back to the Aggregation hooks, not the Filter hooks, so code written for
                    // filters does not see it by default.
                    case (int)DrExtent.DrFilteredAggregation: return new FilteredAggregationDelegate(this, request);
                    case (int)DrExtent.DrGranularity: return new GranularityDelegate(this, request);
                    case (int)DrExtent.DrGreaterThanFilter: return new GreaterThanFilterDelegate(this, request);
                    case (int)DrExtent.DrInFilter: return new InFilterDelegate(this, request);
                    case (int)DrExtent.DrInsensitiveContainsFilter: return new InsensitiveContainsFilterDelegate(this, request);
                    case (int)DrExtent.DrInterval: return new IntervalDelegate(this, request);
                    case (int)DrExtent.DrJavascriptAggregation: return new JavascriptAggregationDelegate(this, request);
                    case (int)DrExtent.DrLatestAggregation: return new LatestAggregationDelegate(this, request);
                    case (int)DrExtent.DrLessThanFilter: return new LessThanFilterDelegate(this, request);
                    case (int)DrExtent.DrLikeFilter: return new LikeFilterDelegate(this, request);
                    case (int)DrExtent.DrLimitSpec: return new LimitSpecDelegate(this, request);
                    case (int)DrExtent.DrMaxAggregation: return new MaxAggregationDelegate(this, request);
                    case (int)DrExtent.DrMinAggregation: return new MinAggregationDelegate(this, request);
                    // The four native query kinds each get a delegate whose hooks default to the
                    // Stat hooks rather than the Compound hooks.
                    case (int)DrExtent.DrNativeAggregationQuery: return new NativeAggregationQueryDelegate(this, request);
                    case (int)DrExtent.DrNativeScanQuery: return new NativeScanQueryDelegate(this, request);
                    case (int)DrExtent.DrNativeSearchQuery: return new NativeSearchQueryDelegate(this, request);
                    case (int)DrExtent.DrNativeUnsupportedQuery: return new NativeUnsupportedQueryDelegate(this, request);
                    case (int)DrExtent.DrNotFilter: return new NotFilterDelegate(this, request);
                    case (int)DrExtent.DrOrderByAsc: return new OrderByAscDelegate(this, request);
                    case (int)DrExtent.DrOrderByDesc: return new OrderByDescDelegate(this, request);
                    case (int)DrExtent.DrOrFilter: return new OrFilterDelegate(this, request);
                    case (int)DrExtent.DrPostAggregation: return new PostAggregationDelegate(this, request);
                    case (int)DrExtent.DrRegexFilter: return new RegexFilterDelegate(this, request);
                    case (int)DrExtent.DrSelectorFilter: return new SelectorFilterDelegate(this, request);
                    case (int)DrExtent.DrSumAggregation: return new SumAggregationDelegate(this, request);
                    // The last three kinds are clause and statement nodes. By default
                    // OverwriteClause ends in the Compound hooks, ReplaceStatement in the
                    // inherited DataManipulationLanguage hooks, and SetVariableStatement in the
                    // inherited TransactionControlLanguage hooks.
                    case (int)DrExtent.DrOverwriteClause: return new OverwriteClauseDelegate(this, request);
                    case (int)DrExtent.DrReplaceStatement: return new ReplaceStatementDelegate(this, request);
                    case (int)DrExtent.DrSetVariableStatement: return new SetVariableStatementDelegate(this, request);
                }
            }
            // Reached when the extent is not the dialect's own, or when the kind has no case
            // above. The base provider's answer is returned as it is, with no wrapping.
            return base.CreateDelegate(languageExtent, astType, request);
        }

        #endregion // CreateDelegate
        #region Delegates

        #region KeywordDelegate
        /// <summary>
        /// Typed bridge for DrKeyword nodes. Like every delegate here, it is a private nested
        /// class, which is what lets it call the owner's protected hooks. It holds no state besides
        /// the owner reference. Its five overrides call the five Keyword hooks, which by default go
        /// to the inherited Atom hooks.
        /// </summary>
        private class KeywordDelegate : AstDelegate<DrKeyword, TContext>
        {
            /// <summary>
            /// The provider that built this delegate. Behaviour is forwarded through this reference
            /// rather than copied, which is what makes overrides on a derived provider apply. It is
            /// set once in the constructor and never reassigned.
            /// </summary>
            private readonly DrDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is handed to the base delegate, and the owner is only stored. A null
            /// owner is not rejected here. It would fail with a NullReferenceException the first
            /// time any phase is forwarded.
            /// </summary>
            public KeywordDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Each phase calls the owner hook with the same phase name and passes node and context
            /// through untouched. The hooks are virtual, so the call lands on the most derived
            /// override. A subclass that overrides VisitKeyword changes what this line does without
            /// any change to the delegate.
            /// </summary>
            protected override void Visit(DrKeyword node, TContext ctx) { owner.VisitKeyword(node, ctx); }
            protected override void BeforeChildren(DrKeyword node, TContext ctx) { owner.BeforeChildrenKeyword(node, ctx); }
            protected override void AfterChildren(DrKeyword node, TContext ctx) { owner.AfterChildrenKeyword(node, ctx); }
            protected override void EnterNode(DrKeyword node, TContext ctx) { owner.EnterNodeKeyword(node, ctx); }
            protected override void ExitNode(DrKeyword node, TContext ctx) { owner.ExitNodeKeyword(node, ctx); }
        }
        #endregion // KeywordDelegate


        #region ClusteredByDelegate
        /// <summary>
        /// Bridge for DrClusteredBy nodes, built by the DrClusteredBy case. Its overrides receive
        /// the node already typed as DrClusteredBy, so no cast happens in the delegate. Its hooks
        /// default straight to the Compound hooks, with no category step in between.
        /// </summary>
        private class ClusteredByDelegate : AstDelegate<DrClusteredBy, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public ClusteredByDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrClusteredBy node, TContext ctx) { owner.VisitClusteredBy(node, ctx); }
            protected override void BeforeChildren(DrClusteredBy node, TContext ctx) { owner.BeforeChildrenClusteredBy(node, ctx); }
            protected override void AfterChildren(DrClusteredBy node, TContext ctx) { owner.AfterChildrenClusteredBy(node, ctx); }
            protected override void EnterNode(DrClusteredBy node, TContext ctx) { owner.EnterNodeClusteredBy(node, ctx); }
            protected override void ExitNode(DrClusteredBy node, TContext ctx) { owner.ExitNodeClusteredBy(node, ctx); }
        }
        #endregion // ClusteredByDelegate


        #region InsertIntoBodyDelegate
        /// <summary>
        /// Bridge for DrInsertIntoBody nodes. Unlike the other kinds here, its hooks do not fall
        /// back to a dialect category. They cast the node to SqlInsertIntoBody and continue in the
        /// base provider's overloads.
        /// </summary>
        private class InsertIntoBodyDelegate : AstDelegate<DrInsertIntoBody, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public InsertIntoBodyDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// These calls pass the node to the owner without a cast. That selects the
            /// DrInsertIntoBody overloads declared further down, so those are the ones this delegate
            /// invokes. An override of those dialect overloads therefore takes effect for this node
            /// kind through this delegate.
            /// </summary>
            protected override void Visit(DrInsertIntoBody node, TContext ctx) { owner.VisitInsertIntoBody(node, ctx); }
            protected override void BeforeChildren(DrInsertIntoBody node, TContext ctx) { owner.BeforeChildrenInsertIntoBody(node, ctx); }
            protected override void AfterChildren(DrInsertIntoBody node, TContext ctx) { owner.AfterChildrenInsertIntoBody(node, ctx); }
            protected override void EnterNode(DrInsertIntoBody node, TContext ctx) { owner.EnterNodeInsertIntoBody(node, ctx); }
            protected override void ExitNode(DrInsertIntoBody node, TContext ctx) { owner.ExitNodeInsertIntoBody(node, ctx); }
        }
        #endregion // InsertIntoBodyDelegate


        #region PartitionedByDelegate
        /// <summary>
        /// Bridge for DrPartitionedBy nodes. Its hooks default to the Compound hooks, the same path
        /// as ClusteredBy. Because each kind has its own hooks, overriding one of the two leaves
        /// the other on the default path.
        /// </summary>
        private class PartitionedByDelegate : AstDelegate<DrPartitionedBy, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public PartitionedByDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrPartitionedBy node, TContext ctx) { owner.VisitPartitionedBy(node, ctx); }
            protected override void BeforeChildren(DrPartitionedBy node, TContext ctx) { owner.BeforeChildrenPartitionedBy(node, ctx); }
            protected override void AfterChildren(DrPartitionedBy node, TContext ctx) { owner.AfterChildrenPartitionedBy(node, ctx); }
            protected override void EnterNode(DrPartitionedBy node, TContext ctx) { owner.EnterNodePartitionedBy(node, ctx); }
            protected override void ExitNode(DrPartitionedBy node, TContext ctx) { owner.ExitNodePartitionedBy(node, ctx); }
        }
        #endregion // PartitionedByDelegate


        #region AndFilterDelegate
        /// <summary>
        /// Bridge for DrAndFilter nodes. A Visit here goes through VisitAndFilter, then
        /// VisitFilter, then VisitCompound. That puts three separate override points between this
        /// delegate and the base provider.
        /// </summary>
        private class AndFilterDelegate : AstDelegate<DrAndFilter, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public AndFilterDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrAndFilter node, TContext ctx) { owner.VisitAndFilter(node, ctx); }
            protected override void BeforeChildren(DrAndFilter node, TContext ctx) { owner.BeforeChildrenAndFilter(node, ctx); }
            protected override void AfterChildren(DrAndFilter node, TContext ctx) { owner.AfterChildrenAndFilter(node, ctx); }
            protected override void EnterNode(DrAndFilter node, TContext ctx) { owner.EnterNodeAndFilter(node, ctx); }
            protected override void ExitNode(DrAndFilter node, TContext ctx) { owner.ExitNodeAndFilter(node, ctx); }
        }
        #endregion // AndFilterDelegate


        #region AnyValueAggregationDelegate
        /// <summary>
        /// Bridge for DrAnyValueAggregation nodes. Its hooks go first to the Aggregation hooks and
        /// from there to the Compound hooks.
        /// </summary>
        private class AnyValueAggregationDelegate : AstDelegate<DrAnyValueAggregation, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public AnyValueAggregationDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrAnyValueAggregation node, TContext ctx) { owner.VisitAnyValueAggregation(node, ctx); }
            protected override void BeforeChildren(DrAnyValueAggregation node, TContext ctx) { owner.BeforeChildrenAnyValueAggregation(node, ctx); }
            protected override void AfterChildren(DrAnyValueAggregation node, TContext ctx) { owner.AfterChildrenAnyValueAggregation(node, ctx); }
            protected override void EnterNode(DrAnyValueAggregation node, TContext ctx) { owner.EnterNodeAnyValueAggregation(node, ctx); }
            protected override void ExitNode(DrAnyValueAggregation node, TContext ctx) { owner.ExitNodeAnyValueAggregation(node, ctx); }
        }
        #endregion // AnyValueAggregationDelegate


        #region ApproxCountDistinctAggregationDelegate
        /// <summary>
        /// Bridge for DrApproxCountDistinctAggregation nodes. It is one of ten aggregation kinds
        /// whose hooks share the Aggregation fallback, so it behaves like Count or Sum unless its
        /// own hooks are overridden.
        /// </summary>
        private class ApproxCountDistinctAggregationDelegate : AstDelegate<DrApproxCountDistinctAggregation, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public ApproxCountDistinctAggregationDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrApproxCountDistinctAggregation node, TContext ctx) { owner.VisitApproxCountDistinctAggregation(node, ctx); }
            protected override void BeforeChildren(DrApproxCountDistinctAggregation node, TContext ctx) { owner.BeforeChildrenApproxCountDistinctAggregation(node, ctx); }
            protected override void AfterChildren(DrApproxCountDistinctAggregation node, TContext ctx) { owner.AfterChildrenApproxCountDistinctAggregation(node, ctx); }
            protected override void EnterNode(DrApproxCountDistinctAggregation node, TContext ctx) { owner.EnterNodeApproxCountDistinctAggregation(node, ctx); }
            protected override void ExitNode(DrApproxCountDistinctAggregation node, TContext ctx) { owner.ExitNodeApproxCountDistinctAggregation(node, ctx); }
        }
        #endregion // ApproxCountDistinctAggregationDelegate


        #region ContainsFilterDelegate
        /// <summary>
        /// Bridge for DrContainsFilter nodes. It is separate from the InsensitiveContains delegate,
        /// so the two kinds can be overridden independently even though both default to the Filter
        /// hooks.
        /// </summary>
        private class ContainsFilterDelegate : AstDelegate<DrContainsFilter, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public ContainsFilterDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrContainsFilter node, TContext ctx) { owner.VisitContainsFilter(node, ctx); }
            protected override void BeforeChildren(DrContainsFilter node, TContext ctx) { owner.BeforeChildrenContainsFilter(node, ctx); }
            protected override void AfterChildren(DrContainsFilter node, TContext ctx) { owner.AfterChildrenContainsFilter(node, ctx); }
            protected override void EnterNode(DrContainsFilter node, TContext ctx) { owner.EnterNodeContainsFilter(node, ctx); }
            protected override void ExitNode(DrContainsFilter node, TContext ctx) { owner.ExitNodeContainsFilter(node, ctx); }
        }
        #endregion // ContainsFilterDelegate


        #region CountAggregationDelegate
        /// <summary>
        /// Bridge for DrCountAggregation nodes. A subclass that overrides only the Aggregation
        /// hooks still sees these nodes, since the Count hooks forward there by default.
        /// </summary>
        private class CountAggregationDelegate : AstDelegate<DrCountAggregation, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public CountAggregationDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrCountAggregation node, TContext ctx) { owner.VisitCountAggregation(node, ctx); }
            protected override void BeforeChildren(DrCountAggregation node, TContext ctx) { owner.BeforeChildrenCountAggregation(node, ctx); }
            protected override void AfterChildren(DrCountAggregation node, TContext ctx) { owner.AfterChildrenCountAggregation(node, ctx); }
            protected override void EnterNode(DrCountAggregation node, TContext ctx) { owner.EnterNodeCountAggregation(node, ctx); }
            protected override void ExitNode(DrCountAggregation node, TContext ctx) { owner.ExitNodeCountAggregation(node, ctx); }
        }
        #endregion // CountAggregationDelegate


        #region DimensionDelegate
        /// <summary>
        /// Bridge for DrDimension nodes. Its hooks go directly to the Compound hooks.
        /// </summary>
        private class DimensionDelegate : AstDelegate<DrDimension, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public DimensionDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrDimension node, TContext ctx) { owner.VisitDimension(node, ctx); }
            protected override void BeforeChildren(DrDimension node, TContext ctx) { owner.BeforeChildrenDimension(node, ctx); }
            protected override void AfterChildren(DrDimension node, TContext ctx) { owner.AfterChildrenDimension(node, ctx); }
            protected override void EnterNode(DrDimension node, TContext ctx) { owner.EnterNodeDimension(node, ctx); }
            protected override void ExitNode(DrDimension node, TContext ctx) { owner.ExitNodeDimension(node, ctx); }
        }
        #endregion // DimensionDelegate


        #region EarliestAggregationDelegate
        /// <summary>
        /// Bridge for DrEarliestAggregation nodes. It pairs with the Latest delegate, and both fall
        /// back to the Aggregation hooks through hooks of their own.
        /// </summary>
        private class EarliestAggregationDelegate : AstDelegate<DrEarliestAggregation, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public EarliestAggregationDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrEarliestAggregation node, TContext ctx) { owner.VisitEarliestAggregation(node, ctx); }
            protected override void BeforeChildren(DrEarliestAggregation node, TContext ctx) { owner.BeforeChildrenEarliestAggregation(node, ctx); }
            protected override void AfterChildren(DrEarliestAggregation node, TContext ctx) { owner.AfterChildrenEarliestAggregation(node, ctx); }
            protected override void EnterNode(DrEarliestAggregation node, TContext ctx) { owner.EnterNodeEarliestAggregation(node, ctx); }
            protected override void ExitNode(DrEarliestAggregation node, TContext ctx) { owner.ExitNodeEarliestAggregation(node, ctx); }
        }
        #endregion // EarliestAggregationDelegate


        #region FilteredAggregationDelegate
        /// <summary>
        /// Bridge for DrFilteredAggregation nodes. These reach the Aggregation hooks, not the
        /// Filter hooks, so an override of the Filter hooks alone never runs for them.
        /// </summary>
        private class FilteredAggregationDelegate : AstDelegate<DrFilteredAggregation, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public FilteredAggregationDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrFilteredAggregation node, TContext ctx) { owner.VisitFilteredAggregation(node, ctx); }
            protected override void BeforeChildren(DrFilteredAggregation node, TContext ctx) { owner.BeforeChildrenFilteredAggregation(node, ctx); }
            protected override void AfterChildren(DrFilteredAggregation node, TContext ctx) { owner.AfterChildrenFilteredAggregation(node, ctx); }
            protected override void EnterNode(DrFilteredAggregation node, TContext ctx) { owner.EnterNodeFilteredAggregation(node, ctx); }
            protected override void ExitNode(DrFilteredAggregation node, TContext ctx) { owner.ExitNodeFilteredAggregation(node, ctx); }
        }
        #endregion // FilteredAggregationDelegate


        #region GranularityDelegate
        /// <summary>
        /// Bridge for DrGranularity nodes. Its default path is the Compound hooks.
        /// </summary>
        private class GranularityDelegate : AstDelegate<DrGranularity, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public GranularityDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrGranularity node, TContext ctx) { owner.VisitGranularity(node, ctx); }
            protected override void BeforeChildren(DrGranularity node, TContext ctx) { owner.BeforeChildrenGranularity(node, ctx); }
            protected override void AfterChildren(DrGranularity node, TContext ctx) { owner.AfterChildrenGranularity(node, ctx); }
            protected override void EnterNode(DrGranularity node, TContext ctx) { owner.EnterNodeGranularity(node, ctx); }
            protected override void ExitNode(DrGranularity node, TContext ctx) { owner.ExitNodeGranularity(node, ctx); }
        }
        #endregion // GranularityDelegate


        #region GreaterThanFilterDelegate
        /// <summary>
        /// Bridge for DrGreaterThanFilter nodes. Its counterpart for the opposite comparison is the
        /// LessThan delegate, and both default to the Filter hooks.
        /// </summary>
        private class GreaterThanFilterDelegate : AstDelegate<DrGreaterThanFilter, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public GreaterThanFilterDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrGreaterThanFilter node, TContext ctx) { owner.VisitGreaterThanFilter(node, ctx); }
            protected override void BeforeChildren(DrGreaterThanFilter node, TContext ctx) { owner.BeforeChildrenGreaterThanFilter(node, ctx); }
            protected override void AfterChildren(DrGreaterThanFilter node, TContext ctx) { owner.AfterChildrenGreaterThanFilter(node, ctx); }
            protected override void EnterNode(DrGreaterThanFilter node, TContext ctx) { owner.EnterNodeGreaterThanFilter(node, ctx); }
            protected override void ExitNode(DrGreaterThanFilter node, TContext ctx) { owner.ExitNodeGreaterThanFilter(node, ctx); }
        }
        #endregion // GreaterThanFilterDelegate


        #region InFilterDelegate
        /// <summary>
        /// Bridge for DrInFilter nodes. It forwards to the InFilter hooks, which default to the
        /// Filter hooks.
        /// </summary>
        private class InFilterDelegate : AstDelegate<DrInFilter, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public InFilterDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrInFilter node, TContext ctx) { owner.VisitInFilter(node, ctx); }
            protected override void BeforeChildren(DrInFilter node, TContext ctx) { owner.BeforeChildrenInFilter(node, ctx); }
            protected override void AfterChildren(DrInFilter node, TContext ctx) { owner.AfterChildrenInFilter(node, ctx); }
            protected override void EnterNode(DrInFilter node, TContext ctx) { owner.EnterNodeInFilter(node, ctx); }
            protected override void ExitNode(DrInFilter node, TContext ctx) { owner.ExitNodeInFilter(node, ctx); }
        }
        #endregion // InFilterDelegate


        #region InsensitiveContainsFilterDelegate
        /// <summary>
        /// Bridge for DrInsensitiveContainsFilter nodes. It follows the Filter path like the plain
        /// Contains kind, but through hooks of its own.
        /// </summary>
        private class InsensitiveContainsFilterDelegate : AstDelegate<DrInsensitiveContainsFilter, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public InsensitiveContainsFilterDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrInsensitiveContainsFilter node, TContext ctx) { owner.VisitInsensitiveContainsFilter(node, ctx); }
            protected override void BeforeChildren(DrInsensitiveContainsFilter node, TContext ctx) { owner.BeforeChildrenInsensitiveContainsFilter(node, ctx); }
            protected override void AfterChildren(DrInsensitiveContainsFilter node, TContext ctx) { owner.AfterChildrenInsensitiveContainsFilter(node, ctx); }
            protected override void EnterNode(DrInsensitiveContainsFilter node, TContext ctx) { owner.EnterNodeInsensitiveContainsFilter(node, ctx); }
            protected override void ExitNode(DrInsensitiveContainsFilter node, TContext ctx) { owner.ExitNodeInsensitiveContainsFilter(node, ctx); }
        }
        #endregion // InsensitiveContainsFilterDelegate


        #region IntervalDelegate
        /// <summary>
        /// Bridge for DrInterval nodes. Its hooks go directly to the Compound hooks.
        /// </summary>
        private class IntervalDelegate : AstDelegate<DrInterval, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public IntervalDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrInterval node, TContext ctx) { owner.VisitInterval(node, ctx); }
            protected override void BeforeChildren(DrInterval node, TContext ctx) { owner.BeforeChildrenInterval(node, ctx); }
            protected override void AfterChildren(DrInterval node, TContext ctx) { owner.AfterChildrenInterval(node, ctx); }
            protected override void EnterNode(DrInterval node, TContext ctx) { owner.EnterNodeInterval(node, ctx); }
            protected override void ExitNode(DrInterval node, TContext ctx) { owner.ExitNodeInterval(node, ctx); }
        }
        #endregion // IntervalDelegate


        #region JavascriptAggregationDelegate
        /// <summary>
        /// Bridge for DrJavascriptAggregation nodes. Its default path is Aggregation, then
        /// Compound.
        /// </summary>
        private class JavascriptAggregationDelegate : AstDelegate<DrJavascriptAggregation, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public JavascriptAggregationDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrJavascriptAggregation node, TContext ctx) { owner.VisitJavascriptAggregation(node, ctx); }
            protected override void BeforeChildren(DrJavascriptAggregation node, TContext ctx) { owner.BeforeChildrenJavascriptAggregation(node, ctx); }
            protected override void AfterChildren(DrJavascriptAggregation node, TContext ctx) { owner.AfterChildrenJavascriptAggregation(node, ctx); }
            protected override void EnterNode(DrJavascriptAggregation node, TContext ctx) { owner.EnterNodeJavascriptAggregation(node, ctx); }
            protected override void ExitNode(DrJavascriptAggregation node, TContext ctx) { owner.ExitNodeJavascriptAggregation(node, ctx); }
        }
        #endregion // JavascriptAggregationDelegate


        #region LatestAggregationDelegate
        /// <summary>
        /// Bridge for DrLatestAggregation nodes. It has the same fallback chain as the Earliest
        /// delegate, with separately overridable hooks.
        /// </summary>
        private class LatestAggregationDelegate : AstDelegate<DrLatestAggregation, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public LatestAggregationDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrLatestAggregation node, TContext ctx) { owner.VisitLatestAggregation(node, ctx); }
            protected override void BeforeChildren(DrLatestAggregation node, TContext ctx) { owner.BeforeChildrenLatestAggregation(node, ctx); }
            protected override void AfterChildren(DrLatestAggregation node, TContext ctx) { owner.AfterChildrenLatestAggregation(node, ctx); }
            protected override void EnterNode(DrLatestAggregation node, TContext ctx) { owner.EnterNodeLatestAggregation(node, ctx); }
            protected override void ExitNode(DrLatestAggregation node, TContext ctx) { owner.ExitNodeLatestAggregation(node, ctx); }
        }
        #endregion // LatestAggregationDelegate


        #region LessThanFilterDelegate
        /// <summary>
        /// Bridge for DrLessThanFilter nodes. Its default path is Filter, then Compound.
        /// </summary>
        private class LessThanFilterDelegate : AstDelegate<DrLessThanFilter, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public LessThanFilterDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrLessThanFilter node, TContext ctx) { owner.VisitLessThanFilter(node, ctx); }
            protected override void BeforeChildren(DrLessThanFilter node, TContext ctx) { owner.BeforeChildrenLessThanFilter(node, ctx); }
            protected override void AfterChildren(DrLessThanFilter node, TContext ctx) { owner.AfterChildrenLessThanFilter(node, ctx); }
            protected override void EnterNode(DrLessThanFilter node, TContext ctx) { owner.EnterNodeLessThanFilter(node, ctx); }
            protected override void ExitNode(DrLessThanFilter node, TContext ctx) { owner.ExitNodeLessThanFilter(node, ctx); }
        }
        #endregion // LessThanFilterDelegate


        #region LikeFilterDelegate
        /// <summary>
        /// Bridge for DrLikeFilter nodes. Like the Regex delegate, it defaults to the Filter hooks.
        /// </summary>
        private class LikeFilterDelegate : AstDelegate<DrLikeFilter, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public LikeFilterDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrLikeFilter node, TContext ctx) { owner.VisitLikeFilter(node, ctx); }
            protected override void BeforeChildren(DrLikeFilter node, TContext ctx) { owner.BeforeChildrenLikeFilter(node, ctx); }
            protected override void AfterChildren(DrLikeFilter node, TContext ctx) { owner.AfterChildrenLikeFilter(node, ctx); }
            protected override void EnterNode(DrLikeFilter node, TContext ctx) { owner.EnterNodeLikeFilter(node, ctx); }
            protected override void ExitNode(DrLikeFilter node, TContext ctx) { owner.ExitNodeLikeFilter(node, ctx); }
        }
        #endregion // LikeFilterDelegate


        #region LimitSpecDelegate
        /// <summary>
        /// Bridge for DrLimitSpec nodes. Its hooks go straight to the Compound hooks.
        /// </summary>
        private class LimitSpecDelegate : AstDelegate<DrLimitSpec, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public LimitSpecDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrLimitSpec node, TContext ctx) { owner.VisitLimitSpec(node, ctx); }
            protected override void BeforeChildren(DrLimitSpec node, TContext ctx) { owner.BeforeChildrenLimitSpec(node, ctx); }
            protected override void AfterChildren(DrLimitSpec node, TContext ctx) { owner.AfterChildrenLimitSpec(node, ctx); }
            protected override void EnterNode(DrLimitSpec node, TContext ctx) { owner.EnterNodeLimitSpec(node, ctx); }
            protected override void ExitNode(DrLimitSpec node, TContext ctx) { owner.ExitNodeLimitSpec(node, ctx); }
        }
        #endregion // LimitSpecDelegate


        #region MaxAggregationDelegate
        /// <summary>
        /// Bridge for DrMaxAggregation nodes. It pairs with the Min delegate, and both default to
        /// the Aggregation hooks.
        /// </summary>
        private class MaxAggregationDelegate : AstDelegate<DrMaxAggregation, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public MaxAggregationDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrMaxAggregation node, TContext ctx) { owner.VisitMaxAggregation(node, ctx); }
            protected override void BeforeChildren(DrMaxAggregation node, TContext ctx) { owner.BeforeChildrenMaxAggregation(node, ctx); }
            protected override void AfterChildren(DrMaxAggregation node, TContext ctx) { owner.AfterChildrenMaxAggregation(node, ctx); }
            protected override void EnterNode(DrMaxAggregation node, TContext ctx) { owner.EnterNodeMaxAggregation(node, ctx); }
            protected override void ExitNode(DrMaxAggregation node, TContext ctx) { owner.ExitNodeMaxAggregation(node, ctx); }
        }
        #endregion // MaxAggregationDelegate


        #region MinAggregationDelegate
        /// <summary>
        /// Bridge for DrMinAggregation nodes. Its default path is Aggregation, then Compound.
        /// </summary>
        private class MinAggregationDelegate : AstDelegate<DrMinAggregation, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public MinAggregationDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrMinAggregation node, TContext ctx) { owner.VisitMinAggregation(node, ctx); }
            protected override void BeforeChildren(DrMinAggregation node, TContext ctx) { owner.BeforeChildrenMinAggregation(node, ctx); }
            protected override void AfterChildren(DrMinAggregation node, TContext ctx) { owner.AfterChildrenMinAggregation(node, ctx); }
            protected override void EnterNode(DrMinAggregation node, TContext ctx) { owner.EnterNodeMinAggregation(node, ctx); }
            protected override void ExitNode(DrMinAggregation node, TContext ctx) { owner.ExitNodeMinAggregation(node, ctx); }
        }
        #endregion // MinAggregationDelegate


        #region NativeAggregationQueryDelegate
        /// <summary>
        /// Bridge for DrNativeAggregationQuery nodes. Its hooks default to the Stat hooks, which
        /// cast to SqlStat. This kind therefore passes through neither the Aggregation nor the
        /// Compound hooks of this class unless a subclass routes it there.
        /// </summary>
        private class NativeAggregationQueryDelegate : AstDelegate<DrNativeAggregationQuery, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public NativeAggregationQueryDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrNativeAggregationQuery node, TContext ctx) { owner.VisitNativeAggregationQuery(node, ctx); }
            protected override void BeforeChildren(DrNativeAggregationQuery node, TContext ctx) { owner.BeforeChildrenNativeAggregationQuery(node, ctx); }
            protected override void AfterChildren(DrNativeAggregationQuery node, TContext ctx) { owner.AfterChildrenNativeAggregationQuery(node, ctx); }
            protected override void EnterNode(DrNativeAggregationQuery node, TContext ctx) { owner.EnterNodeNativeAggregationQuery(node, ctx); }
            protected override void ExitNode(DrNativeAggregationQuery node, TContext ctx) { owner.ExitNodeNativeAggregationQuery(node, ctx); }
        }
        #endregion // NativeAggregationQueryDelegate


        #region NativeScanQueryDelegate
        /// <summary>
        /// Bridge for DrNativeScanQuery nodes. Its default path is the Stat hooks.
        /// </summary>
        private class NativeScanQueryDelegate : AstDelegate<DrNativeScanQuery, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public NativeScanQueryDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrNativeScanQuery node, TContext ctx) { owner.VisitNativeScanQuery(node, ctx); }
            protected override void BeforeChildren(DrNativeScanQuery node, TContext ctx) { owner.BeforeChildrenNativeScanQuery(node, ctx); }
            protected override void AfterChildren(DrNativeScanQuery node, TContext ctx) { owner.AfterChildrenNativeScanQuery(node, ctx); }
            protected override void EnterNode(DrNativeScanQuery node, TContext ctx) { owner.EnterNodeNativeScanQuery(node, ctx); }
            protected override void ExitNode(DrNativeScanQuery node, TContext ctx) { owner.ExitNodeNativeScanQuery(node, ctx); }
        }
        #endregion // NativeScanQueryDelegate


        #region NativeSearchQueryDelegate
        /// <summary>
        /// Bridge for DrNativeSearchQuery nodes. It takes the same Stat path as the other native
        /// query delegates.
        /// </summary>
        private class NativeSearchQueryDelegate : AstDelegate<DrNativeSearchQuery, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public NativeSearchQueryDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrNativeSearchQuery node, TContext ctx) { owner.VisitNativeSearchQuery(node, ctx); }
            protected override void BeforeChildren(DrNativeSearchQuery node, TContext ctx) { owner.BeforeChildrenNativeSearchQuery(node, ctx); }
            protected override void AfterChildren(DrNativeSearchQuery node, TContext ctx) { owner.AfterChildrenNativeSearchQuery(node, ctx); }
            protected override void EnterNode(DrNativeSearchQuery node, TContext ctx) { owner.EnterNodeNativeSearchQuery(node, ctx); }
            protected override void ExitNode(DrNativeSearchQuery node, TContext ctx) { owner.ExitNodeNativeSearchQuery(node, ctx); }
        }
        #endregion // NativeSearchQueryDelegate


        #region NativeUnsupportedQueryDelegate
        /// <summary>
        /// Bridge for DrNativeUnsupportedQuery nodes. It gets a delegate like the other native
        /// query kinds, so walks over such nodes still run the Stat hooks by default.
        /// </summary>
        private class NativeUnsupportedQueryDelegate : AstDelegate<DrNativeUnsupportedQuery, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public NativeUnsupportedQueryDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrNativeUnsupportedQuery node, TContext ctx) { owner.VisitNativeUnsupportedQuery(node, ctx); }
            protected override void BeforeChildren(DrNativeUnsupportedQuery node, TContext ctx) { owner.BeforeChildrenNativeUnsupportedQuery(node, ctx); }
            protected override void AfterChildren(DrNativeUnsupportedQuery node, TContext ctx) { owner.AfterChildrenNativeUnsupportedQuery(node, ctx); }
            protected override void EnterNode(DrNativeUnsupportedQuery node, TContext ctx) { owner.EnterNodeNativeUnsupportedQuery(node, ctx); }
            protected override void ExitNode(DrNativeUnsupportedQuery node, TContext ctx) { owner.ExitNodeNativeUnsupportedQuery(node, ctx); }
        }
        #endregion // NativeUnsupportedQueryDelegate


        #region NotFilterDelegate
        /// <summary>
        /// Bridge for DrNotFilter nodes. Its default path is Filter, then Compound.
        /// </summary>
        private class NotFilterDelegate : AstDelegate<DrNotFilter, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public NotFilterDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrNotFilter node, TContext ctx) { owner.VisitNotFilter(node, ctx); }
            protected override void BeforeChildren(DrNotFilter node, TContext ctx) { owner.BeforeChildrenNotFilter(node, ctx); }
            protected override void AfterChildren(DrNotFilter node, TContext ctx) { owner.AfterChildrenNotFilter(node, ctx); }
            protected override void EnterNode(DrNotFilter node, TContext ctx) { owner.EnterNodeNotFilter(node, ctx); }
            protected override void ExitNode(DrNotFilter node, TContext ctx) { owner.ExitNodeNotFilter(node, ctx); }
        }
        #endregion // NotFilterDelegate


        #region OrderByAscDelegate
        /// <summary>
        /// Bridge for DrOrderByAsc nodes. Its hooks go to the OrderByColumn hooks, shared with the
        /// descending kind, and from there to the Compound hooks.
        /// </summary>
        private class OrderByAscDelegate : AstDelegate<DrOrderByAsc, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public OrderByAscDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrOrderByAsc node, TContext ctx) { owner.VisitOrderByAsc(node, ctx); }
            protected override void BeforeChildren(DrOrderByAsc node, TContext ctx) { owner.BeforeChildrenOrderByAsc(node, ctx); }
            protected override void AfterChildren(DrOrderByAsc node, TContext ctx) { owner.AfterChildrenOrderByAsc(node, ctx); }
            protected override void EnterNode(DrOrderByAsc node, TContext ctx) { owner.EnterNodeOrderByAsc(node, ctx); }
            protected override void ExitNode(DrOrderByAsc node, TContext ctx) { owner.ExitNodeOrderByAsc(node, ctx); }
        }
        #endregion // OrderByAscDelegate


        #region OrderByDescDelegate
        /// <summary>
        /// Bridge for DrOrderByDesc nodes. Override the Desc hooks to treat descending columns
        /// differently, or the OrderByColumn hooks to treat both directions alike.
        /// </summary>
        private class OrderByDescDelegate : AstDelegate<DrOrderByDesc, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public OrderByDescDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrOrderByDesc node, TContext ctx) { owner.VisitOrderByDesc(node, ctx); }
            protected override void BeforeChildren(DrOrderByDesc node, TContext ctx) { owner.BeforeChildrenOrderByDesc(node, ctx); }
            protected override void AfterChildren(DrOrderByDesc node, TContext ctx) { owner.AfterChildrenOrderByDesc(node, ctx); }
            protected override void EnterNode(DrOrderByDesc node, TContext ctx) { owner.EnterNodeOrderByDesc(node, ctx); }
            protected override void ExitNode(DrOrderByDesc node, TContext ctx) { owner.ExitNodeOrderByDesc(node, ctx); }
        }
        #endregion // OrderByDescDelegate


        #region OrFilterDelegate
        /// <summary>
        /// Bridge for DrOrFilter nodes. Its default path is Filter, then Compound, the same as the
        /// And delegate.
        /// </summary>
        private class OrFilterDelegate : AstDelegate<DrOrFilter, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public OrFilterDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrOrFilter node, TContext ctx) { owner.VisitOrFilter(node, ctx); }
            protected override void BeforeChildren(DrOrFilter node, TContext ctx) { owner.BeforeChildrenOrFilter(node, ctx); }
            protected override void AfterChildren(DrOrFilter node, TContext ctx) { owner.AfterChildrenOrFilter(node, ctx); }
            protected override void EnterNode(DrOrFilter node, TContext ctx) { owner.EnterNodeOrFilter(node, ctx); }
            protected override void ExitNode(DrOrFilter node, TContext ctx) { owner.ExitNodeOrFilter(node, ctx); }
        }
        #endregion // OrFilterDelegate


        #region PostAggregationDelegate
        /// <summary>
        /// Bridge for DrPostAggregation nodes. It does not use the Aggregation hooks; its hooks go
        /// directly to the Compound hooks.
        /// </summary>
        private class PostAggregationDelegate : AstDelegate<DrPostAggregation, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public PostAggregationDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrPostAggregation node, TContext ctx) { owner.VisitPostAggregation(node, ctx); }
            protected override void BeforeChildren(DrPostAggregation node, TContext ctx) { owner.BeforeChildrenPostAggregation(node, ctx); }
            protected override void AfterChildren(DrPostAggregation node, TContext ctx) { owner.AfterChildrenPostAggregation(node, ctx); }
            protected override void EnterNode(DrPostAggregation node, TContext ctx) { owner.EnterNodePostAggregation(node, ctx); }
            protected override void ExitNode(DrPostAggregation node, TContext ctx) { owner.ExitNodePostAggregation(node, ctx); }
        }
        #endregion // PostAggregationDelegate


        #region RegexFilterDelegate
        /// <summary>
        /// Bridge for DrRegexFilter nodes. Its default path is Filter, then Compound.
        /// </summary>
        private class RegexFilterDelegate : AstDelegate<DrRegexFilter, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public RegexFilterDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrRegexFilter node, TContext ctx) { owner.VisitRegexFilter(node, ctx); }
            protected override void BeforeChildren(DrRegexFilter node, TContext ctx) { owner.BeforeChildrenRegexFilter(node, ctx); }
            protected override void AfterChildren(DrRegexFilter node, TContext ctx) { owner.AfterChildrenRegexFilter(node, ctx); }
            protected override void EnterNode(DrRegexFilter node, TContext ctx) { owner.EnterNodeRegexFilter(node, ctx); }
            protected override void ExitNode(DrRegexFilter node, TContext ctx) { owner.ExitNodeRegexFilter(node, ctx); }
        }
        #endregion // RegexFilterDelegate


        #region SelectorFilterDelegate
        /// <summary>
        /// Bridge for DrSelectorFilter nodes. Its default path is Filter, then Compound.
        /// </summary>
        private class SelectorFilterDelegate : AstDelegate<DrSelectorFilter, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public SelectorFilterDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrSelectorFilter node, TContext ctx) { owner.VisitSelectorFilter(node, ctx); }
            protected override void BeforeChildren(DrSelectorFilter node, TContext ctx) { owner.BeforeChildrenSelectorFilter(node, ctx); }
            protected override void AfterChildren(DrSelectorFilter node, TContext ctx) { owner.AfterChildrenSelectorFilter(node, ctx); }
            protected override void EnterNode(DrSelectorFilter node, TContext ctx) { owner.EnterNodeSelectorFilter(node, ctx); }
            protected override void ExitNode(DrSelectorFilter node, TContext ctx) { owner.ExitNodeSelectorFilter(node, ctx); }
        }
        #endregion // SelectorFilterDelegate


        #region SumAggregationDelegate
        /// <summary>
        /// Bridge for DrSumAggregation nodes. Its default path is Aggregation, then Compound.
        /// </summary>
        private class SumAggregationDelegate : AstDelegate<DrSumAggregation, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public SumAggregationDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrSumAggregation node, TContext ctx) { owner.VisitSumAggregation(node, ctx); }
            protected override void BeforeChildren(DrSumAggregation node, TContext ctx) { owner.BeforeChildrenSumAggregation(node, ctx); }
            protected override void AfterChildren(DrSumAggregation node, TContext ctx) { owner.AfterChildrenSumAggregation(node, ctx); }
            protected override void EnterNode(DrSumAggregation node, TContext ctx) { owner.EnterNodeSumAggregation(node, ctx); }
            protected override void ExitNode(DrSumAggregation node, TContext ctx) { owner.ExitNodeSumAggregation(node, ctx); }
        }
        #endregion // SumAggregationDelegate


        #region OverwriteClauseDelegate
        /// <summary>
        /// Bridge for DrOverwriteClause nodes. Its hooks go directly to the Compound hooks.
        /// </summary>
        private class OverwriteClauseDelegate : AstDelegate<DrOverwriteClause, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public OverwriteClauseDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrOverwriteClause node, TContext ctx) { owner.VisitOverwriteClause(node, ctx); }
            protected override void BeforeChildren(DrOverwriteClause node, TContext ctx) { owner.BeforeChildrenOverwriteClause(node, ctx); }
            protected override void AfterChildren(DrOverwriteClause node, TContext ctx) { owner.AfterChildrenOverwriteClause(node, ctx); }
            protected override void EnterNode(DrOverwriteClause node, TContext ctx) { owner.EnterNodeOverwriteClause(node, ctx); }
            protected override void ExitNode(DrOverwriteClause node, TContext ctx) { owner.ExitNodeOverwriteClause(node, ctx); }
        }
        #endregion // OverwriteClauseDelegate


        #region ReplaceStatementDelegate
        /// <summary>
        /// Bridge for DrReplaceStatement nodes. Its hooks end in the inherited
        /// DataManipulationLanguage hooks, and it is the only kind in this class that takes that
        /// route.
        /// </summary>
        private class ReplaceStatementDelegate : AstDelegate<DrReplaceStatement, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public ReplaceStatementDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrReplaceStatement node, TContext ctx) { owner.VisitReplaceStatement(node, ctx); }
            protected override void BeforeChildren(DrReplaceStatement node, TContext ctx) { owner.BeforeChildrenReplaceStatement(node, ctx); }
            protected override void AfterChildren(DrReplaceStatement node, TContext ctx) { owner.AfterChildrenReplaceStatement(node, ctx); }
            protected override void EnterNode(DrReplaceStatement node, TContext ctx) { owner.EnterNodeReplaceStatement(node, ctx); }
            protected override void ExitNode(DrReplaceStatement node, TContext ctx) { owner.ExitNodeReplaceStatement(node, ctx); }
        }
        #endregion // ReplaceStatementDelegate


        #region SetVariableStatementDelegate
        /// <summary>
        /// Bridge for DrSetVariableStatement nodes. Its hooks end in the inherited
        /// TransactionControlLanguage hooks, and it is the only kind in this class that takes that
        /// route.
        /// </summary>
        private class SetVariableStatementDelegate : AstDelegate<DrSetVariableStatement, TContext>
        {
            private readonly DrDelegateProvider<TContext> owner;

            public SetVariableStatementDelegate(DrDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(DrSetVariableStatement node, TContext ctx) { owner.VisitSetVariableStatement(node, ctx); }
            protected override void BeforeChildren(DrSetVariableStatement node, TContext ctx) { owner.BeforeChildrenSetVariableStatement(node, ctx); }
            protected override void AfterChildren(DrSetVariableStatement node, TContext ctx) { owner.AfterChildrenSetVariableStatement(node, ctx); }
            protected override void EnterNode(DrSetVariableStatement node, TContext ctx) { owner.EnterNodeSetVariableStatement(node, ctx); }
            protected override void ExitNode(DrSetVariableStatement node, TContext ctx) { owner.ExitNodeSetVariableStatement(node, ctx); }
        }
        #endregion // SetVariableStatementDelegate

        #endregion // Delegates

        #region Virtual Methods

        /// <summary>
        /// Keyword hooks, the only ones here that fall back to the inherited Atom hooks. Each hook
        /// carries a DelegateRequest attribute naming the dialect language, the node kind and the
        /// phase. These match the delegate that forwards to it. Overriding VisitKeyword without
        /// calling the base version skips the Atom step for keyword nodes only.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrKeyword, VisitorRequest.Visit)]
        protected virtual void VisitKeyword(DrKeyword node, TContext ctx) { this.VisitAtom(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrKeyword, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeyword(DrKeyword node, TContext ctx) { this.BeforeChildrenAtom(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrKeyword, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeyword(DrKeyword node, TContext ctx) { this.AfterChildrenAtom(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrKeyword, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKeyword(DrKeyword node, TContext ctx) { this.EnterNodeAtom(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrKeyword, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKeyword(DrKeyword node, TContext ctx) { this.ExitNodeAtom(node, ctx); }


        /// <summary>
        /// ClusteredBy hooks. Each phase goes to the Compound hook of the same phase. Example: a
        /// Visit on a DrClusteredBy node runs VisitClusteredBy, then VisitCompound, and ends in the
        /// base provider's SqlCompound overload. An override that does not call base stops the
        /// chain at the first step.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrClusteredBy, VisitorRequest.Visit)]
        protected virtual void VisitClusteredBy(DrClusteredBy node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrClusteredBy, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenClusteredBy(DrClusteredBy node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrClusteredBy, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenClusteredBy(DrClusteredBy node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrClusteredBy, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeClusteredBy(DrClusteredBy node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrClusteredBy, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeClusteredBy(DrClusteredBy node, TContext ctx) { this.ExitNodeCompound(node, ctx); }


        /// <summary>
        /// InsertIntoBody hooks. The cast to SqlInsertIntoBody is required: with the node still
        /// typed as DrInsertIntoBody, the call would bind to this same overload and recurse until
        /// the stack overflows. With the cast, this overload no longer applies, so the inherited
        /// SqlInsertIntoBody overload is chosen.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrInsertIntoBody, VisitorRequest.Visit)]
        protected virtual void VisitInsertIntoBody(DrInsertIntoBody node, TContext ctx) { this.VisitInsertIntoBody((SqlInsertIntoBody)node, ctx); }
        /// <summary>
        /// The other four phases follow the same cast pattern. Removing the cast from any one of
        /// them would make that phase call itself endlessly.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrInsertIntoBody, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInsertIntoBody(DrInsertIntoBody node, TContext ctx) { this.BeforeChildrenInsertIntoBody((SqlInsertIntoBody)node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrInsertIntoBody, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInsertIntoBody(DrInsertIntoBody node, TContext ctx) { this.AfterChildrenInsertIntoBody((SqlInsertIntoBody)node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrInsertIntoBody, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInsertIntoBody(DrInsertIntoBody node, TContext ctx) { this.EnterNodeInsertIntoBody((SqlInsertIntoBody)node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrInsertIntoBody, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInsertIntoBody(DrInsertIntoBody node, TContext ctx) { this.ExitNodeInsertIntoBody((SqlInsertIntoBody)node, ctx); }


        /// <summary>
        /// PartitionedBy hooks. They default to the Compound hooks phase by phase and are
        /// independent of the ClusteredBy hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrPartitionedBy, VisitorRequest.Visit)]
        protected virtual void VisitPartitionedBy(DrPartitionedBy node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrPartitionedBy, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionedBy(DrPartitionedBy node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrPartitionedBy, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionedBy(DrPartitionedBy node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrPartitionedBy, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionedBy(DrPartitionedBy node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrPartitionedBy, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionedBy(DrPartitionedBy node, TContext ctx) { this.ExitNodeCompound(node, ctx); }


        /// <summary>
        /// AndFilter hooks, the first of eleven filter kinds whose hooks forward to the Filter
        /// hooks. The Visit path is AndFilterDelegate.Visit, VisitAndFilter, VisitFilter,
        /// VisitCompound, then the base provider. Overriding VisitAndFilter without calling base
        /// removes the last three steps for AND filters alone.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrAndFilter, VisitorRequest.Visit)]
        protected virtual void VisitAndFilter(DrAndFilter node, TContext ctx) { this.VisitFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrAndFilter, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAndFilter(DrAndFilter node, TContext ctx) { this.BeforeChildrenFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrAndFilter, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAndFilter(DrAndFilter node, TContext ctx) { this.AfterChildrenFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrAndFilter, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAndFilter(DrAndFilter node, TContext ctx) { this.EnterNodeFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrAndFilter, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAndFilter(DrAndFilter node, TContext ctx) { this.ExitNodeFilter(node, ctx); }


        /// <summary>
        /// AnyValueAggregation hooks, the first of ten aggregation kinds forwarding to the
        /// Aggregation hooks. Those in turn forward to the Compound hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrAnyValueAggregation, VisitorRequest.Visit)]
        protected virtual void VisitAnyValueAggregation(DrAnyValueAggregation node, TContext ctx) { this.VisitAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrAnyValueAggregation, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnyValueAggregation(DrAnyValueAggregation node, TContext ctx) { this.BeforeChildrenAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrAnyValueAggregation, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnyValueAggregation(DrAnyValueAggregation node, TContext ctx) { this.AfterChildrenAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrAnyValueAggregation, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnyValueAggregation(DrAnyValueAggregation node, TContext ctx) { this.EnterNodeAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrAnyValueAggregation, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnyValueAggregation(DrAnyValueAggregation node, TContext ctx) { this.ExitNodeAggregation(node, ctx); }


        /// <summary>
        /// ApproxCountDistinctAggregation hooks. They take the same Aggregation fallback, and each
        /// phase can be overridden on its own.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrApproxCountDistinctAggregation, VisitorRequest.Visit)]
        protected virtual void VisitApproxCountDistinctAggregation(DrApproxCountDistinctAggregation node, TContext ctx) { this.VisitAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrApproxCountDistinctAggregation, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenApproxCountDistinctAggregation(DrApproxCountDistinctAggregation node, TContext ctx) { this.BeforeChildrenAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrApproxCountDistinctAggregation, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenApproxCountDistinctAggregation(DrApproxCountDistinctAggregation node, TContext ctx) { this.AfterChildrenAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrApproxCountDistinctAggregation, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeApproxCountDistinctAggregation(DrApproxCountDistinctAggregation node, TContext ctx) { this.EnterNodeAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrApproxCountDistinctAggregation, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeApproxCountDistinctAggregation(DrApproxCountDistinctAggregation node, TContext ctx) { this.ExitNodeAggregation(node, ctx); }


        /// <summary>
        /// ContainsFilter hooks, which forward to the Filter hooks. Overriding only
        /// BeforeChildrenContainsFilter leaves the other four phases on the default path, because
        /// every phase has its own hook.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrContainsFilter, VisitorRequest.Visit)]
        protected virtual void VisitContainsFilter(DrContainsFilter node, TContext ctx) { this.VisitFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrContainsFilter, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenContainsFilter(DrContainsFilter node, TContext ctx) { this.BeforeChildrenFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrContainsFilter, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenContainsFilter(DrContainsFilter node, TContext ctx) { this.AfterChildrenFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrContainsFilter, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeContainsFilter(DrContainsFilter node, TContext ctx) { this.EnterNodeFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrContainsFilter, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeContainsFilter(DrContainsFilter node, TContext ctx) { this.ExitNodeFilter(node, ctx); }


        /// <summary>
        /// CountAggregation hooks, which forward to the Aggregation hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrCountAggregation, VisitorRequest.Visit)]
        protected virtual void VisitCountAggregation(DrCountAggregation node, TContext ctx) { this.VisitAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrCountAggregation, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCountAggregation(DrCountAggregation node, TContext ctx) { this.BeforeChildrenAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrCountAggregation, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCountAggregation(DrCountAggregation node, TContext ctx) { this.AfterChildrenAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrCountAggregation, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCountAggregation(DrCountAggregation node, TContext ctx) { this.EnterNodeAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrCountAggregation, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCountAggregation(DrCountAggregation node, TContext ctx) { this.ExitNodeAggregation(node, ctx); }


        /// <summary>
        /// Dimension hooks, which forward directly to the Compound hooks with no category step in
        /// between.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrDimension, VisitorRequest.Visit)]
        protected virtual void VisitDimension(DrDimension node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrDimension, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDimension(DrDimension node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrDimension, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDimension(DrDimension node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrDimension, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDimension(DrDimension node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrDimension, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDimension(DrDimension node, TContext ctx) { this.ExitNodeCompound(node, ctx); }


        /// <summary>
        /// EarliestAggregation hooks, which forward to the Aggregation hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrEarliestAggregation, VisitorRequest.Visit)]
        protected virtual void VisitEarliestAggregation(DrEarliestAggregation node, TContext ctx) { this.VisitAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrEarliestAggregation, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEarliestAggregation(DrEarliestAggregation node, TContext ctx) { this.BeforeChildrenAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrEarliestAggregation, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEarliestAggregation(DrEarliestAggregation node, TContext ctx) { this.AfterChildrenAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrEarliestAggregation, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEarliestAggregation(DrEarliestAggregation node, TContext ctx) { this.EnterNodeAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrEarliestAggregation, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEarliestAggregation(DrEarliestAggregation node, TContext ctx) { this.ExitNodeAggregation(node, ctx); }


        /// <summary>
        /// FilteredAggregation hooks. They call the Aggregation hooks, so by default this kind is
        /// grouped with the aggregations, not the filters.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrFilteredAggregation, VisitorRequest.Visit)]
        protected virtual void VisitFilteredAggregation(DrFilteredAggregation node, TContext ctx) { this.VisitAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrFilteredAggregation, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFilteredAggregation(DrFilteredAggregation node, TContext ctx) { this.BeforeChildrenAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrFilteredAggregation, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFilteredAggregation(DrFilteredAggregation node, TContext ctx) { this.AfterChildrenAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrFilteredAggregation, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFilteredAggregation(DrFilteredAggregation node, TContext ctx) { this.EnterNodeAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrFilteredAggregation, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFilteredAggregation(DrFilteredAggregation node, TContext ctx) { this.ExitNodeAggregation(node, ctx); }


        /// <summary>
        /// Granularity hooks, which forward directly to the Compound hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrGranularity, VisitorRequest.Visit)]
        protected virtual void VisitGranularity(DrGranularity node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrGranularity, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGranularity(DrGranularity node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrGranularity, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGranularity(DrGranularity node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrGranularity, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGranularity(DrGranularity node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrGranularity, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGranularity(DrGranularity node, TContext ctx) { this.ExitNodeCompound(node, ctx); }


        /// <summary>
        /// GreaterThanFilter hooks, which forward to the Filter hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrGreaterThanFilter, VisitorRequest.Visit)]
        protected virtual void VisitGreaterThanFilter(DrGreaterThanFilter node, TContext ctx) { this.VisitFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrGreaterThanFilter, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGreaterThanFilter(DrGreaterThanFilter node, TContext ctx) { this.BeforeChildrenFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrGreaterThanFilter, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGreaterThanFilter(DrGreaterThanFilter node, TContext ctx) { this.AfterChildrenFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrGreaterThanFilter, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGreaterThanFilter(DrGreaterThanFilter node, TContext ctx) { this.EnterNodeFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrGreaterThanFilter, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGreaterThanFilter(DrGreaterThanFilter node, TContext ctx) { this.ExitNodeFilter(node, ctx); }


        /// <summary>
        /// InFilter hooks, which forward to the Filter hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrInFilter, VisitorRequest.Visit)]
        protected virtual void VisitInFilter(DrInFilter node, TContext ctx) { this.VisitFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrInFilter, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInFilter(DrInFilter node, TContext ctx) { this.BeforeChildrenFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrInFilter, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInFilter(DrInFilter node, TContext ctx) { this.AfterChildrenFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrInFilter, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInFilter(DrInFilter node, TContext ctx) { this.EnterNodeFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrInFilter, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInFilter(DrInFilter node, TContext ctx) { this.ExitNodeFilter(node, ctx); }


        /// <summary>
        /// InsensitiveContainsFilter hooks. They forward to the Filter hooks independently of the
        /// ContainsFilter hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrInsensitiveContainsFilter, VisitorRequest.Visit)]
        protected virtual void VisitInsensitiveContainsFilter(DrInsensitiveContainsFilter node, TContext ctx) { this.VisitFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrInsensitiveContainsFilter, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInsensitiveContainsFilter(DrInsensitiveContainsFilter node, TContext ctx) { this.BeforeChildrenFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrInsensitiveContainsFilter, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInsensitiveContainsFilter(DrInsensitiveContainsFilter node, TContext ctx) { this.AfterChildrenFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrInsensitiveContainsFilter, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInsensitiveContainsFilter(DrInsensitiveContainsFilter node, TContext ctx) { this.EnterNodeFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrInsensitiveContainsFilter, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInsensitiveContainsFilter(DrInsensitiveContainsFilter node, TContext ctx) { this.ExitNodeFilter(node, ctx); }


        /// <summary>
        /// Interval hooks, which forward directly to the Compound hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrInterval, VisitorRequest.Visit)]
        protected virtual void VisitInterval(DrInterval node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrInterval, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInterval(DrInterval node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrInterval, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInterval(DrInterval node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrInterval, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInterval(DrInterval node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrInterval, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInterval(DrInterval node, TContext ctx) { this.ExitNodeCompound(node, ctx); }


        /// <summary>
        /// JavascriptAggregation hooks, which forward to the Aggregation hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrJavascriptAggregation, VisitorRequest.Visit)]
        protected virtual void VisitJavascriptAggregation(DrJavascriptAggregation node, TContext ctx) { this.VisitAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrJavascriptAggregation, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJavascriptAggregation(DrJavascriptAggregation node, TContext ctx) { this.BeforeChildrenAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrJavascriptAggregation, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJavascriptAggregation(DrJavascriptAggregation node, TContext ctx) { this.AfterChildrenAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrJavascriptAggregation, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJavascriptAggregation(DrJavascriptAggregation node, TContext ctx) { this.EnterNodeAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrJavascriptAggregation, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJavascriptAggregation(DrJavascriptAggregation node, TContext ctx) { this.ExitNodeAggregation(node, ctx); }


        /// <summary>
        /// LatestAggregation hooks, which forward to the Aggregation hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrLatestAggregation, VisitorRequest.Visit)]
        protected virtual void VisitLatestAggregation(DrLatestAggregation node, TContext ctx) { this.VisitAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrLatestAggregation, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLatestAggregation(DrLatestAggregation node, TContext ctx) { this.BeforeChildrenAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrLatestAggregation, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLatestAggregation(DrLatestAggregation node, TContext ctx) { this.AfterChildrenAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrLatestAggregation, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLatestAggregation(DrLatestAggregation node, TContext ctx) { this.EnterNodeAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrLatestAggregation, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLatestAggregation(DrLatestAggregation node, TContext ctx) { this.ExitNodeAggregation(node, ctx); }


        /// <summary>
        /// LessThanFilter hooks, which forward to the Filter hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrLessThanFilter, VisitorRequest.Visit)]
        protected virtual void VisitLessThanFilter(DrLessThanFilter node, TContext ctx) { this.VisitFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrLessThanFilter, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLessThanFilter(DrLessThanFilter node, TContext ctx) { this.BeforeChildrenFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrLessThanFilter, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLessThanFilter(DrLessThanFilter node, TContext ctx) { this.AfterChildrenFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrLessThanFilter, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLessThanFilter(DrLessThanFilter node, TContext ctx) { this.EnterNodeFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrLessThanFilter, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLessThanFilter(DrLessThanFilter node, TContext ctx) { this.ExitNodeFilter(node, ctx); }


        /// <summary>
        /// LikeFilter hooks, which forward to the Filter hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrLikeFilter, VisitorRequest.Visit)]
        protected virtual void VisitLikeFilter(DrLikeFilter node, TContext ctx) { this.VisitFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrLikeFilter, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLikeFilter(DrLikeFilter node, TContext ctx) { this.BeforeChildrenFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrLikeFilter, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLikeFilter(DrLikeFilter node, TContext ctx) { this.AfterChildrenFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrLikeFilter, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLikeFilter(DrLikeFilter node, TContext ctx) { this.EnterNodeFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrLikeFilter, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLikeFilter(DrLikeFilter node, TContext ctx) { this.ExitNodeFilter(node, ctx); }


        /// <summary>
        /// LimitSpec hooks, which forward directly to the Compound hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrLimitSpec, VisitorRequest.Visit)]
        protected virtual void VisitLimitSpec(DrLimitSpec node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrLimitSpec, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLimitSpec(DrLimitSpec node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrLimitSpec, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLimitSpec(DrLimitSpec node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrLimitSpec, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLimitSpec(DrLimitSpec node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrLimitSpec, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLimitSpec(DrLimitSpec node, TContext ctx) { this.ExitNodeCompound(node, ctx); }


        /// <summary>
        /// MaxAggregation hooks, which forward to the Aggregation hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrMaxAggregation, VisitorRequest.Visit)]
        protected virtual void VisitMaxAggregation(DrMaxAggregation node, TContext ctx) { this.VisitAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrMaxAggregation, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMaxAggregation(DrMaxAggregation node, TContext ctx) { this.BeforeChildrenAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrMaxAggregation, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMaxAggregation(DrMaxAggregation node, TContext ctx) { this.AfterChildrenAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrMaxAggregation, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMaxAggregation(DrMaxAggregation node, TContext ctx) { this.EnterNodeAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrMaxAggregation, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMaxAggregation(DrMaxAggregation node, TContext ctx) { this.ExitNodeAggregation(node, ctx); }


        /// <summary>
        /// MinAggregation hooks, which forward to the Aggregation hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrMinAggregation, VisitorRequest.Visit)]
        protected virtual void VisitMinAggregation(DrMinAggregation node, TContext ctx) { this.VisitAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrMinAggregation, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMinAggregation(DrMinAggregation node, TContext ctx) { this.BeforeChildrenAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrMinAggregation, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMinAggregation(DrMinAggregation node, TContext ctx) { this.AfterChildrenAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrMinAggregation, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMinAggregation(DrMinAggregation node, TContext ctx) { this.EnterNodeAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrMinAggregation, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMinAggregation(DrMinAggregation node, TContext ctx) { this.ExitNodeAggregation(node, ctx); }


        /// <summary>
        /// NativeAggregationQuery hooks, the first of four native query kinds forwarding to the
        /// Stat hooks. The Visit path is VisitNativeAggregationQuery, then VisitStat, ending in the
        /// base provider's SqlStat overload. The Aggregation and Compound hooks of this class are
        /// not involved.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNativeAggregationQuery, VisitorRequest.Visit)]
        protected virtual void VisitNativeAggregationQuery(DrNativeAggregationQuery node, TContext ctx) { this.VisitStat(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNativeAggregationQuery, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNativeAggregationQuery(DrNativeAggregationQuery node, TContext ctx) { this.BeforeChildrenStat(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNativeAggregationQuery, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNativeAggregationQuery(DrNativeAggregationQuery node, TContext ctx) { this.AfterChildrenStat(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNativeAggregationQuery, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNativeAggregationQuery(DrNativeAggregationQuery node, TContext ctx) { this.EnterNodeStat(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNativeAggregationQuery, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNativeAggregationQuery(DrNativeAggregationQuery node, TContext ctx) { this.ExitNodeStat(node, ctx); }


        /// <summary>
        /// NativeScanQuery hooks, which forward to the Stat hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNativeScanQuery, VisitorRequest.Visit)]
        protected virtual void VisitNativeScanQuery(DrNativeScanQuery node, TContext ctx) { this.VisitStat(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNativeScanQuery, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNativeScanQuery(DrNativeScanQuery node, TContext ctx) { this.BeforeChildrenStat(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNativeScanQuery, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNativeScanQuery(DrNativeScanQuery node, TContext ctx) { this.AfterChildrenStat(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNativeScanQuery, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNativeScanQuery(DrNativeScanQuery node, TContext ctx) { this.EnterNodeStat(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNativeScanQuery, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNativeScanQuery(DrNativeScanQuery node, TContext ctx) { this.ExitNodeStat(node, ctx); }


        /// <summary>
        /// NativeSearchQuery hooks, which forward to the Stat hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNativeSearchQuery, VisitorRequest.Visit)]
        protected virtual void VisitNativeSearchQuery(DrNativeSearchQuery node, TContext ctx) { this.VisitStat(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNativeSearchQuery, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNativeSearchQuery(DrNativeSearchQuery node, TContext ctx) { this.BeforeChildrenStat(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNativeSearchQuery, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNativeSearchQuery(DrNativeSearchQuery node, TContext ctx) { this.AfterChildrenStat(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNativeSearchQuery, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNativeSearchQuery(DrNativeSearchQuery node, TContext ctx) { this.EnterNodeStat(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNativeSearchQuery, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNativeSearchQuery(DrNativeSearchQuery node, TContext ctx) { this.ExitNodeStat(node, ctx); }


        /// <summary>
        /// NativeUnsupportedQuery hooks. They forward to the Stat hooks like the other native query
        /// kinds, with no separate handling here.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNativeUnsupportedQuery, VisitorRequest.Visit)]
        protected virtual void VisitNativeUnsupportedQuery(DrNativeUnsupportedQuery node, TContext ctx) { this.VisitStat(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNativeUnsupportedQuery, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNativeUnsupportedQuery(DrNativeUnsupportedQuery node, TContext ctx) { this.BeforeChildrenStat(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNativeUnsupportedQuery, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNativeUnsupportedQuery(DrNativeUnsupportedQuery node, TContext ctx) { this.AfterChildrenStat(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNativeUnsupportedQuery, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNativeUnsupportedQuery(DrNativeUnsupportedQuery node, TContext ctx) { this.EnterNodeStat(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNativeUnsupportedQuery, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNativeUnsupportedQuery(DrNativeUnsupportedQuery node, TContext ctx) { this.ExitNodeStat(node, ctx); }


        /// <summary>
        /// NotFilter hooks, which forward to the Filter hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNotFilter, VisitorRequest.Visit)]
        protected virtual void VisitNotFilter(DrNotFilter node, TContext ctx) { this.VisitFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNotFilter, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNotFilter(DrNotFilter node, TContext ctx) { this.BeforeChildrenFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNotFilter, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNotFilter(DrNotFilter node, TContext ctx) { this.AfterChildrenFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNotFilter, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNotFilter(DrNotFilter node, TContext ctx) { this.EnterNodeFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrNotFilter, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNotFilter(DrNotFilter node, TContext ctx) { this.ExitNodeFilter(node, ctx); }


        /// <summary>
        /// OrderByAsc hooks, which forward to the OrderByColumn hooks shared with the descending
        /// kind.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOrderByAsc, VisitorRequest.Visit)]
        protected virtual void VisitOrderByAsc(DrOrderByAsc node, TContext ctx) { this.VisitOrderByColumn(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOrderByAsc, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOrderByAsc(DrOrderByAsc node, TContext ctx) { this.BeforeChildrenOrderByColumn(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOrderByAsc, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOrderByAsc(DrOrderByAsc node, TContext ctx) { this.AfterChildrenOrderByColumn(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOrderByAsc, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOrderByAsc(DrOrderByAsc node, TContext ctx) { this.EnterNodeOrderByColumn(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOrderByAsc, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOrderByAsc(DrOrderByAsc node, TContext ctx) { this.ExitNodeOrderByColumn(node, ctx); }


        /// <summary>
        /// OrderByDesc hooks, which forward to the OrderByColumn hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOrderByDesc, VisitorRequest.Visit)]
        protected virtual void VisitOrderByDesc(DrOrderByDesc node, TContext ctx) { this.VisitOrderByColumn(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOrderByDesc, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOrderByDesc(DrOrderByDesc node, TContext ctx) { this.BeforeChildrenOrderByColumn(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOrderByDesc, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOrderByDesc(DrOrderByDesc node, TContext ctx) { this.AfterChildrenOrderByColumn(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOrderByDesc, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOrderByDesc(DrOrderByDesc node, TContext ctx) { this.EnterNodeOrderByColumn(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOrderByDesc, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOrderByDesc(DrOrderByDesc node, TContext ctx) { this.ExitNodeOrderByColumn(node, ctx); }


        /// <summary>
        /// OrFilter hooks, which forward to the Filter hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOrFilter, VisitorRequest.Visit)]
        protected virtual void VisitOrFilter(DrOrFilter node, TContext ctx) { this.VisitFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOrFilter, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOrFilter(DrOrFilter node, TContext ctx) { this.BeforeChildrenFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOrFilter, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOrFilter(DrOrFilter node, TContext ctx) { this.AfterChildrenFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOrFilter, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOrFilter(DrOrFilter node, TContext ctx) { this.EnterNodeFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOrFilter, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOrFilter(DrOrFilter node, TContext ctx) { this.ExitNodeFilter(node, ctx); }


        /// <summary>
        /// PostAggregation hooks, which forward directly to the Compound hooks and bypass the
        /// Aggregation hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrPostAggregation, VisitorRequest.Visit)]
        protected virtual void VisitPostAggregation(DrPostAggregation node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrPostAggregation, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPostAggregation(DrPostAggregation node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrPostAggregation, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPostAggregation(DrPostAggregation node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrPostAggregation, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePostAggregation(DrPostAggregation node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrPostAggregation, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePostAggregation(DrPostAggregation node, TContext ctx) { this.ExitNodeCompound(node, ctx); }


        /// <summary>
        /// RegexFilter hooks, which forward to the Filter hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrRegexFilter, VisitorRequest.Visit)]
        protected virtual void VisitRegexFilter(DrRegexFilter node, TContext ctx) { this.VisitFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrRegexFilter, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRegexFilter(DrRegexFilter node, TContext ctx) { this.BeforeChildrenFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrRegexFilter, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRegexFilter(DrRegexFilter node, TContext ctx) { this.AfterChildrenFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrRegexFilter, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRegexFilter(DrRegexFilter node, TContext ctx) { this.EnterNodeFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrRegexFilter, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRegexFilter(DrRegexFilter node, TContext ctx) { this.ExitNodeFilter(node, ctx); }


        /// <summary>
        /// SelectorFilter hooks, which forward to the Filter hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrSelectorFilter, VisitorRequest.Visit)]
        protected virtual void VisitSelectorFilter(DrSelectorFilter node, TContext ctx) { this.VisitFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrSelectorFilter, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSelectorFilter(DrSelectorFilter node, TContext ctx) { this.BeforeChildrenFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrSelectorFilter, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSelectorFilter(DrSelectorFilter node, TContext ctx) { this.AfterChildrenFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrSelectorFilter, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSelectorFilter(DrSelectorFilter node, TContext ctx) { this.EnterNodeFilter(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrSelectorFilter, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSelectorFilter(DrSelectorFilter node, TContext ctx) { this.ExitNodeFilter(node, ctx); }


        /// <summary>
        /// SumAggregation hooks, which forward to the Aggregation hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrSumAggregation, VisitorRequest.Visit)]
        protected virtual void VisitSumAggregation(DrSumAggregation node, TContext ctx) { this.VisitAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrSumAggregation, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSumAggregation(DrSumAggregation node, TContext ctx) { this.BeforeChildrenAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrSumAggregation, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSumAggregation(DrSumAggregation node, TContext ctx) { this.AfterChildrenAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrSumAggregation, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSumAggregation(DrSumAggregation node, TContext ctx) { this.EnterNodeAggregation(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrSumAggregation, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSumAggregation(DrSumAggregation node, TContext ctx) { this.ExitNodeAggregation(node, ctx); }


        /// <summary>
        /// OverwriteClause hooks, which forward directly to the Compound hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOverwriteClause, VisitorRequest.Visit)]
        protected virtual void VisitOverwriteClause(DrOverwriteClause node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOverwriteClause, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOverwriteClause(DrOverwriteClause node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOverwriteClause, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOverwriteClause(DrOverwriteClause node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOverwriteClause, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOverwriteClause(DrOverwriteClause node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOverwriteClause, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOverwriteClause(DrOverwriteClause node, TContext ctx) { this.ExitNodeCompound(node, ctx); }


        /// <summary>
        /// ReplaceStatement hooks. They forward to the inherited DataManipulationLanguage hooks, so
        /// this kind does not pass through this class's Compound hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrReplaceStatement, VisitorRequest.Visit)]
        protected virtual void VisitReplaceStatement(DrReplaceStatement node, TContext ctx) { this.VisitDataManipulationLanguage(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrReplaceStatement, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReplaceStatement(DrReplaceStatement node, TContext ctx) { this.BeforeChildrenDataManipulationLanguage(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrReplaceStatement, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReplaceStatement(DrReplaceStatement node, TContext ctx) { this.AfterChildrenDataManipulationLanguage(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrReplaceStatement, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReplaceStatement(DrReplaceStatement node, TContext ctx) { this.EnterNodeDataManipulationLanguage(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrReplaceStatement, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReplaceStatement(DrReplaceStatement node, TContext ctx) { this.ExitNodeDataManipulationLanguage(node, ctx); }


        /// <summary>
        /// SetVariableStatement hooks, which forward to the inherited TransactionControlLanguage
        /// hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrSetVariableStatement, VisitorRequest.Visit)]
        protected virtual void VisitSetVariableStatement(DrSetVariableStatement node, TContext ctx) { this.VisitTransactionControlLanguage(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrSetVariableStatement, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetVariableStatement(DrSetVariableStatement node, TContext ctx) { this.BeforeChildrenTransactionControlLanguage(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrSetVariableStatement, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetVariableStatement(DrSetVariableStatement node, TContext ctx) { this.AfterChildrenTransactionControlLanguage(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrSetVariableStatement, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetVariableStatement(DrSetVariableStatement node, TContext ctx) { this.EnterNodeTransactionControlLanguage(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrSetVariableStatement, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetVariableStatement(DrSetVariableStatement node, TContext ctx) { this.ExitNodeTransactionControlLanguage(node, ctx); }


        /// <summary>
        /// Compound hooks for DrCompound. The cast to SqlCompound keeps these from calling
        /// themselves: with the DrCompound static type, the call would bind to this same overload
        /// and recurse without end. Several direct kinds and the Filter, Aggregation and
        /// OrderByColumn hooks forward to VisitCompound, so a change here can reach many kinds at
        /// once.
        /// </summary>
        [DelegateRequest((byte)DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrCompound, VisitorRequest.Visit)]
        protected virtual void VisitCompound(DrCompound node, TContext ctx) { this.VisitCompound((SqlCompound)node, ctx); }
        /// <summary>
        /// Each remaining phase repeats the cast, so that it binds to the inherited SqlCompound
        /// overload for the same phase.
        /// </summary>
        [DelegateRequest((byte)DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrCompound, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompound(DrCompound node, TContext ctx) { this.BeforeChildrenCompound((SqlCompound)node, ctx); }
        [DelegateRequest((byte)DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrCompound, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompound(DrCompound node, TContext ctx) { this.AfterChildrenCompound((SqlCompound)node, ctx); }
        [DelegateRequest((byte)DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrCompound, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompound(DrCompound node, TContext ctx) { this.EnterNodeCompound((SqlCompound)node, ctx); }
        [DelegateRequest((byte)DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrCompound, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompound(DrCompound node, TContext ctx) { this.ExitNodeCompound((SqlCompound)node, ctx); }


        /// <summary>
        /// Stat hooks for DrStat. As with the Compound hooks, the cast to SqlStat selects the
        /// inherited overload and prevents self-recursion. The four native query kinds arrive here
        /// by default.
        /// </summary>
        [DelegateRequest((byte)DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrStat, VisitorRequest.Visit)]
        protected virtual void VisitStat(DrStat node, TContext ctx) { this.VisitStat((SqlStat)node, ctx); }
        [DelegateRequest((byte)DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrStat, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStat(DrStat node, TContext ctx) { this.BeforeChildrenStat((SqlStat)node, ctx); }
        [DelegateRequest((byte)DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrStat, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStat(DrStat node, TContext ctx) { this.AfterChildrenStat((SqlStat)node, ctx); }
        [DelegateRequest((byte)DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrStat, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStat(DrStat node, TContext ctx) { this.EnterNodeStat((SqlStat)node, ctx); }
        [DelegateRequest((byte)DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrStat, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStat(DrStat node, TContext ctx) { this.ExitNodeStat((SqlStat)node, ctx); }


        /// <summary>
        /// Aggregation hooks shared by the ten aggregation kinds; they forward to the Compound
        /// hooks. Overriding VisitAggregation intercepts Visit for every aggregation kind whose own
        /// Visit hook still calls it.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrAggregation, VisitorRequest.Visit)]
        protected virtual void VisitAggregation(DrAggregation node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrAggregation, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAggregation(DrAggregation node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrAggregation, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAggregation(DrAggregation node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrAggregation, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAggregation(DrAggregation node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrAggregation, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAggregation(DrAggregation node, TContext ctx) { this.ExitNodeCompound(node, ctx); }


        /// <summary>
        /// Filter hooks shared by the eleven filter kinds; they forward to the Compound hooks.
        /// Example: with only VisitFilter overridden, a DrLikeFilter Visit runs VisitLikeFilter and
        /// then the override. It reaches VisitCompound only if the override calls base.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrFilter, VisitorRequest.Visit)]
        protected virtual void VisitFilter(DrFilter node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrFilter, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFilter(DrFilter node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrFilter, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFilter(DrFilter node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrFilter, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFilter(DrFilter node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrFilter, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFilter(DrFilter node, TContext ctx) { this.ExitNodeCompound(node, ctx); }


        /// <summary>
        /// OrderByColumn hooks shared by the ascending and descending kinds; they forward to the
        /// Compound hooks.
        /// </summary>
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOrderByColumn, VisitorRequest.Visit)]
        protected virtual void VisitOrderByColumn(DrOrderByColumn node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOrderByColumn, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOrderByColumn(DrOrderByColumn node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOrderByColumn, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOrderByColumn(DrOrderByColumn node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOrderByColumn, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOrderByColumn(DrOrderByColumn node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(DrDelegateProviderIdentifiers.Language, (int)DrExtent.DrOrderByColumn, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOrderByColumn(DrOrderByColumn node, TContext ctx) { this.ExitNodeCompound(node, ctx); }

        #endregion // Virtual Methods
    }
}
