/*
 * Partial semantic analysis task for Sybase, using the Sybase symbol-loader context. It is
 * exported as a "Sybase" task with the Sybase symbol table, and all behavior comes from the base
 * analyzer.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.SyToSnow
{
    [Export("Sybase", typeof(ISnowConvertTask))]
    public class SyPartialSemanticAnalysisTask : Miberia.Snow.Common.Tasks.PartialSemanticAnalyzer<Miberia.Sybase.Loader.SySymbolLoaderContext>
    {
        [ImportingConstructor]
        public SyPartialSemanticAnalysisTask(TransformationVisitors transformationVisitors,
            [Import("Sybase")]
            ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler, IAssessmentConfigurationProvider configurationProvider)
                : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }
    }
}
