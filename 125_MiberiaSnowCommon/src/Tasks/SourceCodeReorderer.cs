/*
 * Reorders the views in a file topologically, using that file's dependency graph and the
 * "ViewsTopologicalReorderer" pre-order replacer. A file with no root, or one whose graph lacks at
 * least two nodes and one edge, is left alone and reported as a success. A failure during the
 * replacement is logged and returns false.
 */
using System.Collections.Concurrent;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Common.Utils.Graph;
using System.Linq;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.Common.Tasks
{
    public abstract class SourceCodeReorderer<TContext> : ISourceCodeReorderer where TContext : TopologicalReordererContext, new()
    {
        private readonly TransformationVisitors transformationVisitors;
        private readonly ILogger logger;

        protected SourceCodeReorderer(TransformationVisitors transformationVisitors,
            ConcurrentDictionary<string, IDirectedGraph<string>> dependenciesGraph,
            ILogger logger)
        {
            this.transformationVisitors = transformationVisitors;
            DependenciesGraph = dependenciesGraph;
            this.logger = logger;
        }

        protected ConcurrentDictionary<string, IDirectedGraph<string>> DependenciesGraph { get; }

        public bool Execute(AstSource source, ref AstSourceBuilder builder)
        {
            if (source.Root is null || !IsApplicable(source))
            {
                // Having nothing to reorder counts as success, so it returns true rather than
                // false.
                return true;
            }

            try
            {
                var context = CreateContext(source, ref builder);
                return transformationVisitors.GetReplacer<TContext>("ViewsTopologicalReorderer", Zenletia.Common.Visitor.Traversal.PreOrder)
                    .Execute(builder, context);
            }
            catch (Exception e)
            {
                // The error is logged with the builder's name, and the method then returns false.
                LogUtils.LogErrorAndDebug(logger, e, "Error when ordering views topologically in file {0}, Error message: {1}",
                                              builder.Name, e.Message);
            }

            return false;
        }

        private TContext CreateContext(IAstSource source, ref AstSourceBuilder builder)
        {
            var context = new TContext
            {
                DependencyGraph = DependenciesGraph[source.GetItemName()],
                ItemInstance = builder
            };
            return context;
        }

        private bool IsApplicable(AstSource source)
        {
            // For example, nodes {A, B} with the edge A->B qualify. Nodes {A, B} with no edges do
            // not, and neither does a single node with a self-edge, since the count must exceed
            // one.
            return DependenciesGraph.TryGetValue(source.GetItemName(), out var fileGraph) && fileGraph is not null
                   && fileGraph.Nodes.Count() > 1 && fileGraph.Nodes.Any(n =>
                   {
                       var childs = fileGraph.GetChildsFrom(n);
                       return childs is not null && childs.Any();
                   });
        }
    }
}
