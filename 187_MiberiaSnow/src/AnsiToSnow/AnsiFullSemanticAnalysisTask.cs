/*
 * Full semantic analysis task for Ansi, one of several tasks exported under the "Ansi" task
 * contract. It adds no logic of its own and passes the visitors, the "Ansi" symbol table, the
 * execution handler and the configuration provider straight to the generic analyzer, which is
 * typed to AnsiSymbolLoaderContext.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.AnsiToSnow;

[Export("Ansi", typeof(ISnowConvertTask))]
public class AnsiFullSemanticAnalysisTask : FullSemanticAnalyzer<AnsiSymbolLoaderContext>
{
    [ImportingConstructor]
    public AnsiFullSemanticAnalysisTask(
        TransformationVisitors transformationVisitors,
        [Import("Ansi")] ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        IAssessmentConfigurationProvider configurationProvider
    ) : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
    {
    }
}
