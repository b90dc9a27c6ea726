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
            /// This partial declares no owner field or constructor, so the owner used here must
            /// come from another part of the same nested class.
            /// </summary>
            protected override void EnterNode(SfDcmSemanticDimension node, TContext ctx)
            {
                // The node comes in already typed as SfDcmSemanticDimension, so this cast cannot
                // fail and passes the same object on.
                owner.EnterNodeDcmSemanticDimension(
                    (SfDcmSemanticDimension)node, (TContext)ctx);
            }

            /// <summary>
            /// Exit mirrors Enter. Handlers that push state on enter should expect a matching exit
            /// call for the same node.
            /// </summary>
            protected override void ExitNode(SfDcmSemanticDimension node, TContext ctx)
            {
                owner.ExitNodeDcmSemanticDimension(
                    (SfDcmSemanticDimension)node, (TContext)ctx);
            }
        }

        /// <summary>
        /// Each delegate binds one node type to its five hook methods on the provider. Renaming a
        /// node class therefore means renaming its hooks too.
        /// </summary>
        private class DcmSemanticDimensionsDelegate : AstDelegate<SfDcmSemanticDimensions, TContext>
        {
            /// <summary>
            /// The provider is held so every hook runs on the instance that built this delegate,
            /// along with any state it carries.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes straight to the AstDelegate base. This delegate adds no checks of
            /// its own on either argument.
            /// </summary>
            public DcmSemanticDimensionsDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode each forward to the
            /// provider hook named after the same node type. This delegate adds no logic between
            /// them.
            /// </summary>
            protected override void Visit(SfDcmSemanticDimensions node, TContext ctx)
            {
                owner.VisitDcmSemanticDimensions((SfDcmSemanticDimensions)node, (TContext)ctx);
            }

            /// <summary>
            /// BeforeChildren is the hook to use for work that must run before any child node is
            /// handled.
            /// </summary>
            protected override void BeforeChildren(SfDcmSemanticDimensions node, TContext ctx)
            {
                owner.BeforeChildrenDcmSemanticDimensions(
                    (SfDcmSemanticDimensions)node, (TContext)ctx);
            }

            /// <summary>
            /// AfterChildren is the hook to use for work that needs the results of the child nodes.
            /// </summary>
            protected override void AfterChildren(SfDcmSemanticDimensions node, TContext ctx)
            {
                owner.AfterChildrenDcmSemanticDimensions(
                    (SfDcmSemanticDimensions)node, (TContext)ctx);
            }

            protected override void EnterNode(SfDcmSemanticDimensions node, TContext ctx)
            {
                owner.EnterNodeDcmSemanticDimensions(
                    (SfDcmSemanticDimensions)node, (TContext)ctx);
            }

            protected override void ExitNode(SfDcmSemanticDimensions node, TContext ctx)
            {
                owner.ExitNodeDcmSemanticDimensions(
                    (SfDcmSemanticDimensions)node, (TContext)ctx);
            }
        }

        /// <summary>
        /// This delegate follows the same forwarding pattern for SfDcmSemanticMetric, with its own
        /// VisitDcmSemanticMetric family of hooks.
        /// </summary>
        private class DcmSemanticMetricDelegate : AstDelegate<SfDcmSemanticMetric, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DcmSemanticMetricDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfDcmSemanticMetric node, TContext ctx)
            {
                owner.VisitDcmSemanticMetric((SfDcmSemanticMetric)node, (TContext)ctx);
            }

            protected override void BeforeChildren(SfDcmSemanticMetric node, TContext ctx)
            {
                owner.BeforeChildrenDcmSemanticMetric((SfDcmSemanticMetric)node, (TContext)ctx);
            }

            protected override void AfterChildren(SfDcmSemanticMetric node, TContext ctx)
            {
                owner.AfterChildrenDcmSemanticMetric((SfDcmSemanticMetric)node, (TContext)ctx);
            }

            protected override void EnterNode(SfDcmSemanticMetric node, TContext ctx)
            {
                owner.EnterNodeDcmSemanticMetric((SfDcmSemanticMetric)node, (TContext)ctx);
            }

            protected override void ExitNode(SfDcmSemanticMetric node, TContext ctx)
            {
                owner.ExitNodeDcmSemanticMetric((SfDcmSemanticMetric)node, (TContext)ctx);
            }
        }

        /// <summary>
        /// The plural node gets its own delegate, so hooks for the list and for each item fire
        /// separately.
        /// </summary>
        private class DcmSemanticMetricsDelegate : AstDelegate<SfDcmSemanticMetrics, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DcmSemanticMetricsDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfDcmSemanticMetrics node, TContext ctx)
            {
                owner.VisitDcmSemanticMetrics((SfDcmSemanticMetrics)node, (TContext)ctx);
            }

            protected override void BeforeChildren(SfDcmSemanticMetrics node, TContext ctx)
            {
                owner.BeforeChildrenDcmSemanticMetrics((SfDcmSemanticMetrics)node, (TContext)ctx);
            }

            protected override void AfterChildren(SfDcmSemanticMetrics node, TContext ctx)
            {
                owner.AfterChildrenDcmSemanticMetrics((SfDcmSemanticMetrics)node, (TContext)ctx);
            }

            protected override void EnterNode(SfDcmSemanticMetrics node, TContext ctx)
            {
                owner.EnterNodeDcmSemanticMetrics((SfDcmSemanticMetrics)node, (TContext)ctx);
            }

            protected override void ExitNode(SfDcmSemanticMetrics node, TContext ctx)
            {
                owner.ExitNodeDcmSemanticMetrics((SfDcmSemanticMetrics)node, (TContext)ctx);
            }
        }

        /// <summary>
        /// This delegate forwards relationship nodes to the DcmSemanticRelationship hooks.
        /// </summary>
        private class DcmSemanticRelationshipDelegate : AstDelegate<SfDcmSemanticRelationship, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DcmSemanticRelationshipDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfDcmSemanticRelationship node, TContext ctx)
            {
                owner.VisitDcmSemanticRelationship((SfDcmSemanticRelationship)node, (TContext)ctx);
            }

            protected override void BeforeChildren(SfDcmSemanticRelationship node, TContext ctx)
            {
                owner.BeforeChildrenDcmSemanticRelationship(
                    (SfDcmSemanticRelationship)node, (TContext)ctx);
            }

            protected override void AfterChildren(SfDcmSemanticRelationship node, TContext ctx)
            {
                owner.AfterChildrenDcmSemanticRelationship(
                    (SfDcmSemanticRelationship)node, (TContext)ctx);
            }

            protected override void EnterNode(SfDcmSemanticRelationship node, TContext ctx)
            {
                owner.EnterNodeDcmSemanticRelationship(
                    (SfDcmSemanticRelationship)node, (TContext)ctx);
            }

            protected override void ExitNode(SfDcmSemanticRelationship node, TContext ctx)
            {
                owner.ExitNodeDcmSemanticRelationship(
                    (SfDcmSemanticRelationship)node, (TContext)ctx);
            }
        }

        /// <summary>
        /// Relationship lists get a separate delegate, so list-level hooks fire separately from
        /// item-level ones.
        /// </summary>
        private class DcmSemanticRelationshipsDelegate : AstDelegate<SfDcmSemanticRelationships, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DcmSemanticRelationshipsDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfDcmSemanticRelationships node, TContext ctx)
            {
                owner.VisitDcmSemanticRelationships((SfDcmSemanticRelationships)node, (TContext)ctx);
            }

            protected override void BeforeChildren(SfDcmSemanticRelationships node, TContext ctx)
            {
                owner.BeforeChildrenDcmSemanticRelationships(
                    (SfDcmSemanticRelationships)node, (TContext)ctx);
            }

            protected override void AfterChildren(SfDcmSemanticRelationships node, TContext ctx)
            {
                owner.AfterChildrenDcmSemanticRelationships(
                    (SfDcmSemanticRelationships)node, (TContext)ctx);
            }

            protected override void EnterNode(SfDcmSemanticRelationships node, TContext ctx)
            {
                owner.EnterNodeDcmSemanticRelationships(
                    (SfDcmSemanticRelationships)node, (TContext)ctx);
            }

            protected override void ExitNode(SfDcmSemanticRelationships node, TContext ctx)
            {
                owner.ExitNodeDcmSemanticRelationships(
                    (SfDcmSemanticRelationships)node, (TContext)ctx);
            }
        }

        /// <summary>
        /// This delegate forwards table nodes to the DcmSemanticTable hooks.
        /// </summary>
        private class DcmSemanticTableDelegate : AstDelegate<SfDcmSemanticTable, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DcmSemanticTableDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfDcmSemanticTable node, TContext ctx)
            {
                owner.VisitDcmSemanticTable((SfDcmSemanticTable)node, (TContext)ctx);
            }

            protected override void BeforeChildren(SfDcmSemanticTable node, TContext ctx)
            {
                owner.BeforeChildrenDcmSemanticTable((SfDcmSemanticTable)node, (TContext)ctx);
            }

            protected override void AfterChildren(SfDcmSemanticTable node, TContext ctx)
            {
                owner.AfterChildrenDcmSemanticTable((SfDcmSemanticTable)node, (TContext)ctx);
            }

            protected override void EnterNode(SfDcmSemanticTable node, TContext ctx)
            {
                owner.EnterNodeDcmSemanticTable((SfDcmSemanticTable)node, (TContext)ctx);
            }

            protected override void ExitNode(SfDcmSemanticTable node, TContext ctx)
            {
                owner.ExitNodeDcmSemanticTable((SfDcmSemanticTable)node, (TContext)ctx);
            }
        }

        /// <summary>
        /// Table lists use their own delegate and their own DcmSemanticTables hooks.
        /// </summary>
        private class DcmSemanticTablesDelegate : AstDelegate<SfDcmSemanticTables, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DcmSemanticTablesDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfDcmSemanticTables node, TContext ctx)
            {
                owner.VisitDcmSemanticTables((SfDcmSemanticTables)node, (TContext)ctx);
            }

            protected override void BeforeChildren(SfDcmSemanticTables node, TContext ctx)
            {
                owner.BeforeChildrenDcmSemanticTables((SfDcmSemanticTables)node, (TContext)ctx);
            }

            protected override void AfterChildren(SfDcmSemanticTables node, TContext ctx)
            {
                owner.AfterChildrenDcmSemanticTables((SfDcmSemanticTables)node, (TContext)ctx);
            }

            protected override void EnterNode(SfDcmSemanticTables node, TContext ctx)
            {
                owner.EnterNodeDcmSemanticTables((SfDcmSemanticTables)node, (TContext)ctx);
            }

            protected override void ExitNode(SfDcmSemanticTables node, TContext ctx)
            {
                owner.ExitNodeDcmSemanticTables((SfDcmSemanticTables)node, (TContext)ctx);
            }
        }

        /// <summary>
        /// This delegate forwards column nodes to the DcmTableColumn hooks.
        /// </summary>
        private class DcmTableColumnDelegate : AstDelegate<SfDcmTableColumn, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DcmTableColumnDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfDcmTableColumn node, TContext ctx)
            {
                owner.VisitDcmTableColumn((SfDcmTableColumn)node, (TContext)ctx);
            }

            protected override void BeforeChildren(SfDcmTableColumn node, TContext ctx)
            {
                owner.BeforeChildrenDcmTableColumn((SfDcmTableColumn)node, (TContext)ctx);
            }

            protected override void AfterChildren(SfDcmTableColumn node, TContext ctx)
            {
                owner.AfterChildrenDcmTableColumn((SfDcmTableColumn)node, (TContext)ctx);
            }

            protected override void EnterNode(SfDcmTableColumn node, TContext ctx)
            {
                owner.EnterNodeDcmTableColumn((SfDcmTableColumn)node, (TContext)ctx);
            }

            protected override void ExitNode(SfDcmTableColumn node, TContext ctx)
            {
                owner.ExitNodeDcmTableColumn((SfDcmTableColumn)node, (TContext)ctx);
            }
        }

        /// <summary>
        /// Column lists use their own delegate and their own DcmTableColumns hooks.
        /// </summary>
        private class DcmTableColumnsDelegate : AstDelegate<SfDcmTableColumns, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DcmTableColumnsDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfDcmTableColumns node, TContext ctx)
            {
                owner.VisitDcmTableColumns((SfDcmTableColumns)node, (TContext)ctx);
            }

            protected override void BeforeChildren(SfDcmTableColumns node, TContext ctx)
            {
                owner.BeforeChildrenDcmTableColumns((SfDcmTableColumns)node, (TContext)ctx);
            }

            protected override void AfterChildren(SfDcmTableColumns node, TContext ctx)
            {
                owner.AfterChildrenDcmTableColumns((SfDcmTableColumns)node, (TContext)ctx);
            }

            protected override void EnterNode(SfDcmTableColumns node, TContext ctx)
            {
                owner.EnterNodeDcmTableColumns((SfDcmTableColumns)node, (TContext)ctx);
            }

            protected override void ExitNode(SfDcmTableColumns node, TContext ctx)
            {
                owner.ExitNodeDcmTableColumns((SfDcmTableColumns)node, (TContext)ctx);
            }
        }

        /// <summary>
        /// This delegate forwards SfDcmTaskDefaults nodes to the DcmTaskDefaults hooks.
        /// </summary>
        private class DcmTaskDefaultsDelegate : AstDelegate<SfDcmTaskDefaults, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DcmTaskDefaultsDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfDcmTaskDefaults node, TContext ctx)
            {
                owner.VisitDcmTaskDefaults((SfDcmTaskDefaults)node, (TContext)ctx);
            }

            protected override void BeforeChildren(SfDcmTaskDefaults node, TContext ctx)
            {
                owner.BeforeChildrenDcmTaskDefaults((SfDcmTaskDefaults)node, (TContext)ctx);
            }

            protected override void AfterChildren(SfDcmTaskDefaults node, TContext ctx)
            {
                owner.AfterChildrenDcmTaskDefaults((SfDcmTaskDefaults)node, (TContext)ctx);
            }

            protected override void EnterNode(SfDcmTaskDefaults node, TContext ctx)
            {
                owner.EnterNodeDcmTaskDefaults((SfDcmTaskDefaults)node, (TContext)ctx);
            }

            protected override void ExitNode(SfDcmTaskDefaults node, TContext ctx)
            {
                owner.ExitNodeDcmTaskDefaults((SfDcmTaskDefaults)node, (TContext)ctx);
            }
        }


        /// <summary>
        /// This delegate forwards view column nodes to the DcmViewColumn hooks.
        /// </summary>
        private class DcmViewColumnDelegate : AstDelegate<SfDcmViewColumn, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DcmViewColumnDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfDcmViewColumn node, TContext ctx)
            {
                owner.VisitDcmViewColumn((SfDcmViewColumn)node, (TContext)ctx);
            }

            protected override void BeforeChildren(SfDcmViewColumn node, TContext ctx)
            {
                owner.BeforeChildrenDcmViewColumn((SfDcmViewColumn)node, (TContext)ctx);
            }

            protected override void AfterChildren(SfDcmViewColumn node, TContext ctx)
            {
                owner.AfterChildrenDcmViewColumn((SfDcmViewColumn)node, (TContext)ctx);
            }

            protected override void EnterNode(SfDcmViewColumn node, TContext ctx)
            {
                owner.EnterNodeDcmViewColumn((SfDcmViewColumn)node, (TContext)ctx);
            }

            protected override void ExitNode(SfDcmViewColumn node, TContext ctx)
            {
                owner.ExitNodeDcmViewColumn((SfDcmViewColumn)node, (TContext)ctx);
            }
        }

        /// <summary>
        /// View column lists use their own delegate and their own DcmViewColumns hooks.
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
                owner.VisitDcmViewColumns((SfDcmViewColumns)node, (TContext)ctx);
            }

            protected override void BeforeChildren(SfDcmViewColumns node, TContext ctx)
            {
                owner.BeforeChildrenDcmViewColumns((SfDcmViewColumns)node, (TContext)ctx);
            }

            protected override void AfterChildren(SfDcmViewColumns node, TContext ctx)
            {
                owner.AfterChildrenDcmViewColumns((SfDcmViewColumns)node, (TContext)ctx);
            }

            protected override void EnterNode(SfDcmViewColumns node, TContext ctx)
            {
                owner.EnterNodeDcmViewColumns((SfDcmViewColumns)node, (TContext)ctx);
            }

            protected override void ExitNode(SfDcmViewColumns node, TContext ctx)
            {
                owner.ExitNodeDcmViewColumns((SfDcmViewColumns)node, (TContext)ctx);
            }
        }


        /// <summary>
        /// This delegate forwards SfDcmWhere nodes to the DcmWhere hooks.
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
                owner.VisitDcmWhere((SfDcmWhere)node, (TContext)ctx);
            }

            protected override void BeforeChildren(SfDcmWhere node, TContext ctx)
            {
                owner.BeforeChildrenDcmWhere((SfDcmWhere)node, (TContext)ctx);
            }

            protected override void AfterChildren(SfDcmWhere node, TContext ctx)
            {
                owner.AfterChildrenDcmWhere((SfDcmWhere)node, (TContext)ctx);
            }

            protected override void EnterNode(SfDcmWhere node, TContext ctx)
            {
                owner.EnterNodeDcmWhere((SfDcmWhere)node, (TContext)ctx);
            }

            protected override void ExitNode(SfDcmWhere node, TContext ctx)
            {
                owner.ExitNodeDcmWhere((SfDcmWhere)node, (TContext)ctx);
            }
        }

        /// <summary>
        /// This delegate forwards SfDcmWord nodes to the DcmWord hooks.
        /// </summary>
        private class DcmWordDelegate : AstDelegate<SfDcmWord, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DcmWordDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfDcmWord node, TContext ctx)
            {
                owner.VisitDcmWord((SfDcmWord)node, (TContext)ctx);
            }

            protected override void BeforeChildren(SfDcmWord node, TContext ctx)
            {
                owner.BeforeChildrenDcmWord((SfDcmWord)node, (TContext)ctx);
            }

            protected override void AfterChildren(SfDcmWord node, TContext ctx)
            {
                owner.AfterChildrenDcmWord((SfDcmWord)node, (TContext)ctx);
            }

            protected override void EnterNode(SfDcmWord node, TContext ctx)
            {
                owner.EnterNodeDcmWord((SfDcmWord)node, (TContext)ctx);
            }

            protected override void ExitNode(SfDcmWord node, TContext ctx)
            {
                owner.ExitNodeDcmWord((SfDcmWord)node, (TContext)ctx);
            }
        }


        /// <summary>
        /// This delegate forwards SfGrantOwnership nodes to the GrantOwnership hooks.
        /// </summary>
        private class GrantOwnershipDelegate : AstDelegate<SfGrantOwnership, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public GrantOwnershipDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfGrantOwnership node, TContext ctx)
            {
                owner.VisitGrantOwnership((SfGrantOwnership)node, (TContext)ctx);
            }

            protected override void BeforeChildren(SfGrantOwnership node, TContext ctx)
            {
                owner.BeforeChildrenGrantOwnership((SfGrantOwnership)node, (TContext)ctx);
            }

            protected override void AfterChildren(SfGrantOwnership node, TContext ctx)
            {
                owner.AfterChildrenGrantOwnership((SfGrantOwnership)node, (TContext)ctx);
            }

            protected override void EnterNode(SfGrantOwnership node, TContext ctx)
            {
                owner.EnterNodeGrantOwnership((SfGrantOwnership)node, (TContext)ctx);
            }

            protected override void ExitNode(SfGrantOwnership node, TContext ctx)
            {
                owner.ExitNodeGrantOwnership((SfGrantOwnership)node, (TContext)ctx);
            }
        }


        /// <summary>
        /// Multi-variable and single-variable SET statements have separate node types and separate
        /// hooks. A pass that handles both must override both families.
        /// </summary>
        private class SetMultipleVariablesDelegate : AstDelegate<SfSetMultipleVariables, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public SetMultipleVariablesDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfSetMultipleVariables node, TContext ctx)
            {
                owner.VisitSetMultipleVariables((SfSetMultipleVariables)node, (TContext)ctx);
            }

            protected override void BeforeChildren(SfSetMultipleVariables node, TContext ctx)
            {
                owner.BeforeChildrenSetMultipleVariables(
                    (SfSetMultipleVariables)node, (TContext)ctx);
            }

            protected override void AfterChildren(SfSetMultipleVariables node, TContext ctx)
            {
                owner.AfterChildrenSetMultipleVariables(
                    (SfSetMultipleVariables)node, (TContext)ctx);
            }

            protected override void EnterNode(SfSetMultipleVariables node, TContext ctx)
            {
                owner.EnterNodeSetMultipleVariables((SfSetMultipleVariables)node, (TContext)ctx);
            }

            protected override void ExitNode(SfSetMultipleVariables node, TContext ctx)
            {
                owner.ExitNodeSetMultipleVariables((SfSetMultipleVariables)node, (TContext)ctx);
            }
        }

        /// <summary>
        /// This delegate forwards SfSetSingleVariable nodes to the SetSingleVariable hooks, kept
        /// apart from the multi-variable form.
        /// </summary>
        private class SetSingleVariableDelegate : AstDelegate<SfSetSingleVariable, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public SetSingleVariableDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfSetSingleVariable node, TContext ctx)
            {
                owner.VisitSetSingleVariable((SfSetSingleVariable)node, (TContext)ctx);
            }

            protected override void BeforeChildren(SfSetSingleVariable node, TContext ctx)
            {
                owner.BeforeChildrenSetSingleVariable((SfSetSingleVariable)node, (TContext)ctx);
            }

            protected override void AfterChildren(SfSetSingleVariable node, TContext ctx)
            {
                owner.AfterChildrenSetSingleVariable((SfSetSingleVariable)node, (TContext)ctx);
            }

            protected override void EnterNode(SfSetSingleVariable node, TContext ctx)
            {
                owner.EnterNodeSetSingleVariable((SfSetSingleVariable)node, (TContext)ctx);
            }

            protected override void ExitNode(SfSetSingleVariable node, TContext ctx)
            {
                owner.ExitNodeSetSingleVariable((SfSetSingleVariable)node, (TContext)ctx);
            }
        }

        /// <summary>
        /// This delegate forwards SfCopyGrants nodes to the CopyGrants hooks.
        /// </summary>
        private class CopyGrantsDelegate : AstDelegate<SfCopyGrants, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public CopyGrantsDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfCopyGrants node, TContext ctx)
            {
                owner.VisitCopyGrants((SfCopyGrants)node, (TContext)ctx);
            }

            protected override void BeforeChildren(SfCopyGrants node, TContext ctx)
            {
                owner.BeforeChildrenCopyGrants((SfCopyGrants)node, (TContext)ctx);
            }

            protected override void AfterChildren(SfCopyGrants node, TContext ctx)
            {
                owner.AfterChildrenCopyGrants((SfCopyGrants)node, (TContext)ctx);
            }

            protected override void EnterNode(SfCopyGrants node, TContext ctx)
            {
                owner.EnterNodeCopyGrants((SfCopyGrants)node, (TContext)ctx);
            }

            protected override void ExitNode(SfCopyGrants node, TContext ctx)
            {
                owner.ExitNodeCopyGrants((SfCopyGrants)node, (TContext)ctx);
            }
        }

        /// <summary>
        /// This delegate forwards SfCopyTags nodes to the CopyTags hooks.
        /// </summary>
        private class CopyTagsDelegate : AstDelegate<SfCopyTags, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public CopyTagsDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfCopyTags node, TContext ctx)
            {
                owner.VisitCopyTags((SfCopyTags)node, (TContext)ctx);
            }

            protected override void BeforeChildren(SfCopyTags node, TContext ctx)
            {
                owner.BeforeChildrenCopyTags((SfCopyTags)node, (TContext)ctx);
            }

            protected override void AfterChildren(SfCopyTags node, TContext ctx)
            {
                owner.AfterChildrenCopyTags((SfCopyTags)node, (TContext)ctx);
            }

            protected override void EnterNode(SfCopyTags node, TContext ctx)
            {
                owner.EnterNodeCopyTags((SfCopyTags)node, (TContext)ctx);
            }

            protected override void ExitNode(SfCopyTags node, TContext ctx)
            {
                owner.ExitNodeCopyTags((SfCopyTags)node, (TContext)ctx);
            }
        }

        /// <summary>
        /// The ident, ident-sequence and literal configuration values each have their own delegate.
        /// A pass that handles configuration values must override every one of these families.
        /// </summary>
        private class DdlIdentConfigurationValueDelegate : AstDelegate<SfDdlIdentConfigurationValue, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DdlIdentConfigurationValueDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfDdlIdentConfigurationValue node, TContext ctx)
            {
                owner.VisitDdlIdentConfigurationValue((SfDdlIdentConfigurationValue)node, (TContext)ctx);
            }

            protected override void BeforeChildren(SfDdlIdentConfigurationValue node, TContext ctx)
            {
                owner.BeforeChildrenDdlIdentConfigurationValue(
                    (SfDdlIdentConfigurationValue)node, (TContext)ctx);
            }

            protected override void AfterChildren(SfDdlIdentConfigurationValue node, TContext ctx)
            {
                owner.AfterChildrenDdlIdentConfigurationValue(
                    (SfDdlIdentConfigurationValue)node, (TContext)ctx);
            }

            protected override void EnterNode(SfDdlIdentConfigurationValue node, TContext ctx)
            {
                owner.EnterNodeDdlIdentConfigurationValue(
                    (SfDdlIdentConfigurationValue)node, (TContext)ctx);
            }

            protected override void ExitNode(SfDdlIdentConfigurationValue node, TContext ctx)
            {
                owner.ExitNodeDdlIdentConfigurationValue(
                    (SfDdlIdentConfigurationValue)node, (TContext)ctx);
            }
        }

        /// <summary>
        /// This delegate forwards SfDdlIdentSequenceConfigurationValue nodes to the
        /// DdlIdentSequenceConfigurationValue hooks.
        /// </summary>
        private class DdlIdentSequenceConfigurationValueDelegate : AstDelegate<SfDdlIdentSequenceConfigurationValue, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DdlIdentSequenceConfigurationValueDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfDdlIdentSequenceConfigurationValue node, TContext ctx)
            {
                owner.VisitDdlIdentSequenceConfigurationValue(
                    (SfDdlIdentSequenceConfigurationValue)node, (TContext)ctx);
            }

            protected override void BeforeChildren(SfDdlIdentSequenceConfigurationValue node, TContext ctx)
            {
                owner.BeforeChildrenDdlIdentSequenceConfigurationValue(
                    (SfDdlIdentSequenceConfigurationValue)node, (TContext)ctx);
            }

            protected override void AfterChildren(SfDdlIdentSequenceConfigurationValue node, TContext ctx)
            {
                owner.AfterChildrenDdlIdentSequenceConfigurationValue(
                    (SfDdlIdentSequenceConfigurationValue)node, (TContext)ctx);
            }

            protected override void EnterNode(SfDdlIdentSequenceConfigurationValue node, TContext ctx)
            {
                owner.EnterNodeDdlIdentSequenceConfigurationValue(
                    (SfDdlIdentSequenceConfigurationValue)node, (TContext)ctx);
            }

            protected override void ExitNode(SfDdlIdentSequenceConfigurationValue node, TContext ctx)
            {
                owner.ExitNodeDdlIdentSequenceConfigurationValue(
                    (SfDdlIdentSequenceConfigurationValue)node, (TContext)ctx);
            }
        }

        /// <summary>
        /// This delegate forwards SfDdlLiteralConfigurationValue nodes to the
        /// DdlLiteralConfigurationValue hooks.
        /// </summary>
        private class DdlLiteralConfigurationValueDelegate : AstDelegate<SfDdlLiteralConfigurationValue, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public DdlLiteralConfigurationValueDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfDdlLiteralConfigurationValue node, TContext ctx)
            {
                owner.VisitDdlLiteralConfigurationValue(
                    (SfDdlLiteralConfigurationValue)node, (TContext)ctx);
            }

            protected override void BeforeChildren(SfDdlLiteralConfigurationValue node, TContext ctx)
            {
                owner.BeforeChildrenDdlLiteralConfigurationValue(
                    (SfDdlLiteralConfigurationValue)node, (TContext)ctx);
            }

            protected override void AfterChildren(SfDdlLiteralConfigurationValue node, TContext ctx)
            {
                owner.AfterChildrenDdlLiteralConfigurationValue(
                    (SfDdlLiteralConfigurationValue)node, (TContext)ctx);
            }

            protected override void EnterNode(SfDdlLiteralConfigurationValue node, TContext ctx)
            {
                owner.EnterNodeDdlLiteralConfigurationValue(
                    (SfDdlLiteralConfigurationValue)node, (TContext)ctx);
            }

            protected override void ExitNode(SfDdlLiteralConfigurationValue node, TContext ctx)
            {
                owner.ExitNodeDdlLiteralConfigurationValue(
                    (SfDdlLiteralConfigurationValue)node, (TContext)ctx);
            }
        }

        /// <summary>
        /// This delegate forwards SfSimpleDdlConfigurationElement nodes to the
        /// SimpleDdlConfigurationElement hooks.
        /// </summary>
        private class SimpleDdlConfigurationElementDelegate : AstDelegate<SfSimpleDdlConfigurationElement, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public SimpleDdlConfigurationElementDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfSimpleDdlConfigurationElement node, TContext ctx)
            {
                owner.VisitSimpleDdlConfigurationElement(
                    (SfSimpleDdlConfigurationElement)node, (TContext)ctx);
            }

            protected override void BeforeChildren(SfSimpleDdlConfigurationElement node, TContext ctx)
            {
                owner.BeforeChildrenSimpleDdlConfigurationElement(
                    (SfSimpleDdlConfigurationElement)node, (TContext)ctx);
            }

            protected override void AfterChildren(SfSimpleDdlConfigurationElement node, TContext ctx)
            {
                owner.AfterChildrenSimpleDdlConfigurationElement(
                    (SfSimpleDdlConfigurationElement)node, (TContext)ctx);
            }

            protected override void EnterNode(SfSimpleDdlConfigurationElement node, TContext ctx)
            {
                owner.EnterNodeSimpleDdlConfigurationElement(
                    (SfSimpleDdlConfigurationElement)node, (TContext)ctx);
            }

            protected override void ExitNode(SfSimpleDdlConfigurationElement node, TContext ctx)
            {
                owner.ExitNodeSimpleDdlConfigurationElement(
                    (SfSimpleDdlConfigurationElement)node, (TContext)ctx);
            }
        }

        /// <summary>
        /// This delegate forwards SfWithProvision nodes to the WithProvision hooks.
        /// </summary>
        private class WithProvisionDelegate : AstDelegate<SfWithProvision, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public WithProvisionDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfWithProvision node, TContext ctx)
            {
                owner.VisitWithProvision((SfWithProvision)node, (TContext)ctx);
            }

            protected override void BeforeChildren(SfWithProvision node, TContext ctx)
            {
                owner.BeforeChildrenWithProvision((SfWithProvision)node, (TContext)ctx);
            }

            protected override void AfterChildren(SfWithProvision node, TContext ctx)
            {
                owner.AfterChildrenWithProvision((SfWithProvision)node, (TContext)ctx);
            }

            protected override void EnterNode(SfWithProvision node, TContext ctx)
            {
                owner.EnterNodeWithProvision((SfWithProvision)node, (TContext)ctx);
            }

            protected override void ExitNode(SfWithProvision node, TContext ctx)
            {
                owner.ExitNodeWithProvision((SfWithProvision)node, (TContext)ctx);
            }
        }

        /// <summary>
        /// This delegate forwards SfCreateStandardDatabase nodes to the CreateStandardDatabase
        /// hooks.
        /// </summary>
        private class CreateStandardDatabaseDelegate : AstDelegate<SfCreateStandardDatabase, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public CreateStandardDatabaseDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfCreateStandardDatabase node, TContext ctx)
            {
                owner.VisitCreateStandardDatabase((SfCreateStandardDatabase)node, (TContext)ctx);
            }

            protected override void BeforeChildren(SfCreateStandardDatabase node, TContext ctx)
            {
                owner.BeforeChildrenCreateStandardDatabase((SfCreateStandardDatabase)node, (TContext)ctx);
            }

            protected override void AfterChildren(SfCreateStandardDatabase node, TContext ctx)
            {
                owner.AfterChildrenCreateStandardDatabase((SfCreateStandardDatabase)node, (TContext)ctx);
            }

            protected override void EnterNode(SfCreateStandardDatabase node, TContext ctx)
            {
                owner.EnterNodeCreateStandardDatabase((SfCreateStandardDatabase)node, (TContext)ctx);
            }

            protected override void ExitNode(SfCreateStandardDatabase node, TContext ctx)
            {
                owner.ExitNodeCreateStandardDatabase((SfCreateStandardDatabase)node, (TContext)ctx);
            }
        }

        /// <summary>
        /// Unlike the other delegates, this one routes SfCreateSchema to the CreateSchema hooks of
        /// SqlDelegateProvider. A pass handles this node through the same hooks it uses for the
        /// ANSI SqlCreateSchema node.
        /// </summary>
        private class CreateSchemaDelegate : AstDelegate<SfCreateSchema, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public CreateSchemaDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Owner is cast to the base provider and the node to SqlCreateSchema so the call
            /// resolves to the base-class CreateSchema hook. No Sf-specific CreateSchema hook is
            /// called.
            /// </summary>
            protected override void Visit(SfCreateSchema node, TContext ctx)
            {
                owner.VisitCreateSchema((SqlCreateSchema)node, ctx);
            }

            /// <summary>
            /// This uses the same base-class routing as Visit. Keep all five hooks pointed at the
            /// same family so enter and exit stay paired.
            /// </summary>
            protected override void BeforeChildren(SfCreateSchema node, TContext ctx)
            {
                owner.BeforeChildrenCreateSchema((SqlCreateSchema)node, ctx);
            }

            /// <summary>
            /// AfterChildren also goes to the base-class hook, matching BeforeChildren.
            /// </summary>
            protected override void AfterChildren(SfCreateSchema node, TContext ctx)
            {
                owner.AfterChildrenCreateSchema((SqlCreateSchema)node, ctx);
            }

            /// <summary>
            /// EnterNode goes to the base-class hook, matching ExitNode.
            /// </summary>
            protected override void EnterNode(SfCreateSchema node, TContext ctx)
            {
                owner.EnterNodeCreateSchema((SqlCreateSchema)node, ctx);
            }

            /// <summary>
            /// ExitNode goes to the base-class hook, matching EnterNode.
            /// </summary>
            protected override void ExitNode(SfCreateSchema node, TContext ctx)
            {
                owner.ExitNodeCreateSchema((SqlCreateSchema)node, ctx);
            }
        }

        
        private partial class DataRetentionTimeDelegate : AstDelegate<SfDataRetentionTime, TContext>
        {
            /// <summary>
            /// This part of the partial class supplies only the owner and the constructor. The hook
            /// overrides that use owner must sit in another part of the same class.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// The constructor has the same shape as every other delegate, so it can be created the
            /// same way as the rest.
            /// </summary>
            public DataRetentionTimeDelegate(
                SfDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
        }
    }
}
