/*
 * Supplies the Teradata ISourceCodeReorderer that TdTransformationTask imports under "Teradata".
 * It adds nothing beyond binding SourceCodeReorderer to TopologicalReordererContext and forwarding
 * the visitors, the shared dependency graphs and the logger.
 */
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;
using Miberia.Snow.Common.Utils.Graph;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("Teradata", typeof(ISourceCodeReorderer))]
    public class TdViewReorderer : SourceCodeReorderer<TopologicalReordererContext>
    {
        [ImportingConstructor]
        public TdViewReorderer(
            TransformationVisitors transformationVisitors,
            ConcurrentDictionary<string, IDirectedGraph<string>> dependenciesGraph,
            ILogger logger)
            : base(transformationVisitors, dependenciesGraph, logger)
        { }
    }
}
