/*
 * Provides the Oracle partial semantic analysis task by specializing PartialSemanticAnalyzer with
 * OraSymbolLoaderContext. It is exported as an ISnowConvertTask under Languages.Oracle, and its
 * constructor passes the Oracle-imported symbol table and the other injected services straight to
 * the base class.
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
    public class OraPartialSemanticAnalysisTask : PartialSemanticAnalyzer<OraSymbolLoaderContext>
    {
        [ImportingConstructor]
        public OraPartialSemanticAnalysisTask(
            TransformationVisitors transformationVisitors,
            [Import(Languages.Oracle)] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider)
            : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }
    }
}
