/*
 * Exports the partial semantic analyzer for Redshift as a "RedShift" task, bound to the
 * RSSymbolLoaderContext loader context and the "RedShift" symbol table.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Miberia.RS.Loader;

namespace Miberia.Snow.RSToSnow;

[Export("RedShift", typeof(ISnowConvertTask))]
public class RedshiftPartialSemanticAnalysisTask : PartialSemanticAnalyzer<RSSymbolLoaderContext>
{
    /// <summary>
    /// Forwards every injected dependency unchanged to the base analyzer.
    /// </summary>
    [ImportingConstructor]
    public RedshiftPartialSemanticAnalysisTask(TransformationVisitors transformationVisitors,
        [Import("RedShift")] ISqlSymbolTable symbolTable, 
        ITaskExecutionHandler taskExecutionHandler,
        IAssessmentConfigurationProvider configurationProvider) : base(transformationVisitors, symbolTable, 
        taskExecutionHandler, configurationProvider)
    {
    }
}
