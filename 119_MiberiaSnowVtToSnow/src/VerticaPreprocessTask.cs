/*
 * Registers, under the "Vertica" export name, the source preprocessing task that runs with a
 * VtToSnowPreProcessContext.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Miberia.Snow.Common.Utils.Graph;

namespace Miberia.Snow.VtToSnow;

[Export("Vertica", typeof(ISnowConvertTask))]
public class VerticaPreprocessTask : SourcePreprocessor<VtToSnowPreProcessContext>
{
    /// <summary>
    /// Besides the usual visitors, symbol table, handler and settings, a concurrent map of directed
    /// string graphs keyed by string is injected and handed to the base unchanged.
    /// </summary>
    [ImportingConstructor]
    public VerticaPreprocessTask(TransformationVisitors transformationVisitors,
        [Import("Vertica")] ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        ConcurrentDictionary<string, IDirectedGraph<string>> dependenciesGraph,
        IAssessmentConfigurationProvider configurationProvider)
        : base(transformationVisitors, symbolTable, taskExecutionHandler, dependenciesGraph, configurationProvider)
    {
    }
}
