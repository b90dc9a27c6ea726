/*
 * Registers the lineage task for Oracle, exported as an ISnowConvertTask under Languages.Oracle.
 * It adds no behavior of its own and forwards its imported services, including the symbol table
 * imported under the Oracle contract, to LineageTask.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Ora.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.OraToSnow
{
    [Export(Languages.Oracle, typeof(ISnowConvertTask))]
    public class OraLineageTask : LineageTask
    {
        [ImportingConstructor]
        public OraLineageTask(
            TransformationVisitors transformationVisitors,
            [Import(Languages.Oracle)] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider)
            : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }
    }
}
