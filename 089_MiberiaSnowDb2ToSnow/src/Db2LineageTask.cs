/*
 * Adds the lineage step to the tasks exported under contract "DB2". The container builds it
 * through the importing constructor, which receives the symbol table imported as "DB2" and passes
 * it, with the other three services, straight to LineageTask.
 */
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Zenletia.Common.Tools.Transform;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("DB2", typeof(ISnowConvertTask))]
    public class Db2LineageTask : LineageTask
    {
        [ImportingConstructor]
        public Db2LineageTask(TransformationVisitors transformationVisitors, [Import("DB2")] ISqlSymbolTable symbolTable, ITaskExecutionHandler taskExecutionHandler, IAssessmentConfigurationProvider configurationProvider)
        : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }
    }
}
