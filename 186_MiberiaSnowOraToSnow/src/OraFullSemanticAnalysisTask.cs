/*
 * Provides the Oracle variant of the full semantic analysis task, exported as an ISnowConvertTask
 * under Languages.Oracle. Its constructor imports the Oracle-registered symbol table and passes
 * it, with the other services, unchanged to FullSemanticAnalyzer.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Ora.Loader;
using Miberia.Ora.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.OraToSnow
{
    [Export(Languages.Oracle, typeof(ISnowConvertTask))]
    public class OraFullSemanticAnalysisTask : FullSemanticAnalyzer<OraSymbolLoaderContext>
    {
        [ImportingConstructor]
        public OraFullSemanticAnalysisTask(
            TransformationVisitors transformationVisitors,
            [Import(Languages.Oracle)] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider)
            : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }
    }
}
