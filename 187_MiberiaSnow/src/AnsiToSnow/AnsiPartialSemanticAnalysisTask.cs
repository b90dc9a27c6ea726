/*
 * Partial semantic analysis task for Ansi under the "Ansi" task contract, the counterpart of the
 * full analyzer. It takes the same four imports and passes them unchanged to the generic partial
 * analyzer, which is typed to AnsiSymbolLoaderContext.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.AnsiToSnow;

[Export("Ansi", typeof(ISnowConvertTask))]
public class AnsiPartialSemanticAnalysisTask : PartialSemanticAnalyzer<AnsiSymbolLoaderContext>
{
    [ImportingConstructor]
    public AnsiPartialSemanticAnalysisTask(
        TransformationVisitors transformationVisitors,
        [Import("Ansi")] ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        IAssessmentConfigurationProvider configurationProvider
    ) : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
    {
    }
}
