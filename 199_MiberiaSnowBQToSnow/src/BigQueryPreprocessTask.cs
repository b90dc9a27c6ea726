using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;
using Miberia.Snow.Common.Utils.Graph;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Task for performing a preprocess analysis work over the source code.
/// </summary>
[Export("BigQuery", typeof(ISnowConvertTask))]
public class BigQueryPreprocessTask : SourcePreprocessor<BQToSnowPreProcessContext>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="BigQueryPreprocessTask"/> class.
    /// </summary>
    /// <param name="transformationVisitors">The transformation visitors used for processing the source code.</param>
    /// <param name="symbolTable">The <see cref="ISqlSymbolTable"/> to resolve the symbols.</param>
    /// <param name="taskExecutionHandler">The task execution handler.</param>
    /// <param name="dependenciesGraph">The source objects in graph structure.</param>
    /// <param name="configurationProvider">The assessment configuration provider.</param>
    [ImportingConstructor]
    public BigQueryPreprocessTask(
        TransformationVisitors transformationVisitors,
        [Import("BigQuery")] ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        ConcurrentDictionary<string, IDirectedGraph<string>> dependenciesGraph,
        IAssessmentConfigurationProvider configurationProvider)
        : base(transformationVisitors, symbolTable, taskExecutionHandler, dependenciesGraph, configurationProvider)
    { }
}
