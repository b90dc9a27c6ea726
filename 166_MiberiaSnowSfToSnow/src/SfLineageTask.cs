/*
 * Exports the lineage step as a "Snowflake" task without changing any base behaviour.
 */
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SfToSnow
{
    [Export("Snowflake", typeof(ISnowConvertTask))]
    public class SfLineageTask : LineageTask
    {
        /// <summary>
        /// All four imports go to the base unchanged. The symbol table comes from the same
        /// "Snowflake" export the analysis and transformation tasks import.
        /// </summary>
        [ImportingConstructor]
        public SfLineageTask(
        TransformationVisitors transformationVisitors,
        [Import("Snowflake")] ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        IAssessmentConfigurationProvider configurationProvider)
        : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider) { }
    }
}
