/*
 * Preprocessing task for Teradata, exported under the "Teradata" ISnowConvertTask contract. It
 * adds no logic of its own: it binds SourcePreprocessor to T12PreProcessContext and forwards the
 * injected visitors, symbol table, execution handler, dependency graphs and configuration
 * provider.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;
using Miberia.Snow.Common.Utils.Graph;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("Teradata", typeof(ISnowConvertTask))]
    public class TdPreprocessTask : SourcePreprocessor<T12PreProcessContext>
    {
        /// <summary>
        /// The dependency graph map is injected, not created here, so the instance composition
        /// supplies is the one the base class receives.
        /// </summary>
        [ImportingConstructor]
        public TdPreprocessTask(TransformationVisitors transformationVisitors,
            [Import("Teradata")] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            ConcurrentDictionary<string, IDirectedGraph<string>> dependenciesGraph,
            IAssessmentConfigurationProvider configurationProvider)
            : base(transformationVisitors, symbolTable, taskExecutionHandler, dependenciesGraph, configurationProvider) { }
    }
}
