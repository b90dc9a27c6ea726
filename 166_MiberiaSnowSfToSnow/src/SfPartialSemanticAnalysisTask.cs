/*
 * Exports, as a "Snowflake" task, the partial semantic analyzer typed on SfSymbolLoaderContext.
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
    public class SfPartialSemanticAnalysisTask : PartialSemanticAnalyzer<SfSymbolLoaderContext>
    {
        /// <summary>
        /// MEF builds the task through this constructor. Every import, including the symbol table
        /// exported as "Snowflake", goes to the base unchanged.
        /// </summary>
        [ImportingConstructor]
        public SfPartialSemanticAnalysisTask(
            TransformationVisitors transformationVisitors,
            [Import("Snowflake")]  ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider) : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider) { }
    }
}
