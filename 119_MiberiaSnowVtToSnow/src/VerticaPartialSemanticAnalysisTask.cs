/*
 * Registers, under the "Vertica" export name, the partial semantic analysis task that runs with a
 * Vt symbol loader context, adding no logic to the base analyzer.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Miberia.Vt.Loader;

namespace Miberia.Snow.VtToSnow;

[Export("Vertica", typeof(ISnowConvertTask))]
public class VerticaPartialSemanticAnalysisTask : PartialSemanticAnalyzer<VtSymbolLoaderContext>
{
    /// <summary>
    /// MEF calls this constructor; the symbol table is resolved by the "Vertica" contract name, not
    /// by type alone, and all four parts pass to the base unchanged.
    /// </summary>
    [ImportingConstructor]
    public VerticaPartialSemanticAnalysisTask(TransformationVisitors transformationVisitors,
        [Import("Vertica")] ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        IAssessmentConfigurationProvider configurationProvider) : base(transformationVisitors,
        symbolTable, taskExecutionHandler, configurationProvider)
    {
    }
}
