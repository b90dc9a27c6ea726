/*
 * Routes visitor callbacks for a set of DTSX syntax-tree node types to overridable methods on the
 * enclosing generic provider. Each nested delegate is tied to one node type through
 * AstDelegate<TNode, TContext> and holds a reference to the provider that created it. Its hook
 * overrides call the owner method whose name joins the hook name and the node name, passing the
 * node and context through unchanged. A provider subclass therefore changes how a node type is
 * handled by overriding those owner methods, not by editing these delegates.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    #region DelegateProvider

    public abstract partial class DtsxDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        private partial class LiteralDelegate : AstDelegate<DtsxLiteral, TContext>
        {
            /// <summary>
            /// Calls VisitLiteral on owner with the same DtsxLiteral and context. Like every hook
            /// in these delegates, it adds no logic, so literal handling is decided entirely by the
            /// owner method it reaches.
            /// </summary>
            protected override void Visit(DtsxLiteral node, TContext ctx)
            {
                owner.VisitLiteral(node, ctx);
            }
            /// <summary>
            /// Forwards to BeforeChildrenLiteral. The name of the hook the AstDelegate base invokes
            /// is what selects the owner method; nothing here inspects the node.
            /// </summary>
            protected override void BeforeChildren(DtsxLiteral node, TContext ctx)
            {
                owner.BeforeChildrenLiteral(node, ctx);
            }
            /// <summary>
            /// Forwards to AfterChildrenLiteral with the node and context unchanged.
            /// </summary>
            protected override void AfterChildren(DtsxLiteral node, TContext ctx)
            {
                owner.AfterChildrenLiteral(node, ctx);
            }
            /// <summary>
            /// Forwards to EnterNodeLiteral. EnterNode and ExitNode map to separate owner methods,
            /// so a provider can override one and leave the other as it is.
            /// </summary>
            protected override void EnterNode(DtsxLiteral node, TContext ctx)
            {
                owner.EnterNodeLiteral(node, ctx);
            }
            /// <summary>
            /// Forwards to ExitNodeLiteral with the node and context unchanged.
            /// </summary>
            protected override void ExitNode(DtsxLiteral node, TContext ctx)
            {
                owner.ExitNodeLiteral(node, ctx);
            }
        }

        /// <summary>
        /// Connects DtsxLoggingOptions nodes to the provider's LoggingOptions methods. Apart from
        /// owner it keeps no state, so one instance can serve any number of nodes of this type.
        /// </summary>
        private class LoggingOptionsDelegate : AstDelegate<DtsxLoggingOptions, TContext>
        {
            /// <summary>
            /// Set only in the constructor and readonly. The delegate therefore stays bound to the
            /// provider that built it, and every hook below reaches that same instance.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;

            /// <summary>
            /// Passes the visitor request to the AstDelegate base unchanged and stores owner.
            /// Nothing here checks owner for null, so a null owner would only surface as a
            /// NullReferenceException on the first hook call.
            /// </summary>
            public LoggingOptionsDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitLoggingOptions. When TContext is a reference type, anything an
            /// owner method stores in ctx is seen by later hooks, because the same object is passed
            /// along each time.
            /// </summary>
            protected override void Visit(DtsxLoggingOptions node, TContext ctx)
            {
                owner.VisitLoggingOptions(node, ctx);
            }
            /// <summary>
            /// Forwards to BeforeChildrenLoggingOptions with the node and context unchanged.
            /// </summary>
            protected override void BeforeChildren(DtsxLoggingOptions node, TContext ctx)
            {
                owner.BeforeChildrenLoggingOptions(node, ctx);
            }
            /// <summary>
            /// Forwards to AfterChildrenLoggingOptions with the node and context unchanged.
            /// </summary>
            protected override void AfterChildren(DtsxLoggingOptions node, TContext ctx)
            {
                owner.AfterChildrenLoggingOptions(node, ctx);
            }
            /// <summary>
            /// Forwards to EnterNodeLoggingOptions with the node and context unchanged.
            /// </summary>
            protected override void EnterNode(DtsxLoggingOptions node, TContext ctx)
            {
                owner.EnterNodeLoggingOptions(node, ctx);
            }
            /// <summary>
            /// Forwards to ExitNodeLoggingOptions with the node and context unchanged.
            /// </summary>
            protected override void ExitNode(DtsxLoggingOptions node, TContext ctx)
            {
                owner.ExitNodeLoggingOptions(node, ctx);
            }
        }

        /// <summary>
        /// Handles DtsxLoggingOptionsProperty, which is a separate node type from
        /// DtsxLoggingOptions and has its own set of owner methods. Overriding the LoggingOptions
        /// methods therefore has no effect on these nodes.
        /// </summary>
        private class LoggingOptionsPropertyDelegate : AstDelegate<DtsxLoggingOptionsProperty, TContext>
        {
            /// <summary>
            /// The provider that receives every hook for DtsxLoggingOptionsProperty nodes. It is
            /// fixed at construction.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;

            /// <summary>
            /// Hands the request to the base class and keeps owner, following the same construction
            /// pattern as the other delegates here.
            /// </summary>
            public LoggingOptionsPropertyDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitLoggingOptionsProperty. The node is passed as its concrete type, so
            /// the owner method can read its members without a cast.
            /// </summary>
            protected override void Visit(DtsxLoggingOptionsProperty node, TContext ctx)
            {
                owner.VisitLoggingOptionsProperty(node, ctx);
            }
            protected override void BeforeChildren(DtsxLoggingOptionsProperty node, TContext ctx)
            {
                owner.BeforeChildrenLoggingOptionsProperty(node, ctx);
            }
            protected override void AfterChildren(DtsxLoggingOptionsProperty node, TContext ctx)
            {
                owner.AfterChildrenLoggingOptionsProperty(node, ctx);
            }
            protected override void EnterNode(DtsxLoggingOptionsProperty node, TContext ctx)
            {
                owner.EnterNodeLoggingOptionsProperty(node, ctx);
            }
            protected override void ExitNode(DtsxLoggingOptionsProperty node, TContext ctx)
            {
                owner.ExitNodeLoggingOptionsProperty(node, ctx);
            }
        }

        /// <summary>
        /// Handles DtsxLoggingOptionsPropertyProperty, a type distinct from
        /// DtsxLoggingOptionsProperty. Each name gets its own delegate and its own owner methods,
        /// so the two are never handled by the same override.
        /// </summary>
        private class LoggingOptionsPropertyPropertyDelegate : AstDelegate<DtsxLoggingOptionsPropertyProperty, TContext>
        {
            /// <summary>
            /// Readonly link to the provider whose LoggingOptionsPropertyProperty methods run for
            /// this node type.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;

            public LoggingOptionsPropertyPropertyDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitLoggingOptionsPropertyProperty with the node and context unchanged.
            /// </summary>
            protected override void Visit(DtsxLoggingOptionsPropertyProperty node, TContext ctx)
            {
                owner.VisitLoggingOptionsPropertyProperty(node, ctx);
            }
            protected override void BeforeChildren(DtsxLoggingOptionsPropertyProperty node, TContext ctx)
            {
                owner.BeforeChildrenLoggingOptionsPropertyProperty(node, ctx);
            }
            protected override void AfterChildren(DtsxLoggingOptionsPropertyProperty node, TContext ctx)
            {
                owner.AfterChildrenLoggingOptionsPropertyProperty(node, ctx);
            }
            protected override void EnterNode(DtsxLoggingOptionsPropertyProperty node, TContext ctx)
            {
                owner.EnterNodeLoggingOptionsPropertyProperty(node, ctx);
            }
            protected override void ExitNode(DtsxLoggingOptionsPropertyProperty node, TContext ctx)
            {
                owner.ExitNodeLoggingOptionsPropertyProperty(node, ctx);
            }
        }

        /// <summary>
        /// Routes DtsxOutput nodes to the provider's Output methods. DtsxOutputProperties,
        /// DtsxOutputColumns, DtsxOutputColumn and DtsxOutputColumnProperties each have their own
        /// delegate below, so overriding an Output method affects only DtsxOutput nodes.
        /// </summary>
        private class OutputDelegate : AstDelegate<DtsxOutput, TContext>
        {
            /// <summary>
            /// The provider instance that receives every hook for DtsxOutput nodes.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;

            public OutputDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitOutput with the node and context unchanged.
            /// </summary>
            protected override void Visit(DtsxOutput node, TContext ctx)
            {
                owner.VisitOutput(node, ctx);
            }
            protected override void BeforeChildren(DtsxOutput node, TContext ctx)
            {
                owner.BeforeChildrenOutput(node, ctx);
            }
            protected override void AfterChildren(DtsxOutput node, TContext ctx)
            {
                owner.AfterChildrenOutput(node, ctx);
            }
            protected override void EnterNode(DtsxOutput node, TContext ctx)
            {
                owner.EnterNodeOutput(node, ctx);
            }
            protected override void ExitNode(DtsxOutput node, TContext ctx)
            {
                owner.ExitNodeOutput(node, ctx);
            }
        }

        /// <summary>
        /// Routes DtsxOutputProperties nodes to the provider's OutputProperties methods, which are
        /// kept separate from the Output methods used for DtsxOutput.
        /// </summary>
        private class OutputPropertiesDelegate : AstDelegate<DtsxOutputProperties, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;

            public OutputPropertiesDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitOutputProperties with the node and context unchanged.
            /// </summary>
            protected override void Visit(DtsxOutputProperties node, TContext ctx)
            {
                owner.VisitOutputProperties(node, ctx);
            }
            protected override void BeforeChildren(DtsxOutputProperties node, TContext ctx)
            {
                owner.BeforeChildrenOutputProperties(node, ctx);
            }
            protected override void AfterChildren(DtsxOutputProperties node, TContext ctx)
            {
                owner.AfterChildrenOutputProperties(node, ctx);
            }
            protected override void EnterNode(DtsxOutputProperties node, TContext ctx)
            {
                owner.EnterNodeOutputProperties(node, ctx);
            }
            protected override void ExitNode(DtsxOutputProperties node, TContext ctx)
            {
                owner.ExitNodeOutputProperties(node, ctx);
            }
        }

        /// <summary>
        /// Routes DtsxOutputColumns nodes to the provider's OutputColumns methods. The singular
        /// DtsxOutputColumn type is handled by its own delegate next, so the plural and singular
        /// names never share an override.
        /// </summary>
        private class OutputColumnsDelegate : AstDelegate<DtsxOutputColumns, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;

            public OutputColumnsDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitOutputColumns with the node and context unchanged.
            /// </summary>
            protected override void Visit(DtsxOutputColumns node, TContext ctx)
            {
                owner.VisitOutputColumns(node, ctx);
            }
            protected override void BeforeChildren(DtsxOutputColumns node, TContext ctx)
            {
                owner.BeforeChildrenOutputColumns(node, ctx);
            }
            protected override void AfterChildren(DtsxOutputColumns node, TContext ctx)
            {
                owner.AfterChildrenOutputColumns(node, ctx);
            }
            protected override void EnterNode(DtsxOutputColumns node, TContext ctx)
            {
                owner.EnterNodeOutputColumns(node, ctx);
            }
            protected override void ExitNode(DtsxOutputColumns node, TContext ctx)
            {
                owner.ExitNodeOutputColumns(node, ctx);
            }
        }

        /// <summary>
        /// Routes DtsxOutputColumn nodes to the provider's OutputColumn methods, kept separate from
        /// the OutputColumns methods used for the plural type.
        /// </summary>
        private class OutputColumnDelegate : AstDelegate<DtsxOutputColumn, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;

            public OutputColumnDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitOutputColumn with the node and context unchanged.
            /// </summary>
            protected override void Visit(DtsxOutputColumn node, TContext ctx)
            {
                owner.VisitOutputColumn(node, ctx);
            }
            protected override void BeforeChildren(DtsxOutputColumn node, TContext ctx)
            {
                owner.BeforeChildrenOutputColumn(node, ctx);
            }
            protected override void AfterChildren(DtsxOutputColumn node, TContext ctx)
            {
                owner.AfterChildrenOutputColumn(node, ctx);
            }
            protected override void EnterNode(DtsxOutputColumn node, TContext ctx)
            {
                owner.EnterNodeOutputColumn(node, ctx);
            }
            protected override void ExitNode(DtsxOutputColumn node, TContext ctx)
            {
                owner.ExitNodeOutputColumn(node, ctx);
            }
        }

        /// <summary>
        /// Routes DtsxOutputColumnProperties nodes to the provider's OutputColumnProperties
        /// methods, with the same five-hook forwarding as the delegates above.
        /// </summary>
        private class OutputColumnPropertiesDelegate : AstDelegate<DtsxOutputColumnProperties, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;

            public OutputColumnPropertiesDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitOutputColumnProperties with the node and context unchanged.
            /// </summary>
            protected override void Visit(DtsxOutputColumnProperties node, TContext ctx)
            {
                owner.VisitOutputColumnProperties(node, ctx);
            }
            protected override void BeforeChildren(DtsxOutputColumnProperties node, TContext ctx)
            {
                owner.BeforeChildrenOutputColumnProperties(node, ctx);
            }
            protected override void AfterChildren(DtsxOutputColumnProperties node, TContext ctx)
            {
                owner.AfterChildrenOutputColumnProperties(node, ctx);
            }
            protected override void EnterNode(DtsxOutputColumnProperties node, TContext ctx)
            {
                owner.EnterNodeOutputColumnProperties(node, ctx);
            }
            protected override void ExitNode(DtsxOutputColumnProperties node, TContext ctx)
            {
                owner.ExitNodeOutputColumnProperties(node, ctx);
            }
        }

        /// <summary>
        /// Routes DtsxPackageParameter nodes to the provider's PackageParameter methods.
        /// DtsxPackageParameterProperty and DtsxPackageParameterPropertyEncryptedValueProperty each
        /// have their own delegate, so their hooks reach different owner methods.
        /// </summary>
        private class PackageParameterDelegate : AstDelegate<DtsxPackageParameter, TContext>
        {
            /// <summary>
            /// Readonly reference to the provider that gets every PackageParameter hook. It is set
            /// once in the constructor.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;

            public PackageParameterDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitPackageParameter with the node and context unchanged.
            /// </summary>
            protected override void Visit(DtsxPackageParameter node, TContext ctx)
            {
                owner.VisitPackageParameter(node, ctx);
            }
            protected override void BeforeChildren(DtsxPackageParameter node, TContext ctx)
            {
                owner.BeforeChildrenPackageParameter(node, ctx);
            }
            protected override void AfterChildren(DtsxPackageParameter node, TContext ctx)
            {
                owner.AfterChildrenPackageParameter(node, ctx);
            }
            protected override void EnterNode(DtsxPackageParameter node, TContext ctx)
            {
                owner.EnterNodePackageParameter(node, ctx);
            }
            protected override void ExitNode(DtsxPackageParameter node, TContext ctx)
            {
                owner.ExitNodePackageParameter(node, ctx);
            }
        }

        /// <summary>
        /// Routes DtsxPackageParameterProperty nodes to the provider's PackageParameterProperty
        /// methods.
        /// </summary>
        private class PackageParameterPropertyDelegate : AstDelegate<DtsxPackageParameterProperty, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;

            public PackageParameterPropertyDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitPackageParameterProperty with the node and context unchanged.
            /// </summary>
            protected override void Visit(DtsxPackageParameterProperty node, TContext ctx)
            {
                owner.VisitPackageParameterProperty(node, ctx);
            }
            protected override void BeforeChildren(DtsxPackageParameterProperty node, TContext ctx)
            {
                owner.BeforeChildrenPackageParameterProperty(node, ctx);
            }
            protected override void AfterChildren(DtsxPackageParameterProperty node, TContext ctx)
            {
                owner.AfterChildrenPackageParameterProperty(node, ctx);
            }
            protected override void EnterNode(DtsxPackageParameterProperty node, TContext ctx)
            {
                owner.EnterNodePackageParameterProperty(node, ctx);
            }
            protected override void ExitNode(DtsxPackageParameterProperty node, TContext ctx)
            {
                owner.ExitNodePackageParameterProperty(node, ctx);
            }
        }

        /// <summary>
        /// Routes DtsxPackageParameterPropertyEncryptedValueProperty nodes to the owner methods
        /// that carry the same suffix. The delegate only passes the node along; it does not read or
        /// alter it.
        /// </summary>
        private class PackageParameterPropertyEncryptedValuePropertyDelegate : AstDelegate<DtsxPackageParameterPropertyEncryptedValueProperty, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;

            public PackageParameterPropertyEncryptedValuePropertyDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitPackageParameterPropertyEncryptedValueProperty with the node and
            /// context unchanged.
            /// </summary>
            protected override void Visit(DtsxPackageParameterPropertyEncryptedValueProperty node, TContext ctx)
            {
                owner.VisitPackageParameterPropertyEncryptedValueProperty(node, ctx);
            }
            protected override void BeforeChildren(DtsxPackageParameterPropertyEncryptedValueProperty node, TContext ctx)
            {
                owner.BeforeChildrenPackageParameterPropertyEncryptedValueProperty(node, ctx);
            }
            protected override void AfterChildren(DtsxPackageParameterPropertyEncryptedValueProperty node, TContext ctx)
            {
                owner.AfterChildrenPackageParameterPropertyEncryptedValueProperty(node, ctx);
            }
            protected override void EnterNode(DtsxPackageParameterPropertyEncryptedValueProperty node, TContext ctx)
            {
                owner.EnterNodePackageParameterPropertyEncryptedValueProperty(node, ctx);
            }
            protected override void ExitNode(DtsxPackageParameterPropertyEncryptedValueProperty node, TContext ctx)
            {
                owner.ExitNodePackageParameterPropertyEncryptedValueProperty(node, ctx);
            }
        }

        /// <summary>
        /// Routes DtsxPackageVariable nodes to the provider's PackageVariable methods.
        /// DtsxPackageVariableProperty is handled by a separate delegate next.
        /// </summary>
        private class PackageVariableDelegate : AstDelegate<DtsxPackageVariable, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;

            public PackageVariableDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitPackageVariable with the node and context unchanged.
            /// </summary>
            protected override void Visit(DtsxPackageVariable node, TContext ctx)
            {
                owner.VisitPackageVariable(node, ctx);
            }
            protected override void BeforeChildren(DtsxPackageVariable node, TContext ctx)
            {
                owner.BeforeChildrenPackageVariable(node, ctx);
            }
            protected override void AfterChildren(DtsxPackageVariable node, TContext ctx)
            {
                owner.AfterChildrenPackageVariable(node, ctx);
            }
            protected override void EnterNode(DtsxPackageVariable node, TContext ctx)
            {
                owner.EnterNodePackageVariable(node, ctx);
            }
            protected override void ExitNode(DtsxPackageVariable node, TContext ctx)
            {
                owner.ExitNodePackageVariable(node, ctx);
            }
        }

        /// <summary>
        /// Routes DtsxPackageVariableProperty nodes to the provider's PackageVariableProperty
        /// methods.
        /// </summary>
        private class PackageVariablePropertyDelegate : AstDelegate<DtsxPackageVariableProperty, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;

            public PackageVariablePropertyDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitPackageVariableProperty with the node and context unchanged.
            /// </summary>
            protected override void Visit(DtsxPackageVariableProperty node, TContext ctx)
            {
                owner.VisitPackageVariableProperty(node, ctx);
            }
            protected override void BeforeChildren(DtsxPackageVariableProperty node, TContext ctx)
            {
                owner.BeforeChildrenPackageVariableProperty(node, ctx);
            }
            protected override void AfterChildren(DtsxPackageVariableProperty node, TContext ctx)
            {
                owner.AfterChildrenPackageVariableProperty(node, ctx);
            }
            protected override void EnterNode(DtsxPackageVariableProperty node, TContext ctx)
            {
                owner.EnterNodePackageVariableProperty(node, ctx);
            }
            protected override void ExitNode(DtsxPackageVariableProperty node, TContext ctx)
            {
                owner.ExitNodePackageVariableProperty(node, ctx);
            }
        }

        /// <summary>
        /// Routes DtsxPipeline nodes to the provider's Pipeline methods. DtsxPipelineComponents,
        /// DtsxPipelinePaths and DtsxPipelinePath each have their own delegate below.
        /// </summary>
        private class PipelineDelegate : AstDelegate<DtsxPipeline, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;

            public PipelineDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitPipeline with the node and context unchanged.
            /// </summary>
            protected override void Visit(DtsxPipeline node, TContext ctx)
            {
                owner.VisitPipeline(node, ctx);
            }
            /// <summary>
            /// Forwards to BeforeChildrenPipeline. Whether and when the base calls this hook
            /// depends on AstDelegate and the request passed to it, not on anything in this
            /// delegate.
            /// </summary>
            protected override void BeforeChildren(DtsxPipeline node, TContext ctx)
            {
                owner.BeforeChildrenPipeline(node, ctx);
            }
            protected override void AfterChildren(DtsxPipeline node, TContext ctx)
            {
                owner.AfterChildrenPipeline(node, ctx);
            }
            protected override void EnterNode(DtsxPipeline node, TContext ctx)
            {
                owner.EnterNodePipeline(node, ctx);
            }
            protected override void ExitNode(DtsxPipeline node, TContext ctx)
            {
                owner.ExitNodePipeline(node, ctx);
            }
        }

        /// <summary>
        /// Routes DtsxPipelineComponents nodes to the provider's PipelineComponents methods.
        /// </summary>
        private class PipelineComponentsDelegate : AstDelegate<DtsxPipelineComponents, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;

            public PipelineComponentsDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitPipelineComponents with the node and context unchanged.
            /// </summary>
            protected override void Visit(DtsxPipelineComponents node, TContext ctx)
            {
                owner.VisitPipelineComponents(node, ctx);
            }
            protected override void BeforeChildren(DtsxPipelineComponents node, TContext ctx)
            {
                owner.BeforeChildrenPipelineComponents(node, ctx);
            }
            protected override void AfterChildren(DtsxPipelineComponents node, TContext ctx)
            {
                owner.AfterChildrenPipelineComponents(node, ctx);
            }
            protected override void EnterNode(DtsxPipelineComponents node, TContext ctx)
            {
                owner.EnterNodePipelineComponents(node, ctx);
            }
            protected override void ExitNode(DtsxPipelineComponents node, TContext ctx)
            {
                owner.ExitNodePipelineComponents(node, ctx);
            }
        }

        /// <summary>
        /// Routes DtsxPipelinePaths nodes to the provider's PipelinePaths methods. The singular
        /// DtsxPipelinePath type follows with its own delegate.
        /// </summary>
        private class PipelinePathsDelegate : AstDelegate<DtsxPipelinePaths, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;

            public PipelinePathsDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitPipelinePaths with the node and context unchanged.
            /// </summary>
            protected override void Visit(DtsxPipelinePaths node, TContext ctx)
            {
                owner.VisitPipelinePaths(node, ctx);
            }
            protected override void BeforeChildren(DtsxPipelinePaths node, TContext ctx)
            {
                owner.BeforeChildrenPipelinePaths(node, ctx);
            }
            protected override void AfterChildren(DtsxPipelinePaths node, TContext ctx)
            {
                owner.AfterChildrenPipelinePaths(node, ctx);
            }
            protected override void EnterNode(DtsxPipelinePaths node, TContext ctx)
            {
                owner.EnterNodePipelinePaths(node, ctx);
            }
            protected override void ExitNode(DtsxPipelinePaths node, TContext ctx)
            {
                owner.ExitNodePipelinePaths(node, ctx);
            }
        }

        /// <summary>
        /// Routes DtsxPipelinePath nodes to the provider's PipelinePath methods, kept separate from
        /// the PipelinePaths methods used for the plural type.
        /// </summary>
        private class PipelinePathDelegate : AstDelegate<DtsxPipelinePath, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;

            public PipelinePathDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitPipelinePath with the node and context unchanged.
            /// </summary>
            protected override void Visit(DtsxPipelinePath node, TContext ctx)
            {
                owner.VisitPipelinePath(node, ctx);
            }
            protected override void BeforeChildren(DtsxPipelinePath node, TContext ctx)
            {
                owner.BeforeChildrenPipelinePath(node, ctx);
            }
            protected override void AfterChildren(DtsxPipelinePath node, TContext ctx)
            {
                owner.AfterChildrenPipelinePath(node, ctx);
            }
            protected override void EnterNode(DtsxPipelinePath node, TContext ctx)
            {
                owner.EnterNodePipelinePath(node, ctx);
            }
            protected override void ExitNode(DtsxPipelinePath node, TContext ctx)
            {
                owner.ExitNodePipelinePath(node, ctx);
            }
        }

        /// <summary>
        /// Routes DtsxPrecedenceConstraint nodes to the provider's PrecedenceConstraint methods,
        /// using the same forwarding pattern as the other delegates.
        /// </summary>
        private class PrecedenceConstraintDelegate : AstDelegate<DtsxPrecedenceConstraint, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;

            public PrecedenceConstraintDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitPrecedenceConstraint with the node and context unchanged.
            /// </summary>
            protected override void Visit(DtsxPrecedenceConstraint node, TContext ctx)
            {
                owner.VisitPrecedenceConstraint(node, ctx);
            }
            protected override void BeforeChildren(DtsxPrecedenceConstraint node, TContext ctx)
            {
                owner.BeforeChildrenPrecedenceConstraint(node, ctx);
            }
            protected override void AfterChildren(DtsxPrecedenceConstraint node, TContext ctx)
            {
                owner.AfterChildrenPrecedenceConstraint(node, ctx);
            }
            protected override void EnterNode(DtsxPrecedenceConstraint node, TContext ctx)
            {
                owner.EnterNodePrecedenceConstraint(node, ctx);
            }
            protected override void ExitNode(DtsxPrecedenceConstraint node, TContext ctx)
            {
                owner.ExitNodePrecedenceConstraint(node, ctx);
            }
        }

        /// <summary>
        /// Routes DtsxProperty nodes to the provider's Property methods. The more specific property
        /// types above, such as DtsxPackageVariableProperty, have their own delegates, so they do
        /// not reach these methods through this class.
        /// </summary>
        private class PropertyDelegate : AstDelegate<DtsxProperty, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;

            public PropertyDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitProperty with the node and context unchanged.
            /// </summary>
            protected override void Visit(DtsxProperty node, TContext ctx)
            {
                owner.VisitProperty(node, ctx);
            }
            protected override void BeforeChildren(DtsxProperty node, TContext ctx)
            {
                owner.BeforeChildrenProperty(node, ctx);
            }
            protected override void AfterChildren(DtsxProperty node, TContext ctx)
            {
                owner.AfterChildrenProperty(node, ctx);
            }
            protected override void EnterNode(DtsxProperty node, TContext ctx)
            {
                owner.EnterNodeProperty(node, ctx);
            }
            protected override void ExitNode(DtsxProperty node, TContext ctx)
            {
                owner.ExitNodeProperty(node, ctx);
            }
        }

        /// <summary>
        /// Routes DtsxPropertyExpression nodes to the provider's PropertyExpression methods, which
        /// are separate from the Property methods.
        /// </summary>
        private class PropertyExpressionDelegate : AstDelegate<DtsxPropertyExpression, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;

            public PropertyExpressionDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitPropertyExpression with the node and context unchanged.
            /// </summary>
            protected override void Visit(DtsxPropertyExpression node, TContext ctx)
            {
                owner.VisitPropertyExpression(node, ctx);
            }
            protected override void BeforeChildren(DtsxPropertyExpression node, TContext ctx)
            {
                owner.BeforeChildrenPropertyExpression(node, ctx);
            }
            protected override void AfterChildren(DtsxPropertyExpression node, TContext ctx)
            {
                owner.AfterChildrenPropertyExpression(node, ctx);
            }
            protected override void EnterNode(DtsxPropertyExpression node, TContext ctx)
            {
                owner.EnterNodePropertyExpression(node, ctx);
            }
            protected override void ExitNode(DtsxPropertyExpression node, TContext ctx)
            {
                owner.ExitNodePropertyExpression(node, ctx);
            }
        }

        /// <summary>
        /// Routes DtsxReferenceColumn nodes to the provider's ReferenceColumn methods.
        /// </summary>
        private class ReferenceColumnDelegate : AstDelegate<DtsxReferenceColumn, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;

            public ReferenceColumnDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitReferenceColumn with the node and context unchanged.
            /// </summary>
            protected override void Visit(DtsxReferenceColumn node, TContext ctx)
            {
                owner.VisitReferenceColumn(node, ctx);
            }
            protected override void BeforeChildren(DtsxReferenceColumn node, TContext ctx)
            {
                owner.BeforeChildrenReferenceColumn(node, ctx);
            }
            protected override void AfterChildren(DtsxReferenceColumn node, TContext ctx)
            {
                owner.AfterChildrenReferenceColumn(node, ctx);
            }
            protected override void EnterNode(DtsxReferenceColumn node, TContext ctx)
            {
                owner.EnterNodeReferenceColumn(node, ctx);
            }
            protected override void ExitNode(DtsxReferenceColumn node, TContext ctx)
            {
                owner.ExitNodeReferenceColumn(node, ctx);
            }
        }

        /// <summary>
        /// Routes DtsxReferenceMetadata nodes to the provider's ReferenceMetadata methods.
        /// </summary>
        private class ReferenceMetadataDelegate : AstDelegate<DtsxReferenceMetadata, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;

            public ReferenceMetadataDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitReferenceMetadata with the node and context unchanged.
            /// </summary>
            protected override void Visit(DtsxReferenceMetadata node, TContext ctx)
            {
                owner.VisitReferenceMetadata(node, ctx);
            }
            protected override void BeforeChildren(DtsxReferenceMetadata node, TContext ctx)
            {
                owner.BeforeChildrenReferenceMetadata(node, ctx);
            }
            protected override void AfterChildren(DtsxReferenceMetadata node, TContext ctx)
            {
                owner.AfterChildrenReferenceMetadata(node, ctx);
            }
            protected override void EnterNode(DtsxReferenceMetadata node, TContext ctx)
            {
                owner.EnterNodeReferenceMetadata(node, ctx);
            }
            protected override void ExitNode(DtsxReferenceMetadata node, TContext ctx)
            {
                owner.ExitNodeReferenceMetadata(node, ctx);
            }
        }

        /// <summary>
        /// Routes DtsxScriptProject nodes to the provider's ScriptProject methods. Its binary-item,
        /// breakpoint and project-item node types each have their own delegate below.
        /// </summary>
        private class ScriptProjectDelegate : AstDelegate<DtsxScriptProject, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;

            public ScriptProjectDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitScriptProject with the node and context unchanged.
            /// </summary>
            protected override void Visit(DtsxScriptProject node, TContext ctx)
            {
                owner.VisitScriptProject(node, ctx);
            }
            protected override void BeforeChildren(DtsxScriptProject node, TContext ctx)
            {
                owner.BeforeChildrenScriptProject(node, ctx);
            }
            protected override void AfterChildren(DtsxScriptProject node, TContext ctx)
            {
                owner.AfterChildrenScriptProject(node, ctx);
            }
            protected override void EnterNode(DtsxScriptProject node, TContext ctx)
            {
                owner.EnterNodeScriptProject(node, ctx);
            }
            protected override void ExitNode(DtsxScriptProject node, TContext ctx)
            {
                owner.ExitNodeScriptProject(node, ctx);
            }
        }

        /// <summary>
        /// Routes DtsxScriptProjectBinaryItem nodes to the provider's ScriptProjectBinaryItem
        /// methods.
        /// </summary>
        private class ScriptProjectBinaryItemDelegate : AstDelegate<DtsxScriptProjectBinaryItem, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;

            public ScriptProjectBinaryItemDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitScriptProjectBinaryItem with the node and context unchanged.
            /// </summary>
            protected override void Visit(DtsxScriptProjectBinaryItem node, TContext ctx)
            {
                owner.VisitScriptProjectBinaryItem(node, ctx);
            }
            protected override void BeforeChildren(DtsxScriptProjectBinaryItem node, TContext ctx)
            {
                owner.BeforeChildrenScriptProjectBinaryItem(node, ctx);
            }
            protected override void AfterChildren(DtsxScriptProjectBinaryItem node, TContext ctx)
            {
                owner.AfterChildrenScriptProjectBinaryItem(node, ctx);
            }
            protected override void EnterNode(DtsxScriptProjectBinaryItem node, TContext ctx)
            {
                owner.EnterNodeScriptProjectBinaryItem(node, ctx);
            }
            protected override void ExitNode(DtsxScriptProjectBinaryItem node, TContext ctx)
            {
                owner.ExitNodeScriptProjectBinaryItem(node, ctx);
            }
        }

        /// <summary>
        /// Routes DtsxScriptProjectBreakpoint nodes to the provider's ScriptProjectBreakpoint
        /// methods.
        /// </summary>
        private class ScriptProjectBreakpointDelegate : AstDelegate<DtsxScriptProjectBreakpoint, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;

            public ScriptProjectBreakpointDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitScriptProjectBreakpoint with the node and context unchanged.
            /// </summary>
            protected override void Visit(DtsxScriptProjectBreakpoint node, TContext ctx)
            {
                owner.VisitScriptProjectBreakpoint(node, ctx);
            }
            protected override void BeforeChildren(DtsxScriptProjectBreakpoint node, TContext ctx)
            {
                owner.BeforeChildrenScriptProjectBreakpoint(node, ctx);
            }
            protected override void AfterChildren(DtsxScriptProjectBreakpoint node, TContext ctx)
            {
                owner.AfterChildrenScriptProjectBreakpoint(node, ctx);
            }
            protected override void EnterNode(DtsxScriptProjectBreakpoint node, TContext ctx)
            {
                owner.EnterNodeScriptProjectBreakpoint(node, ctx);
            }
            protected override void ExitNode(DtsxScriptProjectBreakpoint node, TContext ctx)
            {
                owner.ExitNodeScriptProjectBreakpoint(node, ctx);
            }
        }

        /// <summary>
        /// Routes DtsxScriptProjectProjectItem nodes to the provider's ScriptProjectProjectItem
        /// methods.
        /// </summary>
        private class ScriptProjectProjectItemDelegate : AstDelegate<DtsxScriptProjectProjectItem, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;

            public ScriptProjectProjectItemDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitScriptProjectProjectItem with the node and context unchanged.
            /// </summary>
            protected override void Visit(DtsxScriptProjectProjectItem node, TContext ctx)
            {
                owner.VisitScriptProjectProjectItem(node, ctx);
            }
            protected override void BeforeChildren(DtsxScriptProjectProjectItem node, TContext ctx)
            {
                owner.BeforeChildrenScriptProjectProjectItem(node, ctx);
            }
            protected override void AfterChildren(DtsxScriptProjectProjectItem node, TContext ctx)
            {
                owner.AfterChildrenScriptProjectProjectItem(node, ctx);
            }
            protected override void EnterNode(DtsxScriptProjectProjectItem node, TContext ctx)
            {
                owner.EnterNodeScriptProjectProjectItem(node, ctx);
            }
            protected override void ExitNode(DtsxScriptProjectProjectItem node, TContext ctx)
            {
                owner.ExitNodeScriptProjectProjectItem(node, ctx);
            }
        }

        private partial class SelectedLogProviderDelegate : AstDelegate<DtsxSelectedLogProvider, TContext>
        {
            /// <summary>
            /// Readonly link to the provider whose SelectedLogProvider methods receive this
            /// delegate's forwarded hooks. It is assigned once in the constructor.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;

            /// <summary>
            /// Hands the request to the AstDelegate base and stores owner, as the other delegates
            /// do.
            /// </summary>
            public SelectedLogProviderDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitSelectedLogProvider with the same DtsxSelectedLogProvider node and
            /// context.
            /// </summary>
            protected override void Visit(DtsxSelectedLogProvider node, TContext ctx)
            {
                owner.VisitSelectedLogProvider(node, ctx);
            }
            /// <summary>
            /// Forwards to BeforeChildrenSelectedLogProvider with the node and context unchanged.
            /// </summary>
            protected override void BeforeChildren(DtsxSelectedLogProvider node, TContext ctx)
            {
                owner.BeforeChildrenSelectedLogProvider(node, ctx);
            }
        }
    }

    #endregion

}
