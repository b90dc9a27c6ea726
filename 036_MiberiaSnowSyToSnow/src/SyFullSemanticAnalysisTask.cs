/*
 * Full semantic analysis task for Sybase, using the Sybase symbol-loader context. It is exported
 * as a "Sybase" task and receives the symbol table registered under "Sybase". All behavior comes
 * from the base analyzer.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Miberia.Sybase.Loader;
using Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.SyToSnow
{
    [Export("Sybase", typeof(ISnowConvertTask))]
    public class SyFullSemanticAnalysisTask : Miberia.Snow.Common.Tasks.FullSemanticAnalyzer<SySymbolLoaderContext>
    {
        [ImportingConstructor]
        public SyFullSemanticAnalysisTask(TransformationVisitors transformationVisitors,
            [Import("Sybase")]
            ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider)
                : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }
    }
}
