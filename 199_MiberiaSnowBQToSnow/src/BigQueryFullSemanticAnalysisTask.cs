using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.BQ.Loader;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Task for performing a "Full" analysis over the source code.
/// </summary>
[Export("BigQuery", typeof(ISnowConvertTask))]
public class BigQueryFullSemanticAnalysisTask : FullSemanticAnalyzer<BQSymbolLoaderContext>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="BigQueryFullSemanticAnalysisTask"/> class.
    /// </summary>
    /// <param name="transformationVisitors">The transformation visitors used for processing the source code.</param>
    /// <param name="symbolTable">The <see cref="ISqlSymbolTable"/> to resolve the symbols.</param>
    /// <param name="taskExecutionHandler">The task execution handler.</param>
    /// <param name="configurationProvider">The assessment configuration provider.</param>
    [ImportingConstructor]
    public BigQueryFullSemanticAnalysisTask(
        TransformationVisitors transformationVisitors,
        [Import("BigQuery")] ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        IAssessmentConfigurationProvider configurationProvider)
        : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider) { }
}
