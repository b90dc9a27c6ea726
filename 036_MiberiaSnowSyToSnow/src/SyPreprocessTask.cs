/*
 * Preprocess task for Sybase. It is exported as a "Sybase" task and runs with SyPreProcessContext,
 * which means the "PreProcessContract" rules typed on that context, such as the drop-variable and
 * MINIMIZE_STORAGE removers, can apply.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Zenletia.Common.Tools;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Common.Utils.Graph;

namespace Miberia.Snow.SyToSnow
{
    [Export("Sybase", typeof(ISnowConvertTask))]
    public class SyPreprocessTask : SourcePreprocessor<SyPreProcessContext>
    {
        /// <summary>
        /// The dependency graphs are kept in a concurrent dictionary keyed by string, which allows
        /// access from several threads. The dictionary is handed to the base unchanged.
        /// </summary>
        [ImportingConstructor]
        public SyPreprocessTask(TransformationVisitors transformationVisitors,
            [Import("Sybase")]
            ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            ConcurrentDictionary<string, IDirectedGraph<string>> dependenciesGraph,
            IAssessmentConfigurationProvider configurationProvider)
                : base(transformationVisitors, symbolTable, taskExecutionHandler, dependenciesGraph, configurationProvider)
        {
        }
    }
}
