using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Common.Utils.Graph;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// Replace context that moves items into dependency order using DependencyGraph.
    /// </summary>
    public class TopologicalReordererContext : ReplaceContext, ILocationContext
    {
        /// <summary>
        /// No exception handler is passed, so the base receives null.
        /// </summary>
        public TopologicalReordererContext() : this(null)
        {
        }

        public TopologicalReordererContext(ExceptionHandler exceptionHandler) : base(exceptionHandler)
        {
        }

        /// <summary>
        /// Gets or sets the dependency graph used to sort the functions in topological order.
        /// </summary>
        public IDirectedGraph<string> DependencyGraph { get; set; }

        /// <summary>
        /// Gets or sets the index of the last item sorted in topological order.
        /// </summary>
        public int LastIndex { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="AstSourceBuilder"/> instance associated with the item currently being transformed
        /// in the AST transformation context.
        /// </summary>
        public IDecorable ItemInstance { get; set; }

        /// <summary>
        /// Null when the current item has no source builder or origin.
        /// </summary>
        public AstLocatorToken? LocatorToken => CurrentItem.SourceBuilder?.Origin?.GetLocatorToken();
    }
}
