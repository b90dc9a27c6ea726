/*
 * Lineage task for Sybase. It is exported under the "Sybase" task contract and bound to the Sybase
 * symbol table, and everything else is inherited from the base lineage task.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.SyToSnow
{
    [Export("Sybase", typeof(ISnowConvertTask))]
    public class SyLineageTask : LineageTask
    {
        [ImportingConstructor]
        public SyLineageTask(TransformationVisitors transformationVisitors,
            [Import("Sybase")]
            ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler, IAssessmentConfigurationProvider configurationProvider)
                : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }
    }
}
