/*
 * Exports, as a "Snowflake" task, the full semantic analyzer typed on SfSymbolLoaderContext.
 */
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Miberia.Snowflake.Loader;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SfToSnow
{
    [Export("Snowflake", typeof(ISnowConvertTask))]
    public class SfFullSemanticAnalysisTask : FullSemanticAnalyzer<SfSymbolLoaderContext>
    {
        /// <summary>
        /// MEF builds the task through this constructor. The symbol table is the one exported as
        /// "Snowflake", which every Snowflake task here also imports. The base receives all four
        /// imports unchanged.
        /// </summary>
        [ImportingConstructor]
        public SfFullSemanticAnalysisTask(
            TransformationVisitors transformationVisitors,
            [Import("Snowflake")] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider)
            : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider) { }
    }
}
