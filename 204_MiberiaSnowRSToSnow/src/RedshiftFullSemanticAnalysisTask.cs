/*
 * Exports the full semantic analyzer for Redshift as a "RedShift" task, bound to the
 * RSSymbolLoaderContext loader context and the "RedShift" symbol table.
 */
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Miberia.RS.Loader;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.RSToSnow;

[Export("RedShift", typeof(ISnowConvertTask))]
public class RedshiftFullSemanticAnalysisTask : FullSemanticAnalyzer<RSSymbolLoaderContext>
{
    /// <summary>
    /// Forwards every injected dependency unchanged to the base analyzer.
    /// </summary>
    [ImportingConstructor]
    public RedshiftFullSemanticAnalysisTask(TransformationVisitors transformationVisitors,
        [Import("RedShift")] ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        IAssessmentConfigurationProvider configurationProvider) : base(transformationVisitors, symbolTable,
        taskExecutionHandler, configurationProvider)
    {
    }
}
