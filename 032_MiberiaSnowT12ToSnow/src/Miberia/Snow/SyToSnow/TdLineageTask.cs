/*
 * Registers a Teradata lineage task under the Teradata ISnowConvertTask export. Its importing
 * constructor forwards the transformation visitors, the Teradata-exported symbol table, the
 * execution handler and the assessment configuration provider unchanged to LineageTask.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using ExportAttribute = System.ComponentModel.Composition.ExportAttribute;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.SyToSnow
{
    [Export("Teradata", typeof(ISnowConvertTask))]
    public class TdLineageTask : LineageTask
    {
        [ImportingConstructor]
        public TdLineageTask(TransformationVisitors transformationVisitors, [Import("Teradata")]ISqlSymbolTable symbolTable, ITaskExecutionHandler taskExecutionHandler, IAssessmentConfigurationProvider configurationProvider)
            : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }
    }
}
