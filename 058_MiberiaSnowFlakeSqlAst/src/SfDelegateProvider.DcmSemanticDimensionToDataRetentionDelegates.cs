/*
 * Routes tree-walk callbacks for a set of Snowflake-dialect AST node types back into the enclosing
 * SfDelegateProvider. Each nested class derives from AstDelegate, bound to one node type and the
 * provider's TContext. Most of them keep the provider in a readonly owner field set by the
 * constructor, and override Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode so that
 * each hook calls the provider method named after that hook and node type, passing the same node
 * and context. The delegates hold no state except that provider reference, so anything a walk must
 * remember lives in the TContext value or in the provider. The AstDelegate base decides when each
 * hook fires; these classes only choose which provider method receives it, and the CreateSchema
 * delegate is the only one that hands its node on under a different type.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        private partial class DcmSemanticDimensionDelegate : AstDelegate<SfDcmSemanticDimension, TContext>
        {
            /// <summary>
            /// Enter hook for an SfDcmSemanticDimension node. It does no work of its own and passes
            /// the node and context straight to the provider reached through owner, so whatever the
            /// walk should do on entering such a node belongs in EnterNodeDcmSemanticDimension.
            /// </summary>
            protected override void EnterNode(SfDcmSemanticDimension node, TContext ctx)
            {
                // Both casts restate the types the parameters already have, so the call binds to
                // the same provider method the uncast call in ExitNode below would reach. A null
                // node or context is passed on unchecked.
                owner.EnterNodeDcmSemanticDimension(
                    (SfDcmSemanticDimension)node, (TContext)ctx);
            }

            /// <summary>
            /// Counterpart of the enter hook: leaving an SfDcmSemanticDimension node is reported to
            /// ExitNodeDcmSemanticDimension with the very same node and context objects.
            /// </summary>
            protected override void ExitNode(SfDcmSemanticDimension node, TContext ctx)
            {
                owner.ExitNodeDcmSemanticDimension(
                    node, ctx);
            }
        }

        /// <summary>
        /// Binds SfDcmSemanticDimensions nodes to the provider. The AstDelegate base invokes the
        /// five overridden hooks during a walk, and each one forwards to the provider method whose
        /// name joins the hook name with DcmSemanticDimensions, so the behaviour for this node type
        /// lives in the provider, not here.
        /// </summary>
        private class DcmSemanticDimensionsDelegate : AstDelegate<SfDcmSemanticDimensions, TContext>
        {
            /// <summary>
            /// The provider that receives every callback. Being readonly, it is fixed for the
            /// delegate's lifetime, and because the class is nested inside the provider it can call
            /// the provider's non-public members. A null owner would not fail at construction, only
            /// at the first hook, with a NullReferenceException.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// Takes the provider to call back and a VisitorRequest. C# runs the AstDelegate base
            /// constructor with that request first, then owner is assigned.
            /// </summary>
            public DcmSemanticDimensionsDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// All five overrides below follow one rule: pass the node and context through
            /// unchanged and add nothing. Renaming a provider hook therefore means renaming the
            /// call here as well, or the build fails.
            /// </summary>
            protected override void Visit(SfDcmSemanticDimensions node, TContext ctx)
            {
                owner.VisitDcmSemanticDimensions(node, ctx);
            }

            /// <summary>
            /// The children hooks and the enter/exit hooks each go to a separate provider method,
            /// so the behaviour for one of them can change without touching the others.
            /// </summary>
            protected override void BeforeChildren(SfDcmSemanticDimensions node, TContext ctx)
            {
                owner.BeforeChildrenDcmSemanticDimensions(
                    node, ctx);
            }

            protected override void AfterChildren(SfDcmSemanticDimensions node, TContext ctx)
            {
                owner.AfterChildrenDcmSemanticDimensions(
                    node, ctx);
            }

            protected override void EnterNode(SfDcmSemanticDimensions node, TContext ctx)
            {
                owner.EnterNodeDcmSemanticDimensions(
                    node, ctx);
            }

            protected override void ExitNode(SfDcmSemanticDimensions node, TContext ctx)
            {
                owner.ExitNodeDcmSemanticDimensions(
                    node, ctx);
            }
        }

        /// <summary>
        /// The same routing for SfDcmSemanticMetric. The delegate keeps no per-node state, so
        /// anything one hook must leave for a later one has to go into ctx or into the provider.
        /// </summary>
        private class DcmSemanticMetricDelegate : AstDelegate<SfDcmSemanticMetric, TContext>
        {
            /// <summary>
            /// Set once in the constructor and read by every hook; it is the only field the
            /// delegate has.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// The provider and the request are taken in this order by every delegate constructor
            /// here, so code building delegates can treat them alike.
            /// </summary>
            public DcmSemanticMetricDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit forwards to VisitDcmSemanticMetric with the arguments as given; no filtering
            /// by node content happens at this level.
            /// </summary>
            protected override void Visit(SfDcmSemanticMetric node, TContext ctx)
            {
                owner.VisitDcmSemanticMetric(node, ctx);
            }

            protected override void BeforeChildren(SfDcmSemanticMetric node, TContext ctx)
            {
                owner.BeforeChildrenDcmSemanticMetric(node, ctx);
            }

            protected override void AfterChildren(SfDcmSemanticMetric node, TContext ctx)
            {
                owner.AfterChildrenDcmSemanticMetric(node, ctx);
            }

            protected override void EnterNode(SfDcmSemanticMetric node, TContext ctx)
            {
                owner.EnterNodeDcmSemanticMetric(node, ctx);
            }

            protected override void ExitNode(SfDcmSemanticMetric node, TContext ctx)
            {
                owner.ExitNodeDcmSemanticMetric(node, ctx);
            }
        }

        /// <summary>
        /// Routes SfDcmSemanticMetrics hooks to the provider. The overrides return void, so as far
        /// as these calls go the provider can affect the walk only through changes to ctx, the node
        /// or its own state.
        /// </summary>
        private class DcmSemanticMetricsDelegate : AstDelegate<SfDcmSemanticMetrics, TContext>
        {
            /// <summary>
            /// Holds the provider for all five hooks; readonly keeps a delegate tied to the
            /// provider it was created with.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is handed unchanged to the AstDelegate base; this class neither reads
            /// nor stores it.
            /// </summary>
            public DcmSemanticMetricsDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfDcmSemanticMetrics node, TContext ctx)
            {
                owner.VisitDcmSemanticMetrics(node, ctx);
            }

            protected override void BeforeChildren(SfDcmSemanticMetrics node, TContext ctx)
            {
                owner.BeforeChildrenDcmSemanticMetrics(node, ctx);
            }

            protected override void AfterChildren(SfDcmSemanticMetrics node, TContext ctx)
            {
                owner.AfterChildrenDcmSemanticMetrics(node, ctx);
            }

            protected override void EnterNode(SfDcmSemanticMetrics node, TContext ctx)
            {
                owner.EnterNodeDcmSemanticMetrics(node, ctx);
            }

            protected override void ExitNode(SfDcmSemanticMetrics node, TContext ctx)
            {
                owner.ExitNodeDcmSemanticMetrics(node, ctx);
            }
        }

        /// <summary>
        /// Routes SfDcmSemanticRelationship hooks. A new node type can be wired the same way: an
        /// AstDelegate subclass for the type, an owner field with this constructor, and five
        /// overrides calling matching provider methods.
        /// </summary>
        private class DcmSemanticRelationshipDelegate : AstDelegate<SfDcmSemanticRelationship, TContext>
        {
            /// <summary>
            /// Provider reference used by each override below; it is never reassigned after
            /// construction.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            public DcmSemanticRelationshipDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node is passed on exactly as received, with no copy, null check or wrapping, so
            /// a null node reaches VisitDcmSemanticRelationship as null.
            /// </summary>
            protected override void Visit(SfDcmSemanticRelationship node, TContext ctx)
            {
                owner.VisitDcmSemanticRelationship(node, ctx);
            }

            protected override void BeforeChildren(SfDcmSemanticRelationship node, TContext ctx)
            {
                owner.BeforeChildrenDcmSemanticRelationship(
                    node, ctx);
            }

            protected override void AfterChildren(SfDcmSemanticRelationship node, TContext ctx)
            {
                owner.AfterChildrenDcmSemanticRelationship(
                    node, ctx);
            }

            protected override void EnterNode(SfDcmSemanticRelationship node, TContext ctx)
            {
                owner.EnterNodeDcmSemanticRelationship(
                    node, ctx);
            }

            protected override void ExitNode(SfDcmSemanticRelationship node, TContext ctx)
            {
                owner.ExitNodeDcmSemanticRelationship(
                    node, ctx);
            }
        }

        /// <summary>
        /// Routes SfDcmSemanticRelationships hooks to the provider methods suffixed
        /// DcmSemanticRelationships; the class decides nothing itself.
        /// </summary>
        private class DcmSemanticRelationshipsDelegate : AstDelegate<SfDcmSemanticRelationships, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// Like the other constructors here, it only stores the provider after the base has
            /// taken the request, and does no validation.
            /// </summary>
            public DcmSemanticRelationshipsDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfDcmSemanticRelationships node, TContext ctx)
            {
                owner.VisitDcmSemanticRelationships(node, ctx);
            }

            /// <summary>
            /// Before and after the children, the provider is called with the same node and context
            /// objects, so it can pair work done in BeforeChildren with work done in AfterChildren
            /// through ctx.
            /// </summary>
            protected override void BeforeChildren(SfDcmSemanticRelationships node, TContext ctx)
            {
                owner.BeforeChildrenDcmSemanticRelationships(
                    node, ctx);
            }

            protected override void AfterChildren(SfDcmSemanticRelationships node, TContext ctx)
            {
                owner.AfterChildrenDcmSemanticRelationships(
                    node, ctx);
            }

            protected override void EnterNode(SfDcmSemanticRelationships node, TContext ctx)
            {
                owner.EnterNodeDcmSemanticRelationships(
                    node, ctx);
            }

            protected override void ExitNode(SfDcmSemanticRelationships node, TContext ctx)
            {
                owner.ExitNodeDcmSemanticRelationships(
                    node, ctx);
            }
        }

        /// <summary>
        /// Routes SfDcmSemanticTable hooks. Each override is a single call, so the order in which
        /// the hooks run is whatever the AstDelegate base imposes.
        /// </summary>
        private class DcmSemanticTableDelegate : AstDelegate<SfDcmSemanticTable, TContext>
        {
            /// <summary>
            /// The provider whose TableSemantic-specific methods are called; its TContext matches
            /// the delegate's, so ctx passes through without conversion.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            public DcmSemanticTableDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfDcmSemanticTable node, TContext ctx)
            {
                owner.VisitDcmSemanticTable(node, ctx);
            }

            protected override void BeforeChildren(SfDcmSemanticTable node, TContext ctx)
            {
                owner.BeforeChildrenDcmSemanticTable(node, ctx);
            }

            protected override void AfterChildren(SfDcmSemanticTable node, TContext ctx)
            {
                owner.AfterChildrenDcmSemanticTable(node, ctx);
            }

            protected override void EnterNode(SfDcmSemanticTable node, TContext ctx)
            {
                owner.EnterNodeDcmSemanticTable(node, ctx);
            }

            protected override void ExitNode(SfDcmSemanticTable node, TContext ctx)
            {
                owner.ExitNodeDcmSemanticTable(node, ctx);
            }
        }

        /// <summary>
        /// Routes SfDcmSemanticTables hooks to the provider in the same one-call-per-hook form as
        /// the other delegates.
        /// </summary>
        private class DcmSemanticTablesDelegate : AstDelegate<SfDcmSemanticTables, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DcmSemanticTablesDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitDcmSemanticTables; what a visit means for this node type is decided
            /// entirely by that provider method.
            /// </summary>
            protected override void Visit(SfDcmSemanticTables node, TContext ctx)
            {
                owner.VisitDcmSemanticTables(node, ctx);
            }

            protected override void BeforeChildren(SfDcmSemanticTables node, TContext ctx)
            {
                owner.BeforeChildrenDcmSemanticTables(node, ctx);
            }

            protected override void AfterChildren(SfDcmSemanticTables node, TContext ctx)
            {
                owner.AfterChildrenDcmSemanticTables(node, ctx);
            }

            protected override void EnterNode(SfDcmSemanticTables node, TContext ctx)
            {
                owner.EnterNodeDcmSemanticTables(node, ctx);
            }

            protected override void ExitNode(SfDcmSemanticTables node, TContext ctx)
            {
                owner.ExitNodeDcmSemanticTables(node, ctx);
            }
        }

        /// <summary>
        /// Routes SfDcmTableColumn hooks to the provider, with node and context unchanged.
        /// </summary>
        private class DcmTableColumnDelegate : AstDelegate<SfDcmTableColumn, TContext>
        {
            /// <summary>
            /// Readonly provider reference; all five overrides depend on it being non-null.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            public DcmTableColumnDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfDcmTableColumn node, TContext ctx)
            {
                owner.VisitDcmTableColumn(node, ctx);
            }

            protected override void BeforeChildren(SfDcmTableColumn node, TContext ctx)
            {
                owner.BeforeChildrenDcmTableColumn(node, ctx);
            }

            protected override void AfterChildren(SfDcmTableColumn node, TContext ctx)
            {
                owner.AfterChildrenDcmTableColumn(node, ctx);
            }

            /// <summary>
            /// The enter and exit calls are kept separate from Visit, so the provider can react to
            /// entering and leaving a column node apart from visiting it.
            /// </summary>
            protected override void EnterNode(SfDcmTableColumn node, TContext ctx)
            {
                owner.EnterNodeDcmTableColumn(node, ctx);
            }

            protected override void ExitNode(SfDcmTableColumn node, TContext ctx)
            {
                owner.ExitNodeDcmTableColumn(node, ctx);
            }
        }

        /// <summary>
        /// Routes SfDcmTableColumns hooks to the provider's DcmTableColumns methods.
        /// </summary>
        private class DcmTableColumnsDelegate : AstDelegate<SfDcmTableColumns, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider after the base constructor has received the request; the
            /// delegate stays usable only as long as that provider is.
            /// </summary>
            public DcmTableColumnsDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfDcmTableColumns node, TContext ctx)
            {
                owner.VisitDcmTableColumns(node, ctx);
            }

            protected override void BeforeChildren(SfDcmTableColumns node, TContext ctx)
            {
                owner.BeforeChildrenDcmTableColumns(node, ctx);
            }

            protected override void AfterChildren(SfDcmTableColumns node, TContext ctx)
            {
                owner.AfterChildrenDcmTableColumns(node, ctx);
            }

            protected override void EnterNode(SfDcmTableColumns node, TContext ctx)
            {
                owner.EnterNodeDcmTableColumns(node, ctx);
            }

            protected override void ExitNode(SfDcmTableColumns node, TContext ctx)
            {
                owner.ExitNodeDcmTableColumns(node, ctx);
            }
        }

        /// <summary>
        /// Routes SfDcmTaskDefaults hooks. Like the others, it keeps no state between calls, so one
        /// instance may be reused across nodes of this type as far as this class is concerned.
        /// </summary>
        private class DcmTaskDefaultsDelegate : AstDelegate<SfDcmTaskDefaults, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DcmTaskDefaultsDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node type is fixed by the AstDelegate type argument, so only SfDcmTaskDefaults
            /// values reach this override and the call needs no cast.
            /// </summary>
            protected override void Visit(SfDcmTaskDefaults node, TContext ctx)
            {
                owner.VisitDcmTaskDefaults(node, ctx);
            }

            protected override void BeforeChildren(SfDcmTaskDefaults node, TContext ctx)
            {
                owner.BeforeChildrenDcmTaskDefaults(node, ctx);
            }

            protected override void AfterChildren(SfDcmTaskDefaults node, TContext ctx)
            {
                owner.AfterChildrenDcmTaskDefaults(node, ctx);
            }

            protected override void EnterNode(SfDcmTaskDefaults node, TContext ctx)
            {
                owner.EnterNodeDcmTaskDefaults(node, ctx);
            }

            protected override void ExitNode(SfDcmTaskDefaults node, TContext ctx)
            {
                owner.ExitNodeDcmTaskDefaults(node, ctx);
            }
        }


        /// <summary>
        /// Routes SfDcmViewColumn hooks to the provider methods suffixed DcmViewColumn.
        /// </summary>
        private class DcmViewColumnDelegate : AstDelegate<SfDcmViewColumn, TContext>
        {
            /// <summary>
            /// Provider reference shared by the five hooks below, set once by the constructor.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            public DcmViewColumnDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfDcmViewColumn node, TContext ctx)
            {
                owner.VisitDcmViewColumn(node, ctx);
            }

            protected override void BeforeChildren(SfDcmViewColumn node, TContext ctx)
            {
                owner.BeforeChildrenDcmViewColumn(node, ctx);
            }

            protected override void AfterChildren(SfDcmViewColumn node, TContext ctx)
            {
                owner.AfterChildrenDcmViewColumn(node, ctx);
            }

            protected override void EnterNode(SfDcmViewColumn node, TContext ctx)
            {
                owner.EnterNodeDcmViewColumn(node, ctx);
            }

            protected override void ExitNode(SfDcmViewColumn node, TContext ctx)
            {
                owner.ExitNodeDcmViewColumn(node, ctx);
            }
        }

        /// <summary>
        /// Routes SfDcmViewColumns hooks; each override forwards one call and returns.
        /// </summary>
        private class DcmViewColumnsDelegate : AstDelegate<SfDcmViewColumns, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DcmViewColumnsDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfDcmViewColumns node, TContext ctx)
            {
                // The context is handed over untouched, so any state the provider keeps in ctx for
                // the column list is visible to whatever hook reads ctx next.
                owner.VisitDcmViewColumns(node, ctx);
            }

            protected override void BeforeChildren(SfDcmViewColumns node, TContext ctx)
            {
                owner.BeforeChildrenDcmViewColumns(node, ctx);
            }

            protected override void AfterChildren(SfDcmViewColumns node, TContext ctx)
            {
                owner.AfterChildrenDcmViewColumns(node, ctx);
            }

            protected override void EnterNode(SfDcmViewColumns node, TContext ctx)
            {
                owner.EnterNodeDcmViewColumns(node, ctx);
            }

            protected override void ExitNode(SfDcmViewColumns node, TContext ctx)
            {
                owner.ExitNodeDcmViewColumns(node, ctx);
            }
        }


        /// <summary>
        /// Routes SfDcmWhere hooks to the provider's DcmWhere methods, with no inspection of the
        /// node.
        /// </summary>
        private class DcmWhereDelegate : AstDelegate<SfDcmWhere, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DcmWhereDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfDcmWhere node, TContext ctx)
            {
                // Visit adds no condition or branching, so every SfDcmWhere node the base
                // dispatches here reaches VisitDcmWhere.
                owner.VisitDcmWhere(node, ctx);
            }

            protected override void BeforeChildren(SfDcmWhere node, TContext ctx)
            {
                owner.BeforeChildrenDcmWhere(node, ctx);
            }

            protected override void AfterChildren(SfDcmWhere node, TContext ctx)
            {
                owner.AfterChildrenDcmWhere(node, ctx);
            }

            protected override void EnterNode(SfDcmWhere node, TContext ctx)
            {
                owner.EnterNodeDcmWhere(node, ctx);
            }

            protected override void ExitNode(SfDcmWhere node, TContext ctx)
            {
                owner.ExitNodeDcmWhere(node, ctx);
            }
        }

        /// <summary>
        /// Routes SfDcmWord hooks to the provider in the same one-to-one form.
        /// </summary>
        private class DcmWordDelegate : AstDelegate<SfDcmWord, TContext>
        {
            /// <summary>
            /// Readonly provider reference; passing a different provider means creating a new
            /// delegate.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            public DcmWordDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfDcmWord node, TContext ctx)
            {
                owner.VisitDcmWord(node, ctx);
            }

            protected override void BeforeChildren(SfDcmWord node, TContext ctx)
            {
                owner.BeforeChildrenDcmWord(node, ctx);
            }

            protected override void AfterChildren(SfDcmWord node, TContext ctx)
            {
                owner.AfterChildrenDcmWord(node, ctx);
            }

            protected override void EnterNode(SfDcmWord node, TContext ctx)
            {
                owner.EnterNodeDcmWord(node, ctx);
            }

            protected override void ExitNode(SfDcmWord node, TContext ctx)
            {
                owner.ExitNodeDcmWord(node, ctx);
            }
        }


        /// <summary>
        /// Routes SfGrantOwnership hooks to the provider methods suffixed GrantOwnership.
        /// </summary>
        private class GrantOwnershipDelegate : AstDelegate<SfGrantOwnership, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// Takes the provider and the request; only the provider is kept in this class.
            /// </summary>
            public GrantOwnershipDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfGrantOwnership node, TContext ctx)
            {
                owner.VisitGrantOwnership(node, ctx);
            }

            /// <summary>
            /// BeforeChildren and AfterChildren each make exactly one provider call, so any
            /// bracketing of child processing must be built in the provider.
            /// </summary>
            protected override void BeforeChildren(SfGrantOwnership node, TContext ctx)
            {
                owner.BeforeChildrenGrantOwnership(node, ctx);
            }

            protected override void AfterChildren(SfGrantOwnership node, TContext ctx)
            {
                owner.AfterChildrenGrantOwnership(node, ctx);
            }

            protected override void EnterNode(SfGrantOwnership node, TContext ctx)
            {
                owner.EnterNodeGrantOwnership(node, ctx);
            }

            protected override void ExitNode(SfGrantOwnership node, TContext ctx)
            {
                owner.ExitNodeGrantOwnership(node, ctx);
            }
        }


        /// <summary>
        /// Routes SfSetMultipleVariables hooks to the provider's SetMultipleVariables methods.
        /// </summary>
        private class SetMultipleVariablesDelegate : AstDelegate<SfSetMultipleVariables, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public SetMultipleVariablesDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node arrives already typed as SfSetMultipleVariables through the generic base,
            /// so it is forwarded without a cast.
            /// </summary>
            protected override void Visit(SfSetMultipleVariables node, TContext ctx)
            {
                owner.VisitSetMultipleVariables(node, ctx);
            }

            protected override void BeforeChildren(SfSetMultipleVariables node, TContext ctx)
            {
                owner.BeforeChildrenSetMultipleVariables(
                    node, ctx);
            }

            protected override void AfterChildren(SfSetMultipleVariables node, TContext ctx)
            {
                owner.AfterChildrenSetMultipleVariables(
                    node, ctx);
            }

            protected override void EnterNode(SfSetMultipleVariables node, TContext ctx)
            {
                owner.EnterNodeSetMultipleVariables(node, ctx);
            }

            protected override void ExitNode(SfSetMultipleVariables node, TContext ctx)
            {
                owner.ExitNodeSetMultipleVariables(node, ctx);
            }
        }

        /// <summary>
        /// Routes SfSetSingleVariable hooks to the provider. It is kept apart from the
        /// multiple-variable delegate because each node type gets its own AstDelegate subclass and
        /// provider methods.
        /// </summary>
        private class SetSingleVariableDelegate : AstDelegate<SfSetSingleVariable, TContext>
        {
            /// <summary>
            /// Provider reference read by each hook; it is never changed after the constructor
            /// runs.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            public SetSingleVariableDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfSetSingleVariable node, TContext ctx)
            {
                owner.VisitSetSingleVariable(node, ctx);
            }

            protected override void BeforeChildren(SfSetSingleVariable node, TContext ctx)
            {
                owner.BeforeChildrenSetSingleVariable(node, ctx);
            }

            protected override void AfterChildren(SfSetSingleVariable node, TContext ctx)
            {
                owner.AfterChildrenSetSingleVariable(node, ctx);
            }

            protected override void EnterNode(SfSetSingleVariable node, TContext ctx)
            {
                owner.EnterNodeSetSingleVariable(node, ctx);
            }

            protected override void ExitNode(SfSetSingleVariable node, TContext ctx)
            {
                owner.ExitNodeSetSingleVariable(node, ctx);
            }
        }

        /// <summary>
        /// Routes SfCopyGrants hooks to the provider's CopyGrants methods.
        /// </summary>
        private class CopyGrantsDelegate : AstDelegate<SfCopyGrants, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public CopyGrantsDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Any exception thrown by the provider method propagates straight out of this
            /// override; no handling is done here.
            /// </summary>
            protected override void Visit(SfCopyGrants node, TContext ctx)
            {
                owner.VisitCopyGrants(node, ctx);
            }

            protected override void BeforeChildren(SfCopyGrants node, TContext ctx)
            {
                owner.BeforeChildrenCopyGrants(node, ctx);
            }

            protected override void AfterChildren(SfCopyGrants node, TContext ctx)
            {
                owner.AfterChildrenCopyGrants(node, ctx);
            }

            protected override void EnterNode(SfCopyGrants node, TContext ctx)
            {
                owner.EnterNodeCopyGrants(node, ctx);
            }

            protected override void ExitNode(SfCopyGrants node, TContext ctx)
            {
                owner.ExitNodeCopyGrants(node, ctx);
            }
        }

        /// <summary>
        /// Routes SfCopyTags hooks to the provider methods suffixed CopyTags, with node and context
        /// unchanged.
        /// </summary>
        private class CopyTagsDelegate : AstDelegate<SfCopyTags, TContext>
        {
            /// <summary>
            /// Readonly, so a delegate cannot be pointed at another provider after construction.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            public CopyTagsDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfCopyTags node, TContext ctx)
            {
                owner.VisitCopyTags(node, ctx);
            }

            protected override void BeforeChildren(SfCopyTags node, TContext ctx)
            {
                owner.BeforeChildrenCopyTags(node, ctx);
            }

            protected override void AfterChildren(SfCopyTags node, TContext ctx)
            {
                owner.AfterChildrenCopyTags(node, ctx);
            }

            protected override void EnterNode(SfCopyTags node, TContext ctx)
            {
                owner.EnterNodeCopyTags(node, ctx);
            }

            protected override void ExitNode(SfCopyTags node, TContext ctx)
            {
                owner.ExitNodeCopyTags(node, ctx);
            }
        }

        /// <summary>
        /// Routes SfDdlIdentConfigurationValue hooks to the provider's matching methods.
        /// </summary>
        private class DdlIdentConfigurationValueDelegate : AstDelegate<SfDdlIdentConfigurationValue, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DdlIdentConfigurationValueDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Each provider method name here carries the full node-type suffix, so the five calls
            /// for this type stay distinct from those of the sequence and literal value delegates
            /// below.
            /// </summary>
            protected override void Visit(SfDdlIdentConfigurationValue node, TContext ctx)
            {
                owner.VisitDdlIdentConfigurationValue(node, ctx);
            }

            protected override void BeforeChildren(SfDdlIdentConfigurationValue node, TContext ctx)
            {
                owner.BeforeChildrenDdlIdentConfigurationValue(
                    node, ctx);
            }

            protected override void AfterChildren(SfDdlIdentConfigurationValue node, TContext ctx)
            {
                owner.AfterChildrenDdlIdentConfigurationValue(
                    node, ctx);
            }

            protected override void EnterNode(SfDdlIdentConfigurationValue node, TContext ctx)
            {
                owner.EnterNodeDdlIdentConfigurationValue(
                    node, ctx);
            }

            protected override void ExitNode(SfDdlIdentConfigurationValue node, TContext ctx)
            {
                owner.ExitNodeDdlIdentConfigurationValue(
                    node, ctx);
            }
        }

        /// <summary>
        /// Routes SfDdlIdentSequenceConfigurationValue hooks to the provider, one call per hook.
        /// </summary>
        private class DdlIdentSequenceConfigurationValueDelegate : AstDelegate<SfDdlIdentSequenceConfigurationValue, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// Same constructor shape as the other delegates: the request goes to the base, the
            /// provider into owner.
            /// </summary>
            public DdlIdentSequenceConfigurationValueDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfDdlIdentSequenceConfigurationValue node, TContext ctx)
            {
                owner.VisitDdlIdentSequenceConfigurationValue(
                    node, ctx);
            }

            protected override void BeforeChildren(SfDdlIdentSequenceConfigurationValue node, TContext ctx)
            {
                owner.BeforeChildrenDdlIdentSequenceConfigurationValue(
                    node, ctx);
            }

            protected override void AfterChildren(SfDdlIdentSequenceConfigurationValue node, TContext ctx)
            {
                owner.AfterChildrenDdlIdentSequenceConfigurationValue(
                    node, ctx);
            }

            protected override void EnterNode(SfDdlIdentSequenceConfigurationValue node, TContext ctx)
            {
                owner.EnterNodeDdlIdentSequenceConfigurationValue(
                    node, ctx);
            }

            protected override void ExitNode(SfDdlIdentSequenceConfigurationValue node, TContext ctx)
            {
                owner.ExitNodeDdlIdentSequenceConfigurationValue(
                    node, ctx);
            }
        }

        /// <summary>
        /// Routes SfDdlLiteralConfigurationValue hooks to the provider's
        /// DdlLiteralConfigurationValue methods.
        /// </summary>
        private class DdlLiteralConfigurationValueDelegate : AstDelegate<SfDdlLiteralConfigurationValue, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DdlLiteralConfigurationValueDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The literal value node is not read here; how it is handled is left wholly to
            /// VisitDdlLiteralConfigurationValue.
            /// </summary>
            protected override void Visit(SfDdlLiteralConfigurationValue node, TContext ctx)
            {
                owner.VisitDdlLiteralConfigurationValue(
                    node, ctx);
            }

            protected override void BeforeChildren(SfDdlLiteralConfigurationValue node, TContext ctx)
            {
                owner.BeforeChildrenDdlLiteralConfigurationValue(
                    node, ctx);
            }

            protected override void AfterChildren(SfDdlLiteralConfigurationValue node, TContext ctx)
            {
                owner.AfterChildrenDdlLiteralConfigurationValue(
                    node, ctx);
            }

            protected override void EnterNode(SfDdlLiteralConfigurationValue node, TContext ctx)
            {
                owner.EnterNodeDdlLiteralConfigurationValue(
                    node, ctx);
            }

            protected override void ExitNode(SfDdlLiteralConfigurationValue node, TContext ctx)
            {
                owner.ExitNodeDdlLiteralConfigurationValue(
                    node, ctx);
            }
        }

        /// <summary>
        /// Routes SfSimpleDdlConfigurationElement hooks to the provider, with node and context
        /// passed through as received.
        /// </summary>
        private class SimpleDdlConfigurationElementDelegate : AstDelegate<SfSimpleDdlConfigurationElement, TContext>
        {
            /// <summary>
            /// Provider reference used by all five overrides below.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            public SimpleDdlConfigurationElementDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfSimpleDdlConfigurationElement node, TContext ctx)
            {
                owner.VisitSimpleDdlConfigurationElement(
                    node, ctx);
            }

            protected override void BeforeChildren(SfSimpleDdlConfigurationElement node, TContext ctx)
            {
                owner.BeforeChildrenSimpleDdlConfigurationElement(
                    node, ctx);
            }

            protected override void AfterChildren(SfSimpleDdlConfigurationElement node, TContext ctx)
            {
                owner.AfterChildrenSimpleDdlConfigurationElement(
                    node, ctx);
            }

            protected override void EnterNode(SfSimpleDdlConfigurationElement node, TContext ctx)
            {
                owner.EnterNodeSimpleDdlConfigurationElement(
                    node, ctx);
            }

            protected override void ExitNode(SfSimpleDdlConfigurationElement node, TContext ctx)
            {
                owner.ExitNodeSimpleDdlConfigurationElement(
                    node, ctx);
            }
        }

        /// <summary>
        /// Routes SfWithProvision hooks to the provider methods suffixed WithProvision.
        /// </summary>
        private class WithProvisionDelegate : AstDelegate<SfWithProvision, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public WithProvisionDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// A null context is forwarded as is; whether that is acceptable depends on the
            /// provider method.
            /// </summary>
            protected override void Visit(SfWithProvision node, TContext ctx)
            {
                owner.VisitWithProvision(node, ctx);
            }

            protected override void BeforeChildren(SfWithProvision node, TContext ctx)
            {
                owner.BeforeChildrenWithProvision(node, ctx);
            }

            protected override void AfterChildren(SfWithProvision node, TContext ctx)
            {
                owner.AfterChildrenWithProvision(node, ctx);
            }

            protected override void EnterNode(SfWithProvision node, TContext ctx)
            {
                owner.EnterNodeWithProvision(node, ctx);
            }

            protected override void ExitNode(SfWithProvision node, TContext ctx)
            {
                owner.ExitNodeWithProvision(node, ctx);
            }
        }

        /// <summary>
        /// Routes SfCreateStandardDatabase hooks to the provider's CreateStandardDatabase methods
        /// without any cast.
        /// </summary>
        private class CreateStandardDatabaseDelegate : AstDelegate<SfCreateStandardDatabase, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider after the base constructor has taken the request.
            /// </summary>
            public CreateStandardDatabaseDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfCreateStandardDatabase node, TContext ctx)
            {
                owner.VisitCreateStandardDatabase(node, ctx);
            }

            protected override void BeforeChildren(SfCreateStandardDatabase node, TContext ctx)
            {
                owner.BeforeChildrenCreateStandardDatabase(node, ctx);
            }

            protected override void AfterChildren(SfCreateStandardDatabase node, TContext ctx)
            {
                owner.AfterChildrenCreateStandardDatabase(node, ctx);
            }

            protected override void EnterNode(SfCreateStandardDatabase node, TContext ctx)
            {
                owner.EnterNodeCreateStandardDatabase(node, ctx);
            }

            protected override void ExitNode(SfCreateStandardDatabase node, TContext ctx)
            {
                owner.ExitNodeCreateStandardDatabase(node, ctx);
            }
        }

        /// <summary>
        /// Routes SfCreateSchema hooks, but unlike the other delegates here it passes the node on
        /// as SqlCreateSchema, so the calls reach the provider's CreateSchema methods for that
        /// type.
        /// </summary>
        private class CreateSchemaDelegate : AstDelegate<SfCreateSchema, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public CreateSchemaDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfCreateSchema node, TContext ctx)
            {
                // The cast to SqlCreateSchema picks which provider method the call binds to. All
                // five hooks below apply the same cast, keeping them consistent with one another.
                owner.VisitCreateSchema((SqlCreateSchema)node, ctx);
            }

            protected override void BeforeChildren(SfCreateSchema node, TContext ctx)
            {
                owner.BeforeChildrenCreateSchema((SqlCreateSchema)node, ctx);
            }

            protected override void AfterChildren(SfCreateSchema node, TContext ctx)
            {
                owner.AfterChildrenCreateSchema((SqlCreateSchema)node, ctx);
            }

            protected override void EnterNode(SfCreateSchema node, TContext ctx)
            {
                owner.EnterNodeCreateSchema((SqlCreateSchema)node, ctx);
            }

            protected override void ExitNode(SfCreateSchema node, TContext ctx)
            {
                // The exit hook uses the same SqlCreateSchema cast, so enter and exit for one
                // schema node reach methods that take the same parameter type.
                owner.ExitNodeCreateSchema((SqlCreateSchema)node, ctx);
            }
        }

        
        private partial class DataRetentionTimeDelegate : AstDelegate<SfDataRetentionTime, TContext>
        {
            /// <summary>
            /// The provider this SfDataRetentionTime delegate calls back; readonly, so it is set
            /// only by the constructor below.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// Takes the provider and the VisitorRequest in the same order as every other delegate
            /// constructor here, so it can be built the same way.
            /// </summary>
            public DataRetentionTimeDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                // The request has already gone to the AstDelegate base by the time owner is
                // stored, since C# runs the base constructor first.
                this.owner = owner;
            }
        }
    }
}
