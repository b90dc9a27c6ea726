/*
 * Partial counterpart of the full semantic analysis task for DB2, exported as an ISnowConvertTask
 * under contract "DB2". The importing constructor pulls in the DB2 symbol table and forwards it,
 * with the three other injected services, unchanged to PartialSemanticAnalyzer, which is closed
 * over Db2SymbolLoaderContext.
 */
using Miberia.DB2.Loader;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;
using Zenletia.Common.Tools.Transform;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("DB2", typeof(ISnowConvertTask))]
    public class Db2PartialSemanticAnalysisTask : PartialSemanticAnalyzer<Db2SymbolLoaderContext>
    {
        [ImportingConstructor]
        public Db2PartialSemanticAnalysisTask(
            TransformationVisitors transformationVisitors,
            [Import("DB2")] Miberia.AnsiSql.SymbolTable.Interfaces.ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider)
            : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }
    }
}
