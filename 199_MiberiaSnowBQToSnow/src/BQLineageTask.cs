/*
 * Registers a lineage task under the "BigQuery" export name for MEF composition. The importing
 * constructor takes the BigQuery symbol table and the shared services and passes them unchanged to
 * LineageTask, so all behaviour is inherited.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.BQToSnow;

[Export("BigQuery", typeof(ISnowConvertTask))]
public class BQLineageTask : LineageTask
{
    [ImportingConstructor]
    public BQLineageTask(
        TransformationVisitors transformationVisitors,
        [Import("BigQuery")] ISqlSymbolTable symbolTable,
        ITaskExecutionHandler taskExecutionHandler,
        IAssessmentConfigurationProvider configurationProvider)
        : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
    {
    }
}
