/*
 * Registers the lineage pass as a task under the "Databricks" contract and reuses LineageTask
 * unchanged. The constructor forwards the injected transformation visitors, the Databricks symbol
 * table, the task execution handler and the configuration provider to the base.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common.Tasks;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Databricks.SymbolTable;

namespace Miberia.Snow.DbxToSnow
{
    [Export("Databricks", typeof(ISnowConvertTask))]
    public class DbxLineageTask : LineageTask
    {
        [ImportingConstructor]
        public DbxLineageTask(
                TransformationVisitors transformationVisitors,
                [Import("Databricks")] ISqlSymbolTable symbolTable,
                ITaskExecutionHandler taskExecutionHandler,
                IAssessmentConfigurationProvider configurationProvider
            ) : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }
    }

}
